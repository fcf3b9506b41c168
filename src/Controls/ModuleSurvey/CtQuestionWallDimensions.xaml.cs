/*
 * Collects the wall lengths for the house layout chosen in an earlier question, plus, per wall,
 * optional common-wall widths and heights split into a heated and an unheated part, each with a
 * check box that marks the part as full. The constructor maps the named XAML controls into arrays
 * indexed by wall (A to H = 0 to 7) and subscribes to the building type, house layout and roof
 * style questions. A layout or roof change runs SetHouseLayout, which sets WallCount and the
 * visible rows, and then TriggerQuestionDataChanged. QuestionDataChanged recomputes the shown area
 * and the common-wall visibility from the QuestionWallDimensions data, and Validate checks the
 * common-wall entries against each wall's length. The focus and mouse handlers tie text boxes,
 * labels and wall shapes together by that shared index.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prideno.Source.Controls.ModuleSurvey.HouseLayout;
using Prideno.Source.Controls.ModuleSurvey.HouseLayoutOrientation;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Utility.Validator;

namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// Interaktionslogik für CtQuestionWallDimensions.xaml
    /// </summary>
    public partial class CtQuestionWallDimensions : CtAbstractQuestion
    {
        /// <summary>
        /// One input row per wall, indexed like the walls returned by the layout's GetWalls;
        /// SetHouseLayout shows only the first WallCount rows.
        /// </summary>
        private Grid[] m_rowInputFields;
        /// <summary>
        /// Wall length boxes, same index order as m_rowInputFields; tbDimension_LostFocus and
        /// ctWall_MouseDown map between box and wall purely by this index.
        /// </summary>
        private TextBox[] m_dimInputFields;
        /// <summary>
        /// Labels of the length boxes; tbDimension_GotFocus recolours them to mark the active row.
        /// </summary>
        private Label[] m_lblInputFields;
        /// <summary>
        /// Every header and cell of the common-wall table, shown or collapsed together by
        /// QuestionDataChanged.
        /// </summary>
        private UIElement[] m_ctCommnonWalls;
        /// <summary>
        /// Per wall, four check boxes in the order heated width, heated height, unheated width,
        /// unheated height; the inner index is a COLHEATED/COLUNHEATED base plus
        /// COLWIDTH/COLHEIGHT.
        /// </summary>
        private CheckBox[][] m_cbCommonWalls;
        /// <summary>
        /// Text boxes laid out exactly like m_cbCommonWalls, so one index pair addresses a check
        /// box and its matching value box.
        /// </summary>
        private TextBox[][] m_tbCommonWalls;

        /// <summary>
        /// Column base offsets into the inner arrays; e.g. COLUNHEATED + COLHEIGHT = 2 + 1 = 3
        /// selects the unheated height cell.
        /// </summary>
        private static int COLHEATED = 0;
        private static int COLUNHEATED = 2;
        
        /// <summary>
        /// Offsets added to a column base: width is the first cell of a pair, height the second.
        /// </summary>
        private static int COLWIDTH = 0;
        private static int COLHEIGHT = 1;

        /// <summary>
        /// Layout type applied by the last SetHouseLayout call; it starts as the enum's default
        /// value, and only a change away from a value other than None clears the entered
        /// dimensions.
        /// </summary>
        private HouseLayoutTypes m_curHouseLayoutType;

        /// <summary>
        /// The control arrays must be filled before any handler runs, because every handler below
        /// indexes them.
        /// </summary>
        public CtQuestionWallDimensions(CtModuleSurvey moduleSurvey, int questionNumber) : base(moduleSurvey, QuestionCategories.Dimensions, questionNumber, new QuestionWallDimensions())
        {
            this.InitializeComponent();

            // Order matters: position i in these three arrays must be wall i of the layout,
            // otherwise lengths would be stored under the wrong wall.
            m_rowInputFields = new Grid[] { this.gdRowA, this.gdRowB, this.gdRowC, this.gdRowD, this.gdRowE, this.gdRowF, this.gdRowG, this.gdRowH };
            m_dimInputFields = new TextBox[] { this.tbDimensionA, this.tbDimensionB, this.tbDimensionC, this.tbDimensionD, this.tbDimensionE, this.tbDimensionF, this.tbDimensionG, this.tbDimensionH };
            m_lblInputFields = new Label[] { this.lbLabelA, this.lbLabelB, this.lbLabelC, this.lbLabelD, this.lbLabelE, this.lbLabelF, this.lbLabelG, this.lbLabelH };

            m_ctCommnonWalls = new UIElement[] { bdCommonWallsHeader1, bdCommonWallsHeader2, bdCommonWallsHeader3, bdCommonWallsHeader4, lbCommonWallsHeader1, lbCommonWallsHeader2, lbCommonWallsHeader3, spCommonWallsHeader1, spCommonWallsHeader2, bdCommonWallsHA, bdCommonWallsUA, bdCommonWallsHB, bdCommonWallsUB, bdCommonWallsHC, bdCommonWallsUC, bdCommonWallsHD, bdCommonWallsUD, bdCommonWallsHE, bdCommonWallsUE, bdCommonWallsHF, bdCommonWallsUF, bdCommonWallsHG, bdCommonWallsUG, bdCommonWallsHH, bdCommonWallsUH, bdCommonWallsFullHeated, bdCommonWallsFullUnHeated };

            m_cbCommonWalls = new CheckBox[][] { new CheckBox[] { this.cbCommonWallsHWA, this.cbCommonWallsHHA, this.cbCommonWallsUWA, this.cbCommonWallsUHA }, new CheckBox[] { this.cbCommonWallsHWB, this.cbCommonWallsHHB, this.cbCommonWallsUWB, this.cbCommonWallsUHB }, new CheckBox[] { this.cbCommonWallsHWC, this.cbCommonWallsHHC, this.cbCommonWallsUWC, this.cbCommonWallsUHC }, new CheckBox[] { this.cbCommonWallsHWD, this.cbCommonWallsHHD, this.cbCommonWallsUWD, this.cbCommonWallsUHD }, new CheckBox[] { this.cbCommonWallsHWE, this.cbCommonWallsHHE, this.cbCommonWallsUWE, this.cbCommonWallsUHE }, new CheckBox[] { this.cbCommonWallsHWF, this.cbCommonWallsHHF, this.cbCommonWallsUWF, this.cbCommonWallsUHF }, new CheckBox[] { this.cbCommonWallsHWG, this.cbCommonWallsHHG, this.cbCommonWallsUWG, this.cbCommonWallsUHG }, new CheckBox[] { this.cbCommonWallsHWH, this.cbCommonWallsHHH, this.cbCommonWallsUWH, this.cbCommonWallsUHH } };
            m_tbCommonWalls = new TextBox[][] { new TextBox[] { this.tbCommonWallsHWA, this.tbCommonWallsHHA, this.tbCommonWallsUWA, this.tbCommonWallsUHA }, new TextBox[] { this.tbCommonWallsHWB, this.tbCommonWallsHHB, this.tbCommonWallsUWB, this.tbCommonWallsUHB }, new TextBox[] { this.tbCommonWallsHWC, this.tbCommonWallsHHC, this.tbCommonWallsUWC, this.tbCommonWallsUHC }, new TextBox[] { this.tbCommonWallsHWD, this.tbCommonWallsHHD, this.tbCommonWallsUWD, this.tbCommonWallsUHD }, new TextBox[] { this.tbCommonWallsHWE, this.tbCommonWallsHHE, this.tbCommonWallsUWE, this.tbCommonWallsUHE }, new TextBox[] { this.tbCommonWallsHWF, this.tbCommonWallsHHF, this.tbCommonWallsUWF, this.tbCommonWallsUHF }, new TextBox[] { this.tbCommonWallsHWG, this.tbCommonWallsHHG, this.tbCommonWallsUWG, this.tbCommonWallsUHG }, new TextBox[] { this.tbCommonWallsHWH, this.tbCommonWallsHHH, this.tbCommonWallsUWH, this.tbCommonWallsUHH } };

            // The orientation control is initialised before the subscriptions below, since their
            // handlers call its GetCurrentHouseLayout.
            this.ctHouseLayoutOrientation.Initialize(this);
            
            // For mid-terrace and semi-detached buildings the common-wall check box ends up
            // checked in both branches: a stored false sets it to true, and otherwise the stored
            // value true is assigned; other building types leave it untouched.
            CtAbstractQuestion question = this.FindQuestionByType(typeof(CtQuestionBuildingType));
            question.PropertyChanged += new PropertyChangedEventHandler((sender, e) =>
            {
                QuestionWallDimensions wallDimensionsData        = (QuestionWallDimensions)this.QuestionData;
                QuestionBuildingType   questionBuildingTypeData  = (QuestionBuildingType)this.FindQuestionDataByType(typeof(CtQuestionBuildingType));
                if (questionBuildingTypeData.BuildingType == BuildingTypes.MidTerraceHouse || questionBuildingTypeData.BuildingType == BuildingTypes.SemiDetachedHouse)
                {
                    if (!wallDimensionsData.IsAtLeastOneCommonWallAvailable)
                    {
                        this.cbIsAtLeastOneCommonWallAvailable.IsChecked = true;
                    }
                    else
                    {
                        this.cbIsAtLeastOneCommonWallAvailable.IsChecked = wallDimensionsData.IsAtLeastOneCommonWallAvailable;
                    }
                }
            });

            // Passes the base class the question types whose data is tied to this question; the
            // wall material among them supplies the thickness that QuestionDataChanged reads.
            this.TriggerQuestionDataChangedByQuestions(new Type[] { typeof(CtQuestionBasementArea), typeof(CtQuestionLivingAreas), typeof(CtQuestionSurfacesWindow), typeof(CtQuestionSurfacesBasement), typeof(CtQuestionWallMaterial) });

            // Layout and roof style changes both run SetHouseLayout first so that WallCount and
            // row visibility are current before TriggerQuestionDataChanged recomputes the area.
            question = this.FindQuestionByType(typeof(CtQuestionHouseLayout));
            question.PropertyChanged += new PropertyChangedEventHandler((sender, e) =>
            {
                this.SetHouseLayout();
                this.TriggerQuestionDataChanged();
            });

            question = this.FindQuestionByType(typeof(CtQuestionRoofStyle));
            question.PropertyChanged += new PropertyChangedEventHandler((sender, e) =>
            {
                this.SetHouseLayout();
                this.TriggerQuestionDataChanged();
            });

            // Clicking a wall shape in the layout graphic is routed to ctWall_MouseDown, which
            // focuses that wall's length box.
            this.ctHouseLayoutOrientation.WallMouseDown += new MouseButtonEventHandler((sender, e) => ctWall_MouseDown(sender, e));
        }

        /// <summary>
        /// Only the data object is replaced; m_curHouseLayoutType keeps its value, so the next
        /// layout change still compares against the previous type.
        /// </summary>
        public override void ResetQuestionData()
        {
            this.QuestionData = new QuestionWallDimensions();
        }

        /// <summary>
        /// Builds a fresh control for the given survey with the same question number; it starts
        /// from new QuestionWallDimensions data, not from this instance's values.
        /// </summary>
        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionWallDimensions(moduleSurvey, this.QuestionNumber);
        }

        /// <summary>
        /// Starts from the outcome of the binding rules, then layers the common-wall checks on top;
        /// every failed check sets a marker on the offending box and clears result.
        /// </summary>
        public override bool Validate(bool hasValidationRuleError)
        {
            bool result = !hasValidationRuleError;

            // Markers from the previous run are cleared on all eight rows first; a false from the
            // reset also fails validation.
            foreach (TextBox[] tbs in m_tbCommonWalls)
            {
                if (!ValidationHelper.ResetValidationErrorMarker(tbs))
                {
                    result = false;
                }
            }
            this.QuestionNote = null;

            
            QuestionWallDimensions quWallDimensons = (QuestionWallDimensions)this.QuestionData;
            CtHouseLayoutFormAbstract houseLayout = ctHouseLayoutOrientation.GetCurrentHouseLayout();
            // Without a layout or with required walls missing, the per-wall checks are skipped
            // altogether.
            if (houseLayout == null || !quWallDimensons.AreAllNeededWallsSet())
            {
                result = false;
            }
            else
            {
                // Per-wall checks run only if nothing has failed so far, so their markers never
                // stack on top of binding rule errors.
                if (result)
                {
                    // Iterates all eight rows, not just WallCount, reading each row's data by
                    // index.
                    for (int cbi = 0; cbi < m_tbCommonWalls.Length; cbi++)
                    {

                        QuestionWallDimensionInfoData wallDim = quWallDimensons.GetWallDimensionInfoByIndex(cbi);
                        // Sum collects the heated and unheated widths that are not marked full, to
                        // compare with the wall's length below.
                        double sum = 0;
                        // A negative width marks the width box; a positive width needs a positive
                        // height unless the height is marked full, e.g. width 2.5 with height 0
                        // marks the height box.
                        if (!wallDim.commonWallsHeatedWidthFull)
                        {
                            if(wallDim.commonWallsHeatedWidth >= 0)
                            {
                                sum += wallDim.commonWallsHeatedWidth;
                                if(wallDim.commonWallsHeatedWidth > 0 && wallDim.commonWallsHeatedHeight <= 0 && !wallDim.commonWallsHeatedHeightFull)
                                {
                                    ValidationHelper.SetValidationErrorMarker(m_tbCommonWalls[cbi][(CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLHEIGHT)], this.rsErrorRowHeight.Text);
                                    result = false;
                                }
                            }
                            else
                            {
                                ValidationHelper.SetValidationErrorMarker(m_tbCommonWalls[cbi][(CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLWIDTH)], this.rsErrorRowWidth.Text);
                                result = false;
                            }
                        }
                        if (!wallDim.commonWallsUnheatedWidthFull)
                        {
                            if (wallDim.commonWallsUnheatedWidth >= 0)
                            {
                                sum += wallDim.commonWallsUnheatedWidth;
                                if(wallDim.commonWallsUnheatedWidth > 0 && wallDim.commonWallsUnheatedHeight <= 0 && !wallDim.commonWallsUnheatedHeightFull)
                                {
                                    ValidationHelper.SetValidationErrorMarker(m_tbCommonWalls[cbi][(CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLHEIGHT)], this.rsErrorRowHeight.Text);
                                    result = false;
                                }
                            }
                            else
                            {
                                ValidationHelper.SetValidationErrorMarker(m_tbCommonWalls[cbi][(CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLWIDTH)], this.rsErrorRowWidth.Text);
                                result = false;
                            }
                        }

                        // Example: wall length 6.0, heated width 4.0, unheated width 3.0 gives sum
                        // 7.0 > 6.0, so both width boxes get the sum message.
                        if (sum > wallDim.wallDimension)
                        {
                            ValidationHelper.SetValidationErrorMarker(m_tbCommonWalls[cbi][(CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLWIDTH)], this.rsErrorRowWidthSum.Text);
                            ValidationHelper.SetValidationErrorMarker(m_tbCommonWalls[cbi][(CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLWIDTH)], this.rsErrorRowWidthSum.Text);
                            result = false;
                        }

                       
                        // Heights are checked again on their own, so a negative height fails even
                        // when its width is 0.
                        if (!wallDim.commonWallsHeatedHeightFull && wallDim.commonWallsHeatedHeight < 0)
                        {
                           ValidationHelper.SetValidationErrorMarker(m_tbCommonWalls[cbi][(CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLHEIGHT)], this.rsErrorRowHeight.Text);
                           result = false;
                        }
                        if (!wallDim.commonWallsUnheatedHeightFull && wallDim.commonWallsUnheatedHeight < 0)
                        {
                            ValidationHelper.SetValidationErrorMarker(m_tbCommonWalls[cbi][(CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLHEIGHT)], this.rsErrorRowHeight.Text);
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The area is zeroed first so that each early return below leaves 0 on screen.
        /// </summary>
        public override void QuestionDataChanged()
        {
            this.rnCalculatedArea.Text = StringX.FormatTDF2(0);

            QuestionWallDimensions  quWallDimensons = (QuestionWallDimensions)this.QuestionData;
            QuestionWallMaterial    quWallMaterials = (QuestionWallMaterial) this.FindQuestionDataByType(typeof(CtQuestionWallMaterial));
            // With no wall material data nothing is recomputed, and the common-wall visibility
            // stays as it was.
            if (quWallMaterials == null)
            {
                return;
            }

            // A thickness of zero or less falls back to QuestionConstants.WALL_THICKNESS before it
            // is passed to the area calculation.
            double               wallThicknessInCentimeters = quWallMaterials.Thickness <= 0 ? QuestionConstants.WALL_THICKNESS : quWallMaterials.Thickness;
            CtHouseLayoutFormAbstract houseLayout           = ctHouseLayoutOrientation.GetCurrentHouseLayout();
            // WallCount is refreshed from the current layout (0 without one) before the used
            // dimensions and AreAllNeededWallsSet are read.
            quWallDimensons.WallCount = houseLayout != null ? houseLayout.GetWalls().Length : 0;
            double[]             wallDimensions             = quWallDimensons.GetUsedWallDimensions();
            if (!quWallDimensons.AreAllNeededWallsSet())
            {
                return;
            }

            // The layout control computes the area from the wall lengths and the thickness; it is
            // shown only once all needed walls are set.
            this.rnCalculatedArea.Text = StringX.FormatTDF2(ctHouseLayoutOrientation.CalculateLayoutArea(wallDimensions, wallThicknessInCentimeters));
            // The whole common-wall table is shown or collapsed as one unit, driven by the data's
            // flag.
            Visibility quVisibility = quWallDimensons.IsAtLeastOneCommonWallAvailable ? Visibility.Visible : Visibility.Collapsed;
            foreach (UIElement el in m_ctCommnonWalls)
            {
                el.Visibility = quVisibility;
            }
            // Hidden rather than Collapsed is used per cell, so hidden boxes keep their grid
            // space. Trace for heated width full, unheated not full: the first block hides the
            // heated width box and all unheated cells, and the second block's else shows the
            // heated check boxes and hides the unheated width box again because heated width is
            // full.
            for (int cbi = 0; cbi < m_cbCommonWalls.Length; cbi++)
            {
                QuestionWallDimensionInfoData wallDim = quWallDimensons.GetWallDimensionInfoByIndex(cbi);
                if(wallDim.commonWallsHeatedWidthFull)
                {
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility =           Visibility.Hidden;
                    m_cbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility =          Visibility.Hidden;
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility =          Visibility.Hidden;
                    m_cbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLHEIGHT].Visibility =         Visibility.Hidden;
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLHEIGHT].Visibility =         Visibility.Hidden;
                }
                else
                {
                    // When heated width is not full, its box is still hidden if the unheated part
                    // is marked full, since only one side can take the whole width.
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility       = this.GetVisibility(wallDim.commonWallsUnheatedWidthFull);
                    m_cbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility      = Visibility.Visible;
                    m_cbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLHEIGHT].Visibility     = Visibility.Visible;
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLHEIGHT].Visibility     = this.GetVisibility(wallDim.commonWallsUnheatedHeightFull);
                }
                // Mirror of the block above with heated and unheated swapped; it runs second, so
                // its assignments win where both blocks touch the same element.
                if(wallDim.commonWallsUnheatedWidthFull)
                {
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility =           Visibility.Hidden;
                    m_cbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility =             Visibility.Hidden;
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility =             Visibility.Hidden;
                    m_cbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLHEIGHT].Visibility =            Visibility.Hidden;
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLHEIGHT].Visibility =            Visibility.Hidden;
                }
                else
                {
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLUNHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility     = this.GetVisibility(wallDim.commonWallsHeatedWidthFull);
                    m_cbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLWIDTH].Visibility        = Visibility.Visible;
                    m_cbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLHEIGHT].Visibility       = Visibility.Visible;
                    m_tbCommonWalls[cbi][CtQuestionWallDimensions.COLHEATED + CtQuestionWallDimensions.COLHEIGHT].Visibility       = this.GetVisibility(wallDim.commonWallsHeatedHeightFull);
                }
            }
        }

        /// <summary>
        /// The guard ignores focus events that fire before the control finishes initialising.
        /// </summary>
        private void tbDimension_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.IsInitialized)
            {
                return;
            }
            CtHouseLayoutFormAbstract houseLayout = ctHouseLayoutOrientation.GetCurrentHouseLayout();
            QuestionWallDimensions quWallDimensons = (QuestionWallDimensions)this.QuestionData;
            // Text that does not parse leaves 0 in wallDims[i] before the layout derives the walls
            // that depend on wall i.
            double[] wallDims = quWallDimensons.GetWallDimensions();
            for (int i = 0; i < m_dimInputFields.Length; i++)
            {
                if (m_dimInputFields[i] == sender)
                {
                    double.TryParse((sender as TextBox).Text, out wallDims[i]);
                    // The layout returns a full set of lengths; only entries that differ from the
                    // current ones are written to the data and shown formatted in their boxes.
                    double[] calculatedDependendWalls = houseLayout.CalculateDependendWalls(i, wallDims);
                    for (int k = 0; k < calculatedDependendWalls.Length; k++)
                    {
                        if (calculatedDependendWalls[k] != wallDims[k])
                        {
                            quWallDimensons.SetWallDimension(k, calculatedDependendWalls[k]);
                            m_dimInputFields[k].Text = StringX.FormatTDF2(calculatedDependendWalls[k]);
                        }
                    }
                    return;
                }
            }
        }
        
        /// <summary>
        /// Highlights in the layout graphic the wall whose length box or any of its four
        /// common-wall boxes has focus, after clearing all marks.
        /// </summary>
        private void tbDimension_GotFocus(object sender, RoutedEventArgs e)
        {
            CtHouseLayoutFormAbstract houseLayout = ctHouseLayoutOrientation.GetCurrentHouseLayout();
            houseLayout.MarkAllWalls(false);
            // The bound is the layout's wall count, which must not exceed the eight rows held in
            // the arrays.
            for (int i = 0; i < houseLayout.GetWalls().Length; i++)
            {
                if(sender == m_dimInputFields[i])
                {
                    ctHouseLayoutOrientation.MarkWall(i, true);
                }
                else
                {
                    foreach (var item in m_tbCommonWalls[i])
                    {
                        if (sender == item)
                        {
                            ctHouseLayoutOrientation.MarkWall(i, true);
                        }
                    }
                }
            }
            // Only the focused length box's label gets the finished colour; focusing a common-wall
            // box leaves every label in the normal colour.
            for (int i = 0; i < m_lblInputFields.Length; i++)
            {
                m_lblInputFields[i].Foreground = sender == m_dimInputFields[i] ? CustomColors.InputFinished : CustomColors.InputOk;
            }
        }

        /// <summary>
        /// A label click highlights its wall and label as if its box had focus, without moving the
        /// keyboard focus; the null event args are never read by tbDimension_GotFocus.
        /// </summary>
        private void lbDimension_MouseUp(object sender, MouseButtonEventArgs e)
        {
            for (int i = 0; i < m_lblInputFields.Length; i++)
            {
                if (sender == m_lblInputFields[i])
                {
                    tbDimension_GotFocus(m_dimInputFields[i], null);
                    return;
                }
            }
        }

        /// <summary>
        /// Maps a clicked wall shape to its length box by position; walls beyond the eight boxes
        /// are ignored by the bounds check.
        /// </summary>
        private void ctWall_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CtHouseLayoutFormAbstract houseLayout = ctHouseLayoutOrientation.GetCurrentHouseLayout();
            CtWall[] walls = houseLayout.GetWalls();
            for (int i = 0; i < walls.Length; i++)
            {
                if (sender == walls[i] && i > -1 && i < m_dimInputFields.Length)
                {
                    m_dimInputFields[i].Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// A checked full box means no value is entered, so its text box is hidden while keeping
        /// its layout space.
        /// </summary>
        private Visibility GetVisibility(bool isChecked)
        {
            return isChecked ? Visibility.Hidden : Visibility.Visible;
        }

        /// <summary>
        /// Applies the current layout: sets WallCount, shows one row per wall and clears all
        /// lengths when the layout type changes.
        /// </summary>
        private void SetHouseLayout()
        {
            QuestionWallDimensions quWallDimensons = (QuestionWallDimensions)this.QuestionData;
            // WallCount is zeroed first and set again below from the new layout, 0 when there is
            // none.
            quWallDimensons.WallCount = 0;


            CtHouseLayoutFormAbstract newHouseLayout = ctHouseLayoutOrientation.GetCurrentHouseLayout();
            bool resetWallDimensions = false;
            if (newHouseLayout != null)
            {
                // Clearing happens only on a real change between two layouts; the first layout
                // applied keeps existing values, and a null layout keeps the remembered type.
                resetWallDimensions = m_curHouseLayoutType != HouseLayoutTypes.None && m_curHouseLayoutType != newHouseLayout.GetHouseLayoutFormType();
                m_curHouseLayoutType = newHouseLayout.GetHouseLayoutFormType();
            }

            quWallDimensons.WallCount = newHouseLayout != null ? newHouseLayout.GetWalls().Length : 0;

            for (int i = 0; i < m_rowInputFields.Length; i++)
            {
                m_rowInputFields[i].Visibility = i < quWallDimensons.WallCount ? Visibility.Visible : Visibility.Collapsed;
            }

            // The length boxes are blanked to formatted 0 before the stored dimensions are reset,
            // so screen and data stay in step.
            if (resetWallDimensions)
            {
                int len = quWallDimensons.GetWallDimensions().Length;
                for (int i = 0; i < len; i++)
                {
                    m_dimInputFields[i].Text = StringX.FormatTDF2(0);
                }
                quWallDimensons.ResetWallDimensions();
            }
            // The area reads 0 until the QuestionDataChanged run that follows this method in both
            // subscriptions recomputes it.
            this.rnCalculatedArea.Text = StringX.FormatTDF2(0);
        }
    }
}
