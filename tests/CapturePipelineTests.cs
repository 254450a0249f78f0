using System.Collections.Generic;
using System.IO;
using MJPEG;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using Xunit;

namespace MJPEG.Tests
{
    public class CapturePipelineTests
    {
        [Fact]
        public void CameraTriggerTextBecomesItsBytes()
        {
            // The text FormCameraUpdate builds for a camera at x.x.x.26, prepared as its worker does.
            string text = "0x0C 0x04 0x02 0xAB 0xCD 0x05 0x0C 0x05 0x00 0x04 0x00 0xAB 0xCD 0x1A 0x1A 0x00 0x50 0x00 0x45";
            byte[] bytes = Utils.ToByteArray(text.ToUpper().Replace("0X", ""));
            Assert.Equal(new byte[] { 0x0C, 0x04, 0x02, 0xAB, 0xCD, 0x05, 0x0C, 0x05, 0x00, 0x04, 0x00, 0xAB, 0xCD, 0x1A, 0x1A, 0x00, 0x50, 0x00, 0x45 }, bytes);
        }

        [Fact]
        public void DumpFileReadsBackWithTheSamePacketsAndTimes()
        {
            string path = Path.GetTempFileName();
            var sent = new[] {
                new RawCapture(LinkLayers.Ethernet, new PosixTimeval(1700000000, 123456), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0x88, 0xB5, 0xFF, 0xD8 }, null),
                new RawCapture(LinkLayers.Ethernet, new PosixTimeval(1700000001, 5), new byte[60], null)
            };
            var dump = new PCAPDump();
            dump.Close();
            Assert.False(dump.IsOpened);
            dump.Create(path);
            Assert.True(dump.IsOpened);
            foreach (RawCapture packet in sent)
                dump.Write(packet);
            dump.Close();
            Assert.False(dump.IsOpened);

            var read = new List<RawCapture>();
            var reader = new CaptureFileReaderDevice(path);
            reader.Open(new DeviceConfiguration());
            while (reader.GetNextPacket(out PacketCapture capture) == GetPacketStatus.PacketRead)
                read.Add(capture.GetPacket());
            reader.Close();
            File.Delete(path);

            Assert.Equal(LinkLayers.Ethernet, read[0].LinkLayerType);
            Assert.Equal(sent.Length, read.Count);
            for (int i = 0; i < sent.Length; i++)
            {
                Assert.Equal(sent[i].Data, read[i].Data);
                Assert.Equal(sent[i].Timeval, read[i].Timeval);
            }
        }
    }
}
