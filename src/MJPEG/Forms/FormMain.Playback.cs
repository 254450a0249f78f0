/*
 * Drives the playback and status side of the main form, reading per-stream MJPEG files together
 * with their report and error text files and replaying or inspecting the frames. Opening a source
 * builds a frame index, sorted and merged across all streams. The bufferTrackBar's Enabled flag
 * records whether a source is open, and its Value is the selected position in that index. A
 * background worker feeds frames to a freshly built imageBuffer at their recorded timestamps, and
 * the completion handler stops that buffer, joins captureThreads and drops it. UpdateStatusDisplay
 * moves log text and check results, collected under syncLock, into the controls and shows capture
 * counters.
 */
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
        /// <summary>
        /// Reads and writes controls throughout, so it must run on the UI thread; any exception is
        /// logged rather than thrown out of the handler.
        /// </summary>
        private void UpdateStatusDisplay(object sender, EventArgs e)
        {
            try
            {
                // Both buffers are copied and then emptied inside the same lock, so an entry added
                // by another holder of syncLock is neither shown twice nor lost between the copy
                // and the clear.
                lock (this.syncLock)
                {
                    this.logTextBox.AppendText(this.logBuilder.ToString());
                    this.logBuilder.Length = 0;
                    foreach (CheckInfo info in this.checkInfos)
                    {
                        ListViewItem item = new ListViewItem(new string[] {
                            this.streamNames[info.Index],
                            info.ImageNumber.ToString(),
                            info.PacketNumber.ToString(),
                            info.ErrorMessage
                        });
                        // The row colour matches the border of that stream's picture box, so a
                        // listed error can be matched to its panel by eye.
                        item.ForeColor = this.channelData[info.Index].pictureBox.BorderColor;
                        // The CheckInfo is kept on the row; OnExportClick and
                        // OnCheckListSelectionChanged read it back from Tag.
                        item.Tag = info;
                        this.errorList.Items.Add(item);
                        this.errorList.EnsureVisible(this.errorList.Items.Count - 1);
                    }
                    this.checkInfos.Clear();
                }
                this.errorCountLabel.Text = this.errorList.Items.Count.ToString();
                // The live branch is taken only when a device is set and open; the cast to
                // LivePcapDevice is what exposes the FIFO counters.
                if (this.liveMode && (this.activeDevice != null) && this.activeDevice.Opened)
                {
                    LivePcapDevice device = (LivePcapDevice) this.activeDevice;
                    ICaptureStatistics statistics = this.activeDevice.Statistics;
                    uint droppedPackets = statistics.DroppedPackets;
                    uint receivedPackets = statistics.ReceivedPackets;
                    // The reported drop count is the driver's dropped packets plus those dropped
                    // by the device's own FIFO.
                    droppedPackets += device.FIFO_DroppedPackets;
                    // elapsedTicks times 10 is used as TimeSpan ticks of 100 ns each and added to
                    // DateTime.MinValue for formatting; for example 1,500,000 becomes 15,000,000
                    // ticks, which is 1.5 s. The byte figure is shifted right by 17, which divides
                    // by 131,072, the same as bytes × 8 / 1,048,576; for example 2,621,440 >> 17 =
                    // 20.
                    this.statusText.Text = string.Concat(new object[] {
                        ProcessMemoryHelper.DecryptResourceString(14170),
                        (DateTime.MinValue + TimeSpan.FromTicks((long) this.elapsedTicks * 10L)).ToString(ProcessMemoryHelper.DecryptResourceString(14186)),
                        ProcessMemoryHelper.DecryptResourceString(14204),
                        receivedPackets.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14238),
                        droppedPackets.ToString(),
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
                    // These counters are zeroed on each pass, so the next pass shows only what
                    // accumulated since this one.
                    this.capturedBytes = 0;
                    this.pictureControl1.PaintCount = 0;
                    // The bar shows how many images are in use, capacity minus free; its Maximum
                    // is set to that capacity in SetPlaybackRunning.
                    this.imageBufferProgressBar.Value = this.imageBuffer.Capacity - this.imageBuffer.FreeImageCount;
                    this.fifoProgressBar.Value = device.FIFO_BufferDataSize;
                    // Only the increase since the previous pass is logged; with lastDroppedPackets
                    // 100 and a current total of 130, it logs 30.
                    if (this.lastDroppedPackets < droppedPackets)
                    {
                        this.LogMessage((droppedPackets - this.lastDroppedPackets).ToString() + ProcessMemoryHelper.DecryptResourceString(14408));
                    }
                    this.lastDroppedPackets = droppedPackets;
                }
                else if (this.capturedPacketCount > 0)
                {
                    // Reached when no live device is open but packets were taken from a file, so
                    // no FIFO or receive figures are shown.
                    this.statusText.Text = string.Concat(new object[] {
                        ProcessMemoryHelper.DecryptResourceString(14444),
                        (DateTime.MinValue + TimeSpan.FromTicks((long) this.elapsedTicks * 10L)).ToString(ProcessMemoryHelper.DecryptResourceString(14460)),
                        ProcessMemoryHelper.DecryptResourceString(14478),
                        this.capturedPacketCount.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14508),
                        this.imageCount.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14536),
                        this.imageBuffer.FrameRateDecode.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14562),
                        (this.capturedBytes >> 17).ToString(),
                        ProcessMemoryHelper.DecryptResourceString(14580),
                        this.pictureControl1.PaintCount
                    });
                    this.capturedBytes = 0;
                    this.pictureControl1.PaintCount = 0;
                    this.imageBufferProgressBar.Value = this.imageBuffer.Capacity - this.imageBuffer.FreeImageCount;
                }
                else
                {
                    // With nothing captured the status text and both bars are cleared.
                    this.statusText.Text = string.Empty;
                    this.imageBufferProgressBar.Value = 0;
                    this.fifoProgressBar.Value = 0;
                }
                if (this.IsPlaying())
                {
                    // Clamped because playbackIndex is post-incremented in ReadFramesInBackground
                    // and can reach Maximum + 1 after the last frame.
                    this.bufferTrackBar.Value = Math.Min(this.playbackIndex, this.bufferTrackBar.Maximum);
                }
                // 104,857,600 is 100 × 1024 × 1024 bytes; once free space on the capture drive
                // falls below it the capture is cancelled and the drive is named in the log.
                if ((this.captureDrive != null) && (this.captureDrive.AvailableFreeSpace < 104857600L))
                {
                    this.LogMessage(ProcessMemoryHelper.DecryptResourceString(14618) + this.captureDrive.Name);
                    this.CancelCapture(this, EventArgs.Empty);
                }
                if (this.closeRequested)
                {
                    // Closing is carried out here when closeRequested has been set, rather than at
                    // the point of the request.
                    this.Close();
                }
            }
            catch (Exception exception1)
            {
                this.LogException(exception1, ProcessMemoryHelper.DecryptResourceString(14670));
            }
        }

        private bool IsSourceOpen()
        {
            // No separate flag exists: SetSourceOpen sets this Enabled value last, so a source
            // counts as open only after every step before it succeeded.
            return this.bufferTrackBar.Enabled;
        }

        /// <summary>
        /// True opens every stream whose MJPEG file exists and rebuilds the frame index and, if the
        /// list is empty, the error list. False stops playback and closes the readers. Any
        /// exception is logged and answered with a close.
        /// </summary>
        private void SetSourceOpen(bool value)
        {
            try
            {
                if (value)
                {
                    this.fileModeRadio.Checked = true;
                    string mjpegPath = this.mjpegPathTextBox.Text;
                    for (int i = 0; i < StreamCount; i++)
                    {
                        // Each stream's file name comes from the typed path by replacing
                        // "_0.mjpeg"; for "cap_0.mjpeg" and stream name "A" this gives
                        // "cap_A.mjpeg". If the text lacks that ending, every stream gets the same
                        // path.
                        this.channelData[i].FilenameMjpeg = mjpegPath.Replace("_0.mjpeg", "_" + this.streamNames[i] + ".mjpeg");
                    }
                    List<ImageInfo> frames = new List<ImageInfo>();
                    List<CheckInfo> errors = new List<CheckInfo>();
                    // Fallback: when the derived name for stream 0 is missing but the typed path
                    // exists, stream 0 reads the typed path as it stands.
                    if (!File.Exists(this.channelData[0].FilenameMjpeg) && File.Exists(this.mjpegPathTextBox.Text))
                    {
                        this.channelData[0].FilenameMjpeg = this.mjpegPathTextBox.Text;
                    }
                    int openCount = 0;
                    for (int i = 0; i < StreamCount; i++)
                    {
                        if (File.Exists(this.channelData[i].FilenameMjpeg))
                        {
                            openCount++;
                            this.channelData[i].MJpegReader = new BinaryReader(File.OpenRead(this.channelData[i].FilenameMjpeg));
                            // Every stream with an MJPEG file must also have a report file;
                            // File.OpenText throws if it is absent, which lands in the catch and
                            // closes the source.
                            using (StreamReader reportReader = File.OpenText(this.channelData[i].FilenameReport))
                            {
                                // Two header lines are skipped; each remaining line becomes one
                                // ImageInfo tagged with its stream index.
                                reportReader.ReadLine();
                                reportReader.ReadLine();
                                string line;
                                while ((line = reportReader.ReadLine()) != null)
                                {
                                    ImageInfo frame = new ImageInfo(line);
                                    frame.Index = i;
                                    frames.Add(frame);
                                }
                            }
                            // Errors are loaded only while the list is empty, so rows already
                            // shown are kept; this file has three header lines, and lines that
                            // CheckInfo.Parse rejects are dropped.
                            if ((this.errorList.Items.Count == 0) && File.Exists(this.channelData[i].FilenameError))
                            {
                                using (StreamReader errorReader = File.OpenText(this.channelData[i].FilenameError))
                                {
                                    errorReader.ReadLine();
                                    errorReader.ReadLine();
                                    errorReader.ReadLine();
                                    string line;
                                    while ((line = errorReader.ReadLine()) != null)
                                    {
                                        CheckInfo error = new CheckInfo {
                                            Index = i
                                        };
                                        if (error.Parse(line))
                                        {
                                            errors.Add(error);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The source fails to open only when no stream had an MJPEG file.
                    if (openCount == 0)
                    {
                        throw new Exception("ファイルが存在しません。");
                    }
                    // Sorting merges the frames of all streams into the order ImageInfo's
                    // comparison defines; a frame's position in imageInfos is the trackbar value
                    // that selects it.
                    frames.Sort();
                    this.imageInfos = frames.ToArray();
                    if (this.errorList.Items.Count == 0)
                    {
                        errors.Sort();
                        foreach (CheckInfo error in errors)
                        {
                            // Linear search for the frame with the same stream and image number;
                            // TotalImageNumber is its 1-based position, so a match at index 41
                            // stores 42, and SeekToImage subtracts 1 again. An error with no
                            // matching frame keeps its default value.
                            for (int frameIndex = 0; frameIndex < this.imageInfos.Length; frameIndex++)
                            {
                                if ((this.imageInfos[frameIndex].Index == error.Index) && (this.imageInfos[frameIndex].ImageNumber == error.ImageNumber))
                                {
                                    error.TotalImageNumber = frameIndex + 1;
                                    break;
                                }
                            }
                        }
                        this.errorList.Items.Clear();
                        // The parsed errors become the pending checkInfos, so the next
                        // UpdateStatusDisplay turns them into rows.
                        this.checkInfos = errors;
                    }
                    // The trackbar spans exactly the merged index, 0 to Length − 1.
                    this.bufferTrackBar.Maximum = this.imageInfos.Length - 1;
                }
                else
                {
                    // Closing stops playback first, then closes each reader that was opened; the
                    // readers themselves are not set to null.
                    this.errorList.Items.Clear();
                    this.SetPlaybackRunning(false);
                    this.currentImage = null;
                    for (int i = 0; i < StreamCount; i++)
                    {
                        if (this.channelData[i].MJpegReader != null)
                        {
                            this.channelData[i].MJpegReader.Close();
                        }
                    }
                }
                // These controls follow the open state; bufferTrackBar comes last because
                // IsSourceOpen reads it.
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

        /// <summary>
        /// Runs on the playback worker thread from playbackIndex to the trackbar's Maximum,
        /// sleeping until each frame's TimeStamp is reached on playbackClock. It then reads the
        /// JPEG bytes into a free slot of imageBuffer and queues it. Cancellation is polled while
        /// waiting.
        /// </summary>
        private void ReadFramesInBackground(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i < StreamCount; i++)
            {
                this.channelData[i].Reset();
            }
            // captureThreads are started here with processorCount and joined in
            // OnPlaybackCompleted after imageBuffer is stopped.
            this.captureThreads.Start(this.processorCount);
            // Zero means the offset between frame time and clock has not been taken yet for this
            // run.
            this.elapsedTicks = 0UL;
            while (this.playbackIndex <= this.bufferTrackBar.Maximum)
            {
                this.currentImage = this.imageInfos[this.playbackIndex++];
                if (this.elapsedTicks == 0UL)
                {
                    // The offset is chosen so that offset + clock equals the first frame's
                    // TimeStamp now; with TimeStamp 5,000 and clock 200 the offset is 4,800, and a
                    // later frame stamped 5,300 waits until the clock reaches 500.
                    this.elapsedTicks = this.currentImage.TimeStamp - ((ulong) this.playbackClock.ElapsedMilliseconds);
                }
                while (((ulong) ((long) this.elapsedTicks + this.playbackClock.ElapsedMilliseconds)) < this.currentImage.TimeStamp)
                {
                    // Sleeping in 10 ms steps keeps cancellation responsive while waiting for a
                    // frame's time.
                    Thread.Sleep(10);
                    if (this.playbackWorker.CancellationPending)
                    {
                        break;
                    }
                }
                // The inner break only ends the wait; this check also ends the outer loop so no
                // further frame is queued.
                if (this.playbackWorker.CancellationPending)
                {
                    break;
                }
                Data channel = this.channelData[this.currentImage.Index];
                // Each frame is read at its stored offset, so frames of different streams can be
                // taken in any order.
                channel.MJpegReader.BaseStream.Position = this.currentImage.PositionInMJPEG;
                channel.ImageData = this.imageBuffer.GetFreeImageData();
                // No size: GetImage decodes the JPEG.
                channel.ImageData.Reset();
                channel.ImageData.ImageNumber = this.currentImage.ImageNumber;
                channel.ImageData.Index = this.currentImage.Index;
                // The length comes from the report's Size before the read, which fills JpegData
                // from position 0.
                channel.ImageData.JpegLength = this.currentImage.Size;
                channel.MJpegReader.Read(channel.ImageData.JpegData, 0, channel.ImageData.JpegLength);
                this.imageBuffer.SetNextImage(channel.ImageData);
            }
            // Reporting cancellation lets OnPlaybackCompleted tell a pause from playback reaching
            // the end.
            e.Cancel = this.playbackWorker.CancellationPending;
        }

        /// <summary>
        /// Runs when the worker finishes. imageBuffer is stopped before captureThreads are joined
        /// and only set to null after that, because the threads were started against it.
        /// </summary>
        private void OnPlaybackCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.imageBuffer.Stop();
            this.captureThreads.Wait();
            if (!e.Cancelled)
            {
                // After a full run the position rewinds to 0; the condition picks Maximum only if
                // Maximum is negative.
                this.bufferTrackBar.Value = (0 > this.bufferTrackBar.Maximum) ? this.bufferTrackBar.Maximum : 0;
            }
            else
            {
                // After a pause the trackbar stays at the next unplayed frame, so playing again
                // resumes there.
                this.bufferTrackBar.Value = Math.Min(this.playbackIndex, this.bufferTrackBar.Maximum);
            }
            this.SetPlaybackRunning(false);
            this.imageBuffer = null;
            // A new imageBuffer is built on every start, so the old one is released and collected
            // here.
            GC.Collect();
            // The clock is stopped but not reset; the next run takes a fresh offset from it
            // anyway.
            this.playbackClock.Stop();
        }

        private bool IsPlaying()
        {
            // Stays true after CancelAsync until the worker has actually returned.
            return this.playbackWorker.IsBusy;
        }

        /// <summary>
        /// False only requests cancellation and stops refreshTimer, and the rest happens in
        /// OnPlaybackCompleted. True opens the source if needed and starts the worker only if that
        /// succeeded.
        /// </summary>
        private void SetPlaybackRunning(bool value)
        {
            this.resetButton.ImageIndex = value ? 1 : 0;
            if (!value)
            {
                this.playbackWorker.CancelAsync();
                this.refreshTimer.Enabled = false;
                return;
            }
            if (value && !this.IsSourceOpen())
            {
                this.SetSourceOpen(true);
            }
            if (this.IsSourceOpen())
            {
                this.playbackClock.Start();
                this.captureOptions.Check = false;
                this.captureOptions.View = true;
                // Playback starts from the frame currently selected on the trackbar.
                this.playbackIndex = this.bufferTrackBar.Value;
                this.refreshTimer.Enabled = true;
                // Capacity is at least five slots per processor; with a setting of 20 and 8
                // processors it is Math.Max(20, 40) = 40.
                this.imageBuffer = new ImagaDataRingBuffer(Math.Max(Settings.Instance.ImageBuffer, 5 * this.processorCount), 2097152, 0, StreamCount, this.playbackClock, this.udpClient, 0L);
                this.imageBuffer.Reset();
                // The fill bar's Maximum matches capacity, so the value set in UpdateStatusDisplay
                // stays in range.
                this.imageBufferProgressBar.Maximum = this.imageBuffer.Capacity;
                this.playbackWorker.RunWorkerAsync();
            }
        }

        private void OnPlayPauseClick(object sender, EventArgs e)
        {
            this.SetPlaybackRunning(!this.IsPlaying());
        }

        /// <summary>
        /// imageNumber is 1-based, as stored in TotalImageNumber; 0, negative values and anything
        /// beyond Maximum + 1 are ignored, and 1 selects trackbar value 0.
        /// </summary>
        private void SeekToImage(int imageNumber)
        {
            if (!this.IsSourceOpen())
            {
                this.SetSourceOpen(true);
            }
            if (this.IsSourceOpen() && (imageNumber > 0) && ((imageNumber - 1) <= this.bufferTrackBar.Maximum))
            {
                this.bufferTrackBar.Value = imageNumber - 1;
            }
        }

        private void OnImageTrackBarScroll(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the selected frame's bytes into the ImageData its stream already holds, writes its
        /// fields to the info box and shows it. Any failure closes the source and logs the error.
        /// </summary>
        private void ShowSelectedImageInfo(object sender, EventArgs e)
        {
            try
            {
                this.currentImage = this.imageInfos[this.bufferTrackBar.Value];
                this.secondGraph.Visible = false;
                Data channel = this.channelData[this.currentImage.Index];
                channel.MJpegReader.BaseStream.Position = this.currentImage.PositionInMJPEG;
                channel.ImageData.JpegLength = this.currentImage.Size;
                this.channelData[this.currentImage.Index].MJpegReader.Read(channel.ImageData.JpegData, 0, channel.ImageData.JpegLength);
                this.imageInfoTextBox.Text = string.Concat(new object[] {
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
                // The image is shown from the ImageData just filled, not taken from imageBuffer.
                this.channelData[this.currentImage.Index].ShowImage2(channel.ImageData);
            }
            catch (Exception exception1)
            {
                this.SetSourceOpen(false);
                this.LogException(exception1, ProcessMemoryHelper.DecryptResourceString(14958));
            }
        }

        private void OnPcapFileChanged(object sender, EventArgs e)
        {
            // Editing the pcap path rewrites the MJPEG path from it, which through
            // OnMjpegPathChanged closes any open source.
            this.mjpegPathTextBox.Text = this.pcapFileTextBox.Text + ProcessMemoryHelper.DecryptResourceString(15012);
        }

        /// <summary>
        /// Launches Wireshark for the pcap file at the current frame's packet number, asking for
        /// the executable first when the stored path is empty or missing and returning if the
        /// dialog is cancelled. If the process is still running, it focuses that window and sends
        /// keystrokes containing the packet number instead.
        /// </summary>
        private void OpenInWireshark(object sender, EventArgs e)
        {
            try
            {
                if ((this.wiresharkProcess == null) || this.wiresharkProcess.HasExited)
                {
                    if (string.IsNullOrEmpty(Settings.Instance.FilenameWireshark) || !File.Exists(Settings.Instance.FilenameWireshark))
                    {
                        if (this.openWiresharkDialog.ShowDialog() == DialogResult.OK)
                        {
                            Settings.Instance.FilenameWireshark = this.openWiresharkDialog.FileName;
                        }
                        else
                        {
                            return;
                        }
                    }
                    this.wiresharkProcess = new Process();
                    this.wiresharkProcess.StartInfo.FileName = Settings.Instance.FilenameWireshark;
                    this.wiresharkProcess.StartInfo.Arguments = string.Concat(new string[] {
                        ProcessMemoryHelper.DecryptResourceString(15028),
                        this.currentImage.PacketNumber.ToString(),
                        ProcessMemoryHelper.DecryptResourceString(15038),
                        this.pcapFileTextBox.Text.Replace("\"", string.Empty),
                        ProcessMemoryHelper.DecryptResourceString(15046)
                    });
                    this.wiresharkProcess.Start();
                }
                else
                {
                    Extern.SetForegroundWindow(this.wiresharkProcess.MainWindowHandle);
                    // The 200 ms pause gives the window time to take focus before SendKeys types
                    // into it.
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
            FormCheckSettings form = new FormCheckSettings();
            form.Check = Settings.Instance.Check;
            // The setting is copied back only on OK, so cancelling leaves Settings untouched.
            if (form.ShowDialog() == DialogResult.OK)
            {
                Settings.Instance.Check = form.Check;
            }
        }

        private void OnCheckListSelectionChanged(object sender, EventArgs e)
        {
            // Jumping is disabled while captureWorker runs and with more than one row selected.
            if (!this.captureWorker.IsBusy && (this.errorList.SelectedItems.Count == 1))
            {
                this.SeekToImage(((CheckInfo) this.errorList.SelectedItems[0].Tag).TotalImageNumber);
            }
        }

        /// <summary>
        /// Times a single free-space query on one drive; the title first shows the free byte count
        /// and is then overwritten with the elapsed milliseconds.
        /// </summary>
        private void MeasureDriveFreeSpace(object sender, EventArgs e)
        {
            Stopwatch stopwatch1 = new Stopwatch();
            stopwatch1.Start();
            this.Text = new DriveInfo(ProcessMemoryHelper.DecryptResourceString(15124)).AvailableFreeSpace.ToString();
            stopwatch1.Stop();
            this.Text = stopwatch1.ElapsedMilliseconds.ToString();
        }

        private void OnLiveModeChanged(object sender, EventArgs e)
        {
            if (this.liveModeRadio.Checked)
            {
                // Switching to live mode closes any open file source first.
                this.SetSourceOpen(false);
            }
            this.liveMode = this.liveModeRadio.Checked;
            this.graphControl.Visible = this.liveModeRadio.Checked;
            this.graphTypeComboBox.Visible = this.liveModeRadio.Checked;
            this.autoYScaleCheckBox.Visible = this.liveModeRadio.Checked;
            this.adapterComboBox.Enabled = this.liveModeRadio.Checked;
            this.cameraComboBox.Enabled = this.liveModeRadio.Checked;
            this.traceCheckBox.Enabled = this.liveModeRadio.Checked;
            if (!this.liveModeRadio.Checked)
            {
                // Leaving live mode also unchecks the trace box, since it is disabled in file
                // mode.
                this.traceCheckBox.Checked = this.liveModeRadio.Checked;
            }
        }

        private void OnGraphTypeChanged(object sender, EventArgs e)
        {
            this.graphControl.GraphPane.YAxis.Title.Text = this.graphTypeComboBox.Text;
            if (this.channelData != null)
            {
                for (int i = 0; i < StreamCount; i++)
                {
                    // Graph data of the previous type is cleared so values of two types are not
                    // drawn on one axis.
                    this.channelData[i].GraphDataList.Clear();
                }
            }
            // The combo box index is cast straight to CaptureStatus, so its items must be in the
            // enum's order.
            this.graphType = (CaptureStatus) this.graphTypeComboBox.SelectedIndex;
        }

        private void OnCameraChanged(object sender, EventArgs e)
        {
        }

        private void OnReservedEventB(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The key is the 16-byte MD5 hash of a fixed passphrase, used as a TripleDES key in ECB
        /// mode with PKCS7 padding, and the result is Base64 text. With 8-byte blocks a 5-byte
        /// input gives 8 bytes of ciphertext, which is 12 Base64 characters, and an 8-byte input
        /// gives 16 bytes. Decrypt must use the same passphrase, mode and padding.
        /// </summary>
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

        /// <summary>
        /// Mirror of Encrypt. Text that is not Base64 fails in FromBase64String, and ciphertext
        /// made with another key or mode fails at the padding check.
        /// </summary>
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

        private void OnStartStopClick(object sender, EventArgs e)
        {
            // isStopping holds whether ServiceAdapter reports active. When it does not, FormAboutN
            // is shown modally, and if that still leaves it inactive the form closes without
            // starting anything.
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
            // A running capture is cancelled on click; otherwise a live or offline capture is
            // started according to liveMode.
            if (this.captureWorker.IsBusy)
            {
                this.CancelCapture(sender, e);
                return;
            }
            if (this.liveMode)
            {
                this.StartLiveCapture();
                return;
            }
            this.StartOfflineCapture();
        }

        private void OnCheckCheckBoxChanged(object sender, EventArgs e)
        {
            this.OnStatusUpdate(this, EventArgs.Empty);
        }

        /// <summary>
        /// Writes the raw JPEG bytes of the current frame's stream to the chosen file as they are,
        /// with no re-encoding.
        /// </summary>
        private void SaveCurrentImage(object sender, EventArgs e)
        {
            try
            {
                if ((this.currentImage != null) && (this.saveImageDialog.ShowDialog() == DialogResult.OK))
                {
                    using (FileStream stream = File.Create(this.saveImageDialog.FileName))
                    {
                        Data channel = this.channelData[this.currentImage.Index];
                        stream.Write(channel.ImageData.JpegData, 0, channel.ImageData.JpegLength);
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
                    CheckErrorFile errorFile = new CheckErrorFile();
                    errorFile.Create(this.saveReportDialog.FileName);
                    // Rows are written in list order, each from the CheckInfo stored in its Tag by
                    // UpdateStatusDisplay.
                    foreach (ListViewItem item in this.errorList.Items)
                    {
                        errorFile.Write((CheckInfo) item.Tag);
                    }
                    errorFile.Close();
                }
            }
            catch (Exception exception1)
            {
                this.LogException(exception1, "Export");
            }
        }

        private void OnConnectClick(object sender, EventArgs e)
        {
        }

        private void BrowsePcapFile(object sender, EventArgs e)
        {
            // In live mode the pcap box names a file to write, so a save dialog is used; in file
            // mode an existing file is opened.
            if (!this.liveMode)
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

        private void BrowseMjpegFile(object sender, EventArgs e)
        {
            if (this.openMjpegDialog.ShowDialog() == DialogResult.OK)
            {
                this.mjpegPathTextBox.Text = this.openMjpegDialog.FileName;
            }
        }

        private void OnMjpegPathChanged(object sender, EventArgs e)
        {
            // Any path change closes the source, so the next play or seek reopens with the new
            // file names.
            this.SetSourceOpen(false);
        }

        private bool IsCompactMode()
        {
            // The compact state is not stored separately; it is read from the button's image index
            // set in SetCompactMode.
            return (this.saveButton.ImageIndex == 1);
        }

        /// <summary>
        /// Compact mode moves the splitter to full height, collapses panel1 and panel3 to zero and
        /// shows a borderless maximised window. Leaving it halves the splitter and restores
        /// panel1Height and 27 pixels (0x1b) for panel3.
        /// </summary>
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
            this.panel1.Height = value ? 0 : this.panel1Height;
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
            // The form is shown modeless, and each click opens another instance.
            new FormIP().Show();
        }
    }
}
