/*
 * Captures Ethernet frames, assigns each to one of the channels by its IPv4 source address or MAC
 * source address, and rebuilds JPEG images by cutting the stream at FF D8 start-of-image markers.
 * OnPacketArrived finds the JPEG bytes in each frame and passes them to AppendJpegData. At each
 * marker it calls StartNewImage, which finishes the previous image: it writes the image to the
 * MJPEG and report files, adds a graph point, or hands it to imageBuffer. In MAC mode a
 * per-channel sequence byte is checked, and gaps go through LogCheckError, which may open a pcap
 * error dump that WriteBufferedPacket fills. The rest of the form loads settings and arguments,
 * saves settings on close and toggles controls while capturing.
 */
namespace MJPEG.Forms
{
    using MemoryAccess;
    using PacketDotNet;
    using PacketDotNet.Utils;
    using SharpPcap;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using ZedGraph;

    /// <summary>
    /// メインフォーム クラス
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// パケット受信イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">キャプチャイベント引数</param>
        private void OnPacketArrived(object sender, PacketCapture e)
        {
            RawCapture raw = e.GetPacket();
            // offset is the offset of JPEG data inside the payload, length its length, and soiOffset the
            // position of a start-of-image marker found by searching, or -1.
            int offset = 0;
            int length = 0;
            int soiOffset = -1;
            try
            {
                EthernetPacket packet;
                byte[] data;
                // Counted before any filtering, so capturedPacketCount numbers every delivered
                // packet, and that number is stored as PacketNumber in ImageData and CheckInfo.
                this.capturedPacketCount++;
                if (captureOptions.Trace)
                {
                    this.pcapDump.Write(raw);
                }
                // Zero means "not yet set", so the first packet's timestamp in microseconds
                // becomes the origin for elapsed times and report timestamps.
                if (this.firstPacketTicks == 0L)
                {
                    this.firstPacketTicks = TimeCalc.TotalMicroseconds(raw.Timeval);
                }
                if (captureOptions.PackageDump)
                {
                    // Every raw packet enters packetBuffer, and packets it hands back through
                    // WriteBufferedPacket reach the error dump only while LogCheckError has one
                    // open.
                    this.packetBuffer.Write(raw, new PCAPBuffer.DataCallback(this.WriteBufferedPacket));
                }
                packet = raw.GetPacket() as EthernetPacket;
                if (packet == null)
                {
                    return;
                }
                // index ends as the matched channel's position and travels on as ImageData.Index
                // and CheckInfo.Index.
                int index = 0;
                Data channel = null;
                if (Settings.Instance.DataFormat == DataFormat.IP)
                {
                    IPv4Packet ipPacket = packet.PayloadPacket as IPv4Packet;
                    channel = null;
                    if (ipPacket == null)
                    {
                        return;
                    }
                    // The first channel whose Ip equals the IPv4 source wins, and packets from any
                    // other source are dropped.
                    for (index = 0; index < StreamCount; index++)
                    {
                        if (ipPacket.SourceAddress.Equals(this.channelData[index].Ip))
                        {
                            channel = this.channelData[index];
                            break;
                        }
                    }
                    if (channel == null)
                    {
                        return;
                    }
                    UdpPacket udpPacket = ipPacket.PayloadPacket as UdpPacket;
                    if (udpPacket == null)
                    {
                        return;
                    }
                    // Created once, on the first matching UDP packet, and bound to that packet's
                    // destination port on all local addresses; later packets reuse it whatever
                    // their port.
                    if (this.portSocket == null)
                    {
                        IPEndPoint localEP = new IPEndPoint(IPAddress.Any, (int)udpPacket.DestinationPort);
                        this.portSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
                        this.portSocket.Bind(localEP);
                    }
                    // In IP mode the whole UDP payload is JPEG data, with no header to skip.
                    data = udpPacket.PayloadData;
                    offset = 0;
                    length = data.Length;
                }
                else
                {
                    // The offset grows by four bytes per tag: 24 for an untagged AVBTP frame, 28
                    // with one VLAN tag, 32 with two; any other EtherType is ignored.
                    if (packet.Type == EthernetType.Avbtp)
                    {
                        offset = 0x18;
                    }
                    else if (packet.Type == EthernetType.VLanTaggedFrame)
                    {
                        offset = 0x1c;
                    }
                    else if (packet.Type == EthernetType.QInQ)
                    {
                        offset = 0x20;
                    }
                    else
                    {
                        return;
                    }
                    // The length test keeps both reads in range; offset-12 and offset-11 point at
                    // frame bytes 12–13, 16–17 or 20–21, where the EtherType follows the addresses
                    // and 0, 1 or 2 tags, and it must read 0x88 0xb5.
                    if ((packet.Bytes.Length <= offset - 11) || (packet.Bytes[offset - 12] != 0x88) || (packet.Bytes[offset - 11] != 0xb5))
                    {
                        return;
                    }
                    // A VLAN-tagged payload is parsed as a packet; its bytes still begin right after
                    // the Ethernet header.
                    data = packet.PayloadData ?? packet.PayloadPacket.Bytes;
                    index = 0;
                    while (index < StreamCount)
                    {
                        // Channels without a MacAddress are skipped, and the first matching
                        // channel wins.
                        if ((this.channelData[index].MacAddress != null) && packet.SourceHardwareAddress.Equals(this.channelData[index].MacAddress))
                        {
                            channel = this.channelData[index];
                            break;
                        }
                        index++;
                    }
                    if (channel == null)
                    {
                        return;
                    }
                    // Unless keepLast4Bytes is set, the last 4 payload bytes are excluded from the
                    // JPEG data. A payload shorter than the header makes length negative and is
                    // dropped below.
                    length = !captureOptions.keepLast4Bytes ? ((data.Length - offset) - 4) : (data.Length - offset);
                }
                if ((data == null) || (length < 0))
                {
                    return;
                }
                // Only packets that pass all filters are counted in capturedBytes and move
                // lastTicks.
                this.capturedBytes += (uint)raw.Data.Length;
                // StartNewImage reads lastTicks as the start of the new image and the end of the
                // previous one.
                this.lastTicks = TimeCalc.TotalMicroseconds(raw.Timeval);
                // FF D8 is the JPEG start-of-image marker; when it opens the JPEG data, the packet
                // starts a new image and is appended whole below.
                if ((data.Length > offset + 1) && (data[offset] == 0xff) && (data[offset + 1] == 0xd8))
                {
                    this.StartNewImage(ref channel, index);
                }
                else if (captureOptions.SearchSOI)
                {
                    // The search covers [offset, offset+length), so trailing bytes excluded from
                    // length are never searched.
                    soiOffset = BytesFinder.Find2Bytes(data, 0xff, 0xd8, offset, length + offset);
                    if (soiOffset != -1)
                    {
                        // Bytes ahead of the marker finish the previous image; before a channel's
                        // first image they are discarded.
                        if (channel.Started)
                        {
                            this.AppendJpegData(channel, data, offset, soiOffset - offset);
                        }
                        this.StartNewImage(ref channel, index);
                        // Example: offset 24, length 972, marker at 100 gives 76 bytes to the old
                        // image, then offset 100 and length 896 for the new one.
                        length -= soiOffset - offset;
                        offset = soiOffset;
                    }
                }
                // Started becomes true only in StartNewImage, so a channel drops data until its
                // first marker and each stored image begins at a marker.
                if (channel.Started)
                {
                    this.AppendJpegData(channel, data, offset, length);
                }
                if (Settings.Instance.DataFormat != DataFormat.IP)
                {
                    // The sequence byte lies 22 bytes before the JPEG data: payload byte 2, 6 or
                    // 10 for the three offsets. It is read and stored even before the channel has
                    // started an image.
                    byte sequence = data[offset - 0x16];
                    // The byte cast makes the check wrap: 255 followed by 0 passes. No check is
                    // made until the channel has started its first image.
                    if ((channel.ImageCount > 0) && ((byte)(channel.SGA1722_SequenceNumber + 1) != sequence))
                    {
                        CheckInfo checkInfo = new CheckInfo {
                            Index = index,
                            ImageNumber = channel.ImageCount,
                            PacketNumber = this.capturedPacketCount,
                            ErrorMessage = "Data!=+1 - " + sequence.ToString() + ":" + channel.SGA1722_SequenceNumber.ToString() + "-" + ((byte)((sequence - channel.SGA1722_SequenceNumber) - 1)).ToString(),
                            TotalImageNumber = imageCount
                        };
                        this.LogCheckError(checkInfo);
                        if (this.loopCheckBox.Checked)
                        {
                            // Sends a one-byte datagram, the first byte of the resource string's
                            // bytes, through udpClient, which FormLoad connects when a camera IP
                            // is set.
                            this.udpClient.Send(Utils.ToByteArray(ProcessMemoryHelper.DecryptResourceString(12812)), 1);
                        }
                    }
                    // Stored after the check, so the next packet is compared with this one.
                    channel.SGA1722_SequenceNumber = sequence;
                }
            }
            catch (Exception exception)
            {
                // Logged here, then rethrown with its stack trace to the capture event's caller.
                this.LogException(exception, "in Receive Count=");
                throw;
            }
        }

