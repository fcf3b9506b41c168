/*
 * Runs the WPF application's startup and global services. OnStartup applies the saved culture,
 * reloads the merged resource dictionaries, registers TextBox class handlers and keeps any
 * command-line arguments for GetStartArguments. Creating the main window is deferred until
 * ApplicationInitialize is invoked with the splash form, which queues FmMain on the dispatcher.
 * The unhandled-exception handler logs the error, compresses the log files, shows an error dialog
 * and shuts down through ShutDown, which raises the shared error flag. Static members give fixed
 * folder names, file extensions and version data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Globalization;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Prideno.Source.Forms;
using static Prideno.Source.Forms.MessageBoxText;
using Prideno.Source.Utility.Misc;

namespace Prideno
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Because this handler is subscribed here, invoking ApplicationInitialize anywhere
            // will queue creation of the main window.
            ApplicationInitialize += PerformApplicationInitialize;
        }

        internal delegate void ApplicationInitializeDelegate(FmSplash fmSplash);

        /// <summary>
        /// A multicast field, so invoking it runs every subscribed handler in the order they were
        /// added.
        /// </summary>
        internal ApplicationInitializeDelegate ApplicationInitialize;

        public static App Current
        {
            // Gives null when Application.Current is not an App.
            get { return Application.Current as App; }
        }

        public static FmMain CurrentFmMain
        {
            // Gives null until PerformApplicationInitialize's queued work has set MainWindow to an
            // FmMain.
            get { return Current.MainWindow as FmMain; }
        }

        private static bool m_isInitialized = true;

        public static bool IsInitialized
        {
            get{ return m_isInitialized; }
            set{ m_isInitialized = value; }
        }

        public static void ShutDown()
        {
            // Set before Shutdown so that code running during shutdown sees IsApplicationError as
            // true.
            m_isApplicationError = true;
            Current.Shutdown();
        }

        /// <summary>
        /// Application StartUp event: 
        /// - Stores the commandline arguments.
        /// - Sets the correct UI-culture based on the culture saved by the user.
        /// </summary>
        ///<param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // A null or empty setting skips both the culture switch and the frame-rate override
            // below.
            var sCultureInfo = global::Prideno.Properties.Settings.Default.CultureInfo;
            if (!string.IsNullOrEmpty(sCultureInfo))
            {
                try
                {
                    // CurrentCulture drives number and date formatting, and CurrentUICulture
                    // drives resource lookup. An unknown culture name throws here, and the catch
                    // logs it and leaves the rest of the block undone.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(sCultureInfo);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(sCultureInfo);
                    // The Source URIs are copied first because the collection is cleared next.
                    // Each dictionary is then loaded again from its URI after the new culture is
                    // set.
                    var resourceDictionaries = new List<Uri>();
                    foreach (var resourceDictionary in Application.Current.Resources.MergedDictionaries)
                    {
                        resourceDictionaries.Add(resourceDictionary.Source);
                    }
                    Application.Current.Resources.MergedDictionaries.Clear();
                    ResourceDictionary curResourceDictionary;
                    foreach (var resourceDictionary in resourceDictionaries)
                    {
                        curResourceDictionary = new ResourceDictionary();
                        curResourceDictionary.Source = resourceDictionary;
                        Application.Current.Resources.MergedDictionaries.Add(curResourceDictionary); ;
                    }
                }
                catch (Exception ex)
                {
                    LogX.LogError(ex);
                }
                // Sets 60 frames per second as the default for every Timeline, but only when a
                // culture setting is present.
                Timeline.DesiredFrameRateProperty.OverrideMetadata(
                typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = 60 });

            }

            // Class handlers apply to every TextBox in the application, so each one gets these
            // focus, mouse-down and mouse-capture handlers.
            EventManager.RegisterClassHandler(typeof(TextBox), TextBox.GotFocusEvent,
                new RoutedEventHandler(Themes.resGlobalStyles.TextBox_GotFocusHandler));
            EventManager.RegisterClassHandler(typeof(TextBox), TextBox.PreviewMouseLeftButtonDownEvent,
                new MouseButtonEventHandler(Themes.resGlobalStyles.TextBox_SelectivelyIgnoreMouseButtonHandler));
            EventManager.RegisterClassHandler(typeof(TextBox), TextBox.GotMouseCaptureEvent,
                new RoutedEventHandler(Themes.resGlobalStyles.TextBox_SelectAllTextHandler));

            base.OnStartup(e);

            // check for commandline arguments
            if (e.Args.Count() > 0)
            {
                // Only stored when at least one argument exists, so the key is missing for an
                // argument-free start.
                Application.Current.Properties.Add("StartupEventArgs", e);
            }
        }

        public static string[] GetStartArguments()
        {
            // A missing key gives null from Properties, which makes the method return null when no
            // arguments were passed.
            StartupEventArgs e = Application.Current.Properties["StartupEventArgs"] as StartupEventArgs;
            if (e == null)
            {
                return null;
            }
            return e.Args;
        }

        private void PerformApplicationInitialize(FmSplash fmSplash)
        { 
            // Invoke the Mainwindow
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                (Invoker)(() =>
            {
                MainWindow = new FmMain();
                MainWindow.Show();
            }));
        }

        public static void DoEvents()
        {
            // Synchronously invokes an empty delegate at Send priority and returns once it has
            // run.
            Current.Dispatcher.Invoke(System.Windows.Threading.
                          DispatcherPriority.Send, new ThreadStart(delegate { }));
        }

        public static void Wait(long milliseconds)
        {
            // For example, a wait of 500 ms sets a target 5,000,000 ticks ahead, since one tick is
            // 100 ns. A zero or negative value returns without a call to DoEvents.
            Int64 nLookFor = (DateTime.Now.AddMilliseconds(milliseconds)).Ticks;
            while (DateTime.Now.Ticks < nLookFor)
                DoEvents();
        }

        public static string ApplicationName
        {
            get { return "ecoVisor"; }
        }

        public static string ApplicationProjectFileFolderName
        {
            get { return "projects"; }
        }

        public static string ApplicationDisclaimerFolderName
        {
            get { return "disclaimer"; }
        }
        public static string ApplicationTemplateFileFolderName
        {
            get { return "templates"; }
        }

        public static string ApplicationTemplateFileFolderPath
        {
            get
            {
                // Gives a relative path joined with a backslash, such as projects\templates.
                return ApplicationProjectFileFolderName + @"\" + ApplicationTemplateFileFolderName;
            }
        }
        public static string ApplicationVersion
        {
            get
            {
                // The four-part assembly version, in the form major.minor.build.revision.
                return Assembly.GetExecutingAssembly().GetName(false).Version.ToString();
            }
        }

        public static string ApplicationDate
        {
            // The "G" format uses the current culture's short date followed by the long time.
            get { return string.Format("{0:G}", FileX.GetApplicationFileDate()); }
        }

        public static void LogError(Exception e)
        {
            LogX.LogError(e);
        }

        private static bool m_isApplicationError = false;

        public static bool IsApplicationError
        {
            get { return m_isApplicationError; }
            set { m_isApplicationError = value; }
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            LogError(e.Exception);
            // Starts as an empty array, so the dialog still opens with no attachments if
            // compression throws.
            string[] attachments = new string[0];
            try
            {
                // compress log files
                attachments = CompressX.CompressLogFiles(FileX.GetApplicationLogPath(ApplicationName), LogX.LogFileExtension);
            }
            catch { }

            // Show error message
            string innerMessage = "";
            Exception exception = e.Exception;
            // Walks the InnerException chain. An outer message "A" with an inner message "B"
            // becomes "A, B".
            for (; exception != null; exception = exception.InnerException)
            {
                innerMessage += string.IsNullOrEmpty(innerMessage) ? "" : ", ";
                innerMessage += exception.Message;
            }

            FmMessageBox.Show(MessageBoxTexts.DialogGeneralError, true, new string [] {ApplicationName, innerMessage }, attachments);
            // Handled stops WPF's default crash behaviour. ShutDown then ends the application and
            // sets IsApplicationError.
            e.Handled = true;

            // application must be shutdown to avoid endless loop before showing this Messagebox
            ShutDown();
        }

        public static string ProjectFileExtension
        {
            // The extension includes its leading dot.
            get { return ".evprj"; }
        }

        public static string CatalogFileExtension
        {
            get { return ".evdat"; }
        }
        public static string ProjectTemplateArchiveFileInfix
        {
            get { return ".evprt"; }
        }

        public static string LogArchiveFileInfix
        {
            get { return ".logfiles"; }
        }

        public static string ImageFileExtensions
        {
            // Semicolon-separated wildcard patterns, one for each accepted image type.
            get { return "*.jpg;*.jpeg;*.png;*.gif;*.bmp";; }
        }

    }

}
