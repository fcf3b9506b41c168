/*
 * Holds the ordered material list of one interval of a part assembler, serialized as the XML array
 * PartAssemblerMaterialList. Equals compares the lists element by element in order. Clone builds a
 * new list from each element's own Clone, and UnsubscribeEvents passes the unsubscription on to
 * every element after the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Prideno.Source.Controls.ModuleSurvey.MaterialSelection
{
	/// <summary>
	/// Daten eines Intervalls eines "PartAssembler"
	/// </summary>
	public class PartAssemblerData : AbstractQuestionData
	{
		/// <summary>
		/// Materialien
		/// </summary>
		[XmlArray("PartAssemblerMaterialList"), XmlArrayItem(typeof(PartAssemblerMaterialData))]
		public List<PartAssemblerMaterialData> PartAssemblerMaterialList
		{
			get { return m_partAssemblerMaterialList; }
			set
			{
				m_partAssemblerMaterialList = value;
				// The notification fires only when the whole list is replaced; adding to or
				// removing from the existing list raises nothing here.
				OnPropertyChanged("PartAssemblerMaterialList");
			}
		}
		private List<PartAssemblerMaterialData> m_partAssemblerMaterialList = new List<PartAssemblerMaterialData>();

		//==========================================
		public override bool Equals(object obj)
		{
			PartAssemblerData otherPartAssemblerData = obj as PartAssemblerData;
			if (otherPartAssemblerData == null)
			{
				return false;
			}
			// Checking the counts first keeps the indexed loop from running past the end of the
			// other list.
			if (this.PartAssemblerMaterialList.Count != otherPartAssemblerData.PartAssemblerMaterialList.Count)
			{
				return false;
			}

			for (int count = 0; count < this.PartAssemblerMaterialList.Count; ++count)
			{
				// Order matters: the same two materials in swapped order compare as unequal.
				if (!this.PartAssemblerMaterialList[count].Equals(otherPartAssemblerData.PartAssemblerMaterialList[count]))
				{
					return false;
				}
			}

			return true;
		}

		//==========================================
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		//==========================================
		/// <summary>
		/// Erstellt eine Kopie des PartAssemblerData-Datensatzes
		/// </summary>
		/// <returns>Neuer PartAssemblerData-Datensatz</returns>
		public override object Clone()
		{
			PartAssemblerData cloneOfPartAssemblerData = new PartAssemblerData();
			foreach (PartAssemblerMaterialData partAssemblerMaterialData in this.PartAssemblerMaterialList)
			{
				// The clone gets its own list, with each entry taken from that element's Clone, so
				// adding or removing entries in either list leaves the other unchanged.
				cloneOfPartAssemblerData.PartAssemblerMaterialList.Add((PartAssemblerMaterialData)partAssemblerMaterialData.Clone());
			}
			return cloneOfPartAssemblerData;
		}

		//==========================================
		public override void UnsubscribeEvents()
		{
			base.UnsubscribeEvents();

			foreach (PartAssemblerMaterialData partAssemblerMaterialData in this.PartAssemblerMaterialList)
			{
				// Each material is unsubscribed after the base class. An empty list needs only the
				// base call.
				partAssemblerMaterialData.UnsubscribeEvents();
			}
		}
	}
}
