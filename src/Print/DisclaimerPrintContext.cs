/*
 * Print context that prints a prepared XPS disclaimer file instead of laying out pages.
 * GenerateDocument loads the file's document sequence, and PrintDocumentPage adds nothing.
 */
using Prideno.Source.Utility.Misc;
using System.Windows.Xps.Packaging;
using System.IO;
using System.Printing;
using System.Windows.Documents;
using Prideno.Source.Data.Catalog;
using System.Windows.Controls;
using Prideno.Source.Forms;

namespace Prideno.Source.Print
{
    public class DisclaimerPrintContext : AbstractPrintContext
    {
        public DisclaimerPrintContext(string title, string text)
        {
            m_title = title;
            m_text = text;
            PageOrientation = PageOrientation.Portrait;
        }

        public override void GenerateDocument()
        {
            string currentCulture = Prideno.Properties.Settings.Default.CultureInfo;
            // The path joins the disclaimer folder, a fixed prefix and the culture setting,
            // falling back to "de-DE" when the setting is null or empty. For example, culture
            // "en-US" selects the file ending ".en-US.xps".
            string disclaimerFilePath = FileX.GetApplicationDisclaimerPath() + "\\Talrorio-IT-AGBs." + (string.IsNullOrEmpty(currentCulture) ? "de-DE" : currentCulture) + ".xps";
            
            XpsDocument xpsDoc = new XpsDocument(disclaimerFilePath, FileAccess.Read);
            // FixedDocument is cleared so that the loaded sequence is the only document this
            // context holds.
            FixedDocument = null; 
            FixedDocumentSequence = xpsDoc.GetFixedDocumentSequence();
        }

        public override void SetDescription()
        {
            PrintDialogTitle = m_title;
            PrintDialogText = m_text;
        }

        /// <summary>
        /// Always returns false and leaves the page empty, since the content comes from the loaded
        /// file.
        /// </summary>
        public override bool PrintDocumentPage(FixedPage page)
        {
            return false;
        }

        string m_title = "";
        string m_text = "";
    }
}
