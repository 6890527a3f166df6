/*
 * Declares a detector that returns the installations it finds and names the product and version it
 * targets.
 */
#region

using System.Collections.Generic;

#endregion

namespace ALMUninstaller.Detection
{
    public interface IInstallationDetector
    {
        IList<Installation> Detect();

        string ProductName { get; }
        string Version { get; }
        string FullName { get; }
    }
}
