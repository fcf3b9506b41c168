/*
 * Drives a slider for one insulation material of a construction part and keeps the insulation
 * width and the part's resulting total TCC in step. Product data comes from the insulation catalog
 * by classification key: conductivity, width limits and cost figures. That data is reloaded
 * whenever TccCurTotal is set. A width entered through the slider or InsulationWidth yields TCC =
 * 1 / (1/TccCurTotal + width/100/conductivity), while a TCC set through TccTotal is turned back
 * into a width clamped to the slider range. Both paths set m_supressTrigger while they move the
 * slider, so the slider's PropertyChanged handler does not feed the value back in, and each raises
 * its own notification afterward.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Interaction logic for CtControllerInsulation.xaml
    /// </summary>
    public partial class CtControllerInsulation : Prideno.Source.Controls.ModuleCommon.Controller.CtAbstractController
    {
        /// <summary>
        /// Catalog lookup key, built in the constructor from the given key followed by the material
        /// name.
        /// </summary>
        private string m_classificationKey = "";
        private double m_costs;
        private double m_tccTotal;
        private double m_insulationWidth;
        /// <summary>
        /// Keeps -1 only on a control built by the parameterless constructor; the other constructor
        /// sets 0 and GetProduct then replaces it with the product's Tcc.
        /// </summary>
        private double m_thermalConductivityClass = -1;
        /// <summary>
        /// TCC of the construction part without this insulation layer; the start value 1 keeps the
        /// 1/TccCurTotal terms finite.
        /// </summary>
        private double m_tccCurTotal = 1;
        private double m_tccThreshold;
        private double m_maxInsulationWidth;
        /// <summary>
        /// The value passed in as the largest maximum width over all controllers, used in
        /// Initialize to size this slider relative to the others.
        /// </summary>
        private double m_maxInsulationWidthOfAllControllers;
        private Prideno.Source.Data.Catalog.ProductInsulationItem m_productInsulationItem = new Prideno.Source.Data.Catalog.ProductInsulationItem();
        public CtControllerInsulation()
            : base()
        {
            InitializeComponent();

            this.Height                         = 46d;
            this.UnexpandedHeight               = 46d;
            this.ControllerBorderBrush          = Prideno.Source.Utility.CustomControls.CustomColors.Controller2Border;
            this.ControllerHeaderBackground     = Prideno.Source.Utility.CustomControls.CustomColors.Controller2Header;

            InitializeBase();
        }
        /// <summary>
        /// Constructor with constraints.
        /// </summary>
        public CtControllerInsulation(string material, string classificationKey, double maxInsulationWidthOfAllControllers)
            : this()
        {
            this.Header                             = rsControllerHeader.Text + material;
            this.m_classificationKey                = classificationKey + material;
            // Initialize calls GetProduct, which replaces the conductivity and maximum width set
            // here with the catalog product's values.
            this.m_thermalConductivityClass         = 0;
            this.m_maxInsulationWidth               = 1;
            m_maxInsulationWidthOfAllControllers    = maxInsulationWidthOfAllControllers;
            this.m_tccCurTotal                      = 1;

            Initialize();

            // A slider move sets InsulationWidth and selects this controller; the flag check
            // ignores the change events caused when the code itself writes
            // ctControllerScale.Value.
            ctControllerScale.PropertyChanged       += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (!m_supressTrigger)
                {
                    this.InsulationWidth            = this.ctControllerScale.Value;
                    this.IsSelected                 = true;
                }
            };
        }
        /// <summary>
        /// Calculates the TCC total of a construction part,
        /// if its insulation was zero.
        /// </summary>
        public double CalculateTccCurTotalMinimum()
        {
            // Uses the maximum insulation width, so the result is the lowest TCC this layer can
            // reach: with TccCurTotal 0.5, width 20 and conductivity 0.04 it is 1 / (2 + 0.2/0.04)
            // = 1/7 ≈ 0.143. Returns 1 when either divisor is zero.
            if (this.TccCurTotal != 0 && this.ThermalConductivityClass != 0)
            {
                return 1d / (1 / this.TccCurTotal + this.m_maxInsulationWidth /100 / this.ThermalConductivityClass);
            }

            return 1;
        }
        /// <summary>
        /// Calculates insulation width width respect to the desired TCC total.
        /// </summary>
        public double CalculateInsulationWidthByTcc(double tcc)
        {
            // Inverse of the TCC formula: with conductivity 0.04, target 0.25 and TccCurTotal 0.5
            // the width is 0.04 × (4 − 2) × 100 = 8. A target above TccCurTotal gives a negative
            // width, which SetInsulationWidthByTcc clamps to 0.
            if (this.TccCurTotal != 0 && tcc != 0)
            {
                return this.ThermalConductivityClass * (1 / tcc - 1 / this.TccCurTotal) * 100;
            }
            else
            {
                // A zero target or zero base TCC falls back to the maximum width.
                return this.m_maxInsulationWidth;
            }
        }
        protected override bool IsExpandable()
        {
            return true;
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
        protected override bool HasInfoButton()
        {
            return true;
        }
        protected override bool IsAcceptingMouseOver()
        {
            return true;
        }
        protected override bool IsSelectable()
        {
            return true;
        }
        /// <summary>
        /// Opens a modal popup for editing the cost data of ProductInsulationItem. Once the popup
        /// closes, the item is written to the master catalog if the save box was ticked. Costs is
        /// announced as changed because the edits can alter it.
        /// </summary>
        private void ctControllerHeader_InfoClick(object sender, System.EventArgs e)
        {
            Prideno.Source.Controls.ModuleSimulation.CtCostsInsulation   ctCostsInsulation   = new CtCostsInsulation(this.ProductInsulationItem);
            Prideno.Source.Forms.FmPopup                                 fmPopup             = new Forms.FmPopup(this.ctControllerHeader.btInfo, this.rsCostHeader.Text + " " + this.Header, ctCostsInsulation);

            fmPopup.ShowDialog();

            if (ctCostsInsulation.ctCostSavingProperties.cbCostsSavingProperties.IsChecked == true)
            {
                Prideno.Source.Data.Catalog.ProductInsulation.GetInstance().SaveProductInsulationItemToMasterCatalog(this.ProductInsulationItem);
            }

            OnPropertyChanged("Costs");
        }
        /// <summary>
        /// Reloads the product first so the slider maximum uses the current WidthMax. ScaleWidth
        /// gives every controller the same pixels per width unit: with a container 315 wide, a
        /// largest maximum of 30 and this maximum of 20, the scale is 300 / 30 × 20 = 200 wide. The
        /// threshold marker is reset to 0.
        /// </summary>
        private void Initialize()
        {
            this.GetProduct();

            ctControllerScale.Maximum       = this.m_maxInsulationWidth;
            ctControllerScale.Minimum       = 0;
            ctControllerScale.TickFrequency = 1;
            ctControllerScale.ScaleWidth    = (gdControllerContainer.Width - 15) / this.m_maxInsulationWidthOfAllControllers * this.m_maxInsulationWidth;
            ctControllerScale.Threshold     = 0;
        }
        private void SetTccByInsulationWidth(double insulationWidth)
        {
            // Stores the width and derives the total TCC: with TccCurTotal 0.5, width 8 and
            // conductivity 0.04 it gives 1 / (2 + 0.08/0.04) = 0.25.
            this.m_insulationWidth          = insulationWidth;
            this.m_tccTotal                 = 1.00d / (1 / this.TccCurTotal + insulationWidth / 100d / this.ThermalConductivityClass);

            SetLabel();
        }
        private void SetInsulationWidthByTcc(double tccTotal)
        {
            this.m_tccTotal                 = tccTotal;
            this.m_insulationWidth          = CalculateInsulationWidthByTcc(tccTotal);

            // Clamps the derived width to the slider range, 0 up to its Maximum.
            this.m_insulationWidth          = this.m_insulationWidth > ctControllerScale.Maximum ? ctControllerScale.Maximum : this.m_insulationWidth;
            this.m_insulationWidth          = this.m_insulationWidth < 0 ? 0 : this.m_insulationWidth;

            SetLabel();
        }
        private void SetLabel()
        {
            ctControllerLabel.SetValue(this.InsulationWidth);
        }
        protected override void OnMouseDown()
        {
            // A click raises IsSelected unless a programmatic update is in progress.
            if (!m_supressTrigger)
            {
                OnPropertyChanged("IsSelected");
            }
        }
        public void GetProduct()
        {
            ProductInsulationItem                           = Prideno.Source.Data.Catalog.ProductInsulation.GetInstance().GetAggregationByClassificationKey(this.ClassificationKey);

            // Falls back to a new default product when the catalog has none for the key, so the
            // reads below and CalculateCosts work on an item.
            if (ProductInsulationItem == null)
            {
                ProductInsulationItem = new Prideno.Source.Data.Catalog.ProductInsulationItem();
            }

            this.m_thermalConductivityClass                 = this.ProductInsulationItem.Tcc;
            this.m_maxInsulationWidth                       = this.ProductInsulationItem.WidthMax;
        }
        private double CalculateCosts()
        {
            double costs                                    = 0d;

            // Interpolates linearly between the cost per square metre at WidthMin and at WidthMax,
            // after clamping the width into that range: with widths 2 to 20, costs 5 to 30 and
            // width 11 it returns 9/18 × 25 + 5 = 17.5.
            double minCost                                  = ProductInsulationItem.WidthMinCostsPerSqm;
            double maxCost                                  = ProductInsulationItem.WidthMaxCostsPerSqm;

            double insulationWidth                          = InsulationWidth;
            double insulationWidthMin                       = ProductInsulationItem.WidthMin;
            double insulationWidthMax                       = ProductInsulationItem.WidthMax;

            insulationWidth                                 = insulationWidth < insulationWidthMin ? insulationWidthMin : insulationWidth;
            insulationWidth                                 = insulationWidth > insulationWidthMax ? insulationWidthMax : insulationWidth;

            /// Linear function                             
            costs                                           = ((insulationWidth - insulationWidthMin) / (insulationWidthMax - insulationWidthMin)) * (maxCost - minCost) + minCost; 

            return costs;
        }
        public string ClassificationKey
        {
            get
            {
                return m_classificationKey;
            }
        }
        public double ThermalConductivityClass
        {
            get { return m_thermalConductivityClass; }
        }
        public double Costs
        {
            get
            {
                // Recomputed on every read; m_costs only keeps the last result.
                return m_costs = CalculateCosts();
            }
        }
        public double TccCurTotal
        {
            get
            {
                return m_tccCurTotal;
            }
            set
            {
                // Setting the base TCC reruns Initialize, which reloads the product and resets the
                // slider range; the current width and TccTotal are not recalculated here.
                m_tccCurTotal = value;
                Initialize();
            }
        }
        public double TccTotal
        {
            get
            {
                return m_tccTotal;
            }
            set
            {
                // Goes through SetTccTotalNoTrigger and then raises "Value", unless called while a
                // suppressed update is running.
                SetTccTotalNoTrigger(value);

                if (!m_supressTrigger)
                {
                    OnPropertyChanged("Value");
                }
            }
        }
        public void SetTccTotalNoTrigger(double tccTotal)
        {
            // The flag stays set while the slider is moved, so its PropertyChanged handler does
            // not write the width back.
            m_supressTrigger    = true;

            // Negative targets count as 0, which CalculateInsulationWidthByTcc answers with the
            // maximum width before it is clamped to the slider range.
            m_tccTotal          = (tccTotal < 0) ? 0 : tccTotal;

            SetInsulationWidthByTcc(m_tccTotal);

            ctControllerScale.Value = this.m_insulationWidth > ctControllerScale.Maximum ? ctControllerScale.Maximum : this.m_insulationWidth;

            m_supressTrigger        = false;
        }
        public double InsulationWidth
        {
            get
            {
                return m_insulationWidth;
            }
            set
            {
                SetInsulationWidthNoTrigger(value);

                if (!m_supressTrigger)
                {
                    OnPropertyChanged("InsulationWidth");
                }
            }
        }
        public void SetInsulationWidthNoTrigger(double insulationWidth)
        {
            m_supressTrigger                    = true;

            // Negative widths count as 0 and the slider position is limited to its Maximum;
            // TccTotal is then derived from the width that was passed in.
            m_insulationWidth                   = (insulationWidth < 0) ? 0 : insulationWidth;
            ctControllerScale.Value             = this.m_insulationWidth > ctControllerScale.Maximum ? ctControllerScale.Maximum : this.m_insulationWidth;

            SetTccByInsulationWidth(insulationWidth);

            m_supressTrigger                    = false;
        }
        public double TccThreshold
        {
            get
            {
                return m_tccThreshold;
            }
            set
            {
                // Only the slider marker changes; width and TCC are left as they are.
                m_tccThreshold                  = value;
                ctControllerScale.Threshold     = this.m_tccThreshold;
            }
        }
        public Prideno.Source.Data.Catalog.ProductInsulationItem ProductInsulationItem
        {
            get
            {
                return m_productInsulationItem;
            }
            set
            {
                m_productInsulationItem         = value;
            }
        }
    }
}
