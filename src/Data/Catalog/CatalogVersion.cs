namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// The catalog version of the data administered by the master catalog.
    /// </summary>
    internal class CatalogVersion
    {
        // the divider character to separate the parts of the version number
        private static char m_divider = '#';

        /// <summary>
        /// The version for the catalog.
        /// </summary>
        private string m_version = "";

        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        public CatalogVersion()
        {
            // The default version is the application version with minor version 0, for example
            // "A#0" when the application version is "A".
            m_version = AssembleVersion(App.ApplicationVersion, 0);
        }

        /// <summary>
        /// Instnatiates a new instance of this class parsing version number from master data.
        /// </summary>
        /// <param name='version'>
        /// The version of the master data.
        /// </param>
        public CatalogVersion(string version)
        {
            Parse(version);
        }

        /// <summary>
        /// Returns the new version with the incremented minor version.
        /// </summary>     
        /// <returns>
        /// The incremented minor version.
        /// </returns>
        public string IncMinorVersion()
        {
            return AssembleVersion(GetMajorVersion(), GetMinorVersionAsInt() + 1);
        }

        /// <summary>
        /// Determines whether this instance is minor version deprecated by the specified newVersion.
        /// </summary>
        /// <returns>
        /// If true it is deprecated.
        /// </returns>
        /// <param name='newVersion'>
        /// The new version to compare to.
        /// </param>
        public bool isMinorVersionDeprecated(string newVersion)
        {
            // A larger number in the remote minor version marks this one as outdated; major
            // versions are not compared here.
            return (GetMinorVersionAsInt() < new CatalogVersion(newVersion).GetMinorVersionAsInt());
        }

        /// <summary>
        /// Determines whether this instance is major version deprecated by the specified newVersion.
        /// </summary>
        /// <returns>
        /// If true it is deprecated.
        /// </returns>
        /// <param name='newVersion'>
        /// The new version to compare to.
        /// </param>
        public bool isMajorVersionDeprecated(string newVersion)
        {            
            // Any difference in the major part, newer or older, counts as deprecated.
            return (GetMajorVersion() != new CatalogVersion(newVersion).GetMajorVersion());
        }

        /// <summary>
        /// Devides the specified version into its parts.
        /// </summary>
        /// <returns>
        /// The divide version parts.
        /// </returns>
        /// <param name='version'>
        /// The version to split in parts.
        /// </param>
        private static string[] DivideVersion(string version)
        {
            // The string must split into exactly two non-empty parts around '#'; anything else
            // falls back to the default version.
            string[] versionParts = version.Split(m_divider);

            if (versionParts == null || versionParts.Length != 2 || 
                versionParts[0].Length < 1 || versionParts[1].Length < 1)
            {
                // The default is always well formed, so this recursion ends after one step, as
                // long as the application version contains no '#'.
                return DivideVersion(new CatalogVersion().ToString());
            }

            return versionParts;
        }

        /// <summary>
        /// Assembles the version out of the specified parts.
        /// </summary>
        /// <returns>
        /// The assembled version.
        /// </returns>
        /// <param name='majorVersion'>
        /// The major version.
        /// </param>
        /// <param name='minorVersion'>
        /// The minor version.
        /// </param>
        private static string AssembleVersion(string majorVersion, int minorVersion)
        {
            return majorVersion + m_divider + minorVersion;
        }

        /// <summary>
        /// Gets the major version of the current version.
        /// </summary>
        /// <returns>
        /// The major version.
        /// </returns>
        private string GetMajorVersion()
        {
            return DivideVersion(m_version)[0];
        }

        /// <summary>
        /// Gets the minor version of the current version.
        /// </summary>
        /// <returns>
        /// The minor version.
        /// </returns>
        private int GetMinorVersionAsInt()
        {
            int minorVersion = 0;

            try
            {
                // A minor part that is not a number becomes 0 instead of throwing.
                minorVersion = System.Int32.Parse(DivideVersion(m_version)[1]);
            }
            catch
            {
                minorVersion = 0;
            }

            return minorVersion;
        }

        /// <summary>
        /// Parses the specified version.
        /// </summary>
        /// <param name='version'>
        /// The version.
        /// </param>
        public void Parse(string version)
        {
            m_version = version;
            // This normalizes the version; for example, "A#x" becomes "A#0", and "bad" becomes the
            // application default.
            m_version = AssembleVersion(GetMajorVersion(), GetMinorVersionAsInt());
        }

        /// <summary>
        /// Returns the representation of this version as string.
        /// </summary>
        /// <returns>
        /// The representation of this version as string.
        /// </returns>
        public override string ToString()
        {
            return m_version;
        }
    }
}
