/*
 * Holds the state of one simulation so it can be stored as XML and read back. The three product
 * lists are cloned lazily on first read. Five building elements (wall, roof, slab top, basement,
 * bottom plate) each get the same set of stored fields: a selection, a thickness, costs, a total
 * Tcc and an insulation-only Tcc. Windows are kept per compass direction, with the window type
 * stored as a catalog key string and a computed int id view beside it. After these come the
 * heating survey answers and costs, and a PaybackData object with default settings. Apart from the
 * lazy lists and the id views, every property is a plain get/set pair, so the class checks nothing
 * and computes nothing for callers.
 */
using System;
using System.Xml.Serialization;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSimulation {
    /// <summary>
    /// Callers compute the values this class holds; it does not derive one from another. For
    /// example, setting TccWallTotal leaves TccInsulationWallOnly unchanged.
    /// </summary>
    public class SimulationData {
        /*
         * Productliste: Dämmung
         */
        private ProductInsulationData m_productInsulationData = null;
        /// <summary>
        /// The first read while the field is null fills it from
        /// ProductInsulation.SetClonedProductInsulationData(). Later reads return that same
        /// instance until the setter replaces it. Assigning null makes the next read build a fresh
        /// clone. Because this is a getter, XML serialization also triggers the clone, so a saved
        /// object never writes this list as missing.
        /// </summary>
        public ProductInsulationData ProductInsulationData {
            get {
                if (m_productInsulationData == null) {
                    m_productInsulationData = ProductInsulation.SetClonedProductInsulationData();
                }

                return m_productInsulationData;
            }
            set { m_productInsulationData = value; }
        }

        /*
         * Productliste: Fenster
         */
        private ProductWindowData m_productWindowData = null;
        /// <summary>
        /// Uses the same lazy pattern as ProductInsulationData, but fills from
        /// ProductWindow.SetClonedProductWindowData(). Assigning null makes the next read clone the
        /// list again.
        /// </summary>
        public ProductWindowData ProductWindowData {
            get {
                if (m_productWindowData == null) {
                    m_productWindowData = ProductWindow.SetClonedProductWindowData();
                }

                return m_productWindowData;
            }
            set { m_productWindowData = value; }
        }

        /*
         * Productliste: Heizung
         */
        private ProductHeatingData m_productHeatingData = null;
        /// <summary>
        /// Uses the same lazy pattern for the heating product list, filled from
        /// ProductHeating.SetClonedProductHeatingData() on the first read while the field is null.
        /// </summary>
        public ProductHeatingData ProductHeatingData {
            get {
                if (m_productHeatingData == null) {
                    m_productHeatingData = ProductHeating.SetClonedProductHeatingData();
                }

                return m_productHeatingData;
            }
            set { m_productHeatingData = value; }
        }

        /*
         * Wall: Dämmung
         */
        private int m_selectedInsulationWall = 0;
        /// <summary>
        /// The wall has five values that stay independent: the selection starts at 0 and every
        /// double starts at 0.0. No setter updates a sibling, so a caller that changes the
        /// thickness must set the Tcc and cost values again itself.
        /// </summary>
        private double m_tccWallTotal = 0.0;
        private double m_thicknessInsulationWall = 0.0;
        private double m_tccInsulationWallOnly = 0.0;
        private double m_costsInsulationWall = 0.0;

        /// <summary>
        /// This is an int selection that defaults to 0. The class does not check its range against
        /// ProductInsulationData.
        /// </summary>
        public int SelectedInsulationWall {
            get { return m_selectedInsulationWall; }
            set { m_selectedInsulationWall = value; }
        }
        /// <summary>
        /// The total and the insulation-only Tcc are stored separately. Nothing here keeps them
        /// consistent.
        /// </summary>
        public double TccWallTotal {
            get { return m_tccWallTotal; }
            set { m_tccWallTotal = value; }
        }
        public double ThicknessInsulationWall {
            get { return m_thicknessInsulationWall; }
            set { m_thicknessInsulationWall = value; }
        }
        public double TccInsulationWallOnly {
            get { return m_tccInsulationWallOnly; }
            set { m_tccInsulationWallOnly = value; }
        }
        public double CostsInsulationWall {
            get { return m_costsInsulationWall; }
            set { m_costsInsulationWall = value; }
        }

        /*
         * Roof: Dämmung
         */
        private int m_selectedInsulationRoof = 0;
        /// <summary>
        /// The roof, slab top, basement and bottom plate blocks repeat the wall layout field for
        /// field. Here the total field is named m_tccRoof, without "Total".
        /// </summary>
        private double m_tccRoof = 0.0;
        private double m_thicknessInsulationRoof = 0.0;
        private double m_tccInsulationRoofOnly = 0.0;
        private double m_costsInsulationRoof = 0.0;

        public int SelectedInsulationRoof {
            get { return m_selectedInsulationRoof; }
            set { m_selectedInsulationRoof = value; }
        }
        /// <summary>
        /// XML serialization uses the property name TccRoofTotal, not the field name m_tccRoof.
        /// Renaming this property would change the stored element name, and existing saved data
        /// would no longer load into it.
        /// </summary>
        public double TccRoofTotal {
            get { return m_tccRoof; }
            set { m_tccRoof = value; }
        }
        public double ThicknessInsulationRoof {
            get { return m_thicknessInsulationRoof; }
            set { m_thicknessInsulationRoof = value; }
        }
        public double TccInsulationRoofOnly {
            get { return m_tccInsulationRoofOnly; }
            set { m_tccInsulationRoofOnly = value; }
        }
        public double CostsInsulationRoof {
            get { return m_costsInsulationRoof; }
            set { m_costsInsulationRoof = value; }
        }

        /*
         * SlabTop: Dämmung
         */
        private int m_selectedInsulationSlabTop = 0;
        /// <summary>
        /// The slab top uses the same five values as the wall, all starting at zero and set
        /// independently.
        /// </summary>
        private double m_tccSlabTop = 0.0;
        private double m_thicknessInsulationSlabTop = 0.0;
        private double m_tccInsulationSlabTopOnly = 0.0;
        private double m_costsInsulationSlabTop = 0.0;

        public int SelectedInsulationSlabTop {
            get { return m_selectedInsulationSlabTop; }
            set { m_selectedInsulationSlabTop = value; }
        }
        public double TccSlabTopTotal {
            get { return m_tccSlabTop; }
            set { m_tccSlabTop = value; }
        }
        public double ThicknessInsulationSlabTop {
            get { return m_thicknessInsulationSlabTop; }
            set { m_thicknessInsulationSlabTop = value; }
        }
        public double TccInsulationSlabTopOnly {
            get { return m_tccInsulationSlabTopOnly; }
            set { m_tccInsulationSlabTopOnly = value; }
        }
        public double CostsInsulationSlabTop {
            get { return m_costsInsulationSlabTop; }
            set { m_costsInsulationSlabTop = value; }
        }

        /*
         * Basement: Dämmung
         */
        private int m_selectedInsulationBasement = 0;
        /// <summary>
        /// The basement uses the same five values as the wall. Its total is kept in m_tccBasement
        /// and exposed as TccBasementTotal.
        /// </summary>
        private double m_tccBasement = 0.0;
        private double m_thicknessInsulationBasement = 0.0;
        private double m_tccInsulationBasementOnly = 0.0;
        private double m_costsInsulationBasement = 0.0;

        public int SelectedInsulationBasement {
            get { return m_selectedInsulationBasement; }
            set { m_selectedInsulationBasement = value; }
        }
        public double TccBasementTotal {
            get { return m_tccBasement; }
            set { m_tccBasement = value; }
        }
        public double ThicknessInsulationBasement {
            get { return m_thicknessInsulationBasement; }
            set { m_thicknessInsulationBasement = value; }
        }
        public double TccInsulationBasementOnly {
            get { return m_tccInsulationBasementOnly; }
            set { m_tccInsulationBasementOnly = value; }
        }
        public double CostsInsulationBasement {
            get { return m_costsInsulationBasement; }
            set { m_costsInsulationBasement = value; }
        }

        /*
         * BottomPlate: Dämmung
         */
        private int m_selectedInsulationBottomPlate = 0;
        /// <summary>
        /// The bottom plate uses the same five values. Its total is kept in m_tccBottomPlate and
        /// exposed as TccBottomPlateTotal.
        /// </summary>
        private double m_tccBottomPlate = 0.0;
        private double m_thicknessInsulationBottomPlate = 0.0;
        private double m_tccInsulationBottomPlateOnly = 0.0;
        private double m_costsInsulationBottomPlate = 0.0;

        public int SelectedInsulationBottomPlate {
            get { return m_selectedInsulationBottomPlate; }
            set { m_selectedInsulationBottomPlate = value; }
        }
        public double TccBottomPlateTotal {
            get { return m_tccBottomPlate; }
            set { m_tccBottomPlate = value; }
        }
        public double ThicknessInsulationBottomPlate {
            get { return m_thicknessInsulationBottomPlate; }
            set { m_thicknessInsulationBottomPlate = value; }
        }
        public double TccInsulationBottomPlateOnly {
            get { return m_tccInsulationBottomPlateOnly; }
            set { m_tccInsulationBottomPlateOnly = value; }
        }
        public double CostsInsulationBottomPlate {
            get { return m_costsInsulationBottomPlate; }
            set { m_costsInsulationBottomPlate = value; }
        }

        /*
         * EnergieVerlust: Dämmung
         */
        private bool m_isPressureTestPlanned = false;
        /// <summary>
        /// This flag defaults to false and is stored as given.
        /// </summary>
        public bool IsPressureTestPlanned {
            get { return m_isPressureTestPlanned; }
            set { m_isPressureTestPlanned = value; }
        }

        /*
         * Fenster
         */
        private String m_WindowTypeSouth = "";
        /// <summary>
        /// Each direction stores the window type as a catalog key string, never as an id. An empty
        /// string, the default, is the "none chosen" case that the id getters map to 0.
        /// </summary>
        private String m_WindowTypeWest = "";
        private String m_WindowTypeNorth = "";
        private String m_WindowTypeEast = "";

        /// <summary>
        /// This id view is left out of XML so that only the key string is saved. The getter returns
        /// 0 for an empty key; otherwise it looks up the WindowTypes part in PartsCatalog and
        /// returns its PartId. The setter does the reverse: it looks up the part by id and stores
        /// its Key. Setting an id and then reading it back therefore goes through the catalog
        /// twice. The setter has no 0 branch, so clearing the type is done through WindowTypeSouth.
        /// </summary>
        [XmlIgnore]
        public int WindowTypeSouthId {
            get {
                if (!String.IsNullOrEmpty(m_WindowTypeSouth))
                {
                    return PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WindowTypes, m_WindowTypeSouth).PartId;
                }
                return 0;
            }
            set { m_WindowTypeSouth = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, value).Key; }
        }
        
        /// <summary>
        /// This setter stores any string without consulting the catalog. It is the property XML
        /// writes and reads, and the id getter resolves the string later.
        /// </summary>
        public String WindowTypeSouth {
            get { return m_WindowTypeSouth; }
            set { m_WindowTypeSouth = value; }
        }
        
        /// <summary>
        /// This follows the same key/id pattern as WindowTypeSouthId, using the west key. It
        /// returns 0 while the key is empty.
        /// </summary>
        [XmlIgnore]
        public int WindowTypeWestId {
            get {
                if (!String.IsNullOrEmpty(m_WindowTypeWest))
                {
                    return PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WindowTypes, m_WindowTypeWest).PartId;
                }
                return 0;
            }
            set { m_WindowTypeWest = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, value).Key; }
        }
        public String WindowTypeWest {
            get { return m_WindowTypeWest; }
            set { m_WindowTypeWest = value; }
        }
        
        /// <summary>
        /// This follows the same key/id pattern as WindowTypeSouthId, using the north key.
        /// </summary>
        [XmlIgnore]
        public int WindowTypeNorthId {
            get {
                if (!String.IsNullOrEmpty(m_WindowTypeNorth))
                {
                    return PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WindowTypes, m_WindowTypeNorth).PartId;
                }
                return 0;
            }
            set { m_WindowTypeNorth = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, value).Key; }
        }
        public String WindowTypeNorth {
            get { return m_WindowTypeNorth; }
            set { m_WindowTypeNorth = value; }
        }
        
        /// <summary>
        /// This follows the same key/id pattern as WindowTypeSouthId, using the east key.
        /// </summary>
        [XmlIgnore]
        public int WindowTypeEastId {
            get {
                if (!String.IsNullOrEmpty(m_WindowTypeEast))
                {
                    return PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WindowTypes, m_WindowTypeEast).PartId;
                }
                return 0;
            }
            set { m_WindowTypeEast = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, value).Key; }
        }
        public String WindowTypeEast {
            get { return m_WindowTypeEast; }
            set { m_WindowTypeEast = value; }
        }

        /// <summary>
        /// There is one cost value per direction, each starting at 0.0. The west field lacks the m_
        /// prefix but backs WindowCostsWest like the others.
        /// </summary>
        private double m_windowCostsSouth = 0.0;
        private double windowCostsWest = 0.0;
        private double m_windowCostsNorth = 0.0;
        private double m_windowCostsEast = 0.0;

        /// <summary>
        /// The Tcc total is stored as its own value, not summed from the four direction fields. A
        /// caller must update it whenever a direction changes.
        /// </summary>
        private double m_tccWindowTotal = 0.0;
        private double m_tccWindowSouth = 0.0;
        private double m_tccWindowNorth = 0.0;
        private double m_tccWindowWest = 0.0;
        private double m_tccWindowEast = 0.0;

        /// <summary>
        /// Tea has only the four direction values and no total field, unlike Tcc.
        /// </summary>
        private double m_teaWindowSouth = 0.0;
        private double m_teaWindowNorth = 0.0;
        private double m_teaWindowWest = 0.0;
        private double m_teaWindowEast = 0.0;

        public double WindowCostsSouth
        {
            get { return m_windowCostsSouth; }
            set { m_windowCostsSouth = value; }
        }
        public double WindowCostsWest
        {
            // This returns the field without the m_ prefix. The serialized name comes from the
            // property, WindowCostsWest.
            get { return windowCostsWest; }
            set { windowCostsWest = value; }
        }
        public double WindowCostsNorth
        {
            get { return m_windowCostsNorth; }
            set { m_windowCostsNorth = value; }
        }
        public double WindowCostsEast
        {
            get { return m_windowCostsEast; }
            set { m_windowCostsEast = value; }
        }

        /// <summary>
        /// This is the stored window total. Reading it does not add up TccWindowSouth,
        /// TccWindowNorth, TccWindowWest and TccWindowEast.
        /// </summary>
        public double TccWindowTotal
        {
            get { return m_tccWindowTotal; }
            set { m_tccWindowTotal = value; }
        }
        public double TccWindowSouth
        {
            get { return m_tccWindowSouth; }
            set { m_tccWindowSouth = value; }
        }
        public double TccWindowNorth
        {
            get { return m_tccWindowNorth; }
            set { m_tccWindowNorth = value; }
        }
        public double TccWindowWest
        {
            get { return m_tccWindowWest; }
            set { m_tccWindowWest = value; }
        }
        public double TccWindowEast
        {
            get { return m_tccWindowEast; }
            set { m_tccWindowEast = value; }
        }

        public double TeaWindowSouth
        {
            get { return m_teaWindowSouth; }
            set { m_teaWindowSouth = value; }
        }
        public double TeaWindowNorth
        {
            get { return m_teaWindowNorth; }
            set { m_teaWindowNorth = value; }
        }
        public double TeaWindowWest
        {
            get { return m_teaWindowWest; }
            set { m_teaWindowWest = value; }
        }
        public double TeaWindowEast
        {
            get { return m_teaWindowEast; }
            set { m_teaWindowEast = value; }
        }

        /*
         * Heizung
         */
        private QuestionHeatingOverview m_heatingOverview = null;
        /// <summary>
        /// The heating survey answers start null and, unlike the product lists, are never created
        /// on read. Code that reads them must handle null until something assigns them.
        /// </summary>
        private QuestionHeatingDeviceCentral m_heatingDeviceCentral = null;
        private QuestionHeatingDeviceCoveringOneFloor m_heatingDeviceCoveringOneFloor = null;
        private QuestionHeatingDeviceSingleThermalHeat m_heatingDeviceSingleThermalHeat = null;
        private QuestionHeatingDeviceSingleHotWater m_heatingDeviceSingleHotWater = null;
        private QuestionHeatingDeviceSolar m_heatingDeviceSolar = null;
        /// <summary>
        /// Heating and solar costs are kept apart; no combined heating cost is stored here.
        /// </summary>
        private double m_costsHeating = 0.0;
        private double m_costsSolar = 0.0;

        /// <summary>
        /// This returns null until it is assigned. The getter never creates an instance.
        /// </summary>
        public QuestionHeatingOverview HeatingOverview
        {
            get { return m_heatingOverview; }
            set { m_heatingOverview = value; }
        }

        public QuestionHeatingDeviceCentral HeatingDeviceCentral
        {
            get { return m_heatingDeviceCentral; }
            set { m_heatingDeviceCentral = value; }
        }

        public QuestionHeatingDeviceCoveringOneFloor HeatingDeviceCoveringOneFloor
        {
            get { return m_heatingDeviceCoveringOneFloor; }
            set { m_heatingDeviceCoveringOneFloor = value; }
        }

        public QuestionHeatingDeviceSingleThermalHeat HeatingDeviceSingleThermalHeat
        {
            get { return m_heatingDeviceSingleThermalHeat; }
            set { m_heatingDeviceSingleThermalHeat = value; }
        }

        public QuestionHeatingDeviceSingleHotWater HeatingDeviceSingleHotWater
        {
            get { return m_heatingDeviceSingleHotWater; }
            set { m_heatingDeviceSingleHotWater = value; }
        }

        /// <summary>
        /// The solar device answer is stored next to CostsSolar. Neither one updates the other.
        /// </summary>
        public QuestionHeatingDeviceSolar HeatingDeviceSolar
        {
            get { return m_heatingDeviceSolar; }
            set { m_heatingDeviceSolar = value; }
        }

        public double CostsHeating
        {
            get { return m_costsHeating; }
            set { m_costsHeating = value; }
        }

        public double CostsSolar
        {
            get { return m_costsSolar; }
            set { m_costsSolar = value; }
        }

        // Payback
        private PaybackData m_paybackData = new PaybackData();
        /// <summary>
        /// Unlike the heating answers, this object is created when SimulationData is constructed,
        /// so it is non-null unless a caller assigns null.
        /// </summary>
        public PaybackData PaybackData
        {
            get { return m_paybackData; }
            set { m_paybackData = value; }
        }
    }

    /// <summary>
    /// This type holds the two payback settings, and each starts with a default that is used until
    /// it is set.
    /// </summary>
    public class PaybackData
    {
        /// <summary>
        /// The default interest rate is 3. No unit or range is enforced.
        /// </summary>
        private double m_paybackInterestRate = 3;
        public double PaybackInterestRate
        {
            get { return m_paybackInterestRate; }
            set { m_paybackInterestRate = value; }
        }

        /// <summary>
        /// The default credit period is 10, stored as a whole number. Zero or negative values are
        /// not rejected here.
        /// </summary>
        private int m_paybackCreditPeriod = 10;
        public int PaybackCreditPeriod
        {
            get { return m_paybackCreditPeriod; }
            set { m_paybackCreditPeriod = value; }
        }
    }
}
