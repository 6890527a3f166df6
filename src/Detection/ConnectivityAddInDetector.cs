#region

using System.Collections.Generic;
using ALMUninstaller.Artifacts;
using Microsoft.Win32;

#endregion

namespace ALMUninstaller.Detection
{
    /// <summary>
    /// Finds the uninstall entries whose DisplayName contains "Connectivity"; each installation
    /// holds its InstallLocation folder and its uninstall key.
    /// </summary>
    public class ConnectivityAddInDetector
    {
        private const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private readonly string m_displayNamePart;

        public ConnectivityAddInDetector() : this("Connectivity")
        {
        }

        protected ConnectivityAddInDetector(string displayNamePart)
        {
            m_displayNamePart = displayNamePart;
        }

        public IList<Installation> Detect()
        {
            var installations = new List<Installation>();
            RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(UNINSTALL_KEY);
            if (uninstallKey == null)
            {
                return installations;
            }

            foreach (string subKeyName in uninstallKey.GetSubKeyNames())
            {
                RegistryKey key = uninstallKey.OpenSubKey(subKeyName);
                var displayName = key.GetValue("DisplayName") as string;
                if (displayName == null || !displayName.Contains(m_displayNamePart))
                {
                    key.Close();
                    continue;
                }

                var version = key.GetValue("DisplayVersion") as string;
                var installation = new Installation(displayName, string.IsNullOrEmpty(version) ? Installation.UNKNOWN_VERSION : version, displayName);
                var location = key.GetValue("InstallLocation") as string;
                if (!string.IsNullOrEmpty(location))
                {
                    installation.Artifacts.AddArtifact(new FolderArtifact(location));
                }
                installation.Artifacts.AddArtifact(new RegistryKeyArtifact(key));
                installations.Add(installation);
            }
            uninstallKey.Close();
            return installations;
        }
    }
}
