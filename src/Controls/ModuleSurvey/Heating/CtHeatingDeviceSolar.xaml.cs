/*
 * Drives the input form for a solar heating device: it binds a QuestionHeatingDeviceSolar as
 * DataContext, offers only solar devices usable for thermal heat and hot water in the type combo
 * box, and keeps the four per-direction collector areas consistent with the roof. Both
 * QuestionDataChanged and Validate read the roof-style answer and the building geometry from the
 * main window's survey. Both map roof surfaces to north, east, south and west through the
 * house-orientation question, and zero areas that have no roof to sit on. QuestionDataChanged then
 * updates limit labels, row visibility and the total, while Validate also flags areas larger than
 * their roof surface.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;

using Prideno.Source.Forms;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.Validator;

namespace Prideno.Source.Controls.ModuleSurvey.Heating
{
    /// <summary>
    /// Interaktionslogik für CtHeatingDeviceSolar.xaml
    /// </summary>
    public partial class CtHeatingDeviceSolar : UserControl
    {
        #region (private) member

        /// <summary>
        /// Bound question data, set by the second constructor or the HeatingDeviceSolarData setter;
        /// it must be set before Validate or QuestionDataChanged run, since both read its
        /// properties directly.
        /// </summary>
        private QuestionHeatingDeviceSolar m_heatingDeviceSolarData;
        /// <summary>
        /// Direction text boxes in south, west, north, east order, which differs from the north,
        /// east, south, west order of the roof-surface arrays; it is only used to reset error
        /// markers, so the order does not matter there.
        /// </summary>
        private TextBox[] m_dirInputFields;
        #endregion

        #region (public) constructor

        public CtHeatingDeviceSolar()
        {
            InitializeComponent();

            // The property getter builds a fresh dictionary from the device catalog each time it
            // is read, so this assignment takes a snapshot at construction.
            cbHeatingDeviceType.ItemsSource = HeatingDeviceTypeList;
            m_dirInputFields = new TextBox[] { tbSouth, tbWest, tbNorth, tbEast };
        }

        /// <summary>
        /// The parameterless constructor runs first, so the XAML elements and the combo box items
        /// exist before the DataContext is set.
        /// </summary>
        public CtHeatingDeviceSolar(QuestionHeatingDeviceSolar heatingDeviceSolarData)
            : this()
        {
            m_heatingDeviceSolarData = heatingDeviceSolarData;
            Initialize();
        }

        #endregion

        private void Initialize()
        {
            DataContext = m_heatingDeviceSolarData;
        }

        public bool Validate(bool hasValidationRuleError)
        {
            bool isValid = !hasValidationRuleError;
            // Clears old markers first so that only the checks below decide which fields end up
            // flagged; a field whose reset reports false also makes the form invalid.
            foreach (TextBox tb in m_dirInputFields)
            {
                if (!ValidationHelper.ResetValidationErrorMarker(tb)) isValid = false;
            }

            QuestionHeatingDeviceSolar questionData = HeatingDeviceSolarData;

            var mainWindow = App.CurrentFmMain;
            // Without the main window there is no roof or geometry data, so the form counts as
            // invalid; the markers have already been reset at this point.
            if (mainWindow == null) return false;

            QuestionRoofStyle qrs = (QuestionRoofStyle)(mainWindow.ctModuleSurvey.FindQuestionDataByType(typeof(CtQuestionRoofStyle)));
            // A missing roof-style answer counts as a pitched roof.
            bool isFlatRoof = qrs != null && qrs.RoofStyle == RoofStyles.FlatRoof;

            if (questionData.HeatingDeviceType == HeatingDeviceTypes.NotSet || !ValidationRuleYear.isValid1900(questionData.YearOfConstruction)) isValid = false;

            var geometry = App.CurrentFmMain.ctModuleSurvey.CalculateGeometryData();
            // With invalid geometry no roof-surface checks run and the entered areas are left
            // uncorrected.
            if (!geometry.IsValid())
            {
                isValid = false;
            }
            else
            {
                // find out which roof area belongs to north/east/south/west
                double[] surfaceRoof = CollectRoofSurfacesByPointOfCompass(geometry);

                // Zeroing runs before the checks so the at-least-one-area rule sees corrected
                // values; for example, on a flat roof with 12 entered for east only, east becomes
                // 0 and the form is invalid.
                AutoCorrectCollectorAreas(questionData, surfaceRoof, isFlatRoof);

                if (questionData.CollectorAreaSouth <= 0
                    && questionData.CollectorAreaNorth <= 0
                    && questionData.CollectorAreaWest <= 0
                    && questionData.CollectorAreaEast <= 0
                    ) isValid = false;

                // Each limit applies only when that direction has roof surface, and south is
                // checked on flat roofs too because it is the one direction a flat roof keeps.
                // Example: surfaces N 0, E 20, S 35, W 20 with 40 entered for south mark tbSouth
                // and fail validation.
                if (questionData.CollectorAreaNorth > surfaceRoof[0] && surfaceRoof[0] > 0 && !isFlatRoof)
                {
                    ValidationHelper.SetValidationErrorMarker(tbNorth, rsErrorCollectorArea.Text);
                    isValid = false;
                }
                if (questionData.CollectorAreaEast > surfaceRoof[1] && surfaceRoof[1] > 0 && !isFlatRoof)
                {
                    ValidationHelper.SetValidationErrorMarker(tbEast, rsErrorCollectorArea.Text);
                    isValid = false;
                }
                if (questionData.CollectorAreaSouth > surfaceRoof[2] && surfaceRoof[2] > 0)
                {
                    ValidationHelper.SetValidationErrorMarker(tbSouth, rsErrorCollectorArea.Text);
                    isValid = false;
                }
                if (questionData.CollectorAreaWest > surfaceRoof[3] && surfaceRoof[3] > 0 && !isFlatRoof)
                {
                    ValidationHelper.SetValidationErrorMarker(tbWest, rsErrorCollectorArea.Text);
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Refreshes the maximum-area labels, hides rows for directions without roof surface, and
        /// recomputes the total. Like Validate, it treats a missing roof-style answer as a pitched roof.
        /// </summary>
        public void QuestionDataChanged()
        {
            // Returns without touching the labels or the total when there is no main window.
            var mainWindow = App.CurrentFmMain;
            if (mainWindow == null) return;

            QuestionHeatingDeviceSolar questionData = HeatingDeviceSolarData;

            QuestionRoofStyle qrs = (QuestionRoofStyle)(App.CurrentFmMain.ctModuleSurvey.FindQuestionDataByType(typeof(CtQuestionRoofStyle)));
            bool isFlatRoof = qrs != null && qrs.RoofStyle == RoofStyles.FlatRoof;

            var geometry = App.CurrentFmMain.ctModuleSurvey.CalculateGeometryData();
            // With invalid geometry the limit labels, areas and row visibility keep their previous
            // state; only the total below is refreshed.
            if (geometry.IsValid())
            {
                // find out which roof area belongs to north/east/south/west
                double[] surfaceRoof = CollectRoofSurfacesByPointOfCompass(geometry);

                // Index 2 is south, 3 west, 0 north and 1 east; on a flat roof only south shows
                // its real limit.
                lbMaxAreaSouth.Content = StringX.FormatDF2(surfaceRoof[2]);
                lbMaxAreaWest.Content = StringX.FormatDF2(isFlatRoof ? 0d : surfaceRoof[3]);
                lbMaxAreaNorth.Content = StringX.FormatDF2(isFlatRoof ? 0d : surfaceRoof[0]);
                lbMaxAreaEast.Content = StringX.FormatDF2(isFlatRoof ? 0d : surfaceRoof[1]);

                AutoCorrectCollectorAreas(questionData, surfaceRoof, isFlatRoof);

                // Grid rows 1 to 4 hold south, west, north and east; a row is collapsed exactly
                // when AutoCorrectCollectorAreas zeroes that direction, so hidden fields hold 0.
                GridX.SetRowVisibility(gdCollectorAreas, 1, surfaceRoof[2] > 0 ? Visibility.Visible : Visibility.Collapsed);
                GridX.SetRowVisibility(gdCollectorAreas, 2, surfaceRoof[3] > 0 && !isFlatRoof ? Visibility.Visible : Visibility.Collapsed);
                GridX.SetRowVisibility(gdCollectorAreas, 3, surfaceRoof[0] > 0 && !isFlatRoof ? Visibility.Visible : Visibility.Collapsed);
                GridX.SetRowVisibility(gdCollectorAreas, 4, surfaceRoof[1] > 0 && !isFlatRoof ? Visibility.Visible : Visibility.Collapsed);
            }

            // The total is stored on the data as well as shown, and it uses the corrected areas:
            // south 10 and west 5 give 15 on a pitched roof, but on a flat roof west is zeroed
            // first and the total is 10.
            questionData.CollectorArea = questionData.CollectorAreaSouth + questionData.CollectorAreaNorth + questionData.CollectorAreaWest + questionData.CollectorAreaEast;
            lbSum.Content = StringX.FormatDF2(questionData.CollectorArea);
        }

        /// <summary>
        /// For each direction without roof surface, and for north, east and west on a flat roof, it
        /// sets the data value and its text box to 0; the assignment expression yields 0, so one
        /// line updates both. Directions that qualify keep their entered values.
        /// </summary>
        private void AutoCorrectCollectorAreas(QuestionHeatingDeviceSolar questionData, double[] surfaceRoof, bool isFlatRoof)
        {
            if (surfaceRoof[0] <= 0 || isFlatRoof) tbNorth.Text = StringX.FormatDF2(questionData.CollectorAreaNorth = 0d);
            if (surfaceRoof[1] <= 0 || isFlatRoof) tbEast.Text = StringX.FormatDF2(questionData.CollectorAreaEast = 0d);
            if (surfaceRoof[2] <= 0) tbSouth.Text = StringX.FormatDF2(questionData.CollectorAreaSouth = 0d);
            if (surfaceRoof[3] <= 0 || isFlatRoof) tbWest.Text = StringX.FormatDF2(questionData.CollectorAreaWest = 0d);
        }

        /// <summary>
        /// Returns surfaces in north, east, south, west order. The house-orientation control turns
        /// each compass point into an index into geometry.surfaceRoof, so the result follows the
        /// house's orientation. The house-orientation question must be present in the survey,
        /// because its control is dereferenced directly.
        /// </summary>
        private double[] CollectRoofSurfacesByPointOfCompass(Controls.ModuleCommon.Kernel.SimpleKernel.GeometryData geometry)
        {
            PointsOfCompass[] points = new PointsOfCompass[] { PointsOfCompass.North, PointsOfCompass.East, PointsOfCompass.South, PointsOfCompass.West };
            CtQuestionHouseOrientation qho = (CtQuestionHouseOrientation)(App.CurrentFmMain.ctModuleSurvey.FindQuestionByType(typeof(CtQuestionHouseOrientation)));

            // find out which roof area belongs to north/east/south/west
            var surfaceRoof = new double[points.Length];
            for (int i = 0; i < points.Length; i++) surfaceRoof[i] = geometry.surfaceRoof[qho.ctHouseLayoutOrientation.GetRoofIndexByPointsOfCompass(points[i])];

            return surfaceRoof;
        }

        #region properties

        /// <summary>
        /// Keys are the device types and values their descriptions, used as combo box items; a
        /// catalog entry with a repeated key would make Dictionary.Add throw.
        /// </summary>
        public IDictionary HeatingDeviceTypeList
        {
            get 
            {
                HeatingDeviceItem[] list = null;

                // heatingDevice for the
                // solar-systems are available for
                // ThermalHeatHotWater only
                // this is why we use a specific list
                list = HeatingDevice.GetInstance().GetByHeatingTypeAndUsage(
                    HeatingTypes.DeviceSolar,
                    HeatingDeviceUsageTypes.ThermalHeatHotWater);

                IDictionary idict = new Dictionary<HeatingDeviceTypes, String>();

                foreach (HeatingDeviceItem hdi in list)
                {
                    idict.Add(hdi.Key, hdi.Description);
                }

                return idict;
            }
        }

        public QuestionHeatingDeviceSolar HeatingDeviceSolarData
        {
            get { return m_heatingDeviceSolarData; }
            set { m_heatingDeviceSolarData = value; }
        }

        #endregion

    }
}
