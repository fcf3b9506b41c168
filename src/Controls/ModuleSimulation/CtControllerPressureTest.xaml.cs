/*
 * Sets up a simulation controller panel that carries a single yes/no flag saying whether a
 * pressure test is planned. The constructor styles the panel, takes its header from a text
 * resource and binds the XAML to the control itself. The overrides give the abstract base class
 * the border, header and container grid from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using cControls = Prideno.Source.Controls.ModuleCommon.Controller;
using Kernels = Prideno.Source.Controls.ModuleCommon.Kernel;
using Utility = Prideno.Source.Utility;

namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Interaction logic for CtControllerPressureTest.xaml
    /// </summary>
    public partial class CtControllerPressureTest : cControls.CtAbstractController
    {
        #region Constructor / Destructor
        public CtControllerPressureTest()
        {
            InitializeComponent();
            this.ControllerBorderBrush = Utility.CustomControls.CustomColors.Controller1Border;
            this.ControllerHeaderBackground = Utility.CustomControls.CustomColors.Controller1Header;
            this.Height = 82;
            // The header text is read from the rsControllerHeader element, so it is available only
            // after InitializeComponent has run.
            this.Header = this.rsControllerHeader.Text;
            // Runs after the brush, header background, height and header have been assigned.
            this.InitializeBase();
            // With the control as its own DataContext, XAML bindings resolve against this
            // control's properties, such as IsPressureTestPlanned.
            this.DataContext = this;
        }
        #endregion Constructor / Destructor

        #region Controller overrides
        protected override Border GetControllerBorder()
        {
            return this.bdControllerBorder;
        }
        protected override cControls.CtAbstractControllerHeader GetControllerHeader()
        {
            return this.ctControllerHeader;
        }
        protected override Grid GetControllerContainerGrid()
        {
            return gdControllerContainer;
        }
        #endregion Controller overrides

        // properties
        private bool m_isPressureTestPlanned = false;
        public bool IsPressureTestPlanned
        {
            get { return this.m_isPressureTestPlanned; }
            // Raises the notification on every assignment, even if the value is unchanged.
            set
            {
                this.m_isPressureTestPlanned = value;
                OnPropertyChanged("IsPressureTestPlanned");
            }
        }
    }
}
