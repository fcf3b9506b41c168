/*
 * Handles the heating overview form, where four heating types A to D each have a count, a
 * thermal-heat and a hot-water percentage, and two solar-support flags; in every array column 0
 * means thermal heat and column 1 hot water. Validate first corrects each row in both the bound
 * QuestionHeatingOverview and the matching check boxes and text boxes, then refreshes the sum
 * labels. Only afterwards does it check that each percentage column totals 100 and that every row
 * fits its count. QuestionDataChanged does no work, so corrections and sums change only when
 * Validate runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

using Prideno.Source.Forms;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Utility.Validator;
using Prideno.Source.Utility.CustomControls;


namespace Prideno.Source.Controls.ModuleSurvey.Heating
{
    /// <summary>
    /// Interaktionslogik für CtHeatingOverview.xaml
    /// </summary>
    public partial class CtHeatingOverview : UserControl
    {
        #region (private) member

        private QuestionHeatingOverview m_heatingOverviewData;
        /// <summary>
        /// Starts as an empty array so it is not null when the control is built with the
        /// parameterless constructor; the second constructor replaces it with the caller's lists.
        /// </summary>
        private List<HeatingData>[] m_heatingDataLists = new List<HeatingData>[0];
        /// <summary>
        /// Indexed [row][column] with rows A to D and column 0 thermal heat, 1 hot water, matching
        /// the row and column indexes passed to the data's GetRowByIndex and setter methods.
        /// </summary>
        private CheckBox[][] m_cbSolarSupported;
        private TextBox[][] m_tbPercentageFields;

        #endregion

        #region (public) constructor

        public CtHeatingOverview()
        {
            InitializeComponent();
            m_cbSolarSupported = new CheckBox[][] {
                    new CheckBox[] { cbHeatingTypeAIsSolarSupportedThermalHeat, cbHeatingTypeAIsSolarSupportedHotWater },
                    new CheckBox[] { cbHeatingTypeBIsSolarSupportedThermalHeat, cbHeatingTypeBIsSolarSupportedHotWater },
                    new CheckBox[] { cbHeatingTypeCIsSolarSupportedThermalHeat, cbHeatingTypeCIsSolarSupportedHotWater },
                    new CheckBox[] { cbHeatingTypeDIsSolarSupportedThermalHeat, cbHeatingTypeDIsSolarSupportedHotWater }
            };

            m_tbPercentageFields = new TextBox[][]{
                    new TextBox[] { tbHeatingTypeAPercentageThermalHeat, tbHeatingTypeAPercentageHotWater },
                    new TextBox[] { tbHeatingTypeBPercentageThermalHeat, tbHeatingTypeBPercentageHotWater },
                    new TextBox[] { tbHeatingTypeCPercentageThermalHeat, tbHeatingTypeCPercentageHotWater },
                    new TextBox[] { tbHeatingTypeDPercentageThermalHeat, tbHeatingTypeDPercentageHotWater }
            }; 
        }

        public CtHeatingOverview(QuestionHeatingOverview heatingOverviewData, List<HeatingData>[] heatingDataLists)
            : this()
        {
            m_heatingOverviewData = heatingOverviewData;
            m_heatingDataLists = heatingDataLists;
            Initialize();
        }

        #endregion

        public bool Validate(bool hasValidationRuleError)
        {
            // Without bound data nothing can be corrected or checked, so the form is invalid.
            if (HeatingOverviewData == null) return false;
            bool isValid = !hasValidationRuleError;
            // Corrections run for every row before any check, so the sum labels and the checks
            // below see the adjusted values; m_cbSolarSupported.Length gives the row count of 4.
            for (int i = 0; i < m_cbSolarSupported.Length; i++)
            {
                SetSolarSupported(i);
                SetCountDependencies(i);
            }
            SetLabels(HeatingOverviewData);
            // Every column and every row is checked even after a failure, though only the combined
            // result is returned.
            for (int i = 0; i < 2; i++)
            {
                if (!isPercentageColValid(HeatingOverviewData.GetPercentageColByIndex(i)))
                {
                    isValid = false;
                }
            }
            for (int i = 0; i < m_cbSolarSupported.Length; i++)
            {
                if (!isDeviceTypeRowValid(HeatingOverviewData.GetRowByIndex(i)))
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        public void QuestionDataChanged()
        {
        }

        private void SetSolarSupported(int rowIndex)
        {
            QuestionHeatingOverviewRowData data = HeatingOverviewData.GetRowByIndex(rowIndex);
            // Enforces that solar support for thermal heat implies solar support for hot water,
            // the rule isDeviceTypeRowValid checks for rows with a count. If only thermal heat is
            // flagged and the hot-water box is explicitly unchecked, hot water is switched on in
            // both data and UI.
            if (data.isSolarSupportedThermalHeat && !data.isSolarSupportedHotWater)
            {
                bool? b = m_cbSolarSupported[rowIndex][1].IsChecked;
                if (b.HasValue && !b.Value)
                {
                    HeatingOverviewData.SetIsSolarSupported(rowIndex, 1, true);
                    m_cbSolarSupported[rowIndex][1].IsChecked = true;
                    return;
                }
            }
            // This repeats the first condition, so it is reached only when the hot-water box is
            // checked or indeterminate; a checked thermal-heat box is then cleared together with
            // its data flag.
            if (!data.isSolarSupportedHotWater && data.isSolarSupportedThermalHeat)
            {
                bool? b = m_cbSolarSupported[rowIndex][0].IsChecked;
                if (b.HasValue && b.Value)
                {
                    HeatingOverviewData.SetIsSolarSupported(rowIndex, 0, false);
                    m_cbSolarSupported[rowIndex][0].IsChecked = false;
                }
            }
        }

        private void SetCountDependencies(int rowIndex)
        {
            QuestionHeatingOverviewRowData data = HeatingOverviewData.GetRowByIndex(rowIndex);
            // A row without devices may carry no share and no solar support, so both columns are
            // reset to 0 and unchecked; these text boxes use StringX.FormatTDF2, while the sum
            // labels use FormatDF2.
            if (data.count < 1)
            {
                for (int i = 0; i < 2; i++)
                {
                    HeatingOverviewData.SetHeatingTypePercentage(rowIndex, i, 0);
                    m_tbPercentageFields[rowIndex][i].Text = StringX.FormatTDF2(0);

                    HeatingOverviewData.SetIsSolarSupported(rowIndex, i, false);
                    m_cbSolarSupported[rowIndex][i].IsChecked = false;
                }
            }
        }

        private bool isDeviceTypeRowValid(QuestionHeatingOverviewRowData rowData)
        {
            // Example: count 2 with thermal heat 60 and hot water 0 passes; count 0 with hot water
            // 10 fails; a negative count always fails.
            if (rowData.percentageThermalHeat < 0 || rowData.percentageHotWater < 0) return false;
            if (rowData.count > 0 )
            {
                if (rowData.percentageThermalHeat <= 0 && rowData.percentageHotWater <= 0) return false;
                else if (!rowData.isSolarSupportedHotWater && rowData.isSolarSupportedThermalHeat) return false;
            }
            else if (rowData.count == 0)
            {
                if (rowData.percentageThermalHeat > 0 || rowData.percentageHotWater > 0) return false;
                if (rowData.isSolarSupportedHotWater || rowData.isSolarSupportedThermalHeat) return false;
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Each column must add up to 100 with no negative entry; the sum is rounded to two
        /// decimals, matching the displayed precision, before it is compared.
        /// </summary>
        private bool isPercentageColValid(double[] colData)
        {
            double sum = 0;
            foreach (double d in colData)
            {
                if (d < 0) return false;
                else sum += d;
            }

            // Example: 33.333 + 33.333 + 33.334 gives 100 and passes, while 50 + 49.99 rounds to
            // 99.99 and fails; an empty column sums to 0 and fails.
            return Math.Round(sum, 2) == 100;
        }

        private void SetLabels(QuestionHeatingOverview questionData)
        {
            // The sums are read from the A to D properties and are only displayed; validity is
            // decided separately by isPercentageColValid.
            int sumCount = 
                questionData.HeatingTypeACount + questionData.HeatingTypeBCount + 
                questionData.HeatingTypeCCount + questionData.HeatingTypeDCount;
            double sumPercentageThermalHeat = 
                questionData.HeatingTypeAPercentageThermalHeat + questionData.HeatingTypeBPercentageThermalHeat +
                questionData.HeatingTypeCPercentageThermalHeat + questionData.HeatingTypeDPercentageThermalHeat;
            double sumPercentageHotWater =
                questionData.HeatingTypeAPercentageHotWater + questionData.HeatingTypeBPercentageHotWater +
                questionData.HeatingTypeCPercentageHotWater + questionData.HeatingTypeDPercentageHotWater;
            tbSumCount.Text = sumCount.ToString();
            tbSumPercentageThermalHeat.Text = StringX.FormatDF2(sumPercentageThermalHeat);
            tbSumPercentageHotWater.Text = StringX.FormatDF2(sumPercentageHotWater);
            // Green only at a sum of 100, using the same rule as isPercentageColValid.
            if (Math.Round(sumPercentageThermalHeat, 2) == 100) tbSumPercentageThermalHeat.Foreground = CustomColors.InputFinished;
            else tbSumPercentageThermalHeat.Foreground = CustomColors.InputErroneus;
            if (Math.Round(sumPercentageHotWater, 2) == 100) tbSumPercentageHotWater.Foreground = CustomColors.InputFinished;
            else tbSumPercentageHotWater.Foreground = CustomColors.InputErroneus;

        }

        /// <summary>
        /// Adds NominalPower over the given list; an empty list gives 0.
        /// </summary>
        private double CalculateNominalPowerSum(List<HeatingData> heatingData)
        {
            double sum = 0;
            foreach (HeatingData data in heatingData)
            {
                sum += data.NominalPower;
            }
            return sum;
        }

        private void Initialize()
        {
            DataContext = m_heatingOverviewData;
        }


        #region properties

        public QuestionHeatingOverview HeatingOverviewData
        {
            get { return m_heatingOverviewData; }
            set { m_heatingOverviewData = value; }
        }

        public List<HeatingData>[] HeatingDataLists
        {
            get { return m_heatingDataLists; }
            set { m_heatingDataLists = value; }
        }
        #endregion
    }
}
