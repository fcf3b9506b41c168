/*
 * Provides the survey question in which the user picks the house floor plan (R, L or U form) and,
 * for roofs that have gables, a gable type for that form. QuestionDataChanged reads the roof style
 * stored by the CtQuestionRoofStyle question and marks the walls of the selected plan preview. It
 * then creates, reuses or removes the form-specific gable sub-control. Validate uses the same
 * sub-control to check the gable choice, and it enables or disables several dependent questions
 * depending on the outcome. QuestionHouseLayout holds the chosen layout and one gable type per
 * form, and raises a property change on every set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Controls.ModuleSurvey.HouseLayout;

namespace Prideno.Source.Controls.ModuleSurvey
{
  /// <summary>
  /// Interaktionslogik für CtQuestionHouseLayout.xaml
  /// </summary>
  public partial class CtQuestionHouseLayout : CtAbstractQuestion
  {
    /// <summary>
    /// The gable sub-control currently placed in spGableTypes, or null when none is shown;
    /// ShowGables, HideGables and DisposeGables all read and reset it.
    /// </summary>
    private CtHouseLayoutFormGableAbstract m_ctGableTypes;

    public CtQuestionHouseLayout(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.RoofAndBuildingStyle, questionNumber, new QuestionHouseLayout())
    {
      this.InitializeComponent();

      // Ties this question to the roof style question, since the gable display and validation here
      // depend on the roof style chosen there.
      this.TriggerQuestionDataChangedByQuestions(typeof(CtQuestionRoofStyle));
    }

    public override void ResetQuestionData()
    {
      this.QuestionData = new QuestionHouseLayout();
    }

    /// <summary>
    /// Erzeugt eine unabhängige Kopie des Objektes.
    /// </summary>
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
    {
      // The copy is built through the constructor, so it starts with a new, empty
      // QuestionHouseLayout rather than this instance's answers.
      return new CtQuestionHouseLayout(moduleSurvey, this.QuestionNumber);
    }

    public override void QuestionDataChanged()
    {
      var questionData = (QuestionHouseLayout)this.QuestionData;
      
      var roofStyle = ((QuestionRoofStyle)this.FindQuestionDataByType(typeof(CtQuestionRoofStyle))).RoofStyle;

      var houseLayoutType = questionData.HouseLayoutType;

      // Exactly one of the three previews is marked when a form is chosen; with None all three are
      // unmarked.
      this.ctHouseLayoutR.MarkAllWalls(houseLayoutType == HouseLayoutTypes.FormR);
      this.ctHouseLayoutL.MarkAllWalls(houseLayoutType == HouseLayoutTypes.FormL);
      this.ctHouseLayoutU.MarkAllWalls(houseLayoutType == HouseLayoutTypes.FormU);

      // A flat roof or a missing layout leaves nothing to choose, so the gable control is removed
      // entirely instead of being hidden and kept.
      if ((roofStyle != RoofStyles.FlatRoof) && (questionData.HouseLayoutType != HouseLayoutTypes.None))
      {
        this.ShowGables(questionData, roofStyle);
      }
      else
      {
        this.HideGables();
      }
    }

    public override bool Validate(bool hasValidationRuleError)
    {
      QuestionHouseLayout questionData = null;
      var valid = true;

      try
      {
        questionData = (QuestionHouseLayout)this.QuestionData;
        var roofStyle = ((QuestionRoofStyle)this.FindQuestionDataByType(typeof(CtQuestionRoofStyle))).RoofStyle;

        if (questionData.HouseLayoutType == HouseLayoutTypes.None)
        {
          valid = false;
        }

        // For these three roof styles a gable choice is required; ShowGables returns the
        // sub-control's DisplayGables result, and false means no usable choice.
        if ((roofStyle == RoofStyles.CoupleCloseRoof) || (roofStyle == RoofStyles.HipRoof) || (roofStyle == RoofStyles.FlatRoofTilted))
        {
          if (!this.ShowGables(questionData, roofStyle))
          {
            valid = false;
          }
        }

        return valid;
      }
      finally
      {
        // This runs in finally so the dependent questions are updated even if the casts or lookups
        // above throw; they are disabled whenever this answer is invalid.
        this.DisableQuestionByType(typeof(CtQuestionHouseOrientation), !valid);
        this.DisableQuestionByType(typeof(CtQuestionSurfacesWindow), !valid);
        this.DisableQuestionByType(typeof(CtQuestionWallDimensions), !valid);
        this.DisableQuestionByType(typeof(CtQuestionHeatingDeviceSolar), !valid);
        // Because && binds tighter than ||, dormer windows are disabled when the answer is
        // invalid, or when a form is chosen and that form's own gable type is still None; for
        // example, FormL with GableTypeL None.
        this.DisableQuestionByType(typeof(CtQuestionDormerWindows),
          (!valid
          || (questionData.HouseLayoutType != HouseLayoutTypes.None)
          && ((questionData.HouseLayoutType == HouseLayoutTypes.FormR && questionData.GableTypeR == GableTypes.None)
          || (questionData.HouseLayoutType == HouseLayoutTypes.FormL && questionData.GableTypeL == GableTypes.None)
          || (questionData.HouseLayoutType == HouseLayoutTypes.FormU && questionData.GableTypeU == GableTypes.None))));
      }

    }

    protected override void HandleRadioButtonA_Click(string enumValue)
    {
      // Enum.Parse throws if the radio button's value is not a HouseLayoutTypes name. The property
      // setter raises the change notification that leads to QuestionDataChanged.
      var value = (HouseLayoutTypes)Enum.Parse(typeof(HouseLayoutTypes), enumValue);
      ((QuestionHouseLayout)this.QuestionData).HouseLayoutType = value;
    }

    private bool ShowGables(QuestionHouseLayout questionData, RoofStyles roofStyle)
    {
      switch (questionData.HouseLayoutType)
      {
        case HouseLayoutTypes.FormR:
          // The sub-control is replaced only when its type differs from the chosen form, so
          // repeated calls keep the existing control and its state.
          if (!(this.m_ctGableTypes is CtHouseLayoutFormRGable))
          {
            this.DisposeGables();
            this.spGableTypes.Children.Add(this.m_ctGableTypes = new CtHouseLayoutFormRGable(questionData));
          }
          break;
        case HouseLayoutTypes.FormL:
          if (!(this.m_ctGableTypes is CtHouseLayoutFormLGable))
          {
            this.DisposeGables();
            this.spGableTypes.Children.Add(this.m_ctGableTypes = new CtHouseLayoutFormLGable(questionData));
          }
          break;
        case HouseLayoutTypes.FormU:
          if (!(this.m_ctGableTypes is CtHouseLayoutFormUGable))
          {
            this.DisposeGables();
            this.spGableTypes.Children.Add(this.m_ctGableTypes = new CtHouseLayoutFormUGable(questionData));
          }
          break;
      }
      // When no case matched (layout None), an existing control is kept; only when there is none
      // is the area hidden and false returned.
      if (this.m_ctGableTypes != null)
      {
        this.gdGableTypes.Visibility = Visibility.Visible;
        return this.m_ctGableTypes.DisplayGables(roofStyle);
      }

      // else
      this.HideGables();
      return false;
    }

    private void HideGables()
    {
      this.gdGableTypes.Visibility = Visibility.Collapsed;
      this.DisposeGables();
    }

    private void DisposeGables()
    {
      if (this.m_ctGableTypes != null)
      {
        // The control is removed from the panel before it is disposed, and the field is nulled so
        // that the next ShowGables builds a fresh one.
        this.spGableTypes.Children.Clear();
        this.m_ctGableTypes.Dispose();
        this.m_ctGableTypes = null;
      }
    }
  }
  
  /// <summary>
  /// Holds the answer to this question; the three gable types persist independently, so switching
  /// forms keeps each form's earlier choice.
  /// </summary>
  public class QuestionHouseLayout : AbstractQuestionData
  {
    private HouseLayoutTypes m_houseLayoutType;
    public HouseLayoutTypes HouseLayoutType
    {
      get
      {
        return this.m_houseLayoutType;
      }
      set
      {
        this.m_houseLayoutType = value;
        this.OnPropertyChanged("HouseLayoutType");
      }
    }

    private GableTypes m_gableTypeR;
    public GableTypes GableTypeR
    {
      get
      {
        return this.m_gableTypeR;
      }
      set
      {
        this.m_gableTypeR = value;
        this.OnPropertyChanged("GableTypeR");
      }
    }

    private GableTypes m_gableTypeL;
    public GableTypes GableTypeL
    {
      get
      {
        return this.m_gableTypeL;
      }
      set
      {
        this.m_gableTypeL = value;
        this.OnPropertyChanged("GableTypeL");
      }
    }

    private GableTypes m_gableTypeU;
    public GableTypes GableTypeU
    {
      get
      {
        return this.m_gableTypeU;
      }
      set
      {
        this.m_gableTypeU = value;
        this.OnPropertyChanged("GableTypeU");
      }
    }

    public void SetGableType(HouseLayoutTypes houseLayoutType, GableTypes value)
    {
      var prop = houseLayoutType.ToString();
      // The last character of the enum name selects the property: FormU gives "U", so the name is
      // "GableTypeU". None gives "GableTypee", which does not exist, so the set is skipped.
      var propInfo = typeof(QuestionHouseLayout).GetProperty("GableType" + prop.Substring(prop.Length - 1));
      if (propInfo != null)
      {
        propInfo.SetValue(this, value, null);
      }
    }
    
    public GableTypes GetGableType(HouseLayoutTypes houseLayoutType)
    {
      var prop = houseLayoutType.ToString();
      var propInfo = typeof(QuestionHouseLayout).GetProperty("GableType" + prop.Substring(prop.Length - 1));
      if (propInfo != null)
      {
        // The value goes through the property getter by reflection; any layout without a matching
        // property yields GableTypes.None.
        return (GableTypes)propInfo.GetValue(this, null);
      }
      // else
      return GableTypes.None;
    }
  }
}
