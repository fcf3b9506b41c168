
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
	#region class Distribution
	public class DataTableC1_3a : AbstractDataTable 
	{
		#region Static

		/// <summary>
		/// There are 24 value columns. Columns 14, 16, 18, 20, 22 and 24 are 0.0 on every row, and
		/// column 20 is a constant 1.5, so for that column the key has no effect.
		/// </summary>
		private static double[,] data =
		{
							{ 100 ,	 5.3	,	 2.4	,	 4.6	,	2.1	,	 2.9	,	1.3	,	 1.2	,	0.5	,	 3.5	,	1.6	,	 17.8	,	8.0	,	 6.5	,	0.0	,	 5.5	,	0.0	,	 3.4 ,  	0.0	,	 1.5,	    0.0  , 4.3 ,	0.0  , 21.3	, 0.0  },
							{ 150 ,	 3.9	,	 1.7	,	 3.7	,	1.7	,	 2.3	,	1.0	,	 1.2	,	0.5	,	 2.5	,	1.1	,	 15.0	,	6.7	,	 4.8	,	0.0	,	 4.4	,	0.0	,	 2.7,	   	0.0	,	 1.5,	    0.0  , 3.1 ,	0.0  , 18.0	, 0.0  },
							{ 200 ,	 3.1	,	 1.4	,	 3.2	,	1.4	,	 1.9	,	0.9	,	 1.2	,	0.5	,	 2.0	,	0.9	,	 13.4	,	6.0	,	 3.8	,	0.0	,	 3.8	,	0.0	,	 2.3 ,   	0.0	,	 1.5,	    0.0  , 2.4 ,	0.0  , 16.1	, 0.0	},
							{ 300 ,	 2.3	,	 1.0	,	 2.6	,	1.2	,	 1.5	,	0.7	,	 1.2	,	0.5	,	 1.4	,	0.6	,	 11.6	,	5.2	,	 2.8	,	0.0	,	 3.1	,	0.0	,	 1.8 ,   	0.0	,	 1.5,	    0.0  , 1.7 ,	0.0  , 14.0	, 0.0	},
							{ 500 ,	 1.5	,	 0.7	,	 2.0	,	0.9	,	 1.2	,	0.5	,	 1.2	,	0.5	,	 1.5	,	0.7	,	 9.9	,	4.4	,	 1.9	,	0.0	,	 2.4	,	0.0	,	 1.4 ,   	0.0	,	 1.5,	    0.0  , 1.9 ,	0.0  , 11.9	, 0.0	},
							{ 750 ,	 1.1	,	 0.5	,	 1.7	,	0.7	,	 1.0	,	0.4	,	 1.2	,	0.5	,	 1.1	,	0.5	,	 8.8	,	3.9	,	 1.4	,	0.0	,	 2.0	,	0.0	,	 1.1 ,  	0.0	,	 1.5,	    0.0  , 1.4 ,	0.0  , 10.5	, 0.0	},
							{ 1000 ,	 0.9	,	 0.4	,	 1.6	,	0.7	,	 0.8	,	0.4	,	 1.2	,	0.5	,	 0.9	,	0.4	,	 8.5	,	3.8	,	 1.1	,	0.0	,	 1.9	,	0.0	,	 1.0 ,  	0.0	,	 1.5,	    0.0  , 1.1 ,	0.0  , 10.2	, 0.0	},
							{ 1500 ,	 0.8	,	 0.4	,	 1.4	,	0.6	,	 0.7	,	0.3	,	 1.2	,	0.5	,	 0.8	,	0.4	,	 7.2	,	3.2	,	 1.0	,	0.0	,	 1.7	,	0.0	,	 0.8 ,  	0.0	,	 1.5,	    0.0  , 1.0 ,	0.0  , 8.6 	, 0.0	},
							{ 2500 ,	 0.7	,	 0.3	,	 1.2	,	0.5	,	 0.5	,	0.2	,	 1.2	,	0.5	,	 0.7	,	0.3	,	 6.1	,	2.8	,	 0.9	,	0.0	,	 1.4	,	0.0	,	 0.6 ,   	0.0	,	 1.5,	    0.0  , 0.9 ,	0.0  , 7.3 	, 0.0	},
							{ 5000 ,	 0.5	,	 0.2	,	 0.9	,	0.4	,	 0.5	,	0.2	,	 1.2	,	0.5	,	 0.5	,	0.2	,	 5.0	,	2.3	,	 0.7	,	0.0	,	 1.1	,	0.0	,	 0.5 ,   	0.0	,	 1.5,	    0.0  , 0.7 ,	0.0  , 6.0 	, 0.0  	},
							{ 10000 ,  0.4	,	 0.2	,	 0.8	,	0.3	,	 0.4	,	0.2	,	 1.2	,	0.5	,	 0.4	,	0.2	,	 4.1	,	1.8	,	 0.5	,	0.0	,	 0.9	,	0.0	,	 0.4 ,   	0.0	,	 1.5,	    0.0  , 0.5 ,	0.0  , 4.9 	, 0.0  	}
			};

		
		/// <summary>
		/// Lazy singleton over the static data array.
		/// </summary>
		private static DataTableC1_3a m_instance = null;
		
		public static DataTableC1_3a GetInstance()
		{
			// Not synchronized. Concurrent first calls may each create an instance over the same
			// data.
			DataTableC1_3a instance = m_instance == null ? new DataTableC1_3a() : m_instance;
			m_instance = instance;
			return instance;
		}
		#endregion

		// provate ctor
		private DataTableC1_3a() : base( data ) { }		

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

		public double GetValue( double rowSelector, HeatStorage p1, DeviceStorage p2,
			HotWaterLossCredit p3 )
		{
			// The column is 1 + the sum of the three enum values, which must stay at 24 or below.
			return GetValue( rowSelector, EvaluateProjectors( 
				new int[] { (int) p1, (int) p2, (int) p3 }
			));
		}
		#endregion
	}
	#endregion
}
