/*
 * Names two kinds of DLL: one holding native code and one holding managed code.
 */
namespace ALMUninstaller.Artifacts
{
    public enum DllType
    {
        Native,
        Managed,
    }
}
