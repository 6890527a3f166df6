#region

using System.Collections.Generic;
using ALMUninstaller.Artifacts;
using Microsoft.Win32;

#endregion

namespace ALMUninstaller.Detection
{
    /// <summary>
    /// Finds the browser loader's download entry in the Code Store Database.
    /// </summary>
    public class LoaderDetector
    {
        private const string LOADER_CLASS_ID = "FCADE536-93F5-4577-80A3-E7C32FAC4C7D";

        public IList<Installation> Detect()
        {
            var installations = new List<Installation>();
            RegistryKey loaderKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Code Store Database\Distribution Units\{" + LOADER_CLASS_ID + "}");
            if (loaderKey != null)
            {
                loaderKey.Close();
                var installation = new Installation("Loader", Installation.UNKNOWN_VERSION, "Browser loader");
                installation.Artifacts.AddArtifact(new LoaderArtifact(LOADER_CLASS_ID));
                installations.Add(installation);
            }
            return installations;
        }
    }
}
