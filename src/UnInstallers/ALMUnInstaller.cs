/*
 * Finds the setup ini in the first folder artifact that contains merged-setup_a.ini, and pairs it
 * with that folder. Artifacts are checked in their stored order. If no folder holds the file, null
 * is returned, and the base class then skips COM unregistration and only runs the artifact
 * handlers.
 */
#region

using System.IO;
using ALMUninstaller.Artifacts;
using ALMUninstaller.Detection;
using ALMUninstaller.Handlers;

#endregion

namespace ALMUninstaller.UnInstallers
{
    public class ALMUnInstaller : UnInstaller
    {
        protected override SetupIniFile GetSetupIniFile(Installation installation)
        {
            SetupIniFile iniFile = null;
            foreach (IInstallArtifact artifact in installation.Artifacts)
            {
                if (artifact is FolderArtifact)
                {
                    string folderPath = ((FolderArtifact)artifact).Folder;
                    string file = Path.Combine(folderPath, "merged-setup_a.ini");
                    if (File.Exists(file))
                    {
                        iniFile = new SetupIniFile(file, folderPath);
                        break;
                    }
                }
            }
            return iniFile;
        }
    }
}
