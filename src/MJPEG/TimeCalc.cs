using System;
using SharpPcap;
using System.Windows.Forms;

namespace MJPEG
{
   public static class TimeCalc
    {
        /// <summary>
        /// Converts the capture time of a packet to a microsecond precise value
        /// </summary>
        /// <returns>ulong timestamp value in microseconds</returns>
       public static UInt64 TotalMicroseconds(PosixTimeval time)
       {
           // For example, 12 s and 345 µs give 12000345 µs.
           return (time.Seconds * 1000000) + time.MicroSeconds;
       }
    }
}
