/*
 * Builds a throwaway machine with two client folders, only one of which has an ini declaring
 * version 11.52, and points the process environment at it. The test shows the form, checks the
 * 11.52 entry and clicks its only button, then expects that folder deleted and only the almold
 * entry left in the list.
 */
#region

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALMUninstaller.Handlers;
using Xunit;

#endregion

namespace ALMUninstaller.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void UninstallRemovesTheCheckedInstallationAndListsTheRest()
        {
            var machine = new TestMachine();
            string alm = machine.AddFolder("ProgramData/HP/ALM-Client/alm1152");
            File.WriteAllText(Path.Combine(alm, "merged-setup_a.ini"), "[Setup]\r\nVersion=11.52\r\n");
            machine.AddFolder("ProgramData/HP/ALM-Client/almold");
            // These variables are set on the test process itself, because the form runs in-process
            // rather than through TestMachine.Run.
            Environment.SetEnvironmentVariable("ALLUSERSPROFILE", Path.Combine(machine.Root, "ProgramData"));
            Environment.SetEnvironmentVariable("CommonProgramFiles", Path.Combine(machine.Root, "CommonFiles"));
            Logger.LogFolderPath = machine.Root;

            using (var form = new MainForm())
            {
                form.Show();
                CheckedListBox list = form.Controls.OfType<CheckedListBox>().Single();
                Assert.Equal(2, list.Items.Count);

                // If no item mentions 11.52, FindIndex returns -1 and the test fails at this call.
                list.SetItemChecked(list.Items.Cast<object>().ToList().FindIndex(item => item.ToString().Contains("11.52")), true);
                form.Controls.OfType<Button>().Single().PerformClick();

                Assert.False(Directory.Exists(alm));
                Assert.Contains("almold", Assert.Single(list.Items.Cast<object>()).ToString());
            }
        }
    }
}
