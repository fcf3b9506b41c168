/*
 * Lets the user set a hot water temperature on a scale and choose one of three hot water amounts
 * with radio buttons. The three-argument constructor stores the temperature bounds, configures the
 * scale through Initialize and subscribes to the scale's PropertyChanged. Moving the scale
 * therefore flows into TemperatureCur, which updates the label and notifies listeners. A radio
 * button's Checked event parses its Tag into HotWaterAmount. Each SetXNoTrigger method writes the
 * field, label and widget while the inherited m_supressTrigger flag is raised, so the events those
 * widgets raise in response are ignored instead of looping back.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Prideno.Source.Controls.ModuleCertificate
{
    /// <summary> 
    /// Controller to adapt the hot water amount and temperature
    /// Inherits from abstract  <see cref="CtAbstractController" />
    /// </summary>
    public partial class CtControllerAdaptionHotWater : Prideno.Source.Controls.ModuleCommon.Controller.CtAbstractController
    {
        #region "Attributes"

        #region "public attributes"

        /// <summary>
        /// Only 35, 45 and 55, after truncation, map to a radio button.
        /// </summary>
        private double m_hotWaterAmount;
        private double m_temperatureCur;
        private double m_temperatureMin;
        private double m_temperatureMax;

        #endregion

        #endregion
        #region "private attributes"
        /// <summary>
        /// Only the three-argument constructor fills this from rsHeader. Initialize copies it into
        /// Header, so after the parameterless constructor a later Initialize shows an empty header.
        /// </summary>
        private string m_header = "";

        #region "public Constructors"

        public CtControllerAdaptionHotWater()
            : base()
        {
            this.InitializeComponent();
            this.ControllerBorderBrush = Source.Utility.CustomControls.CustomColors.Controller2Border;
            this.ControllerHeaderBackground = Source.Utility.CustomControls.CustomColors.Controller2Header;
            this.Height = 161;

            this.InitializeBase();
        }

        public CtControllerAdaptionHotWater(double temperatureMin, double temperatureMax, double hotWaterAmount)
            : this()
        {
            // rsHeader is available here because the chained parameterless constructor has already
            // run InitializeComponent.
            this.m_header = this.rsHeader.Text;
            this.m_temperatureMax = temperatureMax;
            this.m_temperatureMin = temperatureMin;
            this.Initialize();

            // Moves on the scale reach TemperatureCur only while the flag is down, so scale
            // changes caused by Initialize or a NoTrigger method are not reported again.
            this.ctControllerScale.PropertyChanged +=
                delegate(object sender, PropertyChangedEventArgs e)
                {
                    if (!this.m_supressTrigger)
                        this.TemperatureCur = this.ctControllerScale.Value;
                };

        }
        #endregion


        #endregion
        /// <summary>
        /// Get the border of the controller
        /// </summary>
        /// <returns>Border</returns>
        protected override Border GetControllerBorder()
        {
            return this.bdControllerBorder;
        }

        /// <summary>
        /// Get the header of the controller
        /// </summary>
        protected override ModuleCommon.Controller.CtAbstractControllerHeader GetControllerHeader()
        {
            return this.ctControllerHeader;
        }

        /// <summary>
        /// Get the grid of the controller container 
        /// </summary>
        /// <returns>Grid</returns>
        protected override Grid GetControllerContainerGrid()
        {
            return this.gdControllerContainer;
        }

        private void rbHotWaterAmount_Checked(object sender, RoutedEventArgs e)
        {
            if(!m_supressTrigger)
            {
                double hotWater = 0;
                // A Tag that does not parse as a double leaves HotWaterAmount unchanged.
                if (double.TryParse(((RadioButton)sender).Tag as string, out hotWater))
                {
                    this.HotWaterAmount = hotWater;
                }
            }
        }

        /// <summary>
        /// Initializes controller.
        /// </summary>
        private void Initialize()
        {
            this.m_supressTrigger = true;

            this.Header = this.m_header;

            this.ctControllerScale.Maximum = this.m_temperatureMax;
            this.ctControllerScale.Minimum = this.m_temperatureMin;
            this.ctControllerScale.TickFrequency = 0.5;
            this.ctControllerScale.IsSnapToTickEnabled = true;

            // The scale is 15 units narrower than the container; for example, a container Width of
            // 300 gives a scale width of 285.
            this.ctControllerScale.ScaleWidth = this.gdControllerContainer.Width - 15;

            this.m_supressTrigger = false;

        }

        /// <summary>
        /// Sets the labels of the controller
        /// </summary>
        private void SetLabels()
        {
            // Shows TemperatureCur, so the label is refreshed with the temperature even when only
            // the hot water amount changes.
            this.ctControllerLabel.SetValue(this.TemperatureCur);
        }




        public double HotWaterAmount
        {
            get
            {
                return m_hotWaterAmount;

            }

            set
            {
                this.SetHotWaterAmountNoTrigger(value);

                // Listeners are notified under the name EnergyDemandDeclared, not HotWaterAmount.
                // Because SetHotWaterAmountNoTrigger has just cleared the flag, this fires on each
                // assignment.
                if (!this.m_supressTrigger)
                    this.OnPropertyChanged("EnergyDemandDeclared");


            }
        }

        public void SetHotWaterAmountNoTrigger(double waterAmount)
        {
            m_supressTrigger = true;
            m_hotWaterAmount = waterAmount;

            SetLabels();

           
            // Truncation picks the button, so 45.8 becomes 45 and checks Normal. Any other value
            // checks no button and keeps the previous one checked.
            switch ((int)waterAmount)
            {
                case 35:
                    this.rbHotWaterLower.IsChecked = true;
                    break;
                case 45:
                    this.rbHotWaterNormal.IsChecked = true;
                    break;
                case 55:
                    this.rbHotWaterHigher.IsChecked = true;
                    break;
            }

           
            m_supressTrigger = false;
        }


        public double TemperatureCur
        {
            get { return this.m_temperatureCur; }
            set
            {
                this.SetTemperatureCurNoTrigger(value);

                if (!this.m_supressTrigger)
                    this.OnPropertyChanged("TemperatureCur");

                
            }
        }

        /// <summary>
        /// Sets the TemperatureCur without firing an action
        /// </summary>
        /// <param name="temperatureCur">Value of TemperatureCur</param>
        public void SetTemperatureCurNoTrigger(double temperatureCur)
        {
            this.m_supressTrigger = true;

            this.m_temperatureCur = temperatureCur;

            this.SetLabels();

            // Keeps the scale in step when the value comes from code. The scale notification this
            // causes is dropped by the constructor's handler because the flag is still raised.
            this.ctControllerScale.Value = temperatureCur;

            this.m_supressTrigger = false;
        }


        public double TemperatureMin
        {
            get { return this.m_temperatureMin; }
            set
            {
                this.m_temperatureMin = value;
                // Re-runs Initialize, which reapplies both stored bounds, the tick settings, the
                // scale width and the header to the scale.
                this.Initialize();
            }
        }

        public double TemperatureMax
        {
            get { return this.m_temperatureMax; }
            set
            {
                this.m_temperatureMax = value;
                this.Initialize();
            }
        }
    }
}
