/*
 * Shows a WPF panel that compares a declared energy demand with a calculated one as a percentage
 * and lets the user pick, per quantity, between a declared value and an EnEV value. Each
 * selectable property has a NoTrigger setter that changes the field and the radio buttons while
 * m_supressTrigger is set. This stops the Checked handlers from writing the property back. The
 * public setters call the same method and then raise OnPropertyChanged. Declared and FromEnEV
 * values are only displayed, and Initialize redraws all four of them whenever one changes.
 */
namespace Prideno.Source.Controls.ModuleCertificate
{
    #region using

    using Prideno.Source.Controls.ModuleCommon.Controller;
    using Prideno.Source.Utility.CustomControls;
    using Prideno.Source.Utility.Misc;
    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaktionslogik für CtControllerAdaptionDemandComparision.xaml
    /// </summary>
    public partial class CtControllerAdaptionDemandComparision : CtAbstractController
    {
        #region fields

        private bool m_isPartiallyUsed;
        private bool m_isNotUsed;

        private double m_energyDemandDeclared;
        private double m_energyDemandCalculated;

        private double m_areaEffective;
        private double m_areaEffectiveDeclared;
        private double m_areaEffectiveFromEnEV;

        private double m_dailyTempFigure;
        private double m_dailyTempFigureDeclared;
        private double m_dailyTempFigureFromEnEV;

        /// <summary>
        /// The EnEV inner-heat-source button is checked from this value after InitializeComponent,
        /// so field and UI agree before any setter runs.
        /// </summary>
        private bool m_isInnerHeatSourceEnEV = true;

        #endregion

        #region constrcutors

        public CtControllerAdaptionDemandComparision()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because it writes to the radio buttons that the XAML
            // creates.
            this.SetIsInnerHeatSourceEnEVNoTrigger(m_isInnerHeatSourceEnEV);

            this.ControllerBorderBrush = CustomColors.Controller1Border;
            this.ControllerHeaderBackground = CustomColors.Controller1Header;
            this.Height = 204D;

            // Runs last, after the border, header colours and height have been assigned.
            this.InitializeBase();
        }

        public CtControllerAdaptionDemandComparision(double declared, double calculated)
            : this()
        {
            // Declared is assigned before calculated, so the difference label is briefly computed
            // with calculated still at 0 (-100 %). The second setter then replaces it with the
            // real figure.
            this.Header = this.rsHeader.Text;

            this.EnergyDemandDeclared = declared;
            this.EnergyDemandCalculated = calculated;

            // Fills the four reference labels, which would otherwise keep their XAML text until a
            // Declared or FromEnEV setter runs.
            this.Initialize();
        }

        #endregion

        #region CtAbstractController abstract class implementation

        /// <summary>
        /// Hands the named XAML border to the base class.
        /// </summary>
        protected override Border GetControllerBorder()
        {
            return this.bdControllerBorder;
        }

        protected override CtAbstractControllerHeader GetControllerHeader()
        {
            return this.ctControllerHeader;
        }

