#region

using System.IO;
using ALMUninstaller.Handlers;

#endregion

namespace ALMUninstaller.Detection
{
    /// <summary>
    /// Finds the folder from which the client's COM components are registered.
    /// </summary>
    public static class CommonDetector
    {
        /// <summary>
        /// The client's TDConnection class.
        /// </summary>
        private const string TD_CONNECTION_CLSID = "C5CBD7B2-490C-45F5-8C40-B8C3D108E6D7";

        /// <summary>
        /// Empty when the class is not registered.
        /// </summary>
        public static string GetCommonDeploymentPath()
        {
            string path = RegistryHandler.GetCLSIDPath(TD_CONNECTION_CLSID);
            return string.IsNullOrEmpty(path) ? string.Empty : Path.GetDirectoryName(path);
        }
    }
}
