using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MJPEG.Forms
{
    /// <summary>
    /// Dialog for the spoofing-check limits. OK and Cancel close it through DialogResult, and the
    /// Check property moves the values in and out.
    /// </summary>
    public class FormCheckSettings : Form
    {
        public FormCheckSettings()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCheckSettings));

            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxPacketCount = new System.Windows.Forms.GroupBox();
            this.numericUpDownPacketCountMax = new System.Windows.Forms.NumericUpDown();
            this.labelPacketCountMax = new System.Windows.Forms.Label();
            this.numericUpDownPacketCountMin = new System.Windows.Forms.NumericUpDown();
            this.labelPacketCountMin = new System.Windows.Forms.Label();
            this.groupBoxDuration = new System.Windows.Forms.GroupBox();
            this.numericUpDownDurationMax = new System.Windows.Forms.NumericUpDown();
            this.labelDurationMax = new System.Windows.Forms.Label();
            this.numericUpDownDurationMin = new System.Windows.Forms.NumericUpDown();
            this.labelDurationMin = new System.Windows.Forms.Label();
            this.groupBoxPcapPacketSize = new System.Windows.Forms.GroupBox();
            this.labelPcapPacketSize = new System.Windows.Forms.Label();
            this.numericUpDownPcapPacketSize = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPacketCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPacketCountMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPacketCountMin)).BeginInit();
            this.groupBoxDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurationMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurationMin)).BeginInit();
            this.groupBoxPcapPacketSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPcapPacketSize)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(193, 191);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(274, 191);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "ｷｬﾝｾﾙ";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxPacketCount
            // 
            this.groupBoxPacketCount.Controls.Add(this.numericUpDownPacketCountMax);
            this.groupBoxPacketCount.Controls.Add(this.labelPacketCountMax);
            this.groupBoxPacketCount.Controls.Add(this.numericUpDownPacketCountMin);
            this.groupBoxPacketCount.Controls.Add(this.labelPacketCountMin);
            this.groupBoxPacketCount.Location = new System.Drawing.Point(12, 12);
            this.groupBoxPacketCount.Name = "groupBoxPacketCount";
            this.groupBoxPacketCount.Size = new System.Drawing.Size(337, 46);
            this.groupBoxPacketCount.TabIndex = 2;
            this.groupBoxPacketCount.TabStop = false;
            this.groupBoxPacketCount.Text = "パケットカウント";
            // 
            // numericUpDownPacketCountMax
            // 
            this.numericUpDownPacketCountMax.Location = new System.Drawing.Point(205, 19);
            this.numericUpDownPacketCountMax.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownPacketCountMax.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPacketCountMax.Name = "numericUpDownPacketCountMax";
            this.numericUpDownPacketCountMax.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownPacketCountMax.TabIndex = 5;
            this.numericUpDownPacketCountMax.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownPacketCountMax.ValueChanged += new System.EventHandler(this.numericUpDownPacketCountMax_ValueChanged);
            // 
            // labelPacketCountMax
            // 
            this.labelPacketCountMax.AutoSize = true;
            this.labelPacketCountMax.Location = new System.Drawing.Point(172, 21);
            this.labelPacketCountMax.Name = "labelPacketCountMax";
            this.labelPacketCountMax.Size = new System.Drawing.Size(30, 13);
            this.labelPacketCountMax.TabIndex = 4;
            this.labelPacketCountMax.Text = "IF数";
            // 
            // numericUpDownPacketCountMin
            // 
            this.numericUpDownPacketCountMin.Location = new System.Drawing.Point(39, 19);
            this.numericUpDownPacketCountMin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownPacketCountMin.Name = "numericUpDownPacketCountMin";
            this.numericUpDownPacketCountMin.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownPacketCountMin.TabIndex = 3;
            this.numericUpDownPacketCountMin.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPacketCountMin.ValueChanged += new System.EventHandler(this.numericUpDownPacketCountMin_ValueChanged);
            // 
            // labelPacketCountMin
            // 
            this.labelPacketCountMin.AutoSize = true;
            this.labelPacketCountMin.Location = new System.Drawing.Point(6, 21);
            this.labelPacketCountMin.Name = "labelPacketCountMin";
            this.labelPacketCountMin.Size = new System.Drawing.Size(27, 13);
            this.labelPacketCountMin.TabIndex = 0;
            this.labelPacketCountMin.Text = "下限";
            // 
            // groupBoxDuration
            // 
            this.groupBoxDuration.Controls.Add(this.numericUpDownDurationMax);
            this.groupBoxDuration.Controls.Add(this.labelDurationMax);
            this.groupBoxDuration.Controls.Add(this.numericUpDownDurationMin);
            this.groupBoxDuration.Controls.Add(this.labelDurationMin);
            this.groupBoxDuration.Location = new System.Drawing.Point(12, 64);
            this.groupBoxDuration.Name = "groupBoxDuration";
            this.groupBoxDuration.Size = new System.Drawing.Size(337, 46);
            this.groupBoxDuration.TabIndex = 4;
            this.groupBoxDuration.TabStop = false;
            this.groupBoxDuration.Text = "送出間隔";
            // 
            // numericUpDownDurationMax
            // 
            this.numericUpDownDurationMax.Location = new System.Drawing.Point(205, 19);
            this.numericUpDownDurationMax.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownDurationMax.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDurationMax.Name = "numericUpDownDurationMax";
            this.numericUpDownDurationMax.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownDurationMax.TabIndex = 5;
            this.numericUpDownDurationMax.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownDurationMax.ValueChanged += new System.EventHandler(this.numericUpDownDurationMax_ValueChanged);
            // 
            // labelDurationMax
            // 
            this.labelDurationMax.AutoSize = true;
            this.labelDurationMax.Location = new System.Drawing.Point(172, 21);
            this.labelDurationMax.Name = "labelDurationMax";
            this.labelDurationMax.Size = new System.Drawing.Size(30, 13);
            this.labelDurationMax.TabIndex = 4;
            this.labelDurationMax.Text = "上限";
            // 
            // numericUpDownDurationMin
            // 
            this.numericUpDownDurationMin.Location = new System.Drawing.Point(39, 19);
            this.numericUpDownDurationMin.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownDurationMin.Name = "numericUpDownDurationMin";
            this.numericUpDownDurationMin.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownDurationMin.TabIndex = 3;
            this.numericUpDownDurationMin.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDurationMin.ValueChanged += new System.EventHandler(this.numericUpDownDurationMin_ValueChanged);
            // 
            // labelDurationMin
            // 
            this.labelDurationMin.AutoSize = true;
            this.labelDurationMin.Location = new System.Drawing.Point(6, 21);
            this.labelDurationMin.Name = "labelDurationMin";
            this.labelDurationMin.Size = new System.Drawing.Size(27, 13);
            this.labelDurationMin.TabIndex = 0;
            this.labelDurationMin.Text = "下限";
            // 
            // groupBoxPcapPacketSize
            // 
            this.groupBoxPcapPacketSize.Controls.Add(this.labelPcapPacketSize);
            this.groupBoxPcapPacketSize.Controls.Add(this.numericUpDownPcapPacketSize);
            this.groupBoxPcapPacketSize.Location = new System.Drawing.Point(12, 139);
            this.groupBoxPcapPacketSize.Name = "groupBoxPcapPacketSize";
            this.groupBoxPcapPacketSize.Size = new System.Drawing.Size(337, 46);
            this.groupBoxPcapPacketSize.TabIndex = 5;
            this.groupBoxPcapPacketSize.TabStop = false;
            // 
            // labelPcapPacketSize
            // 
            this.labelPcapPacketSize.AutoSize = true;
            this.labelPcapPacketSize.Location = new System.Drawing.Point(6, 21);
            this.labelPcapPacketSize.Name = "labelPcapPacketSize";
            this.labelPcapPacketSize.Size = new System.Drawing.Size(86, 13);
            this.labelPcapPacketSize.TabIndex = 6;
            this.labelPcapPacketSize.Text = "PCAPファイルサイズ";
            // 
            // numericUpDownPcapPacketSize
            // 
            this.numericUpDownPcapPacketSize.Location = new System.Drawing.Point(205, 19);
            this.numericUpDownPcapPacketSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownPcapPacketSize.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownPcapPacketSize.Name = "numericUpDownPcapPacketSize";
            this.numericUpDownPcapPacketSize.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownPcapPacketSize.TabIndex = 5;
            this.numericUpDownPcapPacketSize.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // FormCheckSettings
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(360, 216);
            this.Controls.Add(this.groupBoxPcapPacketSize);
            this.Controls.Add(this.groupBoxDuration);
            this.Controls.Add(this.groupBoxPacketCount);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCheckSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "なりすましチェック設定";
            this.groupBoxPacketCount.ResumeLayout(false);
            this.groupBoxPacketCount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPacketCountMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPacketCountMin)).EndInit();
            this.groupBoxDuration.ResumeLayout(false);
            this.groupBoxDuration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurationMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurationMin)).EndInit();
            this.groupBoxPcapPacketSize.ResumeLayout(false);
            this.groupBoxPcapPacketSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPcapPacketSize)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Raising the lower bound raises the upper control's Minimum, so the upper value can never
        /// fall below it. WinForms pulls the upper value up if it was smaller.
        /// </summary>
        private void numericUpDownDurationMin_ValueChanged(Object sender, EventArgs e)
        {
            numericUpDownDurationMax.Minimum = numericUpDownDurationMin.Value;
        }

        private void numericUpDownPacketCountMin_ValueChanged(Object sender, EventArgs e)
        {
            numericUpDownPacketCountMax.Minimum = numericUpDownPacketCountMin.Value;
        }

        /// <summary>
        /// Mirror of the Min handler: the upper value caps the lower control's Maximum, so the
        /// lower value can never exceed it.
        /// </summary>
        private void numericUpDownDurationMax_ValueChanged(Object sender, EventArgs e)
        {
            numericUpDownDurationMin.Maximum = numericUpDownDurationMax.Value;
        }

        private void numericUpDownPacketCountMax_ValueChanged(Object sender, EventArgs e)
        {
            numericUpDownPacketCountMin.Maximum = numericUpDownPacketCountMax.Value;
        }

        public CheckSettings Check
        {
            get
            {
                CheckSettings cs = new CheckSettings();
                cs.DurationMax = (int)numericUpDownDurationMax.Value;
                cs.DurationMin = (int)numericUpDownDurationMin.Value;
                cs.PacketCountMax = (int)numericUpDownPacketCountMax.Value;
                cs.PacketCountMin = (int)numericUpDownPacketCountMin.Value;
                // The spinner holds MiB and the setting holds bytes, so 30 gives 31,457,280. The
                // 1000 maximum gives 1,048,576,000, which still fits in an int.
                cs.PcapPacketSize = (int)numericUpDownPcapPacketSize.Value * 1024 * 1024;
                return cs;
            }
            set
            {
                // Each assignment fires the ValueChanged handlers, which narrow the paired
                // control's range. A lower value larger than its paired upper value then throws
                // ArgumentOutOfRangeException.
                numericUpDownDurationMax.Value = value.DurationMax;
                numericUpDownDurationMin.Value = value.DurationMin;
                numericUpDownPacketCountMax.Value = value.PacketCountMax;
                numericUpDownPacketCountMin.Value = value.PacketCountMin;
                // Integer division truncates to whole MiB. A result outside 10 to 1000 throws
                // ArgumentOutOfRangeException.
                numericUpDownPcapPacketSize.Value = value.PcapPacketSize / (1024 * 1024);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private global::System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;

        #region Windows フォーム デザイナで生成されたコード

        private System.Windows.Forms.GroupBox groupBoxDuration;
        private System.Windows.Forms.NumericUpDown numericUpDownDurationMax;
        private System.Windows.Forms.Label labelDurationMax;
        private System.Windows.Forms.NumericUpDown numericUpDownDurationMin;
        private System.Windows.Forms.Label labelDurationMin;
        private System.Windows.Forms.GroupBox groupBoxPacketCount;
        private System.Windows.Forms.NumericUpDown numericUpDownPacketCountMax;
        private System.Windows.Forms.Label labelPacketCountMax;
        private System.Windows.Forms.NumericUpDown numericUpDownPacketCountMin;
        private System.Windows.Forms.Label labelPacketCountMin;
        private System.Windows.Forms.GroupBox groupBoxPcapPacketSize;
        private System.Windows.Forms.Label labelPcapPacketSize;
        private System.Windows.Forms.NumericUpDown numericUpDownPcapPacketSize;

        #endregion
    }
}
