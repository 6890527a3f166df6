namespace ALMUninstaller.Detection
{
    /// <summary>
    /// Finds the "ALM Explorer" uninstall entries, read as the connectivity add-in's are.
    /// </summary>
    public class ExplorerDetector : ConnectivityAddInDetector
    {
        public ExplorerDetector() : base("ALM Explorer")
        {
        }
    }
}
