/*
 * Builds the shared behaviour of the insulation tabs in the simulation module: a derived tab
 * creates one TCC total controller and one insulation controller per catalog product, and this
 * base wires them together. InitializeTab builds the controllers only when the list is empty, adds
 * them to the stEnhancementControls panel and subscribes to their PropertyChanged events. Each
 * event writes the chosen values into the shared SimulationData through the derived
 * SetSimulationData and recalculates the certificate. Once the survey is complete, it also sets
 * the allowed TCC range and restores the stored selection. ResetTab empties the panel and the
 * list, so the next InitializeTab builds everything again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using System.Windows;
using Prideno.Source.Data.Catalog;


namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Vorgegebenes Verhalten aller Kernstücke-Tabs im Verbesserungs Modul
    /// </summary>
    public abstract class CtAbstractTabInsulation : CtAbstractTab
    {
        #region Member Variabeln

        /// <summary>
        /// Control der die Kerntransmission eines Bauteils einstellt
        /// </summary>
        private CtControllerTccTotal m_ctTccTotalControl;

        /// <summary>
        /// Liste der im Controlbar dieses Tabs hinzugefügten Controls
        /// </summary>
        private List<CtControllerInsulation> m_insulationControls = new List<CtControllerInsulation>();

        #endregion

        #region Konstruktoren

        /// <summary>
        /// default Konstruktor
        /// </summary>
        public CtAbstractTabInsulation() : base() { }

        #endregion

        #region Methoden

        /// <summary>
        /// Initialisiert den Tab
        /// </summary>
        public override void InitializeTab(CtModuleSimulation moduleSimulation)
        {
            base.InitializeTab(moduleSimulation);

            // An empty list means the tab has not been built yet or was reset, so controllers and
            // event handlers are created only once per build.
            if (InsulationControls.Count < 1)
            {
                // The derived class must both assign TccTotalControl and fill InsulationControls
                // here, because everything below relies on both.
                SetControllers();

                foreach (CtControllerInsulation ctController in InsulationControls)
                {
                    
                    stEnhancementControls.Children.Add(ctController);


                    // The handler captures moduleSimulation, so a rebuild triggered from inside it
                    // re-initializes with the same module.
                    ctController.PropertyChanged += (sender, e) =>
                        {
                            CtControllerInsulation ctController1 = (CtControllerInsulation)sender;

                            // A cost change rebuilds the whole tab: ResetTab clears
                            // InsulationControls, so the InitializeTab call goes through the
                            // creation branch again with fresh controllers.
                            if (e.PropertyName == "Costs")
                            {
                                ResetTab();
                                InitializeTab(moduleSimulation);
                                return;
                            }

                            // i counts positions in InsulationControls, so the sender's own index
                            // is known when it is reached in the loop.
                            int i = 0;
                            foreach (CtControllerInsulation ctController2 in InsulationControls)
                            {

                                // Every controller other than the sender is deselected and given
                                // the sender's TccTotal. The total control gets it as well, so all
                                // controls show one shared target value.
                                if (sender != ctController2)
                                {
                                    ctController2.SetIsSelectedNoTrigger(false);
                                    ctController2.SetTccTotalNoTrigger(ctController1.TccTotal);

                                    m_ctTccTotalControl.SetTccTotalNoTrigger(ctController1.TccTotal);
                                }
                                else
                                {
                                    
                                    // Only the sender's values and index go into the simulation
                                    // data, followed by a recalculation of the certificate.
                                    SetSimulationData(ctController1.TccTotal,
                                        ctController1.ThermalConductivityClass,
                                        ctController1.InsulationWidth,
                                        ctController1.Costs,
                                        i);

                                    CertificateData = Calculate();

                                    ctController1.SetIsSelectedNoTrigger(true);
                                }

                                i++;
                            }
                        };
                }

                IsDisabled = DisableControls();
                // A change of the overall TCC target is copied into every insulation controller.
                // It is then combined with the currently selected product to update the simulation
                // data and recalculate.
                m_ctTccTotalControl.PropertyChanged += (sender, e) =>
                    {
                        foreach (CtControllerInsulation insulationControl in InsulationControls)
                        {
                            insulationControl.SetTccTotalNoTrigger(((CtControllerTccTotal)sender).TccTotal);
                        }

                        //Aufruf des Rechenkerns wegen Kostenberechnung
                        int contollerIndex = GetSelectedControlIndex();
                        // GetSelectedControlIndex falls back to 0, so this indexing needs at least
                        // one insulation controller.
                        SetSimulationData(((CtControllerTccTotal)sender).TccTotal,
                                            InsulationControls[contollerIndex].ThermalConductivityClass,
                                            InsulationControls[contollerIndex].InsulationWidth,
                                            InsulationControls[contollerIndex].Costs,
                                            GetSelectedControlIndex());
                        CertificateData = Calculate();
                    };
            }

            // The range setup needs both controllers and a complete survey, because the bounds
            // come from the kernel's current building values.
            if (InsulationControls.Count > 0 && 
                CtModuleSimulation.FmMain.ctModuleSurvey.IsSurveyComplete)
            {
                GetKernelData();

                // The current component TCC is the upper end of the range. Every controller
                // receives it as its current total.
                double tccCurMax = GetCurrTccTotalMax();

                // Starts at the maximum and is lowered to the smallest minimum any product can
                // reach. For example, a maximum of 0.8 with product minima 0.35 and 0.28 gives the
                // range 0.28 to 0.8.
                double tccThreshold = tccCurMax;
                foreach (CtControllerInsulation ctControllerInsulation in InsulationControls)
                {
                    ctControllerInsulation.TccCurTotal = tccCurMax;
                    // Each controller's threshold is the negated result of converting the total
                    // control's TCC threshold into an insulation width for that product.
                    ctControllerInsulation.TccThreshold = -ctControllerInsulation.CalculateInsulationWidthByTcc(m_ctTccTotalControl.TccThreshold);
                    
                    tccThreshold = Math.Min(tccThreshold, ctControllerInsulation.CalculateTccCurTotalMinimum());
                }

                m_ctTccTotalControl.TccCurTotalMin = tccThreshold;
                m_ctTccTotalControl.TccCurTotalMax = tccCurMax;

                // Calculated from survey and adaption data only, without simulation data, so the
                // certificate starts from the unmodified building.
                CertificateData = Kernel.calculate(moduleSimulation.FmMain.ctModuleSurvey.SurveyData,
                    moduleSimulation.FmMain.ctModuleCertificate.AdaptionData);

                // Demosntrator-Vorgabe
                this.CtModuleSimulation.SimulationData.ProductInsulationData = ProductInsulation.SetClonedProductInsulationData(CtModuleSimulation.SimulationData.ProductInsulationData);
                // Runs last so the derived class can restore the stored selection into controllers
                // that already have their range and product data.
                IntializeControlsFromSimulationData();
            }
        }

        /// <summary>
        /// Setzt den Tab zurück und entfernt alle Controls
        /// </summary>
        public override void ResetTab()
        {
            // The controllers are removed one by one, and then the panel is cleared. Clearing also
            // removes the TCC total control, which the property setter had added.
            base.ResetTab();            
            
            foreach (UserControl control in InsulationControls)
            {
                stEnhancementControls.Children.Remove(control);
            }
            stEnhancementControls.Children.Clear();
            // Emptying the list makes the next InitializeTab rebuild controllers and handlers.
            InsulationControls.Clear();
        }

        /// <summary>
        /// Führt den Rechenkern mit allen benötigten Daten aus
        /// </summary>
        /// <returns>das Ergebnis der Berechnung im Zertifikatsformat</returns>
        public override ModuleCertificate.CertificateData Calculate()
        {
            // The use type comes from the derived GetSimulationDataUse, mapped through the base
            // tab's GetSimulationDataUseType.
            return Kernel.calculate(this.CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData,
                this.CtModuleSimulation.FmMain.ctModuleCertificate.AdaptionData,
                this.CtModuleSimulation.SimulationData, GetSimulationDataUseType(GetSimulationDataUse()));
        }

        /// <summary>
        /// liefert den Index des ausgewählten Controls
        /// </summary>
        public int GetSelectedControlIndex()
        {
            // Returns the first selected controller. When none is selected or the list is empty,
            // it returns 0.
            for (int i = 0; i < InsulationControls.Count; i++)
            {
                if (InsulationControls[i].IsSelected)
                    return i;
            }

            return 0;
        }

        /// <summary>
        /// Berechnet die maximale Dämmstoffdicke anhand des Produktkatalogs
        /// </summary>
        protected double GetMaxInsulationWidth(string productInsulationType)
        {
            // Starting at 0.0 means an empty catalog result gives 0.0 and no width below zero is
            // returned.
            double widthMax = 0.0;
            ProductInsulationItem[] productInsulationItems = ProductInsulation.GetInstance().GetAggregationsByClassificationKey(productInsulationType);
            foreach (ProductInsulationItem productInsulationItem in productInsulationItems)
            {
                widthMax = Math.Max(widthMax, productInsulationItem.WidthMax);
            }
            return widthMax;
        }

        /// <summary>
        /// Erstellen der Einstellcontrols für jeden Dämmstoff
        /// </summary>
        protected void CreateControllers(ProductInsulationTypes productInsulationType)
        {
            // The enum member's name is used as the catalog classification key.
            string productInsulationKey = productInsulationType.ToString();

            double widthMax = 0.0;
            // The simulation data gets product insulation data cloned from the catalog before the
            // controllers are built from it.
            CtModuleSimulation.SimulationData.ProductInsulationData = ProductInsulation.SetClonedProductInsulationData(CtModuleSimulation.SimulationData.ProductInsulationData);
            ProductInsulationItem[] productInsulationItems = ProductInsulation.GetInstance().GetAggregationsByClassificationKey(productInsulationKey);
            foreach (ProductInsulationItem productInsulationItem in productInsulationItems)
            {
                // Every controller of this type receives the same maximum, the largest WidthMax
                // among the catalog items.
                widthMax = Math.Max(widthMax, productInsulationItem.WidthMax);
            }

            foreach (ProductInsulationItem productInsulationItem in productInsulationItems)
            {
                // The controller gets the part of the classification key after the type-name
                // prefix; for example, a key "WallOuterX" under type "WallOuter" yields "X". Every
                // key must be at least as long as the type name, or Substring throws.
                InsulationControls.Add(new CtControllerInsulation(productInsulationItem.ClassificationKey.Substring(productInsulationKey.Length), productInsulationKey, widthMax));
            }
        }
        #endregion

        #region abstrakte Methoden

        /// <summary>
        /// Controls in der Kontroll-Bar (links)
        /// </summary>
        protected abstract void SetControllers();

        /// <summary>
        /// Gibt die TCC Maximum des betroffenen Bauteils aus
        /// direkt: tccCurWall
        /// </summary>
        /// <returns>current tcc max</returns>
        protected abstract double GetCurrTccTotalMax();

        /// <summary>
        /// Gibt die Verwendungsart der Simulationsdaten dieses Tabs zurück
        /// </summary>
        protected abstract SimulationDataUseTypes GetSimulationDataUse();
        
        /// <summary>
        /// Berechnet und stellt die gewünschte Dämmstoffdicke für das entsprechende Bauteil ein
        /// </summary>
        /// <param name="tccTotal">current tcc</param>
        /// <param name="tccInsulation">tcc of insulation</param>
        /// <param name="width">thickness of insulation</param>
        /// <param name="costs">insulation costs</param>
        /// <param name="selectedControlIndex">index of selected control</param>
        protected abstract void SetSimulationData(double tccTotal, double tccInsulation, double width, double costs, int selectedControlIndex);

        /// <summary>
        /// Setzt im Modul-Cache gespeicherte Eigenschaften wieder in die UserControls ein
        /// </summary>
        protected abstract void IntializeControlsFromSimulationData();

        #endregion

        #region Getter und Setter Methoden

        /// <summary>
        /// der Control der die TCC-Wertvorgabe einstellt
        /// </summary>
        protected CtControllerTccTotal TccTotalControl
        {
            get { return m_ctTccTotalControl; }
            set
            {
                m_ctTccTotalControl = value;
                // Each assignment also adds the control to the panel, so it should be assigned
                // once per build.
                stEnhancementControls.Children.Add(m_ctTccTotalControl);
            }
        }

        protected List<CtControllerInsulation> InsulationControls
        {
            get { return m_insulationControls; }
            set { m_insulationControls = value; }
        }

        #endregion
    }
}
