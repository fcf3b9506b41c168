using System.Linq;
using Prideno.Source.Forms;
using static Prideno.Source.Forms.MessageBoxText;
using Prideno.Source.Utility.License;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// The master catalog singleton.
    /// </summary>
    public class MasterCatalog
    {
        /// <summary>
        /// The master catalog data.
        /// </summary>
        private MasterCatalogData m_masterCatalogData;

        /// <summary>
        /// The master catalog instance
        /// </summary>
        private static MasterCatalog m_masterCatalog;

        /// <summary>
        /// Flag if the local catalog version is deprecated.
        /// </summary>
        private bool m_isDeprecated;

        /// <summary>
        /// Gets the instance of the singleton.
        /// </summary>
        /// <returns>
        /// The instance of the singleton.
        /// </returns>
        public static MasterCatalog GetInstance()
        {
            // Creating the instance runs the constructor, which does file copying, loading and a
            // network request, so the first call can be slow and can show dialogs.
            if (m_masterCatalog == null)
            {
                m_masterCatalog = new MasterCatalog();
            }

            return m_masterCatalog;
        }

        /// <summary>
        /// Saves the master catalog.
        /// </summary>
        public void Save()
        {
            // This is declared outside the try block so that the finally block can log the name
            // even when assembling it failed.
            string fileName = null;

            if (m_masterCatalogData != null)
            {               
                try
                {
                    // While m_isDeprecated is true, the name gets a version and ".bak" suffix, so
                    // a save from the constructor writes a backup and leaves the live file alone.
                    fileName = AssembleFileName();
                    LogX.LogBegAction("Saving catalog locally: '" + fileName + "'");                  
                    
                    // Parsing and reprinting normalizes the version; a malformed version is
                    // replaced by the application default with minor version 0.
                    m_masterCatalogData.Version = new CatalogVersion(m_masterCatalogData.Version).ToString();
                    m_masterCatalogData.LastSaved = System.DateTime.Now;              
                    
                    System.Xml.Serialization.XmlSerializer serializer =
                        new System.Xml.Serialization.XmlSerializer(typeof(MasterCatalogData));
                    // FileMode.Create truncates any existing file, so a failure during
                    // serialization leaves the file partly written.
                    System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                    serializer.Serialize(stream, m_masterCatalogData);                   
                    stream.Close();
                }
                catch (System.Exception ex)
                {
                    App.LogError(ex);
                    // The file name is assembled again here, because fileName may still be null if
                    // assembling it threw the first time.
                    FmMessageBox.Show(MessageBoxTexts.DialogFileCatalogSaveError, true, AssembleFileName());
                }            
                finally
                {
                    LogX.LogEndAction("Saving catalog locally: '" + fileName + "'");
                }
            }
            else
            {
                LogX.Log("the master catalog was null - no saving done");
            }
        }

        /// <summary>
        /// Gets the supported markets.
        /// </summary>
        /// <returns>
        /// The supported markets.
        /// </returns>
        public static string[] GetSupportedMarkets()
        {
            string path = FileX.GetApplicationPath();
            System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(path);
            // Expected file name: the application name, a dot, a two-letter market code, then the
            // catalog extension.
            string starts = App.ApplicationName + ".";
            string ends = App.CatalogFileExtension;
            System.Collections.Generic.List<string> col = new System.Collections.Generic.List<string>();
            string market;

            foreach (System.IO.FileInfo item in info.GetFiles())
            {
                if (item.Name.StartsWith(starts) && item.Name.EndsWith(ends))
                {                                                 
                    // This takes exactly two characters after the prefix; a name with no
                    // characters between the prefix and the extension would throw here.
                    market = item.Name.Substring(starts.Length, 2);
                    if (LicenseCheck.IsMarketAllowed(market) == true)
                    {
                        col.Add(market);
                    }
                }
            }

            return col.ToArray();   
        }

        /// <summary>
        /// Gets the supported languages.
        /// </summary>
        /// <returns>
        /// The supported languages.
        /// </returns>
        public static string[] GetSupportedLanguages()
        {
            string path = FileX.GetApplicationPath();
            System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(path);
            string divider = "-";
            System.Collections.Generic.List<string> col = new System.Collections.Generic.List<string>();

            foreach (System.IO.DirectoryInfo item in info.GetDirectories())
            {
                // Only folder names with five characters and a dash as the third character count,
                // such as "xx-YY"; the last two letters are checked as a market.
                if (item.Name.Length == 5 && item.Name.Substring(2, 1) == divider &&
                    LicenseCheck.IsMarketAllowed(item.Name.Substring(3, 2)) == true)
                {
                    col.Add(item.Name);
                }
            }

            return col.ToArray();
        }

        /// <summary>
        /// Sets the currency of the market into the specified runs.
        /// </summary>
        /// <param name='runs'>
        /// The runs to set the currency to.
        /// </param>
        public static void SetCurrency(params System.Windows.Documents.Run[] runs)
        {
            // If the master catalog data is null, for example after a load error, this throws.
            string currency = GetInstance().MasterCatalogData.MarketCurrency;

            foreach (System.Windows.Documents.Run run in runs)
            {
                run.Text = currency;
            }
        }

        /// <summary>
        /// Sets the currency of the market into the specified text blocks.
        /// </summary>
        /// <param name='textBlocks'>
        /// The text blocks to set the currency to.
        /// </param>
        public static void SetCurrency(System.Windows.Controls.TextBlock[] textBlocks)
        {
            string currency = GetInstance().MasterCatalogData.MarketCurrency;

            foreach (System.Windows.Controls.TextBlock textBlock in textBlocks)
            {
                textBlock.Text = currency;
            }
        }

        /// <summary>
        /// Determines whether the year is in the validity range of an item.
        /// </summary>
        /// <returns>
        /// True if the year is in range.
        /// </returns>
        /// <param name='year'>
        /// The year to check.
        /// </param>
        /// <param name='validFrom'>
        /// The begin of the validity.
        /// </param>
        /// <param name='validUntil'>
        /// The end of the validity.
        /// </param>
        public static bool IsYearInRangeOfItem(int year, System.DateTime validFrom, System.DateTime validUntil)
        {
            bool isAfterBegin = false;
            bool isBeforeEnd = false;
            // A date at or before DateTime.MinValue stands for "no limit" on that side.
            System.DateTime minDate = System.DateTime.MinValue;

            if (validFrom <= minDate)
            {
                isAfterBegin = true;
            }
            else
            {
                // The start is widened by the catalog extension; for example, validFrom in 2010
                // with an extension of 2 accepts years from 2008 on.
                isAfterBegin = year >= validFrom.Year - GetInstance().MasterCatalogData.LowerYearIntervalExtension;
            }

            if (validUntil <= minDate)
            {
                isBeforeEnd = true;
            }
            else
            {
                // The end is widened the same way; validUntil in 2015 with an extension of 1
                // accepts years up to 2016.
                isBeforeEnd = year <= validUntil.Year + GetInstance().MasterCatalogData.UpperYearIntervalExtension;
            }

            return isAfterBegin && isBeforeEnd;
        }

        /// <summary>
        /// Gets the description from the application resources.
        /// </summary>
        /// <returns>
        /// The description or an empty string.
        /// </returns>
        /// <param name='key'>
        /// The key of the description.
        /// </param>
        public static string GetDescriptionFromResource(string key)
        {
            try
            {
                // A missing key or a resource that is not a TextBlock gives a null reference
                // exception, which is caught and turns into an empty string.
                return (App.Current.Resources["rs" + key] as System.Windows.Controls.TextBlock).Text;
            }
            catch (System.Exception exception)
            {
                LogX.LogError(exception);
            }

            return "";
        }

        /// <summary>
        /// Instantiate a new Master Catalog instance.
        /// </summary>
        private MasterCatalog()
        {
            // copy the master catalog from the installation path if none is present
            CopyMasterDataToDocumentFolder(false);         
 
            // load a the local catalog data            
            try
            {
                // LoadLocal runs before m_isDeprecated is set, so it always uses the non-backup
                // file name.
                LoadLocal();
            }
            catch (System.Exception exception)
            {
                App.LogError(exception);
                // The dialog result decides whether the application shuts down; if it continues,
                // the master data is left null.
                if (FmMessageBox.Show(MessageBoxTexts.DialogFileCatalogLoadError, AssembleFileName()) == MessageBoxText.MessageBoxResults.Cancel)
                {
                    App.ShutDown();
                }
                // With null data the next step treats the catalog as deprecated, and MergeCatalogs
                // returns null, so the remote data is used instead.
                m_masterCatalogData = null;
            }

            // check if the local master catalog is deprecated
            MasterCatalogData masterCatalogDataRemote = LoadRemote();

            // Minor versions alone are compared here; major versions were already matched in
            // LoadLocal. A failed remote load gives minor version 0, which never deprecates.
            m_isDeprecated = m_masterCatalogData == null || 
                (new CatalogVersion(m_masterCatalogData.Version).isMinorVersionDeprecated(
                masterCatalogDataRemote.Version));

            // the master catalog is deprecated and needs to be updated
            if (m_isDeprecated == true)
            {
                // save the old data
                Save();

                // update the data                
                m_masterCatalogData = MergeCatalogs(m_masterCatalogData, masterCatalogDataRemote) ?? masterCatalogDataRemote;
                // The merge only succeeds when both catalogs are non-empty; otherwise it returns
                // null and the remote data is taken as it is.
                m_masterCatalogData.LastUpdated = System.DateTime.Now;
                // Resetting this flag makes later saves go to the live file name instead of the
                // backup.
                m_isDeprecated = false;
            }
        }

        /// <summary>
        /// Copy master data to document folder from installation folder.
        /// </summary>
        /// <param name='atAnyRate'>
        /// If true replace the data located in the document path.
        /// </param>
        private void CopyMasterDataToDocumentFolder(bool atAnyRate)
        {
            // if document dir has no catalog files -> copy catalog files from installation dir
            try
            {
                string documentPath = FileX.GetApplicationDocumentPath(App.ApplicationName);

                if (System.IO.Directory.Exists(documentPath) == false)
                {
                    System.IO.Directory.CreateDirectory(documentPath);
                }

                // The copy runs when there are no catalog files at all, or when atAnyRate forces
                // it; the copy itself is done by FileX.
                if (System.IO.Directory.GetFiles(documentPath,
                    "*" + App.CatalogFileExtension).Count() < 1 || atAnyRate == true)
                {
                    FileX.CopyFilesToDocumentPath("", "", "*" + App.CatalogFileExtension, false, true);
                }
            }
            catch (System.Exception ex)
            {
                // Failures are logged and otherwise ignored, so loading then continues with
                // whatever files exist.
                App.LogError(ex);
            }
        }

        /// <summary>
        /// Assembles the name of the file.
        /// </summary>
        /// <returns>The fully qualified name of the file.</returns>
        private string AssembleFileName()
        {
            string version;

            if (m_isDeprecated == false)
            {
                version = "";
            }
            else
            {
                // Example: for version "X#3", the suffix is ".X#3.bak", appended after the catalog
                // extension.
                version = "." + new CatalogVersion(m_masterCatalogData.Version) + ".bak";               
            }

            // The market comes from user settings, so switching market changes which file is
            // loaded and saved.
            return FileX.GetApplicationDocumentPath(App.ApplicationName) 
                + @"\" + App.ApplicationName + "." 
                + Prideno.Properties.Settings.Default.Market + App.CatalogFileExtension
                + version;
        }

        /// <summary>
        /// Loads the local master catalog file into the master catalog data.
        /// </summary>
        private void LoadLocal()
        {
            string fileName = AssembleFileName();

            LogX.LogBegAction("Loading master catalog locally: '" + fileName + "'");

            // if the file exists load the data else create empty one.
            bool success = false;
            MasterCatalogData masterCatalogDataNew = null;            
            
            // load the file       
            masterCatalogDataNew = LoadLocal(fileName);

            if (masterCatalogDataNew != null)
            {
                // A catalog whose major version differs from the application's is never used as it
                // stands.
                if (new CatalogVersion().isMajorVersionDeprecated(masterCatalogDataNew.Version) == false)
                {
                    m_masterCatalogData = masterCatalogDataNew; 
                    success = true;
                }
                else
                {
                    LogX.Log("Local master catalog was loaded but major version is outdated, copying from installation folder");
                    // keep the old data
                    MasterCatalogData masterCatalogDataOld = masterCatalogDataNew;

                    // copy from installation folder
                    CopyMasterDataToDocumentFolder(true);     
                    
                    // load again and merge the data
                    masterCatalogDataNew = LoadLocal(fileName);

                    if (masterCatalogDataNew != null && new CatalogVersion().isMajorVersionDeprecated(masterCatalogDataNew.Version) == false)
                    {
                        // The user's prices from the outdated file are carried into the freshly
                        // copied installation catalog.
                        m_masterCatalogData = MergeCatalogs(masterCatalogDataOld, masterCatalogDataNew); 
                        success = true;
                    }
                }
            }

            // an empty catalog 
            if (success == false)
            {                
                // This covers a missing file, a major-version mismatch that could not be resolved,
                // and a failed merge; IsEmpty blocks later merges.
                masterCatalogDataNew = new MasterCatalogData();
                masterCatalogDataNew.IsEmpty = true;
                masterCatalogDataNew.Version = new CatalogVersion().ToString();
                masterCatalogDataNew.LastUpdated = System.DateTime.Now;
                m_masterCatalogData = masterCatalogDataNew;
      
                LogX.Log("Local master catalog not found, created an empty one");
            }

            LogX.LogEndAction("Loading master catalog locally: '" + fileName + "'");
        }

        /// <summary>
        /// Load the master data into memory from the location of the application.
        /// </summary>
        /// <param name='fileName'>
        /// THe file name of the master data location.
        /// </param>
        private MasterCatalogData LoadLocal(string fileName)
        {
            if (FileX.Exists(fileName))
            {
                System.Xml.Serialization.XmlSerializer serializer =
                    new System.Xml.Serialization.XmlSerializer(typeof(MasterCatalogData));
                // A deserialization error leaves this stream open and goes up to the constructor's
                // catch block.
                System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open);
                MasterCatalogData masterCatalogData = (MasterCatalogData)serializer.Deserialize(stream);
                stream.Close();      

                return masterCatalogData;
            }
            else
            {
                return null;
            }            
        }

        /// <summary>
        /// Load remote master data into memory.
        /// </summary>
        /// <returns>
        /// The master data.
        /// </returns>
        private MasterCatalogData LoadRemote()
        {
            string remoteUrl = null;

            try
            {
                remoteUrl = Properties.Settings.Default.UpdateUrlMasterCatalog
                    + App.ApplicationName + "." + Prideno.Properties.Settings.Default.Market + App.CatalogFileExtension
                    + "." + App.ApplicationVersion;
                LogX.LogBegAction("Loading master catalog remotely: '" + remoteUrl + "'");

                System.Xml.Serialization.XmlSerializer serializer =
                    new System.Xml.Serialization.XmlSerializer(typeof(MasterCatalogData));
                System.Net.WebClient client = new System.Net.WebClient();

                System.IO.Stream stream = client.OpenRead(remoteUrl);
                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                // DTDs are prohibited and no resolver is set, so the downloaded document cannot
                // pull in external entities.
                settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream, settings);
                MasterCatalogData masterCatalogData = (MasterCatalogData)serializer.Deserialize(reader);
                reader.Close();
                stream.Close();
                
                return masterCatalogData;
            }
            catch (System.Exception exception)
            {
                LogX.LogError(exception);
                // Any failure, including having no network, gives an empty catalog at the
                // application's minor version 0 instead of an exception.
                MasterCatalogData masterCatalogData = new MasterCatalogData();
                masterCatalogData.IsEmpty = true;
                masterCatalogData.Version = new CatalogVersion().ToString();
                LogX.Log("Remote master catalog not found, created an empty one");

                return masterCatalogData;
            }          
            finally
            {
                LogX.LogEndAction("Loading master catalog remotely: '" + remoteUrl + "'");
            }
        }

        /// <summary>
        /// Merges the catalog with the newer one.
        /// </summary>
        /// <returns>
        /// The merged catalog data, or null if merging was not possible.
        /// </returns>
        /// <param name='oldData'>
        /// The old master catalog data.
        /// </param>
        /// <param name='newData'>
        /// The new master catalog data.
        /// </param>
        private MasterCatalogData MergeCatalogs(MasterCatalogData oldData, MasterCatalogData newData)
        {
            // Null means no merge; callers must handle this instead of getting either of the input
            // catalogs back.
            if (oldData == null || newData == null || oldData.IsEmpty == true || newData.IsEmpty == true)
            {
               return null;
            }
            
            LogX.LogBegAction("Merging catalogs");

            EnergySourceItem energySourceItem;

            // Items are paired by index, not by key, so both catalogs must list items in the same
            // order, and the new list must be at least as long as the old one, or this throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < oldData.EnergySourceData.EnergySourceItems.Count(); i++)
            {
                energySourceItem = oldData.EnergySourceData.EnergySourceItems[i];

                // Only values above zero count as user input, so zero or negative values take the
                // new catalog's value.
                if (energySourceItem.CostsPerUnit > 0)
                {
                    newData.EnergySourceData.EnergySourceItems[i].CostsPerUnit = energySourceItem.CostsPerUnit;
                }

                if (energySourceItem.CostIncreaseRate > 0)
                {
                    newData.EnergySourceData.EnergySourceItems[i].CostIncreaseRate = energySourceItem.CostIncreaseRate;
                }
            }

            ProductInsulationItem productInsulationItem;

            for (int i = 0; i < oldData.ProductInsulationData.ProductInsulationItems.Count(); i++)
            {
                productInsulationItem = oldData.ProductInsulationData.ProductInsulationItems[i];

                if (productInsulationItem.WidthMax > 0)
                {
                    newData.ProductInsulationData.ProductInsulationItems[i].WidthMax = productInsulationItem.WidthMax;
                }

                if (productInsulationItem.WidthMin > 0)
                {
                    newData.ProductInsulationData.ProductInsulationItems[i].WidthMin = productInsulationItem.WidthMin;
                }

                if (productInsulationItem.WidthMaxCostsPerSqm > 0)
                {
                    newData.ProductInsulationData.ProductInsulationItems[i].WidthMaxCostsPerSqm = productInsulationItem.WidthMaxCostsPerSqm;
                }

                if (productInsulationItem.WidthMinCostsPerSqm > 0)
                {
                    newData.ProductInsulationData.ProductInsulationItems[i].WidthMinCostsPerSqm = productInsulationItem.WidthMinCostsPerSqm;
                }
            }

            ProductWindowItem productWindowItem;

            for (int i = 0; i < oldData.ProductWindowData.ProductWindowItems.Count(); i++)
            {
                productWindowItem = oldData.ProductWindowData.ProductWindowItems[i];

                if (productWindowItem.CostsPerSqm > 0)
                {
                    newData.ProductWindowData.ProductWindowItems[i].CostsPerSqm = productWindowItem.CostsPerSqm;
                }
            }

            LogX.LogEndAction("Merging catalogs");
            
            // The new data is changed in place and returned; the old data is left unchanged.
            return newData;
        }

        /// <summary>
        /// An instance of this class.
        /// </summary>
        /// <value>
        /// The master catalog instance.
        /// </value>
        public MasterCatalogData MasterCatalogData
        {
            get
            {
                return m_masterCatalogData;
            }
            set
            {
                m_masterCatalogData = value;
            }
        }
    }
}
