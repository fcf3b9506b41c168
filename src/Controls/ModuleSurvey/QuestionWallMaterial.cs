/*
 * Puts the MaterialSelectionData values under wall-material names as public properties for XML
 * serialization, since the matching base members are XmlIgnore. It also adds Thickness for the
 * width. Writes go through the base properties so that change notifications fire.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionWallMaterial : MaterialSelection.MaterialSelectionData
    {
        /// <summary>
        /// Reads MaterialWidth, so it reports the chosen width, the assembled width or 0 for a
        /// directly entered material, depending on ComponentSelectionType.
        /// </summary>
        public double Thickness
        {
            get { return this.MaterialWidth; }
            set { this.MaterialWidth = value; }
        }

        /// <summary>
        /// The chosen PartId is saved as its catalog Key within WallMaterialTypes. On load,
        /// GetByPartTypeAndPartIdOrKey resolves the value and its PartId goes into MaterialChoosed.
        /// </summary>
        public string WallMaterialChoosed
        {
            get { return Prideno.Source.Data.Catalog.PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WallMaterialTypes, this.MaterialChoosed).Key; }
            set { this.MaterialChoosed = Prideno.Source.Data.Catalog.PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.WallMaterialTypes, value).PartId; }
        }

        public double WallMaterialChoosedTcc
        {
            get { return this.m_materialChoosedTcc; }
            set { this.MaterialChoosedTcc = value; }
        }

        public string WallMaterialOther
        {
            get { return this.m_materialOtherDescription; }
            set { this.MaterialOtherDescription = value; }
        }

        public double WallMaterialOtherTcc
        {
            get { return this.m_materialOtherTcc; }
            set { this.MaterialOtherTcc = value; }
        }

        public string WallMaterialAssembled
        {
            get { return this.m_materialAssembledDescription; }
            set { this.MaterialAssembledDescription = value; }
        }

        public double WallMaterialAssembledTcc
        {
            get { return this.m_materialAssembledTcc; }
            set { this.MaterialAssembledTcc = value; }
        }

    }
}
