/*
 * Shows a modal message dialog whose title and texts come from named text blocks in the window's
 * markup. A message id picks the entry, and optional arguments are formatted into it. Every Show
 * overload ends in the four-argument one, which builds the window, blocks in ShowDialog and
 * returns the result a button stored. The first window built fills a static table of all messages
 * by reflection, and later windows reuse it. The constructor picks the message and decides which
 * buttons appear, and the click handlers set the result and close.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prideno.Source.Utility.Misc;
using System.Linq;
using System;
 
namespace Prideno.Source.Forms
{
    public partial class FmMessageBox
    {
        #region fields

        /// <summary>
        /// Message currently shown; it is written only through the MessageBoxText property, which
        /// keeps the title, text blocks and icon in step with it.
        /// </summary>
        private MessageBoxText m_messageBoxText;
        /// <summary>
        /// Shared cache indexed by the numeric message id; GetAll fills it once and nothing clears
        /// it.
        /// </summary>
        private static MessageBoxText[] m_messageBoxTexts;
        /// <summary>
        /// Starts as Cancel, the enum's zero value, so closing the window without a button returns
        /// Cancel.
        /// </summary>
        private MessageBoxText.MessageBoxResults m_dialogResult;
        /// <summary>
        /// Paths given by the caller; only the first is used, by the mail handler.
        /// </summary>
        private string[] m_logFiles;
 
        #endregion
        #region public methods

        public static MessageBoxText.MessageBoxResults Show(MessageBoxText.MessageBoxTexts messageBoxTexId)
        {
            return FmMessageBox.Show(messageBoxTexId, false, (string[])null, null);
        }
        public static MessageBoxText.MessageBoxResults Show(MessageBoxText.MessageBoxTexts messageBoxTexId, bool cancelOnly)
        {
            return FmMessageBox.Show(messageBoxTexId, cancelOnly, (string[])null, null);
        }
        public static MessageBoxText.MessageBoxResults Show(MessageBoxText.MessageBoxTexts messageBoxTextId, params string[] parameters)
        {
            return Show(messageBoxTextId, false, parameters, null);
        }
        public static MessageBoxText.MessageBoxResults Show(MessageBoxText.MessageBoxTexts messageBoxTextId, bool cancelOnly, params string[] parameters)
        {
            return Show(messageBoxTextId, cancelOnly, parameters, null);        
        }
        public static MessageBoxText.MessageBoxResults Show(MessageBoxText.MessageBoxTexts messageBoxTextId, bool cancelOnly, string[] parameters, string[] logFiles)
        {
            // Clears any override cursor, such as a busy cursor, so the pointer looks normal over
            // the dialog.
            Mouse.OverrideCursor = null;
            FmMessageBox fm = new FmMessageBox(messageBoxTextId, cancelOnly, parameters, logFiles);
            fm.ShowDialog();
            return fm.m_dialogResult;
        }

        #endregion
        #region construction and inialization
        private FmMessageBox(MessageBoxText.MessageBoxTexts messageBoxTexId, bool cancelOnly, string[] parameters, string[] logFiles)
        {
            // Must run first, because GetAll reads the generated text block fields and the
            // MessageBoxText setter writes to named controls, and both are created here.
            InitializeComponent();
            MessageBoxText = GetMessageBoxText(messageBoxTexId, parameters);
            m_logFiles = logFiles;

            // Mail appears only when log files are given; Yes is hidden when log files are given
            // or cancelOnly is true.
            btMail.Visibility = logFiles == null ? Visibility.Collapsed : Visibility.Visible;
            btYes.Visibility = logFiles != null || cancelOnly ? Visibility.Collapsed : Visibility.Visible;
         }
        private MessageBoxText GetMessageBoxText(MessageBoxText.MessageBoxTexts id, string[] parameters)
        {
            // Indexes by the enum's numeric value, which works because the message ids are
            // numbered 0 to count-1 without gaps, matching the array GetAll builds.
            MessageBoxText mbt = GetAll()[(int)id];
            // A new object is built so the cached entry keeps its placeholders for later calls;
            // for example a Text of "Printer {0} not found" with parameters {"P1"} becomes
            // "Printer P1 not found". string.Format throws FormatException if a placeholder index
            // is beyond the parameters given.
            if (parameters != null && parameters.Length>0)
            {
                return new 
                MessageBoxText()
                {
                    Id = mbt.Id,
                    Icon = mbt.Icon,
                    Title = mbt.Title,
                    Text = string.Format(mbt.Text, parameters), 
                    AdditionalText = string.Format(mbt.AdditionalText, parameters)
                };
            }
            else
            {
                return mbt;
            }

        }

        private MessageBoxText[] GetAll()
        {
            if (m_messageBoxTexts == null)
            {
                // One slot per message id; the loop below assumes the ids run from 0 to count-1.
                int count = System.Enum.GetValues(typeof(MessageBoxText.MessageBoxTexts)).Length;
                m_messageBoxTexts = new MessageBoxText[count];
                // Named XAML elements become non-public instance fields of this partial class, so
                // reflection can find them by name.
                var fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                for (int i = 0; i < count; i++)
                {
                    string title = "";
                    string text = "";
                    string additionalText = "";
                    // For i = 2 the names sought are rsId2Title, rsId2Text and
                    // rsId2AdditionalText; names must match exactly, so rsId1 never picks up
                    // rsId10 fields, and a missing field leaves the empty default.
                    string prefix = "rsId" + i;
                    for (int j = 0; j < fields.Count(); j++)
                    {
                        if (fields[j].Name == prefix + "Title")
                        {
                            // The cast throws InvalidCastException if a field with a matching name
                            // is not a TextBlock.
                            title = ((TextBlock)fields[j].GetValue(this)).Text;
                        }
                        if (fields[j].Name == prefix + "Text")
                        {
                            text = ((TextBlock)fields[j].GetValue(this)).Text;
                        }
                        if (fields[j].Name == prefix + "AdditionalText")
                        {
                            additionalText = ((TextBlock)fields[j].GetValue(this)).Text;
                        }
                    }
                    // Every cached entry gets the Attention icon, whatever its id.
                    m_messageBoxTexts[i] = new MessageBoxText()
                    {
                        Id = (MessageBoxText.MessageBoxTexts)i,
                        Icon = MessageBoxText.MessageBoxIcons.Attention,
                        Text = text,
                        Title = title,
                        AdditionalText = additionalText
                    };   
                }
            }
            return m_messageBoxTexts;
        }

        #endregion
        #region event handler

        private void btNo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            m_dialogResult = MessageBoxText.MessageBoxResults.Cancel;
            Close();
        }

        private void btYes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            m_dialogResult = MessageBoxText.MessageBoxResults.Ok;
            Close();
        }

        private void btMail_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reachable only when log files were given, since the mail button is collapsed
            // otherwise; the array must hold at least one path. The mail body asks the user to
            // attach the file, and the first log path is passed along with it.
            MailX.SendMail(
                "client@mailhost.example",
                "support@mailhost.example",
                "ecoVisor error report",
                "Dear User,\n\nplease add the file below as attachment and send the mail.\n\nMany thanks in advance for your help!\n\n-- Your ecoVisor support team\n\n", 
                m_logFiles[0]);

            // Sending the report counts as Ok for the caller.
            m_dialogResult = MessageBoxText.MessageBoxResults.Ok;
            Close();
        }

        #endregion
        #region properties

        private MessageBoxText MessageBoxText
        {
            get
            {
                return m_messageBoxText;
            }
            set
            {
                m_messageBoxText = value;
                this.Title = m_messageBoxText.Title;
                tbInfo.Text = m_messageBoxText.Text;
                tbAdditionalInfo.Text = m_messageBoxText.AdditionalText;
                // Icons are only made visible here, never hidden. The setter runs once per window,
                // from the constructor. None matches no case and leaves every icon as the markup
                // sets it.
                switch (m_messageBoxText.Icon)
                {
                    case MessageBoxText.MessageBoxIcons.Attention: icAttention.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case MessageBoxText.MessageBoxIcons.Question: icQuestion.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case MessageBoxText.MessageBoxIcons.Information: 
                        icInformation.Visibility = System.Windows.Visibility.Visible;
                        break;
                }
            }
        }
 
        #endregion
    }
}
