/*
 * Holds the shared wall thickness constant for the survey questions.
 */
using System.Xml.Serialization;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey
{
	#region QuestionConstants
	class QuestionConstants
	{
		public const double WALL_THICKNESS = 30;
	}
	#endregion QuestionConstants
}
