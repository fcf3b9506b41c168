
/*
 * Holds one lookup table and hands it to the AbstractDataTable base class. Each row starts with a
 * row selector, from 100 up to 10000, followed by 22 value columns. Callers get the single shared
 * instance through GetInstance and then call GetValue. GetValue turns a DeviceHeater value into a
 * column choice through the base class's EvaluateProjectors and then reads the base table at the
 * row selector.
 */
namespace Prideno.Source.Data.Table
{
    public class DataTableC1_4c : AbstractDataTable
    {
        /// <summary>
        /// The first call creates the table and stores it in m_instance. Every later call returns
        /// that same object, so the data array is handed to the base class once.
        /// </summary>
        public static DataTableC1_4c GetInstance()
        {
            DataTableC1_4c instance = (m_instance == null) ? new DataTableC1_4c() : m_instance;
            m_instance = instance;
            return instance;
        }

        private static DataTableC1_4c m_instance = null;

        private DataTableC1_4c()
            : base(DataTableC1_4c.data)
        {

        }

        /// <summary>
        /// Column 0 is the row selector and rises from row to row; the base GetValue looks rows up
        /// by it. Columns 1 to 22 hold the values, so each row has 23 entries.
        /// </summary>
        private static double[,] data = 
        {
//		inputSelector	OER	OPR	HeizPauschale HPh-Gerätebefreiung	
                {	100	,	0.30,	0.30,	0.30,	0.30,	0.20,	0.20,	0.20,	0.20,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	2.05, },
				{	150	,	0.24,	0.24,	0.24,	0.24,	0.19,	0.19,	0.19,	0.19,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.92, },
				{	200	,	0.21,	0.21,	0.21,	0.21,	0.18,	0.18,	0.18,	0.18,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.86, },
				{	300	,	0.17,	0.17,	0.17,	0.17,	0.17,	0.17,	0.17,	0.17,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.79, },
				{	500	,	0.13,	0.13,	0.13,	0.13,	0.17,	0.17,	0.17,	0.17,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.73, },
				{	750	,	0.11,	0.11,	0.11,	0.11,	0.17,	0.17,	0.17,	0.17,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.73, },
				{	1000,	0.10,	0.10,	0.10,	0.10,	0.17,	0.17,	0.17,	0.17,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.73, },
				{	1500,	0.084,	0.084,	0.084,	0.084,	0.17,	0.17,	0.17,	0.17,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.73, },
				{	2500,	0.069,	0.069,	0.069,	0.069,	0.17,	0.17,	0.17,	0.17,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.73, },
				{	5000,	0.054,	0.054,	0.054,	0.054,	0.17,	0.17,	0.17,	0.17,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.73, },
				{	10000,	0.044,	0.044,	0.044,	0.044,	0.17,	0.17,	0.17,	0.17,	0.00,	0.00,	0.00,	0.80,	0.50,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.00,	0.40,	1.73, },
        };

        /// <summary>
        /// Casts the enum to int, wraps it in a one-element array, and lets EvaluateProjectors
        /// derive the column argument for the base lookup.
        /// </summary>
        public double GetValue(double rowSelector, DeviceHeater p1)
        {
            return GetValue(
                rowSelector,
                EvaluateProjectors(new int[] { (int)p1 })
            );
        }

    }
}
