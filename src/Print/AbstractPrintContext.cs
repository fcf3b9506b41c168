/*
 * Builds a WPF FixedDocument for printing one page at a time, with a subclass supplying the
 * content of each page. GenerateDocument first calls Reset, which creates a fresh document sized
 * to the printable area of PrinterSettings and sets PageCounter to zero. It then keeps adding a
 * blank page and handing it to PrintDocumentPage until that method returns false. PrinterSettings
 * must be assigned before generating, because Reset reads its printable size.
 */
using System.Windows.Documents;
using System.Windows.Controls;
using System.ComponentModel;
using System.Printing;
using System.Windows;


namespace Prideno.Source.Print
{
    public abstract class AbstractPrintContext : INotifyPropertyChanged
    {

        //---------------------------------------------

        #region private data members

        private string m_printDialogTitle = "";
        private string m_printDialogText = "";
        private PageOrientation m_pageOrientation = PageOrientation.Portrait;

        #endregion

        //---------------------------------------------

        #region life cycle methods

        protected AbstractPrintContext() { }
        #endregion

        #region Events
        //=================================
        // Event
        //=================================
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion


        //---------------------------------------------

        #region methods

        /// <summary>
        /// callback prior to actual printing
        /// </summary>
        public virtual void OnInitialize() { }

        /// <summary>
        /// callback after actual printing
        /// </summary>
        public virtual void OnFinalize() { }

        /// <summary>
        /// callback after one page is printed
        /// </summary>
        public virtual void OnFinalizePage(FixedPage page) { }

        /// <summary>
        /// The subclass fills the given page and returns true when another page should follow. The
        /// page is already in the document, so it stays even when false is returned.
        /// </summary>
        public abstract bool PrintDocumentPage(FixedPage page);


        public virtual void Reset()
        {
            FixedDocument = new FixedDocument();
            // Every page made by AddNewPage copies this size, so it must be set before any page is
            // added.
            FixedDocument.DocumentPaginator.PageSize = new Size(PrinterSettings.PrintableAreaWidth, PrinterSettings.PrintableAreaHeight);
            // Assigning through the property raises PropertyChanged, so bound views see the reset.
            PageCounter = 0;
        }


        public virtual void GenerateDocument()
        {
            Reset();
            bool hasMorePages = true;
            // The do-while always produces at least one page. PageCounter is raised after each
            // page, so it is 0 during the first call, and it ends at 3 after three pages.
            do
            {
                hasMorePages = PrintDocumentPage(AddNewPage());
                PageCounter++;
            } while (hasMorePages);

        }

        /// <summary>
        /// optional
        /// </summary>
        public virtual void SetDescription()
        {
        }
        #endregion

        //---------------------------------------------

        #region private helpers

        protected FixedPage AddNewPage()
        {
            FixedPage page = new FixedPage();
            page.Width = FixedDocument.DocumentPaginator.PageSize.Width;
            page.Height = FixedDocument.DocumentPaginator.PageSize.Height;
            // The page keeps the full printable size, and the margin shifts its content 60 units
            // right and 30 units down.
            page.Margin = new Thickness(60,30,0,0);

            PageContent content = new PageContent();
            ((System.Windows.Markup.IAddChild)content).AddChild(page);
            FixedDocument.Pages.Add(content);

            return page;
            
        }


        #endregion

        //---------------------------------------------

        #region accessors

        public string PrintDialogTitle
        {
            get { return m_printDialogTitle; }
            set { m_printDialogTitle = value; }
        }


        public string PrintDialogText
        {
            get { return m_printDialogText; }
            set { m_printDialogText = value; }
        }


        public bool HasAcceptButton
        {
            get { return m_hasAcceptButton; }
            set { m_hasAcceptButton = value; }
        }

        public PageOrientation PageOrientation
        {
            get { return m_pageOrientation; }
            set { m_pageOrientation = value; }
        }

        public int PageCounter
        {
            get { return m_pageCounter; }

            set
            {
                m_pageCounter = value;
                // An empty property name in PropertyChangedEventArgs tells listeners that every
                // property may have changed.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(""));

            }
        }

        private bool m_hasAcceptButton = false;
        private int m_pageCounter = 0;

        public FixedDocument FixedDocument
        {
            get { return m_fixedDocument; }
            set { m_fixedDocument = value; }
        }

        public FixedDocumentSequence FixedDocumentSequence
        {
            get { return m_fixedDocumentSequence; }
            set { m_fixedDocumentSequence = value; }
        }

        public PrintDialog PrinterSettings
        {
            get { return m_printerSettings; }
            set { m_printerSettings = value; }
        }


        private FixedDocument m_fixedDocument;
        private FixedDocumentSequence m_fixedDocumentSequence;
        private PrintDialog m_printerSettings;

        #endregion
    }
}
