/*
 * Runs one capture session from the form's settings to the closed files. ApplyCaptureSettings
 * copies the check boxes, text boxes and combo boxes into captureOptions, Settings.Instance and
 * the per-stream channel data. StartLiveCapture or StartOfflineCapture then opens a pcap device
 * with OnPacketArrived as its packet handler, and StartStreaming builds the image ring buffer and
 * starts captureWorker. OnCaptureDoWork runs on that worker thread: it opens the output files,
 * resets the counters, starts the consumer threads and blocks in Capture. ProcessImageQueue is the
 * consumer loop that decodes, checks and releases finished images, and OnCaptureCompleted closes
 * every file and device and logs the totals.
 */
using System;

namespace MJPEG.Forms
{
	public partial class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Bounds every per-stream loop over channelData; streamNames holds exactly six names, so
		/// changing this count means changing that array too.
		/// </summary>
		private const int StreamCount = 6;

		private readonly string settingsFilePath;
		private readonly string logFilePath;

		private UserInput captureOptions;

		private System.Diagnostics.Stopwatch captureTimer;
		private PCAPDump pcapDump;
		private bool closeRequested;
		private bool isStopping;

		/// <summary>
		/// Indexed by stream number from 0 to StreamCount - 1; ProcessImageQueue picks the entry
		/// with imageData.Index.
		/// </summary>
		private Data[] channelData;

		private SharpPcap.LibPcap.PcapDevice activeDevice;
		private SharpPcap.Statistics.StatisticsDevice statisticsDevice;

		private object syncLock;
		private System.Text.StringBuilder logBuilder;
		
		private ThreadHandler captureThreads;

		private System.IO.DriveInfo captureDrive;

		private System.Net.Sockets.Socket portSocket;

		/// <summary>
		/// Holds only the most recent value reported by the statistics device through
		/// OnPcapStatistics.
		/// </summary>
		private long receivedBytes;
		/// <summary>
		/// Set by the worker thread's catch block and read, logged and cleared by
		/// OnCaptureCompleted, so a failure during capture reaches the log instead of being lost
		/// with the worker.
		/// </summary>
		private System.Exception captureError;

		private int imageCount;
		private int capturedPacketCount;
		/// <summary>
		/// Logged in OnCaptureCompleted after multiplying by 10 to get TimeSpan ticks, so the value
		/// counts microseconds: 1,500,000 is shown as 00:00:01.5000.
		/// </summary>
		private ulong elapsedTicks;
		private int packetDumpCount;
		private string packetDumpFolder;

		private ulong firstPacketTicks;

		private bool liveMode;

		/// <summary>
		/// Number of consumer threads passed to captureThreads.Start; StartStreaming also sizes the
		/// image buffer to at least three slots per thread.
		/// </summary>
		private int processorCount;

		private ulong lastTicks;

		private ImagaDataRingBuffer imageBuffer;
		private PCAPBuffer packetBuffer;

		private int dumpBytesLeft;
		private uint capturedBytes;

		private System.Net.Sockets.UdpClient udpClient;

		private System.Collections.Generic.List<CheckInfo> checkInfos;

		private ZedGraph.PointPairList rateSeries;
		private ZedGraph.PointPairList sizeSeries;
		private ZedGraph.PointPairList errorSeries;

		private SharpPcap.LivePcapDeviceList deviceList;
		private SharpPcap.LivePcapDeviceList statisticsDeviceList;
		private CaptureStatus graphType;

		private uint lastDroppedPackets;
		private int playbackIndex;

		private System.Diagnostics.Stopwatch playbackClock;

		private ImageInfo currentImage;
		private ImageInfo[] imageInfos;
		private string[] streamNames;
		private System.Diagnostics.Process wiresharkProcess;

		private int panel1Height;

