/*
 * Drives the slider for the target total TCC of a construction part, labelled U with the specific
 * header as subscript. The slider's range is set through TccCurTotalMin and TccCurTotalMax. A
 * slider move sets TccTotal, which clamps the value into that range, updates label and slider and
 * raises "TemperatureCur"; SetTccTotalNoTrigger does the same without the notification.
 * m_supressTrigger is held while code moves the slider or rebuilds it in Initialize, so the
 * slider's handler does not echo those changes back.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Interaction logic for CtControllerTccTotal.xaml
    /// </summary>
    public partial class CtControllerTccTotal : Prideno.Source.Controls.ModuleCommon.Controller.CtAbstractController
    {
        private double m_tccTotal;
        private string m_headerCommon       = "";
        private string m_headerSpecific     = "";
        /// <summary>
        /// Slider bounds; the constructor starts them at 0 and 1.
        /// </summary>
        double m_tccCurTotalMin;
        double m_tccCurTotalMax;
        private double m_tccThreshold;
        /// <summary>
        /// Value shown as the reference marker on the slider.
        /// </summary>
        private double m_tccReference;
        public CtControllerTccTotal()
            : base()
        {
            InitializeComponent();

            this.ControllerBorderBrush          = Prideno.Source.Utility.CustomControls.CustomColors.Controller1Border;
            this.ControllerHeaderBackground     = Prideno.Source.Utility.CustomControls.CustomColors.Controller1Header;

            InitializeBase();
        }
        /// <summary>
        /// Constructor with constraints.
        /// </summary>
        public CtControllerTccTotal(string headerSpecific, double tccThreshold, double tccReference)
            : this()
        {
            m_headerCommon                      = rsControllerHeader.Text;
            m_headerSpecific                    = headerSpecific;

            m_tccCurTotalMax                    = 1;
            m_tccCurTotalMin                    = 0;
            m_tccThreshold                      = tccThreshold;
            m_tccReference                      = tccReference;

            Initialize();

            // User moves of the slider go through TccTotal, which clamps and notifies.
            ctControllerScale.PropertyChanged   += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (!m_supressTrigger)
                {
                    this.TccTotal               = this.ctControllerScale.Value;
                }
            };
        }
        protected override Border GetControllerBorder()
        {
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
        private void Initialize()
        {
            // Rebuilds header, label and slider from the fields. The minimum is rounded to two
            // decimals first, so 0.143 becomes 0.14. Snapping is off so the slider can stop
            // between the 0.05 ticks.
            m_supressTrigger                    = true;

            m_tccCurTotalMin                    = System.Math.Round(m_tccCurTotalMin, 2);

            this.Header                         = m_headerCommon + " " + m_headerSpecific;

            ctControllerLabel.LabelNormal       = "U";
            ctControllerLabel.LabelSubscript    = m_headerSpecific;

            ctControllerScale.Maximum           = m_tccCurTotalMax;
            ctControllerScale.Minimum           = m_tccCurTotalMin;
            ctControllerScale.TickFrequency     = 0.05;
            ctControllerScale.IsSnapToTickEnabled = false;
            ctControllerScale.ScaleWidth        = (gdControllerContainer.Width - 15);            
            ctControllerScale.Threshold         = m_tccThreshold;
            ctControllerScale.Reference         = m_tccReference;

            m_supressTrigger                    = false;
        }
        private void SetLabels()
        {
            ctControllerLabel.SetValue(TccTotal);
        }

        public double TccTotal
        {
            get
            {
                return m_tccTotal;
            }
            set
            {
                SetTccTotalNoTrigger(value);

                if (!m_supressTrigger)
                {
                    OnPropertyChanged("TemperatureCur");
                }
            }
        }
        public void SetTccTotalNoTrigger(double tccTotal)
        {
            m_supressTrigger                    = true;

            // Clamps into the slider bounds: with bounds 0.14 and 1, a value of 0.1 becomes 0.14
            // and 1.3 becomes 1.
            tccTotal                            = (tccTotal  > m_tccCurTotalMax) ? m_tccCurTotalMax : tccTotal;
            tccTotal                            = (tccTotal  < m_tccCurTotalMin) ? m_tccCurTotalMin : tccTotal;

            m_tccTotal                          = tccTotal;

            SetLabels();

            ctControllerScale.Value             = this.m_tccTotal;

            m_supressTrigger                    = false;
        }
        public double TccCurTotalMin
        {
            get
            {
                return m_tccCurTotalMin;
            }
            set
            {
                // Negative minimums count as 0; Initialize then applies the rounded value to the
                // slider. TccTotal itself is not re-clamped to the new range.
                m_tccCurTotalMin    = (value < 0) ? 0 : value;

                Initialize();
            }
        }
        public double TccCurTotalMax
        {
            get
            {
                return m_tccCurTotalMax;
            }
            set
            {
                // As for the minimum: clamped at 0, then the slider is rebuilt.
                m_tccCurTotalMax    = (value < 0) ? 0 : value;

                Initialize();
            }
        }
        public double TccThreshold
        {
            get
            {
                return m_tccThreshold;
            }
            set
            {
                m_tccThreshold                  = value;
                // Only the slider marker changes; TccTotal stays as it is.
                ctControllerScale.Threshold     = this.m_tccThreshold;
            }
        }
        public double TccReference
        {
            get
            {
                return m_tccReference;
            }
            set
            {
                m_tccReference                  = value;
                ctControllerScale.Reference     = this.m_tccReference;
            }
        }
    }
}
