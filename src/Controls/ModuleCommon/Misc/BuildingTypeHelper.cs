/*
 * Turns a house type and building type into a caption read from application resources, where each
 * caption is stored as a TextBlock whose Text is returned.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Controls.ModuleCommon.Misc
{
    public class BuildingTypeHelper
    {
        public static string AssembleBuildingType(BuildingTypes enumBuildingType, HouseTypes enumHouseType)
        {
            // Stays empty when no case matches, for example a single-family house whose building
            // type is none of the three listed.
            string msg = "";

            if ((enumHouseType == HouseTypes.SingleFamilyHouse) && (enumBuildingType == BuildingTypes.IsolatedBuilding))
                msg = ((TextBlock)App.Current.Resources["rsBuildingTypeIsolated"]).Text;

            if ((enumHouseType == HouseTypes.SingleFamilyHouse) && (enumBuildingType == BuildingTypes.MidTerraceHouse))
                msg = ((TextBlock)App.Current.Resources["rsBuildingTypeMidTerraceHouse"]).Text;

            if ((enumHouseType == HouseTypes.SingleFamilyHouse) && (enumBuildingType == BuildingTypes.SemiDetachedHouse))
                msg = ((TextBlock)App.Current.Resources["rsBuildingTypeSemiDetachedHouse"]).Text;

            // Multi-family houses get one caption whatever the building type; the checks are
            // separate ifs, so this one applies on its own terms.
            if (enumHouseType == HouseTypes.MultiFamilyHouse)
                msg = ((TextBlock)App.Current.Resources["rsBuildingTypeMultiFamilyHouse"]).Text;

            return msg;
        }
    }
}
