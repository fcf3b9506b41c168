/*
 * Holds one message for the dialog: its id, icon, title, main text and extra text, along with the
 * enums for message ids, icons and dialog results.
 */
namespace Prideno.Source.Forms
{
    public class MessageBoxText 
    {
        public enum MessageBoxResults
        {
            /// <summary>
            /// Cancel has the value zero, the default of an unset result, so a dialog closed
            /// without a button returns it.
            /// </summary>
            Cancel,
            Ok
        }
        /// <summary>
        /// Each id's numeric position is the index into the dialog's message table and the n in its
        /// rsId{n} element names, so inserting or reordering members changes which texts appear.
        /// </summary>
        public enum MessageBoxTexts
        {
            DialogGeneralError,
            DialogDiscardChanges,
            DialogInvalidPrinter,
            DialogLicenseCheckFailed,
            DialogDisplayWebsiteError,
            DialogMarketNotSupported,
            DialogFileProjectLoadError,
            DialogFileProjectSaveError,
            DialogFileCatalogLoadError,
            DialogFileCatalogSaveError,
            DialogResetSimulation,
            DialogFileProjectSendError,
            DialogProjectTemplateRefreshError,
            DialogProjectTemplateUnzipError
        }
        public enum MessageBoxIcons
        {
            None,
            Attention,
            Question,
            Information
        }

        #region fields
        private MessageBoxTexts m_id;
        /// <summary>
        /// New objects default to the Attention icon.
        /// </summary>
        MessageBoxIcons m_icon = MessageBoxIcons.Attention;
        string m_title;
        string m_text;
        string m_additionalText;
 
        #endregion
        public MessageBoxTexts Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        public MessageBoxIcons Icon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }
        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
        public string AdditionalText
        {
            get { return m_additionalText; }
            set { m_additionalText = value; }
        }
    }
}
