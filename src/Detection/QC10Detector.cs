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
    /// Finds the QC 10 client folder under the common program files.
    /// </summary>
    public class QC10Detector : IInstallationDetector
    {
        public string ProductName
        {
            get { return "QC"; }
        }

        public string Version
        {
            get { return "10.0"; }
        }

        public string FullName
        {
            get { return ProductName + " Client"; }
        }

        public IList<Installation> Detect()
        {
            var installations = new List<Installation>();
            string folder = Path.Combine(Environment.GetEnvironmentVariable("CommonProgramFiles"), "Mercury Interactive", "TD2000_80");
            if (Directory.Exists(folder))
            {
                string host = RegistryHandler.GetQC10Url();
                var installation = new Installation(ProductName, Version, string.IsNullOrEmpty(host) ? FullName : FullName + " (" + host + ")");
                installation.Artifacts.AddArtifact(new FolderArtifact(folder));
                installations.Add(installation);
            }
            return installations;
        }
    }
}
