using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.Misc;

namespace Prideno.Tests
{
  /// <summary>
  /// Puts the program into the state its start leaves it in, without the parts that need WPF:
  /// logging configured with every switch off (as a new log configuration file has it) and the
  /// shipped master catalog loaded as MasterCatalog loads it.
  /// </summary>
  internal static class ProgramState
  {
    private static readonly object m_lock = new object();

    public static string CatalogFile
    {
      get { return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MasterCatalog.DE.evdat"); }
    }

    public static MasterCatalogData ReadCatalog()
    {
      using (FileStream stream = new FileStream(CatalogFile, FileMode.Open, FileAccess.Read))
      {
        return (MasterCatalogData)new XmlSerializer(typeof(MasterCatalogData)).Deserialize(stream);
      }
    }

    public static void Start()
    {
      lock (m_lock)
      {
        SetStatic(typeof(LogX), "m_logConfig", new LogXConfigPrideno());
        if (GetStatic(typeof(MasterCatalog), "m_masterCatalog") == null)
        {
          MasterCatalog catalog = (MasterCatalog)FormatterServices.GetUninitializedObject(typeof(MasterCatalog));
          typeof(MasterCatalog).GetField("m_masterCatalogData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(catalog, ReadCatalog());
          SetStatic(typeof(MasterCatalog), "m_masterCatalog", catalog);
        }
      }
    }

    private static object GetStatic(System.Type type, string field)
    {
      return type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    private static void SetStatic(System.Type type, string field, object value)
    {
      type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }
  }
}
