/*
 * A settings controller for a building-usage value, pairing a scale control with a value label
 * under a header. The scale's range comes from the minimum and maximum, which the constructor and
 * the UsageMin and UsageMax setters apply through Initialize. When the scale moves, the new value
 * goes through UsageCur, which updates the label and raises a change notification. Writes made by
 * the code itself set m_supressTrigger first, so the scale's echo of those writes is not fed back
 * as a new user value.
 */
using System.Linq.Expressions;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;

using Prideno.Source.Utility.Converter;
using Prideno.Source.Utility.CustomControls;

namespace Prideno.Source.Controls.ModuleCertificate
{
    /// <summary>
    /// Interaction logic for CtControllerAdaptionBuildingUsage.xaml
    /// </summary>
    public partial class CtControllerAdaptionBuildingUsage : Controls.ModuleCommon.Controller.CtAbstractController
    {
        #region Fields
        private double m_usageCur = default(double);
        private double m_usageMin = default(double);
        private double m_usageMax = default(double);

        private string m_header = "";
        #endregion Fields

        #region Constructors
        public CtControllerAdaptionBuildingUsage()
        {
            InitializeComponent();
            this.ControllerBorderBrush = CustomColors.Controller2Border;
            this.ControllerHeaderBackground = CustomColors.Controller2Header;
            this.InitializeBase();
        }
        public CtControllerAdaptionBuildingUsage(double usageMin, double usageMax):this()
        {
            // The header text from the XAML is saved here because Initialize assigns Header from
            // m_header.
            this.m_header = this.rsHeader.Text;

            this.m_usageMax = usageMax;
            this.m_usageMin = usageMin;
            this.Initialize();

            // A scale change raised while m_supressTrigger is set comes from the code's own write,
            // so it is ignored; this stops UsageCur and the scale from updating each other in a
            // loop.
            this.ctControllerScale.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
            {
                if (!this.m_supressTrigger)
                {
                    this.UsageCur = this.ctControllerScale.Value;
                }
            };
        }
        #endregion Constructors

        #region Properties
        public double UsageCur
        {
            get
            {
                return this.m_usageCur;
            }
            set
            {
                // The label and scale are updated first, with the scale's echo suppressed; the
                // flag is cleared again before the notification check below.
                this.SetUsageCurNoTrigger(value);
                if(!this.m_supressTrigger)
                {
                    this.OnPropertyChanged("UsageCur");
                }              
                this.m_usageCur = value;
            }
        }

        public double UsageMin
        {
            get
            {
                return this.m_usageMin;
            }
            set
            {
                this.m_usageMin = value;
                // Reapplies the scale range; the same happens for UsageMax.
                this.Initialize();
            }
        }
        public double UsageMax
        {
            get
            {
                return this.m_usageMax;
            }
            set
            {
                this.m_usageMax = value;
                this.Initialize();
            }
        }
        #endregion Properties

        #region Methods
        public void SetUsageCurNoTrigger(double usageCur)
        {
            this.m_supressTrigger = true;
            // The field must be set before SetLabels, which reads it back through UsageCur.
            this.m_usageCur = usageCur;
            this.SetLabels();
            this.ctControllerScale.Value = usageCur;
            this.m_supressTrigger = false;
        }

        #region Inherited
        /// <summary>
        /// These overrides hand the XAML border, header and grid to the base class.
        /// </summary>
        protected override Border GetControllerBorder()
        {
            return this.bdControllerBorder;
        }

        protected override Controls.ModuleCommon.Controller.CtAbstractControllerHeader GetControllerHeader()
        {
            return this.ctControllerHeader;
        }

        protected override Grid GetControllerContainerGrid()
        {
            return this.gdControllerContainer;
        }
        #endregion Inherited

        #region Inherited_Delegated
        private void Initialize()
        {
            this.m_supressTrigger = true;
            this.Header = this.m_header;

            // The scale snaps to steps of 5 from this range, so with 0 to 100 a drag lands on
            // values such as 0, 5 or 10.
            this.ctControllerScale.Maximum = this.m_usageMax;
            this.ctControllerScale.Minimum = this.m_usageMin;
            this.ctControllerScale.TickFrequency = 5;
            this.ctControllerScale.IsSnapToTickEnabled = true;

            // The scale is 15 units narrower than the container, so a 300-wide grid gives a
            // 285-wide scale.
            this.ctControllerScale.ScaleWidth = this.gdControllerContainer.Width - 15.0;

            this.m_supressTrigger = false;
        }
        private void SetLabels()
        {
            this.ctControllerLabel.SetValue(this.UsageCur);
        }
        #endregion Inherited_Delegated
        #endregion Methods
    }
}
