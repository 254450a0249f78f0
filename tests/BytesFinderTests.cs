using MJPEG;
using Xunit;

namespace MJPEG.Tests
{
    public class BytesFinderTests
    {
        [Fact]
        public void Find2BytesFindsThePairOnlyWithinTheRange()
        {
            byte[] data = { 0xFF, 0xD8, 0xFF, 0x00, 0xFF, 0xD9 };
            Assert.Equal(0, BytesFinder.Find2Bytes(data, 0xFF, 0xD8, 0, data.Length));
            Assert.Equal(4, BytesFinder.Find2Bytes(data, 0xFF, 0xD9, 0, data.Length));
            Assert.Equal(-1, BytesFinder.Find2Bytes(data, 0xFF, 0xD8, 1, data.Length));
            // An 0xFF in the last position of the range is not a match, even when the array goes on.
            Assert.Equal(-1, BytesFinder.Find2Bytes(data, 0xFF, 0xD9, 0, 5));
            Assert.Equal(-1, BytesFinder.Find2Bytes(data, 0xD9, 0xD9, 0, data.Length));
        }
    }
}
