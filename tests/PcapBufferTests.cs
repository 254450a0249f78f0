using System.Collections.Generic;
using MJPEG;
using PacketDotNet;
using SharpPcap;
using Xunit;

namespace MJPEG.Tests
{
    public class PcapBufferTests
    {
        [Fact]
        public void PacketsOverwrittenAfterTheWrapGoToTheCallbackWithTheirTimes()
        {
            // Each record is a 16-byte header and 84 data bytes, so three fill the 300 bytes.
            var buffer = new PCAPBuffer(300);
            buffer.Reset();
            var handed = new List<RawCapture>();
            for (uint i = 0; i < 5; i++)
            {
                var data = new byte[84];
                data[0] = (byte)i;
                buffer.Write(new RawCapture(LinkLayers.Ethernet, new PosixTimeval(1000 + i, 10 * i), data, null), handed.Add);
                // From the fourth write on, each write hands over the record it overwrites, so
                // five writes hand over two.
                Assert.Equal(i < 3 ? 0 : (int)i - 2, handed.Count);
            }

            for (uint i = 0; i < 2; i++)
            {
                // Handed records keep their own times and bytes: records 0 and 1, in the order
                // written.
                Assert.Equal(1000 + i, handed[(int)i].Timeval.Seconds);
                Assert.Equal(10 * i, handed[(int)i].Timeval.MicroSeconds);
                Assert.Equal(84, handed[(int)i].Data.Length);
                Assert.Equal(i, handed[(int)i].Data[0]);
            }
        }
    }
}
