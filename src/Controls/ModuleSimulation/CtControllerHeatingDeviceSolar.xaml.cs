/*
 * Wraps one solar heating device editor (CtHeatingDeviceSolar) in an expandable controller panel
 * for the simulation module. The parameterised constructor builds the child editor from the
 * question data, places it in spDevices, fills its overview label and hooks the input fields up
 * for change tracking. Later QuestionData changes update the overview label and are passed on to
 * the child, and validation is passed on to the child too, which colours the status strip. The
 * public methods let callers read a one-line device summary and show the optimal collector area on
 * the child.
 */
namespace Prideno.Source.Controls.ModuleSimulation
{
    using Prideno.Source.Controls.ModuleSurvey;
    using Prideno.Source.Controls.ModuleSurvey.Heating;
    using Prideno.Source.Data.Catalog;
    using Prideno.Source.Utility.CustomControls;
    using Prideno.Source.Utility.Misc;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaktionslogik für CtControllerHeatingDeviceSolar.xaml
    /// </summary>
    public partial class CtControllerHeatingDeviceSolar : CtControllerAbstractHeating
    {
        /// <summary>
        /// Stays null when only the parameterless constructor runs, so each method that uses it
        /// checks for null first.
        /// </summary>
        private CtHeatingDeviceSolar m_ctHeatingDeviceSolar = null;

        public CtControllerHeatingDeviceSolar()
        {
            InitializeComponent();

            // fancy up the control ...
            ControllerBorderBrush = CustomColors.Controller2Border;
            ControllerHeaderBackground = CustomColors.Controller2Header;
            // The header text comes from the XAML resource rsControllerHeader, so it has to be
            // read after InitializeComponent.
            Header = rsControllerHeader.Text;

            // Called after the colours and header are set.
            InitializeBase();

            // Bindings in the XAML resolve against this controller's own properties.
            this.DataContext = this;
        }

        // -------------------------------------------------------------------------
        //  Public Methods
        // -------------------------------------------------------------------------

        /// <param name="heatingDeviceSolarData"></param>
        /// <param name="isExpanded"></param>
        public CtControllerHeatingDeviceSolar(QuestionHeatingDeviceSolar heatingDeviceSolarData, bool isExpanded)
            : this()
        {
            // create the needed controls ...
            m_ctHeatingDeviceSolar = new CtHeatingDeviceSolar(heatingDeviceSolarData);
            // SetDeviceOverview reads the child's data, so the child must be created and in the
            // field before it is called.
            spDevices.Children.Add(m_ctHeatingDeviceSolar);
            SetDeviceOverview();

            // Sets the starting expanded or collapsed state without the animation.
            HandleExpansionNoAnimation(isExpanded);

            // subscribe to input event to handle QuestionData changes ...
            SubscribeForInputFieldsWithBinding(spDevices);

            // set QuestionData at last to make sure all is initilized properly
            QuestionData = heatingDeviceSolarData;
        }

        /// <summary>
        /// Builds a summary such as "Flat collector (12.5 m²)" from the catalog description and the
        /// collector area.
        /// </summary>
        public string GetDevicesOverviewList()
        {
            QuestionHeatingDeviceSolar heatingDeviceSolarData = (QuestionHeatingDeviceSolar)QuestionData;

            // The catalog lookup key is the device type in the child editor's data, under the
            // solar device heating type.
            HeatingDeviceItem deviceItem = HeatingDevice.GetInstance().GetByHeatingTypeAndKey(HeatingTypes.DeviceSolar, m_ctHeatingDeviceSolar.HeatingDeviceSolarData.HeatingDeviceType);

            if (deviceItem != null)
            {
                return deviceItem.Description + " (" + heatingDeviceSolarData.CollectorArea + " m²)";
            }
            else
            {
                // An empty string means the device type has no catalog entry.
                return "";
            }
        }

        /// <summary>
        /// Makes the child's optimal-area label and value visible, since they are hidden until a
        /// value is given.
        /// </summary>
        public void SetCollectorAreaOptimal(double collectorAreaOptimal)
        {
            if (m_ctHeatingDeviceSolar != null)
            {
                m_ctHeatingDeviceSolar.lbOptimalLabel.Visibility = Visibility.Visible;
                m_ctHeatingDeviceSolar.lbOptimalValue.Visibility = Visibility.Visible;
                // FormatDF2 formats the number for display.
                m_ctHeatingDeviceSolar.lbOptimalValue.Content = collectorAreaOptimal.FormatDF2();
            }
        }

        // -------------------------------------------------------------------------
        //  Protected and Private Methods
        // -------------------------------------------------------------------------

        protected override Border GetControllerBorder()
        {
            // These four overrides hand the named XAML elements to the abstract base class, which
            // uses them for the border, header and container grids.
            return bdControllerBorder;
        }

        protected override Prideno.Source.Controls.ModuleCommon.Controller.CtAbstractControllerHeader GetControllerHeader()
        {
            return ctControllerHeader;
        }

        protected override Grid GetControllerContainerGrid()
        {
            return gdControllerContainer;
        }

        protected override Grid GetControllerContainerBackgroundGrid()
        {
            return gdControllerContainerBackground;
        }

        // ---

        protected override void QuestionDataChanged()
        {
            // Does nothing until the child editor exists, because the base class can raise this
            // before the constructor has finished.
            if (m_ctHeatingDeviceSolar != null)
            {
                SetDeviceOverview();

                // The overview label is refreshed first, and then the child editor updates its own
                // fields.
                m_ctHeatingDeviceSolar.QuestionDataChanged();
            }
        }

        protected override bool Validate(bool hasValidationRuleError)
        {
            if (m_ctHeatingDeviceSolar != null)
            {
                bool isValid = m_ctHeatingDeviceSolar.Validate(hasValidationRuleError);

                // The status strip is given a gradient: InputFinished when the input is valid and
                // InputAwaited when it is not.
                CustomColors.SetGradientLinearColor(isValid ? CustomColors.InputFinished : CustomColors.InputAwaited, gdControllerContainerStatus.Background, 0, 1);

                return isValid;
            }
            else
            {
                // With no child editor there is nothing to validate, so the controller counts as
                // not valid.
                return false;
            }
        }

        // ---

        private void SetDeviceOverview()
        {
            if (m_ctHeatingDeviceSolar != null)
            {
                // get right device type ...
                HeatingDeviceItem heatingDeviceItem = HeatingDevice.GetInstance().GetByHeatingTypeAndKey(HeatingTypes.DeviceSolar, m_ctHeatingDeviceSolar.HeatingDeviceSolarData.HeatingDeviceType);
                // A "?" is shown when the device type has no catalog entry.
                string strDeviceType = (heatingDeviceItem != null) ? heatingDeviceItem.Description : "?";

                m_ctHeatingDeviceSolar.lbOverview.Content = strDeviceType;
                m_ctHeatingDeviceSolar.lbOverview.Visibility = Visibility.Visible;
            }
        }
    }
}
