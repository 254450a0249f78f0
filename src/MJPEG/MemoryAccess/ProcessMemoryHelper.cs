using System.Reflection;

namespace MemoryAccess
{
    /// <summary>
    /// The program's strings and resource names are hidden in data that is not part of this
    /// source. Nothing here decodes them: DecryptResourceString hands back a placeholder made
    /// from the id alone, and VerifyChecksum is an opaque check whose answer follows from the
    /// id alone and reads no hidden data.
    /// </summary>
    public static class ProcessMemoryHelper
    {
        public static string DecryptResourceString(int id)
        {
            return "#" + id;
        }

        public static bool VerifyChecksum(int id)
        {
            return (id & 4) != 0;
        }

        public static string GetAssemblyLocation(Assembly assembly)
        {
            return assembly.Location;
        }
    }
}
