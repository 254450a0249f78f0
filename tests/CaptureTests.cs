using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using MJPEG.Forms;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using Xunit;
using ZedGraph;
using static MJPEG.Tests.Reflect;

namespace MJPEG.Tests
{
    /// <summary>
    /// Capture files and live frames analysed by the main window, recordings played back, frames
    /// saved and errors exported. Each frame is a small JPEG sent in three packets.
    /// </summary>
    public class CaptureTests : MainWindowTests
    {
        /// <summary>
        /// Starts with 0xFF 0xD8 so it is taken as a frame start, but it does not decode.
        /// </summary>
        static readonly byte[] Garbage = new byte[] { 0xFF, 0xD8, 1, 2, 3, 4, 5, 6, 7, 8, 9 };

        /// <summary>
        /// 16 x 16 in one grey. The tests check the size and the green value of the centre pixel.
        /// </summary>
        static byte[] Jpeg(int shade)
        {
            using (var bitmap = new Bitmap(16, 16))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.FromArgb(shade, shade, shade));
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        static IEnumerable<byte[]> Chunks(byte[] frame)
        {
            // Rounding up gives at most three chunks. For example, 100 bytes gives a size of 34
            // and chunks of 34, 34 and 32.
            int size = (frame.Length + 2) / 3;
            for (int i = 0; i < frame.Length; i += size)
                yield return frame.Skip(i).Take(size).ToArray();
        }

        static byte[] Udp(string source, byte[] payload)
        {
            // Destination port 5002 is the port a test holds to make the analysis fail.
            var udp = new UdpPacket(5000, 5002) { PayloadData = payload };
            var ip = new IPv4Packet(IPAddress.Parse(source), IPAddress.Parse("10.0.0.100")) { PayloadPacket = udp };
            var ethernet = new EthernetPacket(PhysicalAddress.Parse("02-00-00-00-00-01"), PhysicalAddress.Parse("02-00-00-00-00-FF"), EthernetType.IPv4) { PayloadPacket = ip };
            // The UDP lengths and checksum are set before the IP ones, so the IP header covers the
            // final UDP bytes.
            udp.UpdateCalculatedValues();
            ip.UpdateCalculatedValues();
            return ethernet.Bytes;
        }

        /// <summary>An EtherType 0x88B5 frame: a 24-byte header with its sequence byte at 2, the data, 4 bytes more.</summary>
        static byte[] Avtp(byte source, bool vlan, byte sequence, byte[] data)
        {
            // Source MAC 02-00-00-00-00-xx, where xx is the source byte, so source 1 matches
            // "02-00-00-00-00-01".
            var frame = new List<byte> { 0x91, 0xE0, 0xF0, 0, 0, 1, 2, 0, 0, 0, 0, source };
            if (vlan)
                frame.AddRange(new byte[] { 0x81, 0x00, 0x00, 0x05 });
            frame.AddRange(new byte[] { 0x88, 0xB5 });
            var header = new byte[24];
            // Without a tag this is frame byte 14 + 2 = 16, the byte a later test reads as the
            // sequence.
            header[2] = sequence;
            frame.AddRange(header);
            frame.AddRange(data);
            // Trailing bytes that are kept only while "Alert Frame Lost" is checked.
            frame.AddRange(new byte[] { 0xEE, 0xEE, 0xEE, 0xEE });
            return frame.ToArray();
        }

        string WriteCapture(IEnumerable<KeyValuePair<long, byte[]>> packets)
        {
            string file = Path.Combine(dir, "cap.pcap");
            var writer = new CaptureFileWriterDevice(file, FileMode.Create);
            writer.Open(new DeviceConfiguration { LinkLayerType = LinkLayers.Ethernet });
            // Sorted by time, so the packets of several channels are interleaved as they would
            // arrive.
            foreach (var packet in packets.OrderBy(p => p.Key))
                writer.Write(new RawCapture(LinkLayers.Ethernet, new PosixTimeval((ulong)(packet.Key / 1000000), (ulong)(packet.Key % 1000000)), packet.Value, null));
            writer.Close();
            return file;
        }

