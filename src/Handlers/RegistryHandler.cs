/*
 * Deletes registry keys and a loader DLL left behind by older installations, and reads loader
 * details from the registry. CleanRegistry runs three passes in a fixed order: fixed paths under
 * the current user, the same paths under every hive in HKEY_USERS, then the Internet Explorer
 * loader's ProgID keys, DLL file and CLSID key. Each key deletion goes through DeleteKey, which
 * works only from the key's full name: GetHive maps the first segment back to a root key, and
 * GetParent reopens the parent for writing so the subtree can be removed from it. A failed key
 * deletion is logged, not thrown, so the remaining passes still run.
 */
#region

using System;
using Microsoft.Win32;

#endregion

namespace ALMUninstaller.Handlers
{
    /// <summary>
    /// Handles all Registry manipulation (At the moment we are mostly removing stuff)
    /// </summary>
    public class RegistryHandler
    {
        /// <summary>
        /// Paths relative to a user hive; the two VirtualStore paths are where Windows keeps a
        /// user's redirected writes to the machine-wide key. Both user passes try these three paths
        /// in the same order.
        /// </summary>
        private const string VIRTUAL_TEST_DIRECTOR_KEY = @"Software\Classes\VirtualStore\MACHINE\SOFTWARE\Mercury Interactive\TestDirector";
        private const string VIRTUAL_TEST_DIRECTOR_X64_KEY = @"Software\Classes\VirtualStore\MACHINE\SOFTWARE\Wow6432Node\Mercury Interactive\TestDirector";
        private const string TEST_DIRECTOR_KEY = @"Software\Mercury Interactive\TestDirector";

        /// <summary>
        /// Cleans up garbage left by QC2007 that messes up QC11/2009 installations
        /// </summary>
        public static void CleanRegistry()
        {
            // Each pass skips keys it does not find, so running this again only repeats the log
            // lines.
            Logger.Instance.Write("Removing current user registry keys");
            CleanCurrentUser();

            Logger.Instance.Write("Removing virtual local machine keys");
            // HKEY_CURRENT_USER is a view of one HKEY_USERS subkey, so keys removed in the
            // previous step are simply not found again here for that user.
            CleanUserVirtualKeys();

            Logger.Instance.Write("Removing Loader Class");
            RemoveIEAddon();

            Logger.Instance.Write("Done cleaning");
        }

