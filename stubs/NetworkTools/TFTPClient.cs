// Stand-in for the Talvalix.Genesis.NetworkTools TFTP client (not served by any registry): a TFTP
// write (RFC 1350) with the members FormCameraUpdate calls.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Talvalix.Genesis.NetworkTools
{
    public class TFTPClient
    {
        public enum Modes { Octet }

        /// <summary>Gets the bytes sent so far after each acknowledged block; false stops the transfer.</summary>
        public delegate bool tftpCallBack(int bytesSent);

        const int BlockSize = 512, Timeout = 1000, Retries = 5;
        const ushort OpWrq = 2, OpData = 3, OpAck = 4, OpError = 5;

        private readonly string host;
        private readonly int port;

        public TFTPClient(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        /// <summary>
        /// Sends the write request, then each 512-byte block (the last one shorter, possibly empty)
        /// once the previous one is acknowledged. A packet is sent again when no acknowledgement
        /// comes within the timeout; after the last try the SocketException is thrown. An error
        /// packet from the server is thrown as an IOException.
        /// </summary>
        public void Put(string remoteName, string localFile, Modes mode, tftpCallBack callBack)
        {
            byte[] data = File.ReadAllBytes(localFile);
            IPEndPoint server = new IPEndPoint(Dns.GetHostAddresses(host)[0], port);
            using (UdpClient udp = new UdpClient(server.AddressFamily))
            {
                udp.Client.ReceiveTimeout = Timeout;
                byte[] packet = Concat(Op(OpWrq), Encoding.ASCII.GetBytes(remoteName + "\0" + mode.ToString().ToLowerInvariant() + "\0"));
                IPEndPoint peer = server;
                for (int block = 0, offset = 0; ; block++)
                {
                    // The server answers from its own port (its transfer id); later packets go there.
                    peer = Exchange(udp, packet, peer, server.Address, (ushort)block);
                    if (block > 0)
                    {
                        offset += packet.Length - 4;
                        bool more = packet.Length - 4 == BlockSize;
                        if (callBack != null && !callBack(offset) && more)
                        {
                            Send(udp, Concat(Op(OpError), Op(0), Encoding.ASCII.GetBytes("Cancelled\0")), peer);
                            return;
                        }
                        if (!more)
                            return;
                    }
                    int size = Math.Min(BlockSize, data.Length - offset);
                    packet = Concat(Op(OpData), Op((ushort)(block + 1)), new byte[size]);
                    Buffer.BlockCopy(data, offset, packet, 4, size);
                }
            }
        }

        /// <summary>Sends the packet until the acknowledgement of the block arrives; returns its sender.</summary>
        private static IPEndPoint Exchange(UdpClient udp, byte[] packet, IPEndPoint peer, IPAddress server, ushort block)
        {
            for (int attempt = 1; ; attempt++)
            {
                Send(udp, packet, peer);
                try
                {
                    while (true)
                    {
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] reply = udp.Receive(ref from);
                        if (!from.Address.Equals(server) || reply.Length < 4 || (block > 0 && from.Port != peer.Port))
                            continue;
                        ushort op = (ushort)(reply[0] << 8 | reply[1]), number = (ushort)(reply[2] << 8 | reply[3]);
                        if (op == OpError)
                            throw new IOException("TFTP error " + number + ": " + Encoding.ASCII.GetString(reply, 4, reply.Length - 4).TrimEnd('\0'));
                        // A repeated acknowledgement of an earlier block is ignored.
                        if (op == OpAck && number == block)
                            return from;
                    }
                }
                catch (SocketException ex)
                {
                    if ((ex.SocketErrorCode != SocketError.TimedOut && ex.SocketErrorCode != SocketError.WouldBlock) || attempt == Retries)
                        throw;
                }
            }
        }

        private static void Send(UdpClient udp, byte[] packet, IPEndPoint peer)
        {
            udp.Send(packet, packet.Length, peer);
        }

        private static byte[] Op(ushort value)
        {
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        private static byte[] Concat(params byte[][] parts)
        {
            MemoryStream result = new MemoryStream();
            foreach (byte[] part in parts)
                result.Write(part, 0, part.Length);
            return result.ToArray();
        }
    }
}
