/*
 * Three per-channel counters that make up one histogram bin.
 */
namespace MJPEG
{
    public struct RGB
    {
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }
}
