#region

using ALMUninstaller.Handlers;

#endregion

namespace ALMUninstaller.Artifacts.Handlers
{
    public class RegistryKeyArtifactHandler : IArtifactHandler
    {
        public void Handle(object artifact)
        {
            RegistryHandler.DeleteKey(((RegistryKeyArtifact)artifact).Key);
        }
    }
}
