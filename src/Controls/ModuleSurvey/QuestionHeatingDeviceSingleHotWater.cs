/*
 * Deep-copies the question data. Each HeatingData item is cloned in order into a fresh instance,
 * and UnsubscribeEvents is called on the new container and on every copied item before it is
 * added.
 */
using Prideno.Source.Controls.ModuleSurvey.Heating;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionHeatingDeviceSingleHotWater : QuestionHeatingDeviceAbstract
    {         
        public override object Clone()
        {
            QuestionHeatingDeviceSingleHotWater clone = new QuestionHeatingDeviceSingleHotWater();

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
