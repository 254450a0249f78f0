/*
 * Lets the user pick a firmware file and a camera address, then pushes the firmware to the camera.
 * Clicking Update wraps the file in a six-byte header in a temporary file, snapshots the form's
 * fields and starts a BackgroundWorker. The worker sends a UDP packet built from the hex message
 * and then attempts a TFTP put of the temporary file. It repeats this until a put returns without
 * a socket error or cancellation is requested, while TFTP byte counts drive the progress bar. On
 * completion the temporary file is deleted and the controls are re-enabled, and editing the IP
 * rebuilds the UDP message.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using Talvalix.Genesis.NetworkTools;
using System.Threading;


namespace MJPEG.Forms
{
    public partial class FormCameraUpdate : Form
    {
        /// <summary>
        /// Snapshot of the form's fields, taken when the upload starts; the worker reads the
        /// address, ports and message from here.
        /// </summary>
        private CameraSettings settingsBeforeUpdate;
        /// <summary>
        /// Temporary file holding the header and the firmware, created again on each upload and
        /// deleted when it ends.
        /// </summary>
        private string tmpFile;

        public FormCameraUpdate()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The getter builds a fresh CameraSettings from the controls on each read, so callers get
        /// a copy that later edits do not change.
        /// </summary>
        public CameraSettings Settings
        {
            get
            {
                CameraSettings settings = new CameraSettings();
                settings.SoftwareUpdate.File = this.tbxFilename.Text;
                settings.SoftwareUpdate.IP = this.tbxIP.Text;
                settings.SoftwareUpdate.TFTP_Port = (ushort)this.nudTFTP_port.Value;
                settings.SoftwareUpdate.UDP_Port = (ushort)this.nudUDP_Port.Value;
                settings.SoftwareUpdate.UDPMessage = this.tbxUdpMessage.Text;

                return settings;
            }
            set
            {
                this.tbxFilename.Text = value.SoftwareUpdate.File;
                this.tbxIP.Text = value.SoftwareUpdate.IP;
                this.nudTFTP_port.Value = value.SoftwareUpdate.TFTP_Port;
                this.nudUDP_Port.Value = value.SoftwareUpdate.UDP_Port;
                this.tbxUdpMessage.Text = value.SoftwareUpdate.UDPMessage;
            }
        }

        
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (openFile.ShowDialog() == DialogResult.OK)
                tbxFilename.Text = openFile.FileName;
        }


        /// <summary>
        /// The busy state lives only in tabControl.Enabled, and the same button switches between
        /// starting and cancelling.
        /// </summary>
        bool UploadInProgress
        {
            get { return !tabControl.Enabled; }
            set
            {
                tabControl.Enabled = !value;
                btnUpdate.Text = (value ? "Cancel" : "Update");
            }
        }


        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                if (!UploadInProgress)
                {
                    if (!File.Exists(tbxFilename.Text))
                    {
                        Log(tbxFilename.Text + " does not exist!");
                        return;
                    }

                    byte[] contentsFile = File.ReadAllBytes(tbxFilename.Text);

                    // GetTempFileName creates an empty file, and File.Create below overwrites it
                    // with header plus firmware.
                    tmpFile = Path.GetTempFileName();

                    //creating the update file
                    using (FileStream fs = File.Create(tmpFile))
                    {

                        //file size
                        int fileSize = contentsFile.Length;
                        // The length is written big-endian in four bytes, so a 70000-byte file
                        // gives 0x00 0x01 0x11 0x70.
                        fs.Write(new byte[1] { (byte)(fileSize >> 24) }, 0, 1);
                        fs.Write(new byte[1] { (byte)(fileSize >> 16) }, 0, 1);
                        fs.Write(new byte[1] { (byte)(fileSize >> 8) }, 0, 1);
                        fs.Write(new byte[1] { (byte)fileSize }, 0, 1);

                        //crc
                        ushort checksum = new Crc16().ComputeChecksum(contentsFile);
                        // The CRC-16 of the firmware alone follows, high byte first, giving a
                        // six-byte header in front of the contents.
                        fs.Write(new byte[1] { (byte)(checksum >> 8) }, 0, 1);
                        fs.Write(new byte[1] { (byte)checksum }, 0, 1);

                        //contents
                        fs.Write(contentsFile, 0, contentsFile.Length);
                    }
                    


                    // The worker reads only this snapshot, so it never touches controls from its
                    // own thread.
                    settingsBeforeUpdate = Settings;

                    progressBar.Value = 0;

                    // Only tab 0 starts an upload; any other selected index does nothing.
                    switch (tabControl.SelectedIndex)
                    {
                        case 0:
                            StartUpload();
                            break;
                    }

                }
                else
                {
                    switch (tabControl.SelectedIndex)
                    {
                        case 0:
                            workerUpdate.CancelAsync();
                            break;
                    }
                }
                
            }
            catch (Exception ex)
            {
                Log(ex.Message);
                Logger.Write("Error occured in FormCameraUpdate.btnUpdate_Click: " + ex.ToString());
            }
        }


        void StartUpload()
        {
            Log("Starting upload...");

            FileInfo fileInfo = new FileInfo(tbxFilename.Text);
            // Maximum is the firmware length without the six header bytes, so reported byte counts
            // can exceed it; ProgressChanged clamps them.
            progressBar.Maximum = (int)fileInfo.Length;

            Log(settingsBeforeUpdate.SoftwareUpdate.File);
            Log("to " + settingsBeforeUpdate.SoftwareUpdate.IP);

            // Controls are disabled before the worker starts, so the settings cannot change during
            // the upload.
            UploadInProgress = true;

            workerUpdate.RunWorkerAsync();
        }


        private delegate void LogHandler(string s);
        /// <summary>
        /// The worker thread calls this, so the call is re-sent through Invoke onto the UI thread
        /// before the text box is touched.
        /// </summary>
        void Log(string s)
        {
            if (tbxLog.InvokeRequired)
            {
                tbxLog.Invoke(new LogHandler(Log), new object[] { s });
            }
            else
                tbxLog.AppendText(s + Environment.NewLine);
        }

        private void workerUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                bool updated = false;

                // Upper-casing and removing "0X" turns "0x0C 0x04" into "0C 04", leaving the hex
                // digits for Utils.ToByteArray.
                byte[] updatePacket = Utils.ToByteArray(settingsBeforeUpdate.SoftwareUpdate.UDPMessage.ToUpper().Replace("0X", ""));


                TFTPClient client = new TFTPClient(settingsBeforeUpdate.SoftwareUpdate.IP, settingsBeforeUpdate.SoftwareUpdate.TFTP_Port);
                // Each pass sends the UDP packet and then tries TFTP, so a failed transfer resends
                // the packet before the next attempt.
                do
                {
                    //udp
                    using (UdpClient udpClient = new UdpClient(settingsBeforeUpdate.SoftwareUpdate.IP, settingsBeforeUpdate.SoftwareUpdate.UDP_Port))
                    {
                        Log("Sending " + settingsBeforeUpdate.SoftwareUpdate.UDPMessage);
                        udpClient.Send(updatePacket, updatePacket.Length);

                        // Waits three seconds after the UDP send before TFTP is opened.
                        Thread.Sleep(3000);
                    }

                    try
                    {
                        Log("Opening TFTP connection to " + settingsBeforeUpdate.SoftwareUpdate.IP);

                        //tftp
                        client.Put("embUpdate.bin", tmpFile, TFTPClient.Modes.Octet, new TFTPClient.tftpCallBack(tftpCallBack));

                        Thread.Sleep(1000);

                        updated = true;
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        // Only socket errors lead to a retry; any other exception leaves the loop
                        // through the outer catch.
                        Log("TFTP connection failed: " + ex.Message);
                    }
                } while (!updated && !workerUpdate.CancellationPending);

                if (!workerUpdate.CancellationPending)
                {
                    Log("Update finished");
                }
                else
                {
                    Log("Update cancelled");
                }
            }
            catch (Exception ex)
            {
                Log(ex.Message);
                Logger.Write("Error occured in FormCameraUpdate.workerUpdate_DoWork: " + ex.ToString());
            }
        }

        /// <summary>
        /// bytesSent is passed on as the progress value, a byte count rather than a percentage, and
        /// returning false once cancellation is pending signals the transfer to stop.
        /// </summary>
        bool tftpCallBack(int bytesSent)
        {
            workerUpdate.ReportProgress(bytesSent);

            return !workerUpdate.CancellationPending;
        }


        private void workerUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clamping keeps Value within Maximum, which ProgressBar requires.
            if (e.ProgressPercentage < progressBar.Maximum)
                progressBar.Value = e.ProgressPercentage;
            else
                progressBar.Value = progressBar.Maximum;
        }

        private void workerUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork returns, whether the upload finished, failed or
            // was cancelled; the temporary file is no longer needed.
            progressBar.Value = 0;
            File.Delete(tmpFile);

            UploadInProgress = false;
        }

        private void tbxIP_TextChanged(object sender, EventArgs e)
        {
            //Calculate the UDP message
            string[] ipArray = tbxIP.Text.Split('.');
            // Only a four-part address fills the message. The last part goes into the placeholder
            // as two hex digits, so 69 gives 0x45. An empty or non-numeric last part or any other
            // shape clears the message.
            if (ipArray.Length == 4)
            {
                // short.TryParse also accepts values larger than a byte, and X2 is only a minimum
                // width, so 300 gives 0x12C.
                if (!short.TryParse(ipArray[3].Trim(), out short lastPart))
                {
                    tbxUdpMessage.Text = "";
                    return;
                }

                string UdpMessage = "0x0C 0x04 0x02 0xAB 0xCD 0x05 0x0C 0x05 0x00 0x04 0x00 0xAB 0xCD 0x1A {0} 0x00 0x50 0x00 0x45";
                UdpMessage = UdpMessage.Replace("{0}", String.Format("0x{0:X2}", lastPart));
                tbxUdpMessage.Text = UdpMessage;
            }
            else
                tbxUdpMessage.Text = "";
        }


    }
}
