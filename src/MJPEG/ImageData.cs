/*
 * Holds one video frame as compressed JPEG bytes and as decoded 24-bit pixel rows, along with
 * counters for its packets and timing. A caller fills JpegData, sets JpegLength and calls
 * DecodeJpeg, which fills BitmapData and sets Width and Height. GetImage and GetHistogram then
 * read BitmapLength bytes of those pixels. Width and Height live in clientRect, and changing
 * either one flags _sizeChanged so that GetImage builds new bitmaps. Reset clears the size, length
 * and counters but keeps both byte arrays for the next frame.
 */
namespace MJPEG
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;

    public class ImageData
    {
        /// <summary>
        /// Starts true so the first GetImage builds a bitmap, and is set again by the Width or
        /// Height setters only when a value actually changes.
        /// </summary>
        private bool _sizeChanged = true;
        /// <summary>
        /// Slot of buffers that the next GetImage fills, kept in 0..3.
        /// </summary>
        private byte bufferIndex;
        /// <summary>
        /// Each ImageData walks through four bitmaps of its own, so a bitmap handed out stays this
        /// frame's picture while the next frames are drawn.
        /// </summary>
        private Bitmap[] buffers = new Bitmap[MaxBuffers];
        /// <summary>
        /// Holds the frame size and also serves as the LockBits rectangle at origin 0,0; it starts
        /// at 1 by 1.
        /// </summary>
        private Rectangle clientRect = new Rectangle(0, 0, 1, 1);
        private static object drawSync = new object();
        private int index;
        private int packetNumber;
        private int imageNumber;
        private int totalImageNumber;
        private int jpegLength;
        private ulong time;
        private int packetCount;
        private int duration;
        private const int MaxBuffers = 4;
        private byte[] jpegData;
        private byte[] bitmapData;

        /// <summary>
        /// Both arrays are allocated once here at fixed capacity and never resized, so a frame
        /// whose scaled rows exceed bitmapMaxSize is left with size 0.
        /// </summary>
        public ImageData(int jpegMaxSize, int bitmapMaxSize)
        {
            this.JpegData = new byte[jpegMaxSize];
            this.BitmapData = new byte[bitmapMaxSize];
        }

        /// <summary>
        /// Counts how many pixels have each red, green and blue level from 0 to 255. A 24-bit
        /// bitmap stores a pixel as blue, green, red, so i + 2 is red: bytes 10, 20, 30 add one to
        /// histogram[30].R, [20].G and [10].B. RGB is a struct, but indexing an array element
        /// updates it in place. With Width or Height 0, every count stays 0.
        /// </summary>
        public RGB[] GetHistogram()
        {
            RGB[] histogram = new RGB[0x100];
            for (int i = 0; i < this.BitmapLength; i += 3)
            {
                histogram[this.BitmapData[i + 2]].R++;
                histogram[this.BitmapData[i + 1]].G++;
                histogram[this.BitmapData[i]].B++;
            }
            return histogram;
        }

        public Image GetImage()
        {
            Bitmap bitmap = null;
            // A size of 0 means the frame was not decoded or did not fit, so a fresh image is
            // decoded straight from the JPEG bytes, outside the bitmap ring.
            if ((this.Width == 0) || (this.Height == 0))
            {
                return Image.FromStream(new MemoryStream(this.JpegData, 0, this.JpegLength), false, false);
            }
            // _sizeChanged is cleared after only this slot is rebuilt, so the Size comparison
            // below is what catches the other three slots still sized for an earlier frame.
            bitmap = buffers[this.bufferIndex];
            // A bitmap is built only when the slot is empty, the frame size has changed or the slot
            // holds a bitmap of another size.
            if (this._sizeChanged || (bitmap == null) || (bitmap.Size != this.clientRect.Size))
            {
                buffers[this.bufferIndex] = new Bitmap(this.Width, this.Height, PixelFormat.Format24bppRgb);
                bitmap = buffers[this.bufferIndex];
                this._sizeChanged = false;
            }
            // Advances the ring before filling (0, 1, 2, 3, 0), so a returned bitmap is
            // overwritten by the fourth GetImage call after it.
            this.bufferIndex = (byte)(this.bufferIndex + 1);
            this.bufferIndex = (byte)(this.bufferIndex % MaxBuffers);
            // Copies BitmapLength bytes into the locked pixels from the first row onward, then
            // unlocks before returning so callers can draw the bitmap.
            BitmapData lockedBits = bitmap.LockBits(this.clientRect, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            Marshal.Copy(this.BitmapData, 0, lockedBits.Scan0, this.BitmapLength);
            bitmap.UnlockBits(lockedBits);
            return bitmap;
        }

        /// <summary>
        /// Decodes JpegData[0..JpegLength) at 1/denom of its size into BitmapData, in the row
        /// layout of a 24-bit bitmap, and sets Width and Height. Returns "" or the decoder's
        /// message; Width and Height are 0 when the frame does not decode or does not fit.
        /// </summary>
        public string DecodeJpeg(int denom)
        {
            try
            {
                // Rounds the scaled size up so no side drops to 0: a 640 by 480 frame with denom 3
                // gives 214 by 160. A denom of 0 throws, and the catch turns that into a message.
                using (Image jpeg = Image.FromStream(new MemoryStream(this.JpegData, 0, this.JpegLength)))
                using (Bitmap scaled = new Bitmap(jpeg, (jpeg.Width + denom - 1) / denom, (jpeg.Height + denom - 1) / denom))
                {
                    BitmapData rows = scaled.LockBits(new Rectangle(Point.Empty, scaled.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    // Stride is each row's byte count padded to a multiple of 4, so the check
                    // covers the whole locked block; when it does not fit, nothing is copied.
                    bool fits = rows.Stride * rows.Height <= this.BitmapData.Length;
                    if (fits)
                    {
                        Marshal.Copy(rows.Scan0, this.BitmapData, 0, rows.Stride * rows.Height);
                    }
                    scaled.UnlockBits(rows);
                    // Set through the properties so that a changed size flags the bitmap ring for
                    // rebuilding.
                    this.Width = fits ? scaled.Width : 0;
                    this.Height = fits ? scaled.Height : 0;
                }
                return "";
            }
            catch (Exception exception)
            {
                this.Width = 0;
                this.Height = 0;
                return exception.Message;
            }
        }

        /// <summary>
        /// Index, the packet and image numbers, Time and both byte arrays keep their values.
        /// </summary>
        public void Reset()
        {
            this.PacketCount = 0;
            this.Duration = 0;
            this.JpegLength = 0;
            this.Width = 0;
            this.Height = 0;
        }

        /// <summary>
        /// Packed count of 3 bytes per pixel with no row padding: 214 by 160 gives 102720.
        /// </summary>
        public int BitmapLength
        {
            get
            {
                return ((this.Width * this.Height) * 3);
            }
        }

        public byte[] BitmapData
        {
            get
            {
                return this.bitmapData;
            }
            private set
            {
                this.bitmapData = value;
            }
        }

        public int Duration
        {
            get
            {
                return this.duration;
            }
            set
            {
                this.duration = value;
            }
        }

        /// <summary>
        /// Only a different value sets _sizeChanged, so assigning the same height leaves the
        /// bitmaps in place.
        /// </summary>
        public int Height
        {
            get
            {
                return this.clientRect.Height;
            }
            set
            {
                if (value != this.clientRect.Height)
                {
                    this.clientRect.Height = value;
                    this._sizeChanged = true;
                }
            }
        }

        /// <summary>
        /// Only the first JpegLength bytes of this buffer form the current frame.
        /// </summary>
        public byte[] JpegData
        {
            get
            {
                return this.jpegData;
            }
            private set
            {
                this.jpegData = value;
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        public int PacketNumber
        {
            get
            {
                return this.packetNumber;
            }
            set
            {
                this.packetNumber = value;
            }
        }
        public int ImageNumber
        {
            get
            {
                return this.imageNumber;
            }
            set
            {
                this.imageNumber = value;
            }
        }
        public int TotalImageNumber
        {
            get
            {
                return this.totalImageNumber;
            }
            set
            {
                this.totalImageNumber = value;
            }
        }

        public int JpegLength
        {
            get
            {
                return this.jpegLength;
            }
            set
            {
                this.jpegLength = value;
            }
        }

        public int PacketCount
        {
            get
            {
                return this.packetCount;
            }
            set
            {
                this.packetCount = value;
            }
        }

        public ulong Time
        {
            get
            {
                return this.time;
            }
            set
            {
                this.time = value;
            }
        }

        /// <summary>
        /// As with Height, only a changed width flags the bitmaps for rebuilding.
        /// </summary>
        public int Width
        {
            get
            {
                return this.clientRect.Width;
            }
            set
            {
                if (value != this.clientRect.Width)
                {
                    this.clientRect.Width = value;
                    this._sizeChanged = true;
                }
            }
        }
    }
}
