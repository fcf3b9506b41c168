
namespace Prideno.Source.Data.Table
{
	/// <summary>
	/// This class provides access to a double[rows][cols] table
	/// which has one dimension with identical properties in on direction
	/// and has projecting properties in another direction
	/// 
	/// This can be used to build a one-dimensional access to a OR with  
	/// hierarchical mapping aproach to a two-dimensional table 
	/// 
	/// one-dimensional access to rows AND two inheritence concepts of properties
	/// which are mapped in hierarchical column structure
	/// </summary>
	// -------------------------------------------------------------------------
	//	Table structure
	// -------------------------------------------------------------------------
	//			Col1	Col 2	Col 3	Col 4	Col 5	Col 6
	//	Row 1	id		p1-1	p2-1	p3-1	p1-1	p2-1
	//	Row 2	id		p1-1	p2-1	p3-1	p1-1	p2-1
	//	Row 3	id		p1-1	p2-1	p3-1	p1-1	p2-1
	//
	//	structure of A by (x),(Bi)
	//
	//	A	B1	B2	B3	
	//	A	C1	C2	C3	C1	C2	C3	C1	C2	C3	 [1]
	//
	//
	//	This structure builds inherintance hierarchies. Selection therefore 
	//	depends on number of predecessors. First projector has no 
	//	predecessors the second projector has one predecessor... The predecessor
	//	is multiplied by the maximal number of preceeded ancors. At the end
	//	the type ids are summed up and the result is the selected column,
	//	Example:
	//		heatRange 100 => basicRow = 0
	//		heatDisc = no => colIndex = 1
	//		heatTemp = 57 => colIndex = 2
	//		heatPump = no => colIndex = 2 + 3 * 2 = 8
	// -------------------------------------------------------------------------

	public class DataTableC3_2a : AbstractDataTable
	{
		#region Static

		/// <summary>
		/// Rows are keyed by the row selector from 100 to 10000 in ascending order. There are 16
		/// value columns, which make up column indices 1 to 16.
		/// </summary>
		private static double[,] data =
		{
							{ 100,		15.2,	11.4,	 8.6,	 4.4	,		13.8,	10.3,	 7.8,	 4	,		4.3,	3.1,	2.2,	0.8	,		4.1,	2.9,	2.1,	0.7	},
							{ 150,		11.5,	 8.6,	 6.5,	 3.2	,		10.3,	 7.7,	 5.8,	 2.9	,		3.8,	2.7,	1.9,	0.7	,		3.6,	2.5,	1.8,	0.6	},
							{ 200,		 9.7,	 7.2,	 5.4,	 2.7	,		 8.5,	 6.3,	 4.8,	 2.3	,		3.5,	2.5,	1.7,	0.6	,		3.3,	2.3,	1.6,	0.6	},
							{ 300,		 7.9,	 5.8,	 4.4,	 2.1	,		 6.8,	 5,		 3.7,	 1.8	,		3.2,	2.2,	1.6,	0.6	,		3,		2.1,	1.5,	0.5	},
							{ 500,		 6.4,	 4.7,	 3.5,	 1.7	,		 5.4,	 3.9,	 2.9,	 1.3	,		2.9,	2.1,	1.5,	0.5	,		2.8,	2,		1.4,	0.5	},
							{ 750,		 5.7,	 4.2,	 3.1,	 1.4	,		 4.6,	 3.4,	 2.5,	 1.1	,		2.8,	2,		1.4,	0.5	,		2.7,	1.9,	1.3,	0.5	},
							{ 1000,		 5.3,	 3.9,	 2.9,	 1.3	,		 4.3,	 3.1,	 2.3,	 1	,		2.8,	2,		1.4,	0.5	,		2.6,	1.8,	1.3,	0.5	},
							{ 1500,		 4.9,	 3.6,	 2.7,	 1.2	,		 3.9,	 2.9,	 2.1,	 0.9	,		2.7,	1.9,	1.3,	0.5	,		2.5,	1.8,	1.3,	0.4	},
							{ 2500,		 4.6,	 3.4,	 2.5,	 1.1	,		 3.7,	 2.7,	 1.9,	 0.8	,		2.7,	1.9,	1.3,	0.5	,		2.5,	1.8,	1.2,	0.4	},
							{ 5000,		 4.4,	 3.2,	 2.4,	 1.1	,		 3.4,	 2.5,	 1.8,	 0.8	,		2.6,	1.9,	1.3,	0.5	,		2.5,	1.7,	1.2,	0.4	},
							{ 10000,	 4.3,	 3.1,	 2.3,	 1	,		 3.3,	 2.4,	 1.8,	 0.7	,		2.6,	1.8,	1.3,	0.5	,		2.4,	1.7,	1.2,	0.4	},
			};


		/// <summary>
		/// The lazy singleton is built without a lock. A race only creates a spare instance over
		/// the same static data.
		/// </summary>
		private static DataTableC3_2a m_instance = null;

		public static DataTableC3_2a GetInstance()
		{
			DataTableC3_2a instance = m_instance == null ? new DataTableC3_2a() : m_instance;
			m_instance = instance;
			return instance;
		}
		#endregion

		// provate ctor
		private DataTableC3_2a() : base( data ) { }

		/// <summary>
		/// Interface for location based access
		/// </summary>
		// -------------------------------------------------------------------------
		//	Table structure
		// -------------------------------------------------------------------------
		//			Col1	Col 2	Col 3	Col 4	Col 5	Col 6	Col 7	Col 8	Col 9
		//	Row 1	id		p1-1	p2-1	p3-1	p1-1	p2-1	p1-2  	p2-2	p3-2	...
		//	Row 2	id		p1-1	p2-1	p3-1	p1-1	p2-1	p1-2  	p2-2	p3-2	...
		//	Row 3	id		p1-1	p2-1	p3-1	p1-1	p2-1	p1-2  	p2-2	p3-2	...
		//
		//	structure of A by (x),(Bi),(Ci),(Di)
		//
		//	A	B1	B2	B3	
		//	A	C1	C2	C3	C1	C2	C3	C1	C2	C3	 [1]
		//	A	D1	D2	D3	D1	D2	D3	D1	D2	D3	 [2]
		//
		//
		//	This structure builds inherintance hierarchies. Selection therefore 
		//	depends on number of predecessors. First projector has no 
		//	predecessors the second projector has one predecessor... The predecessor
		//	is multiplied by the maximal number of preceeded ancors. At the end
		//	the type ids are summed up and the result is the selected column,
		//	Example:
		//		heatRange 100 => basicRow = 0
		//		heatDisc = no => colIndex = 1
		//		heatTemp = 57 => colIndex = 2
		//		heatPump = no => colIndex = 2 + 3 * 2 = 8
		// -------------------------------------------------------------------------


		#region GetValue
		public double GetValue( double rowSelector, HeatDistributionHorizontal p1, 
				HeatDistributionVertical p2, HeatDegree p3 )
		{
			// Column = 1 + (int)p1 + (int)p2 + (int)p3. Any enum combination that sums past 16
			// throws IndexOutOfRange inside GetValue.
			return GetValue( rowSelector, EvaluateProjectors( 
				new int[] { (int) p1, (int) p2, (int) p3 }
			));
		}
		#endregion

	}
}
