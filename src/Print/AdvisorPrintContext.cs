/*
 * Print context for the advisor report. It sets the dialog texts and portrait orientation at
 * construction, then hands each page to a single AdvisorPrintFormatter together with the current
 * page counter, project data and simulation module. ProjectData and ModuleSimulation must be
 * assigned before printing, since they are passed straight through on every page.
 */
using System.Windows.Documents;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleCertificate;
using Prideno.Source.Controls.ModuleCertificate.Print;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Controls.ModuleCommon.EnergyDemand;
using Prideno.Source.Forms;

namespace Prideno.Source.Print
{
    public class AdvisorPrintContext : AbstractPrintContext
    {
        public AdvisorPrintContext(string title, string text)
        {
            m_title = title;
            m_text = text;
            PageOrientation = System.Printing.PageOrientation.Portrait;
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
        /// Dropping the formatter means the next run creates a new instance on its first page.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            m_advisorPrintFormatter = null;
        }

        public override void SetDescription()
        {
            PrintDialogTitle = m_title;
            PrintDialogText = m_text;
        }

        /// <summary>
        /// The formatter is created on the first page and reused for later ones. Its boolean result
        /// is inverted before it is returned.
        /// </summary>
        public override bool PrintDocumentPage(FixedPage page)
        {
            if (m_advisorPrintFormatter == null)
                m_advisorPrintFormatter = new AdvisorPrintFormatter();

            return !m_advisorPrintFormatter.Print(page, PageCounter, ProjectData, ModuleSimulation);
        }

        public ProjectData ProjectData
        {
            get { return m_projectData; }
            set { m_projectData = value; }
        }

        public CtModuleSimulation ModuleSimulation
        {
            get { return m_moduleSimulation; }
            set { m_moduleSimulation = value; }
        }

        ProjectData m_projectData;
        CtModuleSimulation m_moduleSimulation;
        AdvisorPrintFormatter m_advisorPrintFormatter;

        string m_title = "";
        string m_text = "";
    }
}
