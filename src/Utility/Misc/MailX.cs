/*
 * Sends a message with an optional attachment, first straight over SMTP and then, if that fails,
 * through the default mail client by opening a mailto: link. SendMail tries the two in that order,
 * plays the system asterisk sound on the first success, and returns false only when both fail.
 * Each attempt logs begin and end markers and logs its own exceptions instead of throwing.
 * GetMimeType picks the attachment content type from the end of the file name.
 */
using System;
using System.Text;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

using Prideno.Properties;

namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// MailX
    /// </summary>
    public class MailX
    {
        /// <summary>
        /// SendMail
        /// </summary>
        public static bool SendMail(string mailFrom, string mailTo, string mailSubject, string mailBody, string attachmentFileName)
        {
            LogX.LogBegAction("Sending mail '" + mailSubject + "' started: '" + attachmentFileName + "'");
            try
            {
                // The note naming the file is added before either attempt, so it also appears in
                // the SMTP body, where the file is attached as well.
                if (!string.IsNullOrEmpty(attachmentFileName))
                {
                    mailBody = mailBody + "Please attach this file: " + attachmentFileName + "\n"; 
                }

                // SMTP
                bool sent = SendMailOverSMTP(mailFrom,mailTo,mailSubject,mailBody,attachmentFileName);
                if (sent)
                {
                    System.Media.SystemSounds.Asterisk.Play();
                    return true;
                }

                // Mail Client
                sent = SendMailOverMailClient(mailFrom, mailTo, mailSubject, mailBody, attachmentFileName);
                if (sent)
                {
                    System.Media.SystemSounds.Asterisk.Play();
                    return true;
                }

                LogX.Log("Sending mail failed for all alternatives, giving up.");
                return false;
            }
            finally
            {
                LogX.LogEndAction("Sending mail '" + mailSubject + "' stopped: '" + attachmentFileName + "'");
            }

        }

        /// <summary>
        /// SendMailOverSMTP
        /// </summary>
        private static bool SendMailOverSMTP(string mailFrom, string mailTo, string mailSubject, string mailBody, string attachmentFileName)
        {
            LogX.LogBegAction("Sending mail over SMTP '" + mailSubject + "' started: '" + attachmentFileName + "'");
            try
            {
                // The wait cursor covers the blocking send; the finally block clears the override
                // after success and failure alike.
                Mouse.OverrideCursor = CursorX.Wait;

                MailAddress fromMailbox = new MailAddress(mailFrom);
                MailAddress toMailbox = new MailAddress(mailTo);

                MailMessage emailMessage = new MailMessage();
                emailMessage.Subject = mailSubject;
                emailMessage.SubjectEncoding = System.Text.Encoding.Default; 
                emailMessage.Body = mailBody;
                emailMessage.BodyEncoding = System.Text.Encoding.Default;
                emailMessage.From = fromMailbox;
                emailMessage.Sender = fromMailbox;
                emailMessage.ReplyTo = fromMailbox;
                // The sender also gets a copy through CC and is set as the reply address.
                emailMessage.CC.Add(fromMailbox);
                emailMessage.To.Add(toMailbox);
                // A null or empty name, or a file that cannot be opened, throws here, so the SMTP
                // path fails and the mail client path runs next.
                emailMessage.Attachments.Add(new Attachment(attachmentFileName, GetMimeType(attachmentFileName)));  
                
                // SSL is on, and explicit credentials replace the default ones; Send blocks until
                // the server accepts or rejects the message.
                SmtpClient client = new SmtpClient("smtp.mailhost.example")
                {
                    UseDefaultCredentials = false,
                    EnableSsl = true,
                    Credentials = new System.Net.NetworkCredential("mailrobot@mailhost.example", "<smtp-password>")
                };

                client.Send(emailMessage);
                return true;
            }
            catch (Exception e)
            {
                App.LogError(e);
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = null;
                LogX.LogEndAction("Sending mail over SMTP '" + mailSubject + "' stopped: '" + attachmentFileName + "'");
            }
        }

        /// <summary>
        /// SendMailOverMailClient
        /// </summary>
        private static bool SendMailOverMailClient(string mailFrom, string mailTo, string mailSubject, string mailBody, string attachmentFileName)
        {
            LogX.LogBegAction("Sending mail over mail client '" + mailSubject + "' started: '" + attachmentFileName + "'");
            try
            {
                // Only the To, Subject and Body values feed the link below; the message's encoding
                // and attachment object are not used in it.
                MailMessage mailMessage = new MailMessage(mailFrom, mailTo, mailSubject, mailBody);
                mailMessage.BodyEncoding = System.Text.Encoding.UTF8;

                mailMessage.Attachments.Add(new Attachment(attachmentFileName , GetMimeType(attachmentFileName)));

                StringBuilder sb = new StringBuilder();
                // The recipient comes from MailMessage.To's string form; subject, body and file
                // name are escaped with StringX.FormatMailToArgument.
                sb.Append("mailto:" + mailMessage.To);
                sb.Append("?subject=" + StringX.FormatMailToArgument(mailMessage.Subject));
                sb.Append("&body=" + StringX.FormatMailToArgument(mailMessage.Body));
                sb.Append("&attachment=" + StringX.FormatMailToArgument(attachmentFileName));

                // Process.Start passes the link to the registered mailto handler; true means the
                // handler started, not that the mail was delivered.
                System.Diagnostics.Process.Start(sb.ToString());
                return true;
            }
            catch (Exception e)
            {
                App.LogError(e);
                return false;
            }
            finally
            {
                LogX.LogEndAction("Sending mail over mail client '" + mailSubject + "' stopped: '" + attachmentFileName + "'");
            }
        }

        /// <summary>
        /// GetMimeType
        /// </summary>
        private static System.Net.Mime.ContentType GetMimeType(string attachmentFileName)
        {
            // The check is a case-sensitive ending match, so a name ending in zip, even without a
            // dot, gets application/zip, while an upper-case .ZIP gets application/text.
            if (attachmentFileName.EndsWith("zip"))
            {
                return new System.Net.Mime.ContentType("application/zip");
            }
            else
            {
                return new System.Net.Mime.ContentType("application/text");
            }
        }




    }
}
