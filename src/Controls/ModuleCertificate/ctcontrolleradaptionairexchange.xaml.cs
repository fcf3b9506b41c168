/*
 * Lets the user pick one of three air exchange settings with radio buttons and exposes the choice
 * as the AirExchange number. A button's Checked event parses that button's Tag into a double and
 * assigns AirExchange. The setter stores the value through SetAirExchangeNoTrigger and then raises
 * a change notification. SetAirExchangeNoTrigger also works the other way, checking the button
 * that matches the number. It raises the inherited m_supressTrigger flag meanwhile, so checking a
 * button from code is not taken as a user choice.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.CustomControls;

namespace Prideno.Source.Controls.ModuleCertificate
{
    /// <summary> 
    /// Controller to adapt the air exchange
    /// Inherits from abstract  <see cref="CtAbstractController" />
    /// </summary>
    public partial class CtControllerAdaptionAirExchange : Prideno.Source.Controls.ModuleCommon.Controller.CtAbstractController
    {
    #region "Attributes"
        
        #region "public attributes"
        /// <summary>
        /// Holds the chosen value; only -1, 0 and 1 map to a radio button.
        /// </summary>
        private double m_airExchange;
        #endregion

        #endregion
        #region "public Constructors"

        public CtControllerAdaptionAirExchange() : base()
        {
            this.InitializeComponent();
            this.ControllerBorderBrush = Source.Utility.CustomControls.CustomColors.Controller2Border;
            this.ControllerHeaderBackground = Source.Utility.CustomControls.CustomColors.Controller2Header;
            this.Height = 90;

            this.InitializeBase();

            this.Header = this.rsHeader.Text;
            this.Initialize();
        }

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


        private void rbAirExchange_Checked(object sender, RoutedEventArgs e)
        {
            if (!m_supressTrigger)
            {
                double exchange = 0;
                // A Tag that is missing or does not parse as a double leaves AirExchange
                // unchanged.
                if (double.TryParse(((RadioButton)sender).Tag as string, out exchange))
                {
                    this.AirExchange = exchange;
                }
            }
        }

        /// <summary>
        /// Initializes controller.
        /// </summary>
        private void Initialize()
        {
            
        }





        #region "public properties"

       
        public double AirExchange
        {
            get { return this.m_airExchange; }
            set
            {
                this.SetAirExchangeNoTrigger(value);

                // SetAirExchangeNoTrigger has just cleared the flag, so the notification is raised
                // on each assignment.
                if (!this.m_supressTrigger)
                    this.OnPropertyChanged("AirExchange");
            }
        }

        public void SetAirExchangeNoTrigger(double airExchange)
        {
            m_supressTrigger = true;
          
            this.m_airExchange= airExchange;

            // The cast truncates toward zero, so 1.9 becomes 1 and checks Higher, and -0.5 becomes
            // 0 and checks Normal. A value outside -1 to 1 checks no button and leaves the current
            // one checked.
            switch((int)airExchange)
            {
                case -1:
                    this.rbAirExchangeLower.IsChecked = true;
                    break;
                case 0:
                    this.rbAirExchangeNormal.IsChecked = true;
                    break;
                case 1:
                    this.rbAirExchangeHigher.IsChecked = true;
                    break;

            }
            m_supressTrigger = false;
        }
        #endregion
    }
}
