/*
 * Holds one year's cost bar and labels only every fifth year.
 */
using System.Windows.Controls;


namespace Prideno.Source.Controls.ModuleCommon.EnergyCosts
{
    public partial class CtCostBarContainer : UserControl
    {
        #region Members

        private int m_year;

        #endregion

        #region Constructors

        public CtCostBarContainer()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public int Year
        {
            get { return m_year; }
            set
            {
                m_year = value;

                // The label shows Year + 1 only when that is a multiple of 5: Year 4 shows 5, and
                // Year 3 shows nothing.
                lbYear.Content = ((value + 1) % 5 == 0) ? (value + 1).ToString() : "";
            }
        }

        #endregion
    }
}
