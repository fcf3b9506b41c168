/*
 * Question data holding a list of HeatingData entries: a base class that owns the list, plus a
 * central-heating subclass. Both Clone methods create a new instance and add a clone of each
 * entry. The subclass also calls UnsubscribeEvents on the new question and on each cloned entry
 * before adding it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Prideno.Source.Controls.ModuleSurvey {
	public class QuestionHeatingDeviceAbstract : AbstractQuestionData {
		private List<Heating.HeatingData> m_heatingData = new List<Heating.HeatingData> { };

		//INTERFACE ICloneable
		public override object Clone() {
			QuestionHeatingDeviceAbstract cloneQuestion = new QuestionHeatingDeviceAbstract { };
			foreach(Heating.HeatingData heatingData in HeatingData) {
				cloneQuestion.HeatingData.Add((Heating.HeatingData)heatingData.Clone());
			}
			return cloneQuestion;
		}

		/// <summary>
		/// Unsubscribes the base first, then each entry in the list.
		/// </summary>
		public override void UnsubscribeEvents() {
			base.UnsubscribeEvents();
			foreach(Heating.HeatingData heatingData in HeatingData) {
				heatingData.UnsubscribeEvents();
			}
		}

		/// <summary>
		/// Declares the item type for XML serialization of the list. Replacing the list raises a
		/// notification named HeatingDeviceAbstractData; adding or removing entries raises none
		/// here.
		/// </summary>
		[XmlArrayItem(typeof(Heating.HeatingData))]
		public List<Heating.HeatingData> HeatingData {
			get { return m_heatingData; }
			set {
				m_heatingData = value;
				OnPropertyChanged("HeatingDeviceAbstractData");
			}
		}
	}

	public class QuestionHeatingDeviceCentral : QuestionHeatingDeviceAbstract {
		//INTERFACE ICloneable
		public override object Clone() {
			QuestionHeatingDeviceCentral cloneQuestion = new QuestionHeatingDeviceCentral { };
			cloneQuestion.UnsubscribeEvents();
			foreach(Heating.HeatingData heatingData in HeatingData) {
				Heating.HeatingData heatingDataClone = (Heating.HeatingData)heatingData.Clone();
				heatingDataClone.UnsubscribeEvents();
				cloneQuestion.HeatingData.Add(heatingDataClone);
			}
			return cloneQuestion;
		}
	}
}
