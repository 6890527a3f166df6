#region

using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;

#endregion

namespace ALMUninstaller.Tests
{
    /// <summary>
    /// A small Windows-like machine in a temporary folder: client folders, Mono registry hives as
    /// files, and the environment that points the program at them.
    /// </summary>
    internal class TestMachine
    {
        public const string UNINSTALL_KEY = "SOFTWARE/Microsoft/Windows/CurrentVersion/Uninstall/";

        public TestMachine()
        {
            Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(Root, "tmp"));
        }

        public string Root { get; private set; }

        /// <summary>
        /// The QC 10 client, a registered 11.52 client, a client with no ini and a connectivity
        /// add-in.
        /// </summary>
        public static TestMachine WithClients()
        {
            var machine = new TestMachine();
            machine.AddFolder("CommonFiles/Mercury Interactive/TD2000_80", "OTAClient.dll");
            string alm = machine.AddFolder("ProgramData/HP/ALM-Client/alm1152", "OTAClient.dll", "Client.Interop.dll");
            File.WriteAllText(Path.Combine(alm, "merged-setup_a.ini"),
                              "[Setup]\r\nVersion=11.52\r\n[Register]\r\nOTAClient.dll=Native\r\nClient.Interop.dll=Managed\r\n");
            machine.AddFolder("ProgramData/HP/ALM-Client/almold", "WebClient.dll");
            machine.AddKey("ClassesRoot", "CLSID/{C5CBD7B2-490C-45F5-8C40-B8C3D108E6D7}/InprocServer32", "", Path.Combine(alm, "OTAClient.dll"));
            machine.AddKey("LocalMachine", UNINSTALL_KEY + "{1}", "DisplayName", "ALM Connectivity", "DisplayVersion", "11.00",
                           "InstallLocation", machine.AddFolder("Programs/Connectivity", "c.dll"));
            return machine;
        }

        /// <summary>
        /// Creates the folder under Root with the given empty files and returns its path.
        /// </summary>
        public string AddFolder(string folder, params string[] files)
        {
            string path = Path.Combine(Root, folder);
            Directory.CreateDirectory(path);
            foreach (string file in files)
            {
                File.WriteAllText(Path.Combine(path, file), string.Empty);
            }
            return path;
        }

        /// <summary>
        /// Writes a key as Mono keeps it; hive is LocalMachine, ClassesRoot, Users or CurrentUser,
        /// and the key's path is '/' separated. Returns the key's folder.
        /// </summary>
        public string AddKey(string hive, string key, params string[] namesAndValues)
        {
            string folder = Path.Combine(Root, hive == "CurrentUser" ? "home/.mono/registry" : "registry", hive, key.ToLowerInvariant());
            Directory.CreateDirectory(folder);
            var values = new StringBuilder("<values>");
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                values.AppendFormat("<value name=\"{0}\" type=\"string\">{1}</value>",
                                    SecurityElement.Escape(namesAndValues[i]), SecurityElement.Escape(namesAndValues[i + 1]));
            }
            File.WriteAllText(Path.Combine(folder, "values.xml"), values + "</values>");
            return folder;
        }

        /// <summary>
        /// Runs the program with the arguments on this machine and returns what it printed.
        /// </summary>
        public string Run(params string[] args)
        {
            string exe = typeof(UninstallManager).Assembly.Location;
            var startInfo = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Root,
            };
            startInfo.EnvironmentVariables["HOME"] = Path.Combine(Root, "home");
            startInfo.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "registry");
            startInfo.EnvironmentVariables["TMPDIR"] = Path.Combine(Root, "tmp");
            startInfo.EnvironmentVariables["ALLUSERSPROFILE"] = Path.Combine(Root, "ProgramData");
            startInfo.EnvironmentVariables["CommonProgramFiles"] = Path.Combine(Root, "CommonFiles");
            using (Process process = Process.Start(startInfo))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