		private FormCameraSettings cameraSettingsForm;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.TextBox pcapFileTextBox;
		private System.Windows.Forms.ContextMenuStrip pathMenu;
		private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
		private System.Windows.Forms.TextBox logTextBox;
		private System.Windows.Forms.Label fileLabel;
		private System.Windows.Forms.Label folderLabel;
		private System.Windows.Forms.OpenFileDialog openPcapDialog;
		private System.Windows.Forms.ToolStripMenuItem openMenuItem;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.Timer statusTimer;
		private System.Windows.Forms.TrackBar bufferTrackBar;
		private MJPEG.Forms.PictControl pictureControl1;
		private System.Windows.Forms.GroupBox optionsGroup;
		private System.Windows.Forms.TextBox imageInfoTextBox;
		private System.Windows.Forms.GroupBox checksGroup;
		private System.Windows.Forms.GroupBox outputGroup;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.TextBox mjpegPathTextBox;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Label adapterLabel;
		private System.Windows.Forms.ListView errorList;
		private System.Windows.Forms.ColumnHeader timeColumn;
		private System.Windows.Forms.ColumnHeader imageColumn;
		private System.Windows.Forms.ColumnHeader messageColumn;
		private System.Windows.Forms.Button clearButton;
		private System.Windows.Forms.Label errorCountLabel;
		private System.Windows.Forms.SplitContainer mainSplitter;
		private System.Windows.Forms.ComboBox adapterComboBox;
		private System.Windows.Forms.Button startStopButton;
		private ZedGraph.ZedGraphControl graphControl;
		private System.Windows.Forms.SplitContainer graphSplitter;
		private System.Windows.Forms.ComboBox graphTypeComboBox;
		private System.Windows.Forms.ComboBox cameraComboBox;
		private System.Windows.Forms.ToolStripStatusLabel statusText;
		private System.ComponentModel.BackgroundWorker captureWorker;

		private System.Windows.Forms.CheckBox traceCheckBox;
		private System.Windows.Forms.CheckBox mjpegCheckBox;
		private System.Windows.Forms.CheckBox checkFramesCheckBox;
		private System.Windows.Forms.CheckBox viewCheckBox;
		private System.Windows.Forms.Button resetButton;
		private System.Windows.Forms.ImageList iconList;
		private System.Windows.Forms.ContextMenuStrip listMenu;
		private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
		private System.Windows.Forms.GroupBox filterGroup;
		private System.Windows.Forms.Label filterLabel;
		private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.SaveFileDialog saveImageDialog;
		private ZedGraph.ZedGraphControl secondGraph;
		private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
		private System.Windows.Forms.OpenFileDialog openWiresharkDialog;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.SaveFileDialog saveReportDialog;
		private System.Windows.Forms.OpenFileDialog openMjpegDialog;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ToolStripDropDownButton dropDownButton;
		private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
		private System.Windows.Forms.TableLayoutPanel layoutPanel;
		private MJPEG.Forms.PictControl pictureControl2;
		private MJPEG.Forms.PictControl pictureControl3;
		private MJPEG.Forms.PictControl pictureControl4;
		private System.Windows.Forms.TableLayoutPanel gridPanel;
		private System.Windows.Forms.PictureBox logoBox;
		private System.Windows.Forms.TableLayoutPanel mainLayout;
		private System.Windows.Forms.TableLayoutPanel columnLayoutPanel;
		private System.Windows.Forms.Panel cell1Panel;
		private System.Windows.Forms.Panel cell2Panel;
		private System.Windows.Forms.Panel cell3Panel;
		private System.Windows.Forms.Panel cell4Panel;
		private System.Windows.Forms.ComboBox layoutComboBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder ipTextBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder maskTextBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder gatewayTextBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder dnsTextBox;
		private System.ComponentModel.BackgroundWorker playbackWorker;
		private System.Windows.Forms.SplitContainer rootSplitter;
		private System.Windows.Forms.ColumnHeader sizeColumn;
		private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
		private System.Windows.Forms.ToolStripMenuItem logMenuItem;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.ImageList thumbList;
		private System.Windows.Forms.ComboBox dataFormatComboBox;
		private System.Windows.Forms.Label dataFormatLabel;
		private System.Windows.Forms.TableLayoutPanel previewLayoutPanel;
		private MJPEG.Forms.PictControl previewPicture1;
		private MJPEG.Forms.PictControl previewPicture2;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder ipAddressBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder subnetBox;
		private System.Windows.Forms.Button testButton;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder nameBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder emailBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder phoneBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder addressBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder cityBox;
		private ColorBorderControlsLibrary.TextBoxWithColorBorder zipBox;
		private System.Windows.Forms.Label contactLabel;
		private System.Windows.Forms.GroupBox radioGroup;
		private System.Windows.Forms.RadioButton liveModeRadio;
		private System.Windows.Forms.Timer refreshTimer;
		private System.Windows.Forms.ComboBox fpsComboBox;
		private System.Windows.Forms.CheckBox searchSoiCheckBox;
		private ChangeControl changeControl1;
		private ChangeControl changeControl2;
		private ChangeControl changeControl3;
		private ChangeControl changeControl4;
		private System.Windows.Forms.Panel panel4;
		private ChangeControl changeControl5;
		private System.Windows.Forms.Panel panel5;
		private ChangeControl changeControl6;
		private System.Windows.Forms.ToolStripProgressBar imageBufferProgressBar;
		private System.Windows.Forms.CheckBox autoYScaleCheckBox;
		private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
		private System.Windows.Forms.ToolStripProgressBar fifoProgressBar;
		private System.Windows.Forms.ListView cpuListView;
		private System.Windows.Forms.ColumnHeader packetColumn;
		private System.Windows.Forms.ToolStripStatusLabel packetStatusLabel;
		private System.Windows.Forms.ToolStripMenuItem docsMenuItem;
		private System.Windows.Forms.CheckBox keepLast4BytesCheckBox;
		private System.Windows.Forms.ComboBox denomComboBox;
		private System.Windows.Forms.Label rateLabel;
		private System.Windows.Forms.Label bufferLabel;
		private System.Windows.Forms.Label countLabel;
		private System.Windows.Forms.CheckBox loopCheckBox;
		private System.Windows.Forms.TextBox delayTextBox;
		private System.Windows.Forms.CheckBox delayCheckBox;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolTip toolTip2;
		private System.Windows.Forms.ToolTip toolTip3;

