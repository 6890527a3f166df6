/*
 * Declares an enumerable collection of install artifacts that can be added to, counted and tested
 * for emptiness.
 */
#region

using System.Collections.Generic;

#endregion

namespace ALMUninstaller.Artifacts
{
    public interface IArtifactsContainer : IEnumerable<IInstallArtifact>
    {
        bool IsEmpty { get; }
        int Count { get; }
        void AddArtifact(IInstallArtifact artifact);
    }
}