        /// <summary>
        /// 画像データ割り付け
        /// </summary>
        ///
        /// <param name="channel">データ</param>
        /// <param name="index">Index</param>
        private void StartNewImage(ref Data channel, int index)
        {
            // elapsedTicks is microseconds since the first captured packet.
            this.elapsedTicks = this.lastTicks - this.firstPacketTicks;
            // A channel's first marker has no previous image to finish.
            if (channel.ImageCount > 0)
            {
                // Microseconds divided by 1000 give milliseconds; for example, started at
                // 2,000,000 and ended at 2,033,000 gives a Duration of 33.
                channel.ImageData.Duration = (int)((this.lastTicks - channel.TimeStamp) / 1000UL);
                channel.ImageData.Time = this.elapsedTicks;
                if (captureOptions.MJPEG)
                {
                    // The report gets the image number, its start in milliseconds since the first
                    // packet, the image, and the MJPEG position read before the write, which is
                    // where this JPEG begins in the file.
                    channel.ReportFile.Write(channel.ImageCount, (channel.TimeStamp - this.firstPacketTicks) / 1000UL, channel.ImageData, channel.MjpegFile.Position);
                    channel.MjpegFile.Write(channel.ImageData.JpegData, channel.ImageData.JpegLength);
                }
                if (this.liveMode)
                {
                    this.AddGraphPoint(channel.ImageData);
                }
                // The finished ImageData goes to imageBuffer and a free one replaces it. The free
                // one is fetched first so the channel keeps a buffer; without Check or View the
                // same ImageData is reset below and overwritten.
                if (captureOptions.Check || captureOptions.View)
                {
                    ImageData data = this.imageBuffer.GetFreeImageData();
                    this.imageBuffer.SetNextImage(channel.ImageData);
                    channel.ImageData = data;
                }
            }
            // ImageNumber counts from 1 per channel, and TotalImageNumber counts across all
            // channels.
            channel.TimeStamp = this.lastTicks;
            channel.ImageCount++;
            this.imageCount++;
            channel.ImageData.Index = index;
            channel.ImageData.ImageNumber = channel.ImageCount;
            channel.ImageData.TotalImageNumber = this.imageCount;
            // PacketCount and JpegLength restart at zero, and AppendJpegData raises them.
            channel.ImageData.PacketCount = 0;
            channel.ImageData.PacketNumber = this.capturedPacketCount;
            channel.ImageData.JpegLength = 0;
            channel.Started = true;
        }

