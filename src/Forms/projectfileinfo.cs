/*
 * Holds one project's display data: picture, name, description, building type and year range. A
 * second constructor creates a placeholder flagged as an empty project. The date getters blank out
 * one-character values, and SortingCriteria derives a fixed-width sort key from those cleaned
 * dates and the type.
 */
using System.Windows.Media.Imaging;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Forms
{
  public class ProjectFileInfo
  {
    public ProjectFileInfo(BitmapSource buildingPic, string projectName, string projectDesc, string buildingType, string dateFrom, string dateUntil)
    {
      m_buildingPic = buildingPic;
      m_projectName = projectName;
      m_projectDesc = projectDesc;
      m_buildingType = buildingType;
      m_dateFrom = dateFrom;
      m_dateUntil = dateUntil;
    }

    /// <summary>
    /// The placeholder reuses ProjectDesc for its text, and its other strings keep their ""
    /// initializers.
    /// </summary>
    public ProjectFileInfo(string emptyTextDescription, BitmapSource buildingPic)
    {
      m_isEmptyProject = true;
      m_projectDesc = emptyTextDescription;
      m_buildingPic = buildingPic;
    }

    public string SortingCriteria
    {
      get
      {
        // we use 9999 because there can be buildings with Unknown age that has no range at all
        return ("0000" + DateFrom).Substring(("0000" + DateFrom).Length - 4) + ("9999" + DateUntil).Substring(("9999" + DateUntil).Length - 4) + BuildingType;
      }
    }

    public bool IsEmptyProject
    {
      get { return m_isEmptyProject; }
    }

    public BitmapSource BuildingPic
    {
      get { return m_buildingPic; }
    }

    public string BuildingType
    {
      get { return m_buildingType; }
    }

    public string ProjectName
    {
      get { return m_projectName; }
    }

    public string ProjectDesc
    {
      get { return m_projectDesc; }
    }

    public string DateFrom
    {
      // Values of length 0 or 1, such as "0", count as missing and return "".
      get { if (m_dateFrom.Length <= 1) {return "";} else {return m_dateFrom;}; }
    }

    public string DateUntil
    {
      get { if (m_dateUntil.Length <= 1) {return "";} else {return m_dateUntil;}; }
    }

    public string DateDiv
    {
      // The getter also stores its result in m_dateDiv. The hyphen appears only when both years
      // are present, as in 1950-1960.
      get { return m_dateDiv = (!string.IsNullOrEmpty(DateFrom) && !string.IsNullOrEmpty(DateUntil)) ? "-" : ""; }
    }

    private bool m_isEmptyProject = false;

    private BitmapSource m_buildingPic = null;

    private string m_buildingType = "";

    private string m_projectName = "";

    private string m_projectDesc = "";

    private string m_dateFrom = "";

    private string m_dateUntil = "";

    private string m_dateDiv = "";
  }
}
