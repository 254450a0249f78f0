// Stand-in for LivePcapDevice and LivePcapDeviceList of the modified SharpPcap that the program
// was written for (not served by any registry), built on SharpPcap 6: a LivePcapDevice is a
// LibPcapLiveDevice with a FIFO between the adapter and its OnPacketArrival subscribers;
// LivePcapDeviceList hands out one per adapter.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using SharpPcap.LibPcap;

namespace SharpPcap
{
    public class LivePcapDevice : LibPcapLiveDevice
    {
        private readonly Queue<KeyValuePair<PcapHeader, byte[]>> fifo = new Queue<KeyValuePair<PcapHeader, byte[]>>();
        private Thread deliveryThread;

        public LivePcapDevice(PcapInterface pcapInterface) : base(pcapInterface)
        {
            FIFO_BufferSize = 8 * 1024 * 1024;
        }

        /// <summary>Most bytes the FIFO holds; a captured packet that does not fit is dropped.</summary>
        public int FIFO_BufferSize { get; set; }

        /// <summary>Packets dropped because the FIFO was full.</summary>
        public uint FIFO_DroppedPackets { get; private set; }

        /// <summary>Bytes in the FIFO now.</summary>
        public int FIFO_BufferDataSize { get; private set; }

        /// <summary>Opens the adapter with an empty FIFO; an open adapter stays as it is.</summary>
        public override void Open(DeviceConfiguration configuration)
        {
            if (Opened)
            {
                return;
            }
            base.Open(configuration);
            lock (fifo)
            {
                fifo.Clear();
                FIFO_BufferDataSize = 0;
            }
        }

        /// <summary>Ends the capture, waits until the packets still queued are delivered, then closes the adapter.</summary>
        public override void Close()
        {
            lock (fifo)
            {
                threadCancellationTokenSource.Cancel();
                threadCancellationTokenSource = new CancellationTokenSource();
                while (deliveryThread != null && deliveryThread != Thread.CurrentThread)
                {
                    Monitor.Wait(fifo);
                }
            }
            base.Close();
        }

        /// <summary>Queues a captured packet instead of raising OnPacketArrival at once.</summary>
        protected override void SendPacketArrivalEvent(PcapHeader header, System.Span<byte> data)
        {
            lock (fifo)
            {
                if (FIFO_BufferDataSize + data.Length > FIFO_BufferSize)
                {
                    FIFO_DroppedPackets++;
                    return;
                }
                fifo.Enqueue(new KeyValuePair<PcapHeader, byte[]>(header, data.ToArray()));
                FIFO_BufferDataSize += data.Length;
                Monitor.PulseAll(fifo);
            }
        }

        /// <summary>
        /// Captures into the FIFO on a task of its own and hands the queued packets to
        /// OnPacketArrival on the thread that captures (Capture(-1) returns, or throws what a
        /// subscriber throws), until the capture has ended and the FIFO is empty.
        /// </summary>
        protected override void CaptureThread(CancellationToken cancellationToken)
        {
            lock (fifo)
            {
                deliveryThread = Thread.CurrentThread;
            }
            Task capture = Task.Run(() => base.CaptureThread(cancellationToken));
            try
            {
                while (true)
                {
                    KeyValuePair<PcapHeader, byte[]> packet;
                    lock (fifo)
                    {
                        while (fifo.Count == 0 && !capture.IsCompleted)
                        {
                            Monitor.Wait(fifo, 100);
                        }
                        if (fifo.Count == 0)
                        {
                            return;
                        }
                        packet = fifo.Dequeue();
                        FIFO_BufferDataSize -= packet.Value.Length;
                    }
                    base.SendPacketArrivalEvent(packet.Key, packet.Value);
                }
            }
            finally
            {
                lock (fifo)
                {
                    deliveryThread = null;
                    Monitor.PulseAll(fifo);
                }
            }
        }
    }

    public class LivePcapDeviceList : ReadOnlyCollection<LivePcapDevice>
    {
        private static LivePcapDeviceList instance;

        private LivePcapDeviceList(IList<LivePcapDevice> devices) : base(devices)
        {
        }

        /// <summary>The list shared by its callers, made on first use.</summary>
        public static LivePcapDeviceList Instance
        {
            get
            {
                lock (typeof(LivePcapDeviceList))
                {
                    return instance ?? (instance = New());
                }
            }
        }

        /// <summary>A fresh list, one new device per adapter.</summary>
        public static LivePcapDeviceList New()
        {
            var devices = new List<LivePcapDevice>();
            foreach (PcapInterface pcapInterface in PcapInterface.GetAllPcapInterfaces())
            {
                devices.Add(new LivePcapDevice(pcapInterface));
            }
            return new LivePcapDeviceList(devices);
        }
    }
}