        /// <summary>Frames of one channel: each starts 40 ms after the last unless a gap is given, its packets 1 ms apart.</summary>
        static IEnumerable<KeyValuePair<long, byte[]>> Frames(long start, byte[][] frames, Func<byte[], byte[]> packet, int longFrame = -1)
        {
            for (int i = 0; i < frames.Length; i++)
            {
                // The first packet comes 1 ms after the frame's start, then 2 ms and 3 ms.
                long time = start;
                foreach (byte[] chunk in Chunks(frames[i]))
                    yield return new KeyValuePair<long, byte[]>(time += 1000, packet(chunk));
                // The frame at longFrame is followed by a 100 ms gap instead of 40 ms, so that
                // frame lasts too long.
                start += i == longFrame ? 100000 : 40000;
            }
        }

        /// <summary>Opens the window, unless a test has, in file mode with checks, view and "MJPEG" on, and analyses the capture.</summary>
        void Analyse(string capture, int dataFormat, params string[] channels)
        {
            if (form == null)
                Open();
            Get<RadioButton>("fileModeRadio").Checked = true;
            Get<CheckBox>("checkFramesCheckBox").Checked = Get<CheckBox>("mjpegCheckBox").Checked = Get<CheckBox>("viewCheckBox").Checked = true;
            Get<ComboBox>("dataFormatComboBox").SelectedIndex = dataFormat;
            for (int i = 0; i < channels.Length; i++)
                (dataFormat == 0 ? Channel(i).textBoxIP : Channel(i).textBoxMAC).Text = channels[i];
            Settings.Instance.Check.PacketCountMin = 1;
            Get<TextBox>("pcapFileTextBox").Text = capture;
            Get<TextBox>("mjpegPathTextBox").Text = Path.Combine(dir, "rec");
            Call("StartOfflineCapture");
            Pump(() => !Get<System.ComponentModel.BackgroundWorker>("captureWorker").IsBusy);
            Click("UpdateStatusDisplay");
        }

        List<CheckInfo> Errors()
        {
            return Get<ListView>("errorList").Items.Cast<ListViewItem>().Select(item => (CheckInfo)item.Tag).ToList();
        }

        static readonly byte[][] Channel0 = { Jpeg(10), Jpeg(20), Garbage, Jpeg(40), Jpeg(50) };
        static readonly byte[][] Channel1 = { Jpeg(60), Jpeg(70), Jpeg(80) };

        /// <summary>Channel 0 (10.0.0.1) has a frame that does not decode, channel 1 (10.0.0.2) a frame of 100 ms.</summary>
        void AnalyseIpCapture()
        {
            string capture = WriteCapture(Frames(0, Channel0, chunk => Udp("10.0.0.1", chunk))
                .Concat(Frames(5000, Channel1, chunk => Udp("10.0.0.2", chunk), 0))
                .Concat(Frames(7000, Channel1, chunk => Udp("10.0.0.9", chunk))));
            Analyse(capture, 0, "10.0.0.1", "10.0.0.2");
        }

        [Fact]
        public void CaptureFileInIpModeIsCountedCheckedAndRecorded()
        {
            AnalyseIpCapture();

            Assert.Equal(new[] { 5, 3, 0 }, new[] { Channel(0).ImageCount, Channel(1).ImageCount, Channel(2).ImageCount });
            List<CheckInfo> errors = Errors();
            Assert.Equal(2, errors.Count);
            // Image numbers start at 1, so the Garbage frame at position 2 is number 3.
            Assert.Contains(errors, e => e.Index == 0 && e.ImageNumber == 3);
            Assert.Contains(errors, e => e.Index == 1 && e.ImageNumber == 1 && e.ErrorMessage.Contains("Duration zu gro"));
            // The recording name is the path, then "_", then the channel index, then ".mjpeg".
            Assert.Equal(Path.Combine(dir, "rec_0.mjpeg"), Channel(0).FilenameMjpeg);
            // A frame is written when the next one starts: channel 0's last frame is not.
            Assert.Equal(Channel0.Take(4).SelectMany(f => f).ToArray(), File.ReadAllBytes(Channel(0).FilenameMjpeg));
            // Two header lines and one line per written frame: 4 of channel 0's 5.
            Assert.Equal(2 + 4, File.ReadAllLines(Channel(0).FilenameReport).Length);
            Assert.Equal(3 + 1, File.ReadAllLines(Channel(1).FilenameError).Length);
            Assert.False(File.Exists(Channel(2).FilenameMjpeg));
        }

