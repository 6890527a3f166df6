#region

using System;
using System.Collections.Generic;

#endregion

namespace ALMUninstaller.Artifacts.Handlers
{
    /// <summary>
    /// Gives the handler for an artifact type, or null for a type it does not know.
    /// </summary>
    public static class ArtifactHandlerFactory
    {
        private static readonly Dictionary<Type, IArtifactHandler> m_handlers = new Dictionary<Type, IArtifactHandler>
        {
            {typeof(FolderArtifact), new FolderArtifactHandler()},
            {typeof(RegistryKeyArtifact), new RegistryKeyArtifactHandler()},
            {typeof(LoaderArtifact), new LoaderArtifactHandler()},
        };

        public static IArtifactHandler GetHandler(Type artifactType)
        {
            IArtifactHandler handler;
            m_handlers.TryGetValue(artifactType, out handler);
            return handler;
        }
    }
}