        /// <summary>
        /// イメージデータ追記
        /// </summary>
        ///
        /// <param name="channel">データ</param>
        /// <param name="buffer">バッファ</param>
        /// <param name="offset">Offset</param>
        /// <param name="length">Length</param>
        private void AppendJpegData(Data channel, byte[] buffer, int offset, int length)
        {
            // A chunk that does not fit is dropped whole; for example, capacity 1000 holding 950
            // rejects a 100-byte chunk.
            if ((channel.ImageData.JpegLength + length) <= channel.ImageData.JpegData.Length)
            {
                System.Array.Copy(buffer, offset, channel.ImageData.JpegData, channel.ImageData.JpegLength, length);
                channel.ImageData.JpegLength += length;
                channel.DataOverflow = false;
            }
            else if (!channel.DataOverflow)
            {
                this.LogMessage("JPEG Data Overflow");
                channel.DataOverflow = true;
            }
            // Counted even when the chunk was dropped, so PacketCount is the number of packets,
            // not the number stored.
            channel.ImageData.PacketCount++;
        }

        /// <summary>
        /// Logs a sequence error, optionally starts or extends an error pcap dump, records the
        /// CheckInfo and writes it to the channel's check file, all but the first log line under
        /// syncLock.
        /// </summary>
        private void LogCheckError(CheckInfo info)
        {
            string message = "Error End Image=" + info.ImageNumber.ToString() + ", Packet=" + info.PacketNumber + ", " + info.ErrorMessage;
            Logger.Write(message);
            lock (this.syncLock)
            {
                if (captureOptions.PackageDump)
                {
                    // An open dump is not replaced; a new error only refills its byte budget, so
                    // errors close together extend one file.
                    if (!this.pcapDump.IsOpened)
                    {
                        this.packetDumpCount++;
                        // The number prefix keeps each dump in its own file, for example
                        // "3AthernetDump.pcap".
                        string filename = Path.Combine(this.packetDumpFolder, this.packetDumpCount.ToString() + "AthernetDump.pcap");
                        this.pcapDump.Create(filename);
                        this.LogMessage("Create Cap File:" + filename);
                    }
                    this.dumpBytesLeft = Settings.Instance.Check.PcapPacketSize;
                }
                this.checkInfos.Add(info);
                try
                {
                    // An exception from the check-error file is discarded, so it does not reach
                    // OnPacketArrived's handler.
                    if (captureOptions.MJPEG)
                    {
                        this.channelData[info.Index].CheckErrorFile.Write(info);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes a packet leaving the packet buffer into the open error dump. dumpBytesLeft holds the
        /// bytes still to be written; at 0 the dump is closed.
        /// </summary>
        ///
        /// <param name="a">パケット</param>
        private void WriteBufferedPacket(RawCapture a)
        {
            // Shares syncLock with LogCheckError, so opening, writing and closing the dump do not
            // interleave.
            lock (this.syncLock)
            {
                if (this.pcapDump.IsOpened)
                {
                    this.pcapDump.Write(a);
                    // Example: a budget of 1000 and 600-byte packets leaves -200 after the second
                    // packet, which closes the dump.
                    this.dumpBytesLeft -= a.Data.Length;
                    if (this.dumpBytesLeft <= 0)
                    {
                        this.pcapDump.Close();
                    }
                }
            }
        }

        /// <summary>
        /// テキストボックスの更新
        /// </summary>
        ///
        /// <param name="a">テキスト</param>
        private void LogMessage(string a)
        {
            Logger.Write(a);
            // syncLock guards logBuilder as well as the dump state.
            lock (this.syncLock)
            {
                this.logBuilder.AppendLine(a);
            }
        }

        /// <summary>
        /// エラー出力
        /// </summary>
        ///
        /// <param name="a">例外</param>
        /// <param name="b">位置</param>
        private void LogException(Exception a, string b)
        {
            // The short text goes to logBuilder and Logger; the full exception text with its stack
            // trace goes only to Logger.
            this.LogMessage("Error:" + a.Message + " " + b + Environment.NewLine);
            Logger.Write(a.ToString());
        }

        /// <summary>
        /// レポートフォルダーボタンのクリックイベント
        /// </summary>
        ///
        /// <param name="a">送信元</param>
        /// <param name="b">クリックイベント引数</param>
        private void OpenLinkClick(object a, EventArgs b)
        {
            try
            {
                // SourceControl is the control whose context menu was opened, and its text is
                // passed to Process.Start as a path.
                Process.Start(this.pathMenu.SourceControl.Text);
            }
            catch (Exception exception)
            {
                this.LogException(exception, "ReportButton_Click");
            }
        }

        /// <summary>
        /// ファイルフォルダーボタンのクリックイベント
        /// </summary>
        ///
        /// <param name="a">送信元</param>
        /// <param name="b">クリックイベント引数</param>
        private void OpenFolderClick(object a, EventArgs b)
        {
            try
            {
                // Opens the containing folder; for example, "C:\cap\a.pcap" gives "C:\cap".
                Process.Start(Path.GetDirectoryName(this.pathMenu.SourceControl.Text));
            }
            catch (Exception exception)
            {
                this.LogException(exception, "FolderButton_Click");
            }
        }

        /// <summary>
        /// フォームロードイベント
        /// </summary>
        ///
        /// <param name="a">送信元</param>
        /// <param name="b">ロードイベント引数</param>
        private void FormLoad(object a, EventArgs b)
        {
            try
            {
                // Logger is initialized first so every later step, including a failure, can be
                // logged.
                Logger.Init(this.logFilePath);

                Logger.Write("Start Program");
                // Six channels are filled at fixed indices 0–5, so StreamCount must be at least
                // six, or the exception reaches the catch and the rest of loading is skipped.
                // Picture controls are not paired in numeric order.
                this.channelData = new Data[StreamCount];
                this.channelData[0] = new Data(
                    this.pictureControl1,
                    this.changeControl1,
                    this.hostTextBox,
                    this.zipBox
                    );
                this.channelData[1] = new Data(
                    this.pictureControl4,
                    this.changeControl3,
                    this.dnsTextBox,
                    this.cityBox
                    );
                this.channelData[2] = new Data(
                    this.pictureControl3,
                    this.changeControl4,
                    this.gatewayTextBox,
                    this.addressBox
                    );
                this.channelData[3] = new Data(
                    this.pictureControl2,
                    this.changeControl2,
                    this.maskTextBox,
                    this.phoneBox
                    );
                this.channelData[4] = new Data(
                    this.previewPicture2,
                    this.changeControl5,
                    this.portTextBox,
                    this.emailBox
                    );
                this.channelData[5] = new Data(
                    this.previewPicture1,
                    this.changeControl6,
                    this.ipAddressBox,
                    this.nameBox
                    );
                this.layoutComboBox.SelectedIndex = 0;
                this.fpsComboBox.SelectedIndex = 3;

                // captureThreads is built around ProcessImageQueue.
                this.captureThreads = new ThreadHandler(new ThreadStart(this.ProcessImageQueue));

                // Settings load after the channels exist because the loop below fills their text
                // boxes.
                Settings.Load(this.settingsFilePath);
                // A sequence gap is reported to the camera's UDP port, the one the update window uses.
                if (!string.IsNullOrEmpty(Settings.Instance.Camera.SoftwareUpdate.IP))
                {
                    this.udpClient.Connect(Settings.Instance.Camera.SoftwareUpdate.IP, Settings.Instance.Camera.SoftwareUpdate.UDP_Port);
                }
                this.pcapFileTextBox.Text = Settings.Instance.FilenamePcap;
                // The loop is bounded by IPs, so MACs needs at least as many entries and IPs no
                // more than there are channels.
                for (int i = 0; i < Settings.Instance.IPs.Count; i++)
                {
                    this.channelData[i].textBoxIP.Text = Settings.Instance.IPs[i];
                    this.channelData[i].textBoxMAC.Text = Settings.Instance.MACs[i];
                }
                this.dataFormatComboBox.SelectedIndex = (int)Settings.Instance.DataFormat;
                this.denomComboBox.SelectedIndex = 0;
                this.deviceList = LivePcapDeviceList.Instance;
                this.statisticsDeviceList = LivePcapDeviceList.New();
                foreach (LivePcapDevice device in this.deviceList)
                {
                    this.adapterComboBox.Items.Add(device.Description + " : " + device.Name);
                }
                if (this.adapterComboBox.Items.Count > 0)
                {
                    this.adapterComboBox.SelectedIndex = 0;
                }
                // A negative saved index becomes 0; an index past the adapter list throws into the
                // catch.
                if (Settings.Instance.AdapterIndex < 0)
                {
                    Settings.Instance.AdapterIndex = 0;
                }
                this.adapterComboBox.SelectedIndex = Settings.Instance.AdapterIndex;

                for (int j = 0; j < StreamCount; j++)
                {
                    // One curve per channel in channel order, coloured like its picture border, so
                    // points that AddGraphPoint adds to GraphDataList show in that colour.
                    this.graphControl.GraphPane.AddCurve("", this.channelData[j].GraphDataList, this.channelData[j].pictureBox.BorderColor, SymbolType.None);
                }
                this.graphControl.GraphPane.Title.Text = null;
                this.graphControl.GraphPane.XAxis.Title.Text = "Time(uSec)";
                // The X values are microseconds, so the major step is one second and the minor
                // step half a second.
                this.graphControl.GraphPane.XAxis.Scale.MinorStep = 500000.0;
                this.graphControl.GraphPane.XAxis.Scale.MajorStep = 1000000.0;

                this.secondGraph.GraphPane.AddCurve("", this.rateSeries, Color.Red, SymbolType.None);
                this.secondGraph.GraphPane.AddCurve("", this.sizeSeries, Color.Green, SymbolType.None);
                this.secondGraph.GraphPane.AddCurve("", this.errorSeries, Color.Blue, SymbolType.None);
                this.secondGraph.GraphPane.Title.Text = "Jpeg File Size";
                this.secondGraph.GraphPane.XAxis.Title.Text = "";
                this.secondGraph.GraphPane.YAxis.Title.Text = "";
                // The second graph's X axis is fixed to 0–255.
                Scale xAxis = this.secondGraph.GraphPane.XAxis.Scale;
                xAxis.Max = 255.0;
                xAxis.Min = 0.0;
                this.secondGraph.Invalidate();

                this.LogMessage("OS-Type" + this.GetProductVersion() + ProcessMemoryHelper.DecryptResourceString(13428));
                this.LogMessage("Net FrameWork-" + Environment.Version.ToString());
                this.LogMessage(Pcap.Version);
                Logger.Write("PcapDotNet Version-" + FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, @"PcapDotNet.Core.dll")).FileVersion);
                Logger.Write("MJPEG Version-" + FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, @"MJPEG.exe")).FileVersion);
                Logger.Write("MJPEG Shared Version-" + FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, @"MJPEG.Shared.dll")).FileVersion);
                this.LogMessage("");
                this.processorCount = Environment.ProcessorCount;
                this.LogMessage(this.processorCount.ToString() + " core");
                // The buffer holds half the bytes that an error dump is set to record.
                this.packetBuffer = new PCAPBuffer(Settings.Instance.Check.PcapPacketSize / 2);