        [Fact]
        public void CaptureFileInMacModeFindsVlanTaggedFramesAndSequenceGaps()
        {
            // Sequence numbers count packets, not frames. Channel 1 goes 1, 2, 3, 4, 6, so 5 is
            // missing in its second frame.
            byte sequence0 = 0, sequence1 = 0;
            string capture = WriteCapture(Frames(0, Channel1, chunk => Avtp(1, false, ++sequence0, chunk))
                // Channel 1's frames carry a VLAN tag, and one sequence number is missing.
                .Concat(Frames(5000, Channel1, chunk => Avtp(2, true, sequence1 += (byte)(sequence1 == 4 ? 2 : 1), chunk))));
            // Opened first so Analyse does not reopen the window and lose the option set next.
            Open();
            Get<CheckBox>("keepLast4BytesCheckBox").Checked = false;
            Analyse(capture, 1, "02-00-00-00-00-01", "02-00-00-00-00-02");

            // The gap is reported, but every frame is still counted.
            Assert.Equal(new[] { 3, 3 }, new[] { Channel(0).ImageCount, Channel(1).ImageCount });
            CheckInfo gap = Assert.Single(Errors());
            Assert.Equal(1, gap.Index);
            Assert.StartsWith("Data!=+1 - 6:4-1", gap.ErrorMessage);
            // With "Alert Frame Lost" unchecked, the 24-byte header and the last 4 bytes are not part of the frames.
            Assert.Equal(Channel1.Take(2).SelectMany(f => f).ToArray(), File.ReadAllBytes(Channel(1).FilenameMjpeg));
        }

        [Fact]
        public void OptionsCheckedAsTheWindowOpensApplyToTheCapture()
        {
            // The second packet ends the first frame and starts the second: "Man Atteneted Action"
            // finds that start, "Alert Frame Lost" keeps each packet's last 4 bytes.
            byte[] first = Channel1[0], second = Channel1[1];
            // The first frame is split after 20 bytes. The second packet holds the first frame's
            // end and the whole second frame.
            var packets = new[] { first.Take(20), first.Skip(20).Concat(second), Channel1[2] };
            // Analyse opens the window itself here, so the options keep the state they have as it
            // opens.
            Analyse(WriteCapture(packets.Select((data, i) => new KeyValuePair<long, byte[]>(i * 40000, Avtp(1, false, (byte)i, data.ToArray())))), 1, "02-00-00-00-00-01");

            Assert.Equal(3, Channel(0).ImageCount);
            // Only the first two frames are written, and they carry two trailers of 4 bytes.
            Assert.Equal(first.Length + second.Length + 2 * 4, File.ReadAllBytes(Channel(0).FilenameMjpeg).Length);
        }

        [Fact]
        public void EachChannelShowsItsOwnFrames()
        {
            int[] shades = { 30, 130, 230 };
            // Channels start 13 ms apart, so their packets interleave.
            string capture = WriteCapture(Enumerable.Range(0, 3).SelectMany(c =>
                Frames(c * 13000, Enumerable.Repeat(Jpeg(shades[c]), 20).ToArray(), chunk => Udp("10.0.0." + (c + 1), chunk))));
            Analyse(capture, 0, "10.0.0.1", "10.0.0.2", "10.0.0.3");
            Idle(200);

            for (int c = 0; c < 3; c++)
                Assert.InRange(((Bitmap)Channel(c).pictureBox.Image).GetPixel(8, 8).G, shades[c] - 8, shades[c] + 8);
        }

