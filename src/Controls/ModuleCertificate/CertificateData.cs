/*
 * Holds a fixed set of values for one certificate as plain read/write properties, each backed by a
 * private field that is initialised where it is declared. No member computes, checks or converts
 * anything, so the numbers hold only what outside code assigns. Most values come in pairs with a
 * Cur prefix and a Ref prefix of the same type, and a few shared values sit outside the pairs.
 * Getters return the stored reference itself, so callers that change a returned object or array
 * change the data held here.
 */
namespace Prideno.Source.Controls.ModuleCertificate
{
    using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;

    /// <summary>
    /// A fresh instance is usable at once: every object-typed field starts as a new empty instance,
    /// every array as a zero-length array, and every number and flag as zero or false. Nothing
    /// stops a caller from assigning null later, so that guarantee lasts only until a setter is
    /// used.
    /// </summary>
    public class CertificateData
    {
        /// <summary>
        /// Both flags default to false and are independent; neither setter touches the other or any
        /// other member.
        /// </summary>
        public bool IsAdaptionUsed
        {
            get { return this.m_isAdaptionUsed; }
            set { this.m_isAdaptionUsed = value; }
        }
        public bool IsSimulationUsed
        {
            get { return this.m_isSimulationUsed; }
            set { this.m_isSimulationUsed = value; }
        }
        /// <summary>
        /// The setter stores the given reference without copying it, so the caller and this object
        /// then share one instance.
        /// </summary>
        public EnergySourcesData EnergySources
        {
            get { return this.m_energySources; }
            set { this.m_energySources = value; }
        }
        /// <summary>
        /// Backed by m_decEnergyDemandTotal, whose name differs from the property's; a search for
        /// the property name will not find the field.
        /// </summary>
        public DeclaredEnergyCosumptionData DeclaredEnergyDemand
        {
            get { return this.m_decEnergyDemandTotal; }
            set { this.m_decEnergyDemandTotal = value; }
        }
        public GeometryData GeometryData
        {
            get { return this.m_geometryData; }
            set { this.m_geometryData = value; }
        }
        public HeatingSystemData CurHeatingSystemData
        {
            get { return this.m_curHeatingSystemData; }
            set { this.m_curHeatingSystemData = value; }
        }
        public ThermalData CurThermalData
        {
            get { return this.m_curThermalData; }
            set { this.m_curThermalData = value; }
        }
        /// <summary>
        /// The double properties below accept any value, including negative numbers, NaN and
        /// infinity, because the setters do no range checks.
        /// </summary>
        public double CurEnergyDemandTotal
        {
            get { return this.m_curEnergyDemandTotal; }
            set { this.m_curEnergyDemandTotal = value; }
        }
        public double CurEnergyDemandPrimary
        {
            get { return this.m_curEnergyDemandPrimary; }
            set { this.m_curEnergyDemandPrimary = value; }
        }
        /// <summary>
        /// The array is handed out by reference, so setting an element through the getter changes
        /// the stored data without any setter being called. The default is a zero-length array
        /// rather than null, so loops over it run zero times on a new instance.
        /// </summary>
        public EnergySourceDemand[] CurEnergySourceDemands
        {
            get { return this.m_curEnergySourceDemands; }
            set { this.m_curEnergySourceDemands = value; }
        }
        public double CurHullThermal
        {
            get { return this.m_curHullThermal; }
            set { this.m_curHullThermal = value; }
        }
        public double CurRequiredHeatingPower
        {
            get { return this.m_curRequiredHeatingPower; }
            set { this.m_curRequiredHeatingPower = value; }
        }
        public double CurCO2Emission
        {
            get { return this.m_curCO2Emission; }
            set { this.m_curCO2Emission = value; }
        }
        /// <summary>
        /// Has no Ref-prefixed counterpart, unlike most Cur-prefixed values.
        /// </summary>
        public double CurCollectorAreaOptimal
        {
            get { return this.m_curCollectorAreaOptimal; }
            set { this.m_curCollectorAreaOptimal = value; }
        }
        public double CurEnergyCosts
        {
            get { return this.m_curEnergyCosts; }
            set { this.m_curEnergyCosts = value; }
        }
        public PaybackCosts CurPaybackCosts
        {
            get { return this.m_curPaybackCosts; }
            set { this.m_curPaybackCosts = value; }
        }
        public EnergyBalanceData CurEnergyBalanceData
        {
            get { return this.m_curEnergyBalanceData; }
            set { this.m_curEnergyBalanceData = value; }
        }
        /// <summary>
        /// Has no Ref-prefixed counterpart.
        /// </summary>
        public DewPointData CurDewPointData
        {
            get { return this.m_curDewPointData; }
            set { this.m_curDewPointData = value; }
        }
        /// <summary>
        /// This and the next four Tcc totals exist only with the Cur prefix; code that copies the
        /// Cur group into the Ref group has nowhere to put them.
        /// </summary>
        public double CurTccWallTotal
        {
            get { return this.m_curTccWallTotal; }
            set { this.m_curTccWallTotal = value; }
        }
        /// <summary>
        /// The getter and setter use m_curTccRoof, a field whose name lacks the Total suffix, as do
        /// the slab top and basement totals below.
        /// </summary>
        public double CurTccRoofTotal
        {
            get { return this.m_curTccRoof; }
            set { this.m_curTccRoof = value; }
        }
        public double CurTccSlabTopTotal
        {
            get { return this.m_curTccSlabTop; }
            set { this.m_curTccSlabTop = value; }
        }
        public double CurTccBasementTotal
        {
            get { return this.m_curTccBasement; }
            set { this.m_curTccBasement = value; }
        }
        public double CurTccWindowTotal
        {
            get { return this.m_curTccWindowTotal; }
            set { this.m_curTccWindowTotal = value; }
        }
        /// <summary>
        /// Starts the Ref-prefixed group, which repeats the Cur-prefixed types except the collector
        /// area, dew point data and Tcc totals; each member is stored separately, so setting a Cur
        /// value never changes its Ref partner.
        /// </summary>
        public HeatingSystemData RefHeatingSystemData
        {
            get { return this.m_refHeatingSystemData; }
            set { this.m_refHeatingSystemData = value; }
        }
        public ThermalData RefThermalData
        {
            get { return this.m_refThermalData; }
            set { this.m_refThermalData = value; }
        }
        public double RefEnergyDemandTotal
        {
            get { return this.m_refEnergyDemandTotal; }
            set { this.m_refEnergyDemandTotal = value; }
        }
        public double RefEnergyDemandPrimary
        {
            get { return this.m_refEnergyDemandPrimary; }
            set { this.m_refEnergyDemandPrimary = value; }
        }
        /// <summary>
        /// Same sharing and zero-length default as CurEnergySourceDemands; assigning the same array
        /// to both properties would make the two groups share one array.
        /// </summary>
        public EnergySourceDemand[] RefEnergySourceDemands
        {
            get { return this.m_refEnergySourceDemands; }
            set { this.m_refEnergySourceDemands = value; }
        }
        public double RefHullThermal
        {
            get { return this.m_refHullThermal; }
            set { this.m_refHullThermal = value; }
        }
        public double RefRequiredHeatingPower
        {
            get { return this.m_refRequiredHeatingPower; }
            set { this.m_refRequiredHeatingPower = value; }
        }
        public double RefCO2Emission
        {
            get { return this.m_refCO2Emission; }
            set { this.m_refCO2Emission = value; }
        }
        public double RefEnergyCosts
        {
            get { return this.m_refEnergyCosts; }
            set { this.m_refEnergyCosts = value; }
        }
        public PaybackCosts RefPaybackCosts
        {
            get { return this.m_refPaybackCosts; }
            set { this.m_refPaybackCosts = value; }
        }
        public EnergyBalanceData RefEnergyBalanceData
        {
            get { return this.m_refEnergyBalanceData; }
            set { this.m_refEnergyBalanceData = value; }
        }
        /// <summary>
        /// Shared by both groups rather than paired; default 0.
        /// </summary>
        public double AreaEffectiveEnEV
        {
            get { return this.m_areaEffectiveEnEV; }
            set { this.m_areaEffectiveEnEV = value; }
        }
        public double DailyTempFigureEnEV
        {
            get { return this.m_dailyTempFigureEnEV; }
            set { this.m_dailyTempFigureEnEV = value; }
        }

