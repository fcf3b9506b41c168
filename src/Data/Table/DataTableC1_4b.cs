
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
	public class DataTableC1_4b : AbstractDataTable 
	{
		#region Static

		/// <summary>
		/// Keys run from 100 to 10000. Columns 5 to 8 hold 0.00 from key 750 upward, so
		/// interpolating between 500 and 750 runs toward 0 in those columns. For example, a key of
		/// 625 in column 5 gives 0.575.
		/// </summary>
		private static double[,] data =
		{
							{ 100 ,	1.82	,	1.21	,	1.17	,	1.15	,	1.27	,	1.41	,	1.23	,	1.36	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 150 ,	1.71	,	1.19	,	1.15	,	1.13	,	1.22	,	1.32	,	1.19	,	1.28	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 200 ,	1.64	,	1.18	,	1.14	,	1.12	,	1.20	,	1.27	,	1.16	,	1.24	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 300 ,	1.56	,	1.17	,	1.13	,	1.11	,	1.17	,	1.22	,	1.14	,	1.19	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 500 ,	1.46	,	1.15	,	1.12	,	1.10	,	1.15	,	1.18	,	1.11	,	1.15	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 750 ,	1.40	,	1.14	,	1.11	,	1.09	,	0.00	,	0.00	,	0.00	,	0.00	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 1000 ,	1.36	,	1.14	,	1.10	,	1.08	,	0.00	,	0.00	,	0.00	,	0.00	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 1500 ,	1.31	,	1.13	,	1.10	,	1.07	,	0.00	,	0.00	,	0.00	,	0.00	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 2500 ,	1.26	,	1.12	,	1.09	,	1.07	,	0.00	,	0.00	,	0.00	,	0.00	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 5000 ,	1.21	,	1.11	,	1.08	,	1.06	,	0.00	,	0.00	,	0.00	,	0.00	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
							{ 10000 ,	1.17	,	1.10	,	1.08	,	1.05	,	0.00	,	0.00	,	0.00	,	0.00	,	1.22	,	1.0	,	1.0	,	0.23	,	0.27	,	0.30	,	0.25	,	0.26	,	0.26	,	0.29	,	0.31	,	0.33	,	1.14	,	1.26	},
			};


		/// <summary>
		/// Lazy singleton shared by all callers; the data it reads is static.
		/// </summary>
		private static DataTableC1_4b m_instance = null;

		public static DataTableC1_4b GetInstance()
		{
			// Not synchronized. Concurrent first calls may each construct an instance, and the
			// last assignment is kept.
			DataTableC1_4b instance = m_instance == null ? new DataTableC1_4b() : m_instance;
			m_instance = instance;
			return instance;
		}
		#endregion

		// provate ctor
		private DataTableC1_4b() : base( data ) { }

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
		public double GetValue( double rowSelector, DeviceHeater p1 )
		{
			// The column is 1 + (int)p1, so the enum values map one-to-one onto columns 1 to 22.
			return GetValue( rowSelector, EvaluateProjectors( 
				new int[] { (int) p1 }
			));
		}
		#endregion

	}
}
