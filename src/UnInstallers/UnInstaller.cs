/*
 * Removes one installation in two stages. First, if the installation is flagged as registered, the
 * subclass supplies a setup ini, and each file it lists is unregistered from COM. Then each
 * artifact is handed to the handler that ArtifactHandlerFactory returns for its runtime type.
 * Failures while getting the ini or unregistering a file are logged and skipped. Exceptions from
 * artifact handlers are not caught here and stop the remaining artifacts.
 */
#region

using System;
using ALMUninstaller.Artifacts;
using ALMUninstaller.Artifacts.Handlers;
using ALMUninstaller.Detection;
using ALMUninstaller.Handlers;

#endregion

namespace ALMUninstaller.UnInstallers
{
    public abstract class UnInstaller : IUnInstaller
    {
        public void Uninstall(Installation installation)
        {
            // COM unregistration runs before any artifact is removed.
            HandleCommonInstallation(installation);

            foreach (IInstallArtifact artifact in installation.Artifacts)
            {
                Logger.Instance.Write("Removing {0}", artifact);
                // Handlers are chosen by exact runtime type; a type without a handler is logged
                // and left in place.
                var handler = ArtifactHandlerFactory.GetHandler(artifact.GetType());
                if (handler != null)
                {
                    handler.Handle(artifact);
                }
                else
                {
                    Logger.Instance.Write("Couldn't find a handler for artifact type {0}", artifact.GetType());
                }
            }
        }

        private void HandleCommonInstallation(Installation installation)
        {
            // Only the installation that FindCommonInstallation marks as registered gets COM
            // unregistration.
            if (!installation.IsRegistered)
                return;

            SetupIniFile iniFile = null;
            try
            {
                iniFile = GetSetupIniFile(installation);
            }
            catch (Exception e)
            {
                Logger.Instance.Write("Failed to retrieve the setup ini file for installation {0}: {1}", installation.FullName, e);
            }

            if (iniFile != null)
            {
                UnregisterCommonInstallation(iniFile);
            }
        }

        private void UnregisterCommonInstallation(SetupIniFile iniFile)
        {
            var files = iniFile.GetRegisteredFiles();
            foreach (RegisteredFile registeredFile in files)
            {
                try
                {
                    Logger.Instance.Write("Unregistering {0}", registeredFile.FilePath);
                    COMRegistrationHandler.Unregister(registeredFile);
                }
                catch (Exception e)
                {
                    Logger.Instance.Write("Failed to unregister {0}, error: {1}", registeredFile.FilePath, e);
                }
            }
        }

        /// <summary>
        /// Subclasses return null when they have no ini; that case is valid and skips
        /// unregistration.
        /// </summary>
        protected abstract SetupIniFile GetSetupIniFile(Installation installation);
    }
}
