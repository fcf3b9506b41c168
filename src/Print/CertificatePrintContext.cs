/*
 * Print context for the energy certificate. It passes each page to one lazily created
 * CertificatePrintFormatter along with the page counter and ProjectData, which must be set before
 * printing.
 */
using System.Windows.Documents;
using Prideno.Source.Forms;

namespace Prideno.Source.Print
{
    public class CertificatePrintContext : AbstractPrintContext
    {
        public CertificatePrintContext(string title, string text)
        {
            this.m_title = title;
            this.m_text = text;
        }

        public override void OnInitialize()
        {
        }

        public override void OnFinalize()
        {
        }

        public override void OnFinalizePage(FixedPage page)
        {
        }

        /// <summary>
        /// Clearing the formatter forces a new instance on the next run's first page.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            m_certificatePrintFormatter = null;
        }

        public override void SetDescription()
        {
            PrintDialogTitle = m_title;
            PrintDialogText = m_text;
        }

        /// <summary>
        /// The formatter returns true only for its last page. This method therefore returns true
        /// for each earlier page and false once counter 3 has been laid out.
        /// </summary>
        public override bool PrintDocumentPage(FixedPage page)
        {
            if (m_certificatePrintFormatter == null)
                m_certificatePrintFormatter = new CertificatePrintFormatter();
        
        	return !m_certificatePrintFormatter.Print(page, PageCounter, ProjectData);
        }

        public ProjectData ProjectData
        {
            get { return m_projectData; }
            set { m_projectData = value; }
        }

        ProjectData m_projectData;
        CertificatePrintFormatter m_certificatePrintFormatter;

        string m_title = "";
        string m_text = "";
    }
}
