// Stand-in for MiscUtil's EndianBitConverter (MiscUtil is not served by any registry):
// only the little-endian members that PCAPBuffer calls.
using System;

namespace MiscUtil.Conversion
{
    public abstract class EndianBitConverter
    {
        public static readonly LittleEndianBitConverter Little = new LittleEndianBitConverter();
    }

    public sealed class LittleEndianBitConverter : EndianBitConverter
    {
        public int ToInt32(byte[] value, int startIndex)
        {
            return (int)ToUInt32(value, startIndex);
        }

        public uint ToUInt32(byte[] value, int startIndex)
        {
            return (uint)(value[startIndex] | value[startIndex + 1] << 8 | value[startIndex + 2] << 16 | value[startIndex + 3] << 24);
        }

        public void CopyBytes(int value, byte[] buffer, int index)
        {
            CopyBytes((uint)value, buffer, index);
        }

        public void CopyBytes(uint value, byte[] buffer, int index)
        {
            for (int i = 0; i < 4; i++)
            {
                buffer[index + i] = (byte)(value >> (8 * i));
            }
        }
    }
}
