/*
 * Print setup window that lets the user pick a printer and open a preview of a document built by a
 * print context. The chosen printer is kept in the LastPrinter setting, which the static
 * GetPrintDialog, the printer button and the check before preview all read or write. Preview runs
 * the context's hooks in order: initialize, take the dialog and orientation, generate the
 * document, show the preview, then finalize each page and the whole context. Closing the window
 * runs the same cleanup again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Prideno.Source.Print;
using Prideno.Source.Utility.Misc;
using Prideno.Properties;
using System;
using System.Printing;
using System.Drawing.Printing;
using System.ComponentModel;

namespace Prideno.Source.Forms
{
    public partial class FmPrint
    {
        #region fields
        private PrintDialog m_printDialog;
        private AbstractPrintContext m_printContext;
  
        #endregion
        #region construction and initialization
        public FmPrint(AbstractPrintContext printContext)
        {
            InitializeComponent();
            // The setter pulls the dialog title and text from the context, so it must run after
            // InitializeComponent; the context then gets a fresh FixedDocument to fill.
            PrintContext = printContext;
            PrintContext.FixedDocument = new FixedDocument();
            m_printDialog = GetPrintDialog();
            // Read after GetPrintDialog, which may have just replaced an unusable printer name
            // with the default queue's name.
            tbPrinter.Text = Settings.Default.LastPrinter;
          }
        public static PrintDialog GetPrintDialog()
        {
            PrintDialog pd = new PrintDialog();
            string name = Settings.Default.LastPrinter;
            PrintQueue queue = null;
            // Any failure to open the saved queue is swallowed, and the code falls back to the
            // dialog's default queue and saves that queue's name.
            if (name.Length > 0)
            {
                try
                {
                    queue = new PrintQueue(new PrintServer(), name);
                }
                catch { }
            }
            if (queue == null)
            {
                queue = pd.PrintQueue;
                Settings.Default.LastPrinter = name = pd.PrintQueue.FullName;
            }
            pd.PrintQueue = queue;
            return pd;
        }

        #endregion
        #region event handler
        private void fmPrint_Closing(object sender, CancelEventArgs e)
        {
            ClearDocument();
        }
        private void btPrinter_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // ShowDialog returns a nullable bool; only true, a confirmed choice, updates the
            // setting and the text box.
            if (m_printDialog.ShowDialog() == true)
            {
                Settings.Default.LastPrinter = tbPrinter.Text = m_printDialog.PrintQueue.FullName;
            }
        }

        private void btCancel(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void btPreview(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                LogX.LogBegAction("Print preview started");
                // When the check fails, CheckPrinter has already shown the message, so nothing
                // more is done here.
                if (CheckPrinter(tbPrinter.Text))
                {
                    PrintContext.OnInitialize();
  
                    PrintContext.PrinterSettings = m_printDialog;
                    // The context's orientation is written into the dialog's print ticket before
                    // GenerateDocument runs.
                    PrintContext.PrinterSettings.PrintTicket.PageOrientation = PrintContext.PageOrientation;
                    PrintContext.GenerateDocument();
 
                    FmPrintPreview fmPrintPreview = new FmPrintPreview(PrintContext);
                    fmPrintPreview.ShowDialog();
                    // The pages are finalized and emptied once the modal preview closes.
                    ClearDocument();
                }

            }
            catch (Exception ex)
            {
                // Any exception from the steps above is logged and reported with the
                // invalid-printer message, which names the printer in the text box.
                LogX.LogError(ex);
                FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogInvalidPrinter, new string[] { tbPrinter.Text });
            }
            finally
            {
                LogX.LogEndAction("Print preview stopped");
            }


        }

        #endregion

        #region private methods

        private bool CheckPrinter(string printerName)
        {
            // The name must equal an installed printer's name exactly, and the resulting
            // PrinterSettings must report IsValid; only then is it saved as the last printer.
            foreach (string installedPrinter in PrinterSettings.InstalledPrinters)
            {
                if (printerName == installedPrinter)
                {

                   PrinterSettings ps = new PrinterSettings()
                    { 
                        PrinterName = printerName
                    };
                    if (ps.IsValid)
                    {
                        Settings.Default.LastPrinter = printerName;
                        return true;
                    }
                }
            }
            FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogInvalidPrinter,new string[]{printerName});
            return false;
        }

        private void ClearDocument()
        {
            foreach (PageContent pageContent in PrintContext.FixedDocument.Pages)
            {
                // OnFinalizePage receives each page while its content is still attached; the
                // children are removed afterwards, and OnFinalize runs once after all pages.
                FixedPage page = pageContent.Child;
                PrintContext.OnFinalizePage(page);
                page.Children.Clear();
            }
            PrintContext.OnFinalize();
        }

        #endregion
        #region properties

        private AbstractPrintContext PrintContext
        {
            get { return m_printContext; }
            set
            {
                m_printContext = value;
                // SetDescription is called before the dialog title and text are taken from the
                // context.
                m_printContext.SetDescription();
                Title =  m_printContext.PrintDialogTitle ;
                rnAdditionalInfo.Text = m_printContext.PrintDialogText;
            }
        }
 
        #endregion
    }
}
