/*
 * Shows one building side's windows in a simulation controller and lets the user choose an
 * optimized window type for that side. It draws descriptions and the Tcc and Tea values from the
 * parts catalog singleton. It looks up the matching product aggregation using a classification key
 * built from the chosen type id. Choosing a type goes through SetOptWindowType, which stores the
 * totals, refreshes the labels, reloads the product and, unless suppressed, raises a change
 * notification. The header's info button opens a costs popup for that product, which can
 * optionally save it to the master catalog, and then raises a Costs notification.
 */
using System;
using System.Windows.Controls;
using cControls = Prideno.Source.Controls.ModuleCommon.Controller;
using ModSurvey = Prideno.Source.Controls.ModuleSurvey;
using Utility = Prideno.Source.Utility;
using Kernels = Prideno.Source.Controls.ModuleCommon.Kernel;
using Prideno.Source.Data.Catalog;
using System.Collections.Generic;
using System.Collections;
using Prideno.Source.Forms;

namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Interaction logic for CtControllerWindow.xaml
    /// </summary>
    public partial class CtControllerWindow : cControls.CtAbstractController
    {
        /// <summary>
        /// Holds the chosen optimized window type id as a string and is the lookup key for
        /// GetProduct. It stays "" only with the parameterless constructor; the two-argument
        /// constructor sets it to "0".
        /// </summary>
        private string m_classificationKey = "";
        private int m_curWindowType = 0;
        /// <summary>
        /// Catalog part id of the optimized window type; 0 means none is chosen, and
        /// GetOptWindowDescription then returns "".
        /// </summary>
        private int m_optWindowType = 0;
        private ModSurvey.PointsOfCompass m_pointOfCompass = ModSurvey.PointsOfCompass.None;
        /// <summary>
        /// Tcc and Tea of the chosen optimized type. When either is 0.0, SetLabels shows the
        /// current type's catalog values instead.
        /// </summary>
        private double m_tccTotal = 0.0;
        private double m_teaTotal = 0.0;
        /// <summary>
        /// Written only as a side effect of reading Costs.
        /// </summary>
        private double m_Costs = 0.0;
        /// <summary>
        /// Starts as an empty item, and GetProduct replaces a null lookup with a new one, so
        /// ProductWindowItem is not null after construction.
        /// </summary>
        private ProductWindowItem m_productWindowItem = new ProductWindowItem();
        private PartsCatalog m_catalog = PartsCatalog.GetInstance();

        #region Constructor / Destructor
        public CtControllerWindow()
        {
            InitializeComponent();
            this.ControllerBorderBrush = Utility.CustomControls.CustomColors.Controller2Border;
            this.ControllerHeaderBackground = Utility.CustomControls.CustomColors.Controller2Header;
            this.InitializeBase();
        }
        /// <summary>
        /// Order matters here. The compass point must be set before SetLabels builds the header,
        /// and CurWindowType before OptWindowType, because that setter calls SetLabels, which reads
        /// the current type. Assigning OptWindowType = 0 already runs SetLabels and GetProduct
        /// once, with key "0".
        /// </summary>
        public CtControllerWindow(ModSurvey.PointsOfCompass pointOfCompass, int windowType)
            : this()
        {
            this.DataContext = this;
            this.cbWindowTypes.ItemsSource = this.WindowTypeList;
            this.m_pointOfCompass = pointOfCompass;
            this.CurWindowType = windowType;
            this.OptWindowType = 0;
            this.SetLabels();
            this.GetProduct();
        }
        #endregion Constructor / Destructor

        public string GetOptWindowDescription()
        {
            if (this.OptWindowType != 0)
                return this.Catalog.GetByPartTypeAndPartId(ModSurvey.PartTypes.WindowTypes, this.OptWindowType).Description;
            return "";
        }
        /// <summary>
        /// A compass value without a matching case, such as None, leaves the direction as "", so
        /// the header shows only the base text.
        /// </summary>
        public string GetWindowDirection()
        {
            string sReturn = "";
            switch (this.PointOfCompass)
            {
                case ModSurvey.PointsOfCompass.South:
                    sReturn = this.rsControllerHeaderSouth.Text;
                    break;
                case ModSurvey.PointsOfCompass.North:
                    sReturn = this.rsControllerHeaderNorth.Text;
                    break;
                case ModSurvey.PointsOfCompass.West:
                    sReturn = this.rsControllerHeaderWest.Text;
                    break;
                case ModSurvey.PointsOfCompass.East:
                    sReturn = this.rsControllerHeaderEast.Text;
                    break;
            }
            return sReturn;
        }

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
        /// <summary>
        /// Returning true asks the base class to show an info button in this controller's header.
        /// </summary>
        protected override bool HasInfoButton()
        {
            return true;
        }
        #endregion Controller overrides

        /// <summary>
        /// ShowDialog blocks until the popup closes, so the checkbox is read after the user has
        /// finished editing. Costs is raised whether or not the item was saved, so bound cost
        /// displays read the product's CostsPerSqm again.
        /// </summary>
        private void ctControllerHeader_InfoClick(object sender, System.EventArgs e)
        {
            CtCostsWindow ctInfo = new CtCostsWindow(this.ProductWindowItem);
            FmPopup newPopup = new FmPopup(ctControllerHeader.btInfo, rsCostHeader.Text + " " + this.Header, ctInfo);
            newPopup.ShowDialog();
            // IsChecked is a nullable bool; comparing it with true treats null (the indeterminate
            // state) as unchecked.
            if (ctInfo.ctCostSavingProperties.cbCostsSavingProperties.IsChecked == true)
            {
                ProductWindow.GetInstance().SaveProductWindowItemToMasterCatalog(this.ProductWindowItem);
            }
            OnPropertyChanged("Costs");
        }

        /// <summary>
        /// Example: with no optimized type chosen, TccTotal is 0.0, so both labels show the current
        /// type's catalog Tcc and Tea. After a type with non-zero values is chosen, the labels show
        /// that type's values instead. The OR means one zero total is enough to fall back.
        /// </summary>
        private void SetLabels()
        {
            // set controller header
            this.Header = this.rsControllerHeader.Text + this.GetWindowDirection();
            // set values of current window
            if (this.TccTotal == 0.0 || this.TeaTotal == 0.0)
            {
                this.lbValTcc.Content = Prideno.Source.Utility.Misc.StringX.FormatDF2(this.Catalog.GetByPartTypeAndPartId(ModSurvey.PartTypes.WindowTypes, this.CurWindowType).Tcc);
                this.lbValTea.Content = Prideno.Source.Utility.Misc.StringX.FormatDF2(this.Catalog.GetByPartTypeAndPartId(ModSurvey.PartTypes.WindowTypes, this.CurWindowType).Tea);
            }
            else
            {
                this.lbValTcc.Content = Prideno.Source.Utility.Misc.StringX.FormatDF2(this.TccTotal);
                this.lbValTea.Content = Prideno.Source.Utility.Misc.StringX.FormatDF2(this.TeaTotal);
            }
            // set type of current window
            this.lbCurrWindowType.Content = this.Catalog.GetByPartTypeAndPartId(ModSurvey.PartTypes.WindowTypes, this.CurWindowType).Description;
        }
        /// <summary>
        /// The totals are stored before SetLabels because the labels read them, and the key is
        /// stored before GetProduct because the lookup uses it. For example, optWindowType 3 gives
        /// the key "3" and the product aggregated under "3".
        /// </summary>
        private void SetOptWindowType(int optWindowType)
        {
            this.m_optWindowType = optWindowType;
            this.m_classificationKey = optWindowType.ToString();
            this.m_tccTotal = this.Catalog.GetByPartTypeAndPartId(ModSurvey.PartTypes.WindowTypes, this.m_optWindowType).Tcc;
            this.m_teaTotal = this.Catalog.GetByPartTypeAndPartId(ModSurvey.PartTypes.WindowTypes, this.m_optWindowType).Tea;
            this.SetLabels();
            this.GetProduct();
            // Set only while SetOptWindowTypeNoTrigger runs, so programmatic updates do not raise
            // OptWindowType.
            if (!base.m_supressTrigger)
            {
                OnPropertyChanged("OptWindowType");
            }
        }
        /// <summary>
        /// A missing aggregation for the key is replaced by an empty ProductWindowItem, so the
        /// costs popup and Costs always have an item to read.
        /// </summary>
        public void GetProduct()
        {
            this.ProductWindowItem = ProductWindow.GetInstance().GetAggregationByClassificationKey(this.ClassificationKey);
            if (this.ProductWindowItem == null)
            {
                this.ProductWindowItem = new ProductWindowItem();
            }
        }
        private double CalculateCosts()
        {
            return this.ProductWindowItem.CostsPerSqm;
        }

        public string ClassificationKey
        {
            get { return this.m_classificationKey; }
        }
        public int CurWindowType
        {
            get { return this.m_curWindowType; }
            set { this.m_curWindowType = value; }
        }
        public int OptWindowType
        {
            get { return this.m_optWindowType; }
            set
            {
                SetOptWindowType(value);
            }
        }
        /// <summary>
        /// Updates the state the same way the setter does, but without raising a change
        /// notification; the combo box is refreshed from the property directly instead. The flag is
        /// reset afterwards; if SetOptWindowType throws, it stays set.
        /// </summary>
        public void SetOptWindowTypeNoTrigger(int optWindowType)
        {
            this.m_supressTrigger = true;
            SetOptWindowType(optWindowType);
            this.cbWindowTypes.GetBindingExpression(ComboBox.SelectedValueProperty).UpdateTarget();
            this.m_supressTrigger = false;
        }
        public ModSurvey.PointsOfCompass PointOfCompass
        {
            get { return this.m_pointOfCompass; }
            set { this.m_pointOfCompass = value; }
        }
        public double TccTotal
        {
            get { return this.m_tccTotal; }
            set { this.m_tccTotal = value; }
        }
        public double TeaTotal
        {
            get { return this.m_teaTotal; }
            set { this.m_teaTotal = value; }
        }
        /// <summary>
        /// Recomputed on every read from the current product item, and the result is also stored in
        /// m_Costs.
        /// </summary>
        public double Costs
        {
            get { return this.m_Costs = CalculateCosts(); }
        }
        public ProductWindowItem ProductWindowItem
        {
            get { return this.m_productWindowItem; }
            set { this.m_productWindowItem = value; }
        }
        public PartsCatalog Catalog
        {
            get { return this.m_catalog; }
        }
        /// <summary>
        /// A new dictionary is built on every read. It maps PartId to Description and keeps only
        /// catalog items flagged IsUsedBySimulation, so the combo box's selected value is a part
        /// id.
        /// </summary>
        public System.Collections.IDictionary WindowTypeList
        {
            get
            {
                // get all window types from the parts catalog
                PartsCatalogItem[] windowTypesArr = this.Catalog.GetByPartType(ModSurvey.PartTypes.WindowTypes);
                // reorganize in a dictionary suitable for the combo box
                System.Collections.IDictionary windowTypesDict = new System.Collections.Generic.Dictionary<int, string>();
                foreach (PartsCatalogItem item in windowTypesArr)
                {
                    if (item.IsUsedBySimulation)
                    {
                        // Dictionary.Add throws ArgumentException if two usable items share a
                        // PartId.
                        windowTypesDict.Add(item.PartId, item.Description);
                    }
                }
                return windowTypesDict;
            }
        }
    }
}
