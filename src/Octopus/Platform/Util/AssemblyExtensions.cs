/*
 * Reads the version string of AssemblyFileVersionAttribute, which the assembly must carry.
 */
using System.Reflection;

namespace Octopus.Platform.Util
{
    public static class AssemblyExtensions
    {
        public static string GetFileVersion(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
        }
    }
}
