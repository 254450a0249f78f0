namespace MJPEG.Forms
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Windows.Forms;
    using ZedGraph;

    /// <summary>
    /// One camera channel: its address from its two text boxes, its counters while frames are
    /// assembled, its recording files and its picture control.
    /// </summary>
    public class Data
    {
        public readonly PictControl pictureBox;
        public readonly TextBox textBoxIP;
        public readonly TextBox textBoxMAC;
        private readonly ChangeControl changeControl;
        /// <summary>
        /// Set while a frame waits on the UI thread for its picture control.
        /// </summary>
        private volatile bool showPending;

        public Data(PictControl pictureBox, ChangeControl changeControl, TextBox textBoxIP, TextBox textBoxMAC)
        {
            this.pictureBox = pictureBox;
            this.changeControl = changeControl;
            this.textBoxIP = textBoxIP;
            this.textBoxMAC = textBoxMAC;
            // Room for one JPEG of the size playback reads, for seeking before any playback.
            this.ImageData = new ImageData(2 * 1024 * 1024, 0);
            this.GraphDataList = new PointPairList();
            this.Reset();
        }

        public IPAddress Ip { get; private set; }
        public PhysicalAddress MacAddress { get; private set; }
        /// <summary>
        /// The channel takes part in a capture: it has an IP address in IP mode, a MAC address in
        /// MAC mode.
        /// </summary>
        public bool Active { get; private set; }
        public bool Started { get; set; }
        public int ImageCount { get; set; }
        public ImageData ImageData { get; set; }
        public ulong TimeStamp { get; set; }
        public byte SGA1722_SequenceNumber { get; set; }
        public bool DataOverflow { get; set; }
        public PointPairList GraphDataList { get; private set; }
        public MJpegFile MjpegFile { get; private set; }
        public ReportFile ReportFile { get; private set; }
        public CheckErrorFile CheckErrorFile { get; private set; }
        public BinaryReader MJpegReader { get; set; }
        public string FilenameMjpeg { get; set; }

        /// <summary>
        /// The report beside the MJPEG file: "rec_S1.mjpeg" gives "rec_S1.txt".
        /// </summary>
        public string FilenameReport
        {
            get { return ReportName(FilenameMjpeg); }
        }

        /// <summary>
        /// The error file beside the MJPEG file: "rec_S1.mjpeg" gives "rec_S1.err.txt".
        /// </summary>
        public string FilenameError
        {
            get { return Path.ChangeExtension(FilenameMjpeg, ".err.txt"); }
        }

        internal static string ReportName(string filenameMjpeg)
        {
            return Path.ChangeExtension(filenameMjpeg, ".txt");
        }

        /// <summary>
        /// Reads the addresses from the text boxes (an empty or unreadable box gives none) and
        /// starts the counters, the graph and the recording files afresh. The file names and the
        /// reader are kept.
        /// </summary>
        public void Reset()
        {
            IPAddress ip;
            this.Ip = IPAddress.TryParse(this.textBoxIP.Text.Trim(), out ip) ? ip : null;
            try
            {
                this.MacAddress = this.textBoxMAC.Text.Trim().Length > 0 ? PhysicalAddress.Parse(this.textBoxMAC.Text.Trim().ToUpper()) : null;
            }
            catch (FormatException)
            {
                // MacResolver writes "N/A" or "Err" when it finds no address.
                this.MacAddress = null;
            }
            this.Active = Settings.Instance.DataFormat == DataFormat.IP ? this.Ip != null : this.MacAddress != null;
            this.Started = false;
            this.ImageCount = 0;
            this.TimeStamp = 0UL;
            this.SGA1722_SequenceNumber = 0;
            this.DataOverflow = false;
            this.GraphDataList.Clear();
            this.MjpegFile = new MJpegFile();
            this.ReportFile = new ReportFile();
            this.CheckErrorFile = new CheckErrorFile();
        }

        /// <summary>
        /// From the decode threads: hands the frame's image to the picture control on the UI
        /// thread and returns true, or returns false without showing it while the control's
        /// previous frame is still waiting or the control has no window yet.
        /// </summary>
        public bool ShowImage(ImageData image)
        {
            if (this.showPending || !this.pictureBox.IsHandleCreated)
            {
                return false;
            }
            Image bitmap = image.GetImage();
            this.showPending = true;
            this.pictureBox.BeginInvoke((MethodInvoker)delegate
            {
                this.pictureBox.Image = bitmap;
                this.changeControl.Change = true;
                this.changeControl.Invalidate();
                this.showPending = false;
            });
            return true;
        }

        /// <summary>
        /// On the UI thread while seeking a recording: JpegData holds the frame just read, so the
        /// size of an earlier decoded frame is cleared and GetImage decodes the JPEG. A frame
        /// that does not decode shows no picture.
        /// </summary>
        public void ShowImage2(ImageData image)
        {
            image.Width = 0;
            image.Height = 0;
            try
            {
                this.pictureBox.Image = image.GetImage();
            }
            catch (ArgumentException)
            {
                this.pictureBox.Image = null;
            }
        }
    }
}
