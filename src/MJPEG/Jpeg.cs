/*
 * Provides a write-only output file for frame bytes and a helper that runs one worker delegate on
 * several background threads. MJpegFile needs Create called before Write or Position, and
 * ThreadHandler needs Start called before Wait joins the threads.
 */
namespace MJPEG
{
    using System.Collections.Generic;
    using System.Threading;
    using System.IO;

    public class MJpegFile
    {
        private FileStream stream;

        public void Close()
        {
            if (this.stream != null)
            {
                this.stream.Close();
            }
        }

        public void Create(string filename)
        {
            // FileShare.Read lets other readers open the file while it is being written.
            stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read, Settings.FileBufferSize);
        }

        public long Position
        {
            get
            {
                return this.stream.Position;
            }
        }

        public void Write(byte[] data, int count)
        {
            this.stream.Write(data, 0, count);
        }

    }


    public class ThreadHandler
    {
        private ThreadStart worker;
        private List<Thread> threads = new List<Thread>();

        public ThreadHandler(ThreadStart threadStart)
        {
            this.worker = threadStart;
        }

        public void Start(int count)
        {
            // Drops threads from an earlier Start, so Wait joins only this batch; a count of 0
            // starts none, and Wait then returns at once.
            this.threads.Clear();
            for (int i = 0; i < count; i++)
            {
                Thread thread = new Thread(this.worker);
                // Background threads do not keep the process alive if it ends before Wait.
                thread.IsBackground = true;
                this.threads.Add(thread);
                thread.Start();
            }
        }

        public void Wait()
        {
            foreach (Thread thread in this.threads)
            {
                thread.Join();
            }
        }
    }
}
