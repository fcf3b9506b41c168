/*
 * Lets the user enter an e-mail address and build a branded copy of the Lite setup. The button is
 * enabled only for a valid address. Clicking it saves the address to settings and runs
 * PerformBranding on a BackgroundWorker. PerformBranding downloads the market-specific setup from
 * the product website into the application document folder. It then copies the file to a name with
 * "#email#" inserted before ".exe" and deletes the download. Every UI update from the worker is
 * posted to the Dispatcher, and clicking the local path opens its folder.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Threading;
using System.IO;

namespace Prideno.Source.Forms
{
    public partial class FmBranding
    {
        private BackgroundWorker worker;
        /// <summary>
        /// Set by RunWorkerThread just before the worker starts, and called by worker_DoWork on the
        /// worker thread.
        /// </summary>
        private DoWorkEventHandler workerCallback;

        public FmBranding()
        {
            InitializeComponent();

            tbEmail.Text = Properties.Settings.Default.MailTo;
        }

        private void tbEmailChanged(object sender, TextChangedEventArgs e)
        {
            // The button is enabled only when the text is non-empty and passes the address check.
            // Every edit re-evaluates it.
            if (!String.IsNullOrEmpty(tbEmail.Text) && Source.Utility.Misc.StringX.IsValidEmailAddress(tbEmail.Text))
            {
                btBrand.IsEnabled = true;
            }
			else
			{
				btBrand.IsEnabled = false;
			}
		}

        #region Eventhandler
        private void rnLocalFilePath_MouseEnter(object sender, MouseEventArgs e)
        {
            rnLocalFilePath.Foreground = Source.Utility.CustomControls.CustomColors.Link;
        }

        private void rnLocalFilePath_MouseLeave(object sender, MouseEventArgs e)
        {
            rnLocalFilePath.Foreground = Source.Utility.CustomControls.CustomColors.Enabled;
        }

        private void rnLocalFilePath_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the folder that contains the branded file shown in rnLocalFilePath, not the
            // file itself.
            System.Diagnostics.Process.Start(new FileInfo(rnLocalFilePath.Text).DirectoryName);
        }

        /// <summary>
        /// Event method: is called if user clicks the button-control 
        /// </summary>
        private void btBrand_Click(object sender, RoutedEventArgs e)
        {
            // The trimmed address is stored in settings and also kept locally for the worker.
            String email = Properties.Settings.Default.MailTo = tbEmail.Text.Trim();

            // A new worker is created for each click, and its DoWork is routed through
            // worker_DoWork.
            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = false;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(worker_DoWork);

            // The lambda captures the plain string, so the worker thread never reads tbEmail, a UI
            // control owned by the dispatcher thread.
            DoWorkEventHandler brandMethod = new DoWorkEventHandler((object sender2, DoWorkEventArgs e2) => 
                {
                    PerformBranding(email);
                } 
            );
            
            RunWorkerThread(brandMethod);
        }
        #endregion

        /// <summary>
        /// Runs on the worker thread. Each UI change goes through Dispatcher.BeginInvoke, which
        /// queues it without waiting, so the download and file work continue right away.
        /// </summary>
        private void PerformBranding(String email)
        {
            try
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new SendOrPostCallback(
                    delegate(object state)
                    {
                        System.Windows.Input.Mouse.OverrideCursor = Source.Utility.Misc.CursorX.Wait;
                        this.btBrand.IsEnabled = false;
                        this.tbEmail.IsEnabled = false;
                        this.tbProgress0.Visibility = Visibility.Visible;
                        this.tbProgressA.Visibility = Visibility.Visible;
                    }
                ), null);

                // 1. Download Lite setup from the webserver
                String dl = DownloadLiteVersion();

                #region Performing branding
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new SendOrPostCallback(
                    delegate(object state)
                    {
                        this.tbProgressB.Visibility = Visibility.Visible;
                    }
                ), null);


                String brandedFileName = dl.Substring(0, dl.Length - 4) + "#" + email + "#.exe";
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new SendOrPostCallback(
                    delegate(object state)
                    {
                        this.rnEmail.Text = email;
                        this.rnLocalFilePath.Text = brandedFileName;
                        this.tbProgressB.Visibility = Visibility.Visible;
                    }
                ), null);

                // Copying with overwrite and then deleting the download acts as a rename that
                // replaces an earlier branded file with the same name.
                File.Copy(dl, brandedFileName, true);
                File.Delete(dl);
                #endregion

                #region Display finish info
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new SendOrPostCallback(
                    delegate(object state)
                    {
                        this.tbProgressC.Visibility = Visibility.Visible;
                    }
                ), null);
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure, including a rethrown download error, is logged, and the remaining
                // steps are skipped.
                Source.Utility.Misc.LogX.LogError(ex);
            }
            finally
            {
                // Always re-enables the address box and restores the cursor. The button stays
                // disabled until tbEmailChanged runs again.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new SendOrPostCallback(
                    delegate(object state)
                    {
                        this.tbEmail.IsEnabled = true;
                        System.Windows.Input.Mouse.OverrideCursor = null;
                    }
                ), null);
            }
        }

        /// <summary>
        /// Downloads the lite version for engrafting the given e-mail address
        /// </summary>
        /// <returns>The local lite file path</returns>
        private String DownloadLiteVersion()
        {
            try
            {
                #region Determine the setup file resources: "Name + FileExtension" 
                // The setup file name combines application name, version, "L" and the market code.
                // The same name is used locally and remotely.
                String setupFile = "";
                String filePathRemote = "";
                String filePathLocal = "";

                // This is the name of the lite setup file
                setupFile = "Setup-"+App.ApplicationName+"."+App.ApplicationVersion+".L"+Properties.Settings.Default.Market+".exe";

                // These are the file resources
                filePathLocal = Source.Utility.Misc.FileX.GetApplicationDocumentPath(App.ApplicationName) + @"\" + setupFile;
                // The remote URL is the website base, the market code in lower case, a fixed asset
                // path and the setup file name.
                filePathRemote = Properties.Settings.Default.ProductWebsiteUrl + @"/" + 
                    Properties.Settings.Default.Market.ToLower() + @"/assets/plugindata/poola/" + setupFile;
                #endregion

                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new SendOrPostCallback(
                    delegate(object state)
                    {
                        this.rnRemoteFilePath.Text = filePathRemote;
                    }
                ), null);

                // File.Delete does not throw when the file is absent, so a missing earlier
                // download is fine.
                File.Delete(filePathLocal);

                System.Net.WebClient Client = new System.Net.WebClient();
                // Downloads synchronously, which blocks only the worker thread.
                Client.DownloadFile(filePathRemote, filePathLocal);

                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new SendOrPostCallback(
                    delegate(object state)
                    {
                        this.rnStatus.Text = this.rsStatusOk.Text;
                        this.rnStatus.Foreground = Source.Utility.CustomControls.CustomColors.InputFinished;
                    }
                ), null);

                return filePathLocal;
            }
            catch (Exception ex)
            {
                // Shows the error status and then rethrows, so PerformBranding stops before
                // copying anything.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new SendOrPostCallback(
                    delegate(object state)
                    {
                        this.rnStatus.Text = this.rsStatusError.Text;
                        this.rnStatus.Foreground = Source.Utility.CustomControls.CustomColors.InputErroneus;
                    }
                ), null);

                
                throw ex;
            }
        }

        #region Background Worker
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs the handler stored by RunWorkerThread. Exceptions propagate to the
                // BackgroundWorker.
                this.workerCallback(sender, e);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stores the handler before starting, because worker_DoWork reads it on the worker thread.
        /// It needs this.worker to already exist, as btBrand_Click ensures, and it always returns
        /// true.
        /// </summary>
        public bool RunWorkerThread(DoWorkEventHandler workHandler)
        {
            this.workerCallback = workHandler;
            this.worker.RunWorkerAsync();
            return true;
        }
        #endregion

    }
}
