// Stand-in for the commercial licensing library (LogicNP.CryptoLicensing), which cannot be had
// here. It carries only the members the program calls and stands for a licence server that always
// refuses: no licence code is valid, no feature is present, an evaluation licence has no days left
// and the licence service is never reachable.
using System;

namespace LogicNP.CryptoLicensing
{
  public enum LicenseStatus
  {
    Valid,
    InValid,
    NotValidated
  }

  public enum LicenseStorageMode
  {
    None,
    UserAssemblySpecific
  }

  [Flags]
  public enum LicenseFeatures
  {
    Feature1 = 1 << 0,
    Feature2 = 1 << 1,
    Feature3 = 1 << 2,
    Feature4 = 1 << 3,
    Feature5 = 1 << 4,
    Feature6 = 1 << 5
  }

  public class CryptoLicense
  {
    public CryptoLicense(LicenseStorageMode storageMode, string validationKey)
    {
      StorageMode = storageMode;
      LicenseCode = "";
    }

    public CryptoLicense(string licenseCode, string validationKey)
    {
      StorageMode = LicenseStorageMode.None;
      LicenseCode = licenseCode;
    }

    public string LicenseCode { get; set; }

    public LicenseStorageMode StorageMode { get; set; }

    public string LicenseServiceURL { get; set; }

    public string LicenseServiceSettingsFilePath { get; set; }

    /// <summary>No code is ever validated.</summary>
    public LicenseStatus Status
    {
      get { return LicenseStatus.InValid; }
    }

    /// <summary>An unvalidated licence counts as an evaluation with no days left.</summary>
    public int RemainingUsageDays
    {
      get { return 0; }
    }

    public bool IsEvaluationLicense()
    {
      return true;
    }

    public bool IsFeaturePresent(LicenseFeatures feature, bool checkAll)
    {
      return false;
    }

    /// <summary>Nothing is stored, so nothing can be loaded.</summary>
    public bool Load()
    {
      return false;
    }

    public void Save()
    {
    }

    public Exception PingLicenseService()
    {
      return new InvalidOperationException("The licence service is not reachable.");
    }

    public bool IsLicenseDisabledInService()
    {
      return true;
    }
  }
}
