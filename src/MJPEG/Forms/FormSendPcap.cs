/*
 * Replays a capture file onto a chosen live network device, using two background threads that pass
 * SharpPcap send queues between them. The read thread fills one queue until it is full, waits for
 * queueSentEvent, makes that queue the send queue and sets queueReadyEvent. The send thread waits
 * for that event, transmits the queue and sets queueSentEvent, so one queue fills while the other
 * goes out. A null send queue tells the send thread to finish, and a timer shows how many queues
 * have gone to Transmit.
 */
using System ;
using System.Windows.Forms ;
using System.IO ;
using System.Threading ;
using System.Diagnostics ;

using SharpPcap ;
using SharpPcap.LibPcap ;

namespace MJPEG.Forms
{
 public
  class FormSendPcap : Form
  {
   public
    FormSendPcap()
      {
       InitializeComponent();
       stopwatch = new Stopwatch();
       queueReadyEvent = new AutoResetEvent(false);
       queueSentEvent = new AutoResetEvent(false);
      }
   private
    void buttonPcapFile_Click(object sender, EventArgs e)
    {
     if (openFileDialogPcap.ShowDialog() == DialogResult.OK)
       {
        textBoxFile.Text = openFileDialogPcap.FileName;
       }
    }
   private
    void buttonGo_Click(object sender, EventArgs e)
    {
     try
       {
        // While the send thread is alive the button acts as stop: both threads are aborted and
        // joined before StopSending, so no thread still uses the devices or queues it closes.
        if (sendThread != null && sendThread.IsAlive == true)
          {
           readThread.Abort();
           sendThread.Abort();

           readThread.Join();
           sendThread.Join();

           StopSending();
          }
        else
          {
           DeviceDescriptions.CaptureDeviceInfo device = (DeviceDescriptions.CaptureDeviceInfo)comboBoxNetwork.SelectedItem;
           if (device == null)
             {
              return;
             }

           liveDevice = device.GetDevice();
           pcapFileName = textBoxFile.Text;
           // This is the queue size in megabytes; 20 gives 20 * 1024 * 1024 = 20,971,520 bytes. The
           // control stops at 2047, whose size in bytes still fits in an int.
           cacheSizeMB = (int)numericUpDownDiskCache.Value;
           queueCount = 0;
           // Setting queueSentEvent lets the reader's first handoff go through at once, since no
           // queue is being transmitted yet; resetting queueReadyEvent makes the sender wait for
           // the first filled queue.
           queueSentEvent.Set();
           queueReadyEvent.Reset();

           readThread = new Thread(ReadPackets) ;
           readThread.IsBackground = true;
           readThread.Start();
           sendThread = new Thread(SendPackets);
           sendThread.IsBackground = true;
           sendThread.Start();
           buttonGo.Text = "STOP";
           progressBarStatus.Style = ProgressBarStyle.Marquee;
          }
       }
     catch(Exception ex)
       {
        MessageBox.Show(ex.ToString());
       }
    }
   private
    void ReadPackets()
    {
     try
       {
        offlineDevice = new CaptureFileReaderDevice(pcapFileName);
        offlineDevice.Open();
        fillQueue = new SendQueue(cacheSizeMB * 1024 * 1024);

        RawCapture packet;
        while (offlineDevice.GetNextPacket(out PacketCapture e) == GetPacketStatus.PacketRead && (packet = e.GetPacket()) != null)
          {
           // Add returning false means the packet did not fit, so the reader waits until the
           // previous queue has been sent, disposes it and hands the full queue over. It then
           // starts a fresh queue holding the packet that failed.
           if (!fillQueue.Add(packet))
             {
              queueSentEvent.WaitOne();
              if (sendQueue != null)
                {
                 sendQueue.Dispose();
                }
              sendQueue = fillQueue;
              queueReadyEvent.Set();
              fillQueue = new SendQueue(cacheSizeMB * 1024 * 1024);
              fillQueue.Add(packet);
             }
          }

        // At end of file the partly filled last queue is handed over the same way. The second wait
        // holds until that queue has been sent, and only then does a null send queue tell the
        // sender to stop.
        queueSentEvent.WaitOne();
        sendQueue?.Dispose();
        sendQueue = fillQueue;
        queueReadyEvent.Set();
        queueSentEvent.WaitOne();
        sendQueue = null;
        queueReadyEvent.Set();
       }
     catch (ThreadAbortException)
       {
       }
     catch (Exception ex)
       {
        MessageBox.Show(ex.ToString());
       }
    }
   private
    void SendPackets()
    {
     try
       {
        liveDevice.Open();

        while (true)
          {
           queueReadyEvent.WaitOne();

           elapsedMilliseconds = stopwatch.ElapsedMilliseconds;

           if (sendQueue == null)
             {
              break;
             }

           queueCount++;
           // Synchronized mode paces sending by the packets' timestamps, and only after this call
           // returns does queueSentEvent let the reader replace the queue.
           sendQueue.Transmit(liveDevice,SendQueueTransmitModes.Synchronized);
           queueSentEvent.Set();
          }
       }
     catch (ThreadAbortException)
       {
       }
     catch (Exception ex)
       {
        MessageBox.Show(ex.ToString());
       }
     // This is not reached after Abort, because ThreadAbortException is raised again at the end of
     // its catch block; the click handler calls StopSending instead. The read thread is aborted
     // and joined first, so StopSending never closes the devices and queues under it. Invoke is
     // needed because StopSending updates controls.
     readThread.Abort();
     readThread.Join();
     Invoke(new MethodInvoker(StopSending));
    }
   /// <summary>
   /// Runs on the UI thread because it resets the button and progress bar. Each reference is
   /// checked because the devices or queues may never have been created, and the queues are set to
   /// null once disposed.
   /// </summary>
   private
    void StopSending()
    {
     if (offlineDevice != null)
       {
        offlineDevice.Close();
       }

     if (liveDevice != null)
       {
        liveDevice.Close();
       }

     if (sendQueue != null)
       {
        sendQueue.Dispose();
        sendQueue = null;
       }

     if (fillQueue != null)
       {
        fillQueue.Dispose();
        fillQueue = null;
       }
     buttonGo.Text = "GO";
     progressBarStatus.Style = ProgressBarStyle.Blocks;
    }
   private
    void FormSendPcap_Load(object sender, EventArgs e)
    {
     try
       {
        comboBoxNetwork.DisplayMember = "FriendlyName";

        // Each live device is wrapped in a CaptureDeviceInfo and shown by its FriendlyName. The
        // first one is selected so GO has a device; with none, GO returns without starting.
        LivePcapDeviceList devices = LivePcapDeviceList.New();

        foreach (LivePcapDevice dev in devices)
          {
           ( comboBoxNetwork.Items ).Add( new DeviceDescriptions.CaptureDeviceInfo( dev ) ) ;
          }

        if (comboBoxNetwork.Items.Count > 0)
          {
           comboBoxNetwork.SelectedIndex = 0;
          }
       }
     catch (Exception ex)
       {
        MessageBox.Show(ex.ToString());
       }
    }
   private
    void timer1_Tick(object sender, EventArgs e)
    {
     // queueCount is written by the send thread and read here every 500 ms.
     toolStripStatusLabel1.Text = queueCount.ToString() ;
    }
   protected override
    void
      Dispose(bool disposing)
      {
       if (disposing && (components != null))
         {
          components.Dispose();
         }
       base.Dispose(disposing);
      }
   #region Implementation Details
   private
    void InitializeComponent()
      {
       components = new System.ComponentModel.Container();
       System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSendPcap));
       label1 = new System.Windows.Forms.Label();
       numericUpDownDiskCache = new System.Windows.Forms.NumericUpDown();
       buttonGo = new System.Windows.Forms.Button();
       label2 = new System.Windows.Forms.Label();
       textBoxFile = new System.Windows.Forms.TextBox();
       buttonPcapFile = new System.Windows.Forms.Button();
       openFileDialogPcap = new System.Windows.Forms.OpenFileDialog();
       comboBoxNetwork = new System.Windows.Forms.ComboBox();
       label3 = new System.Windows.Forms.Label();
       progressBarStatus = new System.Windows.Forms.ProgressBar();
       timer1 = new System.Windows.Forms.Timer(components);
       statusStrip1 = new System.Windows.Forms.StatusStrip();
       toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
       ((System.ComponentModel.ISupportInitialize)(numericUpDownDiskCache)).BeginInit();
       statusStrip1.SuspendLayout();
       this.SuspendLayout();

