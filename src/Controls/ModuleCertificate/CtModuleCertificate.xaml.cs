/* TRANSLATION CHECK DATE: 27.7.2013 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleCommon.Controller;
using Prideno.Source.Controls.ModuleCommon.EnergyMeter;
using Prideno.Source.Controls.ModuleCommon.EnergyScale;
using Prideno.Source.Controls.ModuleCommon.Kernel;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Forms;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCertificate
{
  /// <summary>
  /// Interaction logic for CtModuleCertificate.xaml
  /// </summary>
  public partial class CtModuleCertificate : UserControl
  {
    #region Constructor/Destructor

    public CtModuleCertificate()
    {
      this.InitializeComponent();
      // Any change reported by the energy meter triggers a recalculation, and passing true runs it
      // even when the adaption checkbox is unchecked.
      this.ctEnergyMeter.PropertyChanged +=
        (sender, e) =>
        {
          this.UpdateCertificateAndSimulation( true );

        };
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Synchronized locks on this instance, so ResetModule and concurrent callers cannot interleave
    /// two initializations of the shared controller list and certificate data.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
    public void InitializeModule( FmMain fmMain )
    {
      LogX.LogBegAction( "Initialize module: certificate" );
      try
      {
        // IsCertificateInitialized stays false for the whole run and is set back to true in the
        // finally block, even if a step throws.
        this.IsCertificateInitialized = false;
        // This has to be stored before anything reads the FmMain property, because Calculate and
        // the survey checks below go through it.
        this.m_fmMain = fmMain;

        // Reset
        this.ctEnergyMeter.Reset();
        // The meter's characteristics share the simulation module's payback data object rather
        // than holding their own.
        this.ctEnergyMeter.ctEnergyCharacteristics.PaybackData =
          FmMain.ctModuleSimulation.SimulationData.PaybackData;

        // Controllers are built and subscribed only when the list is empty, so repeated calls do
        // not add duplicate children or handlers. ResetModule empties the list to force a rebuild.
        if( this.AdaptionControls.Count < 1 )
        {
          // The numeric arguments are the controllers' construction ranges and defaults; for
          // example, temperature 17 to 23 and building usage 0 to 100.
          var controllerDemandComparision = new CtControllerAdaptionDemandComparision( .0, .0 );
          var controllerBuildingUsage = new CtControllerAdaptionBuildingUsage( .0, 100.0 );
          var controllerAirExchange = new CtControllerAdaptionAirExchange();
          var controllerTemperature = new CtControllerAdaptionTemperature( 17.0, 23.0 );
          var controllerHotWater = new CtControllerAdaptionHotWater( 40.0, 60.0, 45.0 );

          // The list order matters: later code reaches each controller by index (0 demand
          // comparison, 1 usage, 2 air exchange, 3 temperature, 4 hot water).
          this.AdaptionControls.Add( controllerDemandComparision );
          this.AdaptionControls.Add( controllerBuildingUsage );
          this.AdaptionControls.Add( controllerAirExchange );
          this.AdaptionControls.Add( controllerTemperature );
          this.AdaptionControls.Add( controllerHotWater );
          this.stAdaptionControls.Children.Add( controllerDemandComparision );
          this.stAdaptionControls.Children.Add( controllerBuildingUsage );
          this.stAdaptionControls.Children.Add( controllerAirExchange );
          this.stAdaptionControls.Children.Add( controllerTemperature );
          this.stAdaptionControls.Children.Add( controllerHotWater );

          // Each handler copies the controller's values into AdaptionData and then calls the
          // one-argument update. That update recalculates only while AdaptionData.IsUsed is true.
          controllerDemandComparision.PropertyChanged +=
            ( sender, e ) =>
            {
              AdaptionData.AreaEffective = ((CtControllerAdaptionDemandComparision) sender).AreaEffective;
              AdaptionData.DailyTempFigure = ((CtControllerAdaptionDemandComparision) sender).DailyTempFigure;
              AdaptionData.IsInnerHeatSourceEnEV = ((CtControllerAdaptionDemandComparision) sender).IsInnerHeatSourceEnEV;
              this.UpdateCertificateAndSimulation();
            };
          controllerBuildingUsage.PropertyChanged +=
            ( sender, e ) =>
            {
              // The controller works in percent, while AdaptionData stores a fraction. For
              // example, 80 becomes 0.8, and the seeding code multiplies by 100 to get back to 80.
              AdaptionData.BuildingUsage = ((CtControllerAdaptionBuildingUsage) sender).UsageCur/100.0;
              this.UpdateCertificateAndSimulation();
            };
          controllerAirExchange.PropertyChanged +=
            ( sender, e ) =>
            {
              AdaptionData.AirExchangeRate = ((CtControllerAdaptionAirExchange) sender).AirExchange;
              this.UpdateCertificateAndSimulation();
            };
          controllerTemperature.PropertyChanged +=
            ( sender, e ) =>
            {
              AdaptionData.RoomTemperature = ((CtControllerAdaptionTemperature) sender).TemperatureCur;
              this.UpdateCertificateAndSimulation();
            };
          controllerHotWater.PropertyChanged +=
            ( sender, e ) =>
            {
              AdaptionData.HotWaterAmount = ((CtControllerAdaptionHotWater) sender).HotWaterAmount;
              AdaptionData.HotWaterTemperature = ((CtControllerAdaptionHotWater) sender).TemperatureCur;
              this.UpdateCertificateAndSimulation();
            };
        }

        // Once the survey is complete, the current AdaptionData values are pushed into the
        // controllers through their NoTrigger setters, so seeding them does not go through the
        // handlers above.
        if( this.AdaptionControls.Count > 0 && FmMain.ctModuleSurvey.IsSurveyComplete )
        {
          // Original-Eingaben als Ausgangspunkt
          ( this.AdaptionControls[0] as CtControllerAdaptionDemandComparision ).SetAreaEffectiveNoTrigger( this.AdaptionData.AreaEffective );
          ( this.AdaptionControls[0] as CtControllerAdaptionDemandComparision ).SetDailyTempFigureNoTrigger( this.AdaptionData.DailyTempFigure );
          ( this.AdaptionControls[0] as CtControllerAdaptionDemandComparision ).SetIsInnerHeatSourceEnEVNoTrigger( this.AdaptionData.IsInnerHeatSourceEnEV );
          ( this.AdaptionControls[1] as CtControllerAdaptionBuildingUsage ).SetUsageCurNoTrigger( this.AdaptionData.BuildingUsage*100.0 );
          ( this.AdaptionControls[2] as CtControllerAdaptionAirExchange ).SetAirExchangeNoTrigger( this.AdaptionData.AirExchangeRate );
          ( this.AdaptionControls[3] as CtControllerAdaptionTemperature ).SetTemperatureCurNoTrigger( this.AdaptionData.RoomTemperature );
          ( this.AdaptionControls[4] as CtControllerAdaptionHotWater ).SetTemperatureCurNoTrigger( this.AdaptionData.HotWaterTemperature );
          ( this.AdaptionControls[4] as CtControllerAdaptionHotWater ).SetHotWaterAmountNoTrigger( this.AdaptionData.HotWaterAmount );
          // The checkbox mirrors the stored IsUsed flag. Its click handler writes the flag back.
          this.cbIsUsed.IsChecked = this.AdaptionData.IsUsed;
        }

        // The parameter and the FmMain property refer to the same form here, since m_fmMain was
        // assigned above.
        if( fmMain.ctModuleSurvey.IsSurveyComplete )
        {
          // debug
          LogX.Config.Log_TransformerSurveyToKernel = true;
          // Going through the property setter stores the result, runs the meter with the FromZero
          // animation and raises PropertyChanged for CertificateData.
          this.CertificateData = this.Calculate();
          LogX.Config.Log_TransformerSurveyToKernel = false;

          // The first controller receives the calculated and declared values for demand, effective
          // area and daily temperature figure, so it can compare them side by side.
          if( this.AdaptionControls.Count > 0 )
          {
            // Each lookup is cast directly to its question type. Of these, only the address and
            // energy consumption answers are read below.
            var addressData = (QuestionAddress)FmMain.ctModuleSurvey.SurveyData.FindQuestionDataByType( typeof( QuestionAddress ) );
            var livingAreasData = (QuestionLivingAreas)FmMain.ctModuleSurvey.SurveyData.FindQuestionDataByType( typeof( QuestionLivingAreas ) );
            var floorData = (QuestionFloors)FmMain.ctModuleSurvey.SurveyData.FindQuestionDataByType( typeof( QuestionFloors ) );
            var consumptionEnergyData = (QuestionConsumptionEnergy)FmMain.ctModuleSurvey.SurveyData.FindQuestionDataByType( typeof( QuestionConsumptionEnergy ) );

            (this.AdaptionControls[0] as CtControllerAdaptionDemandComparision).IsPartiallyUsed = consumptionEnergyData.IsBuildingPartiallyUsed;
            (this.AdaptionControls[0] as CtControllerAdaptionDemandComparision).IsNotUsed = consumptionEnergyData.IsBuildingNotUsed;
            (this.AdaptionControls[0] as CtControllerAdaptionDemandComparision).EnergyDemandCalculated = this.CertificateData.CurEnergyDemandTotal;
            (this.AdaptionControls[0] as CtControllerAdaptionDemandComparision).EnergyDemandDeclared = this.CertificateData.DeclaredEnergyDemand.kwhaTotalSquareMeter;
            (this.AdaptionControls[0] as CtControllerAdaptionDemandComparision).AreaEffectiveFromEnEV = this.CertificateData.GeometryData.areaTotalNettoEnEV;
            (this.AdaptionControls[0] as CtControllerAdaptionDemandComparision).AreaEffectiveDeclared = this.CertificateData.GeometryData.areaTotalNetto;
            (this.AdaptionControls[0] as CtControllerAdaptionDemandComparision).DailyTempFigureFromEnEV = Data.Catalog.MasterCatalog.GetInstance().MasterCatalogData.DailyTempFigure;
            (this.AdaptionControls[0] as CtControllerAdaptionDemandComparision).DailyTempFigureDeclared = addressData.DailyTempFigure;
          }
        }
        else
        {
          // An incomplete survey yields an empty certificate. It is still passed through the
          // setter, so the meter is updated with its values.
          this.CertificateData = new CertificateData();
        }
      }
      finally
      {
        this.IsCertificateInitialized = true;
        LogX.LogEndAction( "Initialize module: certificate" );
      }
    }

    /// <summary>
    /// This does nothing until InitializeModule has run once, because it needs the stored form to
    /// re-initialize.
    /// </summary>
    public void ResetModule()
    {
      if( null == this.m_fmMain ) return;

      // Clearing the field lets the lazy getter produce a fresh object. m_adaptionData is kept, so
      // the rebuilt controllers are seeded from the previous adaption values when the survey is
      // complete.
      this.m_certificateData = null;
      foreach( UserControl c in this.AdaptionControls )
      {
        this.stAdaptionControls.Children.Remove( c );
      }
      this.stAdaptionControls.Children.Clear();
      // Emptying the list makes InitializeModule take its creation branch again, which builds new
      // controllers and subscribes them.
      this.AdaptionControls.Clear();
      this.InitializeModule( this.m_fmMain );
    }

    #endregion
    #region Public Events

    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged( string name )
    {
      // Copying the delegate to a local means a subscriber removed between the null check and the
      // call cannot cause a null invocation.
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if( handler != null )
      {
        handler( this, new PropertyChangedEventArgs( name ) );
      }
    }

    #endregion
    #region Private Events

    private void cbIsUsed_Clicked( object sender, RoutedEventArgs e )
    {
      // IsChecked is a nullable bool, so an indeterminate (null) state is stored as false.
      this.AdaptionData.IsUsed = ( sender as CheckBox ).IsChecked == true;
      // Passing true makes both checking and unchecking recalculate, so the displayed certificate
      // follows the new IsUsed state.
      this.UpdateCertificateAndSimulation( true );
    }

    #endregion
    #region Private methods

    /// <summary>
    /// This is the path used by the controller handlers; it respects the adaption checkbox.
    /// </summary>
    private void UpdateCertificateAndSimulation()
    {
      this.UpdateCertificateAndSimulation( false );
    }

    /// <summary>
    /// When it runs, the meter animates from its previous readings rather than from zero, and the
    /// simulation module is flagged so it knows the inputs changed.
    /// </summary>
    private void UpdateCertificateAndSimulation( bool ignoreAdaptionState )
    {
      if( ignoreAdaptionState || this.AdaptionData.IsUsed )
      {
        this.SetCertificateDataFromLastPosition( this.Calculate() );
        FmMain.ctModuleSimulation.IsSurveyChanged = true;
      }
    }

    /// <summary>
    /// The kernel gets the survey answers and the adaption values read through
    /// FmMain.ctModuleCertificate. Both require FmMain to be set first.
    /// </summary>
    private CertificateData Calculate()
    {
      return
        Kernel.calculate(
          FmMain.ctModuleSurvey.SurveyData,
          FmMain.ctModuleCertificate.AdaptionData
          );
    }

    /// <summary>
    /// This reads m_certificateData directly, so it must only run after that field has been
    /// assigned, as SetCertificateData does.
    /// </summary>
    private void SetEnergyMeter( CtMarkersWorker.AnimationTypes animationType )
    {
      // For each quantity the reference value comes first, then the current value twice. The same
      // current value fills the second and third slots.
      this.ctEnergyMeter.SetEnergyDemandTotal(
        m_certificateData.RefEnergyDemandTotal,
        m_certificateData.CurEnergyDemandTotal,
        m_certificateData.CurEnergyDemandTotal,
        animationType
        );
      this.ctEnergyMeter.SetEnergyDemandPrimary(
        m_certificateData.RefEnergyDemandPrimary,
        m_certificateData.CurEnergyDemandPrimary,
        m_certificateData.CurEnergyDemandPrimary,
        animationType
        );
      this.ctEnergyMeter.SetEnergyBalance(
        m_certificateData.RefEnergyBalanceData,
        m_certificateData.CurEnergyBalanceData,
        null
        );
      this.ctEnergyMeter.SetHullThermal(
        m_certificateData.RefHullThermal,
        m_certificateData.CurHullThermal,
        m_certificateData.CurHullThermal
        );
      this.ctEnergyMeter.SetRequiredHeatingPower(
        m_certificateData.RefRequiredHeatingPower,
        m_certificateData.CurRequiredHeatingPower,
        m_certificateData.CurRequiredHeatingPower
        );
      this.ctEnergyMeter.SetCO2Emission(
        m_certificateData.RefCO2Emission,
        m_certificateData.CurCO2Emission,
        m_certificateData.CurCO2Emission
        );
      // Remediation costs and payback period are passed as NaN for every value.
      this.ctEnergyMeter.SetRemediationCosts( double.NaN, double.NaN, double.NaN );
      this.ctEnergyMeter.SetEnergyCosts(
        m_certificateData.RefEnergyCosts,
        m_certificateData.CurEnergyCosts,
        m_certificateData.CurEnergyCosts
        );
      this.ctEnergyMeter.SetPaybackPeriod( double.NaN, double.NaN, double.NaN );
    }

    #endregion
    #region Public properties

    /// <summary>
    /// The getter recomputes the flag on each read and caches it in the field without raising
    /// PropertyChanged. It counts as complete only when the current total demand and the reference
    /// primary demand are both above zero.
    /// </summary>
    public bool IsCertificateComplete
    {
      get
      {
        return this.m_isCertificateComplete = ( null != this.CertificateData &&
          this.CertificateData.CurEnergyDemandTotal > 0.0d && this.CertificateData.RefEnergyDemandPrimary > 0.0d );
      }
      // Only this private setter raises the change notification for IsCertificateComplete.
      private set
      {
        this.m_isCertificateComplete = value;
        OnPropertyChanged( "IsCertificateComplete" );
      }
    }

    public bool IsCertificateInitialized
    {
      get
      {
        return this.m_isCertificateInitialized;
      }
      set
      {
        this.m_isCertificateInitialized = value;
      }
    }

    #endregion
    #region Private properties

    /// <summary>
    /// Each control instance creates and owns its own SimpleKernel, which Calculate uses.
    /// </summary>
    public SimpleKernel Kernel
    {
      get
      {
        return this.m_kernel;
      }
    }

    /// <summary>
    /// The getter lazily creates an empty certificate, so readers never see null. The setter always
    /// animates the meter from zero.
    /// </summary>
    public CertificateData CertificateData
    {
      get
      {
        if( null == this.m_certificateData )
        {
          this.m_certificateData = new CertificateData();
        }
        return this.m_certificateData;
      }
      set
      {
        this.SetCertificateData( value, CtMarkersWorker.AnimationTypes.FromZero );
      }
    }

    /// <summary>
    /// The field is assigned before SetEnergyMeter runs because that method reads
    /// m_certificateData, not the parameter.
    /// </summary>
    private void SetCertificateData( CertificateData data, CtMarkersWorker.AnimationTypes animationType )
    {
      this.m_certificateData = data;
      this.SetEnergyMeter( animationType );

      // Only the demand comparison controller is refreshed here. It receives the new calculated
      // and declared total demand values.
      if( this.AdaptionControls.Count > 0 )
      {
        ( this.AdaptionControls[0] as CtControllerAdaptionDemandComparision ).EnergyDemandCalculated = this.CertificateData.CurEnergyDemandTotal;
        ( this.AdaptionControls[0] as CtControllerAdaptionDemandComparision ).EnergyDemandDeclared = this.CertificateData.DeclaredEnergyDemand.kwhaTotalSquareMeter;
      }

      this.OnPropertyChanged( "CertificateData" );
    }

    /// <summary>
    /// Recalculations use this entry so the meter's markers move from where they currently are.
    /// </summary>
    private void SetCertificateDataFromLastPosition( CertificateData data )
    {
      this.SetCertificateData( data, CtMarkersWorker.AnimationTypes.FromLastPosition );
    }

    /// <summary>
    /// Like CertificateData, this is created on first read. Controller handlers and the checkbox
    /// write into the same instance.
    /// </summary>
    public AdaptionData AdaptionData
    {
      get
      {
        if( null == this.m_adaptionData )
        {
          this.m_adaptionData = new AdaptionData();
        }
        return this.m_adaptionData;
      }
      set
      {
        this.m_adaptionData = value;
        this.OnPropertyChanged( "AdaptionData" );
      }
    }

    public FmMain FmMain
    {
      get
      {
        return this.m_fmMain;
      }
    }

    /// <summary>
    /// The setter replaces the list without touching stAdaptionControls, so the panel's children
    /// and this list can get out of step.
    /// </summary>
    public List<CtAbstractController> AdaptionControls
    {
      get
      {
        return  this.m_adaptionControls;
      }
      set
      {
        this.m_adaptionControls = value;
      }
    }

    #endregion
    #region Private data

    private bool m_isCertificateComplete;
    private bool m_isCertificateInitialized;
    private CertificateData m_certificateData;
    private AdaptionData m_adaptionData;
    private FmMain m_fmMain;
    private SimpleKernel m_kernel = new SimpleKernel();
    private List<CtAbstractController> m_adaptionControls = new List<CtAbstractController>();

    #endregion
  }
}
