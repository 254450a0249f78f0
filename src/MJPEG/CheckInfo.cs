//
//	class CheckInfo
//

using System;

namespace MJPEG
{
 public class CheckInfo : IComparable<CheckInfo>
  {
   static
    CheckInfo()
      {
       // The three tab-separated column titles are in the same order that ToString writes and
       // Parse reads: image number, packet number, message.
       Header = "Frame Number\tPacket Number\tProblem" ;
      }
   public static
    string
      Header ;


   public
    int
      Index
      {
       get
         {
          return index ;
         }
       set
         {
          index = value ;
         }
      }
   public
    int
      TotalImageNumber
      {
       get
         {
          return totalImageNumber ;
         }
       set
         {
          totalImageNumber = value ;
         }
      }
   public
    int
      ImageNumber
      {
       get
         {
          return imageNumber ;
         }
       set
         {
          imageNumber = value ;
         }
      }
   public
    int
      PacketNumber
      {
       get
         {
          return packetNumber ;
         }
       set
         {
          packetNumber = value ;
         }
      }
   public
    string
      ErrorMessage 
      {
       get
         {
          return errorMessage ;
         }
       set
         {
          errorMessage = value ;
         }
      }

   /// <summary>
   /// Parse fills ImageNumber, PacketNumber and ErrorMessage from one tab-separated line and leaves
   /// Index and TotalImageNumber untouched. A line with other than three columns returns false and
   /// changes nothing. A non-numeric first or second column makes int.Parse throw instead of
   /// returning false. For the columns 12, 345 and "bad marker", it sets those three values and
   /// returns true.
   /// </summary>
   public
    bool 
    Parse( string line ) 
      {
       string[] columns = line.Split( '\t' ) ;

       if( columns.Length != 3 )
         {
          return false ;
         }

       ImageNumber = int.Parse( columns[0] ) ;
       PacketNumber = int.Parse( columns[1] ) ;
       ErrorMessage = columns[2] ;

       return true ;

      }
   public override string
    ToString()
      {
       return ImageNumber.ToString() + "\t" + PacketNumber.ToString() + "\t" + ErrorMessage ;
      }
   /// <summary>
   /// Orders by PacketNumber alone, so packet 5 against packet 9 gives -4 and sorts first; the
   /// other fields play no part.
   /// </summary>
   public int
    CompareTo( CheckInfo other )
      {
       return PacketNumber - other.PacketNumber ;
      }
   private int
    index,
    totalImageNumber,
    imageNumber,
    packetNumber ;
   private string
    errorMessage ;
  }
}
