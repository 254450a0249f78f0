namespace MJPEG
{
    /// <summary>
    /// The capture options the main window collects before a capture starts.
    /// </summary>
    public class UserInput
    {
        public bool Check;
        public bool MJPEG;
        public bool Trace;
        public bool View;
        public bool PackageDump;
        public bool SearchSOI;
        public bool keepLast4Bytes;
        /// <summary>
        /// Starts at 1; every other field starts at its type's default.
        /// </summary>
        public int Denom = 1;
        public string FilenamePcap;

        public override string ToString()
        {
            // Lists every field; a null FilenamePcap shows as empty text.
            return "Check=" + Check + ", MJPEG=" + MJPEG + ", Trace=" + Trace + ", View=" + View + ", PackageDump=" + PackageDump
                + ", SearchSOI=" + SearchSOI + ", keepLast4Bytes=" + keepLast4Bytes + ", Denom=" + Denom + ", FilenamePcap=" + FilenamePcap;
        }
    }
}
