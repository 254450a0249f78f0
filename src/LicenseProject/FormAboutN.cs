/*
 * Shows an about dialog whose title, heading, version and note are filled from the application's
 * product name and version. It also offers an activation button and a web link. The activation
 * button opens the activation dialog modally. After that dialog closes, and also when the form
 * loads, the button is enabled only while the service adapter reports the program as not active.
 * Errors in the handlers are shown in a message box and not passed on.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using MemoryAccess;
using ServiceAdapters;

namespace LicenseProject
{
    public class FormAboutN : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_Actovator;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.PictureBox pictureBox_Logo;
        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.Label label_Версия;
        private System.Windows.Forms.Label label_Ссылка;
        private System.Windows.Forms.Label label_Версия_версия;
        private System.Windows.Forms.LinkLabel linkLabel_Ссылка;
        private System.Windows.Forms.RichTextBox richTextBox_Примечание;

        public FormAboutN()
        {
        InitializeComponent();
            // InitializeComponent must run first, so these lines add to the designer-set texts
            // rather than being overwritten by them.
            Text = string.Format("{0}{1}", Text, Application.ProductName);
            this.label_title.Text = string.Format("{0}{1}", this.label_title.Text, Application.ProductName);
            this.label_Версия_версия.Text = Application.ProductVersion.ToString();
            this.richTextBox_Примечание.Text = string.Format("{0}{1}", Application.ProductName, this.richTextBox_Примечание.Text);
        }
        private void btn_Ok_Click(object a, System.EventArgs b)
        {
            Close();
        }
        private void button_Actovator_Click(object a, System.EventArgs b)
        {
            FormActivationN dl = new FormActivationN();
            dl.ShowDialog(this);
            // The state is checked again after the modal dialog closes, so the button turns off as
            // soon as activation succeeds there.
            button_Actovator.Enabled = (!ServiceAdapter.Instance.IsActive());
        }
        private void FormAbout_Load(object a, System.EventArgs b)
        {
            try
            {
                button_Actovator.Enabled = (!ServiceAdapter.Instance.IsActive());
                // The link covers the first 34 characters of the label text and carries the
                // address as its LinkData, which the click handler reads.
                linkLabel_Ссылка.Links.Add(0, 34, "http://www.vendor-site.example");
            }
            catch (Exception mb)
            {
                MessageBox.Show(mb.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void linkLabel1_LinkClicked(object a, LinkLabelLinkClickedEventArgs b)
        {
            try
            {
                linkLabel_Ссылка.Links[linkLabel_Ссылка.Links.IndexOf(b.Link)].Visited = true;
                string com = b.Link.LinkData as string;
                // Only link data that is a string starting with "http:" is launched; any other
                // data just marks the link visited.
                if ((com != null) && com.StartsWith("http:"))
                {
                    Process.Start(com);
                }
            }
            catch (Exception ia)
            {
                MessageBox.Show(ia.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAboutN));
            this.button_Actovator = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.pictureBox_Logo = new System.Windows.Forms.PictureBox();
            this.label_title = new System.Windows.Forms.Label();
            this.label_Версия = new System.Windows.Forms.Label();
            this.label_Ссылка = new System.Windows.Forms.Label();
            this.label_Версия_версия = new System.Windows.Forms.Label();
            this.linkLabel_Ссылка = new System.Windows.Forms.LinkLabel();
            this.richTextBox_Примечание = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Actovator
            // 
            this.button_Actovator.Location = new System.Drawing.Point(189, 310);
            this.button_Actovator.Name = ProcessMemoryHelper.DecryptResourceString(68);
            this.button_Actovator.Size = new System.Drawing.Size(75, 23);
            this.button_Actovator.TabIndex = 1;
            this.button_Actovator.Text = ProcessMemoryHelper.DecryptResourceString(98);
            this.button_Actovator.Click += new System.EventHandler(this.button_Actovator_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Ok.Location = new System.Drawing.Point(277, 310);
            this.btn_Ok.Name = ProcessMemoryHelper.DecryptResourceString(122);
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 2;
            this.btn_Ok.Text = ProcessMemoryHelper.DecryptResourceString(152);
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // pictureBox_Logo
            // 
            this.pictureBox_Logo.Image = ((System.Drawing.Image)(resources.GetObject(ProcessMemoryHelper.DecryptResourceString(160))));
            this.pictureBox_Logo.Location = new System.Drawing.Point(40, 12);
            this.pictureBox_Logo.Name = ProcessMemoryHelper.DecryptResourceString(198);
            this.pictureBox_Logo.Size = new System.Drawing.Size(287, 82);
            this.pictureBox_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_Logo.TabIndex = 0;
            this.pictureBox_Logo.TabStop = false;
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.Font = new System.Drawing.Font(ProcessMemoryHelper.DecryptResourceString(224), 9.75F, System.Drawing.FontStyle.Bold);
            this.label_title.Location = new System.Drawing.Point(15, 135);
            this.label_title.Name = ProcessMemoryHelper.DecryptResourceString(244);
            this.label_title.Size = new System.Drawing.Size(50, 17);
            this.label_title.TabIndex = 3;
            this.label_title.Text = ProcessMemoryHelper.DecryptResourceString(260);
            // 
            // label_Версия
            // 
            this.label_Версия.AutoSize = true;
            this.label_Версия.Location = new System.Drawing.Point(15, 162);
            this.label_Версия.Name = ProcessMemoryHelper.DecryptResourceString(276);
            this.label_Версия.Size = new System.Drawing.Size(49, 13);
            this.label_Версия.TabIndex = 4;
            this.label_Версия.Text = ProcessMemoryHelper.DecryptResourceString(292);
            // 
            // label_Ссылка
            // 
            this.label_Ссылка.AutoSize = true;
            this.label_Ссылка.Location = new System.Drawing.Point(15, 185);
            this.label_Ссылка.Name = ProcessMemoryHelper.DecryptResourceString(314);
            this.label_Ссылка.Size = new System.Drawing.Size(84, 13);
            this.label_Ссылка.TabIndex = 5;
            this.label_Ссылка.Text = ProcessMemoryHelper.DecryptResourceString(330);
            // 
            // label_Версия_версия
            // 
            this.label_Версия_версия.AutoSize = true;
            this.label_Версия_версия.Location = new System.Drawing.Point(136, 162);
            this.label_Версия_версия.Name = ProcessMemoryHelper.DecryptResourceString(370);
            this.label_Версия_версия.Size = new System.Drawing.Size(35, 13);
            this.label_Версия_версия.TabIndex = 6;
            this.label_Версия_версия.Text = ProcessMemoryHelper.DecryptResourceString(398);
            // 
            // linkLabel_Ссылка
            // 
            this.linkLabel_Ссылка.AutoSize = true;
            this.linkLabel_Ссылка.Location = new System.Drawing.Point(139, 185);
            this.linkLabel_Ссылка.Name = ProcessMemoryHelper.DecryptResourceString(414);
            this.linkLabel_Ссылка.Size = new System.Drawing.Size(183, 13);
            this.linkLabel_Ссылка.TabIndex = 7;
            this.linkLabel_Ссылка.TabStop = true;
            this.linkLabel_Ссылка.Text = ProcessMemoryHelper.DecryptResourceString(446);
            this.linkLabel_Ссылка.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // richTextBox_Примечание
            // 
            this.richTextBox_Примечание.Location = new System.Drawing.Point(15, 212);
            this.richTextBox_Примечание.Name = ProcessMemoryHelper.DecryptResourceString(518);
            this.richTextBox_Примечание.Size = new System.Drawing.Size(335, 92);
            this.richTextBox_Примечание.TabIndex = 8;
            this.richTextBox_Примечание.Text = ProcessMemoryHelper.DecryptResourceString(540);
            // 
            // FormAboutN
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Ok;
            this.ClientSize = new System.Drawing.Size(367, 339);
            this.Controls.Add(this.richTextBox_Примечание);
            this.Controls.Add(this.linkLabel_Ссылка);
            this.Controls.Add(this.label_Версия_версия);
            this.Controls.Add(this.label_Ссылка);
            this.Controls.Add(this.label_Версия);
            this.Controls.Add(this.label_title);
            this.Controls.Add(this.pictureBox_Logo);
            this.Controls.Add(this.button_Actovator);
            this.Controls.Add(this.btn_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ProcessMemoryHelper.DecryptResourceString(610))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ProcessMemoryHelper.DecryptResourceString(634);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ProcessMemoryHelper.DecryptResourceString(658);
            this.Load += new System.EventHandler(this.FormAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
