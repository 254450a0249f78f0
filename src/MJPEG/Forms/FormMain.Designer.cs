using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZedGraph;

namespace MJPEG.Forms
{
    public partial class FormMain : Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.applyButton = new System.Windows.Forms.Button();
            this.pcapFileTextBox = new System.Windows.Forms.TextBox();
            this.pathMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logTextBox = new System.Windows.Forms.TextBox();
            this.fileLabel = new System.Windows.Forms.Label();
            this.folderLabel = new System.Windows.Forms.Label();
            this.openPcapDialog = new System.Windows.Forms.OpenFileDialog();
            this.browseButton = new System.Windows.Forms.Button();
            this.statusTimer = new System.Windows.Forms.Timer(this.components);
            this.bufferTrackBar = new System.Windows.Forms.TrackBar();
            this.optionsGroup = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rateLabel = new System.Windows.Forms.Label();
            this.bufferLabel = new System.Windows.Forms.Label();
            this.countLabel = new System.Windows.Forms.Label();
            this.denomComboBox = new System.Windows.Forms.ComboBox();
            this.fpsComboBox = new System.Windows.Forms.ComboBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.thumbList = new System.Windows.Forms.ImageList(this.components);
            this.layoutComboBox = new System.Windows.Forms.ComboBox();
            this.resetButton = new System.Windows.Forms.Button();
            this.iconList = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.adapterLabel = new System.Windows.Forms.Label();
            this.mjpegPathTextBox = new System.Windows.Forms.TextBox();
            this.stopButton = new System.Windows.Forms.Button();
            this.graphSplitter = new System.Windows.Forms.SplitContainer();
            this.autoYScaleCheckBox = new System.Windows.Forms.CheckBox();
            this.graphTypeComboBox = new System.Windows.Forms.ComboBox();
            this.graphControl = new ZedGraph.ZedGraphControl();
            this.startButton = new System.Windows.Forms.Button();
            this.secondGraph = new ZedGraph.ZedGraphControl();
            this.setTimeButton = new System.Windows.Forms.Button();
            this.imageInfoTextBox = new System.Windows.Forms.TextBox();
            this.connectButton = new System.Windows.Forms.Button();
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.listMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cell1Panel = new System.Windows.Forms.Panel();
            this.cell2Panel = new System.Windows.Forms.Panel();
            this.gridPanel = new System.Windows.Forms.TableLayoutPanel();
            this.logoBox = new System.Windows.Forms.PictureBox();
            this.columnLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cell3Panel = new System.Windows.Forms.Panel();
            this.cell4Panel = new System.Windows.Forms.Panel();
            this.previewLayout = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.startStopButton = new System.Windows.Forms.Button();
            this.checksGroup = new System.Windows.Forms.GroupBox();
            this.delayTextBox = new System.Windows.Forms.TextBox();
            this.delayCheckBox = new System.Windows.Forms.CheckBox();
            this.loopCheckBox = new System.Windows.Forms.CheckBox();
            this.clearButton = new System.Windows.Forms.Button();
            this.errorList = new System.Windows.Forms.ListView();
            this.sizeColumn = new System.Windows.Forms.ColumnHeader();
            this.timeColumn = new System.Windows.Forms.ColumnHeader();
            this.imageColumn = new System.Windows.Forms.ColumnHeader();
            this.messageColumn = new System.Windows.Forms.ColumnHeader();
            this.errorCountLabel = new System.Windows.Forms.Label();
            this.outputGroup = new System.Windows.Forms.GroupBox();
            this.cpuListView = new System.Windows.Forms.ListView();
            this.packetColumn = new System.Windows.Forms.ColumnHeader();
            this.exitButton = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.fifoProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.imageBufferProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.dropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.docsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.packetStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainSplitter = new System.Windows.Forms.SplitContainer();
            this.rootSplitter = new System.Windows.Forms.SplitContainer();
            this.adapterComboBox = new System.Windows.Forms.ComboBox();
            this.cameraComboBox = new System.Windows.Forms.ComboBox();
            this.captureWorker = new System.ComponentModel.BackgroundWorker();
            this.traceCheckBox = new System.Windows.Forms.CheckBox();
            this.mjpegCheckBox = new System.Windows.Forms.CheckBox();
            this.checkFramesCheckBox = new System.Windows.Forms.CheckBox();
            this.viewCheckBox = new System.Windows.Forms.CheckBox();
            this.filterGroup = new System.Windows.Forms.GroupBox();
            this.filterLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.keepLast4BytesCheckBox = new System.Windows.Forms.CheckBox();
            this.searchSoiCheckBox = new System.Windows.Forms.CheckBox();
            this.radioGroup = new System.Windows.Forms.GroupBox();
            this.fileModeRadio = new System.Windows.Forms.RadioButton();
            this.liveModeRadio = new System.Windows.Forms.RadioButton();
            this.testButton = new System.Windows.Forms.Button();
            this.currentLineLabel = new System.Windows.Forms.Label();
            this.dataFormatComboBox = new System.Windows.Forms.ComboBox();
            this.dataFormatLabel = new System.Windows.Forms.Label();
            this.saveImageDialog = new System.Windows.Forms.SaveFileDialog();
            this.openWiresharkDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveReportDialog = new System.Windows.Forms.SaveFileDialog();
            this.openMjpegDialog = new System.Windows.Forms.OpenFileDialog();
            this.playbackWorker = new System.ComponentModel.BackgroundWorker();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureControl2 = new PictControl();
            this.changeControl2 = new ChangeControl();
            this.pictureControl3 = new PictControl();
            this.pictureControl4 = new PictControl();
            this.pictureControl1 = new PictControl();
            this.changeControl3 = new ChangeControl();
            this.changeControl4 = new ChangeControl();
            this.changeControl1 = new ChangeControl();
            this.previewPicture1 = new PictControl();
            this.previewPicture2 = new PictControl();
            this.changeControl5 = new ChangeControl();
            this.changeControl6 = new ChangeControl();
            this.nameBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.emailBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.phoneBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.addressBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.cityBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.zipBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.ipAddressBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.portTextBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.maskTextBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.gatewayTextBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.dnsTextBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.hostTextBox = new ColorBorderControlsLibrary.TextBoxWithColorBorder();
            this.pathMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bufferTrackBar)).BeginInit();
            this.optionsGroup.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.graphSplitter.Panel1.SuspendLayout();
            this.graphSplitter.Panel2.SuspendLayout();
            this.graphSplitter.SuspendLayout();
            this.layoutPanel.SuspendLayout();
            this.mainLayout.SuspendLayout();
            this.listMenu.SuspendLayout();
            this.cell1Panel.SuspendLayout();
            this.gridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoBox)).BeginInit();
            this.columnLayoutPanel.SuspendLayout();
            this.cell3Panel.SuspendLayout();
            this.cell4Panel.SuspendLayout();
            this.previewLayout.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.checksGroup.SuspendLayout();
            this.outputGroup.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.mainSplitter.Panel1.SuspendLayout();
            this.mainSplitter.Panel2.SuspendLayout();
            this.mainSplitter.SuspendLayout();
            this.rootSplitter.Panel1.SuspendLayout();
            this.rootSplitter.Panel2.SuspendLayout();
            this.rootSplitter.SuspendLayout();
            this.filterGroup.SuspendLayout();
            this.panel1.SuspendLayout();
            this.radioGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.applyButton.Location = new System.Drawing.Point(711, 31);
            this.applyButton.Name = "btnFileBrowse";
            this.applyButton.Size = new System.Drawing.Size(25, 23);
            this.applyButton.TabIndex = 0;
            this.applyButton.Text = "...";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.BrowsePcapFile);
            // 
            // pcapFileTextBox
            // 
            this.pcapFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcapFileTextBox.ContextMenuStrip = this.pathMenu;
            this.pcapFileTextBox.Location = new System.Drawing.Point(75, 33);
            this.pcapFileTextBox.Name = "tbFilename";
            this.pcapFileTextBox.Size = new System.Drawing.Size(631, 20);
            this.pcapFileTextBox.TabIndex = 1;
            this.pcapFileTextBox.TextChanged += new System.EventHandler(this.OnPcapFileChanged);
            // 
            // pathMenu
            // 
            this.pathMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.saveMenuItem});
            this.pathMenu.Name = "contextMenuStrip1";
            this.pathMenu.Size = new System.Drawing.Size(145, 48);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "tsmPaste";
            this.openMenuItem.Size = new System.Drawing.Size(144, 22);
            this.openMenuItem.Text = "Paste (Ctrl + V)";
            this.openMenuItem.Click += new System.EventHandler(this.OpenLinkClick);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Name = "tsmPasteGo";
            this.saveMenuItem.Size = new System.Drawing.Size(144, 22);
            this.saveMenuItem.Text = "Paste and go";
            this.saveMenuItem.Click += new System.EventHandler(this.OpenFolderClick);
            // 
            // logTextBox
            // 
            this.logTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logTextBox.Location = new System.Drawing.Point(98, 17);
            this.logTextBox.Multiline = true;
            this.logTextBox.Name = "tbInfo";
            this.logTextBox.ReadOnly = true;
            this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.logTextBox.Size = new System.Drawing.Size(812, 86);
            this.logTextBox.TabIndex = 4;
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new System.Drawing.Point(7, 36);
            this.fileLabel.Name = "labelFilename";
            this.fileLabel.Size = new System.Drawing.Size(50, 13);
            this.fileLabel.TabIndex = 6;
            this.fileLabel.Text = "Filename:";
            // 
            // folderLabel
            // 
            this.folderLabel.AutoSize = true;
            this.folderLabel.Location = new System.Drawing.Point(7, 62);
            this.folderLabel.Name = "labelInfo";
            this.folderLabel.Size = new System.Drawing.Size(64, 13);
            this.folderLabel.TabIndex = 7;
            this.folderLabel.Text = "Info:";
            // 
            // openPcapDialog
            // 
            this.openPcapDialog.Filter = "mpeg2 files (*.mpg, *.mpeg, *.bin)|*.mpg;*.mpeg;*.bin|All files (*.*)|*.*";
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(4, 17);
            this.browseButton.Name = "btnStart";
            this.browseButton.Size = new System.Drawing.Size(88, 23);
            this.browseButton.TabIndex = 14;
            this.browseButton.Text = "Start [F6]";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.ClearLogClick);
            // 
            // statusTimer
            // 
            this.statusTimer.Enabled = true;
            this.statusTimer.Interval = 1000;
            this.statusTimer.Tick += new System.EventHandler(this.UpdateStatusDisplay);
            // 
            // bufferTrackBar
            // 
            this.bufferTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bufferTrackBar.AutoSize = false;
            this.bufferTrackBar.Enabled = false;
            this.bufferTrackBar.Location = new System.Drawing.Point(31, 7);
            this.bufferTrackBar.Name = "trackBar1";
            this.bufferTrackBar.Size = new System.Drawing.Size(414, 20);
            this.bufferTrackBar.TabIndex = 0;
            this.bufferTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.bufferTrackBar.Scroll += new System.EventHandler(this.OnImageTrackBarScroll);
            this.bufferTrackBar.ValueChanged += new System.EventHandler(this.ShowSelectedImageInfo);
            // 
            // optionsGroup
            // 
            this.optionsGroup.Controls.Add(this.panel2);
            this.optionsGroup.Controls.Add(this.panel3);
            this.optionsGroup.Controls.Add(this.graphSplitter);
            this.optionsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsGroup.Location = new System.Drawing.Point(0, 0);
            this.optionsGroup.Name = "gbPlayer";
            this.optionsGroup.Size = new System.Drawing.Size(916, 365);
            this.optionsGroup.TabIndex = 16;
            this.optionsGroup.TabStop = false;
            this.optionsGroup.Text = "Streaming";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rateLabel);
            this.panel2.Controls.Add(this.bufferLabel);
            this.panel2.Controls.Add(this.countLabel);
            this.panel2.Controls.Add(this.denomComboBox);
            this.panel2.Controls.Add(this.fpsComboBox);
            this.panel2.Controls.Add(this.saveButton);
            this.panel2.Controls.Add(this.layoutComboBox);
            this.panel2.Controls.Add(this.resetButton);
            this.panel2.Controls.Add(this.bufferTrackBar);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 332);
            this.panel2.Name = "pnTrack";
            this.panel2.Size = new System.Drawing.Size(910, 30);
            this.panel2.TabIndex = 2;
            // 
            // rateLabel
            // 
            this.rateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rateLabel.AutoSize = true;
            this.rateLabel.Location = new System.Drawing.Point(451, 10);
            this.rateLabel.Name = "lbTimex";
            this.rateLabel.Size = new System.Drawing.Size(67, 13);
            this.rateLabel.TabIndex = 35;
            this.rateLabel.Text = "Rate: 0 fps";
            // 
            // bufferLabel
            // 
            this.bufferLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bufferLabel.AutoSize = true;
            this.bufferLabel.Location = new System.Drawing.Point(599, 10);
            this.bufferLabel.Name = "lbTimexMax";
            this.bufferLabel.Size = new System.Drawing.Size(105, 13);
            this.bufferLabel.TabIndex = 34;
            this.bufferLabel.Text = "Buffer: 0 %";
            // 
            // countLabel
            // 
            this.countLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.countLabel.AutoSize = true;
            this.countLabel.Location = new System.Drawing.Point(757, 10);
            this.countLabel.Name = "lbTimeByte";
            this.countLabel.Size = new System.Drawing.Size(73, 13);
            this.countLabel.TabIndex = 33;
            this.countLabel.Text = "Images: 0";
            // 
            // denomComboBox
            // 
            this.denomComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.denomComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.denomComboBox.FormattingEnabled = true;
            this.denomComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8"});
            this.denomComboBox.Location = new System.Drawing.Point(519, 6);
            this.denomComboBox.Name = "cbDenominator";
            this.denomComboBox.Size = new System.Drawing.Size(73, 21);
            this.denomComboBox.TabIndex = 32;
            this.denomComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDenomChanged);
            // 
            // fpsComboBox
            // 
            this.fpsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fpsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fpsComboBox.FormattingEnabled = true;
            this.fpsComboBox.Items.AddRange(new object[] {
            "60",
            "50",
            "30",
            "25",
            "20",
            "15",
            "5",
            "1"});
            this.fpsComboBox.Location = new System.Drawing.Point(707, 6);
            this.fpsComboBox.Name = "lvLineTrackMap";
            this.fpsComboBox.Size = new System.Drawing.Size(42, 21);
            this.fpsComboBox.TabIndex = 31;
            this.fpsComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFpsChanged);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.saveButton.ImageIndex = 0;
            this.saveButton.ImageList = this.thumbList;
            this.saveButton.Location = new System.Drawing.Point(881, 5);
            this.saveButton.Name = "btnSeachInterface";
            this.saveButton.Size = new System.Drawing.Size(23, 23);
            this.saveButton.TabIndex = 30;
            this.saveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.OnCompactToggleClick);
            // 
            // thumbList
            // 
            this.thumbList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.thumbList.TransparentColor = System.Drawing.Color.Transparent;
            this.thumbList.Images.SetKeyName(0, "Worldwide-Search-icon.png");
            this.thumbList.Images.SetKeyName(1, "cross-icon.png");
            // 
            // layoutComboBox
            // 
            this.layoutComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.layoutComboBox.FormattingEnabled = true;
            this.layoutComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "4"});
            this.layoutComboBox.Location = new System.Drawing.Point(833, 6);
            this.layoutComboBox.Name = "cblModeTrack";
            this.layoutComboBox.Size = new System.Drawing.Size(42, 21);
            this.layoutComboBox.TabIndex = 27;
            this.layoutComboBox.SelectedIndexChanged += new System.EventHandler(this.OnLayoutSelectionChanged);
            // 
            // resetButton
            // 
            this.resetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.resetButton.ImageIndex = 0;
            this.resetButton.ImageList = this.iconList;
            this.resetButton.Location = new System.Drawing.Point(3, 4);
            this.resetButton.Name = "btnWrite";
            this.resetButton.Size = new System.Drawing.Size(23, 23);
            this.resetButton.TabIndex = 28;
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.OnPlayPauseClick);
            // 
            // iconList
            // 
            this.iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.iconList.TransparentColor = System.Drawing.Color.White;
            this.iconList.Images.SetKeyName(0, "add.png");
            this.iconList.Images.SetKeyName(1, "dialog_complete_right_icon_preview_copy.jpg");
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.adapterLabel);
            this.panel3.Controls.Add(this.mjpegPathTextBox);
            this.panel3.Controls.Add(this.stopButton);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 16);
            this.panel3.Name = "pnSource";
            this.panel3.Size = new System.Drawing.Size(910, 27);
            this.panel3.TabIndex = 1;
            // 
            // adapterLabel
            // 
            this.adapterLabel.AutoSize = true;
            this.adapterLabel.Location = new System.Drawing.Point(1, 7);
            this.adapterLabel.Name = "labelSource";
            this.adapterLabel.Size = new System.Drawing.Size(54, 13);
            this.adapterLabel.TabIndex = 18;
            this.adapterLabel.Text = "Adapter:";
            // 
            // mjpegPathTextBox
            // 
            this.mjpegPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mjpegPathTextBox.ContextMenuStrip = this.pathMenu;
            this.mjpegPathTextBox.Location = new System.Drawing.Point(69, 4);
            this.mjpegPathTextBox.Name = "tbSource";
            this.mjpegPathTextBox.Size = new System.Drawing.Size(807, 20);
            this.mjpegPathTextBox.TabIndex = 17;
            this.mjpegPathTextBox.TextChanged += new System.EventHandler(this.OnMjpegPathChanged);
            // 
            // stopButton
            // 
            this.stopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.stopButton.Location = new System.Drawing.Point(882, 1);
            this.stopButton.Name = "btnSourceBrowse";
            this.stopButton.Size = new System.Drawing.Size(25, 23);
            this.stopButton.TabIndex = 16;
            this.stopButton.Text = "...";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.BrowseMjpegFile);
            // 
            // graphSplitter
            // 
            this.graphSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphSplitter.Location = new System.Drawing.Point(3, 46);
            this.graphSplitter.Name = "splitContainer1";
            // 
            // graphSplitter.Panel1
            // 
            this.graphSplitter.Panel1.Controls.Add(this.autoYScaleCheckBox);
            this.graphSplitter.Panel1.Controls.Add(this.graphTypeComboBox);
            this.graphSplitter.Panel1.Controls.Add(this.graphControl);
            this.graphSplitter.Panel1.Controls.Add(this.startButton);
            this.graphSplitter.Panel1.Controls.Add(this.secondGraph);
            this.graphSplitter.Panel1.Controls.Add(this.setTimeButton);
            this.graphSplitter.Panel1.Controls.Add(this.imageInfoTextBox);
            this.graphSplitter.Panel1.Controls.Add(this.connectButton);
            this.graphSplitter.Panel1MinSize = 0;
            // 
            // graphSplitter.Panel2
            // 
            this.graphSplitter.Panel2.Controls.Add(this.layoutPanel);
            this.graphSplitter.Panel2MinSize = 0;
            this.graphSplitter.Size = new System.Drawing.Size(910, 284);
            this.graphSplitter.SplitterDistance = 433;
            this.graphSplitter.TabIndex = 24;
            // 
            // autoYScaleCheckBox
            // 
            this.autoYScaleCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.autoYScaleCheckBox.Checked = true;
            this.autoYScaleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoYScaleCheckBox.Location = new System.Drawing.Point(2, 257);
            this.autoYScaleCheckBox.Name = "cbLogText";
            this.autoYScaleCheckBox.Size = new System.Drawing.Size(86, 24);
            this.autoYScaleCheckBox.TabIndex = 27;
            this.autoYScaleCheckBox.Text = "Only Display";
            this.autoYScaleCheckBox.UseVisualStyleBackColor = true;
            this.autoYScaleCheckBox.CheckedChanged += new System.EventHandler(this.OnAutoScaleChanged);
            // 
            // graphTypeComboBox
            // 
            this.graphTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.graphTypeComboBox.FormattingEnabled = true;
            this.graphTypeComboBox.Items.AddRange(new object[] {
            "-",
            "Image size",
            "Frame interval",
            "Bandwidth"});
            this.graphTypeComboBox.Location = new System.Drawing.Point(94, 260);
            this.graphTypeComboBox.Name = "comboBox1";
            this.graphTypeComboBox.Size = new System.Drawing.Size(336, 21);
            this.graphTypeComboBox.TabIndex = 25;
            this.graphTypeComboBox.Visible = false;
            this.graphTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnGraphTypeChanged);
            // 
            // graphControl
            // 
            this.graphControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphControl.Location = new System.Drawing.Point(3, 3);
            this.graphControl.Name = "zgFrameScale";
            this.graphControl.ScrollGrace = 0D;
            this.graphControl.ScrollMaxX = 0D;
            this.graphControl.ScrollMaxY = 0D;
            this.graphControl.ScrollMaxY2 = 0D;
            this.graphControl.ScrollMinX = 0D;
            this.graphControl.ScrollMinY = 0D;
            this.graphControl.ScrollMinY2 = 0D;
            this.graphControl.Size = new System.Drawing.Size(427, 251);
            this.graphControl.TabIndex = 23;
            // 
            // startButton
            // 
            this.startButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.startButton.Enabled = false;
            this.startButton.Location = new System.Drawing.Point(185, 260);
            this.startButton.Name = "btnChart1";
            this.startButton.Size = new System.Drawing.Size(85, 21);
            this.startButton.TabIndex = 4;
            this.startButton.Text = "Export";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.OnExportClick);
            // 
            // secondGraph
            // 
            this.secondGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.secondGraph.Location = new System.Drawing.Point(3, 125);
            this.secondGraph.Name = "zgFrameMap";
            this.secondGraph.ScrollGrace = 0D;
            this.secondGraph.ScrollMaxX = 0D;
            this.secondGraph.ScrollMaxY = 0D;
            this.secondGraph.ScrollMaxY2 = 0D;
            this.secondGraph.ScrollMinX = 0D;
            this.secondGraph.ScrollMinY = 0D;
            this.secondGraph.ScrollMinY2 = 0D;
            this.secondGraph.Size = new System.Drawing.Size(427, 129);
            this.secondGraph.TabIndex = 26;
            this.secondGraph.Visible = false;
            // 
            // setTimeButton
            // 
            this.setTimeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.setTimeButton.Enabled = false;
            this.setTimeButton.Location = new System.Drawing.Point(3, 260);
            this.setTimeButton.Name = "btnSetTime";
            this.setTimeButton.Size = new System.Drawing.Size(85, 21);
            this.setTimeButton.TabIndex = 3;
            this.setTimeButton.Text = "Set";
            this.setTimeButton.UseVisualStyleBackColor = true;
            this.setTimeButton.Click += new System.EventHandler(this.SaveCurrentImage);
            // 
            // imageInfoTextBox
            // 
            this.imageInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imageInfoTextBox.Location = new System.Drawing.Point(3, 3);
            this.imageInfoTextBox.Multiline = true;
            this.imageInfoTextBox.Name = "tbLog";
            this.imageInfoTextBox.ReadOnly = true;
            this.imageInfoTextBox.Size = new System.Drawing.Size(427, 251);
            this.imageInfoTextBox.TabIndex = 4;
            // 
            // connectButton
            // 
            this.connectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.connectButton.Enabled = false;
            this.connectButton.Location = new System.Drawing.Point(94, 260);
            this.connectButton.Name = "btnConnectIpAdr";
            this.connectButton.Size = new System.Drawing.Size(85, 21);
            this.connectButton.TabIndex = 6;
            this.connectButton.Text = "IP Connected";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Visible = false;
            this.connectButton.Click += new System.EventHandler(this.OnConnectClick);
            // 
            // layoutPanel
            // 
            this.layoutPanel.ColumnCount = 1;
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanel.Controls.Add(this.mainLayout, 0, 2);
            this.layoutPanel.Controls.Add(this.gridPanel, 0, 1);
            this.layoutPanel.Controls.Add(this.columnLayoutPanel, 0, 0);
            this.layoutPanel.Controls.Add(this.previewLayout, 0, 3);
            this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.layoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this.layoutPanel.Name = "tlLogFrame";
            this.layoutPanel.RowCount = 4;
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutPanel.Size = new System.Drawing.Size(473, 284);
            this.layoutPanel.TabIndex = 3;
            // 
            // mainLayout
            // 
            this.mainLayout.ColumnCount = 3;
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.5F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43F));
            this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.5F));
            this.mainLayout.Controls.Add(this.pictureControl2, 1, 0);
            this.mainLayout.Controls.Add(this.cell1Panel, 2, 0);
            this.mainLayout.Controls.Add(this.cell2Panel, 0, 0);
            this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayout.Location = new System.Drawing.Point(0, 142);
            this.mainLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayout.Name = "tlcFrame";
            this.mainLayout.RowCount = 1;
            this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayout.Size = new System.Drawing.Size(473, 71);
            this.mainLayout.TabIndex = 7;
            // 
            // listMenu
            // 
            this.listMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyMenuItem,
            this.clearMenuItem,
            this.helpMenuItem,
            this.settingsMenuItem});
            this.listMenu.Name = "cmListView";
            this.listMenu.Size = new System.Drawing.Size(137, 92);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Enabled = false;
            this.copyMenuItem.Name = "tsmConnect";
            this.copyMenuItem.Size = new System.Drawing.Size(136, 22);
            this.copyMenuItem.Text = "Connect";
            this.copyMenuItem.Click += new System.EventHandler(this.SaveCurrentImage);
            // 
            // clearMenuItem
            // 
            this.clearMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportMenuItem});
            this.clearMenuItem.Enabled = false;
            this.clearMenuItem.Name = "tsmDisconnect";
            this.clearMenuItem.Size = new System.Drawing.Size(136, 22);
            this.clearMenuItem.Text = "Disconnect";
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Name = "tspServerIP";
            this.exportMenuItem.Size = new System.Drawing.Size(136, 22);
            this.exportMenuItem.Text = "Export";
            this.exportMenuItem.Click += new System.EventHandler(this.OnExportClick);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.Name = "tsmCaptureToFile";
            this.helpMenuItem.Size = new System.Drawing.Size(136, 22);
            this.helpMenuItem.Text = "Capture to File";
            this.helpMenuItem.Click += new System.EventHandler(this.OnCompactToggleClick);
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.Enabled = false;
            this.settingsMenuItem.Name = "tsmSaveCaptureBin";
            this.settingsMenuItem.Size = new System.Drawing.Size(136, 22);
            this.settingsMenuItem.Text = "Save capture bin";
            this.settingsMenuItem.Visible = false;
            this.settingsMenuItem.Click += new System.EventHandler(this.OnConnectClick);
            // 
            // cell1Panel
            // 
            this.cell1Panel.Controls.Add(this.changeControl2);
            this.cell1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cell1Panel.Location = new System.Drawing.Point(340, 3);
            this.cell1Panel.Name = "pnFinalUser";
            this.cell1Panel.Size = new System.Drawing.Size(130, 65);
            this.cell1Panel.TabIndex = 32;
            // 
            // cell2Panel
            // 
            this.cell2Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cell2Panel.Location = new System.Drawing.Point(3, 3);
            this.cell2Panel.Name = "pnChangeUserPort";
            this.cell2Panel.Size = new System.Drawing.Size(128, 65);
            this.cell2Panel.TabIndex = 33;
            // 
            // gridPanel
            // 
            this.gridPanel.ColumnCount = 3;
            this.gridPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43F));
            this.gridPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14F));
            this.gridPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43F));
            this.gridPanel.Controls.Add(this.pictureControl3, 2, 0);
            this.gridPanel.Controls.Add(this.pictureControl4, 0, 0);
            this.gridPanel.Controls.Add(this.logoBox, 1, 0);
            this.gridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPanel.Location = new System.Drawing.Point(0, 71);
            this.gridPanel.Margin = new System.Windows.Forms.Padding(0);
            this.gridPanel.Name = "tlcEditor";
            this.gridPanel.RowCount = 1;
            this.gridPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.gridPanel.Size = new System.Drawing.Size(473, 71);
            this.gridPanel.TabIndex = 5;
            // 
            // logoBox
            // 
            this.logoBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logoBox.Image = global::MJPEG.Properties.Resources.IXVIVAN2;
            this.logoBox.Location = new System.Drawing.Point(206, 3);
            this.logoBox.Name = "pbMan";
            this.logoBox.Size = new System.Drawing.Size(60, 65);
            this.logoBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoBox.TabIndex = 6;
            this.logoBox.TabStop = false;
            // 
            // columnLayoutPanel
            // 
            this.columnLayoutPanel.ColumnCount = 3;
            this.columnLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.5F));
            this.columnLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43F));
            this.columnLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.5F));
            this.columnLayoutPanel.Controls.Add(this.pictureControl1, 1, 0);
            this.columnLayoutPanel.Controls.Add(this.cell3Panel, 0, 0);
            this.columnLayoutPanel.Controls.Add(this.cell4Panel, 2, 0);
            this.columnLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.columnLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.columnLayoutPanel.Name = "tlcPeriod";
            this.columnLayoutPanel.RowCount = 1;
            this.columnLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.columnLayoutPanel.Size = new System.Drawing.Size(473, 71);
            this.columnLayoutPanel.TabIndex = 6;
            // 
            // cell3Panel
            // 
            this.cell3Panel.Controls.Add(this.changeControl3);
            this.cell3Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cell3Panel.Location = new System.Drawing.Point(3, 3);
            this.cell3Panel.Name = "pnButtonGray";
            this.cell3Panel.Size = new System.Drawing.Size(128, 65);
            this.cell3Panel.TabIndex = 3;
            // 
            // cell4Panel
            // 
            this.cell4Panel.Controls.Add(this.changeControl4);
            this.cell4Panel.Controls.Add(this.changeControl1);
            this.cell4Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cell4Panel.Location = new System.Drawing.Point(340, 3);
            this.cell4Panel.Name = "pnRangeYellow";
            this.cell4Panel.Size = new System.Drawing.Size(130, 65);
            this.cell4Panel.TabIndex = 4;
            // 
            // previewLayout
            // 
            this.previewLayout.ColumnCount = 4;
            this.previewLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
            this.previewLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43F));
            this.previewLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43F));
            this.previewLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
            this.previewLayout.Controls.Add(this.previewPicture1, 2, 0);
            this.previewLayout.Controls.Add(this.previewPicture2, 1, 0);
            this.previewLayout.Controls.Add(this.panel4, 0, 0);
            this.previewLayout.Controls.Add(this.panel5, 3, 0);
            this.previewLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewLayout.Location = new System.Drawing.Point(0, 213);
            this.previewLayout.Margin = new System.Windows.Forms.Padding(0);
            this.previewLayout.Name = "tlcThinkness";
            this.previewLayout.RowCount = 1;
            this.previewLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.previewLayout.Size = new System.Drawing.Size(473, 71);
            this.previewLayout.TabIndex = 8;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.changeControl5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(27, 65);
            this.panel4.TabIndex = 8;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.changeControl6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(442, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(28, 65);
            this.panel5.TabIndex = 9;
            // 
            // startStopButton
            // 
            this.startStopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.startStopButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startStopButton.ForeColor = System.Drawing.Color.Red;
            this.startStopButton.Location = new System.Drawing.Point(861, 42);
            this.startStopButton.Name = "btnInitialize";
            this.startStopButton.Size = new System.Drawing.Size(51, 95);
            this.startStopButton.TabIndex = 21;
            this.startStopButton.Text = "Clear";
            this.startStopButton.UseVisualStyleBackColor = true;
            this.startStopButton.Click += new System.EventHandler(this.OnStartStopClick);
            // 
            // checksGroup
            // 
            this.checksGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.checksGroup.Controls.Add(this.delayTextBox);
            this.checksGroup.Controls.Add(this.delayCheckBox);
            this.checksGroup.Controls.Add(this.loopCheckBox);
            this.checksGroup.Controls.Add(this.clearButton);
            this.checksGroup.Controls.Add(this.errorList);
            this.checksGroup.Controls.Add(this.errorCountLabel);
            this.checksGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checksGroup.Location = new System.Drawing.Point(0, 0);
            this.checksGroup.Name = "gbFrameLimit";
            this.checksGroup.Size = new System.Drawing.Size(916, 104);
            this.checksGroup.TabIndex = 17;
            this.checksGroup.TabStop = false;
            this.checksGroup.Text = "Information";
            // 
            // delayTextBox
            // 
            this.delayTextBox.Enabled = false;
            this.delayTextBox.Location = new System.Drawing.Point(68, 63);
            this.delayTextBox.Name = "tbDelay";
            this.delayTextBox.Size = new System.Drawing.Size(30, 20);
            this.delayTextBox.TabIndex = 10;
            this.delayTextBox.Text = "10";
            this.delayTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.delayTextBox, "Delay between images in ms");
            // 
            // delayCheckBox
            // 
            this.delayCheckBox.AutoSize = true;
            this.delayCheckBox.Location = new System.Drawing.Point(6, 65);
            this.delayCheckBox.Name = "cbDelay";
            this.delayCheckBox.Size = new System.Drawing.Size(64, 17);
            this.delayCheckBox.TabIndex = 9;
            this.delayCheckBox.Text = "Delay";
            this.toolTip2.SetToolTip(this.delayCheckBox, "Wait between images");
            this.delayCheckBox.UseVisualStyleBackColor = true;
            this.delayCheckBox.CheckedChanged += new System.EventHandler(this.OnDelayCheckedChanged);
            // 
            // loopCheckBox
            // 
            this.loopCheckBox.AutoSize = true;
            this.loopCheckBox.Location = new System.Drawing.Point(6, 46);
            this.loopCheckBox.Name = "cbFrameLoop";
            this.loopCheckBox.Size = new System.Drawing.Size(99, 17);
            this.loopCheckBox.TabIndex = 8;
            this.loopCheckBox.Text = "Frame Loop";
            this.toolTip3.SetToolTip(this.loopCheckBox, "Start again at the end of the file");
            this.loopCheckBox.UseVisualStyleBackColor = true;
            // 
            // clearButton
            // 
            this.clearButton.Location = new System.Drawing.Point(5, 19);
            this.clearButton.Name = "btnCheckSettings";
            this.clearButton.Size = new System.Drawing.Size(87, 23);
            this.clearButton.TabIndex = 6;
            this.clearButton.Text = "Settings";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.OnCheckSettingsClick);
            // 
            // errorList
            // 
            this.errorList.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.errorList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.errorList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.sizeColumn,
            this.timeColumn,
            this.imageColumn,
            this.messageColumn});
            this.errorList.FullRowSelect = true;
            this.errorList.HideSelection = false;
            this.errorList.Location = new System.Drawing.Point(109, 19);
            this.errorList.MultiSelect = false;
            this.errorList.Name = "lvErrors";
            this.errorList.Size = new System.Drawing.Size(801, 81);
            this.errorList.TabIndex = 5;
            this.errorList.UseCompatibleStateImageBehavior = false;
            this.errorList.View = System.Windows.Forms.View.Details;
            this.errorList.SelectedIndexChanged += new System.EventHandler(this.OnCheckListSelectionChanged);
            this.errorList.Click += new System.EventHandler(this.OnCheckListSelectionChanged);
            // 
            // sizeColumn
            // 
            this.sizeColumn.Text = "Size";
            // 
            // timeColumn
            // 
            this.timeColumn.Text = "Time";
            this.timeColumn.Width = 87;
            // 
            // imageColumn
            // 
            this.imageColumn.Text = "Image";
            this.imageColumn.Width = 92;
            // 
            // messageColumn
            // 
            this.messageColumn.Text = "Message";
            this.messageColumn.Width = 455;
            // 
            // errorCountLabel
            // 
            this.errorCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.errorCountLabel.Location = new System.Drawing.Point(9, 82);
            this.errorCountLabel.Name = "lbLogText";
            this.errorCountLabel.Size = new System.Drawing.Size(83, 18);
            this.errorCountLabel.TabIndex = 7;
            this.errorCountLabel.Text = "Filter : Disable";
            this.errorCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // outputGroup
            // 
            this.outputGroup.Controls.Add(this.cpuListView);
            this.outputGroup.Controls.Add(this.exitButton);
            this.outputGroup.Controls.Add(this.browseButton);
            this.outputGroup.Controls.Add(this.logTextBox);
            this.outputGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputGroup.Location = new System.Drawing.Point(0, 0);
            this.outputGroup.Name = "gbCaptureStatus";
            this.outputGroup.Size = new System.Drawing.Size(916, 109);
            this.outputGroup.TabIndex = 18;
            this.outputGroup.TabStop = false;
            this.outputGroup.Text = "Capture Info";
            // 
            // cpuListView
            // 
            this.cpuListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.cpuListView.CheckBoxes = true;
            this.cpuListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.packetColumn});
            this.cpuListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.cpuListView.Location = new System.Drawing.Point(3, 46);
            this.cpuListView.MultiSelect = false;
            this.cpuListView.Name = "lvCaptureStatus";
            this.cpuListView.Size = new System.Drawing.Size(88, 57);
            this.cpuListView.TabIndex = 55;
            this.cpuListView.UseCompatibleStateImageBehavior = false;
            this.cpuListView.View = System.Windows.Forms.View.Details;
            this.cpuListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnCpuItemChecked);
            this.cpuListView.SelectedIndexChanged += new System.EventHandler(this.OnClearCpuSelection);
            // 
            // exitButton
            // 
            this.exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exitButton.Location = new System.Drawing.Point(827, 80);
            this.exitButton.Name = "btnRefreshList";
            this.exitButton.Size = new System.Drawing.Size(83, 23);
            this.exitButton.TabIndex = 31;
            this.exitButton.Text = "Refresh List";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Visible = false;
            this.exitButton.Click += new System.EventHandler(this.MeasureDriveFreeSpace);
            // 
            // statusStrip
            // 
            this.statusStrip.AutoSize = false;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusText,
            this.fifoProgressBar,
            this.imageBufferProgressBar,
            this.dropDownButton,
            this.packetStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 726);
            this.statusStrip.Name = "statusStrip1";
            this.statusStrip.Size = new System.Drawing.Size(916, 24);
            this.statusStrip.TabIndex = 19;
            this.statusStrip.Text = "statusStrip1";
            // 
            // statusText
            // 
            this.statusText.Name = "tslFile";
            this.statusText.Size = new System.Drawing.Size(10, 19);
            this.statusText.Text = "-";
            // 
            // fifoProgressBar
            // 
            this.fifoProgressBar.Name = "tspbCapturing";
            this.fifoProgressBar.Size = new System.Drawing.Size(100, 18);
            this.fifoProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // imageBufferProgressBar
            // 
            this.imageBufferProgressBar.Name = "tspbPlaying";
            this.imageBufferProgressBar.Size = new System.Drawing.Size(50, 18);
            this.imageBufferProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // dropDownButton
            // 
            this.dropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutMenuItem,
            this.viewMenuItem,
            this.logMenuItem,
            this.exitMenuItem,
            this.docsMenuItem});
            this.dropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("tsmSelecthMenu.Image")));
            this.dropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dropDownButton.Name = "tsmSelecthMenu";
            this.dropDownButton.Size = new System.Drawing.Size(45, 22);
            this.dropDownButton.Text = "File";
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "tsmBrowseFile";
            this.aboutMenuItem.Size = new System.Drawing.Size(169, 22);
            this.aboutMenuItem.Text = "BrowseFile";
            this.aboutMenuItem.Click += new System.EventHandler(this.OnShowIpClick);
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.Name = "tsmStart";
            this.viewMenuItem.Size = new System.Drawing.Size(169, 22);
            this.viewMenuItem.Text = "Start";
            this.viewMenuItem.Click += new System.EventHandler(this.OnSendPcapClick);
            // 
            // logMenuItem
            // 
            this.logMenuItem.Name = "tsmStop";
            this.logMenuItem.Size = new System.Drawing.Size(169, 22);
            this.logMenuItem.Text = "Stop";
            this.logMenuItem.Click += new System.EventHandler(this.OnCameraUpdateClick);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "tsmOpenPlayFile";
            this.exitMenuItem.Size = new System.Drawing.Size(169, 22);
            this.exitMenuItem.Text = "OpenPlayFile[F6]";
            this.exitMenuItem.Click += new System.EventHandler(this.OnCameraSettingsClick);
            // 
            // docsMenuItem
            // 
            this.docsMenuItem.Name = "tsmInital";
            this.docsMenuItem.Size = new System.Drawing.Size(169, 22);
            this.docsMenuItem.Text = "Initialize[F5]";
            this.docsMenuItem.Click += new System.EventHandler(this.OnSaveImagesClick);
            // 
            // packetStatusLabel
            // 
            this.packetStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.packetStatusLabel.ForeColor = System.Drawing.Color.Red;
            this.packetStatusLabel.Name = "tspbFrameSize";
            this.packetStatusLabel.Size = new System.Drawing.Size(0, 19);
            // 
            // mainSplitter
            // 
            this.mainSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitter.Location = new System.Drawing.Point(0, 140);
            this.mainSplitter.Name = "splitContainer3";
            this.mainSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // mainSplitter.Panel1
            // 
            this.mainSplitter.Panel1.Controls.Add(this.optionsGroup);
            // 
            // mainSplitter.Panel2
            // 
            this.mainSplitter.Panel2.Controls.Add(this.rootSplitter);
            this.mainSplitter.Panel2MinSize = 0;
            this.mainSplitter.Size = new System.Drawing.Size(916, 586);
            this.mainSplitter.SplitterDistance = 365;
            this.mainSplitter.TabIndex = 21;
            // 
            // rootSplitter
            // 
            this.rootSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootSplitter.Location = new System.Drawing.Point(0, 0);
            this.rootSplitter.Name = "splitContainer2";
            this.rootSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // rootSplitter.Panel1
            // 
            this.rootSplitter.Panel1.Controls.Add(this.checksGroup);
            this.rootSplitter.Panel1MinSize = 0;
            // 
            // rootSplitter.Panel2
            // 
            this.rootSplitter.Panel2.Controls.Add(this.outputGroup);
            this.rootSplitter.Panel2MinSize = 0;
            this.rootSplitter.Size = new System.Drawing.Size(916, 217);
            this.rootSplitter.SplitterDistance = 104;
            this.rootSplitter.TabIndex = 8;
            // 
            // adapterComboBox
            // 
            this.adapterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.adapterComboBox.Enabled = false;
            this.adapterComboBox.FormattingEnabled = true;
            this.adapterComboBox.Location = new System.Drawing.Point(75, 6);
            this.adapterComboBox.Name = "cbPreChart";
            this.adapterComboBox.Size = new System.Drawing.Size(661, 21);
            this.adapterComboBox.TabIndex = 0;
            // 
            // cameraComboBox
            // 
            this.cameraComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cameraComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cameraComboBox.Enabled = false;
            this.cameraComboBox.FormattingEnabled = true;
            this.cameraComboBox.Items.AddRange(new object[] {
            "7월15일",
            "11월11일",
            "11월19일"});
            this.cameraComboBox.Location = new System.Drawing.Point(642, 6);
            this.cameraComboBox.Name = "cbPostChart";
            this.cameraComboBox.Size = new System.Drawing.Size(94, 21);
            this.cameraComboBox.TabIndex = 23;
            this.cameraComboBox.Visible = false;
            this.cameraComboBox.SelectedIndexChanged += new System.EventHandler(this.OnCameraChanged);
            // 
            // captureWorker
            // 
            this.captureWorker.WorkerSupportsCancellation = true;
            this.captureWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnCaptureDoWork);
            this.captureWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnCaptureCompleted);
            // 
            // traceCheckBox
            // 
            this.traceCheckBox.AutoSize = true;
            this.traceCheckBox.Enabled = false;
            this.traceCheckBox.Location = new System.Drawing.Point(6, 10);
            this.traceCheckBox.Name = "cbFrameLimit";
            this.traceCheckBox.Size = new System.Drawing.Size(89, 17);
            this.traceCheckBox.TabIndex = 24;
            this.traceCheckBox.Text = "Frame Limit:";
            this.traceCheckBox.UseVisualStyleBackColor = true;
            this.traceCheckBox.CheckedChanged += new System.EventHandler(this.OnStatusUpdate);
            // 
            // mjpegCheckBox
            // 
            this.mjpegCheckBox.AutoSize = true;
            this.mjpegCheckBox.Checked = true;
            this.mjpegCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mjpegCheckBox.Location = new System.Drawing.Point(6, 33);
            this.mjpegCheckBox.Name = "cbFrameCapture";
            this.mjpegCheckBox.Size = new System.Drawing.Size(96, 17);
            this.mjpegCheckBox.TabIndex = 25;
            this.mjpegCheckBox.Text = "Frame Capture";
            this.mjpegCheckBox.UseVisualStyleBackColor = true;
            this.mjpegCheckBox.CheckedChanged += new System.EventHandler(this.OnStatusUpdate);
            // 
            // checkFramesCheckBox
            // 
            this.checkFramesCheckBox.AutoSize = true;
            this.checkFramesCheckBox.Checked = true;
            this.checkFramesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkFramesCheckBox.Location = new System.Drawing.Point(6, 56);
            this.checkFramesCheckBox.Name = "cbFrameBypass";
            this.checkFramesCheckBox.Size = new System.Drawing.Size(87, 17);
            this.checkFramesCheckBox.TabIndex = 26;
            this.checkFramesCheckBox.Text = "Bypass";
            this.checkFramesCheckBox.UseVisualStyleBackColor = true;
            this.checkFramesCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckCheckBoxChanged);
            // 
            // viewCheckBox
            // 
            this.viewCheckBox.AutoSize = true;
            this.viewCheckBox.Checked = true;
            this.viewCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewCheckBox.Location = new System.Drawing.Point(6, 79);
            this.viewCheckBox.Name = "cbFrameFilter";
            this.viewCheckBox.Size = new System.Drawing.Size(90, 17);
            this.viewCheckBox.TabIndex = 27;
            this.viewCheckBox.Text = "Filter";
            this.viewCheckBox.UseVisualStyleBackColor = true;
            this.viewCheckBox.CheckedChanged += new System.EventHandler(this.OnStatusUpdate);
            // 
            // filterGroup
            // 
            this.filterGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.filterGroup.Controls.Add(this.traceCheckBox);
            this.filterGroup.Controls.Add(this.mjpegCheckBox);
            this.filterGroup.Controls.Add(this.checkFramesCheckBox);
            this.filterGroup.Controls.Add(this.viewCheckBox);
            this.filterGroup.Location = new System.Drawing.Point(742, 38);
            this.filterGroup.Name = "groupBox1";
            this.filterGroup.Size = new System.Drawing.Size(113, 99);
            this.filterGroup.TabIndex = 29;
            this.filterGroup.TabStop = false;
            // 
            // filterLabel
            // 
            this.filterLabel.AutoSize = true;
            this.filterLabel.Location = new System.Drawing.Point(7, 9);
            this.filterLabel.Name = "lbInterface";
            this.filterLabel.Size = new System.Drawing.Size(52, 13);
            this.filterLabel.TabIndex = 30;
            this.filterLabel.Text = "Interface";
            // 
            // panel1
            // 
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.keepLast4BytesCheckBox);
            this.panel1.Controls.Add(this.searchSoiCheckBox);
            this.panel1.Controls.Add(this.startStopButton);
            this.panel1.Controls.Add(this.filterGroup);
            this.panel1.Controls.Add(this.radioGroup);
            this.panel1.Controls.Add(this.testButton);
            this.panel1.Controls.Add(this.nameBox);
            this.panel1.Controls.Add(this.emailBox);
            this.panel1.Controls.Add(this.phoneBox);
            this.panel1.Controls.Add(this.addressBox);
            this.panel1.Controls.Add(this.cityBox);
            this.panel1.Controls.Add(this.zipBox);
            this.panel1.Controls.Add(this.currentLineLabel);
            this.panel1.Controls.Add(this.ipAddressBox);
            this.panel1.Controls.Add(this.portTextBox);
            this.panel1.Controls.Add(this.dataFormatComboBox);
            this.panel1.Controls.Add(this.dataFormatLabel);
            this.panel1.Controls.Add(this.maskTextBox);
            this.panel1.Controls.Add(this.gatewayTextBox);
            this.panel1.Controls.Add(this.dnsTextBox);
            this.panel1.Controls.Add(this.hostTextBox);
            this.panel1.Controls.Add(this.fileLabel);
            this.panel1.Controls.Add(this.applyButton);
            this.panel1.Controls.Add(this.cameraComboBox);
            this.panel1.Controls.Add(this.pcapFileTextBox);
            this.panel1.Controls.Add(this.adapterComboBox);
            this.panel1.Controls.Add(this.filterLabel);
            this.panel1.Controls.Add(this.folderLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "gbTimexMap";
            this.panel1.Size = new System.Drawing.Size(916, 140);
            this.panel1.TabIndex = 31;
            // 
            // keepLast4BytesCheckBox
            // 
            this.keepLast4BytesCheckBox.AutoSize = true;
            this.keepLast4BytesCheckBox.Checked = true;
            this.keepLast4BytesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.keepLast4BytesCheckBox.Location = new System.Drawing.Point(321, 114);
            this.keepLast4BytesCheckBox.Name = "cbFrameLost";
            this.keepLast4BytesCheckBox.Size = new System.Drawing.Size(107, 17);
            this.keepLast4BytesCheckBox.TabIndex = 51;
            this.keepLast4BytesCheckBox.Text = "Alert Frame Lost";
            this.keepLast4BytesCheckBox.UseVisualStyleBackColor = true;
            this.keepLast4BytesCheckBox.CheckedChanged += new System.EventHandler(this.OnKeepLast4BytesChanged);
            // 
            // searchSoiCheckBox
            // 
            this.searchSoiCheckBox.AutoSize = true;
            this.searchSoiCheckBox.Checked = true;
            this.searchSoiCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.searchSoiCheckBox.Location = new System.Drawing.Point(182, 114);
            this.searchSoiCheckBox.Name = "cbFrameManAtt";
            this.searchSoiCheckBox.Size = new System.Drawing.Size(133, 17);
            this.searchSoiCheckBox.TabIndex = 50;
            this.searchSoiCheckBox.Text = "Man Atteneted Action";
            this.searchSoiCheckBox.UseVisualStyleBackColor = true;
            this.searchSoiCheckBox.CheckedChanged += new System.EventHandler(this.OnSearchSoiChanged);
            // 
            // radioGroup
            // 
            this.radioGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioGroup.Controls.Add(this.fileModeRadio);
            this.radioGroup.Controls.Add(this.liveModeRadio);
            this.radioGroup.Location = new System.Drawing.Point(742, 3);
            this.radioGroup.Name = "gbMode";
            this.radioGroup.Size = new System.Drawing.Size(170, 35);
            this.radioGroup.TabIndex = 48;
            this.radioGroup.TabStop = false;
            this.radioGroup.Text = "Mode";
            // 
            // fileModeRadio
            // 
            this.fileModeRadio.AutoSize = true;
            this.fileModeRadio.Checked = true;
            this.fileModeRadio.Location = new System.Drawing.Point(81, 16);
            this.fileModeRadio.Name = "rdoAutoSetPort";
            this.fileModeRadio.Size = new System.Drawing.Size(65, 17);
            this.fileModeRadio.TabIndex = 1;
            this.fileModeRadio.TabStop = true;
            this.fileModeRadio.Text = "Auto";
            this.fileModeRadio.UseVisualStyleBackColor = true;
            // 
            // liveModeRadio
            // 
            this.liveModeRadio.AutoSize = true;
            this.liveModeRadio.Location = new System.Drawing.Point(6, 16);
            this.liveModeRadio.Name = "rdoManualPort";
            this.liveModeRadio.Size = new System.Drawing.Size(65, 17);
            this.liveModeRadio.TabIndex = 0;
            this.liveModeRadio.Text = "Manual";
            this.liveModeRadio.UseVisualStyleBackColor = true;
            this.liveModeRadio.CheckedChanged += new System.EventHandler(this.OnLiveModeChanged);
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(605, 111);
            this.testButton.Name = "cbManAttAlert";
            this.testButton.Size = new System.Drawing.Size(100, 23);
            this.testButton.TabIndex = 47;
            this.testButton.Text = "TSS";
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Click += new System.EventHandler(this.OnResolveMacClick);
            // 
            // currentLineLabel
            // 
            this.currentLineLabel.AutoSize = true;
            this.currentLineLabel.Location = new System.Drawing.Point(7, 88);
            this.currentLineLabel.Name = "lbCurrentLine";
            this.currentLineLabel.Size = new System.Drawing.Size(38, 13);
            this.currentLineLabel.TabIndex = 40;
            this.currentLineLabel.Text = "Label1";
            // 
            // dataFormatComboBox
            // 
            this.dataFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataFormatComboBox.FormattingEnabled = true;
            this.dataFormatComboBox.Items.AddRange(new object[] {
            "Tap",
            "Error"});
            this.dataFormatComboBox.Location = new System.Drawing.Point(75, 111);
            this.dataFormatComboBox.Name = "pnPortOption";
            this.dataFormatComboBox.Size = new System.Drawing.Size(100, 21);
            this.dataFormatComboBox.TabIndex = 37;
            // 
            // dataFormatLabel
            // 
            this.dataFormatLabel.AutoSize = true;
            this.dataFormatLabel.Location = new System.Drawing.Point(7, 115);
            this.dataFormatLabel.Name = "lbPort";
            this.dataFormatLabel.Size = new System.Drawing.Size(42, 13);
            this.dataFormatLabel.TabIndex = 36;
            this.dataFormatLabel.Text = "Port";
            // 
            // saveImageDialog
            // 
            this.saveImageDialog.DefaultExt = "bas";
            this.saveImageDialog.Filter = "저장소 (*.bas, *,min)|*.bas;";
            // 
            // openWiresharkDialog
            // 
            this.openWiresharkDialog.Filter = "bin (*.bin)|*.bin;";
            this.openWiresharkDialog.InitialDirectory = "C:";
            // 
            // saveReportDialog
            // 
            this.saveReportDialog.DefaultExt = "bin";
            this.saveReportDialog.Filter = "BIN FILE (*.bin)|*.bin;|Text File (*.txt)|*.txt";
            this.saveReportDialog.OverwritePrompt = false;
            // 
            // openMjpegDialog
            // 
            this.openMjpegDialog.Filter = "bin (*.bin)|*.bin;|Text (*.txt)|*.txt;";
            // 
            // playbackWorker
            // 
            this.playbackWorker.WorkerSupportsCancellation = true;
            this.playbackWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ReadFramesInBackground);
            this.playbackWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnPlaybackCompleted);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 33;
            this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTimerTick);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // toolTip2
            // 
            this.toolTip2.ShowAlways = true;
            // 
            // toolTip3
            // 
            this.toolTip3.ShowAlways = true;
            // 
            // pictureControl2
            // 
            this.pictureControl2.BorderColor = System.Drawing.Color.Green;
            this.pictureControl2.ContextMenuStrip = this.listMenu;
            this.pictureControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureControl2.Image = global::MJPEG.Properties.Resources.About;
            this.pictureControl2.Location = new System.Drawing.Point(135, 1);
            this.pictureControl2.Margin = new System.Windows.Forms.Padding(1);
            this.pictureControl2.Name = "picGrayExp";
            this.pictureControl2.PaintCount = 620;
            this.pictureControl2.Size = new System.Drawing.Size(201, 69);
            this.pictureControl2.TabIndex = 5;
            this.pictureControl2.TabStop = false;
            // 
            // changeControl2
            // 
            this.changeControl2.Change = false;
            this.changeControl2.Location = new System.Drawing.Point(0, 0);
            this.changeControl2.Name = "finalChangeControl1";
            this.changeControl2.Size = new System.Drawing.Size(12, 13);
            this.changeControl2.TabIndex = 1;
            this.changeControl2.Text = "0";
            // 
            // pictureControl3
            // 
            this.pictureControl3.BorderColor = System.Drawing.Color.Violet;
            this.pictureControl3.ContextMenuStrip = this.listMenu;
            this.pictureControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureControl3.Image = global::MJPEG.Properties.Resources.About;
            this.pictureControl3.Location = new System.Drawing.Point(270, 1);
            this.pictureControl3.Margin = new System.Windows.Forms.Padding(1);
            this.pictureControl3.Name = "pictControl2";
            this.pictureControl3.PaintCount = 604;
            this.pictureControl3.Size = new System.Drawing.Size(202, 69);
            this.pictureControl3.TabIndex = 4;
            this.pictureControl3.TabStop = false;
            // 
            // pictureControl4
            // 
            this.pictureControl4.BorderColor = System.Drawing.Color.Blue;
            this.pictureControl4.ContextMenuStrip = this.listMenu;
            this.pictureControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureControl4.Image = global::MJPEG.Properties.Resources.About;
            this.pictureControl4.Location = new System.Drawing.Point(1, 1);
            this.pictureControl4.Margin = new System.Windows.Forms.Padding(1);
            this.pictureControl4.Name = "pictControl1";
            this.pictureControl4.PaintCount = 567;
            this.pictureControl4.Size = new System.Drawing.Size(201, 69);
            this.pictureControl4.TabIndex = 3;
            this.pictureControl4.TabStop = false;
            // 
            // pictureControl1
            // 
            this.pictureControl1.BorderColor = System.Drawing.Color.Red;
            this.pictureControl1.ContextMenuStrip = this.listMenu;
            this.pictureControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureControl1.Image = global::MJPEG.Properties.Resources.About;
            this.pictureControl1.Location = new System.Drawing.Point(135, 1);
            this.pictureControl1.Margin = new System.Windows.Forms.Padding(1);
            this.pictureControl1.Name = "pictGray50";
            this.pictureControl1.PaintCount = 378;
            this.pictureControl1.Size = new System.Drawing.Size(201, 69);
            this.pictureControl1.TabIndex = 2;
            this.pictureControl1.TabStop = false;
            // 
            // changeControl3
            // 
            this.changeControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.changeControl3.Change = false;
            this.changeControl3.Location = new System.Drawing.Point(3, 52);
            this.changeControl3.Name = "changeControl5";
            this.changeControl3.Size = new System.Drawing.Size(12, 13);
            this.changeControl3.TabIndex = 1;
            // 
            // changeControl4
            // 
            this.changeControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.changeControl4.Change = false;
            this.changeControl4.Location = new System.Drawing.Point(118, 52);
            this.changeControl4.Name = "changeControl2";
            this.changeControl4.Size = new System.Drawing.Size(12, 13);
            this.changeControl4.TabIndex = 1;
            // 
            // changeControl1
            // 
            this.changeControl1.Change = false;
            this.changeControl1.Location = new System.Drawing.Point(0, 3);
            this.changeControl1.Name = "changeControl1";
            this.changeControl1.Size = new System.Drawing.Size(12, 13);
            this.changeControl1.TabIndex = 0;
            // 
            // previewPicture1
            // 
            this.previewPicture1.BorderColor = System.Drawing.Color.Teal;
            this.previewPicture1.ContextMenuStrip = this.listMenu;
            this.previewPicture1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPicture1.Image = global::MJPEG.Properties.Resources.About;
            this.previewPicture1.Location = new System.Drawing.Point(237, 1);
            this.previewPicture1.Margin = new System.Windows.Forms.Padding(1);
            this.previewPicture1.Name = "pictControl4";
            this.previewPicture1.PaintCount = 651;
            this.previewPicture1.Size = new System.Drawing.Size(201, 69);
            this.previewPicture1.TabIndex = 7;
            this.previewPicture1.TabStop = false;
            // 
            // previewPicture2
            // 
            this.previewPicture2.BorderColor = System.Drawing.Color.Cyan;
            this.previewPicture2.ContextMenuStrip = this.listMenu;
            this.previewPicture2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPicture2.Image = global::MJPEG.Properties.Resources.About;
            this.previewPicture2.Location = new System.Drawing.Point(34, 1);
            this.previewPicture2.Margin = new System.Windows.Forms.Padding(1);
            this.previewPicture2.Name = "pictControl3";
            this.previewPicture2.PaintCount = 724;
            this.previewPicture2.Size = new System.Drawing.Size(201, 69);
            this.previewPicture2.TabIndex = 6;
            this.previewPicture2.TabStop = false;
            // 
            // changeControl5
            // 
            this.changeControl5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.changeControl5.Change = false;
            this.changeControl5.Location = new System.Drawing.Point(17, 0);
            this.changeControl5.Name = "changeControl3";
            this.changeControl5.Size = new System.Drawing.Size(10, 13);
            this.changeControl5.TabIndex = 2;
            // 
            // changeControl6
            // 
            this.changeControl6.Change = false;
            this.changeControl6.Location = new System.Drawing.Point(-1, 0);
            this.changeControl6.Name = "changeControl4";
            this.changeControl6.Size = new System.Drawing.Size(12, 13);
            this.changeControl6.TabIndex = 2;
            // 
            // nameBox
            // 
            this.nameBox.BorderColor = System.Drawing.Color.Teal;
            this.nameBox.Location = new System.Drawing.Point(605, 85);
            this.nameBox.Name = "elementRangeMax";
            this.nameBox.Size = new System.Drawing.Size(100, 20);
            this.nameBox.TabIndex = 46;
            // 
            // emailBox
            // 
            this.emailBox.BorderColor = System.Drawing.Color.Cyan;
            this.emailBox.Location = new System.Drawing.Point(499, 85);
            this.emailBox.Name = "elementsRange0";
            this.emailBox.Size = new System.Drawing.Size(100, 20);
            this.emailBox.TabIndex = 45;
            // 
            // phoneBox
            // 
            this.phoneBox.BorderColor = System.Drawing.Color.Green;
            this.phoneBox.Location = new System.Drawing.Point(393, 85);
            this.phoneBox.Name = "elementsRange1";
            this.phoneBox.Size = new System.Drawing.Size(100, 20);
            this.phoneBox.TabIndex = 44;
            // 
            // addressBox
            // 
            this.addressBox.BorderColor = System.Drawing.Color.Violet;
            this.addressBox.Location = new System.Drawing.Point(287, 85);
            this.addressBox.Name = "elementsRange2";
            this.addressBox.Size = new System.Drawing.Size(100, 20);
            this.addressBox.TabIndex = 43;
            // 
            // cityBox
            // 
            this.cityBox.BorderColor = System.Drawing.Color.Blue;
            this.cityBox.Location = new System.Drawing.Point(181, 85);
            this.cityBox.Name = "elementsRange3";
            this.cityBox.Size = new System.Drawing.Size(100, 20);
            this.cityBox.TabIndex = 42;
            // 
            // zipBox
            // 
            this.zipBox.BorderColor = System.Drawing.Color.Red;
            this.zipBox.Location = new System.Drawing.Point(75, 85);
            this.zipBox.Name = "elementsRange4";
            this.zipBox.Size = new System.Drawing.Size(100, 20);
            this.zipBox.TabIndex = 41;
            // 
            // ipAddressBox
            // 
            this.ipAddressBox.BorderColor = System.Drawing.Color.Teal;
            this.ipAddressBox.Location = new System.Drawing.Point(605, 59);
            this.ipAddressBox.Name = "elementLevel0";
            this.ipAddressBox.Size = new System.Drawing.Size(100, 20);
            this.ipAddressBox.TabIndex = 39;
            // 
            // portTextBox
            // 
            this.portTextBox.BorderColor = System.Drawing.Color.Cyan;
            this.portTextBox.Location = new System.Drawing.Point(499, 59);
            this.portTextBox.Name = "elementLevel1";
            this.portTextBox.Size = new System.Drawing.Size(100, 20);
            this.portTextBox.TabIndex = 38;
            // 
            // maskTextBox
            // 
            this.maskTextBox.BorderColor = System.Drawing.Color.Green;
            this.maskTextBox.Location = new System.Drawing.Point(393, 59);
            this.maskTextBox.Name = "elementLevel2";
            this.maskTextBox.Size = new System.Drawing.Size(100, 20);
            this.maskTextBox.TabIndex = 35;
            // 
            // gatewayTextBox
            // 
            this.gatewayTextBox.BorderColor = System.Drawing.Color.Violet;
            this.gatewayTextBox.Location = new System.Drawing.Point(287, 59);
            this.gatewayTextBox.Name = "elementLevel3";
            this.gatewayTextBox.Size = new System.Drawing.Size(100, 20);
            this.gatewayTextBox.TabIndex = 34;
            // 
            // dnsTextBox
            // 
            this.dnsTextBox.BorderColor = System.Drawing.Color.Blue;
            this.dnsTextBox.Location = new System.Drawing.Point(181, 59);
            this.dnsTextBox.Name = "elementLevel4";
            this.dnsTextBox.Size = new System.Drawing.Size(100, 20);
            this.dnsTextBox.TabIndex = 33;
            // 
            // hostTextBox
            // 
            this.hostTextBox.BorderColor = System.Drawing.Color.Red;
            this.hostTextBox.Location = new System.Drawing.Point(75, 59);
            this.hostTextBox.Name = "labelKm";
            this.hostTextBox.Size = new System.Drawing.Size(100, 20);
            this.hostTextBox.TabIndex = 32;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(916, 750);
            this.Controls.Add(this.mainSplitter);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ColorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Obvatra Video Analyzer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormClosingSaveSettings);
            this.Load += new System.EventHandler(this.FormLoad);
            this.pathMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bufferTrackBar)).EndInit();
            this.optionsGroup.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.graphSplitter.Panel1.ResumeLayout(false);
            this.graphSplitter.Panel1.PerformLayout();
            this.graphSplitter.Panel2.ResumeLayout(false);
            this.graphSplitter.ResumeLayout(false);
            this.layoutPanel.ResumeLayout(false);
            this.mainLayout.ResumeLayout(false);
            this.listMenu.ResumeLayout(false);
            this.cell1Panel.ResumeLayout(false);
            this.gridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logoBox)).EndInit();
            this.columnLayoutPanel.ResumeLayout(false);
            this.cell3Panel.ResumeLayout(false);
            this.cell4Panel.ResumeLayout(false);
            this.previewLayout.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.checksGroup.ResumeLayout(false);
            this.checksGroup.PerformLayout();
            this.outputGroup.ResumeLayout(false);
            this.outputGroup.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainSplitter.Panel1.ResumeLayout(false);
            this.mainSplitter.Panel2.ResumeLayout(false);
            this.mainSplitter.ResumeLayout(false);
            this.rootSplitter.Panel1.ResumeLayout(false);
            this.rootSplitter.Panel2.ResumeLayout(false);
            this.rootSplitter.ResumeLayout(false);
            this.filterGroup.ResumeLayout(false);
            this.filterGroup.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.radioGroup.ResumeLayout(false);
            this.radioGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Controls

        /// <summary>
        /// Starts disabled; its Click and the Connect menu item both run SaveCurrentImage.
        /// </summary>
        private System.Windows.Forms.Button setTimeButton;
        private System.Windows.Forms.Button connectButton;
        /// <summary>
        /// Columns are 7/43/43/7 percent; the narrow outer cells hold change markers beside the two
        /// previews.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel previewLayout;
        /// <summary>
        /// Checked at start; only the Manual button handles CheckedChanged.
        /// </summary>
        private System.Windows.Forms.RadioButton fileModeRadio;
        private System.Windows.Forms.Label currentLineLabel;
        private ColorBorderControlsLibrary.TextBoxWithColorBorder portTextBox;
        private ColorBorderControlsLibrary.TextBoxWithColorBorder hostTextBox;

        #endregion //Controls
    }
}
