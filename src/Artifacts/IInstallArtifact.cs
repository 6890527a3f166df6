namespace ALMUninstaller.Artifacts
{
    /// <summary>
    /// Something an installation left on the machine; ToString() says what it is.
    /// </summary>
    public interface IInstallArtifact
    {
    }
}
