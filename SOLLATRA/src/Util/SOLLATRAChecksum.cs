/*
 * Computes and verifies a one-byte checksum: the complement of the byte sum, wrapping modulo 256,
 * stored as the data's last byte; e.g. {200, 100} sums to 44 and gives 211.
 */
using System.Linq;

namespace SOLLATRA.Util {
    public static class SOLLATRAChecksum {
        public static byte Compute(byte[] data) {
            byte checksum = 0;
            for (int i = 0; i < data.Length; i++) {
                checksum += data[i];
            }
            return (byte)~checksum;
        }

        public static bool CheckData(byte[] data) {
            byte[] body = data.Take(data.Length-1).ToArray();
            byte checksum = data[data.Length - 1];
            if (checksum == SOLLATRAChecksum.Compute(body)) return true;
            return false;
        }
    }
}
