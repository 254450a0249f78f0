namespace MJPEG.Forms
{
    using LicenseProject;
    using MemoryAccess;
    using ServiceAdapters;
    using SharpPcap;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public partial class FormMain : Form
    {
        private void UpdateStatusDisplay(object sender, EventArgs e)
        {
            try
            {
                lock (this.syncLock)
                {
                    this.reportFileTextBox.AppendText(this.logBuilder.ToString());
                    this.logBuilder.Length = 0;
                    foreach (CheckInfo info1 in this.checkInfos)
                    {
                        ListViewItem item1 = new ListViewItem(new string[] {
                            this.streamNames[info1.Index],
                            info1.ImageNumber.ToString(),
                            info1.PacketNumber.ToString(),
                            info1.ErrorMessage
                        });
                        item1.ForeColor = this.ArrayData[info1.Index].pictureBox.BorderColor;
                        item1.Tag = info1;
                        this.errorList.Items.Add(item1);
                        this.errorList.EnsureVisible(this.errorList.Items.Count - 1);
                    }
                    this.checkInfos.Clear();
                }
                this.statusLabel.Text = this.errorList.Items.Count.ToString();
                if (this.packageDumpEnabled && (this.activeDevice != null) && this.activeDevice.Opened)
                {
                    LivePcapDevice device1 = (LivePcapDevice) this.activeDevice;
                    ICaptureStatistics statistics1 = this.activeDevice.Statistics;
                    uint num1 = statistics1.DroppedPackets;
                    uint num2 = statistics1.ReceivedPackets;
                    num1 += device1.FIFO_DroppedPackets;
                    this.statusText.Text = string.Concat(new object[] {
                        ProcessMemoryHelper.DecryptResourceString(14170),
                        (DateTime.MinValue + TimeSpan.FromTicks((long) this.elapsedTicks * 10L)).ToString(ProcessMemoryHelper.DecryptResourceString(14186)),
                        ProcessMemoryHelper.DecryptResourceString(14204),
                        num2.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14238),
                        num1.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14266),
                        this.imageCount.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14294),
                        this.imageBuffer.FrameRateReceive.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14322),
                        this.imageBuffer.FrameRateDecode.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14352),
                        (this.receivedBytes >> 17).ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14370),
                        this.pictureControl1.PaintCount
                    });
                    this.lastSequence = 0;
                    this.pictureControl1.PaintCount = 0;
                    this.fifoProgressBar.Value = this.imageBuffer.Capacity - this.imageBuffer.FreeImageCount;
                    this.kernelProgressBar.Value = device1.FIFO_BufferDataSize;
                    if (this.sequenceNumber < num1)
                    {
                        this.LogMessage((num1 - this.sequenceNumber).ToString() + ProcessMemoryHelper.DecryptResourceString(14408));
                    }
                    this.sequenceNumber = num1;
                }
                else if (this.errorCount > 0)
                {
                    this.statusText.Text = string.Concat(new object[] {
                        ProcessMemoryHelper.DecryptResourceString(14444),
                        (DateTime.MinValue + TimeSpan.FromTicks((long) this.elapsedTicks * 10L)).ToString(ProcessMemoryHelper.DecryptResourceString(14460)),
                        ProcessMemoryHelper.DecryptResourceString(14478),
                        this.errorCount.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14508),
                        this.imageCount.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14536),
                        this.imageBuffer.FrameRateDecode.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14562),
                        (this.lastSequence >> 17).ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14580),
                        this.pictureControl1.PaintCount
                    });
                    this.lastSequence = 0;
                    this.pictureControl1.PaintCount = 0;
                    this.fifoProgressBar.Value = this.imageBuffer.Capacity - this.imageBuffer.FreeImageCount;
                }
                else
                {
                    this.statusText.Text = string.Empty;
                    this.fifoProgressBar.Value = 0;
                    this.kernelProgressBar.Value = 0;
                }
                if (this.IsWorkerBusy())
                {
                    this.bufferTrackBar.Value = Math.Min(this.packetCount, this.bufferTrackBar.Maximum);
                }
                if ((this.captureDrive != null) && (this.captureDrive.AvailableFreeSpace < 104857600L))
                {
                    this.LogMessage(ProcessMemoryHelper.DecryptResourceString(14618) + this.captureDrive.Name);
                    this.CancelCapture(this, EventArgs.Empty);
                }
                if (this.isRunning)
                {
                    this.Close();
                }
            }
            catch (Exception exception1)
            {
                this.LogException(exception1, ProcessMemoryHelper.DecryptResourceString(14670));
            }
        }

        private bool IsSeekEnabled()
        {
            return this.bufferTrackBar.Enabled;
        }

        private void SetSourceOpen(bool value)
        {
            try
            {
                if (value)
                {
                    this.firstRadio.Checked = true;
                    string text1 = this.mjpegPathTextBox.Text;
                    for (int num1 = 0; num1 < 6; num1++)
                    {
                        this.ArrayData[num1].FilenameMjpeg = text1.Replace("_0.mjpeg", "_" + this.streamNames[num1] + ".mjpeg");
                    }
                    List<ImageInfo> list1 = new List<ImageInfo>();
                    List<CheckInfo> list2 = new List<CheckInfo>();
                    if (!File.Exists(this.ArrayData[0].FilenameMjpeg) && File.Exists(this.mjpegPathTextBox.Text))
                    {
                        this.ArrayData[0].FilenameMjpeg = this.mjpegPathTextBox.Text;
                    }
                    int num2 = 0;
                    for (int num3 = 0; num3 < 6; num3++)
                    {
                        if (File.Exists(this.ArrayData[num3].FilenameMjpeg))
                        {
                            num2++;
                            this.ArrayData[num3].MJpegReader = new BinaryReader(File.OpenRead(this.ArrayData[num3].FilenameMjpeg));
                            using (StreamReader reader1 = File.OpenText(this.ArrayData[num3].FilenameReport))
                            {
                                reader1.ReadLine();
                                reader1.ReadLine();
                                string text2;
                                while ((text2 = reader1.ReadLine()) != null)
                                {
                                    ImageInfo info2 = new ImageInfo(text2);
                                    info2.Index = num3;
                                    list1.Add(info2);
                                }
                            }
                            if ((this.errorList.Items.Count == 0) && File.Exists(this.ArrayData[num3].FilenameError))
                            {
                                using (StreamReader reader2 = File.OpenText(this.ArrayData[num3].FilenameError))
                                {
                                    reader2.ReadLine();
                                    reader2.ReadLine();
                                    reader2.ReadLine();
                                    string text3;
                                    while ((text3 = reader2.ReadLine()) != null)
                                    {
                                        CheckInfo info3 = new CheckInfo {
                                            Index = num3
                                        };
                                        if (info3.Parse(text3))
                                        {
                                            list2.Add(info3);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (num2 == 0)
                    {
                        throw new Exception("ファイルが存在しません。");
                    }
                    list1.Sort();
                    this.imageInfos = list1.ToArray();
                    if (this.errorList.Items.Count == 0)
                    {
                        list2.Sort();
                        foreach (CheckInfo info4 in list2)
                        {
                            for (int num5 = 0; num5 < this.imageInfos.Length; num5++)
                            {
                                if ((this.imageInfos[num5].Index == info4.Index) && (this.imageInfos[num5].ImageNumber == info4.ImageNumber))
                                {
                                    info4.TotalImageNumber = num5 + 1;
                                    break;
                                }
                            }
                        }
                        this.errorList.Items.Clear();
                        this.checkInfos = list2;
                    }
                    this.bufferTrackBar.Maximum = this.imageInfos.Length - 1;
                }
                else
                {
                    this.errorList.Items.Clear();
                    this.SetPlaybackRunning(false);
                    this.currentImage = null;
                    for (int num6 = 0; num6 < 6; num6++)
                    {
                        if (this.ArrayData[num6].MJpegReader != null)
                        {
                            this.ArrayData[num6].MJpegReader.Close();
                        }
                    }
                }
                this.startButton.Enabled = value;
                this.connectButton.Enabled = value;
                this.setTimeButton.Enabled = value;
                this.clearMenuItem.Enabled = value;
                this.copyMenuItem.Enabled = value;
                this.settingsMenuItem.Enabled = value;
                this.bufferTrackBar.Enabled = value;
            }
            catch (Exception exception1)
            {
                this.LogException(exception1, ProcessMemoryHelper.DecryptResourceString(14778));
                this.SetSourceOpen(false);
            }
        }

        private void ReadFramesInBackground(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i < 6; i++)
            {
                this.ArrayData[i].Reset();
            }
            this.captureThreads.Start(this.bufferThreads);
            this.elapsedTicks = 0UL;
            while (this.packetCount <= this.bufferTrackBar.Maximum)
            {
                this.currentImage = this.imageInfos[this.packetCount++];
                if (this.elapsedTicks == 0UL)
                {
                    this.elapsedTicks = this.currentImage.TimeStamp - ((ulong) this.uptimeTimer.ElapsedMilliseconds);
                }
                while (((ulong) ((long) this.elapsedTicks + this.uptimeTimer.ElapsedMilliseconds)) < this.currentImage.TimeStamp)
                {
                    Thread.Sleep(10);
                    if (this.dumpWorker.CancellationPending)
                    {
                        break;
                    }
                }
                if (this.dumpWorker.CancellationPending)
                {
                    break;
                }
                Data data1 = this.ArrayData[this.currentImage.Index];
                data1.MJpegReader.BaseStream.Position = this.currentImage.PositionInMJPEG;
                data1.ImageData = this.imageBuffer.GetFreeImageData();
                // No size: GetImage decodes the JPEG.
                data1.ImageData.Reset();
                data1.ImageData.ImageNumber = (int) this.currentImage.ImageNumber;
                data1.ImageData.Index = this.currentImage.Index;
                data1.ImageData.JpegLength = (int) this.currentImage.Size;
                data1.MJpegReader.Read(data1.ImageData.JpegData, 0, data1.ImageData.JpegLength);
                this.imageBuffer.SetNextImage(data1.ImageData);
            }
            e.Cancel = this.dumpWorker.CancellationPending;
        }

        private void OnPlaybackCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.imageBuffer.Stop();
            this.captureThreads.Wait();
            if (!e.Cancelled)
            {
                this.bufferTrackBar.Value = (0 > this.bufferTrackBar.Maximum) ? this.bufferTrackBar.Maximum : 0;
            }
            else
            {
                this.bufferTrackBar.Value = Math.Min(this.packetCount, this.bufferTrackBar.Maximum);
            }
            this.SetPlaybackRunning(false);
            this.imageBuffer = null;
            GC.Collect();
            this.uptimeTimer.Stop();
        }

        private bool IsWorkerBusy()
        {
            return this.dumpWorker.IsBusy;
        }

        private void SetPlaybackRunning(bool value)
        {
            this.resetButton.ImageIndex = value ? 1 : 0;
            if (!value)
            {
                this.dumpWorker.CancelAsync();
                this.refreshTimer.Enabled = false;
                return;
            }
            if (value && !this.IsSeekEnabled())
            {
                this.SetSourceOpen(true);
            }
            if (this.IsSeekEnabled())
            {
                this.uptimeTimer.Start();
                this.captureOptions.Check = false;
                this.captureOptions.View = true;
                this.packetCount = this.bufferTrackBar.Value;
                this.refreshTimer.Enabled = true;
                this.imageBuffer = new ImagaDataRingBuffer(Math.Max(Settings.Instance.ImageBuffer, 5 * this.bufferThreads), 2097152, 0, 6, this.uptimeTimer, this.udpClient, 0L);
                this.imageBuffer.Reset();
                this.fifoProgressBar.Maximum = this.imageBuffer.Capacity;
                this.dumpWorker.RunWorkerAsync();
            }
        }

        private void OnPlayPauseClick(object sender, EventArgs e)
        {
            this.SetPlaybackRunning(!this.IsWorkerBusy());
        }

        private void SeekToImage(int imageNumber)
        {
            if (!this.IsSeekEnabled())
            {
                this.SetSourceOpen(true);
            }
            if (this.IsSeekEnabled() && (imageNumber > 0) && ((imageNumber - 1) <= this.bufferTrackBar.Maximum))
            {
                this.bufferTrackBar.Value = imageNumber - 1;
            }
        }

        private void OnPlaceholderClick(object sender, EventArgs e)
        {
        }

        private void ShowSelectedImageInfo(object sender, EventArgs e)
        {
            try
            {
                this.currentImage = this.imageInfos[this.bufferTrackBar.Value];
                this.secondGraph.Visible = false;
                Data data1 = this.ArrayData[this.currentImage.Index];
                data1.MJpegReader.BaseStream.Position = this.currentImage.PositionInMJPEG;
                data1.ImageData.JpegLength = (int) this.currentImage.Size;
                this.ArrayData[this.currentImage.Index].MJpegReader.Read(data1.ImageData.JpegData, 0, data1.ImageData.JpegLength);
                this.denomTextBox.Text = string.Concat(new object[] {
                    ProcessMemoryHelper.DecryptResourceString(14804),
                    this.streamNames[this.currentImage.Index],
                    Environment.NewLine,
                    ProcessMemoryHelper.DecryptResourceString(14824),
                    this.currentImage.ImageNumber,
                    Environment.NewLine,
                    ProcessMemoryHelper.DecryptResourceString(14848),
                    this.currentImage.TimeStamp,
                    Environment.NewLine,
                    ProcessMemoryHelper.DecryptResourceString(14864),
                    this.currentImage.Duration,
                    Environment.NewLine,
                    ProcessMemoryHelper.DecryptResourceString(14888),
                    this.currentImage.PacketCount,
                    Environment.NewLine,
                    ProcessMemoryHelper.DecryptResourceString(14910),
                    this.currentImage.PacketNumber,
                    Environment.NewLine,
                    ProcessMemoryHelper.DecryptResourceString(14934),
                    this.currentImage.Size,
                    Environment.NewLine
                });
                this.ArrayData[this.currentImage.Index].ShowImage2(data1.ImageData);
            }
            catch (Exception exception1)
            {
                this.SetSourceOpen(false);
                this.LogException(exception1, ProcessMemoryHelper.DecryptResourceString(14958));
            }
        }

        private void UpdateFilenameFromCombo(object sender, EventArgs e)
        {
            this.mjpegPathTextBox.Text = this.pcapFileTextBox.Text + ProcessMemoryHelper.DecryptResourceString(15012);
        }

        private void OpenInWireshark(object sender, EventArgs e)
        {
            try
            {
                if ((this.externalProcess == null) || this.externalProcess.HasExited)
                {
                    if (string.IsNullOrEmpty(Settings.Instance.FilenameWireshark) || !File.Exists(Settings.Instance.FilenameWireshark))
                    {
                        if (this.openReportDialog.ShowDialog() == DialogResult.OK)
                        {
                            Settings.Instance.FilenameWireshark = this.openReportDialog.FileName;
                        }
                        else
                        {
                            return;
                        }
                    }
                    this.externalProcess = new Process();
                    this.externalProcess.StartInfo.FileName = Settings.Instance.FilenameWireshark;
                    this.externalProcess.StartInfo.Arguments = string.Concat(new string[] {
                        ProcessMemoryHelper.DecryptResourceString(15028),
                        this.currentImage.PacketNumber.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(15038),
                        this.pcapFileTextBox.Text.Replace("\"", string.Empty),
                        ProcessMemoryHelper.DecryptResourceString(15046)
                    });
                    this.externalProcess.Start();
                }
                else
                {
                    Extern.SetForegroundWindow(this.externalProcess.MainWindowHandle);
                    Thread.Sleep(200);
                    SendKeys.Send(ProcessMemoryHelper.DecryptResourceString(15052) + this.currentImage.PacketNumber.ToString() + ProcessMemoryHelper.DecryptResourceString(15060));
                }
            }
            catch (Exception exception1)
            {
                this.LogException(exception1, ProcessMemoryHelper.DecryptResourceString(15078));
            }
        }

        private void OnCheckSettingsClick(object sender, EventArgs e)
        {
            FormCheckSettings settings1 = new FormCheckSettings();
            settings1.Check = Settings.Instance.Check;
            if (settings1.ShowDialog() == DialogResult.OK)
            {
                Settings.Instance.Check = settings1.Check;
            }
        }

        private void OnCheckListSelectionChanged(object sender, EventArgs e)
        {
            if (!this.captureWorker.IsBusy && (this.errorList.SelectedItems.Count == 1))
            {
                this.SeekToImage(((CheckInfo) this.errorList.SelectedItems[0].Tag).TotalImageNumber);
            }
        }

        private void MeasureDriveFreeSpace(object sender, EventArgs e)
        {
            Stopwatch stopwatch1 = new Stopwatch();
            stopwatch1.Start();
            this.Text = new DriveInfo(ProcessMemoryHelper.DecryptResourceString(15124)).AvailableFreeSpace.ToString();
            stopwatch1.Stop();
            this.Text = stopwatch1.ElapsedMilliseconds.ToString();
        }

        private void OnStatisticsToggleChanged(object sender, EventArgs e)
        {
            if (this.secondRadio.Checked)
            {
                this.SetSourceOpen(false);
            }
            this.packageDumpEnabled = this.secondRadio.Checked;
            this.graphControl.Visible = this.secondRadio.Checked;
            this.formatComboBox.Visible = this.secondRadio.Checked;
            this.autoYScaleCheckBox.Visible = this.secondRadio.Checked;
            this.adapterComboBox.Enabled = this.secondRadio.Checked;
            this.cameraComboBox.Enabled = this.secondRadio.Checked;
            this.logCheckBox.Enabled = this.secondRadio.Checked;
            if (!this.secondRadio.Checked)
            {
                this.logCheckBox.Checked = this.secondRadio.Checked;
            }
        }

        private void OnGraphTypeChanged(object sender, EventArgs e)
        {
            this.graphControl.GraphPane.YAxis.Title.Text = this.formatComboBox.Text;
            if (this.ArrayData != null)
            {
                for (int i = 0; i < 6; i++)
                {
                    this.ArrayData[i].GraphDataList.Clear();
                }
            }
            this.captureStatus = (CaptureStatus) this.formatComboBox.SelectedIndex;
        }

        private void OnReservedEventA(object sender, EventArgs e)
        {
        }

        private void OnReservedEventB(object sender, EventArgs e)
        {
        }

        public static string Encrypt(string toEncrypt)
        {
            byte[] inputBuffer;
            byte[] bytes = Encoding.UTF8.GetBytes(toEncrypt);
            string str2 = "2129065137202253";
            MD5CryptoServiceProvider provider1 = new MD5CryptoServiceProvider();
            inputBuffer = provider1.ComputeHash(Encoding.UTF8.GetBytes(str2));
            provider1.Clear();
            TripleDESCryptoServiceProvider provider2 = new TripleDESCryptoServiceProvider();
            provider2.Key = inputBuffer;
            provider2.Mode = CipherMode.ECB;
            provider2.Padding = PaddingMode.PKCS7;
            ICryptoTransform transform1 = provider2.CreateEncryptor();
            byte[] buffer3 = transform1.TransformFinalBlock(bytes, 0, bytes.Length);
            provider2.Clear();
            return Convert.ToBase64String(buffer3, 0, buffer3.Length);
        }

        public static string Decrypt(string cipherString)
        {
            byte[] inputBuffer;
            byte[] buffer2 = Convert.FromBase64String(cipherString);
            string str2 = "2129065137202253";
            MD5CryptoServiceProvider provider1 = new MD5CryptoServiceProvider();
            inputBuffer = provider1.ComputeHash(Encoding.UTF8.GetBytes(str2));
            provider1.Clear();
            TripleDESCryptoServiceProvider provider2 = new TripleDESCryptoServiceProvider();
            provider2.Key = inputBuffer;
            provider2.Mode = CipherMode.ECB;
            provider2.Padding = PaddingMode.PKCS7;
            ICryptoTransform transform1 = provider2.CreateDecryptor();
            byte[] buffer4 = transform1.TransformFinalBlock(buffer2, 0, buffer2.Length);
            provider2.Clear();
            return Encoding.UTF8.GetString(buffer4);
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            this.isStopping = ServiceAdapter.Instance.IsActive();
            if (!this.isStopping)
            {
                FormAboutN about1 = new FormAboutN();
                about1.ShowDialog(this);
                if (!ServiceAdapter.Instance.IsActive())
                {
                    this.Close();
                    return;
                }
            }
            if (this.captureWorker.IsBusy)
            {
                this.CancelCapture(sender, e);
                return;
            }
            if (this.packageDumpEnabled)
            {
                this.StartLiveCapture();
                return;
            }
            this.StartOfflineCapture();
        }

        private void OnRequestClose(object sender, EventArgs e)
        {
            this.OnStatusUpdate(this, EventArgs.Empty);
        }

        private void SaveCurrentImage(object sender, EventArgs e)
        {
            try
            {
                if ((this.currentImage != null) && (this.savePcapDialog.ShowDialog() == DialogResult.OK))
                {
                    using (FileStream stream1 = File.Create(this.savePcapDialog.FileName))
                    {
                        Data data1 = this.ArrayData[this.currentImage.Index];
                        stream1.Write(data1.ImageData.JpegData, 0, data1.ImageData.JpegLength);
                    }
                }
            }
            catch (Exception exception1)
            {
                this.LogException(exception1, "ビットマップ保存");
            }
        }

        private void OnExportClick(object sender, EventArgs e)
        {
            try
            {
                // The errors listed, written as an error file.
                if (this.saveReportDialog.ShowDialog() == DialogResult.OK)
                {
                    CheckErrorFile file1 = new CheckErrorFile();
                    file1.Create(this.saveReportDialog.FileName);
                    foreach (ListViewItem item1 in this.errorList.Items)
                    {
                        file1.Write((CheckInfo) item1.Tag);
                    }
                    file1.Close();
                }
            }
            catch (Exception exception1)
            {
                this.LogException(exception1, "Export");
            }
        }

        private void OnReservedEventC(object sender, EventArgs e)
        {
        }

        private void BrowseSourceFile(object sender, EventArgs e)
        {
            if (!this.packageDumpEnabled)
            {
                if (this.openPcapDialog.ShowDialog() == DialogResult.OK)
                {
                    this.pcapFileTextBox.Text = this.openPcapDialog.FileName;
                }
            }
            else if (this.saveReportDialog.ShowDialog() == DialogResult.OK)
            {
                this.pcapFileTextBox.Text = this.saveReportDialog.FileName;
            }
        }

        private void BrowseReportFile(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.mjpegPathTextBox.Text = this.openFileDialog.FileName;
            }
        }

        private void OnStopClick(object sender, EventArgs e)
        {
            this.SetSourceOpen(false);
        }

        private bool IsCompactMode()
        {
            return (this.saveButton.ImageIndex == 1);
        }

        private void SetCompactMode(bool value)
        {
            this.saveButton.ImageIndex = value ? 1 : 0;
            if (!value)
            {
                this.mainSplitter.SplitterDistance = this.mainSplitter.Height / 2;
            }
            else
            {
                this.mainSplitter.SplitterDistance = this.mainSplitter.Height;
            }
            this.panel1.Height = value ? 0 : this.pendingFrames;
            this.panel3.Height = value ? 0 : 0x1b;
            this.FormBorderStyle = value ? FormBorderStyle.None : FormBorderStyle.Sizable;
            this.WindowState = value ? FormWindowState.Maximized : FormWindowState.Normal;
        }

        private void OnCompactToggleClick(object sender, EventArgs e)
        {
            this.SetCompactMode(!this.IsCompactMode());
        }

        private void OnShowIpClick(object sender, EventArgs e)
        {
            new FormIP().Show();
        }
    }
}
