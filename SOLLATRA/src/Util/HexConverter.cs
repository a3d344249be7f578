using System;

namespace SOLLATRA.Util
{
    /// <summary>
    /// Converts hex text to bytes and reads big-endian integers from a byte array, as SeaTag
    /// packets store their multi-byte fields.
    /// </summary>
    public static class HexConverter
    {
        /// <summary>
        /// Converts hex text ("0A1b..", two digits a byte, either case) to its bytes.
        /// </summary>
        /// <exception cref="FormatException">Odd length or a character that is not a hex digit.</exception>
        public static byte[] GetBytes(string hex)
        {
            if (hex == null)
                throw new ArgumentNullException("hex");
            if (hex.Length % 2 != 0)
                throw new FormatException(String.Format("hex text of odd length {0}", hex.Length));

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)((Digit(hex[2 * i]) << 4) | Digit(hex[2 * i + 1]));
            }
            return bytes;
        }

        private static int Digit(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            throw new FormatException(String.Format("'{0}' is not a hex digit", c));
        }

        /// <summary>
        /// Reads count bytes at index, most significant first.
        /// </summary>
        private static uint ReadBigEndian(byte[] data, int index, int count)
        {
            uint value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | data[index + i];
            }
            return value;
        }

        public static byte ToUInt8(byte[] data, int index)
        {
            return data[index];
        }

        public static ushort ToUInt16(byte[] data, int index)
        {
            return (ushort)ReadBigEndian(data, index, 2);
        }

        /// <summary>
        /// The 3 bytes fill the low 24 bits of the result.
        /// </summary>
        public static uint ToUInt24(byte[] data, int index)
        {
            return ReadBigEndian(data, index, 3);
        }

        public static uint ToUInt32(byte[] data, int index)
        {
            return ReadBigEndian(data, index, 4);
        }

        public static sbyte ToInt8(byte[] data, int index)
        {
            return (sbyte)data[index];
        }

        public static short ToInt16(byte[] data, int index)
        {
            return (short)ReadBigEndian(data, index, 2);
        }

        /// <summary>
        /// Two's complement over 24 bits: 0xFFFFFF is -1.
        /// </summary>
        public static int ToInt24(byte[] data, int index)
        {
            return ((int)(ReadBigEndian(data, index, 3) << 8)) >> 8;
        }

        public static int ToInt32(byte[] data, int index)
        {
            return (int)ReadBigEndian(data, index, 4);
        }
    }
}
