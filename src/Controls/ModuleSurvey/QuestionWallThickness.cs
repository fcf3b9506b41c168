using System.Xml.Serialization;
using System.Windows;
using Prideno.Source.Data.Catalog;
using Wpf = System.Windows.Controls;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey
{
	/// <summary>
	/// Manages data for a wall thickness
	/// </summary>
	public class QuestionWallThickness : AbstractQuestionData
	{
		/// <summary>
		/// The parameterless constructor lets XML serialization create instances.
		/// </summary>
		public QuestionWallThickness()
		{

		}
	}
}
