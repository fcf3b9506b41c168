/*
 * Base for page formatters. Initialize stores the page and project data that a subclass is
 * filling, then builds the printable address strings from the survey's address question.
 * Subclasses call Initialize at the start of each page and then read Address, BuildingPart and
 * AddressBuildingPart, along with the fixed margin values.
 */
using System.Windows;
using System.Windows.Documents;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Forms;
using System.Windows.Controls.Primitives;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Print
{
    class AbstractPrintFormatter
    {
        public AbstractPrintFormatter()
        {
        }

        /// <summary>
        /// ProjectData must be assigned before SetAddressAndBuildingPart runs, because that method
        /// reads the survey through it. Calling Initialize again for a later page overwrites all
        /// three strings.
        /// </summary>
        protected void Initialize(FixedPage page, ProjectData projectData)
        {
            this.ProjectData = projectData;
            this.Page = page;

            SetAddressAndBuildingPart();
        }

        private void SetAddressAndBuildingPart()
        {
            QuestionYearOfConstruction qYearOfConstruction = (QuestionYearOfConstruction)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionYearOfConstruction));
            QuestionAddress qAddress = (QuestionAddress)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionAddress));

            // Each part falls back to the requester value on its own, so a blank building street
            // with building ZIP Z and city C and requester street S gives "S, Z C". All six
            // strings must be non-null, because Length is read on each of them.
            this.Address = (qAddress.BuildingStreet.Length > 0 ? qAddress.BuildingStreet : qAddress.RequesterStreet) + ", " +
                            (qAddress.BuildingZIP.Length > 0 ? qAddress.BuildingZIP : qAddress.RequesterZIP) + " " +
                            (qAddress.BuildingCity.Length > 0 ? qAddress.BuildingCity : qAddress.RequesterCity);

            this.BuildingPart = qAddress.BuildingPart;
            // The building part is appended after a comma only when it is non-empty; otherwise
            // this equals Address.
            this.AddressBuildingPart = qAddress.BuildingPart.Length > 0 ? this.Address + ", " + qAddress.BuildingPart : this.Address;
        }

        protected int LeftMargin
        {
            get { return 25; }
        }

        protected int RightMargin
        {
            get { return 160; }
        }

        protected ProjectData ProjectData
        {
            get { return m_projectData; }
            set { m_projectData = value; }
        }

        protected FixedPage Page
        {
            get { return m_page; }
            set { m_page = value; }
        }

        public string Address
        {
            get { return m_address; }
            set { m_address = value; }
        }

        public string BuildingPart
        {
            get { return m_buildingPart; }
            set { m_buildingPart = value; }
        }

        public string AddressBuildingPart
        {
            get { return m_addressBuildingPart; }
            set { m_addressBuildingPart = value; }
        }

        ProjectData m_projectData;
        FixedPage m_page;

        string m_address = "";
        string m_buildingPart = "";
        string m_addressBuildingPart = "";
    }
}
