using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: ComVisible(false)]
[assembly: AssemblyVersion("0.0.0.0")]
[assembly: InternalsVisibleTo("MJPEG.Tests")]