        /// <summary>Binds a UDP port that no other socket may share (Mono's sockets share by default).</summary>
        static Socket Take(int port)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
            // Without this, the capture could bind the same port and would not fail.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            socket.Bind(new IPEndPoint(IPAddress.Any, port));
            return socket;
        }

        [Fact]
        public void CaptureFileFailingOnATakenPortEndsWithItsErrorAndStartsAgain()
        {
            Open();
            string trace = Path.Combine(dir, "trace.log");
            Logger.Init(trace);
            // Port 5002 is the UDP destination of the capture's packets, so the analysis fails
            // while it is held.
            using (Take(5002))
                AnalyseIpCapture();
            // Tracing stops before the file is read.
            Logger.Init(null);
            Assert.Contains("Capturing", Log);
            // The capture's error keeps the stack trace of the failed bind.
            string logged = File.ReadAllText(trace);
            // Only the part after the last "Capturing" belongs to this failure.
            Assert.Contains("Socket.Bind", logged.Substring(logged.LastIndexOf("Capturing")));
            Assert.Equal(0, Channel(0).ImageCount);

            // With the port free again, the same file gives all 5 frames.
            Call("StartOfflineCapture");
            Pump(() => !Get<System.ComponentModel.BackgroundWorker>("captureWorker").IsBusy);
            Assert.Equal(5, Channel(0).ImageCount);
        }

        /// <summary>Starts a live capture on the loopback adapter, checks on, channel 0 at this address.</summary>
        void StartLive(int dataFormat, string channel0, Action setup)
        {
            Open();
            ComboBox adapters = Get<ComboBox>("adapterComboBox");
            // The loopback adapter's entry ends in ": lo".
            adapters.SelectedIndex = adapters.Items.Cast<string>().ToList().FindIndex(item => item.EndsWith(": lo"));
            Get<ComboBox>("dataFormatComboBox").SelectedIndex = dataFormat;
            (dataFormat == 0 ? Channel(0).textBoxIP : Channel(0).textBoxMAC).Text = channel0;
            Get<CheckBox>("checkFramesCheckBox").Checked = true;
            Settings.Instance.Check.PacketCountMin = 1;
            Get<TextBox>("pcapFileTextBox").Text = Path.Combine(dir, "live.pcap");
            Get<TextBox>("mjpegPathTextBox").Text = Path.Combine(dir, "live");
            setup();
            Assert.True((bool)Call("StartLiveCapture"));
            // Gives the capture time to start before anything is sent.
            Idle(1000);
        }

        void StopLive()
        {
            Click("CancelCapture");
            Pump(() => !Get<System.ComponentModel.BackgroundWorker>("captureWorker").IsBusy);
            Assert.Contains("Abgebrochen", Log);
        }

        static List<RawCapture> ReadCapture(string file)
        {
            var reader = new CaptureFileReaderDevice(file);
            reader.Open(new DeviceConfiguration());
            var packets = new List<RawCapture>();
            PacketCapture packet;
            while (reader.GetNextPacket(out packet) == GetPacketStatus.PacketRead)
                packets.Add(packet.GetPacket());
            reader.Close();
            return packets;
        }

        [Fact]
        public void LiveCaptureOnLoopbackCountsTheFramesSent()
        {
            // With trace on, every packet captured goes to the pcap file.
            StartLive(0, "127.0.0.1", () => Get<CheckBox>("mjpegCheckBox").Checked = Get<CheckBox>("traceCheckBox").Checked = true);
            using (var sender = new UdpClient())
                foreach (byte[] frame in Channel1)
                {
                    foreach (byte[] chunk in Chunks(frame))
                        sender.Send(chunk, chunk.Length, "127.0.0.1", 5003);
                    Idle(40);
                }
            Pump(() => Channel(0).ImageCount == 3);
            Click("UpdateStatusDisplay");
            Assert.StartsWith("#14170", Get<ToolStripStatusLabel>("statusText").Text);
            // FifoBuffer is in MiB, and the bar's maximum is in bytes.
            Assert.Equal(Settings.Instance.FifoBuffer * 1024 * 1024, Get<ToolStripProgressBar>("fifoProgressBar").Maximum);

            StopLive();
            // Two header lines and one line for each of the 2 frames written out of 3.
            Assert.Equal(2 + 2, File.ReadAllLines(Channel(0).FilenameReport).Length);
            // Three frames of three chunks give at least 9 packets.
            Assert.True(ReadCapture(Path.Combine(dir, "live.pcap")).Count >= 9);
        }

