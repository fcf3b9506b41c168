/*
 * Collects dormer window lengths and counts for each compass direction and checks each direction's
 * length against the summed wall lengths from the wall-dimensions question. The three field arrays
 * are indexed South, West, North, East, the same order as every local po array,
 * GetDormerWindowLengths and CalculateWallLengthOfPointsOfCompass, so index i names one direction
 * throughout. The embedded house layout control links walls and inputs both ways. Clicking a wall
 * focuses its length field, and focusing a field highlights that direction's walls and label. A
 * layout or orientation change hides the rows of directions a gable faces. Validate first
 * auto-corrects counts, then fails when no length is entered, a count is missing, or a length
 * exceeds its walls, marking the field and setting a note.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prideno.Source.Controls.ModuleSurvey.HouseLayout;
using Prideno.Source.Controls.ModuleSurvey.HouseLayoutOrientation;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Utility.Validator;
using System.Linq;
using System.Windows.Media;
using System.Reflection;

namespace Prideno.Source.Controls.ModuleSurvey {
  // ------------------------------------------------
  // class CtQuestionDormerWindows
  // user control for question dormer windows
  // ------------------------------------------------
  public partial class CtQuestionDormerWindows : CtAbstractQuestion {
    // ------------------------------------------------
    //  internal vars
    // ------------------------------------------------
    TextBox[] m_lenInputFields;
    /// <summary>
    /// Count fields share the South, West, North, East index order of the length fields and labels.
    /// </summary>
    TextBox[] m_cntInputFields;
    /// <summary>
    /// Labels are compared by reference in lbDirection_MouseUp and recoloured in
    /// tbInputField_GotFocus, so their position must match the input arrays.
    /// </summary>
    Label[] m_lblInputFields;

    // ------------------------------------------------
    //  constructors
    // ------------------------------------------------
    public CtQuestionDormerWindows(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.Dimensions, questionNumber, new QuestionDormerWindows()) {

      // Init control
      InitializeComponent();

      // Init Inputfields
      m_lenInputFields = new TextBox[] { this.tbSouthLength, this.tbWestLength, this.tbNorthLength, this.tbEastLength };
      m_cntInputFields = new TextBox[] { this.tbSouthCount, this.tbWestCount, this.tbNorthCount, this.tbEastCount };
      m_lblInputFields = new Label[] { this.lbSouth, this.lbWest, this.lbNorth, this.lbEast };


      // Init HouseLayoutOrientation  
      this.ctHouseLayoutOrientation.Initialize(this);
      // The wrapper lambda routes wall clicks from the layout control into ctWall_MouseDown, which
      // turns the clicked wall into the matching length field.
      this.ctHouseLayoutOrientation.WallMouseDown += (sender, e) => {
        this.ctWall_MouseDown(sender, e);
      };

      // Init Gable Restrictions
      this.ctHouseLayoutOrientation.LayoutOrOrientationChange += (sender, e) => {
        // The roof style is re-read on every layout or orientation change, so the visible rows
        // follow the current gable direction.
        this.SetGableRestrictions();
      };


      // Init Dependencies
      this.TriggerQuestionDataChangedByQuestions(new Type[] {
        typeof(CtQuestionWallDimensions),
      });
    }

    /// <summary>
    /// A fresh data object clears the available flag and zeroes all eight lengths and counts.
    /// </summary>
    public override void ResetQuestionData() {
      this.QuestionData = new QuestionDormerWindows();
    }
    // ------------------------------------------------
    //  Clone yourself
    // ------------------------------------------------
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
      // create new instance
      return new CtQuestionDormerWindows(moduleSurvey, QuestionNumber);
    }

    // ------------------------------------------------
    //  Validate question data
    // ------------------------------------------------
    public override bool Validate(bool hasValidationRuleError) {
      // local vars
      bool bRet = !hasValidationRuleError;

      // reset markers
      if (!ValidationHelper.ResetValidationErrorMarker(m_lenInputFields)) {
        // Only the length fields are reset, since they are the only fields that receive a marker
        // later in this method.
        bRet = false;
      }

      // ensure state
      this.QuestionNote = null;
      QuestionDormerWindows q = (QuestionDormerWindows)QuestionData;

      // in case of no dormer window available
      if (!q.IsDormerWindowAvailable) {
        // When no dormer is available, all checks are skipped and any stored lengths and counts
        // are kept unchanged.
        return bRet;
      }


      // When dormers are available, the check fails only if all four lengths are exactly 0.0.
      // Validation continues afterwards so the per-direction markers are still set.
      if (q.DormerWindowSouthLength == 0.0 &&
          q.DormerWindowWestLength == 0.0 &&
          q.DormerWindowNorthLength == 0.0 &&
          q.DormerWindowEastLength == 0.0
      ) {
        bRet = false;
      }

      // Autocorrect Input data
      // mainly use case: user inputs length without count 
      AutoCorrectData(this.tbSouthCount, q.DormerWindowSouthLength, q.DormerWindowSouthCount, q, PointsOfCompass.South);
      // The calls run in South, North, West, East order, but each passes its own direction, so the
      // order does not affect the result.
      AutoCorrectData(this.tbNorthCount, q.DormerWindowNorthLength, q.DormerWindowNorthCount, q, PointsOfCompass.North);
      AutoCorrectData(this.tbWestCount, q.DormerWindowWestLength, q.DormerWindowWestCount, q, PointsOfCompass.West);
      AutoCorrectData(this.tbEastCount, q.DormerWindowEastLength, q.DormerWindowEastCount, q, PointsOfCompass.East);

      // These checks read q again after the auto-correction, so they see the counts it may have
      // just written.
      if (q.DormerWindowSouthLength > 0.0 && q.DormerWindowSouthCount < 1) { bRet = false; }
      if (q.DormerWindowNorthLength > 0.0 && q.DormerWindowNorthCount < 1) { bRet = false; }
      if (q.DormerWindowWestLength > 0.0 && q.DormerWindowWestCount < 1) { bRet = false; }
      if (q.DormerWindowEastLength > 0.0 && q.DormerWindowEastCount < 1) { bRet = false; }


      // compare with wall dimensions
      double[] dimensions = CalculateWallLengthOfPointsOfCompass();
      // Both arrays use South, West, North, East order, so dormerLengths[i] and dimensions[i]
      // describe the same direction.
      double[] dormerLengths = q.GetDormerWindowLengths();

      // Messages are joined with a newline and the first one has no leading separator. Example:
      // South and East both too long gives "msgSouth\nmsgEast".
      string msgWarnings = "";
      for (int i = 0; i < dimensions.Length; i++) {
        if (dormerLengths[i] > dimensions[i]) {

          bRet = false;

          // The resource text receives the dormer length, the direction label and the wall sum,
          // each formatted by FormatDF2. Example: a South dormer of 12.5 against South walls
          // summing 10 fails here.
          string msg = string.Format(
            this.rsDormerWindowsLength.Text,
            StringX.FormatDF2(dormerLengths[i]),
            this.m_lblInputFields[i].Content,
            StringX.FormatDF2(dimensions[i])
          );

          ValidationHelper.SetValidationErrorMarker(this.m_lenInputFields[i], msg);

          msgWarnings += (string.IsNullOrEmpty(msgWarnings) ? "" : "\n") + msg;
        }
      }

      if (!string.IsNullOrEmpty(msgWarnings)) {
        // The combined text of all too-long directions is attached as a single note together with
        // the wall-dimensions question type.
        this.SetQuestionNote(typeof(CtQuestionWallDimensions), msgWarnings);
      }
      return bRet;
    }

    // ------------------------------------------------
    //  notice a question data changed event
    //  and update visuals depending on them 
    // ------------------------------------------------
    public override void QuestionDataChanged()
    {
      // typeswitch on question
      QuestionDormerWindows q = (QuestionDormerWindows)QuestionData;
      // Hidden keeps the panel's layout space, so the control does not change size when dormers
      // are switched off.
      stDormerWindows.Visibility = (q.IsDormerWindowAvailable) ? Visibility.Visible : Visibility.Hidden;
    }

    // ------------------------------------------------
    //  Eventhandler
    // ------------------------------------------------
    private void tbLength_GotFocus(object sender, RoutedEventArgs e) {
      // Each handler passes its own field array, so the sender is compared against the set it
      // belongs to.
      this.tbInputField_GotFocus(sender, m_lenInputFields);
    }
    private void tbCount_GotFocus(object sender, RoutedEventArgs e) {
      this.tbInputField_GotFocus(sender, m_cntInputFields);
    }
    private void lbDirection_MouseUp(object sender, MouseButtonEventArgs e) {
      // mouse up on label will focus its input
      for (int i = 0; i < this.m_lblInputFields.Length; i++)
      {
        if (sender == this.m_lblInputFields[i]) {
          // The label's length field is passed as sender with null event args, which
          // tbLength_GotFocus does not read, giving the same highlight and focus as a direct
          // focus.
          this.tbLength_GotFocus(this.m_lenInputFields[i], null);
          return;
        }
      }
    }

    /// <summary>
    /// Searches each direction's walls for the clicked wall by reference and focuses the length
    /// field at that index. The first match wins, and a wall in no direction does nothing.
    /// </summary>
    private void ctWall_MouseDown(object sender, MouseButtonEventArgs e) {
      PointsOfCompass[] po = new PointsOfCompass[] {
        PointsOfCompass.South,
        PointsOfCompass.West,
        PointsOfCompass.North,
        PointsOfCompass.East
      };

      // get layout
      CtHouseLayoutFormAbstract house = this.ctHouseLayoutOrientation.GetCurrentHouseLayout();

      for (int i = 0; i < po.Count(); i++) {
        CtWall[] walls = this.ctHouseLayoutOrientation.GetWallsByPointOfCompass(po[i]);
        foreach (CtWall wall in walls) {
          if (wall == sender) {
            this.m_lenInputFields[i].Focus();
            return;
          }
        }
      }
    }


    // ------------------------------------------------
    //  Helper
    // ------------------------------------------------

    private void tbInputField_GotFocus(object sender, TextBox[] inputFields) {

      // gebäudehülle markieren
      PointsOfCompass[] po = new PointsOfCompass[] {
        PointsOfCompass.South,
        PointsOfCompass.West,
        PointsOfCompass.North,
        PointsOfCompass.East
      };

      for (int i = 0; i < po.Count(); i++) {
        // Every direction is marked, with true only for the one whose field is the sender, so the
        // previous highlight is cleared in the same pass.
        this.ctHouseLayoutOrientation.MarkWallsByPointOfCompass(po[i], (sender == inputFields[i]));
      }

      for (int i = 0; i < this.m_lblInputFields.Length; i++) {
        // The focused direction's label turns YellowGreen and the others go back to Black.
        this.m_lblInputFields[i].Foreground = (sender == inputFields[i]) ? Brushes.YellowGreen : Brushes.Black;
      }

      // focus
      FocusX.Focus(sender as UIElement);
    }



    /// <summary>
    /// Builds one summed wall length per direction from the wall-dimensions data. Example: if South
    /// maps to wall indices {0, 2} with lengths 4.0 and 6.0, result[0] becomes 10.0.
    /// </summary>
    private double[] CalculateWallLengthOfPointsOfCompass() {
      PointsOfCompass[] po = new PointsOfCompass[] {
        PointsOfCompass.South,
        PointsOfCompass.West,
        PointsOfCompass.North,
        PointsOfCompass.East
      };

      // New double arrays start at zero, so a direction with no walls sums to 0.0, and any
      // positive dormer length there fails validation.
      double[] result = new double[po.Length];

      QuestionWallDimensions qwd = (QuestionWallDimensions)this.FindQuestionDataByType(typeof(CtQuestionWallDimensions));
      double[] wallDimensions = qwd.GetWallDimensions();

      // get layout
      CtHouseLayoutFormAbstract house = this.ctHouseLayoutOrientation.GetCurrentHouseLayout();
      CtWall[] walls = house.GetWalls();

      // calculate surface length  
      for (int i = 0; i < po.Count(); i++) {
        int[] indices = this.ctHouseLayoutOrientation.GetWallsIndicesByPointOfCompass(po[i]);

        foreach (int ix in indices) {
          // Indices from the orientation control are used directly as positions in the
          // wall-dimensions array, so both must number the walls alike.
          result[i] += wallDimensions[ix];
        }
      }
      return result;
    }

    /// <summary>
    /// Keeps count consistent with length for one direction and writes the corrected value to both
    /// the text box and the data. Example: length 3.2 with count 0 becomes count 1; length 0 with
    /// count 2 becomes count 0. Returns the resulting count.
    /// </summary>
    private int AutoCorrectData(TextBox tbInput, double dataLength, int dataCount, QuestionDormerWindows questionData, PointsOfCompass pointsOfCompass) {

      if (dataLength > 0.0 && dataCount < 1) {
        // The assignment inside the expression updates dataCount and the shown text in one step,
        // so the stored value and the field agree.
        tbInput.Text = (dataCount = 1).ToString();
        questionData.SetDormerWindowCount(pointsOfCompass, dataCount);
      } else if (dataLength <= 0.0 && dataCount != 0) {
        tbInput.Text = (dataCount = 0).ToString();
        questionData.SetDormerWindowCount(pointsOfCompass, dataCount);
      }

      return dataCount;
    }
    /// <summary>
    /// Rows 1 to 4 of gdDormerWindows are taken to be South, West, North, East in that order. A row
    /// is collapsed when a gable faces that direction for the current roof style. Afterwards all
    /// wall highlights are removed.
    /// </summary>
    private void SetGableRestrictions() {
      RoofStyles roofStyle = ((QuestionRoofStyle)this.FindQuestionDataByType(typeof(CtQuestionRoofStyle))).RoofStyle;

      // mark input fields visible/invisible
      int ix = 0;
      PointsOfCompass[] po = new PointsOfCompass[] {
        PointsOfCompass.South,
        PointsOfCompass.West,
        PointsOfCompass.North,
        PointsOfCompass.East
      };

      foreach (PointsOfCompass p in po) {
          // ix + 1 skips grid row 0, so the rows touched are 1 to 4 only.
          GridX.SetRowVisibility(
            this.gdDormerWindows,
            ix + 1,
            (this.ctHouseLayoutOrientation.IsGableHeadingToPointsOfCompass(p, roofStyle) ? Visibility.Collapsed : Visibility.Visible));
        ix++;
      }  

      // remove masking on walls
      this.ctHouseLayoutOrientation.MarkAllWalls(false); 
    }
  }


  // ------------------------------------------------
  // class QuestionDormerWindows
  // question data
  // ------------------------------------------------
  public class QuestionDormerWindows : AbstractQuestionData {
    // ------------------------------------------------
    //  vars
    // ------------------------------------------------
    private bool m_isDormerWindowAvailable;
    /// <summary>
    /// All lengths and counts start at zero, which Validate reads as no dormer window in that
    /// direction.
    /// </summary>
    private double m_dormerWindowSouthLength = 0.0;
    private double m_dormerWindowNorthLength = 0.0;
    private double m_dormerWindowWestLength = 0.0;
    private double m_dormerWindowEastLength = 0.0;
    private int m_dormerWindowSouthCount = 0;
    private int m_dormerWindowNorthCount = 0;
    private int m_dormerWindowWestCount = 0;
    private int m_dormerWindowEastCount = 0;

    // ------------------------------------------------
    //  choose data by point of compass region
    // ------------------------------------------------
    public double[] GetDormerWindowLengths() {
      // Returns the lengths in South, West, North, East order, not declaration order, to match the
      // control's field arrays.
      return new double[] {
          this.DormerWindowSouthLength,
          this.DormerWindowWestLength,
          this.DormerWindowNorthLength,
          this.DormerWindowEastLength
        };
    }

    /// <summary>
    /// Builds a property name from the enum name, for example South gives "DormerWindowSouthCount",
    /// and sets it through reflection so the property's change notification still fires. If no
    /// property has that name, the call does nothing.
    /// </summary>
    public void SetDormerWindowCount(PointsOfCompass pointsOfCompass, int value) {
      PropertyInfo pi = typeof(QuestionDormerWindows).GetProperty("DormerWindow" + pointsOfCompass.ToString() + "Count");
      if (null != pi) {
        pi.SetValue(this, value, null);
      }
    }

    /// <summary>
    /// Same lookup as SetDormerWindowCount for the length properties; an unmatched name is silently
    /// ignored.
    /// </summary>
    public void SetDormerWindowLength(PointsOfCompass pointsOfCompass, double value) {
      PropertyInfo pi = typeof(QuestionDormerWindows).GetProperty("DormerWindow" + pointsOfCompass.ToString() + "Length");
      if (null != pi) {
        pi.SetValue(this, value, null);
      }
    }

    // ------------------------------------------------
    //  property accesser
    // ------------------------------------------------
    public bool IsDormerWindowAvailable {
      get {
        return m_isDormerWindowAvailable;
      }
      set {
        // Each setter in this class stores the value and then raises a notification carrying its
        // own property name, even if the value did not change.
        m_isDormerWindowAvailable = value;
        OnPropertyChanged("IsDormerWindowAvailable");
      }
    }

    public double DormerWindowSouthLength {
      get {
        return m_dormerWindowSouthLength;
      }
      set {
        m_dormerWindowSouthLength = value;
        OnPropertyChanged("DormerWindowSouthLength");
      }
    }

    public double DormerWindowNorthLength {
      get {
        return m_dormerWindowNorthLength;
      }
      set {
        m_dormerWindowNorthLength = value;
        OnPropertyChanged("DormerWindowNorthLength");
      }
    }

    public double DormerWindowWestLength {
      get {
        return m_dormerWindowWestLength;
      }
      set {
        m_dormerWindowWestLength = value;
        OnPropertyChanged("DormerWindowWestLength");
      }
    }


    public double DormerWindowEastLength {
      get {
        return m_dormerWindowEastLength;
      }
      set {
        m_dormerWindowEastLength = value;
        OnPropertyChanged("DormerWindowEastLength");
      }
    }


    public int DormerWindowSouthCount {
      get {
        return m_dormerWindowSouthCount;
      }
      set {
        m_dormerWindowSouthCount = value;
        OnPropertyChanged("DormerWindowSouthCount");
      }
    }


    public int DormerWindowNorthCount {
      get {
        return m_dormerWindowNorthCount;
      }
      set {
        m_dormerWindowNorthCount = value;
        OnPropertyChanged("DormerWindowNorthCount");
      }
    }


    public int DormerWindowWestCount {
      get {
        return m_dormerWindowWestCount;
      }
      set {
        m_dormerWindowWestCount = value;
        OnPropertyChanged("DormerWindowWestCount");
      }
    }


    public int DormerWindowEastCount {
      get {
        return m_dormerWindowEastCount;
      }
      set {
        m_dormerWindowEastCount = value;
        OnPropertyChanged("DormerWindowEastCount");
      }
    }
  }
}
