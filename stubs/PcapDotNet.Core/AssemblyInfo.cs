// Stands in for PcapDotNet.Core.dll of Pcap.Net, a Windows-only mixed-mode library. The main window
// only reads the file version of this file beside MJPEG.exe, so it holds no code.
using System.Reflection;

[assembly: AssemblyTitle("PcapDotNet.Core")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
