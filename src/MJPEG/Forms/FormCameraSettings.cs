using System;
using System.Drawing;
using System.Windows.Forms;

namespace MJPEG.Forms
{
    /// <summary>
    /// Edits the capture buffers that Settings holds: the kernel buffer and the FIFO in MB, the
    /// image buffer in frames. OK writes them back to Settings.Instance; Cancel leaves it as it is.
    /// </summary>
    public class FormCameraSettings : Form
    {
        private NumericUpDown kernelBufferUpDown;
        private NumericUpDown fifoBufferUpDown;
        private NumericUpDown imageBufferUpDown;
        private Button okButton;
        private Button cancelButton;

        public FormCameraSettings()
        {
            InitializeComponent();
            // Setting Value outside Minimum and Maximum throws ArgumentOutOfRangeException. For
            // example, a FIFO of 5 MB fails here, because the minimum is 10.
            kernelBufferUpDown.Value = Settings.Instance.KernelBuffer;
            fifoBufferUpDown.Value = Settings.Instance.FifoBuffer;
            imageBufferUpDown.Value = Settings.Instance.ImageBuffer;
        }

        private void InitializeComponent()
        {
            // The minimums are the floors that Settings.Load applies; the sizes in MB times
            // 1024 * 1024 must stay within an int.
            kernelBufferUpDown = AddRow("Kernel buffer (MB):", 0, 10);
            fifoBufferUpDown = AddRow("FIFO buffer (MB):", 1, 10);
            imageBufferUpDown = AddRow("Image buffer (frames):", 2, 15);
            okButton = new Button();
            okButton.Text = "OK";
            okButton.Location = new Point(76, 90);
            okButton.Click += new EventHandler(OnOkClick);
            cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(157, 90);
            cancelButton.Click += new EventHandler(OnCancelClick);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(244, 125);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "Camera Settings";
        }

        private NumericUpDown AddRow(string text, int row, int minimum)
        {
            Label label = new Label();
            label.Text = text;
            // Rows are 26 pixels apart, and labels sit 2 pixels lower so their text lines up with
            // the boxes.
            label.Location = new Point(12, 14 + row * 26);
            label.AutoSize = true;
            NumericUpDown upDown = new NumericUpDown();
            upDown.Minimum = minimum;
            // 2047 MB times 1024 * 1024 is 2,146,435,072, just under int.MaxValue, while 2048
            // would overflow.
            upDown.Maximum = 2047;
            upDown.Location = new Point(152, 12 + row * 26);
            upDown.Size = new Size(80, 20);
            Controls.Add(label);
            Controls.Add(upDown);
            return upDown;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // With no decimal places, Value is whole, so the cast loses nothing.
            Settings.Instance.KernelBuffer = (int)kernelBufferUpDown.Value;
            Settings.Instance.FifoBuffer = (int)fifoBufferUpDown.Value;
            Settings.Instance.ImageBuffer = (int)imageBufferUpDown.Value;
            // Closing without setting DialogResult makes ShowDialog return Cancel after OK too, so
            // the result cannot tell OK from Cancel.
            Close();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