        [Fact]
        public void LiveCaptureDumpsThePacketsAroundASequenceGap()
        {
            // A buffer of 1000 bytes; the dump closes after 2000 bytes.
            StartLive(1, "02-00-00-00-00-01", () =>
            {
                // Replaced by reflection before the capture starts, so the capture uses the small
                // buffer.
                typeof(FormMain).GetField("packetBuffer", Any).SetValue(form, new PCAPBuffer(1000));
                Settings.Instance.Check.PcapPacketSize = 2000;
                // The frames come at once and without their last 4 bytes: no error but the gap.
                Settings.Instance.Check.DurationMin = 0;
                Get<CheckBox>("keepLast4BytesCheckBox").Checked = false;
            });
            LibPcapLiveDevice lo = LibPcapLiveDeviceList.New().Single(device => device.Name == "lo");
            lo.Open(new DeviceConfiguration());
            byte sequence = 0;
            foreach (byte[] frame in Channel1.Concat(Channel1).Concat(Channel1))
                foreach (byte[] chunk in Chunks(frame))
                {
                    // Sequences run 1 to 4, then 6 onward. Byte 5 wraps, so 5 never appears.
                    byte[] packet = Avtp(1, false, sequence += (byte)(sequence == 4 ? 2 : 1), chunk);
                    lo.SendPacket(packet, packet.Length);
                }
            lo.Close();
            // Waits until the dump has been created and closed again.
            Pump(() => Log.Contains("Create Cap File") && !Get<PCAPDump>("pcapDump").IsOpened);
            StopLive();

            List<RawCapture> dumped = ReadCapture(Path.Combine(Directory.GetDirectories(dir, "live_pcap_*").Single(), "1AthernetDump.pcap"));
            // The dump closes with the packet that takes it to 2000 bytes or more. The total is
            // therefore at most 2000 + the largest packet - 1.
            Assert.InRange(dumped.Sum(packet => packet.Data.Length), 2000, 2000 + dumped.Max(packet => packet.Data.Length) - 1);
            // From before the gap (sequence 6) to after it.
            Assert.True(dumped.First().Data[16] < 6 && dumped.Last().Data[16] > 6);
        }

        [Fact]
        public void LiveCaptureFailingOnATakenPortEndsWithItsErrorAndStopsRightAfterStart()
        {
            // While the socket holds port 5003, the live capture's bind fails.
            using (Socket taken = Take(5003))
            {
                StartLive(0, "127.0.0.1", () => { });
                taken.SendTo(Channel1[0], new IPEndPoint(IPAddress.Loopback, 5003));
                Pump(() => !Get<System.ComponentModel.BackgroundWorker>("captureWorker").IsBusy);
            }
            Assert.Contains("Capturing", Log);

            // After the failure, starting and cancelling must keep working again and again.
            for (int i = 0; i < 10; i++)
            {
                Assert.True((bool)Call("StartLiveCapture"));
                Click("CancelCapture");
                Pump(() => !Get<System.ComponentModel.BackgroundWorker>("captureWorker").IsBusy, 5);
            }
        }

