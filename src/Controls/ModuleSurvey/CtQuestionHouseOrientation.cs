/*
 * A survey question control for house orientation. Radio button clicks set the PointOfCompass of
 * its QuestionHouseOrientation data, a data change redraws the compass rose, and validation checks
 * that a direction was chosen. While no direction is chosen, validation fails and the window, wall
 * dimension and dormer window questions are disabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey.HouseLayoutOrientation;

namespace Prideno.Source.Controls.ModuleSurvey
{
	public partial class CtQuestionHouseOrientation : CtAbstractQuestion
	{
		public CtQuestionHouseOrientation(CtModuleSurvey moduleSurvey, int questionNumber)
			: base(moduleSurvey, QuestionCategories.RoofAndBuildingStyle, questionNumber, new QuestionHouseOrientation())
		{
			InitializeComponent();
			// InitializeComponent must run first so that the ctHouseLayoutOrientation field
			// exists.
			ctHouseLayoutOrientation.Initialize(this);
			ctHouseLayoutOrientation.MarkWall(0, true);
		}


		public override void ResetQuestionData()
		{
			QuestionData = new QuestionHouseOrientation();
		}


		public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
		{
			// The clone keeps the question number but starts with fresh data from the constructor,
			// not this instance's answer.
			return new CtQuestionHouseOrientation(moduleSurvey, QuestionNumber);
		}


		public override void QuestionDataChanged()
		{
			QuestionHouseOrientation quHouseOrientation = QuestionData as QuestionHouseOrientation;
			// If the data is not a QuestionHouseOrientation, the compass rose shows None.
			ctHouseLayoutOrientation.SetCompassRose(quHouseOrientation != null ? quHouseOrientation.PointOfCompass : PointsOfCompass.None);
		}


		public override bool Validate(bool hasValidationRuleError)
		{
			QuestionHouseOrientation quHouseOrientation = QuestionData as QuestionHouseOrientation;
			// The three dependent questions are disabled exactly when this method returns false.
			DisableQuestionByType(typeof(CtQuestionSurfacesWindow), quHouseOrientation.PointOfCompass == PointsOfCompass.None);
			DisableQuestionByType(typeof(CtQuestionWallDimensions), quHouseOrientation.PointOfCompass == PointsOfCompass.None);
			DisableQuestionByType(typeof(CtQuestionDormerWindows), quHouseOrientation.PointOfCompass == PointsOfCompass.None);
			
			return quHouseOrientation.PointOfCompass != PointsOfCompass.None;

		}


		/// <summary>
		/// Enum.Parse throws on a string that is neither a PointsOfCompass member name nor a
		/// number.
		/// </summary>
		protected override void HandleRadioButtonA_Click(string enumValue)
		{
			((QuestionHouseOrientation)QuestionData).PointOfCompass = (PointsOfCompass)Enum.Parse(typeof(PointsOfCompass), enumValue);
		}


	}


	public class QuestionHouseOrientation : AbstractQuestionData
	{
		public PointsOfCompass PointOfCompass
		{
			get { return m_pointOfCompass; }
			set
			{
				m_pointOfCompass = value;
				// Change notification is raised on every set, even when the value is unchanged.
				OnPropertyChanged("PointOfCompass");
			}
		}
		/// <summary>
		/// A new answer starts as None, so the question fails validation until a direction is
		/// picked.
		/// </summary>
		PointsOfCompass m_pointOfCompass = PointsOfCompass.None;
	}
}
