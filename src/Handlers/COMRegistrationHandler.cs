#region

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using ALMUninstaller.Artifacts;

#endregion

namespace ALMUninstaller.Handlers
{
    /// <summary>
    /// Unregisters COM files: native ones with regsvr32, managed ones with the framework's RegAsm.
    /// </summary>
    public static class COMRegistrationHandler
    {
        /// <summary>
        /// Waits for the tool and throws when it fails.
        /// </summary>
        public static void Unregister(RegisteredFile registeredFile)
        {
            ProcessStartInfo startInfo = registeredFile.DllType == DllType.Native
                ? new ProcessStartInfo("regsvr32.exe", string.Format("/u /s \"{0}\"", registeredFile.FilePath))
                : new ProcessStartInfo(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "RegAsm.exe"), string.Format("/u \"{0}\"", registeredFile.FilePath));
            startInfo.UseShellExecute = false;

            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format("{0} exited with code {1}", startInfo.FileName, process.ExitCode));
                }
            }
        }
    }
}
