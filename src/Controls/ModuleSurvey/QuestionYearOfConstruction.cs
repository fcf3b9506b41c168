/*
 * Data for the year-of-construction question: a year and a year end range, both zero in a new
 * instance. Each setter raises a property change notification on every set, even when the value is
 * unchanged.
 */
using System.Windows.Markup;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionYearOfConstruction : AbstractQuestionData
    {
        private int m_year;
        private int m_yearEndRange;

        public int Year
        {
            get { return m_year; }
            set { m_year = value; OnPropertyChanged("Year"); }
        }
        public int YearEndRange
        {
            get { return m_yearEndRange; }
            set { m_yearEndRange = value; OnPropertyChanged("YearEndRange"); }
        }
    }
}
