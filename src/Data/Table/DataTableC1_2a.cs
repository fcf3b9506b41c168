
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
	public class DataTableC1_2a : AbstractDataTable 
	{
		#region Static

		/// <summary>
		/// There are 8 value columns. Columns 5 to 8 are 0.0 from key 750 upward, so between 500
		/// and 750 those columns interpolate toward zero.
		/// </summary>
		private static double[,] data =
		{
							{ 100,		14.6	,	1.7	,	12.1,	5.4	,	6.7,	1.0,	5.1,	2.3},
							{ 150,		11.6	,	1.7	,	9.8	,	4.4	,	5.4,	1.0,	4.2,	1.9},
							{ 200,		10.1	,	1.8	,	8.7	,	3.9	,	4.7,	1.0,	3.8,	1.7},
							{ 300,		8.7		,	1.8	,	7.7	,	3.5	,	4.0,	1.0,	3.3,	1.5},
							{ 500,		7.6		,	1.9	,	6.9	,	3.1	,	3.4,	1.0,	3.0,	1.3},
							{ 750,		7.1		,	2.0	,	6.6	,	3.0	,	0.0,	0.0,	0.0,	0.0},
							{ 1000,		6.9		,	2.1	,	6.5	,	2.9	,	0.0,	0.0,	0.0,	0.0},
							{ 1500,		6.8		,	2.1	,	6.4	,	2.9	,	0.0,	0.0,	0.0,	0.0},
							{ 2500,		6.6		,	2.2	,	6.3	,	2.8	,	0.0,	0.0,	0.0,	0.0},
							{ 5000,		6.6		,	2.3	,	6.3	,	2.8	,	0.0,	0.0,	0.0,	0.0},
							{ 10000,	6.6		,	2.3	,	6.3	,	2.8	,	0.0,	0.0,	0.0,	0.0}
			};

		/// <summary>
		/// Lazy singleton over the static data array.
		/// </summary>
		private static DataTableC1_2a m_instance = null;

		public static DataTableC1_2a GetInstance()
		{
			// Not synchronized. A race only wastes an instance, because all instances share the
			// static data.
			DataTableC1_2a instance = m_instance == null ? new DataTableC1_2a() : m_instance;
			m_instance = instance;
			return instance;
		}
		#endregion

		// provate ctor
		private DataTableC1_2a() : base( data ) { }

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
		public double GetValue( double rowSelector, HotWaterCirculation p1, HotWaterDistribution p2, HotWaterLossCredit p3 )
		{
			// The column is 1 + the sum of the three enum values. That sum must stay at 7 or
			// below, because there are only 8 value columns.
			return GetValue( rowSelector, EvaluateProjectors( 
				new int[] { (int) p1, (int) p2, (int) p3 }
			));
		}
		#endregion

	}
}
