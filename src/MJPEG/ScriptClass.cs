using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using PacketDotNet;
using SharpPcap;
using System.Threading;
using System.Text.RegularExpressions;
using MemoryAccess;

namespace MJPEG
{
    /// <summary>
    /// Defines procedures for sending test packets and checking the responses.
    /// </summary>
    public class ScriptClass
    {
        /// <summary>NIC infomation.</summary>
        public LivePcapDevice liveDevice;

        /// <summary>
        /// Write invokes this callback, so a null callback makes every Write throw
        /// NullReferenceException.
        /// </summary>
        private MethodString _callBack;
        /// <summary>
        /// All send methods share this one stopwatch, so calls on the same instance must not
        /// overlap.
        /// </summary>
        private Stopwatch   _watch;

        /// <summary>
        /// Initializes the ScriptClass with the liveDevice for sending/receiving packets
        /// and the callback method for writing messages to the display feed back window.
        /// </summary>
        /// <param name="liveDevice">the device used to send and receive packets.</param>
        /// <param name="callBack">the method that writes messages to the display.</param>
        public ScriptClass(LivePcapDevice liveDevice, MethodString callBack)
        {
            _watch = new Stopwatch();
            this.liveDevice = liveDevice;
            _callBack = callBack;
        }

        /// <summary>
        /// Writes a message to the display through the callback.
        /// </summary>
        /// <param name="str">is the string to be written.</param>
        public void Write(string str)
        {
            _callBack(str);
        }

        /// <summary>
        /// Creates and sends a UDP packet with the specified headers and expects a response.
        ///
        /// The packets source IP and portnumber is defined in sourceIP, portSource.
        ///
        /// The packets destination IP and portnumber is defined in targetIP, portDest.
        /// The response is expected from targetIP to sourceIP.
        ///
        /// @prototype	public string SendUdpPacket(string name, string sourceIP, string targetIP, ushort portSource, ushort portDest, byte[] sendData, string expect, uint timeout );
        /// @prototype	public string SendUdpPacket(string name, string sourceIP, string targetIP, ushort portSource, ushort portDest, byte[] sendData, string expect, uint timeout, string destHwAddress);
        /// </summary>
        /// <param name="name">      is the name of a specified header to see in packet display list.</param>
        /// <param name="sourceIP">  IP address of the device.</param>
        /// <param name="targetIP">  IP address of the External system device defining an expect response.</param>
        /// <param name="portSource">UDP port number of the device expect response will be on.</param>
        /// <param name="portDest">  UDP port number of the External system defining an expect response.</param>
        /// <param name="sendData">  packet data with options to be transferred in the package.</param>
        /// <param name="expect">    string defining the packet sent by the External system device being tested.
        /// If expect = “” string then no response packet is looked for on UDP packet received back.</param>
        /// <param name="timeout">   the number of msec to wait for the defined expect response.</param>
        /// <param name="destHwAddress">the destination MAC address</param>
        public string SendUdpPacket(string name, string sourceIP, string targetIP, ushort portSource,
            ushort portDest, byte[] sendData, string expect, uint timeout)
        {
            // Forwards to the full overload with a fixed default destination MAC address.
            return SendUdpPacket(name, sourceIP, targetIP, portSource, portDest,sendData, expect, timeout,ProcessMemoryHelper.DecryptResourceString(6232));
        }

