#region

using ALMUninstaller.Artifacts;

#endregion

namespace ALMUninstaller.Detection
{
    /// <summary>
    /// One detected installation and the artifacts that remove it.
    /// </summary>
    public class Installation
    {
        public const string UNKNOWN_VERSION = "Unknown Version";

        public Installation(string productName, string version, string fullName)
        {
            ProductName = productName;
            Version = version;
            FullName = fullName;
            Artifacts = new ArtifactsContainer();
        }

        public string ProductName { get; private set; }
        public string Version { get; private set; }
        public string FullName { get; private set; }

        /// <summary>
        /// Set for the installation whose folder holds the registered COM components.
        /// </summary>
        public bool IsRegistered { get; set; }

        public IArtifactsContainer Artifacts { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}, version {1}{2}: {3}", FullName, Version, IsRegistered ? " (registered)" : string.Empty,
                                 string.Join("; ", Artifacts));
        }
    }
}
