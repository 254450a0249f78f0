using System.Text;

namespace MJPEG
{
    public static class DataConverter
    {
        /// <summary>
        /// Writes each byte as two hex digits, separated by the given text.
        /// </summary>
        public static string bytes2string(byte[] data, string separator)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (i > 0)
                    sb.Append(separator);
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
