/*
 * Previews a print context's fixed document or document sequence and prints it on request. It also
 * records whether the user accepted. A caller builds it with a context, shows it, then reads
 * HasAccepted after it closes. The Accept button is shown only when the context asks for it. While
 * printing, a wait cursor is shown and begin and end actions are logged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Documents;
using System.Printing;
using System.Windows.Xps;
using Prideno.Source.Print;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Forms
{
  public partial class FmPrintPreview : Window
  {
    public FmPrintPreview(AbstractPrintContext printContext)
    {
      InitializeComponent();
      PrintContext = printContext;
      // This overwrites the title that the PrintContext setter just set, leaving the header text
      // plus the print queue's name.
      Title = rsHeader.Text + " - " + PrintContext.PrinterSettings.PrintQueue.FullName;
      btAccept.Visibility = (printContext.HasAcceptButton == true) ? Visibility.Visible : Visibility.Collapsed;
    }

    private void WindowLoaded(object sender, RoutedEventArgs e)
    {
      // FixedDocument takes precedence when both are set. If neither is set, the viewer stays
      // empty.
      if (PrintContext.FixedDocument != null)
      {
        dvPreview.Document = PrintContext.FixedDocument;
        
      }
      else if (PrintContext.FixedDocumentSequence != null)
      {
        dvPreview.Document = PrintContext.FixedDocumentSequence;
      }
    }

    private void btCancel_Click(object sender, RoutedEventArgs e)
    {
      // Only Accept sets true. Closing the window any other way leaves m_hasAccepted at its
      // default of false.
      HasAccepted = false;
      Close();
    }

    private void btAccept_Click(object sender, RoutedEventArgs e)
    {
      HasAccepted = true;
      Close();
    }

    private void btPrint_Click(object sender, RoutedEventArgs e)
    {
      // The cursor is saved before the wait cursor is set, so the finally block can restore it
      // whether printing succeeds or throws.
      CursorX savedCursor = new CursorX(this.Cursor);
      try
      {
        LogX.LogBegAction("Print started '" + PrintContext.PrintDialogTitle + "'");
        this.Cursor = CursorX.Wait;
        if (PrintContext.FixedDocument != null)
        {
          // The same branch order as WindowLoaded is used, so the printed document is the one
          // being previewed.
          PrintContext.PrinterSettings.PrintDocument(PrintContext.FixedDocument.DocumentPaginator, PrintContext.PrintDialogTitle);
        }
        else if (PrintContext.FixedDocumentSequence != null)
        {
          PrintContext.PrinterSettings.PrintDocument(PrintContext.FixedDocumentSequence.DocumentPaginator, PrintContext.PrintDialogTitle);
        }
      }
      catch (Exception ex)
      {
        LogX.LogError(ex);
        // The error is logged and then propagated to the caller. The finally block still runs
        // first.
        throw ex;
      }
      finally
      {
        this.Cursor = savedCursor.Restore();
        LogX.LogEndAction("Print stopped");
      }
    }

    /// <summary>
    /// The setter also sets the window title as a side effect.
    /// </summary>
    AbstractPrintContext PrintContext
    {
      get
      {
        return m_printContext;
      }
      set
      {
        m_printContext = value;
        Title = m_printContext.PrintDialogTitle;
      }
    }

    public bool HasAccepted
    {
      get
      {
        return m_hasAccepted;
      }
      set
      {
        m_hasAccepted = value;
      }
    }
    
    private AbstractPrintContext m_printContext;
    private bool m_hasAccepted;
  }
}
