using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using MJPEG.Forms;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using Xunit;
using static MJPEG.Tests.Reflect;

namespace MJPEG.Tests
{
    public class ToolWindowTests
    {
        static void Set(object o, string name, string text)
        {
            // Setting Text raises the control's TextChanged handlers, as typing would.
            Get<Control>(o, name).Text = text;
        }

        /// <summary>Runs act while a timer closes each message box it opens; returns what the program logged.</summary>
        static string Logged(Action act)
        {
            string log = Path.GetTempFileName();
            Logger.Init(log);
            // Forms that were already open are left alone; only those opened by act are closed.
            var known = Application.OpenForms.Cast<Form>().ToList();
            // The Windows Forms timer ticks on the UI thread inside a modal box's message loop, so
            // it can close the box that is blocking act.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Except(known).ToList())
                        f.Close();
                };
                timer.Start();
                act();
            }
            Logger.Init(null);
            return File.ReadAllText(log);
        }

        static string WriteCapture(params EthernetPacket[] packets)
        {
            string path = Path.GetTempFileName();
            using (var writer = new CaptureFileWriterDevice(path, FileMode.Create))
            {
                writer.Open(LinkLayers.Ethernet);
                // The packets get timestamps of 1000 s, 1001 s and so on.
                uint second = 1000;
                foreach (EthernetPacket p in packets)
                    writer.Write(new RawCapture(LinkLayers.Ethernet, new PosixTimeval(second++, 0), p.Bytes, null));
            }
            return path;
        }

        static List<RawCapture> ReadCapture(string path)
        {
            var list = new List<RawCapture>();
            using (var reader = new CaptureFileReaderDevice(path))
            {
                reader.Open();
                while (reader.GetNextPacket(out PacketCapture e) == GetPacketStatus.PacketRead)
                    list.Add(e.GetPacket());
            }
            return list;
        }

        static EthernetPacket Udp(string srcMac, string src, string dst)
        {
            var udp = new UdpPacket(5000, 6000) { PayloadData = new byte[] { 1, 2, 3 } };
            var ip = new IPv4Packet(IPAddress.Parse(src), IPAddress.Parse(dst)) { PayloadPacket = udp };
            var eth = new EthernetPacket(PhysicalAddress.Parse(srcMac), PhysicalAddress.Parse("00-00-00-00-00-09"), EthernetType.IPv4) { PayloadPacket = ip };
            // Lengths are filled in before the checksums, because the checksums cover them.
            eth.UpdateCalculatedValues();
            ip.UpdateIPChecksum();
            udp.UpdateUdpChecksum();
            return eth;
        }

        [Fact]
        public void IpReplaceRewritesAddressesAndTimesAndReportsABadLine()
        {
            string input = WriteCapture(Udp("00-00-00-00-00-01", "10.0.0.1", "10.0.0.9"), Udp("00-00-00-00-00-09", "10.0.0.9", "10.0.0.1"));
            // With the input renamed to end in ".ip.cap", the output defaults to the original temp
            // path.
            File.Move(input, input + ".ip.cap");
            using (var form = new FormIP())
            {
                form.Show();
                // A name without ".ip.cap" leaves the output to be chosen.
                Set(form, "iFile", input);
                Assert.Equal("", Get<TextBox>(form, "oFile").Text);
                Set(form, "iFile", input + ".ip.cap");
                Assert.Equal(input, Get<TextBox>(form, "oFile").Text);
                Set(form, "iPs", "10.0.0.1 => 192.168.0.1\r\n\r\n10.0.0.2 => 10.0.0.3");
                Set(form, "mACs", "00-00-00-00-00-01 => 02-00-00-00-00-aa");
                Get<NumericUpDown>(form, "iSeconds").Value = 60;
                Click(form, "startButton_Click");
                // The button text goes back to "Start" when the run ends.
                Pump(() => Get<Button>(form, "startButton").Text == "Start");

                List<RawCapture> output = ReadCapture(input);
                // 1000 and 1001 shifted by the 60 seconds set above.
                Assert.Equal(new ulong[] { 1060, 1061 }, output.Select(r => r.Timeval.Seconds));
                var first = (EthernetPacket)output[0].GetPacket();
                var second = (EthernetPacket)output[1].GetPacket();
                Assert.Equal("0200000000AA", first.SourceHardwareAddress.ToString());
                Assert.Equal("192.168.0.1", ((IPv4Packet)first.PayloadPacket).SourceAddress.ToString());
                Assert.Equal("192.168.0.1", ((IPv4Packet)second.PayloadPacket).DestinationAddress.ToString());
                Assert.Equal("10.0.0.9", ((IPv4Packet)second.PayloadPacket).SourceAddress.ToString());
                Assert.True(((IPv4Packet)first.PayloadPacket).ValidIPChecksum && ((IPv4Packet)second.PayloadPacket).ValidIPChecksum);
                Assert.True(first.Extract<UdpPacket>().ValidUdpChecksum && second.Extract<UdpPacket>().ValidUdpChecksum);

                // "->" instead of "=>" is rejected, and the log names the line it is on.
                Set(form, "iPs", "10.0.0.1 => 192.168.0.1\r\n10.0.0.2 -> 10.0.0.3");
                Assert.Contains("Error in line:2", Logged(() => Click(form, "startButton_Click")));
            }
        }

        [Fact]
        public void CameraUpdateTriggersThenUploadsSizeCrcAndFirmware()
        {
            // tftpd-hpa stands in for the camera; it runs as nobody, so its directory is open to all.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Process.Start("chmod", "777 " + dir).WaitForExit();
            int tftpPort;
            // The OS picks a free port, which is freed again for tftpd when the probe is disposed.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                tftpPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            // -c lets the upload create a new file, and -L keeps the daemon in the foreground so
            // Kill stops it.
            var tftpd = Process.Start(new ProcessStartInfo("/usr/sbin/in.tftpd", "-L -l -a 127.0.0.1:" + tftpPort + " -c -s " + dir) { UseShellExecute = false });
            string firmware = Path.GetTempFileName();
            File.WriteAllText(firmware, "123456789");
            try
            {
                using (var camera = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                using (var form = new FormCameraUpdate())
                {
                    form.Show();
                    // An address that does not parse leaves the UDP message empty.
                    Set(form, "tbxIP", "127.0.0.x");
                    Assert.Equal("", Get<TextBox>(form, "tbxUdpMessage").Text);
                    Set(form, "tbxIP", "127.0.0.1");
                    Get<NumericUpDown>(form, "nudUDP_Port").Value = ((IPEndPoint)camera.Client.LocalEndPoint).Port;
                    Get<NumericUpDown>(form, "nudTFTP_port").Value = tftpPort;
                    Set(form, "tbxFilename", firmware + ".missing");
                    Click(form, "btnUpdate_Click");
                    Assert.Contains(".missing does not exist!", Get<TextBox>(form, "tbxLog").Text);

                    Set(form, "tbxFilename", firmware);
                    Click(form, "btnUpdate_Click");
                    // The upload is allowed up to 30 seconds.
                    Pump(() => Get<Button>(form, "btnUpdate").Text == "Update", 30);
                    Assert.Contains("Update finished", Get<TextBox>(form, "tbxLog").Text);

                    var from = new IPEndPoint(IPAddress.Any, 0);
                    // Receive fails after 5 s instead of hanging if no trigger arrived.
                    camera.Client.ReceiveTimeout = 5000;
                    // The trigger received on the camera's UDP port must match byte for byte.
                    Assert.Equal(new byte[] { 0x0C, 0x04, 0x02, 0xAB, 0xCD, 0x05, 0x0C, 0x05, 0x00, 0x04, 0x00, 0xAB, 0xCD, 0x1A, 0x01, 0x00, 0x50, 0x00, 0x45 },
                        camera.Receive(ref from));
                    // Size 9 big-endian, then CRC-16/ARC of "123456789" (0xBB3D), then the firmware.
                    Assert.Equal(new byte[] { 0, 0, 0, 9, 0xBB, 0x3D }.Concat(Encoding.ASCII.GetBytes("123456789")),
                        File.ReadAllBytes(Path.Combine(dir, "embUpdate.bin")));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so no daemon is left on the port.
                tftpd.Kill();
                tftpd.WaitForExit();
            }
        }

        [Fact]
        public void SendPcapReplaysACaptureOntoLoopback()
        {
            string input = WriteCapture(Udp("00-00-00-00-00-01", "127.0.0.1", "127.0.0.2"), Udp("00-00-00-00-00-02", "127.0.0.2", "127.0.0.1"));
            var seen = new List<string>();
            using (var lo = LibPcapLiveDeviceList.New().First(d => d.Name == "lo"))
            using (var form = new FormSendPcap())
            {
                lo.Open();
                // Both replayed packets are sent to port 6000.
                lo.Filter = "udp port 6000";
                // The handler runs on the capture thread, hence the lock shared with the wait
                // below.
                lo.OnPacketArrival += (s, e) => { lock (seen) seen.Add(((IPv4Packet)e.GetPacket().GetPacket().PayloadPacket).SourceAddress.ToString()); };
                lo.StartCapture();
                // An adapter that is gone by the time Go is pressed fails to open; the next run still sends.
                Ip("link add mjpgt2 type veth peer name mjpgt3");
                form.Show();
                // The form listed the adapters when it was shown, so mjpgt2 stays in the list
                // after the link is deleted.
                Ip("link del mjpgt2");
                var adapters = Get<ComboBox>(form, "comboBoxNetwork");
                Set(form, "textBoxFile", input);
                adapters.SelectedItem = adapters.Items.Cast<DeviceDescriptions.CaptureDeviceInfo>().First(i => i.GetDevice().Name == "mjpgt2");
                // Logged closes the error box that the failed open raises.
                Logged(() =>
                {
                    Click(form, "buttonGo_Click");
                    Pump(() => Get<Button>(form, "buttonGo").Text == "GO");
                });
                adapters.SelectedItem = adapters.Items.Cast<DeviceDescriptions.CaptureDeviceInfo>().First(i => i.GetDevice().Name == "lo");
                Click(form, "buttonGo_Click");
                Pump(() => Get<Button>(form, "buttonGo").Text == "GO");
                // Capture is asynchronous, so the test waits up to 5 s for both packets.
                Pump(() => { lock (seen) return seen.Count >= 2; }, 5);
                lo.StopCapture();
            }
            // The order of the sources shows that the replay kept the capture's order.
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, seen);
        }

        [Fact]
        public void CheckSettingsReturnsTheEditedLimits()
        {
            using (var form = new FormCheckSettings())
            {
                form.Show();
                Get<NumericUpDown>(form, "numericUpDownDurationMax").Value = 50;
                Get<NumericUpDown>(form, "numericUpDownDurationMin").Value = 30;
                Get<NumericUpDown>(form, "numericUpDownPacketCountMax").Value = 200;
                Get<NumericUpDown>(form, "numericUpDownPacketCountMin").Value = 5;
                Get<NumericUpDown>(form, "numericUpDownPcapPacketSize").Value = 40;
                // Check is built from the controls at the moment it is read.
                CheckSettings check = form.Check;
                // The size is entered in MiB, and 40 << 20 is 41,943,040 bytes.
                Assert.Equal(new[] { 50, 30, 200, 5, 40 << 20 },
                    new[] { check.DurationMax, check.DurationMin, check.PacketCountMax, check.PacketCountMin, check.PcapPacketSize });

                // Each bound limits its pair: the maximum cannot go below the minimum and back.
                Assert.Equal(30, Get<NumericUpDown>(form, "numericUpDownDurationMax").Minimum);
                Assert.Equal(50, Get<NumericUpDown>(form, "numericUpDownDurationMin").Maximum);

                // Each limit opens in its own control, a duration above the packet-count range too.
                form.Check = new CheckSettings { DurationMax = 5000, DurationMin = 2000, PacketCountMax = 300, PacketCountMin = 2, PcapPacketSize = 40 << 20 };
                check = form.Check;
                Assert.Equal(new[] { 5000, 2000, 300, 2 }, new[] { check.DurationMax, check.DurationMin, check.PacketCountMax, check.PacketCountMin });
            }
        }
    }
}
