#region

using ALMUninstaller.Handlers;

#endregion

namespace ALMUninstaller.Artifacts.Handlers
{
    public class FolderArtifactHandler : IArtifactHandler
    {
        public void Handle(object artifact)
        {
            FileHandler.DeleteFolder(((FolderArtifact)artifact).Folder);
        }
    }
}
