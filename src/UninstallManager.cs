/*
 * Finds installed product versions and removes them. Detect gathers results from each registered
 * detector, marks the one installation whose folder matches the common deployment path and moves
 * it to the front, then adds connectivity add-in installations. The uninstall overloads pick an
 * IUnInstaller by exact version string, falling back to DefaultUnInstaller, and run each
 * installation in its own try block, so one failure does not stop the rest. Cleanup detects
 * explorer and loader leftovers, removes them the same way, then clears registry keys and folders.
 */
#region

using System;
using System.Collections.Generic;
using ALMUninstaller.Artifacts;
using ALMUninstaller.Detection;
using ALMUninstaller.Handlers;
using ALMUninstaller.UnInstallers;

#endregion

namespace ALMUninstaller
{
    public class UninstallManager
    {
        private List<IInstallationDetector> m_detectors;
        /// <summary>
        /// Keys are exact version strings; lookups are ordinal, so "11.5" does not match "11.50".
        /// </summary>
        private Dictionary<string, IUnInstaller> m_uninstallers;

        public UninstallManager()
        {
            InitializeDetectors();
            InitializeUninstallers();
        }

        private void InitializeUninstallers()
        {
            m_uninstallers = new Dictionary<string, IUnInstaller>
            {
				{"10.0", new QC10UnInstaller()},
                {"11.0", new ALMUnInstaller()},
				{"11.50", new ALMUnInstaller()},
				{"11.51", new ALMUnInstaller()},
				{"11.52", new ALMUnInstaller()},
				{"12.0", new ALMUnInstaller()},
            };
        }

        /// <summary>
        /// Detectors run in list order, which sets the order of the detected installations before
        /// the common one is moved.
        /// </summary>
        private void InitializeDetectors()
        {
            m_detectors = new List<IInstallationDetector>();
            m_detectors.Add(new QC10Detector());
            m_detectors.Add(new ALMDetector());
        }

        /// <summary>
        /// The inner break only leaves the artifact loop, so when several installations match, the
        /// last one wins. The match is flagged as registered, which enables COM unregistration, and
        /// moved to index 0, so the uninstall loop processes it first.
        /// </summary>
        private void FindCommonInstallation(List<Installation> installations)
        {
            Installation commonInstallation = null;
            string commonPath = CommonDetector.GetCommonDeploymentPath();
            foreach (Installation installation in installations)
            {
                foreach (IInstallArtifact artifact in installation.Artifacts)
                {
                    if (artifact is FolderArtifact)
                    {
                        if (SystemUtil.ArePathsEqual(((FolderArtifact)artifact).Folder, commonPath))
                        {
                            commonInstallation = installation;
                            break;
                        }
                    }
                }
            }

            if (commonInstallation != null)
            {
                commonInstallation.IsRegistered = true;
                installations.Remove(commonInstallation);
                installations.Insert(0, commonInstallation);
            }
        }

        /// <summary>
        /// Connectivity add-ins are added after the common search, so they are never marked as
        /// registered, and an exception from their detector is not caught here.
        /// </summary>
        public List<Installation> Detect()
        {
            var installations = new List<Installation>();
            foreach (IInstallationDetector detector in m_detectors)
            {
                installations.AddRange(DetectInstallation(detector));
            }

            FindCommonInstallation(installations);

            var connectivityDetector = new ConnectivityAddInDetector();
            installations.AddRange(connectivityDetector.Detect());

            Logger.Instance.Write("Detection finished");
            return installations;
        }

        /// <summary>
        /// A throwing detector yields an empty list, so the other detectors still contribute.
        /// </summary>
        private List<Installation> DetectInstallation(IInstallationDetector detector)
        {
            var installations = new List<Installation>();
            try
            {
                Logger.Instance.Write("Detecting {0} {1}", detector.ProductName, detector.Version);
                installations.AddRange(detector.Detect());
            }
            catch (Exception e)
            {
                Logger.Instance.Write("Detection failed: {0}", e);
            }

            return installations;
        }

        public void Uninstall(List<Installation> installations, bool cleanup)
        {
            Logger.Instance.Write("Uninstall started");
            Uninstall(installations);
            if (cleanup)
            {
                Cleanup();
            }
            Logger.Instance.Write("Uninstall finished");
        }

        /// <summary>
        /// Runs a full Detect and keeps only installations whose Version equals the argument
        /// exactly; if none match, nothing is uninstalled.
        /// </summary>
        public void Uninstall(string version)
        {
            Logger.Instance.Write("Uninstall started for version: " + version);
            IList<Installation> installations = Detect();
            IList<Installation> versionInstallations = new List<Installation>();
            foreach (Installation installation in installations)
            {
                if (installation.Version == version)
                {
                    versionInstallations.Add(installation);
                }
            }

            Uninstall(versionInstallations);
            Logger.Instance.Write("Uninstall finished");
        }

        /// <summary>
        /// Installations with UNKNOWN_VERSION or an unmapped version use the shared default
        /// uninstaller.
        /// </summary>
        private void Uninstall(IList<Installation> installations)
        {
            var defaultUninstaller = new DefaultUnInstaller();
            foreach (Installation installation in installations)
            {
                IUnInstaller uninstaller;

                if (installation.Version != Installation.UNKNOWN_VERSION &&
                    m_uninstallers.TryGetValue(installation.Version, out uninstaller))
                {
                    Uninstall(installation, uninstaller);
                }
                else
                {
                    Logger.Instance.Write("Couldn't find an uninstaller for version {0}, using the default one.", installation.Version);
                    Uninstall(installation, defaultUninstaller);
                }
            }
        }

        /// <summary>
        /// Runs after the main uninstall; explorer and loader leftovers are removed before the
        /// registry keys and folders are cleaned.
        /// </summary>
        private void Cleanup()
        {
            Logger.Instance.Write("Cleanup started");
            var cleanupInstallions = new List<Installation>();
            var explorerDetector = new ExplorerDetector();
            var loaderDetector = new LoaderDetector();
            cleanupInstallions.AddRange(explorerDetector.Detect());
            cleanupInstallions.AddRange(loaderDetector.Detect());
            Uninstall(cleanupInstallions);
            RegistryHandler.CleanRegistry();
            FileHandler.CleanFolders();
            Logger.Instance.Write("Cleanup finished");
        }

        /// <summary>
        /// Exceptions are logged per installation, so the loop continues with the next one.
        /// </summary>
        private void Uninstall(Installation installation, IUnInstaller uninstaller)
        {
            try
            {
                Logger.Instance.Write("Uninstalling {0}", installation.FullName);
                uninstaller.Uninstall(installation);
            }
            catch (Exception e)
            {
                Logger.Instance.Write("Failed to uninstall {0}: {1}", installation.FullName, e);
            }
        }
    }
}