        public string SendUdpPacket(string name, string sourceIP, string targetIP, ushort portSource,
            ushort portDest, byte[] sendData, string expect, uint timeout, string destHwAddress)
        {
            try
            {
                PhysicalAddress destination = PhysicalAddress.Parse(destHwAddress);
                IPAddress source = IPAddress.Parse(sourceIP);
                IPAddress target = IPAddress.Parse(targetIP);
                PacketDotNet.IPv4Packet ip;
                UdpPacket udp;

                  // The frame's source is the capturing NIC's own MAC, so replies are addressed
                  // back to this interface.
                  EthernetPacket frame = new EthernetPacket(
                      liveDevice.Interface.MacAddress ,destination, EthernetType.IPv4  );
                  frame.Type = EthernetType.IPv4;

                ip = new PacketDotNet.IPv4Packet(source, target);
                udp = new UdpPacket(portSource, portDest);

                ip.Version = IPVersion.IPv4;
                udp.PayloadData = sendData;

                // The UDP checksum covers the IPv4 pseudo-header, so the UDP packet must be
                // attached to its IP parent before the checksum is computed.
                ip.PayloadPacket = udp;
                frame.PayloadPacket = ip;
                udp.UpdateUdpChecksum();
                // The IP checksum is updated last, after the header and payload are complete.
                ip.UpdateIPChecksum();

                // The frame is sent before the stopwatch starts, so the timeout counts only the
                // wait for a reply.
                liveDevice.SendPacket(frame);
                // An empty expect sends without waiting: no reply is read and nothing is checked.
                if (expect == "")
                    return null;
                _watch.Reset();
                _watch.Start();

                // This stays "timeout" when no matching reply arrives in time. Check receives it
                // like any other received text.
                string received = @"timeout";
                // Elapsed time is tested only between reads. Frames that are not IPv4 UDP from
                // target to source are skipped but still use up the time.
                while (_watch.ElapsedMilliseconds < timeout)
                {
                    RawCapture raw = liveDevice.GetNextPacket(out PacketCapture e) == GetPacketStatus.PacketRead ? e.GetPacket() : null;
                    if (raw != null)
                    {
                        EthernetPacket etherPacket = PacketDotNet.Packet.ParsePacket(raw.LinkLayerType, raw.Data) as EthernetPacket;
                        if (etherPacket != null)
                        {
                            ip = etherPacket.PayloadPacket as PacketDotNet.IPv4Packet;
                            if (ip != null)
                            {
                                udp = ip.PayloadPacket as UdpPacket;
                                // Only the IP addresses are matched here; the UDP ports are not
                                // compared.
                                if (udp != null && ip.DestinationAddress.Equals(source) && ip.SourceAddress.Equals(target))
                                {
                                    received = DataConverter.bytes2string(udp.PayloadData, ProcessMemoryHelper.DecryptResourceString(6278));
                                    break;
                                }
                            }
                        }
                    }
                }
                _watch.Stop();
                Check(name, expect, received);
            }
            catch (Exception e)
            {
                // Any exception from parsing, sending or checking is written to the display. The
                // method returns null on every path.
                Write(e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Allows the sending of packets of any type. This method deals in raw hex style
        /// packets directly allowing for send of custom format packets.
        ///
        /// @prototype	public string SendRawPacket(string name, byte[] data, string expect, uint timeout);
        /// </summary>
        /// <param name="name">   the name of packet to show in the list panel.</param>
        /// <param name="data">   the raw packet bytes sent to the External system device for being tested.</param>
        /// <param name="expect"> string defining the packet expected to be returned.</param>
        /// <param name="timeout">the number of msec to wait for the defined expect response(incase External
        /// system takes longer to setup connection.</param>
        public string SendRawPacket(string name, byte[] data, string expect, uint timeout)
        {
            try
            {
                // data must hold a whole Ethernet frame that Packet.ParsePacket can read.
                Packet packet = Packet.ParsePacket(LinkLayers.Ethernet, data);
                liveDevice.SendPacket(packet);
                if (expect == "")
                    return null;
                _watch.Reset();
                _watch.Start();

                string received = @"timeout";
                // The reply is the first frame captured with the source and destination MACs of
                // the sent frame reversed.
                EthernetPacket sent = packet as EthernetPacket;
                while (_watch.ElapsedMilliseconds < timeout)
                {
                    RawCapture raw = liveDevice.GetNextPacket(out PacketCapture e) == GetPacketStatus.PacketRead ? e.GetPacket() : null;
                    if (raw != null)
                    {
                        EthernetPacket reply = PacketDotNet.Packet.ParsePacket(raw.LinkLayerType, raw.Data) as EthernetPacket;
                        if (reply != null && reply.DestinationHardwareAddress.Equals(sent.SourceHardwareAddress) && reply.SourceHardwareAddress.Equals(sent.DestinationHardwareAddress))
                        {
                            received = DataConverter.bytes2string(raw.Data, ProcessMemoryHelper.DecryptResourceString(6302));
                            break;
                        }
                    }
                }
                _watch.Stop();
                Check(name, expect, received);
            }
            catch (Exception e)
            {
                // Exceptions are reported to the display, and null is returned in every case.
                Write(e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Allows for sending packet using only the ethernet headers. Data is set through
        /// a type of packet as defined in PacketDotNet.EthernetPacketType. Typical
        /// usage is seen when developing new hardware and a HEX packet is preferred.
        ///
        /// @prototype public string SendEthernetPacket(string name, string source, string target, ushort type, byte[] payload, string expect, uint timeout)
        /// </summary>
        /// <param name="name">   the name of the packet to show in the list panel.</param>
        /// <param name="source"> source MAC address.</param>
        /// <param name="target"> target MAC address.</param>
        /// <param name="type">   EthernetPacketType to be placed in the packet.</param>
        /// <param name="payload">the rest of the packet.</param>
        /// <param name="expect"> the packet that is expected to be returned in reponse.</param>
        /// <param name="timeout">the maximum number of msec to wait for the defined expect response
        /// (incase External system takes longer to setup connection).</param>
        public string SendEthernetPacket(string name, string source, string target, ushort type, byte[] payload, string expect, uint timeout)
        {
            try
            {
                PhysicalAddress sourceAddress = PhysicalAddress.Parse(source);
                PhysicalAddress targetAddress = PhysicalAddress.Parse(target);
                // The ushort goes through int into the EtherType enum, so any 16-bit value is
                // accepted, including ones the enum does not name.
                EthernetPacket frame = new EthernetPacket(sourceAddress, targetAddress, ((EthernetType)(int)type));
                frame.PayloadData = payload;

                liveDevice.SendPacket(frame);
                if (expect == "")
                    return null;
                _watch.Reset();
                _watch.Start();

                string received = @"timeout";
                while (_watch.ElapsedMilliseconds < timeout)
                {
                    RawCapture raw = liveDevice.GetNextPacket(out PacketCapture e) == GetPacketStatus.PacketRead ? e.GetPacket() : null;
                    if (raw != null)
                    {
                        // frame is reused for the reply. A match needs the source and destination MACs
                        // reversed relative to the sent frame.
                        frame = PacketDotNet.Packet.ParsePacket(raw.LinkLayerType, raw.Data) as EthernetPacket;
                        if (frame != null && frame.DestinationHardwareAddress.Equals(sourceAddress) && frame.SourceHardwareAddress.Equals(targetAddress))
                        {
                            received = DataConverter.bytes2string(frame.PayloadData, ProcessMemoryHelper.DecryptResourceString(6326));
                            break;
                        }
                    }
                }
                _watch.Stop();
                Check(name, expect, received);
            }
            catch (Exception e)
            {
                // Exceptions are reported to the display, and null is returned in every case.
                Write(e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Waits for a specified amount of time before executing the next command.
        /// </summary>
        /// <param name="t">length of time to wait in msec.</param>
        public void Wait(int t)
        {
            // Blocks the calling thread for t ms. A negative value other than -1 throws
            // ArgumentOutOfRangeException.
            Thread.Sleep(t);
        }

        /// <summary>
        /// Compares the expected bytes to what was received. Expected may use wild cards
        /// for unknown values, or alternate expected values seperated by pipes '|'.
        /// </summary>
        /// <param name="message">	message text to be written.</param>
        /// <param name="expected">	expected text value.</param>
        /// <param name="received">	received text value.</param>
        private void Check(string message, string expected, string received)
        {
            // A fresh Regex is compiled on every call. It strips matching parts from expected
            // before any comparison is made.
            Regex stripPattern = new Regex(ProcessMemoryHelper.DecryptResourceString(6332));

            expected = stripPattern.Replace(expected, string.Empty);
            if (expected == ProcessMemoryHelper.DecryptResourceString(6366))
            {
                return;
            }
            else if (received == ProcessMemoryHelper.DecryptResourceString(6372) && expected != ProcessMemoryHelper.DecryptResourceString(6384))
            {
                Write(message + ProcessMemoryHelper.DecryptResourceString(6390) + expected);
                return;
            }
            else
            {
                foreach (var bItem in expected.Split('|'))
                {
                    if (Regex.IsMatch(received, expected.Replace(ProcessMemoryHelper.DecryptResourceString(6470), ProcessMemoryHelper.DecryptResourceString(6476)).Replace(ProcessMemoryHelper.DecryptResourceString(6482), ProcessMemoryHelper.DecryptResourceString(6488))))
                        return;
                }
                // Written only when no pattern matched. The line shows both the expected and the
                // received text.
                Write(message + ProcessMemoryHelper.DecryptResourceString(6496) + expected + ProcessMemoryHelper.DecryptResourceString(6538) + received);
            }
        }

        /// <param name="text"></param>
        public delegate void MethodString(string text);

    }
}