        /// <summary>
        /// These initialisers run for each new instance, so two instances never share a default
        /// object or array.
        /// </summary>
        private bool m_isAdaptionUsed = false;
        private bool m_isSimulationUsed = false;
        private EnergySourcesData m_energySources = new EnergySourcesData();
        private DeclaredEnergyCosumptionData m_decEnergyDemandTotal = new DeclaredEnergyCosumptionData();
        private GeometryData m_geometryData = new GeometryData();
        private HeatingSystemData m_curHeatingSystemData = new HeatingSystemData();
        private ThermalData m_curThermalData = new ThermalData();
        private double m_curEnergyDemandTotal = 0;
        private double m_curEnergyDemandPrimary = 0;
        /// <summary>
        /// new EnergySourceDemand[0] gives an empty array of length 0, so Length checks and foreach
        /// loops work without a null test.
        /// </summary>
        private EnergySourceDemand[] m_curEnergySourceDemands = new EnergySourceDemand[0];
        private double m_curHullThermal = 0;
        private double m_curRequiredHeatingPower = 0;
        private double m_curCO2Emission = 0;
        private double m_curCollectorAreaOptimal = 0;
        private double m_curEnergyCosts = 0;
        private PaybackCosts m_curPaybackCosts = new PaybackCosts();
        private EnergyBalanceData m_curEnergyBalanceData = new EnergyBalanceData();
        private DewPointData m_curDewPointData = new DewPointData();
        private double m_curTccWallTotal = 0;
        private double m_curTccRoof = 0;
        private double m_curTccSlabTop = 0;
        private double m_curTccBasement = 0;
        private double m_curTccWindowTotal = 0;
        private HeatingSystemData m_refHeatingSystemData = new HeatingSystemData();
        private ThermalData m_refThermalData = new ThermalData();
        private double m_refEnergyDemandTotal = 0;
        private double m_refEnergyDemandPrimary = 0;
        /// <summary>
        /// Separate empty array from m_curEnergySourceDemands, so the two defaults are distinct
        /// objects.
        /// </summary>
        private EnergySourceDemand[] m_refEnergySourceDemands = new EnergySourceDemand[0];
        private double m_refHullThermal = 0;
        private double m_refRequiredHeatingPower = 0;
        private double m_refCO2Emission = 0;
        private double m_refEnergyCosts = 0;
        private PaybackCosts m_refPaybackCosts = new PaybackCosts();
        private EnergyBalanceData m_refEnergyBalanceData = new EnergyBalanceData();
        private double m_areaEffectiveEnEV = 0;
        /// <summary>
        /// Default 0 until a caller assigns a value.
        /// </summary>
        private double m_dailyTempFigureEnEV = 0;
    }
}