        [Fact]
        public void StopDeliversEveryPacketTheFifoHolds()
        {
            StartLive(0, "127.0.0.1", () => { });
            // A slow subscriber keeps the packets in the FIFO until Stop.
            Get<PcapDevice>("activeDevice").OnPacketArrival += (s, e) => System.Threading.Thread.Sleep(20);
            using (var sender = new UdpClient())
                for (int i = 0; i < 30; i++)
                    sender.Send(Channel1[0], Channel1[0].Length, "127.0.0.1", 5003);
            // Stopped once the first packet is through: the rest wait in the FIFO.
            Pump(() => Channel(0).ImageCount > 0);
            StopLive();
            // Each packet is a whole JPEG, so all 30 must be counted.
            Assert.Equal(30, Channel(0).ImageCount);
        }

        [Fact]
        public void RefusedLicenceAtStartClosesTheWindowAndStartsNothing()
        {
            Analyse(WriteCapture(Frames(0, Channel1, chunk => Udp("10.0.0.1", chunk))), 0, "10.0.0.1");
            // Deleted so the assert below shows that nothing new was recorded.
            File.Delete(Channel(0).FilenameMjpeg);

            // The About window that the refusal opens is accepted.
            Accepting("OnStartStopClick");
            Idle(500);
            Assert.True(form.IsDisposed);
            Assert.False(Get<System.ComponentModel.BackgroundWorker>("captureWorker").IsBusy);
            Assert.False(File.Exists(Channel(0).FilenameMjpeg));
        }

        [Fact]
        public void GraphShowsItsCurvesInItsPanelInManualMode()
        {
            Open();
            // Two points 1 s apart on channel 0's curve.
            Channel(0).GraphDataList.Add(0, 0);
            Channel(0).GraphDataList.Add(1000000, 1);
            ZedGraphControl graph = Get<ZedGraphControl>("graphControl");
            graph.AxisChange();
            Click("OnRefreshTimerTick");
            Idle(500);
            // The screen where the panel holds the graph shows channel 0's curve.
            Rectangle area = Get<SplitContainer>("graphSplitter").Panel1.RectangleToScreen(graph.Bounds);
            using (var shot = new Bitmap(area.Width, area.Height))
            {
                using (Graphics screen = Graphics.FromImage(shot))
                    screen.CopyFromScreen(area.Location, Point.Empty, area.Size);
                // A pixel in channel 0's border colour shows its curve is drawn there.
                Assert.Contains(Enumerable.Range(0, area.Width * area.Height), i => shot.GetPixel(i % area.Width, i / area.Width).ToArgb() == Channel(0).pictureBox.BorderColor.ToArgb());
            }
        }

