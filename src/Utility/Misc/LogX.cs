/*
 * Writes timestamped entries to a per-application log file in the documents log folder, creating
 * that folder on demand. The begin and end markers and the name-value and duration helpers all
 * pass through Log, which appends with FileX.AppendFile. Failures go to LogError, which records
 * the exception chain and swallows its own errors, so none of these methods throws to its caller.
 * Config loads an XML settings file kept beside the log on first use, and writes a fresh default
 * file when that file is missing or unreadable.
 */
namespace Prideno.Source.Utility.Misc
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using System.Configuration;

    using Prideno.Properties;

    /// <summary>
    /// LogX
    /// </summary>
    public partial class LogX
    {
        /// <summary>
        /// {0:G} prints the culture's short date and long time, and {1:000} adds the milliseconds
        /// padded to three digits, so 7 ms becomes .007.
        /// </summary>
        private const string LOG_FORMAT_DATETIME = "{0:G}.{1:000}";
        /// <summary>
        /// Stays null until Config is first read; SaveLogConfiguration and LoadLogConfiguration
        /// both assign it.
        /// </summary>
        private static LogXConfigPrideno m_logConfig;

        //================================================================================
        // LogX 
        //================================================================================

        /// <summary>
        /// Log
        /// </summary>
        public static void Log(string message)
        {
            try
            {
                // The folder is checked before every entry, so a log folder deleted while the
                // program runs is recreated.
                EnsureExistingLogDirectory();
                FileX.AppendFile(AssembleLogFileName(), AssembleLogEntry(new string[] { message })) ;
            }
            catch (Exception e)
            {
                // If the append fails, LogError tries the same file once more, and if that also
                // fails the message is lost.
                LogError(e);
            }
        }

        /// <summary>
        /// LogBegAction
        /// </summary>
        public static void LogBegAction(string message)
        {
            try
            {
                Log("=====>> " + message);
            }
            catch (Exception e)
            {
                LogError(e);
            }
        }

        /// <summary>
        /// LogEndAction
        /// </summary>
        public static void LogEndAction(string message)
        {
            try
            {
                Log("=====<< " + message);
            }
            catch (Exception e)
            {
                LogError(e);
            }
        }

        /// <summary>
        /// Log
        /// </summary>
        public static void Log(string name, object value)
        {
            try
            {
                // Produces <name>value</name> through PrintX; a null value throws on ToString here
                // and is recorded as an error instead.
                Log((new PrintX().concat(name,value.ToString()))
                    .ToString());
            }
            catch (Exception e)
            {
                LogError(e);
            }
        }

        /// <summary>
        /// LogDuration
        /// </summary>
        public static void LogDuration(DateTime start, string message)
        {
            try
            {
                DateTime end = System.DateTime.Now;
                // Subtracts ticks from DateTime.Now, so start must also be local time; a start 1.5
                // s earlier logs "message: 1500ms".
                TimeSpan span = new TimeSpan(end.Ticks - start.Ticks);
                Log(message + ": " + span.TotalMilliseconds + "ms");
            }
            catch (Exception e)
            {
                LogError(e);
            }
        }

        /// <summary>
        /// LogError
        /// </summary>
        public static void LogError(Exception e)
        {
            try
            {
                string ex = "";
                string stackTrace = "";
                // Walks the exception chain from outer to inner, joining messages as "outer <-
                // inner" and separating stack traces with an inner-exception header.
                for (Exception x = e; x != null; x = x.InnerException)
                {
                    ex += string.IsNullOrEmpty(ex) ? "" : " <- ";
                    ex += x.Message;
                    stackTrace += string.IsNullOrEmpty(stackTrace) ? "" : "\nInner Exeption:\n";
                    stackTrace += x.StackTrace;
                }

                // Unlike Log, this does not create the log folder first; with the folder missing,
                // the write fails and is swallowed below.
                FileX.AppendFile(AssembleLogFileName(), AssembleLogEntry(new string[] { ex, stackTrace }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// LogApplicationInfo
        /// </summary>
        public static void LogApplicationInfo()
        {
            try
            {
                // Collects version, date, both paths and every user setting into one nested
                // element, written as a single entry under ApplicationInfo.
                PrintX print = PrintX.Instance()
                    .concat("Version", App.ApplicationVersion)
                    .concat("Date", App.ApplicationDate)
                    .concat("ApplicationPath", FileX.GetApplicationPath())
                    .concat("ApplicationDocumentPath", FileX.GetApplicationDocumentPath(App.ApplicationName));

                foreach (SettingsProperty property in Settings.Default.Properties)
                {
                    // A setting whose value is null throws here; that aborts the whole info entry,
                    // and the error is logged instead.
                    print.concat(property.Name, Settings.Default[property.Name].ToString());
                }

                Log(PrintX.Instance()
                    .concat("ApplicationInfo", print.ToString())
                    .ToString());
            }
            catch (Exception e)
            {
                LogError(e);
            }
        }


        /// <summary>
        /// SaveLogConfiguration
        /// </summary>
        private static void SaveLogConfiguration()
        {
            FileStream fs = null;
            try
            {
                EnsureExistingLogDirectory();

                string fn = AssembleLogConfigurationFileName();
                XmlSerializer xml = new XmlSerializer(typeof(LogXConfigPrideno));
                fs = new FileStream(fn, FileMode.Create);
                // m_logConfig is set to a new default instance, with every flag false, before
                // serializing, so Config still returns defaults even if the write fails.
                xml.Serialize(fs, (m_logConfig = new LogXConfigPrideno()));
                fs.Close();
            }
            catch (Exception e)
            {
                if (fs != null)
                {
                    fs.Close();
                }
                LogError(e);
            }
        }

        /// <summary>
        /// LoadLogConfiguration
        /// </summary>
        private static void LoadLogConfiguration()
        {
            FileStream fs = null;
            try
            {
                // Defaults are set first, so a failed read still leaves a usable configuration.
                m_logConfig = new LogXConfigPrideno();
                EnsureExistingLogDirectory();

                string fn = AssembleLogConfigurationFileName();
                XmlSerializer xml = new XmlSerializer(typeof(LogXConfigPrideno));
                fs = new FileStream(fn, FileMode.Open);
                LogXConfigPrideno x = (LogXConfigPrideno)xml.Deserialize(fs);
                fs.Close();

                m_logConfig = x;
            }
            catch (Exception e)
            {
                if (fs != null)
                {
                    fs.Close();
                }
                LogError(e);
                // An unreadable or malformed file is overwritten with defaults, which also resets
                // m_logConfig.
                SaveLogConfiguration();
            }
        }

        /// <summary>
        /// AssembleLogConfigurationFileName
        /// </summary>
        private static string AssembleLogConfigurationFileName()
        {
            // The configuration file is the log file name plus .config, in the same log folder.
            return FileX.GetApplicationLogPath(App.ApplicationName) + "\\" +
                App.ApplicationName +
                LogX.LogFileConfigurationExtension;
        }

        /// <summary>
        /// AssembleLogFileName
        /// </summary>
        private static string AssembleLogFileName()
        {
            return FileX.GetApplicationLogPath(App.ApplicationName) + "\\" +
                App.ApplicationName +
                LogX.LogFileExtension;
        }

        /// <summary>
        /// EnsureExistingLogDirectory
        /// </summary>
        private static void EnsureExistingLogDirectory()
        {
            string path = FileX.GetApplicationLogPath(App.ApplicationName);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// GetTimeStamp
        /// </summary>
        private static string GetTimeStamp()
        {
            DateTime now = System.DateTime.Now;
            return String.Format(LOG_FORMAT_DATETIME, now, now.Millisecond);
        }

        //================================================================================
        // Properties 
        //================================================================================

        /// <summary>
        /// Config
        /// </summary>
        public static LogXConfigPrideno Config
        {
            get
            {
                // The first access decides: with no file present, defaults are written; otherwise
                // the file is read. Later calls return the cached instance.
                if (m_logConfig == null)
                {
                    if (File.Exists(AssembleLogConfigurationFileName()) == false)
                    {
                        SaveLogConfiguration();
                    }
                    else
                    {
                        LoadLogConfiguration();
                    }
                }
                return m_logConfig;
            }
        }

        /// <summary>
        /// LogFileExtension
        /// </summary>
        public static string LogFileExtension
        {
            get
            {
                return ".log";
            }
        }

        /// <summary>
        /// LogFileConfigurationExtension
        /// </summary>
        public static string LogFileConfigurationExtension
        {
            get
            {
                // Built on LogFileExtension, so renaming the log extension also renames the
                // configuration file.
                return LogFileExtension + ".config";
            }
        }

    }
}
