/*
 * Deep-copies this question's data. A fresh instance receives a clone of each HeatingData item in
 * the same order, and UnsubscribeEvents is called on the new container and on every item copy
 * before that copy is added.
 */
using Prideno.Source.Controls.ModuleSurvey.Heating;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionHeatingDeviceCoveringOneFloor : QuestionHeatingDeviceAbstract
    {        
        public override object Clone()
        {
            QuestionHeatingDeviceCoveringOneFloor clone = new QuestionHeatingDeviceCoveringOneFloor();

            clone.UnsubscribeEvents();
            
            foreach(HeatingData heatingData in this.HeatingData)
            {
                HeatingData heatingDataClone = (HeatingData)heatingData.Clone();

                heatingDataClone.UnsubscribeEvents();
        
                clone.HeatingData.Add(heatingDataClone);
            }

            return clone;
        }
    }
}
