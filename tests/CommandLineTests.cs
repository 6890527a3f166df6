#region

using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

#endregion

namespace ALMUninstaller.Tests
{
    /// <summary>
    /// Runs the program's commands on a test machine, as a user starts them.
    /// </summary>
    public class CommandLineTests
    {
        private const string LOADER_CLASS = "{FCADE536-93F5-4577-80A3-E7C32FAC4C7D}";

        [Fact]
        public void DetectListsTheRegisteredClientFirst()
        {
            TestMachine machine = TestMachine.WithClients();
            machine.AddKey("LocalMachine", "SOFTWARE/Microsoft/Code Store Database/Distribution Units/" + LOADER_CLASS + "/DownloadInformation",
                           "CODEBASE", "http://qcserver.example:8080/qcbin/Install/loader.cab");

            string output = machine.Run("/detect");

            string[] summary = output.Substring(output.IndexOf("Summary:")).Trim().Split('\n').Skip(1).ToArray();
            Assert.Equal(4, summary.Length);
            Assert.Contains("alm1152), version 11.52 (registered)", summary[0]);
            Assert.Contains(summary, line => line.Contains("almold), version Unknown Version"));
            Assert.Contains(summary, line => line.StartsWith("QC Client (qcserver.example), version 10.0"));
            Assert.Contains(summary, line => line.StartsWith("ALM Connectivity, version 11.00"));
            Assert.Contains("No installations were found.", new TestMachine().Run("/detect"));
        }

        [Fact]
        public void VersionRemovesOnlyTheInstallationsOfThatVersion()
        {
            TestMachine machine = TestMachine.WithClients();
            string clients = Path.Combine(machine.Root, "ProgramData/HP/ALM-Client/");
            File.AppendAllText(clients + "alm1152/merged-setup_a.ini", "Missing.dll=Native\r\n");

            string output = machine.Run("/version:11.52");

            Assert.Contains("regsvr32 /u /s " + clients + "alm1152/OTAClient.dll", output);
            Assert.Contains("RegAsm /u " + clients + "alm1152/Client.Interop.dll", output);
            Assert.Contains("Failed to unregister " + clients + "alm1152/Missing.dll", output);
            Assert.False(Directory.Exists(clients + "alm1152"));
            Assert.True(Directory.Exists(clients + "almold"));

            machine.Run("/version:9.9");
            Assert.True(Directory.Exists(clients + "almold"));

            Assert.Contains("using the default one", machine.Run("/version:Unknown Version"));
            Assert.False(Directory.Exists(clients + "almold"));

            machine.Run("/version:11.00");
            Assert.False(Directory.Exists(Path.Combine(machine.Root, "Programs/Connectivity")));
            Assert.False(Directory.Exists(Path.Combine(machine.Root, "registry/LocalMachine", TestMachine.UNINSTALL_KEY.ToLowerInvariant(), "{1}")));
            Assert.True(Directory.Exists(Path.Combine(machine.Root, "CommonFiles/Mercury Interactive/TD2000_80")));
        }

        [Fact]
        public void QC10UnregistersTheFilesOfItsSetupResource()
        {
            var machine = new TestMachine();
            string folder = machine.AddFolder("CommonFiles/Mercury Interactive/TD2000_80", "OTAClient.dll");
            machine.AddKey("ClassesRoot", "CLSID/{C5CBD7B2-490C-45F5-8C40-B8C3D108E6D7}/InprocServer32", "", Path.Combine(folder, "OTAClient.dll"));

            Assert.Contains("regsvr32 /u /s " + Path.Combine(folder, "OTAClient.dll"), machine.Run("/version:10.0"));
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void CleanupRemovesClientsAndLeftovers()
        {
            TestMachine machine = TestMachine.WithClients();
            string explorer = machine.AddFolder("Programs/Explorer", "e.exe");
            machine.AddKey("LocalMachine", TestMachine.UNINSTALL_KEY + "{2}", "DisplayName", "ALM Explorer", "InstallLocation", explorer);
            string unrelated = machine.AddKey("LocalMachine", TestMachine.UNINSTALL_KEY + "{3}", "DisplayName", "Unrelated Tool");
            string loaderFile = Path.Combine(machine.AddFolder("Downloaded", "loader.dll"), "loader.dll");
            var leftovers = new List<string>
            {
                explorer, loaderFile, machine.AddFolder("tmp/TD_80/srv"),
                machine.AddKey("LocalMachine", "SOFTWARE/Microsoft/Code Store Database/Distribution Units/" + LOADER_CLASS + "/DownloadInformation"),
                machine.AddKey("ClassesRoot", "Spider10.loader"),
                machine.AddKey("ClassesRoot", "Spider10.loader.1"),
                machine.AddKey("ClassesRoot", "CLSID/" + LOADER_CLASS + "/InprocServer32", "", loaderFile),
            };
            foreach (string key in new[] { "Software/Classes/VirtualStore/MACHINE/SOFTWARE/", "Software/Classes/VirtualStore/MACHINE/SOFTWARE/Wow6432Node/", "Software/" })
            {
                leftovers.Add(machine.AddKey("CurrentUser", key + "Mercury Interactive/TestDirector/Settings"));
                leftovers.Add(machine.AddKey("Users", "S-1-5-21-1000/" + key + "Mercury Interactive/TestDirector/Settings"));
            }

            string output = machine.Run("/cleanup");

            Assert.True(output.IndexOf("regsvr32 /u /s") < output.IndexOf("Cleanup started"));
            Assert.DoesNotContain(leftovers, path => Directory.Exists(path) || File.Exists(path));
            Assert.True(Directory.Exists(unrelated));
            Assert.Contains("No installations were found.", machine.Run("/detect"));

            var bare = new TestMachine();
            string classWithNoPath = bare.AddKey("ClassesRoot", "CLSID/" + LOADER_CLASS + "/InprocServer32");
            bare.Run("/cleanup");
            Assert.False(Directory.Exists(classWithNoPath));
        }

        [Fact]
        public void UnknownCommandsPrintTheHelp()
        {
            var machine = new TestMachine();
            Assert.Contains("/version:<version>", machine.Run("/foo"));
            Assert.Contains("/version:<version>", machine.Run("/version"));
        }

        [Fact]
        public void LogFolderPathChoosesTheLogFolder()
        {
            var machine = new TestMachine();
            string logs = machine.AddFolder("logs");

            Assert.Contains("Using " + logs, machine.Run("/detect", "/logfolderpath:" + logs));
            Assert.Contains("No installations were found.", File.ReadAllText(Path.Combine(logs, "ALMUninstaller.log")));

            Assert.Contains("does not exist", machine.Run("/detect", "/logfolderpath:" + Path.Combine(machine.Root, "missing")));
            Assert.True(File.Exists(Path.Combine(machine.Root, "ALMUninstaller.log")));
        }
    }
}
