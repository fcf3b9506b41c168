/*
 * Pulls listing data out of a project XML file without loading it fully. The constructor registers
 * six wanted element names with a false found status. extractInfo reads forward and keeps the
 * first text of each wanted element, stopping once all six are found. It then decodes the base64
 * image, copies the description and years, parses the building and house enums with a fallback to
 * None, and combines them for the ProjectFileInfo. Because found text is added to a dictionary, an
 * instance supports one extractInfo call. A second call, or a wanted element carrying text twice,
 * throws on the duplicate key.
 */
using System.Xml;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Prideno.Source.Controls.ModuleCommon.Misc;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Forms
{
  class ProjectFileInfoExtractor
  {
    private const string m_xmlElemBuildingImage = "BuildingImageByteArray";
    private const string m_xmlElemProjectDesc = "ProjectDescription";
    private const string m_xmlElemDateFrom = "Year";
    private const string m_xmlElemDateUntil = "YearEndRange";
    private const string m_xmlElemBuildingType = "BuildingType";
    private const string m_xmlElemHouseType = "HouseType";
    /// <summary>
    /// The file name part of this path becomes the project name shown in the list.
    /// </summary>
    private string m_projectFilePath = "";

    private Dictionary<string, bool> m_xmlElement2Status = new Dictionary<string, bool>();
    private Dictionary<string, string> m_xmlElement2Content = new Dictionary<string, string>();
  
    public ProjectFileInfoExtractor(string projectFilePath)
    {
      m_projectFilePath = projectFilePath;
      m_xmlElement2Status.Add(m_xmlElemBuildingImage, false);
      m_xmlElement2Status.Add(m_xmlElemProjectDesc, false);
      m_xmlElement2Status.Add(m_xmlElemDateFrom, false);
      m_xmlElement2Status.Add(m_xmlElemDateUntil, false);
      m_xmlElement2Status.Add(m_xmlElemHouseType, false);
      m_xmlElement2Status.Add(m_xmlElemBuildingType, false);
    }

    public ProjectFileInfo extractInfo()
    {
      string projectName = System.IO.Path.GetFileName(m_projectFilePath);
      using (XmlTextReader reader = new XmlTextReader(m_projectFilePath))
      {
        // With no resolver, external DTDs and entities referenced by the file are not fetched.
        reader.XmlResolver = null;
        string currentXmlElement = "";
        // This counts the elements still missing, and the loop ends when it reaches zero or at the
        // end of the file.
        int xmlFeaturesSearched = m_xmlElement2Status.Count;
        while (xmlFeaturesSearched > 0 && reader.Read())
        {
          switch (reader.NodeType)
          {
            case XmlNodeType.Element:
              // currentXmlElement is not reset at end tags, so text is attributed to the most
              // recent start tag.
              currentXmlElement = reader.Name;
              break;

            case XmlNodeType.Text:
              // Only Text nodes count. Empty elements and CDATA content leave an element's status
              // false.
              if (m_xmlElement2Status.ContainsKey(currentXmlElement) == true)
              {
                xmlFeaturesSearched--;
                m_xmlElement2Status[currentXmlElement] = true;
                m_xmlElement2Content.Add(currentXmlElement, reader.Value);
              }
              break;
          }
        }
      }

      BitmapSource buildingBitMap = null;
      if (m_xmlElement2Status[m_xmlElemBuildingImage] == true)
      {
        // Invalid base64 throws FormatException, which is not caught here.
        byte[] rawBytes = System.Convert.FromBase64String(m_xmlElement2Content[m_xmlElemBuildingImage]);
        buildingBitMap = ImageX.ConvertByteArrayToMediaSource(rawBytes);
        // A 1x1 image is replaced by a white dummy bitmap. If the element was never found,
        // buildingBitMap stays null.
        if (buildingBitMap.Width == 1 && buildingBitMap.Height == 1)
        {
          buildingBitMap = ImageX.CreateWhiteDummyBitmapSource();
        }
      }
      string projectDesc = "";
      if (m_xmlElement2Status[m_xmlElemProjectDesc] == true)
      {
        projectDesc = m_xmlElement2Content[m_xmlElemProjectDesc];
      }
      string dateFrom = "";
      if (m_xmlElement2Status[m_xmlElemDateFrom] == true)
      {
        dateFrom = m_xmlElement2Content[m_xmlElemDateFrom];
      }
      string dateUntil= "";
      if (m_xmlElement2Status[m_xmlElemDateUntil] == true)
      {
        dateUntil = m_xmlElement2Content[m_xmlElemDateUntil];
      }


      // Enum.Parse is case-sensitive here and also accepts numeric text. Any unknown name falls
      // back to None.
      BuildingTypes buildingType = BuildingTypes.None;
      if (m_xmlElement2Status[m_xmlElemBuildingType] == true)
      {
        try
        {
          buildingType = (BuildingTypes)System.Enum.Parse(typeof(BuildingTypes), m_xmlElement2Content[m_xmlElemBuildingType]);
        }
        catch
        { 
          // if e.g. the property file contains a wrong string value
          buildingType = BuildingTypes.None;
        }
      }

      HouseTypes houseType = HouseTypes.None;
      if (m_xmlElement2Status[m_xmlElemHouseType] == true)
      {
        try
        {
          houseType = (HouseTypes)System.Enum.Parse(typeof(HouseTypes), m_xmlElement2Content[m_xmlElemHouseType]);
        }
        catch 
        { 
          // if e.g. the property file contains a wrong string value
          houseType = HouseTypes.None;
        }
      }

      // Both enums, possibly None, are folded into one display string, which also feeds
      // ProjectFileInfo.SortingCriteria.
      string buildingTypeCombi = BuildingTypeHelper.AssembleBuildingType(buildingType, houseType);
      return new ProjectFileInfo(buildingBitMap, projectName, projectDesc, buildingTypeCombi, dateFrom, dateUntil);
    }
  }
}
