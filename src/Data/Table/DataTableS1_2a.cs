/*
 * Provides a shared two-column lookup table whose selector points are 0, 25, 50 and 100, mapped to
 * values 0.30 through 1. GetInstance creates it once, and GetValue always reads the single value
 * column.
 */
namespace Prideno.Source.Data.Table
{
    public class DataTableS1_2a : AbstractDataTable
    {
        public static DataTableS1_2a GetInstance()
        {
            DataTableS1_2a instance = (m_instance == null) ? new DataTableS1_2a() : m_instance;
            m_instance = instance;
            return instance;
        }

        private static DataTableS1_2a m_instance = null;

        private DataTableS1_2a()
            : base(DataTableS1_2a.data)
        {

        }

        private static double[,] data = 
        {
            //		LQM		FeizNeigung
            {	0.0,	0.30},
				{	25.0,	0.60},
				{	50.0,	0.80},
				{   100.0,   1},
        };

        /// <summary>
        /// Always asks the base table for column 1, the only value column; column 0 holds the
        /// selector points.
        /// </summary>
        public double GetValue(double lqm)
        {
            return GetValue(
                lqm,
                1
            );
        }
    }
}
