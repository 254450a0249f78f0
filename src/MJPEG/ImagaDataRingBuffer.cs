using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;

namespace MJPEG
{
    /// <summary>
    /// A fixed pool of frames handed from the packet thread to the decode threads and back. The
    /// packet thread takes free frames and sets filled ones; the decode threads get them in the
    /// order set, each no earlier than the delay after it was set, and release them. A frame
    /// released as shown stays out of the pool while it is its stream's shown frame, because the
    /// shown image may still read its JPEG bytes; the stream's next shown frame frees it.
    /// </summary>
    public class ImagaDataRingBuffer
    {
        private readonly object sync = new object();
        private readonly ImageData[] images;
        private readonly ImageData[] shownImages;
        private readonly Queue<ImageData> freeImages = new Queue<ImageData>();
        private readonly Queue<ImageData> nextImages = new Queue<ImageData>();
        private readonly Queue<long> setTimes = new Queue<long>();
        private readonly Queue<long> receiveTimes = new Queue<long>();
        private readonly Queue<long> decodeTimes = new Queue<long>();
        private readonly Stopwatch stopwatch;
        /// <summary>
        /// Kept as given; nothing in the buffer sends on it.
        /// </summary>
        private readonly UdpClient udpClient;
        private readonly long delay;
        private bool stopped;

        /// <summary>
        /// count frames of jpegMaxSize and bitmapMaxSize bytes; streamCount streams, frame Index
        /// below it; delay in milliseconds of the stopwatch.
        /// </summary>
        public ImagaDataRingBuffer(int count, int jpegMaxSize, int bitmapMaxSize, int streamCount, Stopwatch stopwatch, UdpClient udpClient, long delay)
        {
            this.images = new ImageData[count];
            for (int i = 0; i < count; i++)
            {
                this.images[i] = new ImageData(jpegMaxSize, bitmapMaxSize);
            }
            this.shownImages = new ImageData[streamCount];
            this.stopwatch = stopwatch;
            this.udpClient = udpClient;
            this.delay = delay;
            this.Reset();
        }

        public int Capacity
        {
            get
            {
                return this.images.Length;
            }
        }

        public int FreeImageCount
        {
            get
            {
                lock (this.sync)
                {
                    return this.freeImages.Count;
                }
            }
        }

        /// <summary>
        /// Frames set in the last second.
        /// </summary>
        public int FrameRateReceive
        {
            get
            {
                return this.CountLastSecond(this.receiveTimes);
            }
        }

        /// <summary>
        /// Frames released in the last second.
        /// </summary>
        public int FrameRateDecode
        {
            get
            {
                return this.CountLastSecond(this.decodeTimes);
            }
        }

        /// <summary>
        /// Puts every frame back into the pool, forgets the queued and shown frames and the rates,
        /// and undoes Stop.
        /// </summary>
        public void Reset()
        {
            lock (this.sync)
            {
                this.freeImages.Clear();
                this.nextImages.Clear();
                this.setTimes.Clear();
                this.receiveTimes.Clear();
                this.decodeTimes.Clear();
                System.Array.Clear(this.shownImages, 0, this.shownImages.Length);
                foreach (ImageData image in this.images)
                {
                    this.freeImages.Enqueue(image);
                }
                this.stopped = false;
                Monitor.PulseAll(this.sync);
            }
        }

        /// <summary>
        /// Takes a frame from the pool, waiting while none is free; null when stopped with none
        /// free.
        /// </summary>
        public ImageData GetFreeImageData()
        {
            lock (this.sync)
            {
                while ((this.freeImages.Count == 0) && !this.stopped)
                {
                    Monitor.Wait(this.sync);
                }
                return (this.freeImages.Count > 0) ? this.freeImages.Dequeue() : null;
            }
        }

        public void SetNextImage(ImageData image)
        {
            lock (this.sync)
            {
                this.nextImages.Enqueue(image);
                this.setTimes.Enqueue(this.stopwatch.ElapsedMilliseconds);
                this.AddTime(this.receiveTimes);
                Monitor.PulseAll(this.sync);
            }
        }

        /// <summary>
        /// Waits for the oldest frame set and returns it once the delay since it was set has
        /// passed. After Stop the frames still queued come at once, then null.
        /// </summary>
        public ImageData GetNextImage()
        {
            lock (this.sync)
            {
                for (; ; )
                {
                    if (this.nextImages.Count > 0)
                    {
                        long wait = this.stopped ? 0 : (this.setTimes.Peek() + this.delay - this.stopwatch.ElapsedMilliseconds);
                        if (wait <= 0)
                        {
                            this.setTimes.Dequeue();
                            return this.nextImages.Dequeue();
                        }
                        Monitor.Wait(this.sync, (int)wait);
                    }
                    else if (this.stopped)
                    {
                        return null;
                    }
                    else
                    {
                        Monitor.Wait(this.sync);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a frame from a decode thread. A shown frame becomes its stream's shown frame
        /// and the one it replaces goes back to the pool.
        /// </summary>
        public void ReleaseImageData(ImageData image, bool shown)
        {
            lock (this.sync)
            {
                if (shown)
                {
                    ImageData previous = this.shownImages[image.Index];
                    this.shownImages[image.Index] = image;
                    image = previous;
                }
                if (image != null)
                {
                    this.freeImages.Enqueue(image);
                }
                this.AddTime(this.decodeTimes);
                Monitor.PulseAll(this.sync);
            }
        }

        /// <summary>
        /// Ends the run: waiting threads wake, and GetNextImage returns null once the queue is
        /// empty.
        /// </summary>
        public void Stop()
        {
            lock (this.sync)
            {
                this.stopped = true;
                Monitor.PulseAll(this.sync);
            }
        }

        private void AddTime(Queue<long> times)
        {
            times.Enqueue(this.stopwatch.ElapsedMilliseconds);
            this.CountLastSecond(times);
        }

        /// <summary>
        /// Drops the times older than one second and counts the rest.
        /// </summary>
        private int CountLastSecond(Queue<long> times)
        {
            lock (this.sync)
            {
                while ((times.Count > 0) && (times.Peek() <= this.stopwatch.ElapsedMilliseconds - 1000))
                {
                    times.Dequeue();
                }
                return times.Count;
            }
        }
    }
}
