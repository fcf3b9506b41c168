/*
 * Keeps the loaded survey answers as one list of question data objects that XmlSerializer can
 * write and read back with each concrete question type intact. A lookup returns the first entry
 * whose runtime type matches a requested type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Prideno.Source.Controls.ModuleSurvey
{
    // XmlSerializer only recognises derived types that are declared to it, so each concrete
    // question type stored in the list must appear in this list of includes, or serializing or
    // reading it fails.
    [XmlInclude(typeof(QuestionSurfacesBasement))]
    [XmlInclude(typeof(QuestionBasementArea))]
    [XmlInclude(typeof(QuestionHeatingOverview))]
    [XmlInclude(typeof(QuestionInhabitantsHabitations))]
    [XmlInclude(typeof(QuestionFloors))]
    [XmlInclude(typeof(QuestionFloorHeight))]
    [XmlInclude(typeof(QuestionWallDimensions))]
    [XmlInclude(typeof(QuestionRoofPitchJambWall))]
    [XmlInclude(typeof(QuestionDormerWindows))]
    [XmlInclude(typeof(QuestionWallThickness))]
    [XmlInclude(typeof(QuestionWallMaterial))]
    [XmlInclude(typeof(QuestionFacadeInsulation))]
    [XmlInclude(typeof(QuestionFloorSlabTop))]
    [XmlInclude(typeof(QuestionRoofFlatMaterial))]
    [XmlInclude(typeof(QuestionRoofPitchMaterial))]
    [XmlInclude(typeof(QuestionLivingAreas))]
    [XmlInclude(typeof(QuestionInsulationAdditional))]
    [XmlInclude(typeof(QuestionConsumptionEnergy))]
    [XmlInclude(typeof(QuestionConsumptionHotWaterIncluded))]
    [XmlInclude(typeof(QuestionSurfacesWindow))]
    [XmlInclude(typeof(QuestionHeatingDeviceCentral))]
    [XmlInclude(typeof(QuestionHeatingDeviceCoveringOneFloor))]
    [XmlInclude(typeof(QuestionHeatingDeviceSingleThermalHeat))]
    [XmlInclude(typeof(QuestionHeatingDeviceSingleHotWater))]
    [XmlInclude(typeof(QuestionHeatingDeviceSolar))]
    [XmlInclude(typeof(QuestionState))]
    [XmlInclude(typeof(QuestionFloorSlabBasement))]
    [XmlInclude(typeof(QuestionAddress))]
    [XmlInclude(typeof(QuestionYearOfConstruction))]
    [XmlInclude(typeof(QuestionHouseType))]
    [XmlInclude(typeof(QuestionBuildingType))]
    [XmlInclude(typeof(QuestionHouseLayout))]
    [XmlInclude(typeof(QuestionHouseOrientation))]
    [XmlInclude(typeof(QuestionRoofStyle))]
    public class SurveyData
    {
        #region Fields

        // store loaded Question Data
        private List<AbstractQuestionData> m_questionData = new List<AbstractQuestionData>();

        #endregion Fields


        #region Properties

        // Serializes the list items under the base type, and the included derived types are
        // written with an xsi:type marker so each item is read back as its concrete class.
        [XmlArrayItem(typeof(AbstractQuestionData))]
        public List<AbstractQuestionData> QuestionData
        {
            get { return m_questionData; }
            // Replaces the whole list; assigning null makes FindQuestionDataByType throw when it
            // enumerates.
            set { m_questionData = value; }
        }


        #endregion Properties


        #region Methods


        // Scans the list in order and returns the first match, so with duplicates of one type only
        // the earliest is found.
        public AbstractQuestionData FindQuestionDataByType(Type questionType)
        {
            foreach (AbstractQuestionData aData in QuestionData)
            {
                // Compares exact runtime types, so an entry whose class only derives from
                // questionType does not match.
                if (aData.GetType().Equals(questionType))
                    return aData;
            }

            // Returns null when no entry matches, including on an empty list, so callers must
            // check the result.
            return null;
        }

        #endregion Methods
    }
}
