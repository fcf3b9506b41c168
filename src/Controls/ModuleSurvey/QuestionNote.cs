/*
 * Note attached to a question: its message block plus the number and header of the conflicting
 * question, which the container turns into a clickable jump link.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionNote
    {
        public TextBlock message;
        public int conflictQuestionNumber;
        public string conflictQuestionHeader = "";

        public QuestionNote(TextBlock message, int number, string header)
        {
            this.message = message;
            this.conflictQuestionNumber = number;
            this.conflictQuestionHeader = header;
        }
    }
}
