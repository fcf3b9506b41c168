/*
 * Shows one collapsible editor per heating device, each bound to an entry of a shared HeatingData
 * list, and sums their thermal-heat and hot-water percentages on request. Initialize pads that
 * list to the device count and builds the expanders. Data changes and input-validation errors are
 * passed to whichever owner was given: a survey question, or a simulator controller set after
 * construction. Opening one expander collapses the others, and Reset detaches the handlers and
 * empties the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Controls.CustomControls;

namespace Prideno.Source.Controls.ModuleSurvey.Heating {
    /// <summary>
    /// Interaktionslogik für CtHeatingContainer.xaml
    /// </summary>
    public partial class CtHeatingContainer : UserControl {

        ///////////////////////////////////////////////////////////////////
        #region Members

        private bool m_hasInputValidationRuleError;
        private CtAbstractQuestion m_question;
        private CtControllerHeatingDevice m_controller;
        private int m_deviceCount;
        /// <summary>
        /// Owned by the caller and extended in place by Initialize, so devices added here appear in
        /// the caller's list too.
        /// </summary>
        private List<HeatingData> m_heatingData;
        private double m_percentThermalHeat;
        private double m_percentHotWater;
        /// <summary>
        /// Null until Initialize runs; its length is the device count, not the length of
        /// m_heatingData.
        /// </summary>
        private CtHeatingDeviceExpander[] m_devices;
        private EnergySourceTypes[] m_allowedEnergySourceTypes;
        private HeatingTypes m_heatingType = HeatingTypes.None;
        private string m_deviceDescription = "";
        private string m_devicesDescription = "";

        #endregion
        ///////////////////////////////////////////////////////////////////

        // constructor


        public CtHeatingContainer() {
            InitializeComponent();
        } // CtHeatingContainer

        /// <summary>
        ///  Constructor for heating devices in the simulator
        /// </summary>
        public CtHeatingContainer(CtControllerHeatingDevice controller, List<HeatingData> heatingData, QuestionHeatingOverviewRowData heatingOverviewRowData,
                                    HeatingTypes heatingType, string devicesOverview, string deviceDescription, string devicesDescription)
            : this((CtAbstractQuestion)null, heatingData, heatingOverviewRowData, heatingType, deviceDescription, devicesDescription, null) {

            // Set after the chained constructor has run Initialize; the data-change handlers read
            // this field when they fire, so they still reach the controller.
            this.m_controller = controller;

            lbOverview.Content = devicesOverview;
            lbOverview.Visibility = Visibility.Visible;
            // The simulator shows the overview label in place of the header.
            lbHeader.Visibility = Visibility.Collapsed;
        } // CtHeatingContainer

        public CtHeatingContainer(CtAbstractQuestion question, List<HeatingData> heatingData, QuestionHeatingOverviewRowData heatingOverviewRowData,
                                    HeatingTypes heatingType, string deviceDescription, string devicesDescription, EnergySourceTypes[] allowedEnergySourceTypes)
            : this() {

            this.m_question = question;
            // Any HeatingData entries past this count are kept in the list but get no widget.
            this.m_deviceCount = heatingOverviewRowData.count;
            this.m_heatingData = heatingData;
            this.m_heatingType = heatingType;
            this.m_percentThermalHeat = heatingOverviewRowData.percentageThermalHeat;
            this.m_percentHotWater = heatingOverviewRowData.percentageHotWater;
            this.m_deviceDescription = deviceDescription;
            this.m_devicesDescription = devicesDescription;
            this.m_allowedEnergySourceTypes = allowedEnergySourceTypes;

            Initialize();
        } // CtHeatingContainer

        // functions

        public void SetPercentageLabels() {
            // Example: two devices at 60 and 40 percent thermal heat give a sum of 100, formatted
            // by StringX.FormatDF0 and shown on both devices.
            if (this.m_devices != null) {
                double sumPercentThermalHeat = 0.0;
                double sumPercentHotWater = 0.0;
                foreach (var device in m_devices) {
                    // Each expander's content is the CtHeatingDevice built in Initialize.
                    sumPercentThermalHeat += (device.epDevice.Content as CtHeatingDevice).HeatingData.PercentageThermalHeat;
                    sumPercentHotWater += (device.epDevice.Content as CtHeatingDevice).HeatingData.PercentageHotWater;
                }

                // update all device representations
                foreach (var device in m_devices) {
                    (device.epDevice.Content as CtHeatingDevice).PercentageThermalHeatSum = StringX.FormatDF0(sumPercentThermalHeat);
                    (device.epDevice.Content as CtHeatingDevice).PercentageHotWaterSum = StringX.FormatDF0(sumPercentHotWater);
                }
            }
        } // SetPercentageLabels

        private void Initialize() {
            // The header shows the singular device description.
            lbHeader.Content = this.m_deviceDescription;

            // add missing heating data objects
            while (this.m_heatingData.Count < this.m_deviceCount) {
                // create new object
                this.m_heatingData.Add(new HeatingData());
            }


            // display widgets
            this.m_devices = new CtHeatingDeviceExpander[this.m_deviceCount];
            // Example: a count of 3 with one stored entry means two new HeatingData objects were
            // appended above, so indexes 0..2 are all valid here.
            for (int i = 0; i < this.m_devices.Length; i++) {
                // set label text (1..N)
                HeatingData heatingData = this.m_heatingData[i];

                // init
                CtHeatingDeviceExpander expander =
                    new CtHeatingDeviceExpander((i + 1), m_deviceCount,
                        new CtHeatingDevice(heatingData, this.m_heatingType, m_deviceCount, m_percentThermalHeat, m_percentHotWater,
                                             this.m_deviceDescription, this.m_devicesDescription, this.m_allowedEnergySourceTypes));
                this.spHeatingControls.Children.Add(this.m_devices[i] = expander);
                // Hooks LostFocus on the bound numeric fields found in the panel, including the
                // ones in the expander just added.
                SubscribeForInputFieldsWithBinding(this.spHeatingControls);

                // update when heatingData has changed
                heatingData.PropertyChanged += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
                    // one of these two is non-null
                    if (m_question != null) {
                        // Marks the question's data as changed whenever any property of this
                        // device's data changes.
                        m_question.TriggerQuestionDataChanged();
                    }
                    if (m_controller != null) {
                        m_controller.TriggerQuestionDataChanged();
                    }
                };


                // close other devices when new one is opened
                expander.PropertyChanged += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
                    // Runs on any property change of an expander, not only on opening, and
                    // collapses every expander except the sender.
                    foreach (CtHeatingDeviceExpander other in m_devices) {
                        if (other != (sender as CtHeatingDeviceExpander)) {
                            other.epDevice.IsExpanded = false;
                        }
                    }
                };
            } // for


            // open first heating device
            if (m_devices != null && m_devices.Length > 0) {
                // With a count of zero the array is empty and nothing is opened.
                m_devices[0].epDevice.IsExpanded = true;
            }
        } // Initialize

        public void Reset(bool isUnsubscribeData) {
            // remove event handlers
            if (this.m_devices != null) {
                // remove events from devices
                foreach (CtHeatingDeviceExpander device in this.m_devices) {
                    // Runs before the panel is cleared.
                    device.UnsubscribeEvents();
                }
            }

            if (this.m_heatingData != null) {
                // When false, the HeatingData objects keep their event subscriptions and only the
                // widgets are removed.
                if (isUnsubscribeData) {
                    foreach (HeatingData heatingData in this.m_heatingData) {
                        heatingData.UnsubscribeEvents();
                    }
                }
            }

            this.spHeatingControls.Children.Clear();
        } // Reset

        public void SubscribeForInputFieldsWithBinding(object obj) {
            List<XSTextBoxNumericAbstract> recursiveCollected = new List<XSTextBoxNumericAbstract>();
            // Fills the list with the numeric text boxes under obj that carry a binding.
            XSTextBoxNumericAbstract.CollectInputFieldsWithBinding(obj, recursiveCollected);
            foreach (XSTextBoxNumericAbstract tb in recursiveCollected) {
                tb.LostFocus += delegate(object sender, RoutedEventArgs e) {
                    try {
                        XSTextBoxNumericAbstract tbSender = (XSTextBoxNumericAbstract)sender;
                        BindingExpression be = tbSender.GetBindingExpression(TextBox.TextProperty);
                        // The flag follows whichever field lost focus most recently: a field with
                        // a binding error sets it, and a valid field leaving focus afterwards
                        // clears it again. A missing binding expression counts as no error.
                        if (be != null && be.HasError) {
                            // Set when the binding reports an error and cleared otherwise.
                            HasInputValidationRuleError = true;
                        } else {
                            // The catch below swallows a failed cast when the sender is not an
                            // XSTextBoxNumericAbstract.
                            HasInputValidationRuleError = false;
                        }
                    } catch {
                        // ignore it, avoids type cast error
                    }
                };
            }
        } // SubscribeForInputFieldsWithBinding

        /// <summary>
        /// Finds the device by counting through the array; an index outside 0..Count-1 matches no
        /// device and leaves every expander as it was.
        /// </summary>
        public void ExpandDevice(int deviceIndex, bool isExpanded) {
            int i = 0;
            foreach (var device in this.m_devices) {
                if (deviceIndex == i++) {
                    device.epDevice.IsExpanded = isExpanded;
                }
            }
        } // ExpandDevice


        ///////////////////////////////////////////////////////////////////
        #region Properties

        public bool HasInputValidationRuleError {
            get { return m_hasInputValidationRuleError; }
            set {
                // update IQuestion and it will forward it to CtAbstractQuestion, which will trigger PageQuestion
                if (m_question != null) {
                    // Computed before the field is overwritten, so it is true only when the value
                    // really changes.
                    bool doTrigger = (m_hasInputValidationRuleError != value);

                    m_hasInputValidationRuleError = value;
                    m_question.HasInputValidationRuleError = value;

                    // The property-changed notice is raised only on a change from false to true;
                    // clearing an error just forwards false without a notice.
                    if (doTrigger && m_hasInputValidationRuleError) {
                        m_question.QuestionData.OnPropertyChanged("HasInputValidationRuleError");
                    }
                }

                // update controller
                if (m_controller != null) {
                    bool doTrigger = (m_hasInputValidationRuleError != value);

                    m_hasInputValidationRuleError = value;
                    // Mirrors the question branch for the simulator controller.
                    m_controller.HasInputValidationRuleError = value;

                    if (doTrigger && m_hasInputValidationRuleError) {
                        m_controller.QuestionData.OnPropertyChanged("HasInputValidationRuleError");
                    }
                }
            }
        } // HasInputValidationRuleError

        public string Overview {
            // Reads the label's content back as a string; the setter writes the text directly,
            // matching what the simulator constructor sets.
            get { return (string)lbOverview.Content; }
            set { lbOverview.Content = value; }
        } // Overview

        #endregion
    } // class
} // namespace
