/*
 * Top-level heating controller of the simulation: it wraps a CtHeatingOverview built from the
 * overview question data and the heating data lists of the four device categories. A label in that
 * control lists, in fixed order, the category labels whose overview row count is positive. The
 * default constructor sets up XAML, colors and header, and the parameterized one then builds the
 * inner control, the label and input subscriptions before assigning QuestionData. The header info
 * button opens a modal cost popup over the product heating aggregation. CostsHeating and
 * CostsSolar read from that aggregation on every access, and the popup raises a "Costs" change
 * that CtTabHeating listens to.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Prideno.Source.Data.Catalog;
using Prideno.Source.Controls.ModuleCommon.Controller;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSurvey.Heating;
using Prideno.Source.Forms;
using Prideno.Source.Utility.CustomControls;

namespace Prideno.Source.Controls.ModuleSimulation
{
	public partial class CtControllerHeatingOverview : Controls.ModuleSimulation.CtControllerAbstractHeating
	{
		#region Members

        /// <summary>
        /// Cached device-type list, rewritten in full by SetDeviceTypeOverview.
        /// </summary>
        private string m_deviceOveriew = "";

        CtHeatingOverview m_ctHeatingOverview;

        QuestionHeatingOverview m_heatingOverviewData;

		#endregion

		#region Constructor

        public CtControllerHeatingOverview()
		{
			InitializeComponent();

            ControllerBorderBrush = CustomColors.Controller1Border;
            ControllerHeaderBackground = CustomColors.Controller1Header;
			Header = rsControllerHeader.Text;

			InitializeBase();

			this.DataContext = this;
		}

		public CtControllerHeatingOverview(QuestionHeatingOverview heatingOverviewData, List<HeatingData>[] heatingDataListArr, bool isExanded)
            : this()
		{
            m_heatingOverviewData = heatingOverviewData;
            // The inner control receives one heating data list per category, in the same order as
            // the overview rows.
            m_ctHeatingOverview = new CtHeatingOverview(heatingOverviewData, heatingDataListArr);
            spDevices.Children.Add(m_ctHeatingOverview);

            // Needs both fields above to be set, since it reads the inner control's labels and the
            // overview rows.
            SetDeviceTypeOverview();
			HandleExpansionNoAnimation(isExanded);
			// Called after the inner control is added to spDevices, so its input fields are inside
			// the panel passed here.
			SubscribeForInputFieldsWithBinding(spDevices);

			this.QuestionData = heatingOverviewData;
		}

        #endregion

        #region Methods

        public string GetDeviceTypeOverview()
        {
            // Recomputes before returning, so callers see the current row counts rather than a
            // stale cache.
            SetDeviceTypeOverview();
            return m_deviceOveriew;
        }



        protected override Border GetControllerBorder()
		{
			return bdControllerBorder;
		}

		protected override CtAbstractControllerHeader GetControllerHeader()
		{
			return ctControllerHeader;
		}

		protected override bool HasInfoButton()
		{
			return true;
		}

		protected override Grid GetControllerContainerGrid()
		{
			return gdControllerContainer;
		}

		protected override Grid GetControllerContainerBackgroundGrid()
		{
			return gdControllerContainerBackground;
		}

		protected override void QuestionDataChanged()
		{
			if (m_ctHeatingOverview != null)
			{
                SetDeviceTypeOverview();
				// The label is rebuilt first, then the inner control is told to refresh its own
				// display.
				m_ctHeatingOverview.QuestionDataChanged();
			}
		}

		protected override bool Validate(bool hasValidationRuleError)
		{
			if (m_ctHeatingOverview != null)
			{
				// Validation is delegated to the inner control, and the status grid is recolored
				// with the finished or awaited color.
				bool isValid = m_ctHeatingOverview.Validate(hasValidationRuleError);
				CustomColors.SetGradientLinearColor((isValid ? CustomColors.InputFinished : CustomColors.InputAwaited), gdControllerContainerStatus.Background, new int[] { 0, 1 });

				return isValid;
			}

			return false;
		}

		#endregion

		#region Event handling
		
		/// <summary>
		/// Builds the cost view from the current aggregation and the solar flag, and shows it
		/// modally anchored at the info button. Afterwards it saves to the master catalog only if
		/// the saving box was ticked.
		/// </summary>
		private void ctControllerHeader_InfoClick(object sender, EventArgs e)
        {
			CtCostsHeating CtCostsHeating = new CtCostsHeating(ProductHeatingItem, m_heatingOverviewData.GetIsSolarSupported());
			FmPopup popup = new FmPopup(ctControllerHeader.btInfo, rsCostHeader.Text, CtCostsHeating);

			popup.ShowDialog();

			// IsChecked is a nullable bool, so comparing with true treats both unchecked and
			// indeterminate as "do not save".
			if (CtCostsHeating.ctCostSavingProperties.cbCostsSavingProperties.IsChecked == true)
			{
				ProductHeating.GetInstance().SaveProductHeatingItemToMasterCatalog(ProductHeatingItem);
			}

			// Raised whether or not anything was saved, so listeners always re-read the costs
			// after the popup closes.
			OnPropertyChanged("Costs");
        }

        private void SetDeviceTypeOverview()
        {
            m_deviceOveriew = "";
            // Array position must match the overview row index: 0 central, 1 covering one floor, 2
            // single heating, 3 single hot water.
            string[] heatingLabelTexts = new string[] { m_ctHeatingOverview.tbDeviceCentral.Text, m_ctHeatingOverview.tbDeviceCoveringOneFloor.Text,
                                                        m_ctHeatingOverview.tbDeviceSingleHeating.Text, m_ctHeatingOverview.tbDeviceSingleHotWater.Text };

            for (int i = 0; i < heatingLabelTexts.Length; i++)
            {
                QuestionHeatingOverviewRowData heatingOverviewRowData = m_heatingOverviewData.GetRowByIndex(i);
                // Only categories with a positive count are listed, e.g. counts {2, 0, 0, 1} give
                // the texts of rows 0 and 3 joined by ", ".
                if (heatingOverviewRowData.count > 0)
                {
                    m_deviceOveriew += (String.IsNullOrEmpty(m_deviceOveriew) ? "" : ", ") + heatingLabelTexts[i];
                }
            }

            // With no positive rows the list is empty and the label ends right after the colon.
            m_ctHeatingOverview.lbOverview.Content = rsDeviceTypes.Text + ": " + m_deviceOveriew;
            m_ctHeatingOverview.lbOverview.Visibility = Visibility.Visible;
        }

		#endregion

		#region Properties

        public ProductHeatingItem ProductHeatingItem
        {
            get
            {
                // Fetched again from the ProductHeating singleton on every read, so the cost
                // properties below never hold a cached item.
                return ProductHeating.GetInstance().GetAggregationByClassificationKey("");
            }
        }

        public double CostsHeating
        {
            get
            {
                return ProductHeatingItem.CostsHeating;
            }
        }

        public double CostsSolar
        {
            get
            {
                return ProductHeatingItem.CostsSolar;
            }
        }

		#endregion
    }
}
