using System;

namespace Prideno.Source.Data.Table
{
	/// <summary>
	/// Base for lookup tables. Column 0 holds the row keys, which GetValue requires to be strictly
	/// ascending; the other columns hold values.
	/// </summary>
	public class AbstractDataTable
	{
		#region Fields

		/// <summary>
		/// for storing the 2 - dimensional tablue
		/// </summary>
		private double[,] m_table;

		private int m_rowCount;

		private int m_colCount;

		#endregion

		// ---------------------------------------------------------------------
		//	Constructor
		// ---------------------------------------------------------------------

		#region Constructor
		/// <summary>
		/// Constructor with given row and column count
		/// </summary>
		/// <param name="rowCount"></param>
		/// <param name="colCount"></param>
		protected AbstractDataTable( int rowCount, int colCount )
		{
			m_rowCount = rowCount;
			m_colCount = colCount;

			this.Table = new double[ rowCount, colCount ];
		}

		/// <summary>
		/// Constructor with given double-table
		/// </summary>
		/// <param name="table"></param>
		protected AbstractDataTable( Double[,] table )
		{
			// The passed array is kept as-is, not copied. Subclasses pass their static data, so
			// every instance shares it.
			m_rowCount = table.GetLength( 0 );
			m_colCount = table.GetLength( 1 );

			this.Table = table;
		}

		#endregion

		// ---------------------------------------------------------------------
		//	Behavoir
		// ---------------------------------------------------------------------

		#region GetValue
		protected double GetValue( double rowSelector, int colIndex )
		{
			// Row keys below the first key clamp to the first row; there is no extrapolation.
			if ( rowSelector < m_table[ 0, 0 ] )
			{
				return this.m_table[ 0, colIndex ];
			}

			// Row keys above the last key clamp to the last row.
			if ( rowSelector > m_table[ m_rowCount - 1 , 0 ] )
			{
				return this.m_table[ m_rowCount - 1 , colIndex ];
			}

			// Linear scan. An exact key match returns its value directly; otherwise the value is
			// interpolated between the two neighbouring keys.
			for ( int i = 0; i < m_rowCount; i++ )
			{
				if ( this.m_table[ i, 0 ] == rowSelector )
				{
					return this.m_table[ i, colIndex ];

				} else if ( i < m_rowCount - 1 && this.m_table[ i, 0 ] < rowSelector &&
					this.m_table[ i + 1, 0 ] > rowSelector )
				{
					// upper row selector
					int idx1 = i;

					// lower row selector
					int idx2 = idx1 + 1;

					// value @ upper row selector
					double rowSelectorValue1 = this.m_table[ idx1, 0 ];

					// value @ lower row selector
					double rowSelectorValue2 = this.m_table[ idx2, 0 ];

					// y-value of row at upper row selector
					double result1 = this.m_table[ idx1, colIndex ];

					// y-value of row at lower row selector
					double result2 = this.m_table[ idx2, colIndex ];

					// cross multiplication:
					// 			(result1 - result2) * (rowSelector - rowSelectorValue2)
					// y = --------------------------------------------------------- + result 2
					//              (rowSelectorValue1 - rowSelectorValue2)
					//                   result1 - result2
					// y = ------------------------------------ * (rowSelector - rowSelectorValue2)  + result2
					//              rowSelectorValue1 - rowSelectorValue2

					return result2 + ( ( ( result1 - result2 ) / ( rowSelectorValue1 - rowSelectorValue2 ) ) *
						( rowSelector - rowSelectorValue2 ) );

				}
			}

			// Reached only when the key lies in range but no bracket is found, for instance with
			// NaN or unsorted keys. An out-of-range colIndex throws IndexOutOfRange earlier.
			throw new Exception( "value not found:" + rowSelector + ", " + colIndex );

		}
		#endregion

		#region EvaluateProjectors
		/// <summary>
		/// hierarchicalStartCols are the number of cols per item
		/// e.g. 3 items with 3, 5 and 7 selectable types
		///   EvaluateProjectors(3, 5, 7)
		///      1. item = typeStartCol
		///      2. item = 3 (cols per typeStartCol) * typeStartCol
		///      3. item = (3 (cols per Typ1) * (cols per Typ2)) * typeStartCol
		///   Typ_n = 0, 1, 2, ...
		/// </summary>
		/// <param name="hierarchicalStartCols"></param>
		/// <returns></returns>
		protected Int32 EvaluateProjectors( int[] hierarchicalStartCols )
		{
			// Starts at 1 to skip the key column, then adds each enum's integer value. This is a
			// plain sum with no multiplication by any stride. For example, values {1, 0, 2} give
			// column 4.
			Int32 colIndex = 1;
			for ( int i = 0; i < hierarchicalStartCols.Length; i++ )
			{
				colIndex += hierarchicalStartCols[ i ];
			}

			return colIndex;
		}

		#endregion

		// ---------------------------------------------------------------------
		//	View
		// ---------------------------------------------------------------------

		#region Properties

		protected Double[,] Table
		{
			// Subclasses can read the array and change its cells; only the base class can replace
			// it.
			get { return m_table; }
			private set { m_table = value; }
		}
		#endregion

	}
}
