using System.Collections.Generic;
using System.IO;
using MJPEG;
using Xunit;

namespace MJPEG.Tests
{
    public class ReportFileTests
    {
        [Fact]
        public void ReportLinesReadBackAsImageInfoSortedByPacket()
        {
            string path = Path.GetTempFileName();
            var report = new ReportFile();
            report.Create(path);
            var image = new ImageData(100, 0) { Duration = 33, PacketCount = 7, PacketNumber = 50, JpegLength = 4000 };
            // Image 2 is written first, with packet 50; image 1 follows with packet 10, so only
            // the sort can put image 1 first.
            report.Write(2, 123456, image, 8000);
            // The same object is reused, so the assertions below also show that Write kept the
            // packet number it was given.
            image.PacketNumber = 10;
            report.Write(1, 100000, image, 0);
            report.Close();

            var infos = new List<ImageInfo>();
            using (StreamReader reader = File.OpenText(path))
            {
                // Skips the line before the column header.
                reader.ReadLine();
                Assert.Equal(ImageInfo.Header, reader.ReadLine());
                string line;
                while ((line = reader.ReadLine()) != null)
                    infos.Add(new ImageInfo(line));
            }
            infos.Sort();

            Assert.Equal(new[] { 1, 2 }, infos.ConvertAll(i => i.ImageNumber));
            ImageInfo last = infos[1];
            Assert.Equal(123456UL, last.TimeStamp);
            Assert.Equal(33, last.Duration);
            Assert.Equal(7, last.PacketCount);
            Assert.Equal(50, last.PacketNumber);
            Assert.Equal(4000, last.Size);
            // The last Write argument, 8000, comes back as PositionInMJPEG.
            Assert.Equal(8000L, last.PositionInMJPEG);
        }
    }
}
