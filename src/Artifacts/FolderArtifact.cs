namespace ALMUninstaller.Artifacts
{
    /// <summary>
    /// A folder that is deleted with everything in it.
    /// </summary>
    public class FolderArtifact : IInstallArtifact
    {
        public FolderArtifact(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; private set; }

        public override string ToString()
        {
            return "Folder: " + Folder;
        }
    }
}
