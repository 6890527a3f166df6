#region

using System;
using System.IO;
using System.Security.Principal;

#endregion

namespace ALMUninstaller.Handlers
{
    /// <summary>
    /// Small helpers about the user, paths and URLs.
    /// </summary>
    public static class SystemUtil
    {
        public static bool IsUserAdmin()
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// The same folder whatever the trailing separator or the case.
        /// </summary>
        public static bool ArePathsEqual(string path1, string path2)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            return string.Equals(path1.TrimEnd(separators), path2.TrimEnd(separators), StringComparison.OrdinalIgnoreCase);
        }

        public static string GetHostFromFullUrl(string url)
        {
            return new Uri(url).Host;
        }

        public static string GetTempFileWithContent(string content)
        {
            string tempFile = Path.GetTempFileName();
            File.WriteAllText(tempFile, content);
            return tempFile;
        }
    }
}
