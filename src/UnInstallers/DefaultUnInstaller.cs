/*
 * Returns no setup ini, so uninstalling skips COM unregistration and only runs the artifact
 * handlers.
 */
#region

using ALMUninstaller.Detection;
using ALMUninstaller.Handlers;

#endregion

namespace ALMUninstaller.UnInstallers
{
    public class DefaultUnInstaller : UnInstaller
    {
        protected override SetupIniFile GetSetupIniFile(Installation installation)
        {
            return null;
        }
    }
}
