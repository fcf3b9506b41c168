/*
 * Shows an information dialog with the application name, version, current year and license state,
 * and lets the user enter or clear a license key. The constructor and each license-related handler
 * read the remaining trial period and pass it to SetLiceningInformation, which decides which
 * license panels are visible. In that method, a value of int.MaxValue is treated as an installed
 * valid license. Two stack panels swap visibility, so either the action buttons or the key input
 * field is shown.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.License;

namespace Prideno.Source.Forms
{
    public partial class FmInfo
    {
        public FmInfo()
        {
            InitializeComponent();

            tbApplication.Text = App.ApplicationName;
            rnVersion.Text = App.ApplicationVersion;
            rnCopyright.Text = DateTime.Today.Year.ToString();

            int daysRemaining = LicenseCheck.GetRemainingTrialPeriod();
            SetLiceningInformation(daysRemaining, false);
        }

        private void btOk(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btLogo_Click(object sender, MouseButtonEventArgs e)
        {
            // Reuses the buy-license handler and passes nulls, which that handler never reads.
            btBuyLicense_Click(null, null);
        }

        private void btEnterLicense_Click(object sender, RoutedEventArgs e)
        {
            spButtons.Visibility = Visibility.Collapsed;
            spLicenseInput.Visibility = Visibility.Visible;
        }

        private void btBuyLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The market setting is lowercased and used as a path segment, so a Market of "DE"
                // opens ProductWebsiteUrl + "/de/".
                string market = Properties.Settings.Default.Market.ToLower();
                System.Diagnostics.Process.Start(Properties.Settings.Default.ProductWebsiteUrl + "/" + market + "/");
            }
            catch (Exception)
            {
                // Any exception from reading settings or launching the URL ends here, and the base
                // URL is shown so the user can open it by hand.
                FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogDisplayWebsiteError, Properties.Settings.Default.ProductWebsiteUrl);
            }
        }

        private void tbLicenseInput_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Only checks that the text is non-empty; the key itself is validated when the user
            // confirms.
            tbLicenseInput.Foreground = (tbLicenseInput.Text.Length > 0) ? CustomColors.InputOk : CustomColors.InputErroneus;
        }

        private void btEnterLicenseFinished_Click(object sender, RoutedEventArgs e)
        {
            // Input that starts with "<clear>" removes the installed license instead of checking a
            // key, and the rest of the text is ignored.
            if (!String.IsNullOrEmpty(tbLicenseInput.Text) && tbLicenseInput.Text.StartsWith("<clear>"))
            {
                LicenseCheck.RemoveLicense();

                tbLicenseInput.Text = "";
                tbLicenseInput.Foreground = CustomColors.InputOk;
                
                spButtons.Visibility = Visibility.Visible;
                spLicenseInput.Visibility = Visibility.Collapsed;
            }
            else
            {
                // On success the input is emptied and the buttons come back; on failure the input
                // panel stays open, marked with the error colour, so the user can correct the key.
                if (LicenseCheck.DoLicenseCheck(tbLicenseInput.Text))
                {
                    tbLicenseInput.Text = "";
                    tbLicenseInput.Foreground = CustomColors.InputOk;

                    spButtons.Visibility = Visibility.Visible;
                    spLicenseInput.Visibility = Visibility.Collapsed;
                }
                else
                {
                    tbLicenseInput.Foreground = CustomColors.InputErroneus;
                }
            }

            // Refreshes after either branch so the panels match the license state that was just
            // changed.
            int daysRemaining = LicenseCheck.GetRemainingTrialPeriod();
            SetLiceningInformation(daysRemaining, false);
        }

        private void btEnterLicenseCancelled_Click(object sender, RoutedEventArgs e)
        {
            tbLicenseInput.Text = "";
            tbLicenseInput.Foreground = CustomColors.InputOk;

            spButtons.Visibility = Visibility.Visible;
            spLicenseInput.Visibility = Visibility.Collapsed;

            int daysRemaining = LicenseCheck.GetRemainingTrialPeriod();
            SetLiceningInformation(daysRemaining, false);
        }

        private void btReEnterLicense_Click(object sender, RoutedEventArgs e)
        {
            int daysRemaining = LicenseCheck.GetRemainingTrialPeriod();
            // Passing true forces the trial panel open even when a valid license is installed, so
            // that case shows tbLicenseOk inside it.
            SetLiceningInformation(daysRemaining, true);
        }

        private void SetLiceningInformation(int daysRemaining, bool isDisplayAlways)
        {
            // With daysRemaining 5 and false, the trial grid shows "5" and the trial-ok text; with
            // int.MaxValue and false, only the valid-license grid is shown.
            if (daysRemaining != int.MaxValue || isDisplayAlways)
            {
                // trial
                gdLicenseTrial.Visibility = Visibility.Visible;
                gdLicenseValid.Visibility = Visibility.Collapsed;

                if (daysRemaining != int.MaxValue)
                {
                    rnDays.Text = daysRemaining.ToString();

                    tbLicenseOk.Visibility = Visibility.Collapsed;
                    // Any value below 1, such as 0 or a negative count, is shown as an expired
                    // trial.
                    tbLicenseTrialOk.Visibility = (daysRemaining < 1) ? Visibility.Collapsed : Visibility.Visible;
                    tbLicenseTrialInvalid.Visibility = (daysRemaining < 1) ? Visibility.Visible : Visibility.Collapsed;
                }
                // valid license installed
                else
                {
                    tbLicenseTrialOk.Visibility = Visibility.Collapsed;
                    tbLicenseTrialInvalid.Visibility = Visibility.Collapsed;
                    tbLicenseOk.Visibility = Visibility.Visible;
                }
            }
            else
            {
                gdLicenseTrial.Visibility = Visibility.Collapsed;
                gdLicenseValid.Visibility = Visibility.Visible;
            }
        }
    }
}
