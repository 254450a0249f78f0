/*
 * Keeps the application's settings in one shared Settings object that Load fills from an XML file
 * and Save writes back to one. Load replaces Instance by deserializing the file when it exists.
 * Whether or not it does, Load then fills in values that are missing or too small: the three
 * buffer sizes, the nested Check and Camera objects and the IP and MAC lists. Finally it calls
 * CheckValues so that the check limits also get defaults. Code that reads Check, Camera, IPs or
 * MACs should run after Load, because before that they are null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MJPEG {
  public class Settings {
    public const int FileBufferSize = 8 * 1024 * 1024;

    /// <summary>
    /// Load assigns a new object here, so a reference to Instance taken before Load still points at
    /// the old settings.
    /// </summary>
    public static Settings Instance = new Settings();

    private string filenamePCAP, filenameWireshark;
    private List<string> ips, macs;
    private int kernelBuffer, fifoBuffer, imageBuffer;
    private CheckSettings check;
    private CameraSettings camera;
    private DataFormat dataFormat;
    private int adapterIndex;

    /// <summary>
    /// The constructor sets nothing, so every field stays at its type default (null lists and
    /// objects, zero buffers) until Load runs.
    /// </summary>
    private Settings() { }

    public string FilenamePcap
    {
      get { return filenamePCAP; }
      set { filenamePCAP = value; }
    }

    public string FilenameWireshark
    {
      get { return filenameWireshark; }
      set { filenameWireshark = value; }
    }

    public List<string> IPs
    {
      get { return ips; }
      set { ips = value; }
    }

    public List<string> MACs
    {
      get { return macs; }
      set { macs = value; }
    }

    public int KernelBuffer
    {
      get { return kernelBuffer; }
      set { kernelBuffer = value; }
    }

    public int FifoBuffer
    {
      get { return fifoBuffer; }
      set { fifoBuffer = value; }
    }

    public int ImageBuffer
    {
      get { return imageBuffer; }
      set { imageBuffer = value; }
    }

    public CheckSettings Check
    {
      get { return check; }
      set { check = value; }
    }

    public CameraSettings Camera
    {
      get { return camera; }
      set { camera = value; }
    }

    public DataFormat DataFormat
    {
      get { return dataFormat; }
      set { dataFormat = value; }
    }

    public int AdapterIndex
    {
      get { return adapterIndex; }
      set { adapterIndex = value; }
    }

    public static void Load(string filename) {
      // If the file is missing, the current Instance is kept and only the default filling below is
      // applied to it.
      if (File.Exists(filename) == true) {
        XmlSerializer serializer = new XmlSerializer(typeof(Settings));
        using (StreamReader reader = new StreamReader(filename))
        using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })) {
          Instance = (Settings)serializer.Deserialize(xmlReader);
        }
      }

      // set default values if necessary
      if (Instance.KernelBuffer < 10)
        Instance.KernelBuffer = 50;
      // The thresholds differ per buffer; for example ImageBuffer 14 becomes 20 while 15 is kept,
      // and KernelBuffer 9 becomes 50.
      if (Instance.FifoBuffer < 10)
        Instance.FifoBuffer = 100;
      if (Instance.ImageBuffer < 15)
        Instance.ImageBuffer = 20;
      if (Instance.Check == null)
        Instance.Check = new CheckSettings();
      // A Camera created here gets the port defaults set in the CameraSettings constructor.
      if (Instance.Camera == null)
        Instance.Camera = new CameraSettings();
      if (Instance.IPs == null)
        Instance.IPs = new List<string>();
      if (Instance.MACs == null)
        Instance.MACs = new List<string>();

      // This must come after the null check above, because a freshly created CheckSettings has all
      // values at zero and relies on CheckValues for its defaults.
      Instance.Check.CheckValues();
    }

    public static void Save(string filename) {
      XmlSerializer serializer = new XmlSerializer(typeof(Settings));
      // StreamWriter overwrites any existing file, so the whole file is replaced with the current
      // Instance.
      using (StreamWriter writer = new StreamWriter(filename)) {
        serializer.Serialize(writer, Instance);
      }
    }
  }

  public class CheckSettings {
    private int durationMax, durationMin, packetCountMax, packetCountMin, pcapPacketSize;

    public int DurationMax
    {
      get { return durationMax; }
      set { durationMax = value; }
    }

    public int DurationMin
    {
      get { return durationMin; }
      set { durationMin = value; }
    }

    public int PacketCountMax
    {
      get { return packetCountMax; }
      set { packetCountMax = value; }
    }

    public int PacketCountMin
    {
      get { return packetCountMin; }
      set { packetCountMin = value; }
    }

    public int PcapPacketSize
    {
      get { return pcapPacketSize; }
      set { pcapPacketSize = value; }
    }

    /// <summary>
    /// Limits that are zero or negative are replaced with fixed defaults, and positive limits are
    /// kept.
    /// </summary>
    public void CheckValues() {
      if (DurationMax <= 0) { DurationMax = 40; }
      if (DurationMin <= 0) { DurationMin = 20; }
      if (PacketCountMax <= 0) { PacketCountMax = 100; }
      if (PacketCountMin <= 0) { PacketCountMin = 10; }
      // The packet size has a lower bound rather than a default: anything below 31457280,
      // including 0, is raised to it, and larger values are kept.
      if (PcapPacketSize < 31457280) { PcapPacketSize = 31457280; }
    }

    /// <summary>
    /// The maximum is printed before the minimum, so the defaults give "Duration: 40 - 20,
    /// PacketCount: 100 - 10".
    /// </summary>
    public override string ToString() {
      return "Duration: " + DurationMax.ToString() + " - " + DurationMin.ToString()
        + ", PacketCount: " + PacketCountMax.ToString() + " - " + PacketCountMin.ToString();
    }
  }

  public class CameraSettings {
    private SoftwareUpdateSettings softwareUpdate;

    public SoftwareUpdateSettings SoftwareUpdate
    {
      get { return softwareUpdate; }
      set { softwareUpdate = value; }
    }

    /// <summary>
    /// XmlSerializer also builds objects through this constructor, so these ports stay in place
    /// unless the XML supplies a SoftwareUpdate element.
    /// </summary>
    public CameraSettings() {
      SoftwareUpdate = new SoftwareUpdateSettings();
      SoftwareUpdate.TFTP_Port = 69;
      SoftwareUpdate.UDP_Port = 34578;
    }

    public class SoftwareUpdateSettings {
      private string file, ip;
      private ushort tftpPort, udpPort;
      private string udpMessage;

      public string File
      {
        get { return file; }
        set { file = value; }
      }

      public string IP
      {
        get { return ip; }
        set { ip = value; }
      }

      public UInt16 TFTP_Port
      {
        get { return tftpPort; }
        set { tftpPort = value; }
      }

      public UInt16 UDP_Port
      {
        get { return udpPort; }
        set { udpPort = value; }
      }

      public string UDPMessage
      {
        get { return udpMessage; }
        set { udpMessage = value; }
      }
    }
  }
}
