#region

using Microsoft.Win32;

#endregion

namespace ALMUninstaller.Artifacts
{
    /// <summary>
    /// A registry key that is deleted with its subkeys; its name holds the hive.
    /// </summary>
    public class RegistryKeyArtifact : IInstallArtifact
    {
        public RegistryKeyArtifact(RegistryKey key)
        {
            Key = key;
        }

        public RegistryKey Key { get; private set; }

        public override string ToString()
        {
            return "Registry key: " + Key.Name;
        }
    }
}
