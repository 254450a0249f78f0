using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using MJPEG;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using System.Linq;
using System.Threading;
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
            // Upper-casing first lets one Replace strip every "0x" prefix. The expected array
            // shows each space-separated hex pair becomes one byte.
            byte[] bytes = Utils.ToByteArray(text.ToUpper().Replace("0X", ""));
            Assert.Equal(new byte[] { 0x0C, 0x04, 0x02, 0xAB, 0xCD, 0x05, 0x0C, 0x05, 0x00, 0x04, 0x00, 0xAB, 0xCD, 0x1A, 0x1A, 0x00, 0x50, 0x00, 0x45 }, bytes);
        }

        [Fact]
        public void DumpFileReadsBackWithTheSamePacketsAndTimes()
        {
            // GetTempFileName creates the file. Create must then write over it.
            string path = Path.GetTempFileName();
            // The microsecond parts 123456 and 5 check that both fields of the timestamp
            // round-trip. Bytes 12-13 of the first packet are EtherType 0x88B5.
            var sent = new[] {
                new RawCapture(LinkLayers.Ethernet, new PosixTimeval(1700000000, 123456), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0x88, 0xB5, 0xFF, 0xD8 }, null),
                new RawCapture(LinkLayers.Ethernet, new PosixTimeval(1700000001, 5), new byte[60], null)
            };
            var dump = new PCAPDump();
            // Closing a dump that was never created must leave it closed and not throw.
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

            // The file must record Ethernet as its link layer, or the packets are read back as
            // another type.
            Assert.Equal(LinkLayers.Ethernet, read[0].LinkLayerType);
            Assert.Equal(sent.Length, read.Count);
            for (int i = 0; i < sent.Length; i++)
            {
                Assert.Equal(sent[i].Data, read[i].Data);
                Assert.Equal(sent[i].Timeval, read[i].Timeval);
            }
        }

        // Background threads, so a hang fails the join below instead of the whole run.
        private static Thread[] Start(int count, ThreadStart work)
        {
            var threads = new Thread[count];
            for (int i = 0; i < count; i++)
            {
                threads[i] = new Thread(work) { IsBackground = true };
                threads[i].Start();
            }
            return threads;
        }

        private static void Join(Thread[] threads)
        {
            foreach (Thread thread in threads)
                Assert.True(thread.Join(10000));
        }

        [Fact]
        public void FramesPassFromPacketThreadToDecodeThreadsAndBack()
        {
            // Capacity 15 and no delay. The last argument is the delay in milliseconds, as the
            // delay test below shows.
            var buffer = new ImagaDataRingBuffer(15, 100, 0, 6, Stopwatch.StartNew(), null, 0);
            buffer.Reset();
            var seen = new List<int>();
            // Decode threads as ProcessImageQueue runs them: stream 0's frames are shown.
            Thread[] decoders = Start(3, () =>
            {
                ImageData image;
                while ((image = buffer.GetNextImage()) != null)
                {
                    lock (seen)
                        seen.Add(image.TotalImageNumber);
                    // True keeps a stream 0 frame as the shown one. The assert below shows that
                    // only one shown frame stays out of the pool at the end.
                    buffer.ReleaseImageData(image, image.Index == 0);
                }
            });
            // The packet thread as StartNewImage runs it for two streams, stopped right after the
            // last frame as at the end of a capture file.
            Join(Start(1, () =>
            {
                // Each stream holds one frame to fill from the start.
                var current = new[] { buffer.GetFreeImageData(), buffer.GetFreeImageData() };
                for (int n = 1; n <= 300; n++)
                {
                    // Odd numbers go to stream 1 and even numbers to stream 0.
                    int index = n % 2;
                    current[index].Index = index;
                    current[index].TotalImageNumber = n;
                    // The next frame is taken before the current one is handed over. This way each
                    // stream always holds a frame to fill.
                    ImageData next = buffer.GetFreeImageData();
                    buffer.SetNextImage(current[index]);
                    current[index] = next;
                }
                // Stop comes after the last SetNextImage. Decoders must still drain the queued
                // frames before they get null, since all 300 are expected.
                buffer.Stop();
            }));
            Join(decoders);

            Assert.Equal(Enumerable.Range(1, 300), seen.OrderBy(n => n));
            // Two frames stay with the streams and stream 0's shown frame stays out of the pool.
            Assert.Equal(15 - 2 - 1, buffer.FreeImageCount);
            // All 300 frames are set and released within the same second, so both rates count each
            // of them.
            Assert.Equal(300, buffer.FrameRateReceive);
            Assert.Equal(300, buffer.FrameRateDecode);
            buffer.Reset();
            Assert.Equal(buffer.Capacity, buffer.FreeImageCount);
            Assert.Equal(0, buffer.FrameRateReceive);
        }

        [Fact]
        public void StopReleasesWaitingDecodeThreadsWithNull()
        {
            var buffer = new ImagaDataRingBuffer(5, 10, 0, 6, Stopwatch.StartNew(), null, 0);
            var results = new List<ImageData>();
            Thread[] decoders = Start(2, () =>
            {
                ImageData image = buffer.GetNextImage();
                lock (results)
                    results.Add(image);
            });
            // This gives both threads time to block in GetNextImage. The empty list shows they
            // wait rather than return.
            Thread.Sleep(100);
            Assert.Empty(results);
            buffer.Stop();
            Join(decoders);
            // Each waiting thread gets exactly one null.
            Assert.Equal(new ImageData[] { null, null }, results);
        }

        [Fact]
        public void DelayHoldsEachFrameBackAndRatesCountTheLastSecond()
        {
            Stopwatch watch = Stopwatch.StartNew();
            // A delay of 1000 ms between setting a frame and handing it to a decoder.
            var buffer = new ImagaDataRingBuffer(5, 10, 0, 6, watch, null, 1000);
            ImageData frame = buffer.GetFreeImageData();
            Assert.Equal(4, buffer.FreeImageCount);
            long set = watch.ElapsedMilliseconds;
            buffer.SetNextImage(frame);
            // The receive rate counts a frame as soon as it is set, before any decode.
            Assert.Equal(1, buffer.FrameRateReceive);

            // GetNextImage holds the frame until at least 1000 ms after it was set.
            Assert.Same(frame, buffer.GetNextImage());
            Assert.True(watch.ElapsedMilliseconds - set >= 1000);
            // Once the frame was set more than a second ago, it has left the receive rate.
            Thread.Sleep(20);
            Assert.Equal(0, buffer.FrameRateReceive);
            // False returns the frame to the pool, so all 5 are free again.
            buffer.ReleaseImageData(frame, false);
            Assert.Equal(1, buffer.FrameRateDecode);
            Assert.Equal(5, buffer.FreeImageCount);
        }
    }
}
