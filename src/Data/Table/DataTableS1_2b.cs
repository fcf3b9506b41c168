/*
 * Provides a shared two-column lookup table with the same values as DataTableS1_2a but selector
 * points at 0, 38, 75 and 150. GetInstance creates it once, and GetValue always reads column 1.
 */
namespace Prideno.Source.Data.Table
{
    public class DataTableS1_2b : AbstractDataTable
    {
        public static DataTableS1_2b GetInstance()
        {
            DataTableS1_2b instance = (m_instance == null) ? new DataTableS1_2b() : m_instance;
            m_instance = instance;
            return instance;
        }

        private static DataTableS1_2b m_instance = null;

        private DataTableS1_2b()
            : base(DataTableS1_2b.data)
        {

        }

        private static double[,] data = 
        {
            //		LQM		FeizNeigung
            {	0.0,	0.30},
				{	38,	0.60},
				{	75,	0.80},
				{   150,	1},
        };

        /// <summary>
        /// Column 1 is the only value column; column 0 holds the lqm selector points.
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
