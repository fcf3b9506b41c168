/*
 * Provides the survey question for window areas on each compass side of the house, with one window
 * type per side. Four parallel arrays in South, West, North, East order link text boxes, labels
 * and compass directions. This links focusing a field, clicking its label and clicking a wall on
 * the orientation preview, and each of these highlights the same side. Validate checks that areas
 * and window types agree, then compares each side's window area with the summed wall area from the
 * module's geometry calculation, and posts a note to the wall dimensions question.
 * QuestionSurfacesWindow stores the areas and keeps each window type as a catalog key string,
 * while exposing a numeric catalog id for the combo boxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Prideno.Source.Controls.ModuleCommon.Kernel;
using Prideno.Source.Controls.ModuleSurvey.HouseLayout;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey
{
  /// <summary>
  /// Interaktionslogik für CtQuestionSurfacesWindow.xaml
  /// </summary>
  public partial class CtQuestionSurfacesWindow : CtAbstractQuestion
  {
    /// <summary>
    /// Index i of both arrays is the same direction as index i of the pointsOfCompass arrays built
    /// in Validate and the handlers; reordering either side breaks the mapping between walls,
    /// labels and fields.
    /// </summary>
    private readonly System.Windows.Controls.TextBox[] m_dirInputFields;
    private readonly System.Windows.Controls.Label[] m_lblInputFields;

    public CtQuestionSurfacesWindow(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.Windows, questionNumber, new QuestionSurfacesWindow())
    {
      this.InitializeComponent();

      this.m_dirInputFields = new[] { this.tbSouth, this.tbWest, this.tbNorth, this.tbEast };
      this.m_lblInputFields = new[] { this.lbSouth, this.lbWest, this.lbNorth, this.lbEast };

      // Each access to WindowTypeList builds a new dictionary from the catalog, so the four combo
      // boxes each get their own copy.
      this.cbSurfaceWindowSouthWindowType.ItemsSource = this.WindowTypeList;
      this.cbSurfaceWindowNorthWindowType.ItemsSource = this.WindowTypeList;
      this.cbSurfaceWindowWestWindowType.ItemsSource = this.WindowTypeList;
      this.cbSurfaceWindowEastWindowType.ItemsSource = this.WindowTypeList;

      this.ctHouseLayoutOrientation.Initialize(this);
      // Clicking a wall in the preview is routed to ctWall_MouseDown, which focuses the input for
      // that wall's direction.
      this.ctHouseLayoutOrientation.WallMouseDown += (sender, e) => this.ctWall_MouseDown(sender, e);
    }

    public override void ResetQuestionData()
    {
      this.QuestionData = new QuestionSurfacesWindow();
    }

    /// <summary>
    /// Erzeugt eine unabhängige Kopie des Objektes.
    /// </summary>
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
    {
      return new CtQuestionSurfacesWindow(moduleSurvey, this.QuestionNumber);
    }

    public override bool Validate(bool hasValidationRuleError)
    {
      // An error already reported by a validation rule makes the result invalid from the start;
      // the checks below can only turn it false.
      var isValid = !hasValidationRuleError;

      this.QuestionNote = null;

      var questionData = (QuestionSurfacesWindow)this.QuestionData;

      // Fenster in mind. einer Wand muss vorhanden sein
      if ((questionData.SurfaceWindowSouth <= 0) && (questionData.SurfaceWindowNorth <= 0) && (questionData.SurfaceWindowWest <= 0) && (questionData.SurfaceWindowEast <= 0))
      {
        // All four areas zero or negative means no window anywhere, which is rejected.
        isValid = false;
      }

      // Fenstertyp immer bei Fensterfläche benötigt!
      if ((questionData.SurfaceWindowSouth > 0) && (questionData.SurfaceWindowSouthWindowTypeId == 0))
      {
        // Each side needs its area and window type to agree: a positive area without a type (id 0)
        // fails, and so does a type with an area of exactly 0.
        isValid = false;
      }
      if ((questionData.SurfaceWindowSouth == 0) && (questionData.SurfaceWindowSouthWindowTypeId != 0))
      {
        isValid = false;
      }
      if ((questionData.SurfaceWindowNorth > 0) && (questionData.SurfaceWindowNorthWindowTypeId == 0))
      {
        isValid = false;
      }
      if ((questionData.SurfaceWindowNorth == 0) && (questionData.SurfaceWindowNorthWindowTypeId != 0))
      {
        isValid = false;
      }
      if ((questionData.SurfaceWindowWest > 0) && (questionData.SurfaceWindowWestWindowTypeId == 0))
      {
        isValid = false;
      }
      if ((questionData.SurfaceWindowWest == 0) && (questionData.SurfaceWindowWestWindowTypeId != 0))
      {
        isValid = false;
      }
      if ((questionData.SurfaceWindowEast > 0) && (questionData.SurfaceWindowEastWindowTypeId == 0))
      {
        isValid = false;
      }
      if ((questionData.SurfaceWindowEast == 0) && (questionData.SurfaceWindowEastWindowTypeId != 0))
      {
        isValid = false;
      }

      // Fensterflaeche muss kleiner oder gleich Wandflaeche sein
      if (isValid)
      {
        // The wall-area comparison runs only when the cheaper checks passed, because it needs the
        // module's full geometry calculation.
        var pointsOfCompass = new[] { PointsOfCompass.South, PointsOfCompass.West, PointsOfCompass.North, PointsOfCompass.East };
        var labels = this.ctHouseLayoutOrientation.GetPointsOfCompassLabels();
        var qud = (QuestionWallDimensions)this.FindQuestionDataByType(typeof(CtQuestionWallDimensions));
        var windows = new[] { questionData.SurfaceWindowSouth, questionData.SurfaceWindowWest, questionData.SurfaceWindowNorth, questionData.SurfaceWindowEast };
        // Geometry that is not valid makes the answer invalid without any note.
        var geometryData = this.ModuleSurvey.CalculateGeometryData();

        if (!geometryData.IsValid())
        {
          isValid = false;
        }

        if (isValid)
        {
          qud.GetWallDimensions();
          var errorNote = "";
          // Every side is checked so that all shortfalls go into one note, one line each.
          for (var i = 0; i < pointsOfCompass.Length; i++)
          {
            var indices = this.ctHouseLayoutOrientation.GetWallsIndicesByPointOfCompass(pointsOfCompass[i]);
            var sum = 0.0;
            foreach (var ind in indices)
            {
              sum += geometryData.surfaceWallsNormal[ind];
            }
            // The sum covers only the normal wall surfaces facing this direction. For example,
            // south walls of 5 and 4 give 9; a south window area of 12 exceeds it and fails.
            if (sum < windows[i])
            {
              // Only the first failing direction is highlighted on the preview; later failures
              // only add text.
              if (isValid)
              {
                isValid = false;
                this.ctHouseLayoutOrientation.MarkAllWalls(false);
                this.ctHouseLayoutOrientation.MarkWallsByPointOfCompass(pointsOfCompass[i], true);
              }
              // The resource text is a format string filled with the window area, the direction
              // label and the available wall area, each with two decimals.
              errorNote += (string.IsNullOrEmpty(errorNote) ? "" : "\n") + string.Format(this.rsErrorWindows.Text, windows[i].FormatDF2(), labels[i], sum.FormatDF2());
            }
          }
          if (!string.IsNullOrEmpty(errorNote))
          {
            // The note is attached to the wall dimensions question, because enlarging walls is one
            // way to resolve the conflict; this question's own note was cleared at the start.
            this.SetQuestionNote(typeof(CtQuestionWallDimensions), errorNote);
          }
        }
      }

      return isValid;
    }

    public override void QuestionDataChanged()
    {
      var questionData = (QuestionSurfacesWindow)this.QuestionData;

      var sum = questionData.SurfaceWindowSouth + questionData.SurfaceWindowNorth + questionData.SurfaceWindowWest + questionData.SurfaceWindowEast;
      // The displayed total is the plain sum of the four areas and updates on every data change.
      this.lbSum.Content = sum.FormatTDF2();
    }

    private void tbSurface_GotFocus(object sender, System.Windows.RoutedEventArgs e)
    {
      var pointsOfCompass = new[] { PointsOfCompass.South, PointsOfCompass.West, PointsOfCompass.North, PointsOfCompass.East };
      for (var i = 0; i < pointsOfCompass.Count(); i++)
      {
        // Marks the walls of the focused field's direction and unmarks all others, so only one
        // side stays highlighted.
        this.ctHouseLayoutOrientation.MarkWallsByPointOfCompass(pointsOfCompass[i], sender == this.m_dirInputFields[i]);
      }
      for (var i = 0; i < this.m_lblInputFields.Length; i++)
      {
        // The label of the focused field turns YellowGreen and all other labels return to black.
        this.m_lblInputFields[i].Foreground = (sender == this.m_dirInputFields[i] ? Brushes.YellowGreen : Brushes.Black);
      }
      FocusX.Focus(sender as UIElement);
    }

    private void lbSurface_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      for (var i = 0; i < this.m_lblInputFields.Length; i++)
      {
        if (sender == this.m_lblInputFields[i])
        {
          // A label click reuses the focus handler with the matching text box; the event arguments
          // are unused there, so null is passed.
          this.tbSurface_GotFocus(this.m_dirInputFields[i], null);
          return;
        }
      }
    }

    private void ctWall_MouseDown(object sender, MouseButtonEventArgs e)
    {
      var pointsOfCompass = new[] { PointsOfCompass.South, PointsOfCompass.West, PointsOfCompass.North, PointsOfCompass.East };
      this.ctHouseLayoutOrientation.GetCurrentHouseLayout();
      // Finds the direction whose walls include the clicked wall and focuses its text box; a wall
      // that matches no direction is ignored.
      for (var i = 0; i < pointsOfCompass.Count(); i++)
      {
        var walls = this.ctHouseLayoutOrientation.GetWallsByPointOfCompass(pointsOfCompass[i]);
        foreach (var wall in walls)
        {
          if (wall == sender)
          {
            this.m_dirInputFields[i].Focus();
            return;
          }
        }
      }
    }

    public IDictionary WindowTypeList
    {
      get
      {
        // Keys are catalog PartIds, which match the ids stored through the ...WindowTypeId
        // properties. Dictionary.Add throws if the catalog returns the same PartId twice.
        var partsCatalogItems = PartsCatalog.GetInstance().GetByPartType(PartTypes.WindowTypes);
        var idictionary = new Dictionary<int, string>();
        foreach (var partsCatalogItem in partsCatalogItems)
        {
          idictionary.Add(partsCatalogItem.PartId, partsCatalogItem.Description);
        }

        return idictionary;
      }
    }
  }

  public class QuestionSurfacesWindow : AbstractQuestionData
  {
    /// <summary>
    /// Window areas per side; each direction is read and written on its own.
    /// </summary>
    private double m_surfaceWindowSouth;
    private double m_surfaceWindowNorth;
    private double m_surfaceWindowWest;
    private double m_surfaceWindowEast;
    /// <summary>
    /// Window types are stored as catalog key strings, and an empty string means no type is chosen.
    /// </summary>
    private string m_surfaceWindowSouthWindowType = "";
    private string m_surfaceWindowNorthWindowType = "";
    private string m_surfaceWindowWestWindowType = "";
    private string m_surfaceWindowEastWindowType = "";

    public double SurfaceWindowSouth
    {
      get
      {
        return this.m_surfaceWindowSouth;
      }
      set
      {
        this.m_surfaceWindowSouth = value;
        this.OnPropertyChanged("SurfaceWindowSouth");
      }
    }

    public double SurfaceWindowNorth
    {
      get
      {
        return this.m_surfaceWindowNorth;
      }
      set
      {
        this.m_surfaceWindowNorth = value;
        this.OnPropertyChanged("SurfaceWindowNorth");
      }
    }

    public double SurfaceWindowWest
    {
      get
      {
        return this.m_surfaceWindowWest;
      }
      set
      {
        this.m_surfaceWindowWest = value;
        this.OnPropertyChanged("SurfaceWindowWest");
      }
    }

    public double SurfaceWindowEast
    {
      get
      {
        return this.m_surfaceWindowEast;
      }
      set
      {
        this.m_surfaceWindowEast = value;
        this.OnPropertyChanged("SurfaceWindowEast");
      }
    }

    /// <summary>
    /// Excluded from XML serialization; only the key string is saved, and this id is derived from
    /// it through the catalog.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public int SurfaceWindowSouthWindowTypeId
    {
      get
      {
        // An empty key maps to id 0, which Validate treats as no window type.
        return String.IsNullOrEmpty(this.m_surfaceWindowSouthWindowType) ? 0 : PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WindowTypes, this.m_surfaceWindowSouthWindowType).PartId;
      }
      set
      {
        // The setter stores the catalog key for the given id and raises a change only for the id
        // property, not for SurfaceWindowSouthWindowType.
        this.m_surfaceWindowSouthWindowType = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, value).Key;
        this.OnPropertyChanged("SurfaceWindowSouthWindowTypeId");
      }
    }
    /// <summary>
    /// This string form is the one serialized; setting it raises a change only under its own
    /// property name.
    /// </summary>
    public string SurfaceWindowSouthWindowType
    {
      get
      {
        return this.m_surfaceWindowSouthWindowType;
      }
      set
      {
        this.m_surfaceWindowSouthWindowType = value;
        this.OnPropertyChanged("SurfaceWindowSouthWindowType");
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public int SurfaceWindowNorthWindowTypeId
    {
      get
      {
        return String.IsNullOrEmpty(this.m_surfaceWindowNorthWindowType) ? 0 : PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WindowTypes, this.m_surfaceWindowNorthWindowType).PartId;
      }
      set
      {
        this.m_surfaceWindowNorthWindowType = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, value).Key;
        this.OnPropertyChanged("SurfaceWindowNorthWindowTypeId");
      }
    }
    public string SurfaceWindowNorthWindowType
    {
      get
      {
        return this.m_surfaceWindowNorthWindowType;
      }
      set
      {
        this.m_surfaceWindowNorthWindowType = value;
        this.OnPropertyChanged("SurfaceWindowNorthWindowType");
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public int SurfaceWindowWestWindowTypeId
    {
      get
      {
        return String.IsNullOrEmpty(this.m_surfaceWindowWestWindowType) ? 0 : PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WindowTypes, this.m_surfaceWindowWestWindowType).PartId;
      }
      set
      {
        this.m_surfaceWindowWestWindowType = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, value).Key;
        this.OnPropertyChanged("SurfaceWindowWestWindowTypeId");
      }
    }
    public string SurfaceWindowWestWindowType
    {
      get
      {
        return this.m_surfaceWindowWestWindowType;
      }
      set
      {
        this.m_surfaceWindowWestWindowType = value;
        this.OnPropertyChanged("SurfaceWindowWestWindowType");
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public int SurfaceWindowEastWindowTypeId
    {
      get
      {
        return String.IsNullOrEmpty(this.m_surfaceWindowEastWindowType) ? 0 : PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WindowTypes, this.m_surfaceWindowEastWindowType).PartId;
      }
      set
      {
        this.m_surfaceWindowEastWindowType = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, value).Key;
        this.OnPropertyChanged("SurfaceWindowEastWindowTypeId");
      }
    }
    public string SurfaceWindowEastWindowType
    {
      get
      {
        return this.m_surfaceWindowEastWindowType;
      }
      set
      {
        this.m_surfaceWindowEastWindowType = value;
        this.OnPropertyChanged("SurfaceWindowEastWindowType");
      }
    }
  }
}
