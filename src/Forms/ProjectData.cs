/*
 * Groups one project's survey, adaption, certificate and simulation data with an application
 * version string. The four parts stay null until they are assigned.
 */
namespace Prideno.Source.Forms
{
    using Prideno.Source.Controls.ModuleSimulation;
    using Prideno.Source.Controls.ModuleSurvey;
    using Prideno.Source.Controls.ModuleCertificate;

    public class ProjectData
    {
        #region fields

        /// <summary>
        /// Empty initial value, which the constructor overwrites.
        /// </summary>
        private string m_versionNumber = "";
        private SurveyData m_surveyData;
        private AdaptionData m_adaptionData;
        private CertificateData m_certificateData;
        private SimulationData m_simulationData;

        #endregion

        #region constructors

        public ProjectData()
        {
            // Stamps the running application's version; the public setter can replace it
            // afterwards.
            m_versionNumber = App.ApplicationVersion;
        }
        #endregion

        #region properties

        public string VersionNumber
        {
            get { return m_versionNumber; }
            set { m_versionNumber = value; }
        }
        public SurveyData SurveyData
        {
            get { return m_surveyData; }
            set { m_surveyData = value; }
        }
        public AdaptionData AdaptionData
        {
            get { return m_adaptionData; }
            set { m_adaptionData = value; }
        }
        public CertificateData CertificateData
        {
            get { return m_certificateData; }
            set { m_certificateData = value; }
        }
        public SimulationData SimulationData
        {
            get { return m_simulationData; }
            set { m_simulationData = value; }
        }
        #endregion
    }
}
