namespace MJPEG
{
    /// <summary>
    /// CRC-16/ARC (also called CRC-16/IBM): polynomial 0x8005 processed bit-reversed as 0xA001,
    /// initial value 0, no final XOR. "123456789" gives 0xBB3D.
    /// </summary>
    public class Crc16
    {
        private const ushort Polynomial = 0xA001;
        private readonly ushort[] table = new ushort[256];

        public Crc16()
        {
            for (int i = 0; i < table.Length; i++)
            {
                ushort value = (ushort)i;
                for (int bit = 0; bit < 8; bit++)
                    value = (ushort)((value & 1) != 0 ? (value >> 1) ^ Polynomial : value >> 1);
                table[i] = value;
            }
        }

        public ushort ComputeChecksum(byte[] bytes)
        {
            ushort crc = 0;
            foreach (byte b in bytes)
                crc = (ushort)((crc >> 8) ^ table[(byte)(crc ^ b)]);
            return crc;
        }
    }
}