        [Fact]
        public void RecordingIsPlayedBackSoughtAndSavedAndItsErrorsExported()
        {
            AnalyseIpCapture();
            // Channel 0's recording is chosen. The count below shows playback also reads channel
            // 1's.
            Get<TextBox>("mjpegPathTextBox").Text = Path.Combine(dir, "rec_0.mjpeg");
            // The pictures of the analysis are cleared.
            Channel(0).pictureBox.Image = Channel(1).pictureBox.Image = null;

            Click("OnPlayPauseClick");
            Pump(() => !Get<System.ComponentModel.BackgroundWorker>("playbackWorker").IsBusy);
            ImageInfo[] frames = Get<ImageInfo[]>("imageInfos");
            // 4 frames written for channel 0 and 2 for channel 1.
            Assert.Equal(4 + 2, frames.Length);
            // Every frame is played, and each channel shows its frames.
            Assert.Equal(frames.Length, Get<int>("playbackIndex"));
            Pump(() => Channel(0).pictureBox.Image != null && Channel(1).pictureBox.Image != null);

            Get<TrackBar>("bufferTrackBar").Value = 2;
            Assert.Equal(frames[2], Get<ImageInfo>("currentImage"));
            // frames[2] is channel 0's second frame. In time order the frames are ch0 #1, ch1 #1,
            // ch0 #2, ch0 #3 (Garbage), ch0 #4, ch1 #2.
            Assert.Equal(new Size(16, 16), Channel(frames[2].Index).pictureBox.Image.Size);
            Assert.Contains("#14934" + frames[2].Size, Get<TextBox>("imageInfoTextBox").Text);

            // The errors come back from the error files; clicking one seeks to its frame.
            Click("UpdateStatusDisplay");
            ListViewItem duration = Get<ListView>("errorList").Items.Cast<ListViewItem>().Single(item => ((CheckInfo)item.Tag).Index == 1);
            duration.Selected = true;
            Assert.Equal(frames[1], Get<ImageInfo>("currentImage"));
            // Channel 1's long first frame is frames[1].
            Assert.Equal(new[] { 1, 1 }, new[] { frames[1].Index, frames[1].ImageNumber });

            // Saved over a larger file, its overwrite prompt answered yes.
            string saved = Path.Combine(dir, "frame.bas");
            // A file 100 bytes longer checks that saving truncates instead of leaving old bytes.
            File.WriteAllBytes(saved, new byte[Channel1[0].Length + 100]);
            Get<SaveFileDialog>("saveImageDialog").OverwritePrompt = false;
            WithDialog("saveImageDialog", saved, "SaveCurrentImage");
            Assert.Equal(Channel1[0], File.ReadAllBytes(saved));

            // The frame that does not decode shows its data and no picture; the recording stays open.
            Get<ListView>("errorList").Items.Cast<ListViewItem>().Single(item => ((CheckInfo)item.Tag).Index == 0).Selected = true;
            // The Garbage frame is frames[3].
            Assert.Equal(frames[3], Get<ImageInfo>("currentImage"));
            Assert.Null(Channel(0).pictureBox.Image);
            Assert.Contains("#14934" + frames[3].Size, Get<TextBox>("imageInfoTextBox").Text);
            Assert.Equal(2, Errors().Count);

            string export = Path.Combine(dir, "errors.txt");
            WithDialog("saveReportDialog", export, "OnExportClick");
            string[] lines = File.ReadAllLines(export);
            // Two lines come before the header. After it, one row per listed error in list order.
            Assert.Equal(CheckInfo.Header, lines[2]);
            Assert.Equal(Errors().Select(e => e.ToString()), lines.Skip(3));
        }

        [Fact]
        public void ErrorsOfARecordingInMacModeSeekToTheirFrames()
        {
            byte sequence0 = 0, sequence1 = 0;
            // Channel 1's second frame has a sequence gap; channel 0's second frame lasts 100 ms and
            // starts between that frame's start and the gap, so its error is listed first.
            string capture = WriteCapture(Frames(0, Channel1, chunk => Avtp(2, false, sequence1 += (byte)(sequence1 == 4 ? 2 : 1), chunk))
                .Concat(Frames(500, Channel1, chunk => Avtp(1, false, ++sequence0, chunk), 1)));
            Open();
            Get<CheckBox>("keepLast4BytesCheckBox").Checked = false;
            Analyse(capture, 1, "02-00-00-00-00-01", "02-00-00-00-00-02");
            Get<TextBox>("mjpegPathTextBox").Text = Path.Combine(dir, "rec_0.mjpeg");
            Click("OnPlayPauseClick");
            Pump(() => !Get<System.ComponentModel.BackgroundWorker>("playbackWorker").IsBusy);
            Click("UpdateStatusDisplay");

            Assert.Equal(new[] { 0, 1 }, Errors().Select(e => e.Index));
            foreach (ListViewItem item in Get<ListView>("errorList").Items)
            {
                item.Selected = true;
                CheckInfo error = (CheckInfo)item.Tag;
                ImageInfo frame = Get<ImageInfo>("currentImage");
                Assert.Equal(new[] { error.Index, error.ImageNumber }, new[] { frame.Index, frame.ImageNumber });
            }

            // An error that matched no frame leaves the frame shown.
            ImageInfo shown = Get<ImageInfo>("currentImage");
            // A default CheckInfo matches no frame.
            ListViewItem unmatched = Get<ListView>("errorList").Items.Add(new ListViewItem("") { Tag = new CheckInfo() });
            unmatched.Selected = true;
            Assert.Same(shown, Get<ImageInfo>("currentImage"));
        }
    }
}
