//
//  class PCAPBuffer.
//

using System ;
using MiscUtil.Conversion ;
using PacketDotNet ;
using SharpPcap ;

namespace MJPEG
{

 /// <summary>
 /// Ring buffer of packets in pcap record form: a 16-byte little-endian header of seconds,
 /// microseconds and two copies of the data length, then the data. Before a new record overwrites
 /// the oldest records, those are handed to the callback as Ethernet captures.
 /// </summary>
 public class PCAPBuffer
  {
   public delegate void
    DataCallback( RawCapture packet ) ;
  public PCAPBuffer( int size )
    {
     readPos = -1 ;
     bufferSize = size ;
    }
  /// <summary>
  /// Reset must run before Write, since the constructor allocates no array. The extra 10,240 bytes
  /// hold a record that starts before bufferSize and runs past it, because wrapping is checked only
  /// after writing.
  /// </summary>
  public void
    Reset()
    {
     writePos = 0 ;
     readPos = -1 ;
     buffer = new byte[bufferSize + 10240] ;
    }
  public void
    Close()
    {
     buffer = null ;
    }
  public void
    Write( RawCapture packet, DataCallback callback )
    {
     int length = 16 + packet.Data.Length ;

     // readPos -1 means the buffer has not wrapped yet, so nothing is evicted. With writePos 0 and
     // readPos 40, a 100-byte packet needs 116 bytes, so records from 40 on are evicted until
     // readPos is at least 116.
     while( writePos <= readPos && writePos + length > readPos )
       {
        int packet_len = EndianBitConverter.Little.ToInt32( buffer, readPos + 8 ) ;

        if( callback != null )
          {
           byte[] data = new byte[packet_len] ;
           Array.Copy( buffer, readPos + 16, data, 0, packet_len ) ;

           PosixTimeval timeval = new PosixTimeval(  EndianBitConverter.Little.ToUInt32(  buffer, readPos + 0 ),
                                                     EndianBitConverter.Little.ToUInt32(  buffer, readPos + 4 ) ) ;

           RawCapture packet_temp = new RawCapture( LinkLayers.Ethernet, timeval, data ) ;
           callback( packet_temp ) ;
          }

        readPos += packet_len + 16 ;
        if( readPos >= bufferSize )
          {
           readPos = 0 ;
          }
       }

     EndianBitConverter.Little.CopyBytes( (uint)packet.Timeval.Seconds, buffer, writePos ) ;

     EndianBitConverter.Little.CopyBytes( (uint)packet.Timeval.MicroSeconds, buffer, writePos + 4 ) ;

     EndianBitConverter.Little.CopyBytes( packet.Data.Length, buffer, writePos + 8 ) ;

     EndianBitConverter.Little.CopyBytes( packet.Data.Length, buffer, writePos + 12 ) ;

     Array.Copy( packet.Data, 0, buffer, writePos + 16, packet.Data.Length ) ;

     writePos += length ;

     if( writePos >= bufferSize )
       {
        if( readPos == -1 )
          {
           readPos = 0 ;
          }

        writePos = 0 ;
       }
    }
  private int
   writePos ;
 
  private int
   readPos ;
 
  private int
   bufferSize ;
 
  private byte[]
   buffer ;
  }

}
