/*
 * Holds the boolean switches returned by LogX.Config, which XmlSerializer writes to and reads from
 * the log configuration file. The public parameterless constructor and public read-write
 * properties are what XmlSerializer requires. Each property maps to an XML element of the same
 * name, and every switch defaults to false, which is what a freshly written file contains.
 */
namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// LogXConfigPrideno
    /// </summary>
    public class LogXConfigPrideno
    {
        /// <summary>
        /// Backing fields start as false; XmlSerializer handles only the public properties, never
        /// these private fields.
        /// </summary>
        private bool m_log_QuestionDataChangedException;
        private bool m_log_CatalogInfo;
        private bool m_log_GeometryCalculator;
        private bool m_log_TransformerSurveyToKernel;
        private bool m_log_SimpleKernelDuration;
        private bool m_log_SimpleKernelData;
        private bool m_log_PaybackCalculator;
        private bool m_log_PaybackCalculatorCosts;

        /// <summary>
        /// XmlSerializer calls this before setting properties from the XML, so an element missing
        /// from the file leaves its flag false.
        /// </summary>
        public LogXConfigPrideno()
        {
        }

        //================================================================================
        // Properties 
        //================================================================================

        /// <summary>
        /// Log_QuestionDataChangedException
        /// </summary>
        public bool Log_QuestionDataChangedException
        {
            // The property name is the XML element name; renaming a property makes existing files
            // skip this setting, which then reads as false.
            get
            {
                return m_log_QuestionDataChangedException;
            }
            set
            {
                m_log_QuestionDataChangedException = value;
            }
        }

        /// <summary>
        /// Log_CatalogInfo
        /// </summary>
        public bool Log_CatalogInfo
        {
            get
            {
                return m_log_CatalogInfo;
            }
            set
            {
                m_log_CatalogInfo = value;
            }
        }

        /// <summary>
        /// Log_GeometryCalculator
        /// </summary>
        public bool Log_GeometryCalculator
        {
            get
            {
                return m_log_GeometryCalculator;
            }
            set
            {
                m_log_GeometryCalculator = value;
            }
        }

        /// <summary>
        /// Log_TransformerSurveyToKernel
        /// </summary>
        public bool Log_TransformerSurveyToKernel
        {
            get
            {
                return m_log_TransformerSurveyToKernel;
            }
            set
            {
                m_log_TransformerSurveyToKernel = value;
            }
        }

        /// <summary>
        /// Log_SimpleKernelDuration
        /// </summary>
        public bool Log_SimpleKernelDuration
        {
            get
            {
                return m_log_SimpleKernelDuration;
            }
            set
            {
                m_log_SimpleKernelDuration = value;
            }
        }

        /// <summary>
        /// Log_SimpleKernelData
        /// </summary>
        public bool Log_SimpleKernelData
        {
            get
            {
                return m_log_SimpleKernelData;
            }
            set
            {
                m_log_SimpleKernelData = value;
            }
        }

        /// <summary>
        /// Log_PaybackCalculator
        /// </summary>
        public bool Log_PaybackCalculator
        {
            // Setting a flag changes only this instance; it reaches the file only when the object
            // is serialized again.
            get
            {
                return m_log_PaybackCalculator;
            }
            set
            {
                m_log_PaybackCalculator = value;
            }
        }

        /// <summary>
        /// Log_PaybackCalculatorCosts
        /// </summary>
        public bool Log_PaybackCalculatorCosts
        {
            get
            {
                return m_log_PaybackCalculatorCosts;
            }
            set
            {
                m_log_PaybackCalculatorCosts = value;
            }
        }

    }
}
