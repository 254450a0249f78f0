using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using ColorBorderControlsLibrary;
using MJPEG.Forms;
using Xunit;
using static MJPEG.Tests.Reflect;

namespace MJPEG.Tests
{
    public class MainWindowPartsTests
    {
        static Data NewData(string ip, string mac)
        {
            return new Data(new PictControl(), new ChangeControl(), new TextBox { Text = ip }, new TextBox { Text = mac });
        }

        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static byte[] Jpeg(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        [Fact]
        public void ChannelTakesItsAddressesFromItsBoxesOnReset()
        {
            Settings.Instance.DataFormat = DataFormat.IP;
            Data data = NewData("10.0.0.5", "02-1a-2b-3c-4d-5e");
            Assert.True(data.Active);
            Assert.Equal(IPAddress.Parse("10.0.0.5"), data.Ip);
            // MacResolver's lower-case text reads as the address.
            Assert.Equal(PhysicalAddress.Parse("02-1A-2B-3C-4D-5E"), data.MacAddress);

            data.ImageCount = 9;
            data.Started = true;
            // Reset reads the boxes again. An empty IP box makes the channel inactive and clears
            // its count and start flag.
            data.textBoxIP.Text = "";
            data.Reset();
            Assert.False(data.Active);
            Assert.Equal(0, data.ImageCount);
            Assert.False(data.Started);

            // MAC mode needs the MAC; MacResolver's "N/A" is none.
            Settings.Instance.DataFormat = DataFormat.MAC;
            // In MAC mode the filled MAC box is enough, even with the IP box empty.
            data.Reset();
            Assert.True(data.Active);
            data.textBoxMAC.Text = "N/A";
            data.Reset();
            Assert.False(data.Active);
            Assert.Null(data.MacAddress);
            // Restored because Settings.Instance is shared with other tests.
            Settings.Instance.DataFormat = DataFormat.IP;

            // The report and error names come from the MJPEG name: cap_S1.mjpeg gives cap_S1.txt
            // and cap_S1.err.txt.
            data.FilenameMjpeg = Path.Combine("rec", "cap_S1.mjpeg");
            Assert.Equal(Path.Combine("rec", "cap_S1.txt"), data.FilenameReport);
            Assert.Equal(Path.Combine("rec", "cap_S1.err.txt"), data.FilenameError);
        }

        [Fact]
        public void FrameShownFromADecodeThreadIsPaintedByThePictControl()
        {
            using (var form = new Form())
            {
                var picture = new PictControl { Dock = DockStyle.Fill };
                form.Controls.Add(picture);
                var data = new Data(picture, new ChangeControl(), new TextBox(), new TextBox());
                form.Show();
                // 1 << 16 = 65536 bytes of JPEG room, with bitmapMaxSize 0.
                var frame = new ImageData(1 << 16, 0) { Width = 0, Height = 0 };
                byte[] jpeg = Jpeg(32, 24);
                jpeg.CopyTo(frame.JpegData, 0);
                frame.JpegLength = jpeg.Length;
                // The first paint after showing is waited out and the count reset, so only paints
                // from the frames below count.
                Pump(() => picture.PaintCount > 0);
                picture.PaintCount = 0;

                // A second frame while the first still waits for the UI thread is not shown.
                var shown = new List<bool>();
                // Both calls run on the worker before the UI thread pumps, so the second finds the
                // first still pending and returns false.
                var worker = new Thread(() => { shown.Add(data.ShowImage(frame)); shown.Add(data.ShowImage(frame)); });
                worker.Start();
                worker.Join();
                Assert.Equal(new[] { true, false }, shown);
                Pump(() => picture.PaintCount > 0);
                Assert.True(picture.PaintCount > 0);
                Assert.Equal(new Size(32, 24), picture.Image.Size);

                // Seeking shows the JPEG just read, not an earlier decoded frame's size.
                frame.Width = 8;
                frame.Height = 8;
                data.ShowImage2(frame);
                Assert.Equal(new Size(32, 24), picture.Image.Size);
            }
        }

        [Fact]
        public void ErrorFileReadsBackAsSetSourceOpenReadsIt()
        {
            Settings.Load(Path.Combine(NewFolder(), "none.xml"));
            Data data = NewData("", "");
            data.FilenameMjpeg = Path.Combine(NewFolder(), "cap_S1.mjpeg");
            data.CheckErrorFile.Create(data.FilenameError);
            // Line breaks in the message read back as spaces: the inner "\r\n" becomes one space
            // and the trailing one is dropped.
            data.CheckErrorFile.Write(new CheckInfo { ImageNumber = 3, PacketNumber = 40, ErrorMessage = " : Duration zu klein\r\nPacketCount zu groß\r\n" });
            data.CheckErrorFile.Write(new CheckInfo { ImageNumber = 7, PacketNumber = 90, ErrorMessage = "Data!=+1 - 13:10-2" });
            data.CheckErrorFile.Close();

            var infos = new List<CheckInfo>();
            using (StreamReader reader = File.OpenText(data.FilenameError))
            {
                // Three lines come before the records: a first line, Settings.Instance.Check as
                // text, and a third line that is skipped.
                reader.ReadLine();
                Assert.Equal(Settings.Instance.Check.ToString(), reader.ReadLine());
                reader.ReadLine();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var info = new CheckInfo();
                    // Lines that do not have three fields are skipped.
                    if (info.Parse(line))
                        infos.Add(info);
                }
            }
            Assert.Equal(new[] { 40, 90 }, infos.ConvertAll(i => i.PacketNumber));
            Assert.Equal(" : Duration zu klein PacketCount zu groß", infos[0].ErrorMessage);
            Assert.Equal(7, infos[1].ImageNumber);
        }

