using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MJPEG;
using Xunit;

namespace MJPEG.Tests
{
    public class ImageDataTests
    {
        // A 64 x 48 JPEG, red on the left half and blue on the right.
        private static ImageData Frame(int bitmapMaxSize)
        {
            // The JPEG buffer holds 100000 bytes. bitmapMaxSize limits the decoded frame at 3
            // bytes per pixel, and 64 x 48 x 3 = 9216 fits exactly.
            var data = new ImageData(100000, bitmapMaxSize);
            using (var bitmap = new Bitmap(64, 48))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.FillRectangle(Brushes.Red, 0, 0, 32, 48);
                graphics.FillRectangle(Brushes.Blue, 32, 0, 32, 48);
                bitmap.Save(stream, ImageFormat.Jpeg);
                data.JpegLength = (int)stream.Length;
                stream.ToArray().CopyTo(data.JpegData, 0);
            }
            return data;
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void JpegDecodedAtDenominatorIntoTheRowsGetImageShows(int denom)
        {
            // With denominator 2 the frame decodes to 32 x 24.
            ImageData data = Frame(64 * 48 * 3);

            Assert.Equal("", data.DecodeJpeg(denom));
            Assert.Equal(64 / denom, data.Width);
            Assert.Equal(48 / denom, data.Height);
            var image = (Bitmap)data.GetImage();
            // The pixels sit two in from the edges, near the bottom, away from JPEG blur at the
            // colour border.
            Color left = image.GetPixel(2, data.Height - 2), right = image.GetPixel(data.Width - 2, data.Height - 2);
            Assert.True(left.R > 200 && left.B < 60, left.ToString());
            Assert.True(right.B > 200 && right.R < 60, right.ToString());
        }

        [Fact]
        public void FrameOfANewSizeIsDrawnInEachOfTheFourBitmaps()
        {
            ImageData data = Frame(64 * 48 * 3);
            data.DecodeJpeg(2);
            // Four calls, so each of the four bitmaps is drawn at 32 x 24 before the size changes.
            for (int i = 0; i < 4; i++)
                data.GetImage();
            data.DecodeJpeg(1);
            data.GetImage();
            Assert.Equal(new Size(64, 48), data.GetImage().Size);
        }

        [Fact]
        public void GarbageOrATooSmallBitmapLeavesNoSize()
        {
            ImageData data = Frame(64 * 48 * 3);
            data.DecodeJpeg(1);
            // Overwrites the JPEG with a byte pattern, so decoding fails and returns a message.
            for (int i = 0; i < data.JpegLength; i++)
                data.JpegData[i] = (byte)(i * 7);
            Assert.NotEqual("", data.DecodeJpeg(1));
            Assert.Equal(0, data.Width);
            Assert.Equal(0, data.Height);

            // One byte under 9216: decoding returns no error, yet sets no size.
            ImageData small = Frame(64 * 48 * 3 - 1);
            Assert.Equal("", small.DecodeJpeg(1));
            Assert.Equal(0, small.Width);
            Assert.Equal(0, small.Height);
        }
    }
}
