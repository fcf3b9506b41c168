/*
 * Collects the basement wall surface that borders outside air and checks it against the building
 * geometry. Whether this question is enabled depends on the basement-area answer. Validate fails
 * on an earlier rule error or a negative value. Otherwise it asks the survey module for geometry
 * data, fails when that data is invalid, and, when a basement is present, fails with a note if the
 * entered surface exceeds the total wall surface.
 */
using System.Windows;
using System.Windows.Controls;
using SimpleKernel = Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey {
  // ------------------------------------------------
  // class CtQuestionSurfacesBasement
  // user control for surfaces basement
  // ------------------------------------------------
  public partial class CtQuestionSurfacesBasement : CtAbstractQuestion {
    // ------------------------------------------------
    //  constructors
    // ------------------------------------------------
    public CtQuestionSurfacesBasement(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.LivingArea, questionNumber, new QuestionSurfacesBasement()) {
      // Init control
      InitializeComponent();
    }

    /// <summary>
    /// A fresh data object resets the surface to 0, which passes the non-negative check.
    /// </summary>
    public override void ResetQuestionData() {
      this.QuestionData = new QuestionSurfacesBasement();
    }

    // ------------------------------------------------
    //  Clone yourself
    // ------------------------------------------------
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
      // create new instance
      return new CtQuestionSurfacesBasement(moduleSurvey, QuestionNumber);
    }

    // ------------------------------------------------
    //  Validate question data
    // ------------------------------------------------
    public override bool Validate(bool hasValidationRuleError) {
      // local vars
      bool bRet = !hasValidationRuleError;
      // The note is cleared first, so only a message from this run stays visible.
      this.QuestionNote = null;

      QuestionSurfacesBasement q = (QuestionSurfacesBasement)QuestionData;

      // typeswitch on question
      bRet = bRet && (q.BasementToAirSurfaces >= 0);

      // Geometry is only computed when the earlier checks passed, so a negative value never
      // triggers the geometry calculation.
      if (bRet) {
        // check component sum against geometry data
        QuestionBasementArea qa = (QuestionBasementArea)FindQuestionDataByType(typeof(CtQuestionBasementArea));
        // The geometry is recalculated on every validation, so it reflects the current answers to
        // the other questions.
        SimpleKernel.GeometryData geoData = this.ModuleSurvey.CalculateGeometryData();

        // Invalid geometry fails validation without setting a note.
        if (!geoData.IsValid()) { bRet = false; }

        // write common message to statusbar
        if (bRet) {
          string messages = "";

          // The comparison only applies when BasementAvailable is BasementAvailable. Example:
          // 120.0 entered against a wall total of 95.5 fails and formats both numbers into the
          // message.
          if (qa.BasementAvailable == BasementAvailableTypes.BasementAvailable && geoData.baseData.surfaceWallsTotal < q.BasementToAirSurfaces) {
            bRet = false;
            messages += (string.IsNullOrEmpty(messages) ? "" : "\n") +
              string.Format(
              this.rsErrorBasement.Text,
              StringX.FormatDF2(q.BasementToAirSurfaces),
              StringX.FormatDF2(geoData.baseData.surfaceWallsTotal)
            );
        }

          if (!string.IsNullOrEmpty(messages)) {
            // The note is attached together with the wall-dimensions question type.
            this.SetQuestionNote(typeof(CtQuestionWallDimensions), messages);
          }
        }
      }
      return bRet;
    }
  }

  // ------------------------------------------------
  // class QuestionSurfacesBasement
  // question data
  // ------------------------------------------------
  public class QuestionSurfacesBasement : AbstractQuestionData {
    // ------------------------------------------------
    //  vars
    // ------------------------------------------------
    private double m_basementToAirSurfaces = 0;
    // ------------------------------------------------
    //  property accesser
    // ------------------------------------------------
    public double BasementToAirSurfaces {
      get {
        return m_basementToAirSurfaces;
      }
      set {
        m_basementToAirSurfaces = value;
        // The setter raises its notification even when the value is unchanged.
        OnPropertyChanged("BasementToAirSurfaces");
      }
    }
  }
}
