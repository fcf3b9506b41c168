/*
 * Asks for the building type as a single choice. A radio button click parses the clicked button's
 * enum name into BuildingType on the QuestionBuildingType record, and Validate passes once that
 * value differs from BuildingTypes.None. ResetQuestionData swaps in a fresh record, and Clone
 * builds a new control with the same question number for another survey module.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionBuildingType : CtAbstractQuestion
    {
        public CtQuestionBuildingType(CtModuleSurvey moduleSurvey, int questionNumber) :
            base(moduleSurvey, QuestionCategories.Building, questionNumber, new QuestionBuildingType())
        {
            InitializeComponent();
        }

        // Override methods

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionBuildingType();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionBuildingType(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            var questionData = (QuestionBuildingType) QuestionData;
            // hasValidationRuleError plays no part here, so only the chosen building type decides
            // the result.
            return (questionData.BuildingType != BuildingTypes.None);
        }

        // Radio buttons wired event handlers

        protected override void HandleRadioButtonA_Click(string enumValue)
        {
            var questionData = (QuestionBuildingType) QuestionData;
            // Enum.Parse is case-sensitive and throws ArgumentException if enumValue names no
            // BuildingTypes member.
            questionData.BuildingType = (BuildingTypes) Enum.Parse(typeof (BuildingTypes), enumValue);
        }
    }


    // Data structure holding all question data

    public class QuestionBuildingType : AbstractQuestionData
    {
        private BuildingTypes m_buildingType;

        public BuildingTypes BuildingType
        {
            get { return m_buildingType; }
            set { m_buildingType = value; OnPropertyChanged("BuildingType"); }
        }
    }
}
