/*
 * Gives the MaterialSelectionData values basement-slab names as public read/write properties,
 * which are what XML serialization writes, because the matching base members are XmlIgnore.
 * Getters read the base fields directly, while setters go through the base properties so that
 * change notifications fire.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionFloorSlabBasement : MaterialSelection.MaterialSelectionData
    {
        /// <summary>
        /// The id is saved as the catalog Key of the entry for MaterialChoosed within
        /// FloorSlabBasementTypes. On load, the setter resolves the value through
        /// GetByPartTypeAndPartIdOrKey and keeps that entry's PartId.
        /// </summary>
        public string FloorSlabBasementMaterialChoosed
        {
            get { return Prideno.Source.Data.Catalog.PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.FloorSlabBasementTypes, this.MaterialChoosed).Key; }
            set { this.MaterialChoosed = Prideno.Source.Data.Catalog.PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.FloorSlabBasementTypes, value).PartId; }
        }

        public double FloorSlabBasementMaterialChoosedTcc
        {
            get { return this.m_materialChoosedTcc; }
            set { this.MaterialChoosedTcc = value; }
        }

        public string FloorSlabBasementOther
        {
            get { return this.m_materialOtherDescription; }
            set { this.MaterialOtherDescription = value; }
        }

        public double FloorSlabBasementOtherTcc
        {
            get { return this.m_materialOtherTcc; }
            set { this.MaterialOtherTcc = value; }
        }

        public string FloorSlabBasementAssembled
        {
            get { return this.m_materialAssembledDescription; }
            set { this.MaterialAssembledDescription = value; }
        }

        public double FloorSlabBasementAssembledTcc
        {
            get { return this.m_materialAssembledTcc; }
            set { this.MaterialAssembledTcc = value; }
        }
    }
}
