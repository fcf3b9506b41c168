/*
 * Builds a settings panel with language and market combo boxes, filled from the master catalog's
 * supported lists. Each item carries its code in Tag and shows a description looked up from
 * resources. The constructor preselects the items that match the stored settings. The Lite license
 * hides the branding label and button. Changes are written back to Properties.Settings only when
 * the owning popup's OK is clicked, so SubscribeForEventOk has to be called for the choices to be
 * kept.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace Prideno.Source.Forms
{
    public partial class CtSettings : UserControl
    {
        /// <summary>
        /// These arrays hold the same items in the same order as the combo boxes. That lets
        /// popup_OkClick use SelectedIndex directly as an index into them.
        /// </summary>
        private ComboBoxItem[] m_cbItemsLang;
        private ComboBoxItem[] m_cbItemsMarket;


        public CtSettings()
        {
            InitializeComponent();

            // In the Lite version the branding label and button are collapsed, so btBrand_Click
            // cannot be reached from the panel.
            if (Utility.License.LicenseCheck.IsLiteVersion())
            {
                lbBrand.Visibility = btBrand.Visibility = 
                    Visibility.Collapsed;
            }
            
            // Adding language items to the languageComboBox
            String[] availableLanguages = Data.Catalog.MasterCatalog.GetSupportedLanguages();
            m_cbItemsLang = new ComboBoxItem[availableLanguages.Length];
            for (int i = 0; i < m_cbItemsLang.Length; ++i)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Tag = availableLanguages[i];
                item.Content = Data.Catalog.MasterCatalog.GetDescriptionFromResource("Language."+availableLanguages[i]);
                cbLanguage.Items.Add((m_cbItemsLang[i] = item));
            }

            // select the language setting
            for (int i = 0; i < m_cbItemsLang.Length; ++i)
            {
                // An empty or null stored culture matches at i = 0, so the first supported
                // language is selected by default.
                if (String.IsNullOrEmpty(Properties.Settings.Default.CultureInfo) || ((String)m_cbItemsLang[i].Tag) == Properties.Settings.Default.CultureInfo)
                {
                    cbLanguage.SelectedItem = m_cbItemsLang[i];
                    break;
                }
            }

            // Adding market items to the marketComboBox
            String[] availableMarkets = Data.Catalog.MasterCatalog.GetSupportedMarkets();
            m_cbItemsMarket = new ComboBoxItem[availableMarkets.Length];
            for (int i = 0; i < m_cbItemsMarket.Length; ++i)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Tag = availableMarkets[i];
                item.Content = Data.Catalog.MasterCatalog.GetDescriptionFromResource("Market." + availableMarkets[i]);
                cbMarket.Items.Add((m_cbItemsMarket[i] = item));
            }

            // select the market setting
            for (int i = 0; i < m_cbItemsMarket.Length; ++i)
            {
                // Unlike the language loop, there is no default here: if the stored market matches
                // no tag, no market item is selected.
                if (((String)m_cbItemsMarket[i].Tag) == Properties.Settings.Default.Market)
                {
                    cbMarket.SelectedItem = m_cbItemsMarket[i];
                    break;
                }
            }
        }

        private void btBrand_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the branding window is closed.
            FmBranding fm = new FmBranding();
            fm.ShowDialog();
        }

        #region Ok: Collecting the UI information on OK event popup
        /// <summary>
        /// Hooks the popup's OK event to popup_OkClick, which is the only place the selections are
        /// stored.
        /// </summary>
        public void SubscribeForEventOk(FmPopup popup)
        {
            popup.OkClick += new EventHandler(popup_OkClick);
        }

        private void popup_OkClick(object sender, EventArgs e)
        {
            // Reads the Tag of the item at each box's selected index and stores these codes, not
            // the displayed descriptions.
            Properties.Settings.Default.CultureInfo = (String)m_cbItemsLang[cbLanguage.SelectedIndex].Tag;
            Properties.Settings.Default.Market = (String)m_cbItemsMarket[cbMarket.SelectedIndex].Tag;
        }
        #endregion
    }
}
