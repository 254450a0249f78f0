/*
 * Rewrites a packet capture file from a small WinForms dialog: the user lists "old => new" IP and
 * MAC pairs, picks input and output files and a number of seconds to add. Start parses the pairs
 * into the ips and macs lists, creates a reader for the input and hands the run to a
 * BackgroundWorker. On that worker thread, Capture feeds each packet to OnPacketArrival, which
 * shifts its timestamp, swaps matching Ethernet and IPv4 addresses, recomputes checksums and
 * writes it out. The fields set before RunWorkerAsync are the state the two threads share, and the
 * completion handler closes both files and restores the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Diagnostics;

namespace MJPEG.Forms
{
    public class FormIP : Form
    {
        /// <summary>
        /// One mapping from an address to replace to the address that replaces it.
        /// </summary>
        public class Replace<T>
        {
            public T Old { set; get; }
            public T New { set; get; }
        }
        private System.ComponentModel.IContainer components = null;
        private Button startButton;
        private Label iLabel;
        private Button iBrowse;
        private TextBox iFile;
        private Label oLabel;
        private Button oBrowse;
        private TextBox oFile;
        private SaveFileDialog oFileDialog;
        private OpenFileDialog iFileDialog;
        private Label secondsLabel;
        private NumericUpDown iSeconds;
        private BackgroundWorker replaceWorker;
        private ProgressBar PGB;
        private TextBox iPs;
        private TextBox mACs;
        private Label ipLabel;
        private Label macLabel;
        private TextBox outputBox;
        /// <summary>
        /// Rebuilt from the text boxes on each Start and read by the packet handler on the worker
        /// thread.
        /// </summary>
        private List<Replace<IPAddress>> ips;
        private List<Replace<PhysicalAddress>> macs;
        /// <summary>
        /// Added to the seconds part of every packet timestamp.
        /// </summary>
        private ulong seconds;
        private string inputPath, outputPath;
        private CaptureFileReaderDevice device;
        private CaptureFileWriterDevice writer;
        /// <summary>
        /// Set on the worker thread and shown by the completion handler on the UI thread.
        /// </summary>
        private Exception error;
        public FormIP()
        {
            InitializeComponent();
            ips = new List<Replace<IPAddress>>();
            macs = new List<Replace<PhysicalAddress>>();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires Start, both browse buttons, the input text change and the worker's DoWork and
        /// completion events; the default box texts show the expected "old =&gt; new" line format.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormIP));
            this.startButton = new Button();
            this.iLabel = new Label();
            this.iBrowse = new Button();
            this.iFile = new TextBox();
            this.oLabel = new Label();
            this.oBrowse = new Button();
            this.oFile = new TextBox();
            this.oFileDialog = new SaveFileDialog();
            this.iFileDialog = new OpenFileDialog();
            this.secondsLabel = new Label();
            this.iSeconds = new NumericUpDown();
            this.replaceWorker = new BackgroundWorker();
            this.PGB = new ProgressBar();
            this.iPs = new TextBox();
            this.mACs = new TextBox();
            this.ipLabel = new Label();
            this.macLabel = new Label();
            this.outputBox = new TextBox();
            ((ISupportInitialize)this.iSeconds).BeginInit();
            this.SuspendLayout();
            // startButton
            this.startButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.startButton.Location = new Point(767, 213);
            this.startButton.Name = "startButton";
            this.startButton.Size = new Size(75, 23);
            this.startButton.TabIndex = 0;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new EventHandler(this.startButton_Click);
            // iLabel
            this.iLabel.AutoSize = true;
            this.iLabel.Location = new Point(12, 9);
            this.iLabel.Name = "iLabel";
            this.iLabel.Size = new Size(34, 13);
            this.iLabel.TabIndex = 9;
            this.iLabel.Text = "Input:";
            // iBrowse
            this.iBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.iBrowse.Location = new Point(817, 4);
            this.iBrowse.Name = "iBrowse";
            this.iBrowse.Size = new Size(25, 23);
            this.iBrowse.TabIndex = 7;
            this.iBrowse.Text = "...";
            this.iBrowse.UseVisualStyleBackColor = true;
            this.iBrowse.Click += new EventHandler(this.iBrowse_Click);
            // iFile
            this.iFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.iFile.Location = new Point(80, 6);
            this.iFile.Name = "iFile";
            this.iFile.Size = new Size(730, 20);
            this.iFile.TabIndex = 8;
            this.iFile.TextChanged += new EventHandler(this.iFile_TextChanged);
            // oLabel
            this.oLabel.AutoSize = true;
            this.oLabel.Location = new Point(12, 36);
            this.oLabel.Name = "oLabel";
            this.oLabel.Size = new Size(42, 13);
            this.oLabel.TabIndex = 12;
            this.oLabel.Text = "Output:";
            // oBrowse
            this.oBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.oBrowse.Location = new Point(817, 31);
            this.oBrowse.Name = "oBrowse";
            this.oBrowse.Size = new Size(25, 23);
            this.oBrowse.TabIndex = 10;
            this.oBrowse.Text = "...";
            this.oBrowse.UseVisualStyleBackColor = true;
            this.oBrowse.Click += new EventHandler(this.oBrowse_Click);
            // oFile
            this.oFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.oFile.Location = new Point(80, 33);
            this.oFile.Name = "oFile";
            this.oFile.Size = new Size(730, 20);
            this.oFile.TabIndex = 11;
            // oFileDialog
            this.oFileDialog.DefaultExt = "cap";
            this.oFileDialog.Filter = "Capture files (*.cap)|*.cap";
            // iFileDialog
            this.iFileDialog.FileName = "";
            this.iFileDialog.Filter = "Capture files (*.cap)|*.cap";
            // secondsLabel
            this.secondsLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.secondsLabel.AutoSize = true;
            this.secondsLabel.Location = new Point(516, 218);
            this.secondsLabel.Name = "secondsLabel";
            this.secondsLabel.Size = new Size(66, 13);
            this.secondsLabel.TabIndex = 19;
            this.secondsLabel.Text = "Add seconds:";
            // iSeconds
            this.iSeconds.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.iSeconds.Location = new Point(625, 215);
            this.iSeconds.Name = "iSeconds";
            this.iSeconds.Size = new Size(122, 20);
            this.iSeconds.TabIndex = 20;
            // replaceWorker
            this.replaceWorker.WorkerSupportsCancellation = true;
            this.replaceWorker.DoWork += new DoWorkEventHandler(this.replaceWorker_DoWork);
            this.replaceWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.replaceWorker_RunWorkerCompleted);
            // PGB
            this.PGB.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.PGB.Location = new Point(12, 213);
            this.PGB.Name = "PGB";
            this.PGB.Size = new Size(498, 23);
            this.PGB.TabIndex = 23;
            // iPs
            this.iPs.Location = new Point(12, 85);
            this.iPs.Multiline = true;
            this.iPs.Name = "iPs";
            this.iPs.ScrollBars = ScrollBars.Vertical;
            this.iPs.Size = new Size(401, 116);
            this.iPs.TabIndex = 24;
            this.iPs.Text = "203.0.113.1 => 203.0.113.2";
            // mACs
            this.mACs.Location = new Point(419, 85);
            this.mACs.Multiline = true;
            this.mACs.Name = "mACs";
            this.mACs.ScrollBars = ScrollBars.Vertical;
            this.mACs.Size = new Size(423, 116);
            this.mACs.TabIndex = 25;
            this.mACs.Text = "00-00-00-00-00-01 => 00-00-00-00-00-02";
            // ipLabel
            this.ipLabel.AutoSize = true;
            this.ipLabel.Location = new Point(9, 69);
            this.ipLabel.Name = "ipLabel";
            this.ipLabel.Size = new Size(20, 13);
            this.ipLabel.TabIndex = 26;
            this.ipLabel.Text = "IP";
            // macLabel
            this.macLabel.AutoSize = true;
            this.macLabel.Location = new Point(416, 69);
            this.macLabel.Name = "macLabel";
            this.macLabel.Size = new Size(33, 13);
            this.macLabel.TabIndex = 27;
            this.macLabel.Text = "MAC";
            // outputBox
            this.outputBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.outputBox.Location = new Point(12, 207);
            this.outputBox.Multiline = true;
            this.outputBox.Name = "outputBox";
            this.outputBox.ReadOnly = true;
            this.outputBox.ScrollBars = ScrollBars.Vertical;
            this.outputBox.Size = new Size(830, 0);
            this.outputBox.TabIndex = 28;
            // FormIP
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(854, 249);
            this.Controls.Add(this.outputBox);
            this.Controls.Add(this.macLabel);
            this.Controls.Add(this.ipLabel);
            this.Controls.Add(this.mACs);
            this.Controls.Add(this.iPs);
            this.Controls.Add(this.PGB);
            this.Controls.Add(this.iSeconds);
            this.Controls.Add(this.secondsLabel);
            this.Controls.Add(this.oLabel);
            this.Controls.Add(this.oBrowse);
            this.Controls.Add(this.oFile);
            this.Controls.Add(this.iLabel);
            this.Controls.Add(this.iBrowse);
            this.Controls.Add(this.iFile);
            this.Controls.Add(this.startButton);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "FormIP";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "IP / MAC Replace";
            this.Load += new EventHandler(this.FormIP_Load);
            ((ISupportInitialize)this.iSeconds).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Setting iFile.Text raises iFile_TextChanged, which also fills in the output path.
        /// </summary>
        private void iBrowse_Click(object a, EventArgs b)
        {
            if (this.iFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.iFile.Text = this.iFileDialog.FileName;
            }
        }
        private void oBrowse_Click(object a, EventArgs b)
        {
            if (this.oFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.oFile.Text = this.oFileDialog.FileName;
            }
        }

        /// <summary>
        /// Logs the full exception text, then shows it to the user.
        /// </summary>
        private void onError(Exception a)
        {
            Logger.Write(a.ToString());
            MessageBox.Show(a.ToString());
        }
        /// <summary>
        /// Locks every input while a run is in progress; the start button stays enabled because it
        /// doubles as Stop.
        /// </summary>
        private bool Enabled
        {
            set
            {
                this.iPs.Enabled = value;
                this.mACs.Enabled = value;
                this.iFile.Enabled = value;
                this.oFile.Enabled = value;
                this.iSeconds.Enabled = value;
                iBrowse.Enabled = value;
                oBrowse.Enabled = value;
            }
        }
        private void startButton_Click(object a, EventArgs b)
        {
            try
            {
                if (!replaceWorker.IsBusy)
                {

                    // IP
                    {
                        string[] lines = this.iPs.Lines;
                        // Cleared first so pairs from an earlier run do not carry over.
                        ips.Clear();

                        for (int i = 0; i < lines.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(lines[i]))
                            {
                                string[] text = lines[i].Split(new string[] { "=>" }, StringSplitOptions.RemoveEmptyEntries);
                                IPAddress ip1 = null, ip2 = null;
                                if (text.Length != 2 || !IPAddress.TryParse(text[0].Trim(), out ip1) || !IPAddress.TryParse(text[1].Trim(), out ip2))
                                {
                                    // The number in the message is 1-based; the throw skips
                                    // starting the worker and lands in onError.
                                    throw new Exception("Error in line:" + (i + 1) + ", Format: original old => replaced ip\r\n");
                                }

                                ips.Add(new Replace<IPAddress>()
                                {
                                    Old = ip1,
                                    New = ip2
                                });
                            }
                        }
                    }

                    // MAC
                    this.mACs.Text = this.mACs.Text.ToUpper();
                    {
                        // The text was just uppercased so the hex digits of each address reach
                        // PhysicalAddress.Parse in one case.
                        string[] lines = this.mACs.Lines;
                        macs.Clear();

                        for (int i = 0; i < lines.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(lines[i]))
                            {
                                string[] text = lines[i].Split(new string[] { "=>" }, StringSplitOptions.RemoveEmptyEntries);
                                PhysicalAddress mac1 = null, mac2 = null;
                                try
                                {
                                    if (text.Length != 2)
                                    {
                                        throw new Exception();
                                    }
                                    mac1 = PhysicalAddress.Parse(text[0].Trim());
                                    mac2 = PhysicalAddress.Parse(text[1].Trim());
                                }
                                catch
                                {
                                    // A wrong part count and any parse failure both end here,
                                    // reported with the same 1-based line message.
                                    throw new Exception("Error in line:" + (i + 1) + ", Format: original old => replaced mac\r\n");
                                }

                                macs.Add(new Replace<PhysicalAddress>()
                                {
                                    Old = mac1,
                                    New = mac2
                                });
                            }
                        }
                    }

                    // NumericUpDown yields a decimal, which is cast to the unsigned offset.
                    seconds = (ulong)iSeconds.Value;
                    inputPath = iFile.Text;
                    outputPath = oFile.Text;

                    device = new CaptureFileReaderDevice(inputPath);
                    // Removing before adding keeps exactly one subscription of the handler.
                    device.OnPacketArrival -= new PacketArrivalEventHandler(OnPacketArrival);
                    device.OnPacketArrival += new PacketArrivalEventHandler(OnPacketArrival);

                    // Marquee style because the packet count is not known ahead of time.
                    PGB.Style = ProgressBarStyle.Marquee;
                    startButton.Text = ("Stop");
                    Enabled = false;
                    replaceWorker.RunWorkerAsync();
                }
                else
                {
                    // The packet handler closes the device on the worker thread, which ends the
                    // delivery; the cancel flag is read again after Capture returns.
                    replaceWorker.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                onError(ex);
            }
        }
        /// <summary>
        /// Runs on the worker thread, called from within device.Capture once per packet.
        /// </summary>
        private void OnPacketArrival(object a, PacketCapture c)
        {
            if (replaceWorker.CancellationPending)
            {
                // Closing the reader ends Capture, so the worker can return and report
                // cancellation.
                device.Close();
                return;
            }
            RawCapture b = c.GetPacket();
            // With seconds = 3600, a packet stamped 10:00:00 is written as 11:00:00.
            b.Timeval.Seconds += seconds;
            var ethernetPacket = b.GetPacket() as EthernetPacket;
            // Frames that are not Ethernet are written with only the time shift.
            if (ethernetPacket == null)
            {
                writer.Write(b);
                return;
            }

            // Pairs are applied in list order, so A => B followed by B => C turns A into C,
            // because the later pair sees the earlier result.
            foreach (Replace<PhysicalAddress> item in macs)
            {
                if (ethernetPacket.SourceHardwareAddress.Equals(item.Old))
                {
                    ethernetPacket.SourceHardwareAddress = item.New;
                }
                if (ethernetPacket.DestinationHardwareAddress.Equals(item.Old))
                {
                    ethernetPacket.DestinationHardwareAddress = item.New;
                }
            }
            ethernetPacket.UpdateCalculatedValues();
            var ipPacket = ethernetPacket.PayloadPacket as IPv4Packet;
            // Non-IPv4 payloads are written with only the MAC and time changes.
            if (ipPacket == null)
            {
                writer.Write(b);
                return;
            }
            // The same in-order chaining as the MAC pairs applies to IP pairs.
            foreach (Replace<IPAddress> item in ips)
            {
                if (ipPacket.SourceAddress.Equals(item.Old))
                {
                    ipPacket.SourceAddress = item.New;
                }
                if (ipPacket.DestinationAddress.Equals(item.Old))
                {
                    ipPacket.DestinationAddress = item.New;
                }
            }
            // Recomputed after the swaps so the IPv4 header checksum and the TCP or UDP checksum,
            // whose pseudo-header holds the addresses, cover the new addresses.
            ipPacket.UpdateIPChecksum();
            (ipPacket.PayloadPacket as UdpPacket)?.UpdateUdpChecksum();
            (ipPacket.PayloadPacket as TcpPacket)?.UpdateTcpChecksum();
            // The capture is written once, after all edits to its parsed packet.
            writer.Write(b);
        }

        private void iFile_TextChanged(object sender, EventArgs e)
        {
            // "trace.ip.cap" gives "trace"; a name without ".ip.cap" leaves the output to be
            // chosen, so the input is never the output.
            oFile.Text = iFile.Text.Contains(".ip.cap") ? iFile.Text.Replace(".ip.cap", "") : "";
        }

        /// <summary>
        /// Runs on the worker thread; the reader is opened before the writer, which is opened from
        /// it, and FileMode.Create replaces any existing output file.
        /// </summary>
        private void replaceWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            error = null;
            try
            {
                device.Open();
                writer = new CaptureFileWriterDevice(outputPath, FileMode.Create);
                writer.Open(device);
                // Blocks until the file is read to its end or the handler closes the device on
                // cancel.
                device.Capture(-1);
                e.Cancel = replaceWorker.CancellationPending;
            }
            catch (Exception ex)
            {
                // Kept in a field instead of propagated, so the completion handler can show it.
                error = ex;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends, whether it ended normally, by error or by
        /// cancel.
        /// </summary>
        private void replaceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (error != null)
            {
                MessageBox.Show(error.ToString());
            }
            if (device != null)
            {
                // The writer can still be null if the run failed before it was created.
                writer?.Close();
                device.Close();
            }
            PGB.Style = ProgressBarStyle.Blocks;
            Enabled = true;

            startButton.Text = ("Start");
        }

        private void FormIP_Load(object a, EventArgs b)
        {
        }

        private void error_DataReceived(object sender, DataReceivedEventArgs e)
        {
            OnOutputDataReceived(e.Data);
        }
        /// <summary>
        /// Ignores null and empty lines; from another thread it re-invokes itself on the UI thread
        /// before appending.
        /// </summary>
        private void OnOutputDataReceived(string line)
        {
            if (string.IsNullOrEmpty(line)) return;

            if (this.outputBox.InvokeRequired)
            {
                this.outputBox.Invoke(new AppendTextHandler(OnOutputDataReceived), line);
                return;
            }

            this.outputBox.AppendText(line + Environment.NewLine);
        }

        /// <summary>
        /// Signature used to marshal OnOutputDataReceived through Invoke.
        /// </summary>
        private delegate void AppendTextHandler(string s);
    }
}
