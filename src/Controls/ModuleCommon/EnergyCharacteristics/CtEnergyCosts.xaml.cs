/*
 * Builds the data context for the energy-cost panel. After loading the XAML, it passes the seven
 * currency text runs to MasterCatalog.SetCurrency. It then asks the EnergySource singleton for its
 * energy source items and binds the resulting array as the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics
{
    /// <summary>
    /// Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics.CtEnergyCosts.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CtEnergyCosts : UserControl
    {
        //From enum EnergySourceTypeIndex to EnergySourceItem
        EnergySourceItem[] m_energySourceItems;

        public CtEnergyCosts()
        {
            InitializeComponent();
            MasterCatalog.SetCurrency(new Run[] { rnCurrency1, rnCurrency2, rnCurrency3, rnCurrency4, rnCurrency5, rnCurrency6, rnCurrency7 });

            // Get energy source types
            int iESTIndexLength = 7;
            #region TRY
            try
            {
                // Any exception thrown by this lookup is swallowed, which leaves the field null.
                m_energySourceItems = EnergySource.GetInstance().GetEnergySourceTypes(true);
            }
            #endregion
            #region CATCH
            catch { }
            #endregion

            // A null array, or one with fewer than 7 items, is replaced by 7 default
            // EnergySourceItem objects, so positions 0 to 6 always exist.
            if (m_energySourceItems == null || m_energySourceItems.Length < iESTIndexLength)
            {
                m_energySourceItems = new EnergySourceItem[iESTIndexLength];

                for (int i = 0; i < m_energySourceItems.Length; i++)
                {
                    m_energySourceItems[i] = new EnergySourceItem();
                }
            }

            DataContext = m_energySourceItems;
        }
    }
}
