/*
 * Declares one operation that removes a single install artifact, passed in as an untyped object.
 */
namespace ALMUninstaller.Artifacts.Handlers
{
    public interface IArtifactHandler
    {
        void Handle(object artifact);
    }
}