        [Fact]
        public void SaveImagesWritesEachFrameOfARecordingAsJpeg()
        {
            Data data = NewData("", "");
            data.FilenameMjpeg = Path.Combine(NewFolder(), "cap_S1.mjpeg");
            data.MjpegFile.Create(data.FilenameMjpeg);
            data.ReportFile.Create(data.FilenameReport);
            var frame = new ImageData(1 << 16, 0);
            for (int i = 1; i <= 3; i++)
            {
                // Frame i is 8 * i pixels wide, so each saved image can be matched to its frame.
                byte[] jpeg = Jpeg(8 * i, 8);
                jpeg.CopyTo(frame.JpegData, 0);
                frame.JpegLength = jpeg.Length;
                // The report takes the frame's offset in the MJPEG file before its bytes are
                // written. Swapping the two calls would shift every offset.
                data.ReportFile.Write(i, (ulong)i * 40, frame, data.MjpegFile.Position);
                data.MjpegFile.Write(frame.JpegData, frame.JpegLength);
            }
            data.MjpegFile.Close();
            data.ReportFile.Close();

            string folder = NewFolder();
            using (var form = new FormSaveImages())
            {
                Get<TextBox>(form, "fileTextBox").Text = data.FilenameMjpeg;
                Get<TextBox>(form, "folderTextBox").Text = folder;
                Click(form, "OnSaveClick");
            }
            string[] files = Directory.GetFiles(folder);
            Array.Sort(files);
            // Each name is the MJPEG name plus a six-digit frame number counted from 1.
            Assert.Equal(new[] { "cap_S1_000001.jpg", "cap_S1_000002.jpg", "cap_S1_000003.jpg" }, Array.ConvertAll(files, Path.GetFileName));
            for (int i = 1; i <= 3; i++)
                using (Image image = Image.FromFile(files[i - 1]))
                    Assert.Equal(8 * i, image.Width);
        }

        [Fact]
        public void CameraSettingsWritesTheBuffersOnOkOnly()
        {
            Settings.Instance.KernelBuffer = 50;
            Settings.Instance.FifoBuffer = 100;
            Settings.Instance.ImageBuffer = 20;
            using (var form = new FormCameraSettings())
            {
                Assert.Equal(100, Get<NumericUpDown>(form, "fifoBufferUpDown").Value);
                Get<NumericUpDown>(form, "kernelBufferUpDown").Value = 64;
                Get<NumericUpDown>(form, "fifoBufferUpDown").Value = 128;
                Get<NumericUpDown>(form, "imageBufferUpDown").Value = 30;
                // Cancel leaves Settings untouched even though the boxes changed.
                Click(form, "OnCancelClick");
                Assert.Equal(50, Settings.Instance.KernelBuffer);
            }
            using (var form = new FormCameraSettings())
            {
                Get<NumericUpDown>(form, "kernelBufferUpDown").Value = 64;
                Get<NumericUpDown>(form, "fifoBufferUpDown").Value = 128;
                Get<NumericUpDown>(form, "imageBufferUpDown").Value = 30;
                Click(form, "OnOkClick");
            }
            Assert.Equal(new[] { 64, 128, 30 }, new[] { Settings.Instance.KernelBuffer, Settings.Instance.FifoBuffer, Settings.Instance.ImageBuffer });
        }

        [Fact]
        public void MacResolverFindsTheAddressInTheArpTable()
        {
            Ip("link add mjpgt0 type veth peer name mjpgt1");
            try
            {
                Ip("addr add 10.231.7.1/24 dev mjpgt0");
                Ip("link set mjpgt0 up");
                Ip("neigh add 10.231.7.2 lladdr 02:1a:2b:3c:4d:5e dev mjpgt0 nud permanent");
                // An address missing from the table gives "N/A".
                Assert.Equal("02-1a-2b-3c-4d-5e", MacResolver.formatMac(MacResolver.getRemoteMAC("", "10.231.7.2"), '-'));
                Assert.Equal("N/A", MacResolver.formatMac(MacResolver.getRemoteMAC("", "10.231.7.3"), '-'));
            }
            finally
            {
                Ip("link del mjpgt0");
            }
        }

        [Fact]
        public void TextBoxWithColorBorderPaintsOnAShownFormWithoutException()
        {
            var errors = new List<Exception>();
            // Paint exceptions on the UI thread go to Application.ThreadException, not to the
            // test, so they are gathered and checked after the form closes.
            ThreadExceptionEventHandler handler = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += handler;
            try
            {
                using (var form = new Form())
                {
                    var box = new TextBoxWithColorBorder { BorderColor = Color.Red, Text = "10.0.0.5" };
                    form.Controls.Add(box);
                    form.Show();
                    box.Invalidate();
                    Idle(2000);
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Empty(errors);
        }
    }
}
