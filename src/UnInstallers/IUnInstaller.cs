/*
 * Declares the single operation that removes one detected installation.
 */
#region

using ALMUninstaller.Detection;

#endregion

namespace ALMUninstaller.UnInstallers
{
    public interface IUnInstaller
    {
        void Uninstall(Installation installation);
    }
}
