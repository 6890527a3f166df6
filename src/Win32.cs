#region

using System.Runtime.InteropServices;

#endregion

namespace ALMUninstaller
{
    /// <summary>
    /// kernel32 console calls. The library is named without ".dll" so that Mono looks for
    /// libkernel32.so instead of its own kernel32.dll mapping.
    /// </summary>
    internal static class Win32
    {
        [DllImport("kernel32", SetLastError = true)]
        public static extern bool AttachConsole(int processId);

        [DllImport("kernel32", SetLastError = true)]
        public static extern bool AllocConsole();

        [DllImport("kernel32", SetLastError = true)]
        public static extern bool FreeConsole();
    }
}
