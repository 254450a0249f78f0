/*
 * Returns the first index where byte a is directly followed by byte b before payloadLength, or -1
 * if the pair is absent.
 */
using System;
using PacketDotNet;

namespace MJPEG
{
    public static class BytesFinder
    {
     /// <summary>
     /// Searches a byte array for a specific 2 byte pattern.
     /// </summary>
        public static int Find2Bytes(byte[] array, byte a, byte b, int startIndex, int payloadLength)
        {
            while (true)
            {
                int i = Array.IndexOf<byte>(array, a, startIndex, payloadLength - startIndex);
                // A match at payloadLength - 1 would need its partner byte past the payload.
                if ((i == -1) || (i >= payloadLength - 1))
                    break;
                if (array[i + 1] == b)
                    return i;
                startIndex = i + 1;
            }
            return -1;
        }
    }
}
