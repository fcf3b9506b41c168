/*
 * Holds the answers to a survey question for up to eight walls, lettered A to H, with one fixed
 * set of fields per wall. Each wall has a dimension and four heated or unheated common-wall widths
 * and heights, each paired with a bool flag. Every property setter except WallCount stores its
 * value and calls OnPropertyChanged with the property's own name. Reads go through
 * GetWallDimensionInfoByIndex, which maps a zero-based index to one letter's properties and packs
 * them into a QuestionWallDimensionInfoData. The used-wall methods and both completeness checks
 * call it for indices 0 up to WallCount - 1, and IsAtLeastOneCommonWallAvailable decides whether
 * common-wall values are copied.
 */
using System;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey
{
	/// <summary>
	/// Data for the question for the wall width
	/// </summary>
	public class QuestionWallDimensions : AbstractQuestionData
	{
		/// <summary>
		/// Gate read by GetWallDimensionInfoByIndex. While it is false, the common-wall widths,
		/// heights and flags of every wall stay in their properties but are not copied into the
		/// returned info objects.
		/// </summary>
		private bool m_isAtLeastOneCommonWallAvailable;
		
		// how many walls belong to this building
		private int m_wallCount;

		/// <summary>
		/// Wall A's state is a dimension plus four pairs of a bool flag and a double value, for
		/// heated and unheated common-wall width and height. The blocks for B to H repeat this
		/// layout field for field, and indices 0 to 7 in the index-based methods map to A to H in
		/// that order.
		/// </summary>
		private double m_dimensionA;
		private bool m_isCommonWallsHeatedWidthFullA;
		private double m_commonWallsHeatedWidthA;
		private bool m_isCommonWallsHeatedHeightFullA;
		private double m_commonWallsHeatedHeightA;
		private bool m_isCommonWallsUnheatedWidthFullA;
		private double m_commonWallsUnheatedWidthA;
		private bool m_isCommonWallsUnheatedHeightFullA;
		private double m_commonWallsUnheatedHeightA;

		/// <summary>
		/// Wall B, index 1, with the same layout as wall A.
		/// </summary>
		private double m_dimensionB;
		private bool m_isCommonWallsHeatedWidthFullB;
		private double m_commonWallsHeatedWidthB;
		private bool m_isCommonWallsHeatedHeightFullB;
		private double m_commonWallsHeatedHeightB;
		private bool m_isCommonWallsUnheatedWidthFullB;
		private double m_commonWallsUnheatedWidthB;
		private bool m_isCommonWallsUnheatedHeightFullB;
		private double m_commonWallsUnheatedHeightB;

		/// <summary>
		/// Wall C, index 2, with the same layout as wall A.
		/// </summary>
		private double m_dimensionC;
		private bool m_isCommonWallsHeatedWidthFullC;
		private double m_commonWallsHeatedWidthC;
		private bool m_isCommonWallsHeatedHeightFullC;
		private double m_commonWallsHeatedHeightC;
		private bool m_isCommonWallsUnheatedWidthFullC;
		private double m_commonWallsUnheatedWidthC;
		private bool m_isCommonWallsUnheatedHeightFullC;
		private double m_commonWallsUnheatedHeightC;

		/// <summary>
		/// Wall D, index 3, with the same layout as wall A.
		/// </summary>
		private double m_dimensionD;
		private bool m_isCommonWallsHeatedWidthFullD;
		private double m_commonWallsHeatedWidthD;
		private bool m_isCommonWallsHeatedHeightFullD;
		private double m_commonWallsHeatedHeightD;
		private bool m_isCommonWallsUnheatedWidthFullD;
		private double m_commonWallsUnheatedWidthD;
		private bool m_isCommonWallsUnheatedHeightFullD;
		private double m_commonWallsUnheatedHeightD;

		/// <summary>
		/// Wall E, index 4, with the same layout as wall A.
		/// </summary>
		private double m_dimensionE;
		private bool m_isCommonWallsHeatedWidthFullE;
		private double m_commonWallsHeatedWidthE;
		private bool m_isCommonWallsHeatedHeightFullE;
		private double m_commonWallsHeatedHeightE;
		private bool m_isCommonWallsUnheatedWidthFullE;
		private double m_commonWallsUnheatedWidthE;
		private bool m_isCommonWallsUnheatedHeightFullE;
		private double m_commonWallsUnheatedHeightE;

		/// <summary>
		/// Wall F, index 5, with the same layout as wall A.
		/// </summary>
		private double m_dimensionF;
		private bool m_isCommonWallsHeatedWidthFullF;
		private double m_commonWallsHeatedWidthF;
		private bool m_isCommonWallsHeatedHeightFullF;
		private double m_commonWallsHeatedHeightF;
		private bool m_isCommonWallsUnheatedWidthFullF;
		private double m_commonWallsUnheatedWidthF;
		private bool m_isCommonWallsUnheatedHeightFullF;
		private double m_commonWallsUnheatedHeightF;

		/// <summary>
		/// Wall G, index 6, with the same layout as wall A.
		/// </summary>
		private double m_dimensionG;
		private bool m_isCommonWallsHeatedWidthFullG;
		private double m_commonWallsHeatedWidthG;
		private bool m_isCommonWallsHeatedHeightFullG;
		private double m_commonWallsHeatedHeightG;
		private bool m_isCommonWallsUnheatedWidthFullG;
		private double m_commonWallsUnheatedWidthG;
		private bool m_isCommonWallsUnheatedHeightFullG;
		private double m_commonWallsUnheatedHeightG;

		/// <summary>
		/// Wall H, index 7, is the last slot; an index of 8 or more has no fields behind it.
		/// </summary>
		private double m_dimensionH;
		private bool m_isCommonWallsHeatedWidthFullH;
		private double m_commonWallsHeatedWidthH;
		private bool m_isCommonWallsHeatedHeightFullH;
		private double m_commonWallsHeatedHeightH;
		private bool m_isCommonWallsUnheatedWidthFullH;
		private double m_commonWallsUnheatedWidthH;
		private bool m_isCommonWallsUnheatedHeightFullH;
		private double m_commonWallsUnheatedHeightH;

		/// <summary>
		/// Sets the value for the specified index to the according dimension
		/// value field
		/// </summary>
		/// <param name="index">Index of the wall to set (zero-indexed)</param>
		/// <param name="value">The desired value</param>
		public void SetWallDimension(int index, double value)
		{
			// Builds the property name by offsetting the character 'A' by the index. Index 0 gives
			// "DimensionA", and index 3 gives 'A'+3 = 'D', so "DimensionD". The value goes through
			// the public setter, so the matching property-changed notification is raised.
			System.Reflection.PropertyInfo prop = typeof(QuestionWallDimensions).GetProperty("Dimension"+(char)('A'+index));
			
			// An index outside 0 to 7 forms a name with no property behind it, such as
			// "DimensionI" for 8 or "Dimension@" for -1. GetProperty then returns null and the
			// call does nothing, with no error.
			if (prop != null)
			{
				// The null third argument is the index list, which a non-indexed property does not
				// take.
				prop.SetValue(this, value, null);
			}
		}
		
		/// <summary>
		/// Returns the dimensions for all walls as an array
		/// </summary>
		public double[] GetWallDimensions()
		{
			// Always has eight entries in order A to H, whatever WallCount holds, so walls beyond
			// the count are included too.
			double[] dim = {
								   DimensionA,
								   DimensionB,
								   DimensionC,
								   DimensionD,
								   DimensionE,
								   DimensionF,
								   DimensionG,
								   DimensionH
			};
			return dim;
		}

		/// <summary>
		/// Returns the dimensions of the first WallCount walls only, read through
		/// GetWallDimensionInfoByIndex. With WallCount 3 and A=5, B=0, C=4 the result is {5, 0, 4}.
		/// A negative WallCount makes the array allocation throw an OverflowException.
		/// </summary>
		public double[] GetUsedWallDimensions()
		{
			double[] dim = new double[m_wallCount];
			for (int i = 0; i < dim.Length; i++)
			{
				QuestionWallDimensionInfoData info = this.GetWallDimensionInfoByIndex(i);
				// For an index of 8 or more, GetWallDimensionInfoByIndex assigns no field, so this
				// reads whatever the new info object starts with.
				dim[i] = info.wallDimension;
			}
			return dim;
		}

		/// <summary>
		/// Gets the wall dimension infos by used number
		/// </summary>
		public QuestionWallDimensionInfoData[] GetUsedWallDimensionInfos()
		{
			// Sized by m_wallCount, and both completeness checks iterate over this array. A
			// WallCount of 0 gives an empty array, and a negative one throws on allocation.
			QuestionWallDimensionInfoData[] info = new QuestionWallDimensionInfoData[m_wallCount];
			for (int i = 0; i < info.Length; i++)
			{
				// Each entry is a separate object built on the spot, so the array reflects the
				// property values at the moment of this call.
				info[i] = this.GetWallDimensionInfoByIndex(i);
			}
			return info;
		}

		/// <summary>
		/// Checks if at least one wall is set
		/// </summary>
		/// <returns>True if at least one wall is set, false if all 
		/// walls are zero</returns>
		public bool IsAtLeastOneWallSet()
		{
			// Starts false, so with zero used walls (WallCount 0) the method reports no wall set.
			bool hasAtLeastOneSet = false;
			// Only the first WallCount walls are examined; a value in a wall beyond the count does
			// not make this true.
			QuestionWallDimensionInfoData[] info = GetUsedWallDimensionInfos();
			foreach (QuestionWallDimensionInfoData data in info)
			{
				// Only a strictly positive dimension counts as set; 0 and negative values do not.
				// With WallCount 3 and dimensions 0, 0, 4, the third wall makes the result true.
				if (data.wallDimension > 0)
				{
					hasAtLeastOneSet = true;
					// One positive wall decides the answer, so the remaining walls are not
					// checked.
					break;
				}

			}
			return hasAtLeastOneSet;
		}

		/// <summary>
		/// Checks if all visible walls are set
		/// </summary>
		public bool AreAllNeededWallsSet()
		{
			// Starts true, so with WallCount 0 the loop never runs and the method reports all
			// walls set.
			bool setAll = true;
			// Uses the same WallCount-limited list as IsAtLeastOneWallSet, so the two checks
			// always look at the same walls.
			QuestionWallDimensionInfoData[] info = GetUsedWallDimensionInfos();
			foreach (QuestionWallDimensionInfoData data in info)
			{
				// A zero or negative dimension in any used wall fails the check. With WallCount 3
				// and dimensions 5, 0, 4, the second wall stops the loop and false is returned.
				if (data.wallDimension <= 0)
				{
					setAll = false;
					break;
				}

			}
			return setAll;
		}

		/// <summary>
		/// Resets all dimension values to zero
		/// </summary>
		public void ResetWallDimensions()
		{
			// Writes the backing fields directly rather than through the Dimension properties, so
			// no per-wall notification such as "DimensionA" is raised. The common-wall values,
			// their flags, WallCount and the common-wall gate are left as they are.
			m_dimensionA = 0;
			m_dimensionB = 0;
			m_dimensionC = 0;
			m_dimensionD = 0;
			m_dimensionE = 0;
			m_dimensionF = 0;
			m_dimensionG = 0;
			m_dimensionH = 0;
			// This single notification, named "Dimensions", is the only one raised for the whole
			// reset. Listeners keyed to the per-wall names receive nothing from it.
			OnPropertyChanged("Dimensions");
		}

		/// <summary>
		/// Gets the wall info.
		/// </summary>
		/// <param name="index">The number of the wall.</param>
		public QuestionWallDimensionInfoData GetWallDimensionInfoByIndex(int index)
		{
			// A new info object is filled on every call, so changing it afterwards does not write
			// back into these properties. An index outside 0 to 7 matches no branch, and the
			// object comes back with no field assigned by this method.
			QuestionWallDimensionInfoData info = new QuestionWallDimensionInfoData();
			// Each branch maps one index to one letter, 0 to A, 1 to B, and so on up to 7 to H.
			// The wall dimension is always copied, whatever the gate holds.
			if (index == 0)
			{
				info.wallDimension = this.DimensionA;
				// Common-wall data is copied only while the gate is true. Otherwise those info
				// fields keep what the new object starts with, even when the properties hold
				// values.
				if (m_isAtLeastOneCommonWallAvailable)
				{
					info.commonWallsHeatedWidth = this.CommonWallsHeatedWidthA;
					info.commonWallsHeatedHeight = this.CommonWallsHeatedHeightA;
					// Flags and values are copied as separate fields; no value is adjusted or
					// zeroed based on its flag here.
					info.commonWallsHeatedWidthFull = IsCommonWallsHeatedWidthFullA;
					info.commonWallsHeatedHeightFull = IsCommonWallsHeatedHeightFullA;
					info.commonWallsUnheatedWidth = this.CommonWallsUnheatedWidthA;
					info.commonWallsUnheatedHeight = this.CommonWallsUnheatedHeightA;
					info.commonWallsUnheatedWidthFull = IsCommonWallsUnheatedWidthFullA;
					info.commonWallsUnheatedHeightFull = IsCommonWallsUnheatedHeightFullA;
				}
			}

			else if (index == 1)
			{
				// Index 1 mirrors the index 0 branch, reading wall B's properties.
				info.wallDimension = this.DimensionB;
				if (m_isAtLeastOneCommonWallAvailable)
				{
					info.commonWallsHeatedWidth = this.CommonWallsHeatedWidthB;
					info.commonWallsHeatedHeight = this.CommonWallsHeatedHeightB;
					info.commonWallsHeatedWidthFull = IsCommonWallsHeatedWidthFullB;
					info.commonWallsHeatedHeightFull = IsCommonWallsHeatedHeightFullB;
					info.commonWallsUnheatedWidth = this.CommonWallsUnheatedWidthB;
					info.commonWallsUnheatedHeight = this.CommonWallsUnheatedHeightB;
					info.commonWallsUnheatedWidthFull = IsCommonWallsUnheatedWidthFullB;
					info.commonWallsUnheatedHeightFull = IsCommonWallsUnheatedHeightFullB;
				}

			}
			else if (index == 2)
			{
				// Index 2 reads wall C's properties, under the same gate rule.
				info.wallDimension = this.DimensionC;
				if (m_isAtLeastOneCommonWallAvailable)
				{
					info.commonWallsHeatedWidth = this.CommonWallsHeatedWidthC;
					info.commonWallsHeatedHeight = this.CommonWallsHeatedHeightC;
					info.commonWallsHeatedWidthFull = IsCommonWallsHeatedWidthFullC;
					info.commonWallsHeatedHeightFull = IsCommonWallsHeatedHeightFullC;
					info.commonWallsUnheatedWidth = this.CommonWallsUnheatedWidthC;
					info.commonWallsUnheatedHeight = this.CommonWallsUnheatedHeightC;
					info.commonWallsUnheatedWidthFull = IsCommonWallsUnheatedWidthFullC;
					info.commonWallsUnheatedHeightFull = IsCommonWallsUnheatedHeightFullC;
				}

			}
			else if (index == 3)
			{
				// Index 3 reads wall D; GetUsedWallDimensionInfos reaches this branch only when
				// WallCount is at least 4.
				info.wallDimension = this.DimensionD;
				if (m_isAtLeastOneCommonWallAvailable)
				{
					info.commonWallsHeatedWidth = this.CommonWallsHeatedWidthD;
					info.commonWallsHeatedHeight = this.CommonWallsHeatedHeightD;
					info.commonWallsHeatedWidthFull = IsCommonWallsHeatedWidthFullD;
					info.commonWallsHeatedHeightFull = IsCommonWallsHeatedHeightFullD;
					info.commonWallsUnheatedWidth = this.CommonWallsUnheatedWidthD;
					info.commonWallsUnheatedHeight = this.CommonWallsUnheatedHeightD;
					info.commonWallsUnheatedWidthFull = IsCommonWallsUnheatedWidthFullD;
					info.commonWallsUnheatedHeightFull = IsCommonWallsUnheatedHeightFullD;
				}

			}
			else if (index == 4)
			{
				// Index 4 reads wall E's properties, under the same gate rule.
				info.wallDimension = this.DimensionE;
				if (m_isAtLeastOneCommonWallAvailable)
				{
					info.commonWallsHeatedWidth = this.CommonWallsHeatedWidthE;
					info.commonWallsHeatedHeight = this.CommonWallsHeatedHeightE;
					info.commonWallsHeatedWidthFull = IsCommonWallsHeatedWidthFullE;
					info.commonWallsHeatedHeightFull = IsCommonWallsHeatedHeightFullE;
					info.commonWallsUnheatedWidth = this.CommonWallsUnheatedWidthE;
					info.commonWallsUnheatedHeight = this.CommonWallsUnheatedHeightE;
					info.commonWallsUnheatedWidthFull = IsCommonWallsUnheatedWidthFullE;
					info.commonWallsUnheatedHeightFull = IsCommonWallsUnheatedHeightFullE;
				}

			}
			else if (index == 5)
			{
				// Index 5 reads wall F's properties, under the same gate rule.
				info.wallDimension = this.DimensionF;
				if (m_isAtLeastOneCommonWallAvailable)
				{
					info.commonWallsHeatedWidth = this.CommonWallsHeatedWidthF;
					info.commonWallsHeatedHeight = this.CommonWallsHeatedHeightF;
					info.commonWallsHeatedWidthFull = IsCommonWallsHeatedWidthFullF;
					info.commonWallsHeatedHeightFull = IsCommonWallsHeatedHeightFullF;
					info.commonWallsUnheatedWidth = this.CommonWallsUnheatedWidthF;
					info.commonWallsUnheatedHeight = this.CommonWallsUnheatedHeightF;
					info.commonWallsUnheatedWidthFull = IsCommonWallsUnheatedWidthFullF;
					info.commonWallsUnheatedHeightFull = IsCommonWallsUnheatedHeightFullF;
				}

			}
			else if (index == 6)
			{
				// Index 6 reads wall G's properties, under the same gate rule.
				info.wallDimension = this.DimensionG;
				if (m_isAtLeastOneCommonWallAvailable)
				{
					info.commonWallsHeatedWidth = this.CommonWallsHeatedWidthG;
					info.commonWallsHeatedHeight = this.CommonWallsHeatedHeightG;
					info.commonWallsHeatedWidthFull = IsCommonWallsHeatedWidthFullG;
					info.commonWallsHeatedHeightFull = IsCommonWallsHeatedHeightFullG;
					info.commonWallsUnheatedWidth = this.CommonWallsUnheatedWidthG;
					info.commonWallsUnheatedHeight = this.CommonWallsUnheatedHeightG;
					info.commonWallsUnheatedWidthFull = IsCommonWallsUnheatedWidthFullG;
					info.commonWallsUnheatedHeightFull = IsCommonWallsUnheatedHeightFullG;
				}

			}
			else if (index == 7)
			{
				// Index 7 is the last mapped wall; the used-wall methods reach it only when
				// WallCount is 8 or more.
				info.wallDimension = this.DimensionH;
				if (m_isAtLeastOneCommonWallAvailable)
				{
					info.commonWallsHeatedWidth = this.CommonWallsHeatedWidthH;
					info.commonWallsHeatedHeight = this.CommonWallsHeatedHeightH;
					info.commonWallsHeatedWidthFull = IsCommonWallsHeatedWidthFullH;
					info.commonWallsHeatedHeightFull = IsCommonWallsHeatedHeightFullH;
					info.commonWallsUnheatedWidth = this.CommonWallsUnheatedWidthH;
					info.commonWallsUnheatedHeight = this.CommonWallsUnheatedHeightH;
					info.commonWallsUnheatedWidthFull = IsCommonWallsUnheatedWidthFullH;
					info.commonWallsUnheatedHeightFull = IsCommonWallsUnheatedHeightFullH;
				}

			}

			// Reached for every index, including unmatched ones such as 8 or -1.
			return info;
		}

		#region General
		/// <summary>
		/// Controls whether GetWallDimensionInfoByIndex copies common-wall data. Its setter raises
		/// its own notification but does not clear or change any wall values.
		/// </summary>
		public bool IsAtLeastOneCommonWallAvailable
		{
			get
			{
				return m_isAtLeastOneCommonWallAvailable;
			}
			set
			{
				m_isAtLeastOneCommonWallAvailable = value;
				OnPropertyChanged("IsAtLeastOneCommonWallAvailable");
			}
		}

		/// <summary>
		/// Number of walls, counted from A, that the used-wall methods and completeness checks
		/// examine. Values above 8 reach indices with no wall mapped, and negative values make
		/// those methods throw on array allocation.
		/// </summary>
		public int WallCount
		{
			get
			{
				return m_wallCount;
			}
			set
			{
				// Unlike every other setter in this class, this one raises no property-changed
				// notification, so bound views are not told when the count changes.
				m_wallCount = value;
			}
		} 

		#endregion




		#region Wall A
		/// <summary>
		/// Dimension of wall A, index 0. SetWallDimension finds this property by its name through
		/// reflection, so renaming it would make that lookup return null and silently drop the
		/// value.
		/// </summary>
		public double DimensionA
		{
			get
			{
				return m_dimensionA;
			}

			set
			{
				m_dimensionA = value;
				// The notification is passed as plain text and must match the property name
				// exactly for bindings to pick it up.
				OnPropertyChanged("DimensionA");
			}
		}

		/// <summary>
		/// Flag paired with CommonWallsHeatedWidthA. It is copied to commonWallsHeatedWidthFull
		/// next to the width and is never combined with the width inside this class.
		/// </summary>
		public bool IsCommonWallsHeatedWidthFullA
		{
			get
			{
				return m_isCommonWallsHeatedWidthFullA;
			}
			set
			{
				m_isCommonWallsHeatedWidthFullA = value;
				OnPropertyChanged("IsCommonWallsHeatedWidthFullA");
			}
		}

		/// <summary>
		/// Heated common-wall width for wall A. It reaches the info object only while
		/// IsAtLeastOneCommonWallAvailable is true.
		/// </summary>
		public double CommonWallsHeatedWidthA
		{
			get
			{
				return m_commonWallsHeatedWidthA;
			}
			set
			{
				m_commonWallsHeatedWidthA = value;
				OnPropertyChanged("CommonWallsHeatedWidthA");
			}
		}

		public bool IsCommonWallsHeatedHeightFullA
		{
			get
			{
				return m_isCommonWallsHeatedHeightFullA;
			}
			set
			{
				m_isCommonWallsHeatedHeightFullA = value;
				OnPropertyChanged("IsCommonWallsHeatedHeightFullA");
			}
		}

		public double CommonWallsHeatedHeightA
		{
			get
			{
				return m_commonWallsHeatedHeightA;
			}
			set
			{
				m_commonWallsHeatedHeightA = value;
				OnPropertyChanged("CommonWallsHeatedHeightA");
			}
		}

		public bool IsCommonWallsUnheatedWidthFullA
		{
			get
			{
				return m_isCommonWallsUnheatedWidthFullA;
			}
			set
			{
				m_isCommonWallsUnheatedWidthFullA = value;
				OnPropertyChanged("IsCommonWallsUnheatedWidthFullA");
			}
		}

		/// <summary>
		/// Unheated common-wall width for wall A. Like the heated values, it is left untouched by
		/// ResetWallDimensions.
		/// </summary>
		public double CommonWallsUnheatedWidthA
		{
			get
			{
				return m_commonWallsUnheatedWidthA;
			}
			set
			{
				m_commonWallsUnheatedWidthA = value;
				OnPropertyChanged("CommonWallsUnheatedWidthA");
			}
		}

		public bool IsCommonWallsUnheatedHeightFullA
		{
			get
			{
				return m_isCommonWallsUnheatedHeightFullA;
			}
			set
			{
				m_isCommonWallsUnheatedHeightFullA = value;
				OnPropertyChanged("IsCommonWallsUnheatedHeightFullA");
			}
		}

		/// <summary>
		/// Last of wall A's four flag and value pairs. No setter here checks or limits the range of
		/// the value.
		/// </summary>
		public double CommonWallsUnheatedHeightA
		{
			get
			{
				return m_commonWallsUnheatedHeightA;
			}
			set
			{
				m_commonWallsUnheatedHeightA = value;
				OnPropertyChanged("CommonWallsUnheatedHeightA");
			}
		}
		#endregion
		#region Wall B
		/// <summary>
		/// Wall B, index 1. Its nine properties follow wall A's pattern exactly, and
		/// SetWallDimension with index 1 resolves to this setter through the name "DimensionB".
		/// </summary>
		public double DimensionB
		{
			get
			{
				return m_dimensionB;
			}

			set
			{
				m_dimensionB = value;
				OnPropertyChanged("DimensionB");
			}
		}

		public bool IsCommonWallsHeatedWidthFullB
		{
			get
			{
				return m_isCommonWallsHeatedWidthFullB;
			}
			set
			{
				m_isCommonWallsHeatedWidthFullB = value;
				OnPropertyChanged("IsCommonWallsHeatedWidthFullB");
			}
		}

		/// <summary>
		/// Heated common-wall width for wall B, copied only in the index 1 branch and only while
		/// the gate is true.
		/// </summary>
		public double CommonWallsHeatedWidthB
		{
			get
			{
				return m_commonWallsHeatedWidthB;
			}
			set
			{
				m_commonWallsHeatedWidthB = value;
				OnPropertyChanged("CommonWallsHeatedWidthB");
			}
		}

		public bool IsCommonWallsHeatedHeightFullB
		{
			get
			{
				return m_isCommonWallsHeatedHeightFullB;
			}
			set
			{
				m_isCommonWallsHeatedHeightFullB = value;
				OnPropertyChanged("IsCommonWallsHeatedHeightFullB");
			}
		}

		public double CommonWallsHeatedHeightB
		{
			get
			{
				return m_commonWallsHeatedHeightB;
			}
			set
			{
				m_commonWallsHeatedHeightB = value;
				OnPropertyChanged("CommonWallsHeatedHeightB");
			}
		}

		public bool IsCommonWallsUnheatedWidthFullB
		{
			get
			{
				return m_isCommonWallsUnheatedWidthFullB;
			}
			set
			{
				m_isCommonWallsUnheatedWidthFullB = value;
				OnPropertyChanged("IsCommonWallsUnheatedWidthFullB");
			}
		}

		public double CommonWallsUnheatedWidthB
		{
			get
			{
				return m_commonWallsUnheatedWidthB;
			}
			set
			{
				m_commonWallsUnheatedWidthB = value;
				OnPropertyChanged("CommonWallsUnheatedWidthB");
			}
		}

		public bool IsCommonWallsUnheatedHeightFullB
		{
			get
			{
				return m_isCommonWallsUnheatedHeightFullB;
			}
			set
			{
				m_isCommonWallsUnheatedHeightFullB = value;
				OnPropertyChanged("IsCommonWallsUnheatedHeightFullB");
			}
		}

		public double CommonWallsUnheatedHeightB
		{
			get
			{
				return m_commonWallsUnheatedHeightB;
			}
			set
			{
				m_commonWallsUnheatedHeightB = value;
				OnPropertyChanged("CommonWallsUnheatedHeightB");
			}
		}
		#endregion
		#region Wall C
		/// <summary>
		/// Wall C, index 2, reached by SetWallDimension through the name "DimensionC".
		/// </summary>
		public double DimensionC
		{
			get
			{
				return m_dimensionC;
			}

			set
			{
				m_dimensionC = value;
				OnPropertyChanged("DimensionC");
			}
		}

		public bool IsCommonWallsHeatedWidthFullC
		{
			get
			{
				return m_isCommonWallsHeatedWidthFullC;
			}
			set
			{
				m_isCommonWallsHeatedWidthFullC = value;
				OnPropertyChanged("IsCommonWallsHeatedWidthFullC");
			}
		}

		public double CommonWallsHeatedWidthC
		{
			get
			{
				return m_commonWallsHeatedWidthC;
			}
			set
			{
				m_commonWallsHeatedWidthC = value;
				OnPropertyChanged("CommonWallsHeatedWidthC");
			}
		}

		public bool IsCommonWallsHeatedHeightFullC
		{
			get
			{
				return m_isCommonWallsHeatedHeightFullC;
			}
			set
			{
				m_isCommonWallsHeatedHeightFullC = value;
				OnPropertyChanged("IsCommonWallsHeatedHeightFullC");
			}
		}

		/// <summary>
		/// Heated common-wall height for wall C, copied together with its flag
		/// IsCommonWallsHeatedHeightFullC.
		/// </summary>
		public double CommonWallsHeatedHeightC
		{
			get
			{
				return m_commonWallsHeatedHeightC;
			}
			set
			{
				m_commonWallsHeatedHeightC = value;
				OnPropertyChanged("CommonWallsHeatedHeightC");
			}
		}

		public bool IsCommonWallsUnheatedWidthFullC
		{
			get
			{
				return m_isCommonWallsUnheatedWidthFullC;
			}
			set
			{
				m_isCommonWallsUnheatedWidthFullC = value;
				OnPropertyChanged("IsCommonWallsUnheatedWidthFullC");
			}
		}

		public double CommonWallsUnheatedWidthC
		{
			get
			{
				return m_commonWallsUnheatedWidthC;
			}
			set
			{
				m_commonWallsUnheatedWidthC = value;
				OnPropertyChanged("CommonWallsUnheatedWidthC");
			}
		}

		public bool IsCommonWallsUnheatedHeightFullC
		{
			get
			{
				return m_isCommonWallsUnheatedHeightFullC;
			}
			set
			{
				m_isCommonWallsUnheatedHeightFullC = value;
				OnPropertyChanged("IsCommonWallsUnheatedHeightFullC");
			}
		}

		public double CommonWallsUnheatedHeightC
		{
			get
			{
				return m_commonWallsUnheatedHeightC;
			}
			set
			{
				m_commonWallsUnheatedHeightC = value;
				OnPropertyChanged("CommonWallsUnheatedHeightC");
			}
		}
		#endregion


		#region Wall D
		/// <summary>
		/// Wall D, index 3, reached by SetWallDimension through the name "DimensionD".
		/// </summary>
		public double DimensionD
		{
			get
			{
				return m_dimensionD;
			}

			set
			{
				m_dimensionD = value;
				OnPropertyChanged("DimensionD");
			}
		}

		public bool IsCommonWallsHeatedWidthFullD
		{
			get
			{
				return m_isCommonWallsHeatedWidthFullD;
			}
			set
			{
				m_isCommonWallsHeatedWidthFullD = value;
				OnPropertyChanged("IsCommonWallsHeatedWidthFullD");
			}
		}

		public double CommonWallsHeatedWidthD
		{
			get
			{
				return m_commonWallsHeatedWidthD;
			}
			set
			{
				m_commonWallsHeatedWidthD = value;
				OnPropertyChanged("CommonWallsHeatedWidthD");
			}
		}

		public bool IsCommonWallsHeatedHeightFullD
		{
			get
			{
				return m_isCommonWallsHeatedHeightFullD;
			}
			set
			{
				m_isCommonWallsHeatedHeightFullD = value;
				OnPropertyChanged("IsCommonWallsHeatedHeightFullD");
			}
		}

		public double CommonWallsHeatedHeightD
		{
			get
			{
				return m_commonWallsHeatedHeightD;
			}
			set
			{
				m_commonWallsHeatedHeightD = value;
				OnPropertyChanged("CommonWallsHeatedHeightD");
			}
		}

		public bool IsCommonWallsUnheatedWidthFullD
		{
			get
			{
				return m_isCommonWallsUnheatedWidthFullD;
			}
			set
			{
				m_isCommonWallsUnheatedWidthFullD = value;
				OnPropertyChanged("IsCommonWallsUnheatedWidthFullD");
			}
		}

		/// <summary>
		/// Unheated common-wall width for wall D, copied only in the index 3 branch while the gate
		/// is true.
		/// </summary>
		public double CommonWallsUnheatedWidthD
		{
			get
			{
				return m_commonWallsUnheatedWidthD;
			}
			set
			{
				m_commonWallsUnheatedWidthD = value;
				OnPropertyChanged("CommonWallsUnheatedWidthD");
			}
		}

		public bool IsCommonWallsUnheatedHeightFullD
		{
			get
			{
				return m_isCommonWallsUnheatedHeightFullD;
			}
			set
			{
				m_isCommonWallsUnheatedHeightFullD = value;
				OnPropertyChanged("IsCommonWallsUnheatedHeightFullD");
			}
		}

		public double CommonWallsUnheatedHeightD
		{
			get
			{
				return m_commonWallsUnheatedHeightD;
			}
			set
			{
				m_commonWallsUnheatedHeightD = value;
				OnPropertyChanged("CommonWallsUnheatedHeightD");
			}
		}
		#endregion

		#region Wall E
		/// <summary>
		/// Wall E, index 4, reached by SetWallDimension through the name "DimensionE".
		/// </summary>
		public double DimensionE
		{
			get
			{
				return m_dimensionE;
			}

			set
			{
				m_dimensionE = value;
				OnPropertyChanged("DimensionE");
			}
		}

		public bool IsCommonWallsHeatedWidthFullE
		{
			get
			{
				return m_isCommonWallsHeatedWidthFullE;
			}
			set
			{
				m_isCommonWallsHeatedWidthFullE = value;
				OnPropertyChanged("IsCommonWallsHeatedWidthFullE");
			}
		}

		public double CommonWallsHeatedWidthE
		{
			get
			{
				return m_commonWallsHeatedWidthE;
			}
			set
			{
				m_commonWallsHeatedWidthE = value;
				OnPropertyChanged("CommonWallsHeatedWidthE");
			}
		}

		public bool IsCommonWallsHeatedHeightFullE
		{
			get
			{
				return m_isCommonWallsHeatedHeightFullE;
			}
			set
			{
				m_isCommonWallsHeatedHeightFullE = value;
				OnPropertyChanged("IsCommonWallsHeatedHeightFullE");
			}
		}

		/// <summary>
		/// Heated common-wall height for wall E. Its notification name carries the letter E, so
		/// listeners must subscribe per wall.
		/// </summary>
		public double CommonWallsHeatedHeightE
		{
			get
			{
				return m_commonWallsHeatedHeightE;
			}
			set
			{
				m_commonWallsHeatedHeightE = value;
				OnPropertyChanged("CommonWallsHeatedHeightE");
			}
		}

		public bool IsCommonWallsUnheatedWidthFullE
		{
			get
			{
				return m_isCommonWallsUnheatedWidthFullE;
			}
			set
			{
				m_isCommonWallsUnheatedWidthFullE = value;
				OnPropertyChanged("IsCommonWallsUnheatedWidthFullE");
			}
		}

		public double CommonWallsUnheatedWidthE
		{
			get
			{
				return m_commonWallsUnheatedWidthE;
			}
			set
			{
				m_commonWallsUnheatedWidthE = value;
				OnPropertyChanged("CommonWallsUnheatedWidthE");
			}
		}

		public bool IsCommonWallsUnheatedHeightFullE
		{
			get
			{
				return m_isCommonWallsUnheatedHeightFullE;
			}
			set
			{
				m_isCommonWallsUnheatedHeightFullE = value;
				OnPropertyChanged("IsCommonWallsUnheatedHeightFullE");
			}
		}

		public double CommonWallsUnheatedHeightE
		{
			get
			{
				return m_commonWallsUnheatedHeightE;
			}
			set
			{
				m_commonWallsUnheatedHeightE = value;
				OnPropertyChanged("CommonWallsUnheatedHeightE");
			}
		}
		#endregion

		#region Wall F
		/// <summary>
		/// Wall F, index 5, reached by SetWallDimension through the name "DimensionF".
		/// </summary>
		public double DimensionF
		{
			get
			{
				return m_dimensionF;
			}

			set
			{
				m_dimensionF = value;
				OnPropertyChanged("DimensionF");
			}
		}

		public bool IsCommonWallsHeatedWidthFullF
		{
			get
			{
				return m_isCommonWallsHeatedWidthFullF;
			}
			set
			{
				m_isCommonWallsHeatedWidthFullF = value;
				OnPropertyChanged("IsCommonWallsHeatedWidthFullF");
			}
		}

		public double CommonWallsHeatedWidthF
		{
			get
			{
				return m_commonWallsHeatedWidthF;
			}
			set
			{
				m_commonWallsHeatedWidthF = value;
				OnPropertyChanged("CommonWallsHeatedWidthF");
			}
		}

		public bool IsCommonWallsHeatedHeightFullF
		{
			get
			{
				return m_isCommonWallsHeatedHeightFullF;
			}
			set
			{
				m_isCommonWallsHeatedHeightFullF = value;
				OnPropertyChanged("IsCommonWallsHeatedHeightFullF");
			}
		}

		public double CommonWallsHeatedHeightF
		{
			get
			{
				return m_commonWallsHeatedHeightF;
			}
			set
			{
				m_commonWallsHeatedHeightF = value;
				OnPropertyChanged("CommonWallsHeatedHeightF");
			}
		}

		public bool IsCommonWallsUnheatedWidthFullF
		{
			get
			{
				return m_isCommonWallsUnheatedWidthFullF;
			}
			set
			{
				m_isCommonWallsUnheatedWidthFullF = value;
				OnPropertyChanged("IsCommonWallsUnheatedWidthFullF");
			}
		}

		/// <summary>
		/// Unheated common-wall width for wall F, copied only in the index 5 branch while the gate
		/// is true.
		/// </summary>
		public double CommonWallsUnheatedWidthF
		{
			get
			{
				return m_commonWallsUnheatedWidthF;
			}
			set
			{
				m_commonWallsUnheatedWidthF = value;
				OnPropertyChanged("CommonWallsUnheatedWidthF");
			}
		}

		public bool IsCommonWallsUnheatedHeightFullF
		{
			get
			{
				return m_isCommonWallsUnheatedHeightFullF;
			}
			set
			{
				m_isCommonWallsUnheatedHeightFullF = value;
				OnPropertyChanged("IsCommonWallsUnheatedHeightFullF");
			}
		}

		public double CommonWallsUnheatedHeightF
		{
			get
			{
				return m_commonWallsUnheatedHeightF;
			}
			set
			{
				m_commonWallsUnheatedHeightF = value;
				OnPropertyChanged("CommonWallsUnheatedHeightF");
			}
		}
		#endregion

		#region Wall G
		/// <summary>
		/// Wall G, index 6, reached by SetWallDimension through the name "DimensionG".
		/// </summary>
		public double DimensionG
		{
			get
			{
				return m_dimensionG;
			}

			set
			{
				m_dimensionG = value;
				OnPropertyChanged("DimensionG");
			}
		}

		public bool IsCommonWallsHeatedWidthFullG
		{
			get
			{
				return m_isCommonWallsHeatedWidthFullG;
			}
			set
			{
				m_isCommonWallsHeatedWidthFullG = value;
				OnPropertyChanged("IsCommonWallsHeatedWidthFullG");
			}
		}

		public double CommonWallsHeatedWidthG
		{
			get
			{
				return m_commonWallsHeatedWidthG;
			}
			set
			{
				m_commonWallsHeatedWidthG = value;
				OnPropertyChanged("CommonWallsHeatedWidthG");
			}
		}

		public bool IsCommonWallsHeatedHeightFullG
		{
			get
			{
				return m_isCommonWallsHeatedHeightFullG;
			}
			set
			{
				m_isCommonWallsHeatedHeightFullG = value;
				OnPropertyChanged("IsCommonWallsHeatedHeightFullG");
			}
		}

		/// <summary>
		/// Heated common-wall height for wall G, paired with IsCommonWallsHeatedHeightFullG.
		/// </summary>
		public double CommonWallsHeatedHeightG
		{
			get
			{
				return m_commonWallsHeatedHeightG;
			}
			set
			{
				m_commonWallsHeatedHeightG = value;
				OnPropertyChanged("CommonWallsHeatedHeightG");
			}
		}

		public bool IsCommonWallsUnheatedWidthFullG
		{
			get
			{
				return m_isCommonWallsUnheatedWidthFullG;
			}
			set
			{
				m_isCommonWallsUnheatedWidthFullG = value;
				OnPropertyChanged("IsCommonWallsUnheatedWidthFullG");
			}
		}

		public double CommonWallsUnheatedWidthG
		{
			get
			{
				return m_commonWallsUnheatedWidthG;
			}
			set
			{
				m_commonWallsUnheatedWidthG = value;
				OnPropertyChanged("CommonWallsUnheatedWidthG");
			}
		}

		public bool IsCommonWallsUnheatedHeightFullG
		{
			get
			{
				return m_isCommonWallsUnheatedHeightFullG;
			}
			set
			{
				m_isCommonWallsUnheatedHeightFullG = value;
				OnPropertyChanged("IsCommonWallsUnheatedHeightFullG");
			}
		}

		public double CommonWallsUnheatedHeightG
		{
			get
			{
				return m_commonWallsUnheatedHeightG;
			}
			set
			{
				m_commonWallsUnheatedHeightG = value;
				OnPropertyChanged("CommonWallsUnheatedHeightG");
			}
		}
		#endregion

		#region Wall H
		/// <summary>
		/// Wall H, index 7, is the highest index SetWallDimension can resolve, through the name
		/// "DimensionH".
		/// </summary>
		public double DimensionH
		{
			get
			{
				return m_dimensionH;
			}

			set
			{
				m_dimensionH = value;
				OnPropertyChanged("DimensionH");
			}
		}

		public bool IsCommonWallsHeatedWidthFullH
		{
			get
			{
				return m_isCommonWallsHeatedWidthFullH;
			}
			set
			{
				m_isCommonWallsHeatedWidthFullH = value;
				OnPropertyChanged("IsCommonWallsHeatedWidthFullH");
			}
		}

		/// <summary>
		/// Heated common-wall width for wall H, copied only in the index 7 branch while the gate is
		/// true.
		/// </summary>
		public double CommonWallsHeatedWidthH
		{
			get
			{
				return m_commonWallsHeatedWidthH;
			}
			set
			{
				m_commonWallsHeatedWidthH = value;
				OnPropertyChanged("CommonWallsHeatedWidthH");
			}
		}

		public bool IsCommonWallsHeatedHeightFullH
		{
			get
			{
				return m_isCommonWallsHeatedHeightFullH;
			}
			set
			{
				m_isCommonWallsHeatedHeightFullH = value;
				OnPropertyChanged("IsCommonWallsHeatedHeightFullH");
			}
		}

		public double CommonWallsHeatedHeightH
		{
			get
			{
				return m_commonWallsHeatedHeightH;
			}
			set
			{
				m_commonWallsHeatedHeightH = value;
				OnPropertyChanged("CommonWallsHeatedHeightH");
			}
		}

		public bool IsCommonWallsUnheatedWidthFullH
		{
			get
			{
				return m_isCommonWallsUnheatedWidthFullH;
			}
			set
			{
				m_isCommonWallsUnheatedWidthFullH = value;
				OnPropertyChanged("IsCommonWallsUnheatedWidthFullH");
			}
		}

		public double CommonWallsUnheatedWidthH
		{
			get
			{
				return m_commonWallsUnheatedWidthH;
			}
			set
			{
				m_commonWallsUnheatedWidthH = value;
				OnPropertyChanged("CommonWallsUnheatedWidthH");
			}
		}

		public bool IsCommonWallsUnheatedHeightFullH
		{
			get
			{
				return m_isCommonWallsUnheatedHeightFullH;
			}
			set
			{
				m_isCommonWallsUnheatedHeightFullH = value;
				OnPropertyChanged("IsCommonWallsUnheatedHeightFullH");
			}
		}

		/// <summary>
		/// Last property of the class. Like its siblings, inside this class it is read only through
		/// the index 7 branch of GetWallDimensionInfoByIndex, and ResetWallDimensions does not
		/// clear it.
		/// </summary>
		public double CommonWallsUnheatedHeightH
		{
			get
			{
				return m_commonWallsUnheatedHeightH;
			}
			set
			{
				m_commonWallsUnheatedHeightH = value;
				OnPropertyChanged("CommonWallsUnheatedHeightH");
			}
		}
		#endregion

	}
}
