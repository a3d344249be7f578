/*
 * Computes a 16-bit CRC over bytes or ASCII text using the reflected CCITT polynomial, a start
 * value of 0xFFFF and a final complement, then swaps the two result bytes. The string and
 * whole-array overloads both end in the overload that takes a length.
 */
using System.Text;

namespace SOLLATRA.Util
{
    public class CRC16
    {
        private const ushort CRC16_POLY=0x8408;

        public static ushort crc16(byte[] data_p)
        {
            return crc16(data_p, ((uint)data_p.Length));
        }
        public static ushort crc16(string data)
        {
            return crc16(System.Text.Encoding.ASCII.GetBytes(data));
        }
        /// <summary>
        /// Reads length bytes from index 0, so length must not exceed the array size.
        /// </summary>
        public static ushort crc16(byte[] data_p, uint length)
        {


            byte i;
            ushort data;
            ushort crc = 0xffff;
	        uint data_ptr=0;

	        // Empty input returns ~0xFFFF, which is 0, and skips the byte swap.
	        if (length == 0)
		        return (ushort)~crc;

	        do
	        {
		        // Bits are fed least significant first; when the low bits of crc and data differ,
		        // the shifted crc is XORed with 0x8408, the bit-reversed form of 0x1021.
		        for (i = 0, data = (ushort) (0xff & data_p[data_ptr++]);
		         i < 8; 
		         i++, data >>= 1)
		        {
			        if (((crc & 0x0001) ^ (data & 0x0001)) == 1)
				        crc = (ushort) ((crc >> 1) ^ CRC16_POLY);
			        else
				        crc >>= 1;
		        }
	
	        } while (--length!=0);

	        crc = (ushort) ~crc;
            data = crc;
	        // Swaps the bytes: 0x1234 shifted left is truncated to 0x3400, and ORing in the high
	        // byte 0x12 gives 0x3412.
	        crc = (ushort) ((crc << 8) | ((data >> 8) & 0xff));
        

	        return (crc);
        }
    }
}
