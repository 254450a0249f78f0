using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MJPEG.Forms
{
    /// <summary>
    /// Saves every frame of a recording as a numbered JPEG file: the report beside the MJPEG file
    /// gives each frame's number, position and size.
    /// </summary>
    public class FormSaveImages : Form
    {
        private TextBox fileTextBox;
        private TextBox folderTextBox;
        private Button fileButton;
        private Button folderButton;
        private Button saveButton;
        private ProgressBar progressBar;
        private OpenFileDialog openFileDialog;
        private FolderBrowserDialog folderDialog;

        public FormSaveImages()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            fileTextBox = new TextBox();
            fileTextBox.Location = new Point(12, 12);
            fileTextBox.Size = new Size(330, 20);
            fileButton = new Button();
            fileButton.Text = "MJPEG...";
            fileButton.Location = new Point(348, 10);
            fileButton.Click += new EventHandler(OnFileClick);
            folderTextBox = new TextBox();
            folderTextBox.Location = new Point(12, 41);
            folderTextBox.Size = new Size(330, 20);
            folderButton = new Button();
            folderButton.Text = "Folder...";
            folderButton.Location = new Point(348, 39);
            folderButton.Click += new EventHandler(OnFolderClick);
            progressBar = new ProgressBar();
            progressBar.Location = new Point(12, 70);
            progressBar.Size = new Size(330, 23);
            saveButton = new Button();
            saveButton.Text = "Save";
            saveButton.Location = new Point(348, 70);
            saveButton.Click += new EventHandler(OnSaveClick);
            openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "MJPEG (*.mjpeg;*.mjpg)|*.mjpeg;*.mjpg|All files (*.*)|*.*";
            folderDialog = new FolderBrowserDialog();
            Controls.AddRange(new Control[] { fileTextBox, fileButton, folderTextBox, folderButton, progressBar, saveButton });
            ClientSize = new Size(435, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Text = "Save Images";
        }

        private void OnFileClick(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                fileTextBox.Text = openFileDialog.FileName;
            }
        }

        private void OnFolderClick(object sender, EventArgs e)
        {
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                folderTextBox.Text = folderDialog.SelectedPath;
            }
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            try
            {
                // The report's first two lines are its creation time and column header.
                List<ImageInfo> infos = new List<ImageInfo>();
                // Data.ReportName gives the path of the report that belongs to the chosen MJPEG
                // file.
                using (StreamReader reader = File.OpenText(Data.ReportName(fileTextBox.Text)))
                {
                    reader.ReadLine();
                    reader.ReadLine();
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        infos.Add(new ImageInfo(line));
                    }
                }
                // The maximum equals the frame count, so the increment per frame ends exactly at
                // full. An empty report writes no files.
                progressBar.Maximum = infos.Count;
                progressBar.Value = 0;
                // "rec_S1.mjpeg" gives rec_S1_000001.jpg, rec_S1_000002.jpg, ... by frame number.
                string prefix = Path.Combine(folderTextBox.Text, Path.GetFileNameWithoutExtension(fileTextBox.Text) + "_");
                using (BinaryReader mjpeg = new BinaryReader(File.OpenRead(fileTextBox.Text)))
                {
                    foreach (ImageInfo info in infos)
                    {
                        mjpeg.BaseStream.Position = info.PositionInMJPEG;
                        // A frame number wider than six digits gets more digits. A repeated frame
                        // number overwrites the earlier file. ReadBytes returns only the bytes
                        // left before the end of the file.
                        File.WriteAllBytes(prefix + info.ImageNumber.ToString("D6") + ".jpg", mjpeg.ReadBytes(info.Size));
                        progressBar.Value++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Files written before a failure are kept. The error is logged and shown.
                Logger.Write(ex.ToString());
                MessageBox.Show(ex.Message, Text);
            }
        }
    }
}
