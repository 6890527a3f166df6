/*
 * Starts the uninstaller either as a console command or as a window, depending on whether any
 * arguments were passed. With arguments, it attaches to the parent console or creates a new one,
 * checks for admin rights and runs the single command named by the first argument through
 * UninstallManager. Without arguments, it opens MainForm after the same admin check. Both paths
 * write to the shared Logger, which is closed when the command finishes or when the application
 * exits.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALMUninstaller.Detection;
using ALMUninstaller.Handlers;
using ALMUninstaller.Properties;

#endregion

namespace ALMUninstaller
{
    internal static class Program
    {
        /// <summary>
        /// Set to true only on the no-argument path, before the admin check, and never reset.
        /// </summary>
        public static bool IsGuiMode { get; private set; }

        [STAThread]
        private static void Main(string[] args)
        {
            // Registered before anything else runs, so exceptions during startup are also logged.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            Application.ThreadException += ApplicationThreadException;

            if (args.Length > 0)
            {
                // Attaching to the parent console (-1) lets output appear in the calling shell; a
                // new console is allocated only if that fails.
                if (!Win32.AttachConsole(-1))
                {
                    Logger.Instance.Write("Could not attach console");
                    if (!Win32.AllocConsole())
                    {
                        Logger.Instance.Write("Could not allocate console");
                    }
                }

                if (!SystemUtil.IsUserAdmin())
                {
                    PrintUserNotAdminMessage();
                }
                else
                {
                    RunCommandLine(args);
                }
                Win32.FreeConsole();
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.ApplicationExit += OnApplicationExit;

                IsGuiMode = true;

                if (!SystemUtil.IsUserAdmin())
                {
                    MessageBox.Show(Resources.UserNotAdminMessage);
                    return;
                }
                Application.Run(new MainForm());
            }
        }

        private static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Logger.Instance.Write(Resources.UnhandledExeception, e.Exception);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Instance.Write(Resources.UnhandledExeception, e.ExceptionObject);
        }

        private static void RunCommandLine(IList<string> args)
        {
            InitLogger();
            var manager = new UninstallManager();

            // Only args[0] picks the command; the other arguments are read only by InitLogger.
            switch (args[0].ToLower())
            {
                case "/detect":
                    List<Installation> installations = manager.Detect();
                    Logger.Instance.Write("Summary:");
                    foreach (Installation installation in installations)
                    {
                        Logger.Instance.Write(installation.ToString());
                    }

                    if (installations.Count == 0)
                    {
                        Logger.Instance.Write("No installations were found.");
                    }
                    break;

                default:
                    // The version keeps its original case because it is split from args[0], not
                    // from the lowercased copy. Example: "/version:11.50" splits into "/version"
                    // and "11.50", and "11.50" is then matched exactly against the detected
                    // versions.
                    if (args[0].ToLower().StartsWith("/version:"))
                    {
                        string[] versionArg = args[0].Split(':');
                        if (versionArg.Length == 1)
                        {
                            PrintHelpMessage();
                        }
                        else
                        {
                            string version = versionArg[1];
                            manager.Uninstall(version);
                        }
                    }
                    else if (args[0].ToLower() == "/cleanup")
                    {
                        // Uninstalls every detected installation, then runs the extra cleanup
                        // pass.
                        List<Installation> allInstallations = manager.Detect();
                        manager.Uninstall(allInstallations, true);
                    }
                    else
                    {
                        PrintHelpMessage();
                    }
                    break;
            }
            Logger.Instance.Close();
        }

        public static void InitLogger()
        {
            // Environment.GetCommandLineArgs also contains the program path, which never matches
            // the prefix. If several log-path arguments exist, each existing folder overwrites the
            // previous one, so the last one wins.
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (!arg.ToLower().StartsWith("/logfolderpath:"))
                    continue;

                // Cuts at the first colon only, so the drive colon survives. Example:
                // "/logfolderpath:C:\logs" has its first colon at 14, which leaves "C:\logs".
                string path = arg.Substring(arg.IndexOf(':') + 1);
                if (!string.IsNullOrEmpty(path))
                {
                    Console.WriteLine(Resources.UsingPathForLogFile, path);

                    if (System.IO.Directory.Exists(path))
                    {
                        Logger.LogFolderPath = path;
                        Logger.Instance.Write("Log Path: {0}", path);
                    }
                    else
                    {
                        Console.WriteLine(Resources.LogPathDoesNotExist, path, System.IO.Directory.GetCurrentDirectory());
                    }
                }
            }
        }

        private static void PrintUserNotAdminMessage()
        {
            Logger.Instance.Write(Resources.UserNotAdminMessage);
        }

        private static void PrintHelpMessage()
        {
            Logger.Instance.Write(Resources.CommandLineHelp);
        }

        private static void OnApplicationExit(object sender, EventArgs e)
        {
            Logger.Instance.Close();
        }
    }
}
