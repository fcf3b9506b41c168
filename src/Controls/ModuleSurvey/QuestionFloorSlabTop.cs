/*
 * Maps the MaterialSelectionData values onto top-slab property names, which XML serialization
 * picks up since the base members are XmlIgnore. Reads go to the base fields and writes go through
 * the base properties, which raise change notifications.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionFloorSlabTop : MaterialSelection.MaterialSelectionData
    {
        /// <summary>
        /// Saves the chosen part as its catalog Key within FloorSlabTopTypes instead of the numeric
        /// id. Loading looks the value up through GetByPartTypeAndPartIdOrKey and stores the found
        /// PartId in MaterialChoosed.
        /// </summary>
        public string FloorSlabTopMaterialChoosed
        {
            get { return Prideno.Source.Data.Catalog.PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.FloorSlabTopTypes, this.MaterialChoosed).Key; }
            set { this.MaterialChoosed = Prideno.Source.Data.Catalog.PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.FloorSlabTopTypes, value).PartId; }
        }

        public double FloorSlabTopMaterialChoosedTcc
        {
            get { return this.m_materialChoosedTcc; }
            set { this.MaterialChoosedTcc = value; }
        }

        public string FloorSlabTopOther
        {
            get { return this.m_materialOtherDescription; }
            set { this.MaterialOtherDescription = value; }
        }

        public double FloorSlabTopOtherTcc
        {
            get { return this.m_materialOtherTcc; }
            set { this.MaterialOtherTcc = value; }
        }

        public string FloorSlabTopAssembled
        {
            get { return this.m_materialAssembledDescription; }
            set { this.MaterialAssembledDescription = value; }
        }

        public double FloorSlabTopAssembledTcc
        {
            get { return this.m_materialAssembledTcc; }
            set { this.MaterialAssembledTcc = value; }
        }
    }
}
