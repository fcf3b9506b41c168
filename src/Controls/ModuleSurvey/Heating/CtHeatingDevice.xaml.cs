/*
 * Edits one heating device. The control binds to a HeatingData object, fills a device-type combo
 * box and an energy-source combo box from catalog singletons, and shows or hides sections based on
 * the heating type, type count and percentages passed to the constructor. A change to the year of
 * construction rebuilds the device-type list. A change of device type rebuilds the energy-source
 * list. Both rebuilds look up the old selection's position in the new list and reselect it there,
 * or select the first entry. The owner sets the percentage sums, and their color shows whether
 * each sum is exactly "100".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SimpleKernel = Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Data;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Utility.Validator;

namespace Prideno.Source.Controls.ModuleSurvey.Heating
{
    /// <summary>
    /// Interaction logic for CtHeatingDevice.xaml
    /// </summary>
    public partial class CtHeatingDevice : UserControl
    {
        /// <summary>
        /// Set as DataContext in Initialize. Replacing it later through HeatingData changes only
        /// this field, not the DataContext.
        /// </summary>
        private HeatingData m_heatingData;

        //The heating type
        private HeatingTypes m_heatingType = HeatingTypes.None;

        //Is used to limit the list of energy source types to energy source types existing in the given list, if not empty
        private EnergySourceTypes[] m_allowedEnergySourceTypes;

        //The total count of heating types
        private int m_heatingTypeCount;

        //The total percentage of heat for heating
        private double m_percentThermalHeat;

        //The total percentage of heat for water
        private double m_percentHotWater;

        //The description of this heating device (type), e.g. 'Sekundärsystem' 
        private string m_deviceDescription = "";

        //The description of these heating devices (types), e.g. 'Mit Öl befeuerte Brennwertheiz...' 
        private string m_devicesDescription = "";

        //Year of construction
        private int m_curYearOfConstruction;

        /// <summary>
        /// Only loads the XAML: Initialize is not called, so the combo boxes stay unfilled and
        /// every field keeps its default.
        /// </summary>
        public CtHeatingDevice()
        {
            InitializeComponent();
        }

        public CtHeatingDevice(HeatingData heatingData, HeatingTypes heatingType, int heatingTypeCount, double percentThermalHeat, double percentHotWater, string deviceDescription, string devicesDescription, EnergySourceTypes[] allowedEnergySourceTypes)
            : this()
        {
            m_heatingData = heatingData;

            m_heatingType = heatingType;
            m_heatingTypeCount = heatingTypeCount;
            m_percentThermalHeat = percentThermalHeat;
            m_percentHotWater = percentHotWater;
            m_deviceDescription = deviceDescription;
            m_devicesDescription = devicesDescription;
            // A null argument keeps the field's current value, which is null at this point. Both
            // null and an empty array mean no energy-source filtering.
            m_allowedEnergySourceTypes = allowedEnergySourceTypes ?? m_allowedEnergySourceTypes;
            // Must run after all fields are assigned, because Initialize and the list properties
            // read them.
            Initialize();
        }

        private void Initialize()
        {
            this.DataContext = m_heatingData;

            // EnergySourceTypeList depends on the device-type selection. With nothing selected it
            // holds at most the None entry.
            cbHeatingDeviceType.ItemsSource = HeatingDeviceTypeList;
            cbEnergySourceType.ItemsSource = EnergySourceTypeList;

            //Initialize texts
            rnDeviceDescriptionThermalHeat.Text = m_devicesDescription;
            rnDeviceDescriptionHotWater.Text = m_devicesDescription;

            //Calculate visibility conditions
            tbPercentThermalHeatLabel.Visibility = tbPercentThermalHeatValue.Visibility = m_heatingTypeCount > 1 ? Visibility.Visible : Visibility.Collapsed;
            spThermalHeat.Visibility = m_percentThermalHeat > 0 ? Visibility.Visible : Visibility.Collapsed;

            tbPercentHotWaterLabel.Visibility = tbPercentHotWaterValue.Visibility = m_heatingTypeCount > 1 ? Visibility.Visible : Visibility.Collapsed;
            spHotWater.Visibility = m_percentHotWater > 0 ? Visibility.Visible : Visibility.Collapsed;

            cbNightSetback.Visibility      = (m_heatingType != HeatingTypes.DeviceSingleThermalHeat) ? Visibility.Visible : Visibility.Collapsed;
            cbThermostaticValve.Visibility = (m_heatingType != HeatingTypes.DeviceSingleThermalHeat) ? Visibility.Visible : Visibility.Collapsed;
            cbAtmosphericConditionControlled.Visibility = (m_heatingType != HeatingTypes.DeviceSingleThermalHeat) ? Visibility.Visible : Visibility.Collapsed;
            lbHeatingControlLabel.Visibility = (m_heatingType != HeatingTypes.DeviceSingleThermalHeat) ? Visibility.Visible : Visibility.Collapsed;
            // Keeps the panel only if it has a positive share and something to show: the
            // percentage row (more than one heating type) or the control options (heating type is
            // not DeviceSingleThermalHeat). Example: one type of DeviceSingleThermalHeat at 100
            // percent hides both, so the panel collapses.
            spThermalHeat.Visibility = ((tbPercentThermalHeatLabel.Visibility == Visibility.Visible || lbHeatingControlLabel.Visibility == Visibility.Visible) && spThermalHeat.Visibility == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;

            cbHotWaterCirculation.Visibility = (m_heatingType != HeatingTypes.DeviceSingleHotWater) ? Visibility.Visible : Visibility.Collapsed;
            lbHotWaterCirculationLabel.Visibility = (m_heatingType != HeatingTypes.DeviceSingleHotWater) ? Visibility.Visible : Visibility.Collapsed;
            // Same rule for hot water: a positive share plus either the percentage row or the
            // circulation option (heating type is not DeviceSingleHotWater).
            spHotWater.Visibility = ((tbPercentHotWaterLabel.Visibility == Visibility.Visible || lbHotWaterCirculationLabel.Visibility == Visibility.Visible) && spHotWater.Visibility == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;
            
            //Retrieve net heated floor area (Area could be 0.0)
            SimpleKernel.GeometryData geometryData = App.CurrentFmMain.ctModuleSurvey.CalculateGeometryData();
            // When the geometry is invalid, the area text keeps whatever the XAML gave it.
            if (geometryData.IsValid())
            {
                rnAreaValueDeclared.Text = geometryData.areaTotalNetto.FormatTDF0();
            }
        }

        /// <summary>
        /// Rebuilds the energy sources for the newly chosen device type. It counts the position of
        /// the old source's key in the new dictionary's Keys, which enumerate in the same order as
        /// the pairs bound to the combo box, so the index matches.
        /// </summary>
        private void cbHeatingDeviceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IDictionary energySourceTypeList = EnergySourceTypeList;
            int index = 0;
            bool bFound = false;

            // Null on the first fill or when nothing is selected. Then bFound stays false and
            // index 0 is selected.
            if (cbEnergySourceType.SelectedItem != null)
            {
                KeyValuePair<EnergySourceTypes, string> selEnergySourceType = (KeyValuePair<EnergySourceTypes, string>)cbEnergySourceType.SelectedItem;
                foreach (EnergySourceTypes energySourceType in energySourceTypeList.Keys)
                {
                    if (selEnergySourceType.Key == energySourceType)
                    {
                        bFound = true;
                        break;
                    }
                    index++;
                }
            }
            cbEnergySourceType.ItemsSource = energySourceTypeList;
            // When the old source is not offered for the new device type, the first entry is
            // selected. That is the None entry when the catalog provides one.
            cbEnergySourceType.SelectedIndex = bFound ? index : 0;
        }

        private void tbYearOfConstruction_TextChanged(object sender, TextChangedEventArgs e)
        {
            int year = ParseYearOfConstruction();
            // m_curYearOfConstruction starts at 0, so the first year that passes validation always
            // triggers a rebuild. Repeats of the same year and years that fail validation leave
            // the list unchanged.
            if (year != m_curYearOfConstruction && ValidationRuleYear.isValid1900(year))
            {
                m_curYearOfConstruction = year;
                IDictionary heatingDeviceTypeList = HeatingDeviceTypeList;
                int index = 0;
                bool bFound = false;

                if (cbHeatingDeviceType.SelectedItem != null)
                {
                    KeyValuePair<HeatingDeviceTypes, string> selHeatingDeviceType = (KeyValuePair<HeatingDeviceTypes, string>)cbHeatingDeviceType.SelectedItem;
                    foreach (HeatingDeviceTypes heatingDeviceType in heatingDeviceTypeList.Keys)
                    {
                        if (selHeatingDeviceType.Key == heatingDeviceType)
                        {
                            bFound = true;
                            break;
                        }
                        index++;
                    }
                }
                cbHeatingDeviceType.ItemsSource = heatingDeviceTypeList;
                // Uses the same keep-position-or-first rule as the energy-source handler, with
                // device types in place of energy sources.
                cbHeatingDeviceType.SelectedIndex = bFound ? index : 0;
            }
        }

        /// <summary>
        /// Returns 0 for empty text, non-numeric text or a number outside the int range.
        /// HeatingDeviceTypeList treats 0 as "no year" and skips its filtering. That property does
        /// not apply ValidationRuleYear, so any positive parse counts.
        /// </summary>
        private int ParseYearOfConstruction()
        {
            int year = 0;
            try
            {
                year = int.Parse(tbYearOfConstruction.Text);
            }
            catch { }
            return year;
        }

        public HeatingData HeatingData
        {
            get { return m_heatingData; }
            set { m_heatingData = value; }
        }

        public string PercentageThermalHeatSum
        {
            get { return tbPercentThermalHeatSumValue.Text; }
            set 
            {
                // Only the exact string "100" counts as finished. For example, "99" or "100.0"
                // gets the erroneous color.
                tbPercentThermalHeatSumPercent.Foreground = tbPercentThermalHeatSumValue.Foreground = (value == "100" ? CustomColors.InputFinished : CustomColors.InputErroneus);
                tbPercentThermalHeatSumValue.Text = value; 
            }
        }

        public string PercentageHotWaterSum
        {
            get { return tbPercentHotWaterSumValue.Text; }
            set 
            {
                tbPercentHotWaterSumPercent.Foreground = tbPercentHotWaterSumValue.Foreground = (value == "100" ? CustomColors.InputFinished : CustomColors.InputErroneus);
                tbPercentHotWaterSumValue.Text = value; 
            }
        }

        /// <summary>
        /// Built anew on each read. The None item comes first, and only the first catalog item with
        /// that type is taken. After it come the sources named by the selected device type's
        /// specification items, in specification order. Example: specifications naming sources A,
        /// B, A with an allowed list of [B] give None and B.
        /// </summary>
        public IDictionary EnergySourceTypeList
        {
            get
            {
                EnergySourceItem[] energySourceTypeItems = EnergySource.GetInstance().GetEnergySourceTypes();
                
                List<EnergySourceItem> energySourceTypeItemList = new List<EnergySourceItem>();

                //Unbekannt (kann nicht überschrieben werden)
                foreach (EnergySourceItem energySourceTypeItem in energySourceTypeItems)
                {
                    if (energySourceTypeItem.EnergySourceType == EnergySourceTypes.None)
                    {
                        energySourceTypeItemList.Add(energySourceTypeItem);
                        break;
                    }
                }

                //Fetch the applicable heating device specification items and then the associated energy sources
                if (cbHeatingDeviceType.SelectedItem != null)
                {
                    // The cast assumes the device-type combo box holds
                    // KeyValuePair<HeatingDeviceTypes, string> items, as HeatingDeviceTypeList
                    // supplies.
                    HeatingDeviceSpecificationItem[] heatingDeviceSpecificationItems = HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceType(((KeyValuePair<HeatingDeviceTypes, string>)cbHeatingDeviceType.SelectedItem).Key);
                    foreach (HeatingDeviceSpecificationItem heatingDeviceSpecificationItem in heatingDeviceSpecificationItems)
                    {
                        foreach (EnergySourceItem energySourceTypeItem in energySourceTypeItems)
                        {
                            if (heatingDeviceSpecificationItem.EnergySource == energySourceTypeItem.EnergySourceType)
                            {
                                //Filter out types not part of the allowed energy source types list
                                if (m_allowedEnergySourceTypes != null && m_allowedEnergySourceTypes.Length > 0 && !m_allowedEnergySourceTypes.Contains(heatingDeviceSpecificationItem.EnergySource))
                                {
                                    // Leaves only the inner catalog loop, so the next
                                    // specification item is still examined.
                                    break;
                                }
                                //Ensure non-duplicate entries
                                if (!energySourceTypeItemList.Contains(energySourceTypeItem))
                                {
                                    energySourceTypeItemList.Add(energySourceTypeItem);
                                }
                                break;
                            }
                        }
                    }
                }

                energySourceTypeItems = energySourceTypeItemList.ToArray();

                IDictionary energySourceTypeList = new Dictionary<EnergySourceTypes, string>();
                foreach (EnergySourceItem energySourceTypeItem in energySourceTypeItems)
                {
                    // Add throws on a duplicate key. The check above prevents one item being added
                    // twice.
                    energySourceTypeList.Add(energySourceTypeItem.EnergySourceType, energySourceTypeItem.Description);
                }
                return energySourceTypeList;
            }
        }

        /// <summary>
        /// The usage type comes from the shares. Both above 0 give ThermalHeatHotWater. For
        /// example, 60 and 0 give ThermalHeatOnly. 0 and 40 give HotWaterOnly. Both 0 give None.
        /// </summary>
        public IDictionary HeatingDeviceTypeList
        {
            get
            {
                HeatingDeviceUsageTypes heatingDeviceUsageType = HeatingDeviceUsageTypes.None;
                if (m_percentThermalHeat > 0 && m_percentHotWater > 0)
                {
                    heatingDeviceUsageType = HeatingDeviceUsageTypes.ThermalHeatHotWater;
                }
                else if (m_percentThermalHeat > 0)
                {
                    heatingDeviceUsageType = HeatingDeviceUsageTypes.ThermalHeatOnly;
                }
                else if (m_percentHotWater > 0)
                {
                    heatingDeviceUsageType = HeatingDeviceUsageTypes.HotWaterOnly;
                }

                //Get heating device types relevant for heating type and heating device usge type
                HeatingDeviceItem[] heatingDeviceTypeItems = HeatingDevice.GetInstance().GetByHeatingTypeAndUsage(m_heatingType, heatingDeviceUsageType);

                //Filter out heating device types that may not exist for year of construction
                int yearOfConstruction = ParseYearOfConstruction();
                // Without a year above 0, the catalog result is returned unfiltered. In that case
                // m_allowedEnergySourceTypes is not applied either, because that check sits only
                // inside this branch.
                if (yearOfConstruction > 0)
                {
                    List<HeatingDeviceItem> heatingDeviceTypeItemList = new List<HeatingDeviceItem>();
                    foreach (HeatingDeviceItem heatingDeviceTypeItem in heatingDeviceTypeItems)
                    {
                        //None
                        if (heatingDeviceTypeItem.Key == HeatingDeviceTypes.None)
                        {
                            // None is kept regardless of year and allowed sources.
                            heatingDeviceTypeItemList.Add(heatingDeviceTypeItem);
                        }
                        else
                        {
                            //Fetch the applicable heating device specification items
                            HeatingDeviceSpecificationItem[] heatingDeviceSpecificationItems = HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceTypeAndYear(heatingDeviceTypeItem.Key, yearOfConstruction);
                            // A device type with no specification for that year is dropped.
                            if (heatingDeviceSpecificationItems.Length > 0)
                            {
                                //Select heating device types matching the allowed energy source types
                                foreach (HeatingDeviceSpecificationItem heatingDeviceSpecificationItem in heatingDeviceSpecificationItems)
                                {
                                    if (m_allowedEnergySourceTypes == null || m_allowedEnergySourceTypes.Length == 0 || m_allowedEnergySourceTypes.Contains(heatingDeviceSpecificationItem.EnergySource))
                                    {
                                        heatingDeviceTypeItemList.Add(heatingDeviceTypeItem);
                                        // One matching specification is enough, and the break
                                        // stops the same device type from being added once per
                                        // matching specification.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    heatingDeviceTypeItems = heatingDeviceTypeItemList.ToArray();
                }

                IDictionary heatingDeviceTypeList = new Dictionary<HeatingDeviceTypes, string>();
                foreach (HeatingDeviceItem heatingDeviceTypeItem in heatingDeviceTypeItems)
                {
                    heatingDeviceTypeList.Add(heatingDeviceTypeItem.Key, heatingDeviceTypeItem.Description);
                }
                return heatingDeviceTypeList;
            }
        }

        /// <summary>
        /// Setting this does not rebuild the combo boxes. The new value takes effect the next time
        /// a list property is read by an event handler.
        /// </summary>
        public EnergySourceTypes[] AllowedEnergySourceTypes
        {
            get { return m_allowedEnergySourceTypes; }
            set { m_allowedEnergySourceTypes = value; }
        }
    }
}
