using System;

namespace MJPEG
{
    /// <summary>
    /// One line of a report file: the seven tab-separated columns that ReportFile.Write writes.
    /// Index is the channel, set by the reader. Sorts by packet number, the order of capture.
    /// </summary>
    public class ImageInfo : IComparable<ImageInfo>
    {
        public static readonly string Header = "Image Number\tTime Stamp\tDuration\tPacket Count\tPacket Number\tSize\tPosition";

        public ImageInfo(string line)
        {
            string[] columns = line.Split('\t');
            ImageNumber = int.Parse(columns[0]);
            TimeStamp = ulong.Parse(columns[1]);
            Duration = int.Parse(columns[2]);
            PacketCount = int.Parse(columns[3]);
            PacketNumber = int.Parse(columns[4]);
            Size = int.Parse(columns[5]);
            PositionInMJPEG = long.Parse(columns[6]);
        }

        public int Index { get; set; }
        public int ImageNumber { get; set; }
        public ulong TimeStamp { get; set; }
        public int Duration { get; set; }
        public int PacketCount { get; set; }
        public int PacketNumber { get; set; }
        public int Size { get; set; }
        public long PositionInMJPEG { get; set; }

        public int CompareTo(ImageInfo other)
        {
            return PacketNumber.CompareTo(other.PacketNumber);
        }
    }
}
