/*
 * Lets the user set a temperature on a scale bounded by a minimum and a maximum, and exposes it as
 * TemperatureCur. The two-argument constructor stores the bounds, configures the scale through
 * Initialize and subscribes to the scale's PropertyChanged. User moves on the scale therefore flow
 * into TemperatureCur, which refreshes the label and notifies listeners.
 * SetTemperatureCurNoTrigger goes the other way, writing the field, label and scale while the
 * inherited m_supressTrigger flag is raised, so the scale's own change notification is not fed
 * back into the setter.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Prideno.Source.Controls.ModuleCertificate
{
    /// <summary> 
    /// Controller to adapt the temperature
    /// Inherits from abstract  <see cref="CtAbstractController" />
    /// </summary>
    public partial class CtControllerAdaptionTemperature : Prideno.Source.Controls.ModuleCommon.Controller.CtAbstractController
    {
        #region "Attributes"
        
        #region "public attributes"

        private double m_temperatureCur;
        private double m_temperatureMin;
        private double m_temperatureMax;
        
        #endregion
        
        #endregion
        #region "private attributes"
        /// <summary>
        /// Only the two-argument constructor sets this from rsHeader. After the parameterless
        /// constructor it stays empty, and a later Initialize would show an empty header.
        /// </summary>
        private string m_header = "";

        #region "public Constructors"

        public CtControllerAdaptionTemperature()
            : base()
        {
            this.InitializeComponent();
            this.ControllerBorderBrush = Source.Utility.CustomControls.CustomColors.Controller2Border;
            this.ControllerHeaderBackground = Source.Utility.CustomControls.CustomColors.Controller2Header;

            this.InitializeBase();
        }

        public CtControllerAdaptionTemperature(double temperatureMin, double temperatureMax)
            : this()
        {
            // rsHeader is available here because the chained parameterless constructor has already
            // run InitializeComponent.
            this.m_header = this.rsHeader.Text; 
            this.m_temperatureMax = temperatureMax;
            this.m_temperatureMin = temperatureMin;
            this.Initialize();

            this.ctControllerScale.PropertyChanged +=
                delegate(object sender, PropertyChangedEventArgs e)
                {
                    if(!this.m_supressTrigger)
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

            // For example, a container Width of 300 gives a scale width of 285.
            this.ctControllerScale.ScaleWidth = this.gdControllerContainer.Width - 15;

            this.m_supressTrigger = false;

        }

        /// <summary>
        /// Sets the labels of the controller
        /// </summary>
        private void SetLabels()
        {
            this.ctControllerLabel.SetValue(this.TemperatureCur);
        }




        public double TemperatureCur
        {
            get { return this.m_temperatureCur; }
            set
            {
                this.SetTemperatureCurNoTrigger(value);

                // SetTemperatureCurNoTrigger has just cleared the flag, so listeners are notified
                // on each assignment.
                if (!this.m_supressTrigger)
                    this.OnPropertyChanged("TemperatureCur");

                // Stores the value again after listeners have run, so the field equals the
                // assigned value when the setter returns.
                this.m_temperatureCur = value;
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

            // Writing the scale makes it raise PropertyChanged, and the constructor's handler
            // ignores that call because the flag is still raised.
            this.ctControllerScale.Value = temperatureCur;

            this.m_supressTrigger = false;
        }


        public double TemperatureMin
        {
            get { return this.m_temperatureMin; }
            set
            {
                this.m_temperatureMin = value;
                // Re-runs Initialize so the new bound, together with the stored other bound, the
                // tick settings and the header, is applied to the scale.
                this.Initialize();
            }
        }

        public double TemperatureMax
        {
            get { return this.m_temperatureMax; }
            set
            {
                this.m_temperatureMax = value;
                // As with TemperatureMin, the new bound reaches the scale only through Initialize.
                this.Initialize();
            }
        }
    }
}
