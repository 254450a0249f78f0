using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using MJPEG;
using PacketDotNet;
using SharpPcap;
using Xunit;

namespace MJPEG.Tests
{
    // Sends on the loopback adapter "lo" (needs root); the adapter captures what is sent on it.
    public class ScriptClassTests : IDisposable
    {
        /// <summary>
        /// First throws if there is no adapter named "lo", failing every test here in the
        /// constructor.
        /// </summary>
        private readonly LivePcapDevice lo = LivePcapDeviceList.New().First(d => d.Name == "lo");
        private readonly List<string> lines = new List<string>();
        private readonly ScriptClass script;

        public ScriptClassTests()
        {
            // Not promiscuous, with a 50 ms read timeout.
            lo.Open(DeviceModes.None, 50);
            // Every line the script reports lands in lines.
            script = new ScriptClass(lo, lines.Add);
        }

        public void Dispose()
        {
            lo.Close();
        }

        [Fact]
        public void UdpFrameSentIsCapturedAsTheReplyAndChecked()
        {
            // The frame sent goes to port 40001, so its own captured copy is taken as the reply.
            lo.Filter = "udp port 40001";
            // The expected "CD" differs from the captured "AB", so one line is logged with the
            // name, the expectation and the payload actually seen.
            script.SendUdpPacket("udp", "127.0.0.1", "127.0.0.1", 40000, 40001, new byte[] { 0xAB }, "CD", 2000, "00-00-00-00-00-00");
            string line = Assert.Single(lines);
            Assert.StartsWith("udp", line);
            Assert.Contains("CD", line);
            Assert.EndsWith("AB", line);

            // When the expectation matches the captured payload, nothing is logged and the count
            // stays at one.
            script.SendUdpPacket("udp", "127.0.0.1", "127.0.0.1", 40000, 40001, new byte[] { 0xAB }, "AB", 2000, "00-00-00-00-00-00");
            Assert.Single(lines);
        }

        [Fact]
        public void RawFrameSentIsCapturedAndChecked()
        {
            // Only this EtherType is captured, so other loopback traffic is never taken for the
            // reply.
            lo.Filter = "ether proto 0x88b5";
            // The reply, with the addresses reversed, is captured before the frame sent itself.
            lo.SendPacket(new EthernetPacket(PhysicalAddress.Parse("020000000002"), PhysicalAddress.Parse("020000000001"), (EthernetType)0x88B5) { PayloadData = new byte[] { 0xCD } });
            var frame = new EthernetPacket(PhysicalAddress.Parse("020000000001"), PhysicalAddress.Parse("020000000002"), (EthernetType)0x88B5) { PayloadData = new byte[] { 0xAB } };

            Assert.Null(script.SendRawPacket("raw", frame.Bytes, "EF", 300));
            string line = Assert.Single(lines);
            Assert.StartsWith("raw", line);
            Assert.Contains("EF", line);
            Assert.EndsWith("CD", line);
        }

        [Fact]
        public void EthernetReplyThatDoesNotMatchAndTimeoutAreReported()
        {
            lo.Filter = "ether proto 0x88b5";
            var reply = new EthernetPacket(PhysicalAddress.Parse("020000000002"), PhysicalAddress.Parse("020000000001"), (EthernetType)0x88B5) { PayloadData = new byte[] { 0xCD } };
            lo.SendPacket(reply);

            // The first call takes the queued "CD" frame and logs the mismatch.
            script.SendEthernetPacket("eth", "02-00-00-00-00-01", "02-00-00-00-00-02", 0x88B5, new byte[] { 0xAB }, "AB", 2000);
            // The second call gets no reply within 300 ms and logs a timeout line.
            script.SendEthernetPacket("eth2", "02-00-00-00-00-01", "02-00-00-00-00-02", 0x88B5, new byte[] { 0xAB }, "AB", 300);

            Assert.Equal(2, lines.Count);
            // "eth" also prefixes "eth2", so lines[1] is checked for "eth2" separately.
            Assert.StartsWith("eth", lines[0]);
            Assert.EndsWith("CD", lines[0]);
            Assert.StartsWith("eth2", lines[1]);
            Assert.Contains("AB", lines[1]);
            Assert.EndsWith("timeout", lines[1]);
        }
    }
}
