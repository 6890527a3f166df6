#region

using System;
using System.IO;

#endregion

namespace ALMUninstaller.Handlers
{
    /// <summary>
    /// Writes each line to the log file in LogFolderPath and, in console mode, to the console.
    /// </summary>
    public class Logger
    {
        private const string LOG_FILE_NAME = "ALMUninstaller.log";
        private static readonly Logger m_instance = new Logger();
        private StreamWriter m_writer;
        private string m_filePath;

        static Logger()
        {
            LogFolderPath = Directory.GetCurrentDirectory();
        }

        public static Logger Instance
        {
            get { return m_instance; }
        }

        public static string LogFolderPath { get; set; }

        public void Write(string format, params object[] args)
        {
            Write(string.Format(format, args));
        }

        public void Write(object value)
        {
            Write(Convert.ToString(value));
        }

        /// <summary>
        /// Opens the log file again when LogFolderPath has changed or after Close.
        /// </summary>
        public void Write(string message)
        {
            lock (this)
            {
                string filePath = Path.Combine(LogFolderPath, LOG_FILE_NAME);
                if (m_writer == null || filePath != m_filePath)
                {
                    Close();
                    m_writer = new StreamWriter(filePath, true);
                    m_filePath = filePath;
                }
                m_writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, message);
                m_writer.Flush();
            }

            if (!Program.IsGuiMode)
            {
                Console.WriteLine(message);
            }
        }

        public void Close()
        {
            lock (this)
            {
                if (m_writer != null)
                {
                    m_writer.Close();
                    m_writer = null;
                }
            }
        }
    }
}
