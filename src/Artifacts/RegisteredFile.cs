namespace ALMUninstaller.Artifacts
{
    /// <summary>
    /// A COM file listed in a setup ini.
    /// </summary>
    public class RegisteredFile
    {
        public RegisteredFile(string filePath, DllType dllType)
        {
            FilePath = filePath;
            DllType = dllType;
        }

        public string FilePath { get; private set; }

        public DllType DllType { get; private set; }
    }
}
