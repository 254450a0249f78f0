using MJPEG.Forms;

namespace MJPEG.Forms
{
    partial class FormCameraUpdate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCameraUpdate));
            this.btnBrowse = new System.Windows.Forms.Button();
            this.tbxFilename = new System.Windows.Forms.TextBox();
            this.lblSourceFile = new System.Windows.Forms.Label();
            this.tbxIP = new System.Windows.Forms.TextBox();
            this.nudTFTP_port = new System.Windows.Forms.NumericUpDown();
            this.lblIP = new System.Windows.Forms.Label();
            this.lblTFTP_port = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.tbxLog = new System.Windows.Forms.TextBox();
            this.tbxUdpMessage = new System.Windows.Forms.TextBox();
            this.lblUdpMessage = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.nudUDP_Port = new System.Windows.Forms.NumericUpDown();
            this.lblUdpPort = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.workerUpdate = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.nudTFTP_port)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUDP_Port)).BeginInit();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(720, 7);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(25, 23);
            this.btnBrowse.TabIndex = 8;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // tbxFilename
            // 
            this.tbxFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxFilename.Location = new System.Drawing.Point(95, 9);
            this.tbxFilename.Name = "tbxFilename";
            this.tbxFilename.Size = new System.Drawing.Size(619, 20);
            this.tbxFilename.TabIndex = 7;
            // 
            // lblSourceFile
            // 
            this.lblSourceFile.AutoSize = true;
            this.lblSourceFile.Location = new System.Drawing.Point(7, 12);
            this.lblSourceFile.Name = "lblSourceFile";
            this.lblSourceFile.Size = new System.Drawing.Size(44, 13);
            this.lblSourceFile.TabIndex = 6;
            this.lblSourceFile.Text = "Update Source:";
            // 
            // tbxIP
            // 
            this.tbxIP.Location = new System.Drawing.Point(95, 35);
            this.tbxIP.Name = "tbxIP";
            this.tbxIP.Size = new System.Drawing.Size(321, 20);
            this.tbxIP.TabIndex = 13;
            this.tbxIP.Text = "192.168.0.69";
            this.tbxIP.TextChanged += new System.EventHandler(this.tbxIP_TextChanged);
            // 
            // nudTFTP_port
            // 
            this.nudTFTP_port.Location = new System.Drawing.Point(480, 35);
            this.nudTFTP_port.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudTFTP_port.Name = "nudTFTP_port";
            this.nudTFTP_port.Size = new System.Drawing.Size(100, 20);
            this.nudTFTP_port.TabIndex = 12;
            this.nudTFTP_port.Value = new decimal(new int[] {
            69,
            0,
            0,
            0});
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(7, 38);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(59, 13);
            this.lblIP.TabIndex = 10;
            this.lblIP.Text = "IP:";
            // 
            // lblTFTP_port
            // 
            this.lblTFTP_port.AutoSize = true;
            this.lblTFTP_port.Location = new System.Drawing.Point(422, 38);
            this.lblTFTP_port.Name = "lblTFTP_port";
            this.lblTFTP_port.Size = new System.Drawing.Size(59, 13);
            this.lblTFTP_port.TabIndex = 11;
            this.lblTFTP_port.Text = "TFTP port:";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(701, 376);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 9;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // tbxLog
            // 
            this.tbxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxLog.Location = new System.Drawing.Point(12, 133);
            this.tbxLog.Multiline = true;
            this.tbxLog.Name = "tbxLog";
            this.tbxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxLog.Size = new System.Drawing.Size(765, 237);
            this.tbxLog.TabIndex = 10;
            // 
            // tbxUdpMessage
            // 
            this.tbxUdpMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxUdpMessage.Location = new System.Drawing.Point(95, 61);
            this.tbxUdpMessage.Name = "tbxUdpMessage";
            this.tbxUdpMessage.Size = new System.Drawing.Size(321, 20);
            this.tbxUdpMessage.TabIndex = 14;
            // 
            // lblUdpMessage
            // 
            this.lblUdpMessage.AutoSize = true;
            this.lblUdpMessage.Location = new System.Drawing.Point(7, 64);
            this.lblUdpMessage.Name = "lblUdpMessage";
            this.lblUdpMessage.Size = new System.Drawing.Size(79, 13);
            this.lblUdpMessage.TabIndex = 15;
            this.lblUdpMessage.Text = "UDP message:";
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(765, 115);
            this.tabControl.TabIndex = 12;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.nudUDP_Port);
            this.tabPage1.Controls.Add(this.lblUdpPort);
            this.tabPage1.Controls.Add(this.lblUdpMessage);
            this.tabPage1.Controls.Add(this.lblSourceFile);
            this.tabPage1.Controls.Add(this.tbxUdpMessage);
            this.tabPage1.Controls.Add(this.tbxFilename);
            this.tabPage1.Controls.Add(this.tbxIP);
            this.tabPage1.Controls.Add(this.btnBrowse);
            this.tabPage1.Controls.Add(this.nudTFTP_port);
            this.tabPage1.Controls.Add(this.lblTFTP_port);
            this.tabPage1.Controls.Add(this.lblIP);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(757, 89);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Update settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // nudUDP_Port
            // 
            this.nudUDP_Port.Location = new System.Drawing.Point(480, 61);
            this.nudUDP_Port.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudUDP_Port.Name = "nudUDP_Port";
            this.nudUDP_Port.Size = new System.Drawing.Size(100, 20);
            this.nudUDP_Port.TabIndex = 17;
            this.nudUDP_Port.Value = new decimal(new int[] {
            69,
            0,
            0,
            0});
            // 
            // lblUdpPort
            // 
            this.lblUdpPort.AutoSize = true;
            this.lblUdpPort.Location = new System.Drawing.Point(422, 64);
            this.lblUdpPort.Name = "lblUdpPort";
            this.lblUdpPort.Size = new System.Drawing.Size(55, 13);
            this.lblUdpPort.TabIndex = 16;
            this.lblUdpPort.Text = "UDP port:";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 376);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(683, 23);
            this.progressBar.TabIndex = 16;
            // 
            // workerUpdate
            // 
            this.workerUpdate.WorkerReportsProgress = true;
            this.workerUpdate.WorkerSupportsCancellation = true;
            this.workerUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.workerUpdate_DoWork);
            this.workerUpdate.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.workerUpdate_ProgressChanged);
            this.workerUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.workerUpdate_RunWorkerCompleted);
            // 
            // FormCameraUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 411);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.tbxLog);
            this.Controls.Add(this.btnUpdate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCameraUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Camera software update";
            ((System.ComponentModel.ISupportInitialize)(this.nudTFTP_port)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUDP_Port)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox tbxFilename;
        private System.Windows.Forms.Label lblSourceFile;
        private System.Windows.Forms.OpenFileDialog openFile;
        private System.Windows.Forms.TextBox tbxIP;
        private System.Windows.Forms.NumericUpDown nudTFTP_port;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.Label lblTFTP_port;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.TextBox tbxLog;
        private System.Windows.Forms.TextBox tbxUdpMessage;
        private System.Windows.Forms.Label lblUdpMessage;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.ComponentModel.BackgroundWorker workerUpdate;
        private System.Windows.Forms.NumericUpDown nudUDP_Port;
        private System.Windows.Forms.Label lblUdpPort;
    }
}