        protected override Grid GetControllerContainerGrid()
        {
            return this.gdControllerContainer;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Redraws both pairs of labels on each call, so every Declared and FromEnEV setter leaves
        /// all four labels matching the current fields.
        /// </summary>
        private void Initialize()
        {
            this.rnAreaValueDeclared.Text = StringX.FormatTDF2(this.m_areaEffectiveDeclared);
            this.rnAreaValueFromEnEV.Text = StringX.FormatTDF2(this.m_areaEffectiveFromEnEV);

            this.rnDfigValueDeclared.Text = StringX.FormatTDF0(this.m_dailyTempFigureDeclared);
            this.rnDfigValueFromEnEV.Text = StringX.FormatTDF0(this.m_dailyTempFigureFromEnEV);
        }

        #endregion

        #region event handling

        /// <summary>
        /// Zero encodes the EnEV choice. The declared button stores the declared area, and the EnEV
        /// button stores 0. If the declared area is itself 0, SetAreaEffectiveNoTrigger checks the
        /// EnEV button again.
        /// </summary>
        private void rbAreaEffective_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.m_supressTrigger)
            {
                this.AreaEffective = (sender as RadioButton) == this.rbAreaEffectiveDeclared ? this.m_areaEffectiveDeclared : 0d;
            }
        }

        private void rbDailyTempFigure_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.m_supressTrigger)
            {
                this.DailyTempFigure = (sender as RadioButton) == this.rbDailyTempFigureDeclared ? this.m_dailyTempFigureDeclared : 0d;
            }
        }

        /// <summary>
        /// The button identity is the value: the EnEV button gives true and the PHPP button gives
        /// false.
        /// </summary>
        private void rbInnerHeatSource_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.m_supressTrigger)
            {
                this.IsInnerHeatSourceEnEV = (sender as RadioButton) == this.rbInnerHeatSourceEnEV;
            }
        }

        #endregion

        #region public properties

        public bool IsPartiallyUsed
        {
            get { return m_isPartiallyUsed; }

            set
            {
                m_isPartiallyUsed = value;
                // Hidden rather than Collapsed keeps the label's layout space, so the panel does
                // not shift.
                this.lbDifferenceReasonPartiallyUsed.Visibility = m_isPartiallyUsed ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool IsNotUsed
        {
            get { return m_isNotUsed; }

            set
            {
                m_isNotUsed = value;
                this.lbDifferenceReasonNotUsed.Visibility = m_isNotUsed ? Visibility.Visible : Visibility.Hidden;
                // Setting IsNotUsed back to false does not restore this label. IsPartiallyUsed has
                // to be assigned again to show it.
                if (m_isNotUsed)
                    this.lbDifferenceReasonPartiallyUsed.Visibility = Visibility.Hidden;
            }
        }

        public double EnergyDemandDeclared
        {
            get { return m_energyDemandDeclared; }

            set
            {
                m_energyDemandDeclared = value;
                this.lbDeclared.Content = StringX.FormatTDF2(m_energyDemandDeclared);
                // Percentage by which calculated differs from declared, e.g. declared 200 and
                // calculated 250 give (250/200 − 1)·100 = 25 %. A declared value of 0 or less
                // shows 100 % and avoids the division.
                this.lbDifference.Content = StringX.FormatPercentDF0(m_energyDemandDeclared > 0d ? (m_energyDemandCalculated / m_energyDemandDeclared - 1d) * 100d : 100d);
            }
        }

        public double EnergyDemandCalculated
        {
            get { return m_energyDemandCalculated; }

            set
            {
                m_energyDemandCalculated = value;
                this.lbCalculated.Content = StringX.FormatTDF2(m_energyDemandCalculated);
                // Same formula as in EnergyDemandDeclared, so the label is correct whichever of
                // the two setters runs last.
                this.lbDifference.Content = StringX.FormatPercentDF0(m_energyDemandDeclared > 0d ? (m_energyDemandCalculated / m_energyDemandDeclared - 1d) * 100d : 100d);
            }
        }

        public double AreaEffective
        {
            get { return m_areaEffective; }

            set
            {
                this.SetAreaEffectiveNoTrigger (value);
                // SetAreaEffectiveNoTrigger has just cleared the flag, so the notification goes
                // out whenever this setter runs.
                if (!m_supressTrigger) OnPropertyChanged("AreaEffective");
            }
        }

        public void SetAreaEffectiveNoTrigger(double areaEffective)
        {
            // Setting IsChecked fires rbAreaEffective_Checked. With the flag raised, that handler
            // skips writing AreaEffective, which would otherwise re-enter this method.
            m_supressTrigger = true;
            m_areaEffective = areaEffective;

            // Any nonzero value checks the declared button, and exactly 0 checks the EnEV button.
            this.rbAreaEffectiveEnEV.IsChecked = areaEffective == 0d;
            this.rbAreaEffectiveDeclared.IsChecked = areaEffective != 0d;

            // Cleared unconditionally, so the flag is false again after every call.
            m_supressTrigger = false;
        }

        public double AreaEffectiveDeclared
        {
            get { return m_areaEffectiveDeclared; }
            set { m_areaEffectiveDeclared = value; this.Initialize(); }
        }

        public double AreaEffectiveFromEnEV
        {
            get { return m_areaEffectiveFromEnEV; }
            set { m_areaEffectiveFromEnEV = value; this.Initialize(); }
        }

        public double DailyTempFigure
        {
            get { return m_dailyTempFigure; }

            set
            {
                this.SetDailyTempFigureNoTrigger(value);
                if (!m_supressTrigger) OnPropertyChanged("DailyTempFigure");
            }
        }

        /// <summary>
        /// Works like SetAreaEffectiveNoTrigger: 0 selects the EnEV button and any other value
        /// selects the declared button, while rbDailyTempFigure_Checked is held off.
        /// </summary>
        public void SetDailyTempFigureNoTrigger(double dailyTempFigure)
        {
            m_supressTrigger = true;
            m_dailyTempFigure = dailyTempFigure;

            this.rbDailyTempFigureEnEV.IsChecked = dailyTempFigure == 0d;
            this.rbDailyTempFigureDeclared.IsChecked = dailyTempFigure != 0d;

            m_supressTrigger = false;
        }

        public double DailyTempFigureDeclared
        {
            get { return m_dailyTempFigureDeclared; }
            set { m_dailyTempFigureDeclared = value; this.Initialize(); }
        }

        public double DailyTempFigureFromEnEV
        {
            get { return m_dailyTempFigureFromEnEV; }
            set { m_dailyTempFigureFromEnEV = value; this.Initialize(); }
        }

        public bool IsInnerHeatSourceEnEV
        {
            get { return m_isInnerHeatSourceEnEV; }

            set
            {
                this.SetIsInnerHeatSourceEnEVNoTrigger(value);
                if (!m_supressTrigger) OnPropertyChanged("IsInnerHeatSourceEnEV");
            }
        }

        /// <summary>
        /// Both buttons are set explicitly, so the pair stays consistent even if the XAML does not
        /// group them.
        /// </summary>
        public void SetIsInnerHeatSourceEnEVNoTrigger(bool isInnerHeatSourceEnEV)
        {
            m_supressTrigger = true;
            m_isInnerHeatSourceEnEV = isInnerHeatSourceEnEV;

            this.rbInnerHeatSourceEnEV.IsChecked = m_isInnerHeatSourceEnEV;
            this.rbInnerHeatSourcePHPP.IsChecked = !m_isInnerHeatSourceEnEV;

            m_supressTrigger = false;
        }

        #endregion
    }
}
