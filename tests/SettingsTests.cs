using System.Collections.Generic;
using System.IO;
using MJPEG;
using Xunit;

namespace MJPEG.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SaveThenLoadKeepsValuesAndAppliesDefaultsAndFloors()
        {
            string path = Path.GetTempFileName();
            // Settings is a shared singleton, so this test changes state that other code sees.
            Settings s = Settings.Instance;
            s.KernelBuffer = 5;
            s.FifoBuffer = 10;
            s.ImageBuffer = 30;
            s.IPs = new List<string> { "127.0.0.2" };
            s.MACs = null;
            s.DataFormat = DataFormat.MAC;
            s.AdapterIndex = 2;
            s.Camera = null;
            s.Check = new CheckSettings { DurationMax = 50, PcapPacketSize = 100 };
            Settings.Save(path);
            // Changed after saving, so reading back 10 proves that Load replaced the value.
            s.FifoBuffer = 99;

            Settings.Load(path);
            // Read again because Load may replace Instance.
            s = Settings.Instance;
            // 5 was saved and 50 comes back: a value below the floor is raised.
            Assert.Equal(50, s.KernelBuffer);
            Assert.Equal(10, s.FifoBuffer);
            Assert.Equal(30, s.ImageBuffer);
            Assert.Equal(new[] { "127.0.0.2" }, s.IPs);
            // A null list saved comes back empty.
            Assert.Empty(s.MACs);
            Assert.Equal(DataFormat.MAC, s.DataFormat);
            Assert.Equal(2, s.AdapterIndex);
            Assert.Equal(69, s.Camera.SoftwareUpdate.TFTP_Port);
            Assert.Equal("Duration: 50 - 20, PacketCount: 100 - 10", s.Check.ToString());
            // 100 was saved and is raised to 31457280, which is 30 × 1,048,576.
            Assert.Equal(31457280, s.Check.PcapPacketSize);
            File.Delete(path);
        }
    }
}
