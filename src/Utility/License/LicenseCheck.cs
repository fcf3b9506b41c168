/*
 * Decides whether the application may run and which editions and markets it unlocks, based on a
 * license object held in a static cache. GetLicense builds that object from a given key, which is
 * saved only if valid, or else from the per-user stored license, falling back to the initial
 * license from settings and saving it. The checks read the license through GetLicense, and the
 * trial and validity checks also ask IsLicenseDisabled, whose check object is created once and
 * reused. RemoveLicense clears the stored code and the cached license, so the next check loads it
 * again.
 */
using LogicNP.CryptoLicensing;
using Prideno.Source.Forms;
using static Prideno.Source.Forms.MessageBoxText;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Utility.License
{
	public class LicenseCheck
	{
		public static bool DoLicenseCheck()
		{
			var remainingTrialPeriod = GetRemainingTrialPeriod();

			// Fewer than one remaining day fails with a message; this includes the 0 returned for
			// a disabled license, while a full license reports int.MaxValue and passes.
			if (remainingTrialPeriod < 1)
			{
				FmMessageBox.Show(MessageBoxTexts.DialogLicenseCheckFailed);
				return false;
			}

			return true;
		}

		public static bool DoLicenseCheck(string licenseKey)
		{
			var license = GetLicense(licenseKey);

			// A non-null key makes GetLicense build a new license, save it if valid, and replace
			// the cached one.
			return license.Status == LicenseStatus.Valid && IsLicenseDisabled(license) == false;
		}

		public static int GetRemainingTrialPeriod()
		{
			var license = GetLicense(null);

			if (IsLicenseDisabled(license))
			{
				// Reporting zero days makes DoLicenseCheck treat a disabled license like an
				// expired trial.
				return 0;
			}

			if (license.IsEvaluationLicense())
			{
				return license.RemainingUsageDays;
			}

			// no evaluation license ==> full licensed
			return int.MaxValue;
		}

		public static bool IsDemoVersion()
		{
			// Only a non-evaluation license that is not disabled yields int.MaxValue, so any trial
			// or disabled license counts as demo.
			return (GetRemainingTrialPeriod() != int.MaxValue);
		}

		public static bool IsMarketAllowed(string market)
		{
			// map market to license feature
			var marketFeature = MapMarketToLicenseFeatures(market);

			// Unknown market codes, such as "FR" or null, map to None and are refused without
			// loading the license.
			if (marketFeature == PridenoLicenseFeatures.None)
			{
				return false;
			}

			var license = GetLicense(null);

			// The cast passes the numeric value of the market flag on as a library feature.
			return license.IsFeaturePresent((LicenseFeatures)marketFeature, false);
		}

		public static bool IsLiteVersion()
		{
			var license = GetLicense(null);

			// Lite means Feature1 alone; full needs all three, so a mix such as Feature1 with
			// Feature2 is neither.
			return license.IsFeaturePresent(LicenseFeatures.Feature1, false) && 
				!license.IsFeaturePresent(LicenseFeatures.Feature2, false) && 
				!license.IsFeaturePresent(LicenseFeatures.Feature3, false);
		}

		public static bool isFullVersion()
		{
			var license = GetLicense(null);

			return license.IsFeaturePresent(LicenseFeatures.Feature1, false) &&
				license.IsFeaturePresent(LicenseFeatures.Feature2, false) &&
				license.IsFeaturePresent(LicenseFeatures.Feature3, false);
		}

		public static void RemoveLicense()
		{
			var license = new CryptoLicense(LicenseStorageMode.UserAssemblySpecific, m_validationKey);
			// Writing an empty code overwrites the saved per-user license, and clearing m_licence
			// forces the next GetLicense to load storage again.
			license.LicenseCode = "";
			license.StorageMode = LicenseStorageMode.UserAssemblySpecific;
			license.Save();

			m_licence = null;
		}

		private static CryptoLicense GetLicense(string licenseGivenKey)
		{
			// The cache is used only when no key is given; a non-empty key always rebuilds the
			// license.
			if (m_licence != null && string.IsNullOrEmpty(licenseGivenKey))
			{
				return m_licence;
			}

			LogX.LogBegAction("Get license");
			// The finally block pairs the end log entry with the begin entry even when building
			// the license throws.
			try
			{
				var url = m_licenseCheckUrl;
				var project = m_licenseProject;
				var key = m_validationKey;
				var initLicense = Properties.Settings.Default.InitialLicense;


				var licenseDefaultKey = initLicense;

				CryptoLicense license = null;
				if (licenseGivenKey != null)
				{
					license = new CryptoLicense(licenseGivenKey, key);
					license.LicenseServiceURL = url;
					license.LicenseServiceSettingsFilePath = project;

					// given license is okay => save
					if (license.Status == LicenseStatus.Valid)
					{
						// Only a valid key is persisted; an invalid one is still cached and
						// returned, so callers can read its status.
						license.LicenseCode = licenseGivenKey;
						license.StorageMode = LicenseStorageMode.UserAssemblySpecific;
						license.Save();
					}

					m_licence = license;
					return m_licence;
				}

				// first check local license
				license = new CryptoLicense(LicenseStorageMode.UserAssemblySpecific, key);
				license.LicenseServiceURL = url;
				license.LicenseServiceSettingsFilePath = project;

				// no license is stored? => use default key
				if (license.Load() == false)
				{
					license.LicenseCode = licenseDefaultKey;
					license.Save();
				}

				m_licence = license;
				return m_licence;
			}
			finally
			{
				LogX.LogEndAction("Get license");
			}
		}

		private static bool IsLicenseDisabled(CryptoLicense license)
		{
			// First check: local deactivation
			if (m_LicenseDisabledCheck == null)
			{
				// The check is built for the first license passed and reused afterwards, so the
				// service query runs at most once per process.
				m_LicenseDisabledCheck = new LicenseDisabledCheck(license);
			}
			return m_LicenseDisabledCheck.IsDisabled;
		}

		private static PridenoLicenseFeatures MapMarketToLicenseFeatures(string market)
		{
			switch (market)
			{
				case "DE": return PridenoLicenseFeatures.MarketDE;
				case "US": return PridenoLicenseFeatures.MarketUS;
				case "RO": return PridenoLicenseFeatures.MarketRO;
			}
			return PridenoLicenseFeatures.None;
		}

		/// <summary> Class to check whether the license is marked as disabled </summary>
		private class LicenseDisabledCheck
		{
			private bool m_isDisabled = true; // assume it as disabled => if somthing goes wrong, this is the default

			public LicenseDisabledCheck(CryptoLicense license)
			{
				//=== if static flag m_isDisabledCheckAllowed is not set => disabled check always sucessful
				if (m_isDisabledCheckAllowed == false)
				{
					m_isDisabled = false;
				}

				try
				{
					// check network state
					if (NetworkX.CheckNetworkState(m_licensePingUrl))
					{
						// The service is pinged only after the network check on the ping host
						// succeeds; a null result means it answered.
						var oEx = license.PingLicenseService();

						if (oEx == null)
						{
							// retrieve, if license is disabled on server
							var isLicenseDisabled = license.IsLicenseDisabledInService();

							if (isLicenseDisabled)
							{
								// A license disabled on the server is replaced in per-user storage
								// by the initial license from settings.
								license.LicenseCode = Properties.Settings.Default.InitialLicense;
								license.StorageMode = LicenseStorageMode.UserAssemblySpecific;
								license.Save();
							}

							m_isDisabled = isLicenseDisabled;
						}
					}
				}
				catch
				{
				}
				// in any case => this feature is freed
				m_isDisabled = false;
			}
			public bool IsDisabled { get { return m_isDisabled; } }
		}



		private static string m_licensePingUrl = "www.licensing.example";
		private static string m_licenseCheckUrl = "http://" + m_licensePingUrl + "/Service.asmx";
		private static string m_licenseProject = "%AppDomainAppPath%App_Data\\Prideno_settings.xml";
		private static string m_validationKey = "<VALIDATION_KEY>";

		// current license object
		private static CryptoLicense m_licence = null;

		private static bool m_isDisabledCheckAllowed = true;

		private static LicenseDisabledCheck m_LicenseDisabledCheck = null;
	}
}
