#region

using System;
using System.Collections.Generic;
using System.IO;
using ALMUninstaller.Artifacts;
using ALMUninstaller.Handlers;

#endregion

namespace ALMUninstaller.Detection
{
    /// <summary>
    /// Finds one ALM client per server folder under %ALLUSERSPROFILE%\HP\ALM-Client; the version
    /// comes from the folder's merged-setup_a.ini.
    /// </summary>
    public class ALMDetector : IInstallationDetector
    {
        public string ProductName
        {
            get { return "ALM"; }
        }

        /// <summary>
        /// Each installation has its own version.
        /// </summary>
        public string Version
        {
            get { return Installation.UNKNOWN_VERSION; }
        }

        public string FullName
        {
            get { return ProductName + " Client"; }
        }

        public IList<Installation> Detect()
        {
            var installations = new List<Installation>();
            string clientsFolder = Path.Combine(Environment.GetEnvironmentVariable("ALLUSERSPROFILE"), "HP", "ALM-Client");
            if (!Directory.Exists(clientsFolder))
            {
                return installations;
            }

            foreach (string folder in Directory.GetDirectories(clientsFolder))
            {
                string iniFile = Path.Combine(folder, "merged-setup_a.ini");
                string version = File.Exists(iniFile) ? new SetupIniFile(iniFile, folder).Version : null;
                var installation = new Installation(ProductName, string.IsNullOrEmpty(version) ? Installation.UNKNOWN_VERSION : version,
                                                    FullName + " (" + Path.GetFileName(folder) + ")");
                installation.Artifacts.AddArtifact(new FolderArtifact(folder));
                installations.Add(installation);
            }
            return installations;
        }
    }
}
