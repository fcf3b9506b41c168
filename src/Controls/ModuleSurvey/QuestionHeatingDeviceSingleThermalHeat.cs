/*
 * Deep-copies this question's data into a fresh instance. Every HeatingData item is cloned in
 * order, and UnsubscribeEvents is called on the container and on each item copy before the copy is
 * added to the list.
 */
using Prideno.Source.Controls.ModuleSurvey.Heating;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionHeatingDeviceSingleThermalHeat : QuestionHeatingDeviceAbstract
    {          
        public override object Clone()
        {
            QuestionHeatingDeviceSingleThermalHeat clone = new QuestionHeatingDeviceSingleThermalHeat();

            clone.UnsubscribeEvents();
            
            foreach (HeatingData heatingData in this.HeatingData)
            {
                HeatingData heatingDataClone = (HeatingData)heatingData.Clone();

                heatingDataClone.UnsubscribeEvents();

                clone.HeatingData.Add(heatingDataClone);
            }

            return clone;
        }
    }
}