       //
       // label1
       //
       label1.AutoSize = true;
       label1.Location = new System.Drawing.Point(12, 67);
       label1.Name = "label1";
       label1.Size = new System.Drawing.Size(63, 13);
       label1.TabIndex = 0;
       label1.Text = "Cache (MB)";
       //
       // numericUpDownDiskCache
       //
       numericUpDownDiskCache.Location = new System.Drawing.Point(81, 65);
       numericUpDownDiskCache.Maximum = new decimal(new int[] { 2047, 0, 0, 0 });
       numericUpDownDiskCache.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
       numericUpDownDiskCache.Name = "numericUpDownDiskCache";
       numericUpDownDiskCache.Size = new System.Drawing.Size(120, 20);
       numericUpDownDiskCache.TabIndex = 1;
       numericUpDownDiskCache.Value = new decimal(new int[] { 20, 0, 0, 0 });
       //
       // buttonGo
       //
       buttonGo.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)) ) ;
       buttonGo.Location = new System.Drawing.Point(681, 62);
       buttonGo.Name = "buttonGo";
       buttonGo.Size = new System.Drawing.Size(75, 23);
       buttonGo.TabIndex = 2;
       buttonGo.Text = "GO!";
       buttonGo.UseVisualStyleBackColor = true;
       buttonGo.Click += new System.EventHandler(buttonGo_Click);
       //
       // label2
       //
       label2.AutoSize = true;
       label2.Location = new System.Drawing.Point(12, 33);
       label2.Name = "label2";
       label2.Size = new System.Drawing.Size(26, 13);
       label2.TabIndex = 3;
       label2.Text = "File";
       //
       // textBoxFile
       //
       textBoxFile.Anchor = ( (System.Windows.Forms.AnchorStyles)((( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right) ) );
       textBoxFile.Location = new System.Drawing.Point(81, 30);
       textBoxFile.Name = "textBoxFile";
       textBoxFile.Size = new System.Drawing.Size(642, 20);
       textBoxFile.TabIndex = 4;
       //
       // buttonPcapFile
       //
       buttonPcapFile.Anchor = ( (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) ) ;
       buttonPcapFile.Location = new System.Drawing.Point(731, 28);
       buttonPcapFile.Name = "buttonPcapFile";
       buttonPcapFile.Size = new System.Drawing.Size(25, 23);
       buttonPcapFile.TabIndex = 5;
       buttonPcapFile.Text = "...";
       buttonPcapFile.UseVisualStyleBackColor = true;
       buttonPcapFile.Click += new System.EventHandler(buttonPcapFile_Click);
       //
       // openFileDialogPcap
       //
       openFileDialogPcap.Filter = "PCAP Files|*.trc;*.enc;*.pcap;*.cap;*.capture|All Files|*.*";
       //
       // comboBoxNetwork
       //
       comboBoxNetwork.Anchor = ( (System.Windows.Forms.AnchorStyles)((( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right) ) );
       comboBoxNetwork.FormattingEnabled = true;
       comboBoxNetwork.Location = new System.Drawing.Point(81, 3);
       comboBoxNetwork.Name = "comboBoxNetwork";
       comboBoxNetwork.Size = new System.Drawing.Size(676, 21);
       comboBoxNetwork.TabIndex = 31;
       //
       // label3
       //
       label3.AutoSize = true;
       label3.Location = new System.Drawing.Point(12, 9);
       label3.Name = "label3";
       label3.Size = new System.Drawing.Size(52, 13);
       label3.TabIndex = 32;
       label3.Text = "Network";
       //
       // progressBarStatus
       //
       progressBarStatus.Location = new System.Drawing.Point(207, 62);
       progressBarStatus.Name = "progressBarStatus";
       progressBarStatus.Size = new System.Drawing.Size(468, 23);
       progressBarStatus.TabIndex = 33;
       //
       // timer1
       //
       timer1.Enabled = true;
       timer1.Interval = 500;
       timer1.Tick += new System.EventHandler(timer1_Tick);
       //
       // statusStrip1
       //
       this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
       this.toolStripStatusLabel1});
       this.statusStrip1.Location = new System.Drawing.Point(0, 94);
       this.statusStrip1.Name = "statusStrip1";
       this.statusStrip1.Size = new System.Drawing.Size(769, 22);
       this.statusStrip1.TabIndex = 34;
       this.statusStrip1.Text = "statusStrip1";
       //
       // toolStripStatusLabel1
       //
       this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
       this.toolStripStatusLabel1.Size = new System.Drawing.Size(13, 17);
       this.toolStripStatusLabel1.Text = "0";
       //
       // FormSendPcap
       //
       this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
       this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
       this.ClientSize = new System.Drawing.Size(769, 116);
       this.Controls.Add(this.statusStrip1);
       this.Controls.Add(this.progressBarStatus);
       this.Controls.Add(this.comboBoxNetwork);
       this.Controls.Add(this.label3);
       this.Controls.Add(this.buttonPcapFile);
       this.Controls.Add(this.textBoxFile);
       this.Controls.Add(this.label2);
       this.Controls.Add(this.buttonGo);
       this.Controls.Add(this.numericUpDownDiskCache);
       this.Controls.Add(this.label1);
       this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
       this.Icon = ( (System.Drawing.Icon)(resources.GetObject("$this.Icon")) );
       this.Name = "FormSendPcap";
       this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
       this.Text = "Send PCAP";
       this.Load += new System.EventHandler(this.FormSendPcap_Load);
       ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDiskCache)).EndInit();
       this.statusStrip1.ResumeLayout(false);
       this.statusStrip1.PerformLayout();
       this.ResumeLayout(false);
       this.PerformLayout();
      }
   #endregion
   private
    string
      pcapFileName ;
 
   private
    int
      cacheSizeMB ;
 
   private
    int
      queueCount ;
 
   private
    CaptureFileReaderDevice
      offlineDevice ;
 
   private
    LivePcapDevice
      liveDevice ;
 
   private
    Thread
      sendThread,
      readThread ;
 
   private
    Stopwatch
      stopwatch ;
 
   private
    AutoResetEvent
      queueReadyEvent,
      queueSentEvent ;
 
   /// <summary>
   /// sendQueue is the queue being transmitted and fillQueue is the one the read thread is filling;
   /// they trade places at each handoff.
   /// </summary>
   private
    SendQueue
      sendQueue,
      fillQueue ;
 
   private
    long
      elapsedMilliseconds ;
 
   private
    System.ComponentModel.IContainer
      components ;
 
   private
    Label
      label1 ;
 
   private
    NumericUpDown
      numericUpDownDiskCache ;
 
   private
    Button
      buttonGo ;
 
   private
    Label
      label2 ;
 
   private
    TextBox
      textBoxFile ;
 
   private
    Button
      buttonPcapFile ;
 
   private
    OpenFileDialog
      openFileDialogPcap ;
 
   private
    ComboBox
      comboBoxNetwork ;
 
   private
    Label
      label3 ;
 
   private
    ProgressBar
      progressBarStatus ;
 
   private
    System.Windows.Forms.Timer
      timer1 ;
 
   private
    StatusStrip
      statusStrip1 ;
 
   private
    ToolStripStatusLabel
      toolStripStatusLabel1 ;
  }
}
