/*
 * Exposes the MaterialSelectionData values under roof-pitch names so that XML serialization, which
 * skips the XmlIgnore base members, saves them. Getters read the base fields, and setters use the
 * base properties so that bound controls are notified.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionRoofPitchMaterial : MaterialSelection.MaterialSelectionData
    {
        /// <summary>
        /// The stored PartId round-trips through the catalog: saving writes the entry's Key from
        /// RoofPitchMaterialTypes, and loading resolves the value with GetByPartTypeAndPartIdOrKey
        /// and keeps its PartId.
        /// </summary>
        public string RoofPitchMaterialChoosed
        {
            get { return Prideno.Source.Data.Catalog.PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.RoofPitchMaterialTypes, this.MaterialChoosed).Key; }
            set { this.MaterialChoosed = Prideno.Source.Data.Catalog.PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.RoofPitchMaterialTypes, value).PartId; }
        }

        public double RoofPitchMaterialChoosedTcc
        {
            get { return this.m_materialChoosedTcc; }
            set { this.MaterialChoosedTcc = value; }
        }

        public string RoofPitchMaterialOther
        {
            get { return this.m_materialOtherDescription; }
            set { this.MaterialOtherDescription = value; }
        }

        public double RoofPitchMaterialOtherTcc
        {
            get { return this.m_materialOtherTcc; }
            set { this.MaterialOtherTcc = value; }
        }

        public string RoofPitchMaterialAssembled
        {
            get { return this.m_materialAssembledDescription; }
            set { this.MaterialAssembledDescription = value; }
        }

        public double RoofPitchMaterialAssembledTcc
        {
            get { return this.m_materialAssembledTcc; }
            set { this.MaterialAssembledTcc = value; }
        }
    }
}
