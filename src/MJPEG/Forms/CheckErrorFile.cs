using System;
using System.IO;
using System.Text;

namespace MJPEG.Forms
{
    /// <summary>
    /// A channel's error file: three header lines (the creation time, the check limits and
    /// CheckInfo.Header), then one CheckInfo per line, as SetSourceOpen reads it back.
    /// </summary>
    public class CheckErrorFile
    {
        private StreamWriter writer;

        public void Create(string filename)
        {
            // UTF-16 text like the report, overwriting any existing file.
            writer = new StreamWriter(filename, false, Encoding.Unicode);
            writer.WriteLine(DateTime.Now.ToString());
            writer.WriteLine(Settings.Instance.Check.ToString());
            writer.WriteLine(CheckInfo.Header);
        }

        public void Write(CheckInfo info)
        {
            // A message of several lines is joined with spaces, so each CheckInfo stays one line.
            writer.WriteLine(string.Join(" ", info.ToString().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)));
        }

        /// <summary>
        /// Does nothing if Create was never called.
        /// </summary>
        public void Close()
        {
            if (writer != null)
            {
                writer.Close();
            }
        }
    }
}
