using System;

namespace MJPEG
{
    public static class Utils
    {
        /// <summary>
        /// Turns hex text such as "0C 04 02 AB" into bytes, one byte per whitespace-separated
        /// group; a "0x" prefix on a group is allowed.
        /// </summary>
        public static byte[] ToByteArray(string hex)
        {
            string[] groups = hex.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            byte[] bytes = new byte[groups.Length];
            for (int i = 0; i < groups.Length; i++)
                bytes[i] = Convert.ToByte(groups[i], 16);
            return bytes;
        }
    }
}