        /// <summary>
        /// Removes Current user registers keys (equals \hkey_user\currentuser...)
        /// </summary>
        private static void CleanCurrentUser()
        {
            Logger.Instance.Write("Searching: {0}", Registry.CurrentUser + @"\" + VIRTUAL_TEST_DIRECTOR_KEY);
            // A missing key returns null and is skipped. A found key is passed to DeleteKey, which
            // closes it, so the same variable can be reused for the next path.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(VIRTUAL_TEST_DIRECTOR_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (key != null)
            {
                DeleteKey(key);
            }

            Logger.Instance.Write("Searching: {0}", Registry.CurrentUser + @"\" + VIRTUAL_TEST_DIRECTOR_X64_KEY);
            key = Registry.CurrentUser.OpenSubKey(VIRTUAL_TEST_DIRECTOR_X64_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (key != null)
            {
                DeleteKey(key);
            }

            Logger.Instance.Write("Searching: {0}", Registry.CurrentUser + @"\" + TEST_DIRECTOR_KEY);
            key = Registry.CurrentUser.OpenSubKey(TEST_DIRECTOR_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (key != null)
            {
                DeleteKey(key);
            }
        }

        /// <summary>
        /// Goes through all users and remove their virtual store keys
        /// </summary>
        private static void CleanUserVirtualKeys()
        {
            // Only hives currently loaded under HKEY_USERS are visited; each path is tried
            // relative to each hive name, as the hive name followed by the constant.
            foreach (string userName in Registry.Users.GetSubKeyNames())
            {
                RegistryKey key = Registry.Users.OpenSubKey(userName + @"\" + VIRTUAL_TEST_DIRECTOR_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree);
                Logger.Instance.Write("Searching: {0}", userName + @"\" + VIRTUAL_TEST_DIRECTOR_KEY);
                if (key != null)
                {
                    DeleteKey(key);
                }
                key = Registry.Users.OpenSubKey(userName + @"\" + VIRTUAL_TEST_DIRECTOR_X64_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree);
                Logger.Instance.Write("Searching: {0}", userName + @"\" + VIRTUAL_TEST_DIRECTOR_X64_KEY);
                if (key != null)
                {
                    DeleteKey(key);
                }
                key = Registry.Users.OpenSubKey(userName + @"\" + TEST_DIRECTOR_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree);
                Logger.Instance.Write("Searching: {0}", userName + @"\" + TEST_DIRECTOR_KEY);
                if (key != null)
                {
                    DeleteKey(key);
                }
            }
        }

        /// <summary>
        /// The DLL path has to be read before the CLSID key is deleted, because GetCLSIDPath reads
        /// it from that key's InprocServer32 subkey.
        /// </summary>
        private static void RemoveIEAddon()
        {
            Logger.Instance.Write("Removing Internet Explorer Loader addon");
            // Opened read-only: DeleteKey uses only this handle's name and reopens the parent with
            // write access to do the delete.
            RegistryKey loaderKey = Registry.ClassesRoot.OpenSubKey(@"Spider10.loader");
            if (loaderKey != null)
            {
                DeleteKey(loaderKey);
            }

            RegistryKey loaderKeyVer = Registry.ClassesRoot.OpenSubKey(@"Spider10.loader.1");
            if (loaderKeyVer != null)
            {
                DeleteKey(loaderKeyVer);
            }

            string loaderPath = GetCLSIDPath("FCADE536-93F5-4577-80A3-E7C32FAC4C7D");
            // An empty path means neither CLSID location exists or its default value is missing,
            // so the file step is skipped and only logged.
            if (!string.IsNullOrEmpty(loaderPath) && System.IO.File.Exists(loaderPath))
            {
                // Only UnauthorizedAccessException is caught and reported with the
                // close-the-browser hint; any other exception from the delete propagates out of
                // CleanRegistry.
                try
                {
                    Logger.Instance.Write("Deleting Loader addon files");
                    FileHandler.DeleteFile(loaderPath);
                }
                catch (UnauthorizedAccessException)
                {
                    Logger.Instance.Write("Unable to delete Loader. Please make sure all browser windows are closed and try again.");
                }
            }
            else
            {
                Logger.Instance.Write("Could not find loader class files.");
            }
            
            RegistryKey clsidKey = GetClsidKey("FCADE536-93F5-4577-80A3-E7C32FAC4C7D");
            if (clsidKey != null)
            {
                DeleteKey(clsidKey);
            }
        }

        /// <summary>
        ///Gets the host of the loader's download location from
        ///HKEY_LOCAL_MACHINE\Software\Microsoft\Code Store Database\Distribution Units\{FCADE536-93F5-4577-80A3-E7C32FAC4C7D}\DownloadInformation
        /// </summary>
        /// <returns></returns>
        public static string GetQC10Url()
        {
            string url = string.Empty;
            const string key = @"SOFTWARE\Microsoft\Code Store Database\Distribution Units\{FCADE536-93F5-4577-80A3-E7C32FAC4C7D}\DownloadInformation";
            RegistryKey downloadInformationKey = Registry.LocalMachine.OpenSubKey(key);
            if (downloadInformationKey != null)
            {
                string codebase = (string)downloadInformationKey.GetValue("CODEBASE");
                if (!string.IsNullOrEmpty(codebase))
                {
                    url = SystemUtil.GetHostFromFullUrl(codebase);
                }
                downloadInformationKey.Close();
            }
            return url;
        }

        /// <summary>
        /// The Wow6432Node view is tried first, so a 32-bit registration wins when both exist. The
        /// DLL path is the InprocServer32 default value (empty name); Convert.ToString turns a
        /// missing value into an empty string, so callers only need to test IsNullOrEmpty.
        /// </summary>
        public static string GetCLSIDPath(string clsid)
        {
            RegistryKey classKey = Registry.ClassesRoot.OpenSubKey(@"Wow6432Node\CLSID\{" + clsid + @"}\InprocServer32");
            if (classKey == null)
                classKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\{" + clsid + @"}\InprocServer32");

            if (classKey != null)
            {
                string path = Convert.ToString(classKey.GetValue(string.Empty));
                classKey.Close();
                return path;
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same lookup order as GetCLSIDPath but returns the open read-only key itself, or
        /// null. The caller owns the handle and must close it, as DeleteKey does.
        /// </summary>
        public static RegistryKey GetClsidKey(string clsid)
        {
            RegistryKey classKey = Registry.ClassesRoot.OpenSubKey(@"Wow6432Node\CLSID\{" + clsid + "}");
            
            if (classKey == null)
                classKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\{" + clsid + "}");
            return classKey;
        }

        /// <summary>
        /// Drops the hive and the last segment from the full name. Example: for
        /// "HKEY_USERS\X\Software\Key" the first backslash is at 10 and the last at 21, so
        /// Substring(11, 11) gives "X\Software\", which is opened writable under the root from
        /// GetHive.
        /// </summary>
        private static RegistryKey GetParent(RegistryKey key)
        {
            // try get parent
            int index = key.Name.IndexOf(@"\", StringComparison.Ordinal);
            int lastIndex = key.Name.LastIndexOf(@"\", StringComparison.Ordinal);

            string subKey = key.Name.Substring(index + 1, lastIndex - index);
            return GetHive(key).OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
        }

        /// <summary>
        /// Only four roots are recognised; any other hive returns null, so the OpenSubKey call in
        /// GetParent throws and DeleteKey logs the error.
        /// </summary>
        private static RegistryKey GetHive(RegistryKey key)
        {
            int index = key.Name.IndexOf(@"\", StringComparison.Ordinal);
            string hive = key.Name.Substring(0, index);
            switch (hive)
            {
                case "HKEY_CURRENT_USER":
                    return Registry.CurrentUser;
                case "HKEY_USERS":
                    return Registry.Users;
                case "HKEY_LOCAL_MACHINE":
                    return Registry.LocalMachine;
                case "HKEY_CLASSES_ROOT":
                    return Registry.ClassesRoot;
            }

            return null;
        }

        /// <summary>
        /// Delete the sub-key from its parent.
        /// </summary>
        /// <param name="key"></param>
        internal static void DeleteKey(RegistryKey key)
        {
            // DeleteKey takes ownership of key: the finally block closes it whether or not the
            // delete succeeds, so callers must not use it afterwards. Any exception is logged and
            // swallowed.
            try
            {
                Logger.Instance.Write("Deleting {0}", key);

                // Example: a name ending in "\Software\Key" yields "\Key" from the last backslash,
                // and Trim leaves "Key".
                string subKeyName = key.Name.Substring(key.Name.LastIndexOf('\\')).Trim('\\');
                
                Logger.Instance.Write("Sub key name: {0}", subKeyName);

                // A key cannot delete itself, so the delete runs through the writable parent, and
                // DeleteSubKeyTree removes the key together with all its children.
                using (RegistryKey parent = GetParent(key))
                {
                    parent.DeleteSubKeyTree(subKeyName);
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Write(e);
            }
            finally
            {
                key.Close();
            }
        }

        /// <summary>
        /// Expects classId without braces and adds them, so "ABC" becomes "{ABC}". The child is
        /// opened only to check that it exists, and closed before DeleteSubKeyTree, which fails
        /// when the key is missing. Exceptions here are not caught.
        /// </summary>
        public static void RemoveDamagedLoader(string classId)
        {
            RegistryKey codeStoreKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Code Store Database\Distribution Units", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (codeStoreKey != null)
            {
                string key = "{" + classId + "}";
                RegistryKey keyToDelete = codeStoreKey.OpenSubKey(key);
                if (keyToDelete != null)
                {
                    keyToDelete.Close();
                    Logger.Instance.Write("Removing loader leftovers from registry");
                    codeStoreKey.DeleteSubKeyTree(key);
                }
                codeStoreKey.Close();
            }
        }
    }
}
