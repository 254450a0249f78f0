using System;
using MJPEG;
using Xunit;

namespace MJPEG.Tests
{
    public class CheckInfoTests
    {
        [Fact]
        public void ParseReadsThreeColumnsAndRejectsOtherLines()
        {
            var info = new CheckInfo();
            Assert.True(info.Parse("12\t345\tDuration zu klein"));
            Assert.Equal(12, info.ImageNumber);
            Assert.Equal(345, info.PacketNumber);
            Assert.Equal("Duration zu klein", info.ErrorMessage);
            Assert.Equal("12\t345\tDuration zu klein", info.ToString());

            // Two or four tab-separated fields are refused, and a refused line leaves the earlier
            // values in place.
            Assert.False(info.Parse("7\t8"));
            Assert.False(info.Parse("7\t8\ta\tb"));
            Assert.Equal(12, info.ImageNumber);
            // The header line throws FormatException instead of returning false.
            Assert.Throws<FormatException>(() => info.Parse(CheckInfo.Header));
        }
    }
}
