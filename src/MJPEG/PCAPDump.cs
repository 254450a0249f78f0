using System.IO;
using SharpPcap;
using SharpPcap.LibPcap;

namespace MJPEG
{
    /// <summary>
    /// Writes captured packets, with their times, to one pcap file at a time.
    /// </summary>
    public class PCAPDump
    {
        private CaptureFileWriterDevice writer;

        public bool IsOpened
        {
            get { return writer != null; }
        }

        /// <summary>
        /// Starts a new Ethernet capture file; an existing file is overwritten.
        /// </summary>
        public void Create(string filename)
        {
            writer = new CaptureFileWriterDevice(filename, FileMode.Create);
            writer.Open(new DeviceConfiguration { LinkLayerType = PacketDotNet.LinkLayers.Ethernet });
        }

        public void Write(RawCapture packet)
        {
            writer.Write(packet);
        }

        /// <summary>
        /// Closes the file; does nothing when none is open.
        /// </summary>
        public void Close()
        {
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }
    }
}
