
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
	public class DataTableC3_2c : AbstractDataTable 
	{
		#region Static

		/// <summary>
		/// There are 8 value columns over keys from 100 to 10000. Every value falls as the key
		/// rises, so interpolated results stay between the neighbouring rows.
		/// </summary>
		private static double[,] data =
		{
							{ 100 ,	1.69	,	1.85	,	1.98	,	3.52	,	2.02	,	2.22	,	2.38	,	4.22	},
							{ 150 ,	1.12	,	1.24	,	1.35	,	2.40	,	1.42	,	1.56	,	1.71	,	3.03	},
							{ 200 ,	0.86	,	0.95	,	1.06	,	1.88	,	1.11	,	1.24	,	1.38	,	2.44	},
							{ 300 ,	0.61	,	0.68	,	0.78	,	1.39	,	0.81	,	0.91	,	1.04	,	1.85	},
							{ 500 ,	0.42	,	0.48	,	0.57	,	1.01	,	0.57	,	0.65	,	0.78	,	1.38	},
							{ 750 ,	0.33	,	0.38	,	0.47	,	0.83	,	0.45	,	0.52	,	0.64	,	1.14	},
							{ 1000 ,	0.28	,	0.33	,	0.42	,	0.74	,	0.39	,	0.46	,	0.58	,	1.02	},
							{ 1500 ,	0.23	,	0.28	,	0.37	,	0.65	,	0.33	,	0.39	,	0.51	,	0.90	},
							{ 2500 ,	0.20	,	0.24	,	0.33	,	0.58	,	0.28	,	0.34	,	0.46	,	0.81	},
							{ 5000 ,	0.17	,	0.22	,	0.30	,	0.53	,	0.24	,	0.30	,	0.42	,	0.74	},
							{ 10000,	0.16	,	0.20	,	0.28	,	0.50	,	0.22	,	0.28	,	0.40	,	0.7	}
			};


		/// <summary>
		/// Lazy singleton over the static data array.
		/// </summary>
		private static DataTableC3_2c m_instance = null;

		public static DataTableC3_2c GetInstance()
		{
			// Not synchronized. Duplicates from a race share the same static data.
			DataTableC3_2c instance = m_instance == null ? new DataTableC3_2c() : m_instance;
			m_instance = instance;
			return instance;
		}
		#endregion

		// provate ctor
		private DataTableC3_2c() : base( data ) { }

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
		public double GetValue( double rowSelector, HeatPump p1, 
			HeatDegree p3 )
		{
			// The column is 1 + (int)p1 + (int)p3. A combined value above 7 runs past the last
			// column and throws.
			return GetValue( rowSelector, EvaluateProjectors( 
				new int[] { (int) p1
					, (int) p3 
				}
			));
		}
		#endregion

	}

}
