/*
 * Shows the energy savings of an optimized variant against a current one. Four string dependency
 * properties push their values into XAML text blocks through change callbacks, and SubHeader also
 * keeps its raw text as a format template. SetValues fills in the figures. When the optimized
 * demand is strictly lower, it formats that template with the caller's parameters and writes
 * savings, costs, payback years and cost per saved unit. Otherwise it restores the sub header read
 * from the XAML in the constructor and clears the content blocks. SubHeader should be set before
 * SetValues, because the template starts out empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
    /// <summary>
    /// Interaction logic for CtAdvisorPageEnergySavingsPart.xaml
    /// </summary>
	public partial class CtAdvisorPageEnergySavingsPart : UserControl
	{

        /// <summary>
        /// The default is an empty string, and callbacks fire only on a change, so until a value is
        /// assigned the header label keeps the text defined in XAML.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(CtAdvisorPageEnergySavingsPart),
                                        new FrameworkPropertyMetadata("",
                                                                      new PropertyChangedCallback(OnHeaderChanged)));
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }
        /// <summary>
        /// Only instances of this control carry the property, so the cast in the callback always
        /// reaches this control's label.
        /// </summary>
        private static void OnHeaderChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
                ((source as CtAdvisorPageEnergySavingsPart)).tbHeaderLabel.Text = (string)e.NewValue;
        }

        public static readonly DependencyProperty SubHeaderProperty =
            DependencyProperty.Register("SubHeader", typeof(string), typeof(CtAdvisorPageEnergySavingsPart),
                                        new FrameworkPropertyMetadata("",
                                                                      new PropertyChangedCallback(OnSubHeaderChanged)));
        public string SubHeader
        {
            get { return (string)GetValue(SubHeaderProperty); }
            set { this.SetValue(SubHeaderProperty, value); }
        }
        /// <summary>
        /// Besides showing the text, the new value is stored as the composite format template that
        /// SetValues fills when savings exist. Its placeholder indexes must lie within the
        /// subHeaderParams array passed there, or String.Format throws.
        /// </summary>
        private static void OnSubHeaderChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                ((source as CtAdvisorPageEnergySavingsPart)).tbSubHeaderLabel.Text = (string)e.NewValue;
                ((source as CtAdvisorPageEnergySavingsPart)).m_subHeaderGiven = (string)e.NewValue;
            }
        }

        public static readonly DependencyProperty SavingsProperty =
            DependencyProperty.Register("Savings", typeof(string), typeof(CtAdvisorPageEnergySavingsPart),
                                        new FrameworkPropertyMetadata("",
                                                                      new PropertyChangedCallback(OnSavingsChanged)));
        public string Savings
        {
            get { return (string)GetValue(SavingsProperty); }
            set { this.SetValue(SavingsProperty, value); }
        }
        private static void OnSavingsChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
                ((source as CtAdvisorPageEnergySavingsPart)).tbSavingsLabel.Text = (string)e.NewValue;
        }

        public static readonly DependencyProperty CostsAdditionalKindProperty =
            DependencyProperty.Register("CostsAdditionalKind", typeof(string), typeof(CtAdvisorPageEnergySavingsPart),
                                        new FrameworkPropertyMetadata("",
                                                                      new PropertyChangedCallback(OnCostsAdditionalKindChanged)));
        public string CostsAdditionalKind
        {
            get { return (string)GetValue(CostsAdditionalKindProperty); }
            set { this.SetValue(CostsAdditionalKindProperty, value); }
        }
        private static void OnCostsAdditionalKindChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
                ((source as CtAdvisorPageEnergySavingsPart)).tbCostsAdditionalLabel.Text = (string)e.NewValue;
        }

		// public methods
        public CtAdvisorPageEnergySavingsPart()
		{
			// InitializeComponent creates the named text blocks, so it must run before the sub
			// header text is read as the fallback for the no-savings case.
			this.InitializeComponent();

            // set default
            m_subHeaderDefault = tbSubHeaderLabel.Text;
		}

        // public methods
        public void SetValues(double curEnergyDemandTotal, double optEnergyDemandTotal, double areaEffectiveEnEV, double materialCostsTotal,
                              PaybackCosts curPaybackCosts, PaybackCosts optPaybackCosts, object[] subHeaderParams, string imageName)
        {
            // image
            this.imImage.Source = ImageX.GetImageSourceFromResource(Application.ResourceAssembly.FullName,
                                                                    "Images\\" +
                                                                    imageName +
                                                                    ".png");
            // savings
            if (curEnergyDemandTotal - optEnergyDemandTotal > 0.0)
            {
                // header
                tbSubHeaderLabel.Text = String.Format(m_subHeaderGiven, subHeaderParams);
                
                // savings
                rnSavingsContentPercent.Text = StringX.FormatPercentDF0((1.0 - (optEnergyDemandTotal / curEnergyDemandTotal)) * 100.0);
                // Saved demand is multiplied by the effective area to get a total. For example,
                // current 100, optimized 80 and area 150 give 20 percent from the line above and
                // 20 × 150 = 3000 here.
                rnSavingsContentAbsolute.Text = StringX.FormatTDF0((curEnergyDemandTotal - optEnergyDemandTotal) * areaEffectiveEnEV);

                // additional costs
                rnCostsAdditionalContent.Text = StringX.FormatTDF0(materialCostsTotal);

                // efficiency
                rnPaybackInYears.Text = StringX.FormatTDF0(new PaybackCalculator(curPaybackCosts, optPaybackCosts).CalculateNumberOfYears());
                // Cost per saved unit is material costs divided by total savings. With the example
                // above and costs of 6000, this is 6000 / 3000 = 2.00. The divisor is positive
                // whenever the area is positive, since this branch requires current demand above
                // optimized.
                rnEfficiencyPerKWh.Text = StringX.FormatTDF2(materialCostsTotal / ((curEnergyDemandTotal - optEnergyDemandTotal) * areaEffectiveEnEV));

                // When material costs are zero or negative, the cost and efficiency content blocks
                // show an asterisk and tbCostCannotBeCalculated is made visible. Hidden rather
                // than Collapsed keeps that block's layout space when it is not shown.
                if (materialCostsTotal <= 0.0)
                {
                    //saldo costs
                    tbCostsAdditionalContent.Text = tbEfficienyContent.Text = "*";

                    // no costs calculations possible
                    tbCostCannotBeCalculated.Visibility = Visibility.Visible;
                }
                else
                {
                    // hide infobox, etc.
                    tbCostCannotBeCalculated.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                // header
                tbSubHeaderLabel.Text = this.m_subHeaderDefault;

                // clear values
                tbSavingsContent.Text = tbCostsAdditionalContent.Text = tbEfficienyContent.Text = "";
            }
        }

		// private member vars
        private string m_subHeaderDefault = "";
        /// <summary>
        /// Set only by the SubHeader callback and read by SetValues as the format template, so it
        /// stays empty until SubHeader is assigned.
        /// </summary>
        private string m_subHeaderGiven = "";
        }
}
