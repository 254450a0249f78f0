/*
 * Runs the activation dialog. On load it shows this machine's fingerprint from the service adapter
 * and restores the last activation code saved in the registry. The user can mail both codes
 * through the default mail client. The user can also pick a license file, which is copied next to
 * the executable and given to the service adapter before activation is checked. Each check ends by
 * setting DialogResult to Yes or No, which closes the modal dialog so the caller can read the
 * activation state again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using MemoryAccess;
using ServiceAdapters;

namespace LicenseProject
{
	public class FormActivationN : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonActivation;
        private System.Windows.Forms.Label label_Примечание;
        private System.Windows.Forms.Label label_Об_;
        private System.Windows.Forms.Label label_файл;
        private System.Windows.Forms.TextBox textBox_ActivationCode;
        private System.Windows.Forms.Label label_ActivationCode;
        private System.Windows.Forms.TextBox textBox_CodeKey;
        private System.Windows.Forms.Label label_CodeKey;
        private System.Windows.Forms.Button button_Письмо;
        private System.Windows.Forms.Button button_файл_ключ;
        private System.Windows.Forms.OpenFileDialog openFileDialog_активации;
        private System.Windows.Forms.Label label_файл_активации;

        public FormActivationN()
        {
        InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {if (disposing){if (components != null) {components.Dispose();}}base.Dispose(disposing);}
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormActivationN));
            this.buttonActivation = new System.Windows.Forms.Button();
            this.label_Примечание = new System.Windows.Forms.Label();
            this.label_Об_ = new System.Windows.Forms.Label();
            this.label_файл = new System.Windows.Forms.Label();
            this.textBox_ActivationCode = new System.Windows.Forms.TextBox();
            this.label_ActivationCode = new System.Windows.Forms.Label();
            this.textBox_CodeKey = new System.Windows.Forms.TextBox();
            this.label_CodeKey = new System.Windows.Forms.Label();
            this.button_Письмо = new System.Windows.Forms.Button();
            this.button_файл_ключ = new System.Windows.Forms.Button();
            this.openFileDialog_активации = new System.Windows.Forms.OpenFileDialog();
            this.label_файл_активации = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonActivation
            // 
            this.buttonActivation.Location = new System.Drawing.Point(73, 277);
            this.buttonActivation.Name = ProcessMemoryHelper.DecryptResourceString(674);
            this.buttonActivation.Size = new System.Drawing.Size(221, 30);
            this.buttonActivation.TabIndex = 20;
            this.buttonActivation.Text = ProcessMemoryHelper.DecryptResourceString(704);
            this.buttonActivation.Click += new System.EventHandler(this.buttonActivation_Click);
            // 
            // label_Примечание
            // 
            this.label_Примечание.Location = new System.Drawing.Point(11, 142);
            this.label_Примечание.Name = ProcessMemoryHelper.DecryptResourceString(712);
            this.label_Примечание.Size = new System.Drawing.Size(341, 38);
            this.label_Примечание.TabIndex = 19;
            this.label_Примечание.Text = ProcessMemoryHelper.DecryptResourceString(742);
            this.label_Примечание.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Об_
            // 
            this.label_Об_.Location = new System.Drawing.Point(11, 7);
            this.label_Об_.Name = ProcessMemoryHelper.DecryptResourceString(904);
            this.label_Об_.Size = new System.Drawing.Size(341, 38);
            this.label_Об_.TabIndex = 18;
            this.label_Об_.Text = ProcessMemoryHelper.DecryptResourceString(934);
            this.label_Об_.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_файл
            // 
            this.label_файл.Location = new System.Drawing.Point(25, 226);
            this.label_файл.Name = ProcessMemoryHelper.DecryptResourceString(1180);
            this.label_файл.Size = new System.Drawing.Size(316, 19);
            this.label_файл.TabIndex = 15;
            this.label_файл.Text = ProcessMemoryHelper.DecryptResourceString(1208);
            // 
            // textBox_ActivationCode
            // 
            this.textBox_ActivationCode.Location = new System.Drawing.Point(26, 67);
            this.textBox_ActivationCode.Name = ProcessMemoryHelper.DecryptResourceString(1236);
            this.textBox_ActivationCode.Size = new System.Drawing.Size(315, 20);
            this.textBox_ActivationCode.TabIndex = 14;
            this.textBox_ActivationCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label_ActivationCode
            // 
            this.label_ActivationCode.Location = new System.Drawing.Point(26, 43);
            this.label_ActivationCode.Name = ProcessMemoryHelper.DecryptResourceString(1252);
            this.label_ActivationCode.Size = new System.Drawing.Size(315, 19);
            this.label_ActivationCode.TabIndex = 13;
            this.label_ActivationCode.Text = ProcessMemoryHelper.DecryptResourceString(1268);
            // 
            // textBox_CodeKey
            // 
            this.textBox_CodeKey.Location = new System.Drawing.Point(26, 117);
            this.textBox_CodeKey.Name = ProcessMemoryHelper.DecryptResourceString(1280);
            this.textBox_CodeKey.ReadOnly = true;
            this.textBox_CodeKey.Size = new System.Drawing.Size(315, 20);
            this.textBox_CodeKey.TabIndex = 12;
            this.textBox_CodeKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label_CodeKey
            // 
            this.label_CodeKey.Location = new System.Drawing.Point(26, 92);
            this.label_CodeKey.Name = ProcessMemoryHelper.DecryptResourceString(1308);
            this.label_CodeKey.Size = new System.Drawing.Size(315, 19);
            this.label_CodeKey.TabIndex = 11;
            this.label_CodeKey.Text = ProcessMemoryHelper.DecryptResourceString(1338);
            // 
            // button_Письмо
            // 
            this.button_Письмо.Font = new System.Drawing.Font(ProcessMemoryHelper.DecryptResourceString(1370), 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.button_Письмо.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.button_Письмо.Location = new System.Drawing.Point(26, 183);
            this.button_Письмо.Name = ProcessMemoryHelper.DecryptResourceString(1386);
            this.button_Письмо.Size = new System.Drawing.Size(315, 23);
            this.button_Письмо.TabIndex = 21;
            this.button_Письмо.Text = ProcessMemoryHelper.DecryptResourceString(1432);
            this.button_Письмо.UseVisualStyleBackColor = true;
            this.button_Письмо.Click += new System.EventHandler(this.picActiavtion_Click);
            // 
            // button_файл_ключ
            // 
            this.button_файл_ключ.Location = new System.Drawing.Point(301, 247);
            this.button_файл_ключ.Name = ProcessMemoryHelper.DecryptResourceString(1480);
            this.button_файл_ключ.Size = new System.Drawing.Size(40, 23);
            this.button_файл_ключ.TabIndex = 22;
            this.button_файл_ключ.Text = ProcessMemoryHelper.DecryptResourceString(1498);
            this.button_файл_ключ.UseVisualStyleBackColor = true;
            this.button_файл_ключ.Click += new System.EventHandler(this.button_файл_ключ_Click);
            // 
            // openFileDialog_активации
            // 
            this.openFileDialog_активации.DefaultExt = ProcessMemoryHelper.DecryptResourceString(1508);
            this.openFileDialog_активации.FileName = ProcessMemoryHelper.DecryptResourceString(1526);
            // 
            // label_файл_активации
            // 
            this.label_файл_активации.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_файл_активации.Location = new System.Drawing.Point(26, 247);
            this.label_файл_активации.Name = ProcessMemoryHelper.DecryptResourceString(1544);
            this.label_файл_активации.Size = new System.Drawing.Size(269, 23);
            this.label_файл_активации.TabIndex = 23;
            this.label_файл_активации.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormActivationN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 315);
            this.Controls.Add(this.label_файл_активации);
            this.Controls.Add(this.button_файл_ключ);
            this.Controls.Add(this.button_Письмо);
            this.Controls.Add(this.buttonActivation);
            this.Controls.Add(this.label_Примечание);
            this.Controls.Add(this.label_Об_);
            this.Controls.Add(this.label_файл);
            this.Controls.Add(this.textBox_ActivationCode);
            this.Controls.Add(this.label_ActivationCode);
            this.Controls.Add(this.textBox_CodeKey);
            this.Controls.Add(this.label_CodeKey);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ProcessMemoryHelper.DecryptResourceString(1572))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ProcessMemoryHelper.DecryptResourceString(1596);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ProcessMemoryHelper.DecryptResourceString(1630);
            this.Load += new System.EventHandler(this.FormActivation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private void buttonActivation_Click(object a, System.EventArgs b)
        {
            try
            {
                // No activation is attempted here; the button only reports the current state held
                // by the service adapter.
                if (ServiceAdapter.Instance.IsActive())
                {
                    MessageBox.Show("Данный компьютер активизирован", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Setting DialogResult closes the dialog when it is shown modally, as
                    // FormAboutN does; Yes means the adapter reports the machine active.
                    DialogResult = DialogResult.Yes;
                }
                else
                {
                    MessageBox.Show("Данный компьютер нельзя активизировать", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.No;
                }
            }
            catch (Exception mb)
            {
                MessageBox.Show(mb.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void picActiavtion_Click(object a, System.EventArgs b)
        {
            try
            {
                ModifyRegistry myRegistry = new ModifyRegistry();
                // The code is saved before the mail client starts, so the load handler can restore
                // it the next time the dialog opens, even if sending fails.
                myRegistry.Write("ActivationCodeForKey", textBox_ActivationCode.Text);
                // Both codes are escaped with Uri.EscapeDataString, so spaces or reserved
                // characters cannot break the mailto query string.
                Process.Start(string.Concat("mailto:support@vendor.example?subject=Программа ", Application.ProductName, "&body=КОД КЛЮЧА: ", Uri.EscapeDataString(textBox_CodeKey.Text), "      АКТИВАЦИОННЫЙ КОД: ", Uri.EscapeDataString(textBox_ActivationCode.Text)));
            }
            catch (Exception mb)
            {
                // When no mail client can be started, the codes are shown so the user can copy
                // them by hand, followed by the exception's own message.
                string message = string.Concat("Отправка письма с помощью почтового клиента Mailto отменена\nКод ключа : ", textBox_CodeKey.Text, "\nАктивационный код: ", textBox_ActivationCode.Text, ProcessMemoryHelper.DecryptResourceString(2098));
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                MessageBox.Show(mb.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void button_файл_ключ_Click(object a, System.EventArgs b)
        {
            string fileact = "";
            try
            {
                openFileDialog_активации.Filter = "License Files (*.lic)|*.lic|All Files (*.*)|*.*";
                // The license filter is listed first and FilterIndex 1 selects it, so *.lic files
                // are shown by default.
                openFileDialog_активации.FilterIndex = 1;
                openFileDialog_активации.RestoreDirectory = true;
                if (openFileDialog_активации.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    if (openFileDialog_активации.OpenFile() != null)
                    {
                        fileact = openFileDialog_активации.FileName.ToString();
                        label_файл_активации.Text = fileact;
                        // The copy keeps the chosen file's name but lands in the application's
                        // startup folder. File.Copy does not overwrite, so an existing file of
                        // that name there throws and the catch shows the error.
                        string path = Path.Combine(Application.StartupPath, Path.GetFileName(fileact));
                        File.Copy(fileact, path);
                        //прочитать файл активации и если успешно то закрыть форму c dialogresult=Yes иначе в no
                        ServiceAdapter.Instance.StoreText(path);
                        // The adapter is given the copied path, not the original, and the
                        // activation state is read right after it stores the file.
                        if (ServiceAdapter.Instance.IsActive())
                        {
                            MessageBox.Show("Данный компьютер активизирован", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            DialogResult = DialogResult.Yes;
                        }
                        else
                        {
                            MessageBox.Show("Данный компьютер нельзя активизировать", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            DialogResult = DialogResult.No;
                        }
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ia)
            {
                MessageBox.Show(ia.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void FormActivation_Load(object a, System.EventArgs b)
        {
            try
            {
                Text = Application.ProductName + " " + Text;
                // Placeholder fragments in the designer texts are replaced with the product name;
                // if a fragment is missing, the text stays unchanged.
                label_Об_.Text = label_Об_.Text.Replace("в Об в ", Application.ProductName);
                button_Письмо.Text = button_Письмо.Text.Replace("ключа Об", Application.ProductName);
                // The fingerprint box is read-only, so this value is only shown for the user to
                // send.
                textBox_CodeKey.Text = ServiceAdapter.Instance.GetFingerprint();
                ModifyRegistry myRegistry = new ModifyRegistry();
                textBox_ActivationCode.Text = myRegistry.Read("ActivationCodeForKey");
            }
            catch (Exception mb)
            {
                MessageBox.Show(mb.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
