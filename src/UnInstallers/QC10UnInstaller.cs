#region

using System.IO;
using ALMUninstaller.Artifacts;
using ALMUninstaller.Detection;
using ALMUninstaller.Handlers;
using ALMUninstaller.Properties;


#endregion

namespace ALMUninstaller.UnInstallers
{
    public class QC10UnInstaller : UnInstaller
    {
        protected override SetupIniFile GetSetupIniFile(Installation installation)
        {
            SetupIniFile iniFile = null;
            foreach (IInstallArtifact artifact in installation.Artifacts)
            {
                if (artifact is FolderArtifact)
                {
                    // The ini comes from an embedded resource written to a temp file, paired with
                    // the first folder artifact; the file is read whole, then deleted.
                    string tempFile = SystemUtil.GetTempFileWithContent(Resources.QC10SetupFile);
                    iniFile = new SetupIniFile(tempFile, ((FolderArtifact)artifact).Folder);
                    File.Delete(tempFile);
                    break;
                }
            }
            return iniFile;
        }
    }
}
