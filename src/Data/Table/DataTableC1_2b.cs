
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
	public class DataTableC1_2b : AbstractDataTable 
	{
		#region Static

		/// <summary>
		/// Column 2 is 0.0 on every row, so whichever enum value selects it always gets 0, with no
		/// interpolation effect.
		/// </summary>
		private static double[,] data =
		{
							{ 100 ,	1.14	,	0.0	},	
							{ 150 ,	0.82	,	0.0	},
							{ 200 ,	0.66	,	0.0	},
							{ 300 ,	0.49	,	0.0	},
							{ 500 ,	0.34	,	0.0	},
							{ 750 ,	0.27	,	0.0	},
							{ 1000,	0.22	,	0.0	},
							{ 1500,	0.18	,	0.0	},
							{ 2500,	0.14	,	0.0	},
							{ 5000,	0.11	,	0.0	},
							{ 10000,0.09	,	0.0	}
			};

		/// <summary>
		/// Lazy singleton over the static data array.
		/// </summary>
		private static DataTableC1_2b m_instance = null;

		public static DataTableC1_2b GetInstance()
		{
			// Not synchronized. Concurrent first calls may build duplicates, which is harmless
			// because the data is shared.
			DataTableC1_2b instance = m_instance == null ? new DataTableC1_2b() : m_instance;
			m_instance = instance;
			return instance;
		}
		#endregion

		// provate ctor
		private DataTableC1_2b() : base( data ) { }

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
		public double GetValue( double rowSelector, HotWaterCirculationAux p1 )
		{
			// The column is 1 + (int)p1, so only enum values 0 and 1 fall inside the table.
			return GetValue( rowSelector, EvaluateProjectors( 
				new int[] { (int) p1 }
			));
		}
		#endregion

	}
}
