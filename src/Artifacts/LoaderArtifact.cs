namespace ALMUninstaller.Artifacts
{
    /// <summary>
    /// The browser loader's download entry; the class id is given without braces.
    /// </summary>
    public class LoaderArtifact : IInstallArtifact
    {
        public LoaderArtifact(string classId)
        {
            ClassId = classId;
        }

        public string ClassId { get; private set; }

        public override string ToString()
        {
            return "Loader: {" + ClassId + "}";
        }
    }
}