                //一時的にDLLをロードする
                ImageData data = new ImageData(100, 1000);
                data.DecodeJpeg(1);

                this.panel1Height = this.panel1.Height;
                this.liveModeRadio.Checked = true;
                this.checkFramesCheckBox.Checked = false;
                this.mjpegCheckBox.Checked = false;

                // One checked entry is added per logical processor.
                for (int i = 0; i < this.processorCount; i++)
                {
                    ListViewItem item2 = new ListViewItem("CPU" + i.ToString());
                    item2.Checked = true;
                    this.cpuListView.Items.Add(item2);
                }
                // Arguments run last, so they override loaded settings and the defaults set above.
                this.ProcessArguments();
            }
            catch (Exception exception)
            {
                this.LogException(exception, "FormMain_Load");
            }
        }

        /// <summary>
        /// Args処理（内部的なクリック動作）
        /// </summary>
        private void ProcessArguments()
        {
            // Records "exit", which triggers one start/stop click after all arguments are handled.
            bool flag = false;
            foreach (string str in this.Args)
            {
                this.LogMessage("Args=" + str);
                // The whole argument, value included, is lowercased, so paths arrive lowercase.
                // One part is a command, two parts are key#value, and more than two parts log
                // Err3.
                string[] strArray = str.ToLower().Split(new char[] { '#' });
                if (strArray.Length == 1)
                {
                    if (strArray[0] == "exit")
                    {
                        flag = true;
                        continue;
                    }
                    if (strArray[0] == "start")
                    {
                        this.SetCompactMode(true);
                        continue;
                    }
                    if (strArray[0] == "stop")
                    {
                        // "stop" selects camera entry 1, and "close" selects entry 2.
                        this.cameraComboBox.SelectedIndex = 1;
                        continue;
                    }
                    if (strArray[0] == "close")
                    {
                        this.cameraComboBox.SelectedIndex = 2;
                        continue;
                    }
                    this.LogMessage("Err1-" + str + ",Nothing");
                    continue;
                }
                if (strArray.Length != 2)
                {
                    this.LogMessage("Err3-" + str + ",SelfWord Test");
                    continue;
                }
                // A continue inside the switch resumes the foreach, so only unmatched keys fall
                // through to Err2.
                switch (strArray[0])
                {
                    case "pcapfile":
                        this.pcapFileTextBox.Text = strArray[1];
                        continue;

                    case "waterfile":
                        this.mjpegPathTextBox.Text = strArray[1];
                        continue;

                    case "bmpfile":
                        this.hostTextBox.Text = strArray[1];
                        continue;

                    case "checkfolder":
                        this.dnsTextBox.Text = strArray[1];
                        continue;

                    case "serverip":
                        this.gatewayTextBox.Text = strArray[1];
                        continue;

                    case "serverport":
                        this.maskTextBox.Text = strArray[1];
                        continue;

                    case "clientip":
                        this.portTextBox.Text = strArray[1];
                        continue;

                    case "clientport":
                        this.ipAddressBox.Text = strArray[1];
                        continue;

                    case "flag":
                        // Assignment, not comparison: 't' sets liveModeRadio, and the 'x' log flag
                        // is read only when 't' is present. Example: "flag#tcv".
                        if (this.liveModeRadio.Checked = strArray[1].Contains("t"))
                        {
                            this.traceCheckBox.Checked = strArray[1].Contains("x");
                        }
                        // These letters are read regardless of 't'.
                        this.mjpegCheckBox.Checked = strArray[1].Contains("c");
                        this.checkFramesCheckBox.Checked = strArray[1].Contains("v");
                        this.viewCheckBox.Checked = strArray[1].Contains("p");
                        continue;

                    case "viewmode":
                        {
                            int result = 0;
                            // Only 0–4 are applied, and other values are ignored without a
                            // message; "viewmode#0" also collapses the graph splitter.
                            if (int.TryParse(strArray[1], out result) && ((result >= 0) && (result <= 4)))
                            {
                                this.cameraComboBox.SelectedIndex = result;
                                if (result == 0)
                                {
                                    this.graphSplitter.SplitterDistance = 0;
                                }
                            }
                            continue;
                        }
                }
                this.LogMessage("Err2-" + str + ",ErrWord");
            }
            if (flag)
            {
                this.OnStartStopClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 終了前の処理
        /// </summary>
        ///
        /// <param name="a">送信元</param>
        /// <param name="b">イベント引数</param>
        private void FormClosingSaveSettings(object a, FormClosingEventArgs b)
        {
            try
            {
                // Closing during a capture cancels it, keeps the form open and sets closeRequested
                // instead of saving.
                if (this.captureWorker.IsBusy)
                {
                    this.CancelCapture(this, EventArgs.Empty);
                    b.Cancel = true;
                    this.closeRequested = true;
                }
                else
                {
                    Settings.Instance.FilenamePcap = this.pcapFileTextBox.Text;
                    // The lists are rebuilt from the text boxes of all StreamCount channels,
                    // replacing the loaded entries.
                    Settings.Instance.IPs.Clear();
                    Settings.Instance.MACs.Clear();
                    for (int i = 0; i < StreamCount; i++)
                    {
                        Settings.Instance.IPs.Add(this.channelData[i].textBoxIP.Text);
                        Settings.Instance.MACs.Add(this.channelData[i].textBoxMAC.Text);
                    }
                    // Combo index 0 saves IP, and any other index saves MAC.
                    Settings.Instance.DataFormat = this.dataFormatComboBox.SelectedIndex == 0 ? DataFormat.IP : DataFormat.MAC;
                    Settings.Instance.AdapterIndex = this.adapterComboBox.SelectedIndex;
                    // SelectedIndex is -1 when nothing is selected, and it is saved as 0.
                    if (Settings.Instance.AdapterIndex < 0)
                    {
                        Settings.Instance.AdapterIndex = 0;
                    }
                    Settings.Save(this.settingsFilePath);
                }
            }
            catch (Exception exception)
            {
                // Errors while saving are shown in a message box rather than logged.
                MessageBox.Show(exception.ToString());
            }
        }

        /// <summary>
        /// 待機状態の設定
        /// </summary>
        private void SetIdle(bool idle)
        {
            // Passing true enables the settings controls; refreshTimer runs only while not idle,
            // and the button text comes from one of two resource strings.
            this.radioGroup.Enabled = idle;
            this.pcapFileTextBox.Enabled = idle;
            this.applyButton.Enabled = idle;
            this.testButton.Enabled = idle;
            for (int i = 0; i < StreamCount; i++)
            {
                this.channelData[i].textBoxIP.Enabled = idle;
                this.channelData[i].textBoxMAC.Enabled = idle;
            }
            this.dataFormatComboBox.Enabled = idle;
            this.mjpegPathTextBox.Enabled = idle;
            this.stopButton.Enabled = idle;
            this.clearButton.Enabled = idle;
            this.resetButton.Enabled = idle;
            this.packetStatusLabel.Visible = idle;
            this.filterGroup.Enabled = idle;
            this.startStopButton.Text = !idle ? ProcessMemoryHelper.DecryptResourceString(14158) : ProcessMemoryHelper.DecryptResourceString(14144);
            this.refreshTimer.Enabled = !idle;
        }

        private void CancelCapture(object a, EventArgs b)
        {
            // Does nothing when no capture device is active.
            if (this.activeDevice != null)
            {
                // Cancelled first: closing the device ends the capture at once.
                this.captureWorker.CancelAsync();
                this.activeDevice.Close();
            }
        }

        /// <summary>
        /// パラメータに従い、グラフ表示を変更
        /// </summary>
        ///
        /// <param name="a"></param>
        private void AddGraphPoint(ImageData a)
        {
            // X is the image's time in microseconds since the first packet, and graphType picks
            // the Y value; any other graphType adds no point.
            switch (this.graphType)
            {
                case CaptureStatus.t1_Duration:
                    this.channelData[a.Index].GraphDataList.Add((double)a.Time, (double)a.Duration);
                    return;

                case CaptureStatus.t2_PacketCount:
                    this.channelData[a.Index].GraphDataList.Add((double)a.Time, (double)a.PacketCount);
                    return;

                case CaptureStatus.t3_FileSize:
                    this.channelData[a.Index].GraphDataList.Add((double)a.Time, (double)a.JpegLength);
                    return;
            }
        }

        private void ClearLogClick(object a, EventArgs b)
        {
            // Only the text box is cleared; logBuilder is left as it is.
            this.logTextBox.Clear();
        }
    }
}