		/// <summary>
		/// Starts as an empty array, so Args is not null unless a caller sets it to null.
		/// </summary>
		private string[] argValues;

		public FormMain()
		{
			// Must run first, because the constructor and later methods rely on the
			// designer-created controls.
			InitializeComponent();
			syncLock = new object();
			logBuilder = new System.Text.StringBuilder();
			checkInfos = new System.Collections.Generic.List<CheckInfo>();
			captureOptions = new UserInput();
			pcapDump = new PCAPDump();
			captureTimer = new System.Diagnostics.Stopwatch();
			playbackClock = new System.Diagnostics.Stopwatch();
			rateSeries = new ZedGraph.PointPairList();
			sizeSeries = new ZedGraph.PointPairList();
			errorSeries = new ZedGraph.PointPairList();
			// Playback finds stream N's file by replacing "_0.mjpeg" in stream 0's name with "_N.mjpeg".
			streamNames = new string[] { "0", "1", "2", "3", "4", "5" };
			// Connected to its peer once the settings are loaded.
			udpClient = new System.Net.Sockets.UdpClient();
			argValues = new string[0];
			// The settings file and the log lie beside the program.
			settingsFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "MJPEG.xml");
			logFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "MJPEG.log");
		}

		private string GetProductVersion()
		{
			return System.Windows.Forms.Application.ProductVersion;
		}

		public string[] Args
		{
			get { return argValues; }
			set { argValues = value; }
		}

		/// <summary>
		/// Userparameters in den allgemeinen Datensammler Kopieren
		/// </summary>
		private void ApplyCaptureSettings()
		{
			captureOptions.Check = checkFramesCheckBox.Checked;
			captureOptions.MJPEG = mjpegCheckBox.Checked;
			captureOptions.Trace = traceCheckBox.Checked;
			captureOptions.View = viewCheckBox.Checked;
			captureOptions.SearchSOI = searchSoiCheckBox.Checked;
			captureOptions.keepLast4Bytes = keepLast4BytesCheckBox.Checked;
			// Index 0 selects IP; any other index, including -1, selects MAC.
			Settings.Instance.DataFormat = dataFormatComboBox.SelectedIndex == 0 ? DataFormat.IP : DataFormat.MAC;
			Settings.Instance.AdapterIndex = adapterComboBox.SelectedIndex;
			// SelectedIndex is -1 when nothing is selected; it is stored as 0 here, but
			// StartLiveCapture still refuses to start with -1.
			if (Settings.Instance.AdapterIndex < 0)
			{
				Settings.Instance.AdapterIndex = 0;
			}

			// Packet dumping only runs in live mode with checks on, and never together
			// with MJPEG recording or the PCAP trace.
			captureOptions.PackageDump = liveMode && captureOptions.Check && !captureOptions.MJPEG && !captureOptions.Trace;
			// The test ignores case and surrounding spaces: "cap" becomes "cap.pcap", while
			// "cap.PCAP" is left as typed.
			if (!pcapFileTextBox.Text.Trim().ToLower().EndsWith(".pcap")){ pcapFileTextBox.Text += ".pcap";}		// nur .pcap
			captureOptions.FilenamePcap = pcapFileTextBox.Text;
			if (!mjpegPathTextBox.Text.Trim().ToLower().EndsWith(".mjpg")){mjpegPathTextBox.Text += ".mjpg";  	}	// nur .mjpg
			var fileName = mjpegPathTextBox.Text;
			// Each stream is reset before it gets its file name, so channelData must already be
			// filled when these settings are applied.
			for (var i = 0; i < StreamCount; i++)
			{
				channelData[i].Reset();
				// "video.mjpg" with stream name "1" becomes "video_1.mjpeg", the name playback looks for.
				channelData[i].FilenameMjpeg = System.IO.Path.ChangeExtension(fileName, null) + "_" + streamNames[i] + ".mjpeg";
			}
		}

		/// <summary>
		/// Runs on captureWorker's thread. Everything set up here must be finished before Capture
		/// is called, because packets can start arriving as soon as it is.
		/// </summary>
		private void OnCaptureDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			try
			{
				// The same stopwatch is handed to the image buffer in StartStreaming, so
				// restarting it here sets the zero point for that buffer.
				captureTimer.Reset();
				captureTimer.Start();

				captureError = null;
				for (var i = 0; i < StreamCount; i++)
				{
					if (channelData[i].Active)
					{
						// Each active stream takes a free image buffer before the first packet
						// arrives; inactive streams get none and create no files.
						channelData[i].ImageData = imageBuffer.GetFreeImageData();
						if (captureOptions.MJPEG)
						{
							// The MJPEG and report files exist only when MJPEG recording is on;
							// the error file is added only when checks are on as well.
							channelData[i].MjpegFile.Create(channelData[i].FilenameMjpeg);
							channelData[i].ReportFile.Create(channelData[i].FilenameReport);
							if (captureOptions.Check)
							{
								channelData[i].CheckErrorFile.Create(channelData[i].FilenameError);
							}
						}
					}
				}

				imageCount = 0;
				capturedPacketCount = 0;
				elapsedTicks = 0;
				lastTicks = 0;
				dumpBytesLeft = 0;

				if (captureOptions.PackageDump)
				{
					packetBuffer.Reset();
					packetDumpCount = 0;
					// Every dot in the path becomes an underscore, so "cap.pcap" gives a folder
					// "cap_pcap_" followed by the local time as ddMMMyyyy_HHmm; the month
					// abbreviation follows the current culture.
					packetDumpFolder = captureOptions.FilenamePcap.Replace('.', '_') + "_" + System.DateTime.Now.ToString("ddMMMyyyy_HHmm");
					System.IO.Directory.CreateDirectory(packetDumpFolder);
				}

				firstPacketTicks = 0;

				// Consumer threads start only when images must be checked or shown; otherwise
				// nothing calls ProcessImageQueue.
				if (captureOptions.Check || captureOptions.View)
				{
					captureThreads.Start(processorCount);
				}
				// With -1 this call blocks the worker thread until capture ends, for a file at its
				// last packet, for an adapter when it is closed.
				activeDevice.Capture(-1);
			}
			catch (System.Exception ex)
			{
				captureError = ex;
			}

			// These three lines sit outside the try block, so they also run after a failure. The
			// cancel flag set here reaches OnCaptureCompleted as e.Cancelled.
			e.Cancel = captureWorker.CancellationPending;
			// ProcessImageQueue leaves its loop only when GetNextImage returns null, so the buffer
			// is stopped before waiting on the threads that run that loop.
			imageBuffer.Stop();
			captureThreads.Wait();
		}

		/// <summary>
		/// Called by the BackgroundWorker when OnCaptureDoWork ends. The start methods also call it
		/// directly with a not-cancelled result to undo a start that failed partway.
		/// </summary>
		private void OnCaptureCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (captureError != null)
			{
 				LogException(captureError, "Capturing");
				captureError = null;
			}

			if (e.Cancelled)
			{
				LogMessage("Abgebrochen");
			}

			// Sets the form back to its idle state before the files and devices are released.
			SetIdle(true);

			captureDrive = null;

			// Closes the files of all six streams, whether or not a stream was active or had its
			// files created.
			for (var i = 0; i < StreamCount; i++)
			{
				channelData[i].MjpegFile.Close();
				channelData[i].ReportFile.Close();
				channelData[i].CheckErrorFile.Close();
			}

			if (activeDevice != null)
			{
				activeDevice.Close();
			}

			if (statisticsDevice != null)
			{
				statisticsDevice.StopCapture();
				statisticsDevice.Close();
			}
			pcapDump.Close();
			packetBuffer.Close();

			if (portSocket != null)
			{
				portSocket.Close();
				portSocket = null;
			}
			// Drops the ring buffer so that StartStreaming builds a new one sized from the current
			// settings; the forced collection lets its memory be collected right away.
			imageBuffer = null;
			System.GC.Collect();

			LogMessage("Max. : " + capturedPacketCount);
			LogMessage("Anzahl Bilder : " + imageCount);
			LogMessage("Time : " + (System.DateTime.MinValue + System.TimeSpan.FromTicks((long)elapsedTicks * 10)).ToString("HH:mm:ss.ffff"));
			// The packet count is cleared only after it has been logged.
			capturedPacketCount = 0;
			captureTimer.Stop();
			LogMessage(captureTimer.ElapsedMilliseconds + " ms");
		}

		/// <summary>
		/// Haupt Datensammler Verwaltung start
		/// </summary>
		private void StartStreaming()
		{
			// Closes a source that is still open before this capture's device is opened.
			if (IsSourceOpen())
			{
				SetSourceOpen(false);
			}
			activeDevice.Open(new SharpPcap.DeviceConfiguration());
			SetIdle(false);
			long delay = 0;
			if (delayCheckBox.Checked)
			{
				// Convert.ToInt64 throws on text that is not a number; the calling start method
				// catches this and logs it.
				delay = System.Convert.ToInt64(delayTextBox.Text);
			}
			// Make sure that buffersize will be sufficient for its usage as multireceiver
			imageBuffer = new ImagaDataRingBuffer(System.Math.Max(Settings.Instance.ImageBuffer, 3 * processorCount), 2 * 1024 * 1024, 5 * 1024 * 1024, StreamCount, captureTimer, udpClient, delay);
			imageBufferProgressBar.Maximum = imageBuffer.Capacity;
			imageBuffer.Reset();
			errorList.Items.Clear();
			captureDrive = null;
			// Only a path such as "D:\cap.pcap", with a drive letter and colon, sets captureDrive,
			// here to drive "D"; relative and network paths leave it null.
			if (captureOptions.FilenamePcap.Trim().Length > 2 && captureOptions.FilenamePcap[1] == ':')
			{
				captureDrive = new System.IO.DriveInfo(captureOptions.FilenamePcap.Substring(0, 1));
			}
			LogMessage("Start Capture ...");
			LogMessage(captureOptions.ToString());
			for (var i = 0; i < StreamCount; i++)
			{
				// Clears each stream's picture so images from the previous run do not remain on
				// screen.
				channelData[i].pictureBox.Image = null;
			}
			// RunWorkerAsync throws if the worker is still busy; the exception goes to the calling
			// start method's catch block.
			captureWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Consumer loop: it takes images one at a time until GetNextImage returns null, and every
		/// image is handed back with ReleaseImageData.
		/// </summary>
		private void ProcessImageQueue()
		{
			try
			{
				ImageData imageData = null;
				for (; ; )
				{
					try
					{
						imageData = imageBuffer.GetNextImage();
						if (imageData == null)
						{
							return;
						}

						var message = "";
						// Decoding is skipped while IsPlaying returns true, and the message
						// then starts out empty.
						if (!IsPlaying())
						{
							// Denom comes from captureOptions and is passed unchanged to the
							// decoder.
							message = imageData.DecodeJpeg(captureOptions.Denom);
						}
						if (captureOptions.Check)
						{
							if (message.Length > 0)
							{
								message += "\r\n";
							}

							// The four range checks are independent, so one image can collect
							// several lines, such as a duration that is too small together with
							// too many packets.
							if (imageData.Duration < Settings.Instance.Check.DurationMin)
							{
								message += "Duration zu klein\r\n";
							}
							if (imageData.Duration > Settings.Instance.Check.DurationMax)
							{
								message += "Duration zu groß\r\n";
							}
							if (imageData.PacketCount < Settings.Instance.Check.PacketCountMin)
							{
								message += "PacketCount zu klein\r\n";
							}
							if (imageData.PacketCount > Settings.Instance.Check.PacketCountMax)
							{
								message += "PacketCount zu groß\r\n";
							}
						}
						// An empty message or one equal to exactly this string is not reported;
						// with checks on, any range message makes the text differ, so that image
						// is reported.
						if (message.Length > 0 && message != "A1 0000 0001")
						{
							CheckInfo checkInfo = new CheckInfo();
							checkInfo.Index = imageData.Index;
							checkInfo.ImageNumber = imageData.ImageNumber;
							checkInfo.PacketNumber = imageData.PacketNumber;
							// The message gets a " : " prefix here, before LogCheckError receives
							// the record.
							checkInfo.ErrorMessage = " : " + message;
							checkInfo.TotalImageNumber = imageData.TotalImageNumber;
							LogCheckError(checkInfo);
						}
						if (captureOptions.View)
						{
							// The result of ShowImage is passed on as ReleaseImageData's second
							// argument; without viewing that argument is always false.
							if (channelData[imageData.Index].ShowImage(imageData))
							{
								imageBuffer.ReleaseImageData(imageData, true);
							}
							else
							{
								imageBuffer.ReleaseImageData(imageData, false);
							}
						}
						else
						{
							imageBuffer.ReleaseImageData(imageData, false);
						}
					}
					catch (System.Exception ex)
					{
						// This inner catch logs the failure and keeps the loop running, so one bad
						// image does not stop the thread.
						LogException(ex, "Grab");
						imageBuffer.ReleaseImageData(imageData, false);
					}
				}
			}
			catch (System.Exception ex)
			{
				// Reached only when an exception escapes the inner handler, such as one thrown by
				// ReleaseImageData there; the thread's loop then ends.
				LogException(ex, "GrabChannel");
			}
		}
		
		/// <summary>
		/// Replays a saved capture file: the file named in the PCAP text box becomes the active
		/// device and goes through the same streaming path as a live adapter.
		/// </summary>
		private void StartOfflineCapture()
		{
			try
			{
				ApplyCaptureSettings();
				var device = new SharpPcap.LibPcap.CaptureFileReaderDevice(captureOptions.FilenamePcap);
				device.OnPacketArrival -= OnPacketArrived;
				device.OnPacketArrival += OnPacketArrived;
				activeDevice = device;
				StartStreaming();
			}
			catch (System.Exception ex)
			{
				LogException(ex, "OpenPCAP");
				// Any failure, from a missing file to a bad delay value, is logged and then
				// cleaned up as if the capture had finished without being cancelled.
				OnCaptureCompleted(this, new System.ComponentModel.RunWorkerCompletedEventArgs(null, null, false));
			}
		}
		
		/// <summary>
		/// Returns false when no adapter is selected, the user keeps an existing trace file or
		/// opening fails; it returns true once the worker has started.
		/// </summary>
		private bool StartLiveCapture()
		{
			try
			{
				ApplyCaptureSettings();
				if (adapterComboBox.SelectedIndex < 0)
				{
					return false;
				}
				var device = deviceList[adapterComboBox.SelectedIndex];
				// The statistics list is used at the same index as deviceList, so both lists must
				// list the adapters in the same order.
				statisticsDevice = new SharpPcap.Statistics.StatisticsDevice(statisticsDeviceList[adapterComboBox.SelectedIndex].Interface);

				// ******************** PCAP-Datei löschen ********************
				if (captureOptions.Trace && System.IO.File.Exists(captureOptions.FilenamePcap))
				{
					// Answering No stops the start before any device is opened and leaves the
					// existing file untouched.
					if (System.Windows.Forms.MessageBox.Show("PCAP-Datei : " + captureOptions.FilenamePcap + " löschen ?", "", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
					{
						return false;
					}
					System.IO.File.Delete(captureOptions.FilenamePcap);
				}

				// Each start creates a new statistics device, so this handler is attached once to
				// each new device.
				statisticsDevice.OnPcapStatistics += OnPcapStatistics;
				// The adapter's device is kept between captures: removing the handler before adding
				// it keeps exactly one subscription.
				device.OnPacketArrival -= OnPacketArrived;
				device.OnPacketArrival += OnPacketArrived;
				activeDevice = device;
				// The setting is in megabytes, so 64 gives 67,108,864 bytes; the FIFO progress bar
				// uses the same value as its maximum.
				device.FIFO_BufferSize = Settings.Instance.FifoBuffer * 1024 * 1024;
				fifoProgressBar.Maximum = device.FIFO_BufferSize;
				// The second device only delivers statistics.
				statisticsDevice.Open(new SharpPcap.DeviceConfiguration());
				statisticsDevice.StartCapture();
				// Promiscuous mode receives frames addressed to the cameras' targets as well; the
				// read timeout is 1000 ms. The kernel buffer setting, in megabytes, is libpcap's buffer size.
				device.Open(new SharpPcap.DeviceConfiguration { Mode = SharpPcap.DeviceModes.Promiscuous, ReadTimeout = 1000,
					BufferSize = Settings.Instance.KernelBuffer * 1024 * 1024 });
				if (captureOptions.Trace)
				{
					// The trace file is created only after the adapter has opened, so a failed
					// open leaves no new trace file.
					pcapDump.Create(captureOptions.FilenamePcap);
				}
				StartStreaming();
				return true;
			}
			catch (System.Exception ex)
			{
				LogException(ex, "OpenVideo");
				OnCaptureCompleted(this, new System.ComponentModel.RunWorkerCompletedEventArgs(null, null, false));
				return false;
			}
		}
		
		/// <summary>
		/// Raised by the statistics device; it only keeps the byte count and does not touch any
		/// control.
		/// </summary>
		private void OnPcapStatistics(object sender, SharpPcap.Statistics.StatisticsEventArgs e)
		{
			receivedBytes = e.ReceivedBytes;
		}
	}
}
