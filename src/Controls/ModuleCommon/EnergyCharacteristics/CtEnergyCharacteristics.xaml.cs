/*
 * Fills a comparison table of reference, current and optimized values, with a derived potential
 * column, one row per energy characteristic. It also shows a CO2 comparison chart when all three
 * CO2 inputs are positive. Callers fill each row through its Set method, and most rows go through
 * SetTableValues, which formats the three values and computes the percentage saving of optimized
 * against current. Remediation costs and payback period fill only the optimized column. Two
 * buttons open modal popups for energy costs and payback settings, then raise PropertyChanged so
 * subscribers can recompute; the payback popup receives the PaybackData held here.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Forms;
using Prideno.Source.Utility.Misc;


namespace Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics
{
    public partial class CtEnergyCharacteristics : UserControl
    {
        #region Members

        /// <summary>
        /// Payback inputs handed to the payback popup, replaceable through the PaybackData
        /// property.
        /// </summary>
        private PaybackData m_paybackData = new PaybackData();

        #endregion

        #region Constructors

        public CtEnergyCharacteristics()
        {
            InitializeComponent();

            // Must run after InitializeComponent, because the two currency Run elements are
            // created when the XAML loads.
            MasterCatalog.SetCurrency(new Run[] { rnEnergyCostsCurrency, rnRemediationCostsCurrency });
        }

        #endregion

        #region Methods

        public void Reset()
        {
        }

        public void SetEnergyDemandTotal(double refValue, double curValue, double optValue)
        {
            SetTableValues(tbRefDemandTotal, tbCurDemandTotal, tbOptDemandTotal, tbPotDemandTotal, refValue, curValue, optValue);
        }

        public void SetEnergyDemandPrimary(double refValue, double curValue, double optValue)
        {
            SetTableValues(tbRefDemandPrimary, tbCurDemandPrimary, tbOptDemandPrimary, tbPotDemandPrimary, refValue, curValue, optValue);
        }

        public void SetHullThermal(double refValue, double curValue, double optValue)
        {
            SetTableValues(tbRefHullThermal, tbCurHullThermal, tbOptHullThermal, tbPotHullThermal, refValue, curValue, optValue);
        }

        public void SetRequiredHeatingPower(double refValue, double curValue, double optValue)
        {
            // Each value is divided by 1000 before display, so 12500 shows as 12.5; the potential
            // percentage is a ratio, so the scaling does not change it.
            SetTableValues(tbRefRequiredPower, tbCurRequiredPower, tbOptRequiredPower, tbPotRequiredPower, refValue / 1000.0, curValue / 1000.0, optValue / 1000.0);
        }

        public void SetCO2Emission(double refValue, double curValue, double optValue)
        {
            // Chart and table values appear only when all three emissions are positive. Otherwise
            // the chart is hidden and set to equal values of 100, and the table shows zeros.
            if ((refValue > 0) && (curValue > 0) && (optValue > 0))
            {
                ctCO2Comparision.Visibility = Visibility.Visible;

                ctCO2Comparision.SetComparisionValues(refValue, curValue, optValue);

                SetTableValues(tbRefCO2Emission, tbCurCO2Emission, tbOptCO2Emission, tbPotCO2Emission, refValue, curValue, optValue);
            }
            else
            {
                ctCO2Comparision.Visibility = Visibility.Hidden;

                ctCO2Comparision.SetComparisionValues(100, 100, 100);

                SetTableValues(tbRefCO2Emission, tbCurCO2Emission, tbOptCO2Emission, tbPotCO2Emission, 0, 0, 0);
            }
        }

        public void SetRemediationCosts(double refValue, double curValue, double optValue)
        {
            // All four cells are cleared first, so only the optimized cell ends up with text, and
            // it stays blank when the value is NaN.
            tbRefRemediationCosts.Text = tbCurRemediationCosts.Text = tbOptRemediationCosts.Text = tbPotRemediationCosts.Text = "";

            if (double.IsNaN(optValue))
                tbOptRemediationCosts.Text = "";
            else
                tbOptRemediationCosts.Text = optValue.FormatTDF2();
        }

        public void SetEnergyCosts(double refValue, double curValue, double optValue)
        {
            SetTableValues(tbRefEnergyCosts, tbCurEnergyCosts, tbOptEnergyCosts, tbPotEnergyCosts, refValue, curValue, optValue);
        }

        public void SetPaybackPeriod(double refValue, double curValue, double optValue)
        {
            tbRefPaybackPeriod.Text = tbCurPaybackPeriod.Text = tbOptPaybackPeriod.Text = tbPotPaybackPeriod.Text = "";

            if (double.IsNaN(optValue))
                tbOptPaybackPeriod.Text = "";
            else
            {
                // Display is clamped to the range 1 to 35: 0.5 shows as "< " plus 1 formatted, 40
                // as "> " plus 35 formatted, and 12.3 as itself.
                if (optValue <= 1)
                    tbOptPaybackPeriod.Text = "< " + (1.0).FormatDF2();
                else
                    if (optValue > 35)
                        tbOptPaybackPeriod.Text = "> " + (35.0).FormatDF2();
                    else
                        tbOptPaybackPeriod.Text = optValue.FormatDF2();
            }
        }

        public void OnPropertyChanged(string name)
        {
            // Nothing is raised when no handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Additional Events

        public event PropertyChangedEventHandler PropertyChanged;

        private void btEnergyCosts_Click(object sender, RoutedEventArgs e)
        {
            FmPopup popup = new FmPopup(btEnergyCosts, rsCostHeader.Text, new CtEnergyCosts());
            // ShowDialog blocks until the popup closes, so the notification below fires only after
            // the user has finished with the costs.
            popup.ShowDialog();

            OnPropertyChanged("EnergyCosts");
        }

        private void btPaybackPeriod_Click(object sender, RoutedEventArgs e)
        {
            // The popup is given the PaybackData property as it is at click time.
            FmPopup popup = new FmPopup(btPaybackPeriod, rsPaybackHeader.Text, new CtPayback(PaybackData));
            popup.ShowDialog();

            OnPropertyChanged("PaybackPeriod");
        }


        #endregion

        #region Helper

        private void SetTableValues(TextBlock tbRef, TextBlock tbCur, TextBlock tbOpt, TextBlock tbPot, double refValue, double curValue, double optValue)
        {
            tbRef.Text = refValue.FormatTDF2();
            tbCur.Text = curValue.FormatTDF2();
            tbOpt.Text = optValue.FormatTDF2();
            // Potential is the percent saving of optimized against current: current 200 and
            // optimized 150 give (1 - 0.75) * 100 = 25. Only a NaN current value leaves the cell
            // blank.
            tbPot.Text = !double.IsNaN(curValue) ? ((1.0 - (optValue / curValue)) * 100).FormatPercentDF0() : "";
        }

        #endregion

        #region Properties

        public PaybackData PaybackData
        {
            get { return m_paybackData; }
            set { m_paybackData = value; }
        }

        #endregion
    }
}
