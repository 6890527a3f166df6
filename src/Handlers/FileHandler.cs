#region

using System.IO;

#endregion

namespace ALMUninstaller.Handlers
{
    /// <summary>
    /// Deletes the client's files and folders.
    /// </summary>
    public static class FileHandler
    {
        private const string CACHE_FOLDER_NAME = "TD_80";

        public static void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public static void DeleteFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                Logger.Instance.Write("Deleting folder {0}", folder);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Removes the client's cache folder from the temporary folder.
        /// </summary>
        public static void CleanFolders()
        {
            DeleteFolder(Path.Combine(Path.GetTempPath(), CACHE_FOLDER_NAME));
        }
    }
}
