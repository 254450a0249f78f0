//
//	class ReportFile
//

using System;
using System.IO;
using System.Text;

namespace MJPEG
{
 public class ReportFile
  {
   public
    ReportFile()
      {
      }
   /// <summary>
   /// Overwrites the file as UTF-16 text with the current time and ImageInfo.Header as its first
   /// lines; Write uses the writer opened here.
   /// </summary>
   public
    void
      Create( string filename )
      {
       writer = new StreamWriter( filename, false, Encoding.Unicode ) ;
       writer.WriteLine( System.DateTime.Now.ToString() ) ;
       writer.WriteLine( ImageInfo.Header ) ;
      }
   /// <summary>
   /// Each call adds one tab-separated line of seven values: the image count and timestamp passed
   /// in, four ImageData values, then mjpegPos.
   /// </summary>
   public
    void
      Write( int imageCount, ulong timestamp, ImageData imageData, long mjpegPos )
      {
       writer.WriteLine( string.Format(  "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}",
                                         imageCount,
                                         timestamp,
                                         imageData.Duration,
                                         imageData.PacketCount,
                                         imageData.PacketNumber,
                                         imageData.JpegLength,
                                         mjpegPos ) ) ;
      }
   /// <summary>
   /// Does nothing if Create was never called.
   /// </summary>
   public
    void
      Close() 
      {
       if( writer != null )
         {
          writer.Close() ;
         }
      }
   private
    StreamWriter
      writer ;
  }
}
