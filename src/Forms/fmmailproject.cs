/*
 * Mails the saved project file as an attachment from a small dialog. The constructor binds the
 * window to the survey's address question and pre-fills the recipient from settings. The
 * text-change handler enables Send only while both addresses validate. Send first saves through
 * the main window, then mails the file, closes, and reports failure only after the dialog is gone.
 * SendProject brackets the mail call with begin and end log entries and turns any exception into
 * false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Forms
{
  public partial class FmMailProject : Window
  {
    private FmMain m_fmMain;
    private string m_projectFileName = "";

    public FmMailProject(FmMain fmMain, SurveyData surveyData, string projectFileName)
    {
      InitializeComponent();
      m_fmMain = fmMain;
      m_projectFileName = projectFileName;
      // Bindings in the window's markup resolve against the survey's QuestionAddress entry, not
      // against the survey as a whole.
      DataContext = (QuestionAddress)surveyData.FindQuestionDataByType(typeof(QuestionAddress));
      tbMailTo.Text = Properties.Settings.Default.MailTo;
      // A stored recipient that already validates is locked, so only the sender has to be typed.
      if (string.IsNullOrEmpty(tbMailTo.Text) == false && StringX.IsValidEmailAddress(tbMailTo.Text) == true)
      {
        tbMailTo.IsEnabled = false;
      }
    }

    /// <summary>
    /// Send stays enabled only while both boxes are non-empty and pass StringX.IsValidEmailAddress.
    /// Either box failing disables it.
    /// </summary>
    private void tbMail_TextChanged(object sender, TextChangedEventArgs e)
    {
      bool isInputValid = true;
      if (string.IsNullOrEmpty(tbMailTo.Text) == true || StringX.IsValidEmailAddress(tbMailTo.Text) == false)
      {
        isInputValid = false;
      }
      if (string.IsNullOrEmpty(tbMailFrom.Text) == true || StringX.IsValidEmailAddress(tbMailFrom.Text) == false)
      {
        isInputValid = false;
      }
      btSend.IsEnabled = isInputValid;
    }

    private void btSend_Click(object sender, RoutedEventArgs e)
    {
      // Saving first makes the file on disk, which is the one attached, reflect the current edits.
      m_fmMain.btSave_Click(null, null);
      bool emailSent = SendProject(tbMailFrom.Text, tbMailTo.Text, m_projectFileName);
      // The dialog closes before the error box is shown, so the error appears on its own after the
      // window is gone.
      Close();
      if (emailSent == false)
      {
        FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogFileProjectSendError, true, m_projectFileName);
      }
    }

    private bool SendProject(string mailFrom, string mailTo, string projectFileName)
    {
      LogX.LogBegAction("Sending project started: '" + projectFileName + "'");
      try
      {
        // The subject and body templates come from resource text elements. {0} receives the
        // application name, and the body's {1} receives a blank line.
        string subject = String.Format(rsId0Subject.Text, App.ApplicationName);
        string body = String.Format(rsId0Body.Text, (App.ApplicationName), "\n\n");
        return MailX.SendMail(mailFrom, mailTo, subject, body, projectFileName);
      }
      catch (Exception ex)
      {
        // Failures are logged and reported as false, and the finally block still writes the end
        // log entry.
        App.LogError(ex);
        return false;
      }
      finally
      {
        LogX.LogEndAction("Sending project stopped: '" + projectFileName + "'");
      }
    }
  }
}
