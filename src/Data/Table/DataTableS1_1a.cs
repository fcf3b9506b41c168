
/*
 * Provides a shared lookup table keyed by roof pitch in steps of 10, from 0 to 90. Each row has
 * four value columns, and the column is chosen by a RoofPointsOfCompass value. GetInstance builds
 * the table once and caches it for all callers.
 */
namespace Prideno.Source.Data.Table
{
    public class DataTableS1_1a : AbstractDataTable
    {
        public static DataTableS1_1a GetInstance()
        {
            DataTableS1_1a instance = (m_instance == null) ? new DataTableS1_1a() : m_instance;
            m_instance = instance;
            return instance;
        }

        private static DataTableS1_1a m_instance = null;

        private DataTableS1_1a()
            : base(DataTableS1_1a.data)
        {

        }

        private static double[,] data = 
        {
            //		PitchRoof	South		NorthEastWest		North
            {	0	,	0.90,	   0.90,	  0.90,		0.90},
				{	10	,	0.80,	   0.90,	  0.95,		0.90},
				{	20	,	0.80,	   0.90,	  1.00,		0.90},
				{	30	,	0.70,	   0.90,	  1.00,		0.90},
				{	40	,	0.60,	   0.80,	  1.00,		0.80},
				{	50	,	0.50,	   0.80,	  1.00,		0.80},
				{	60	,	0.40,	   0.70,	  0.95,		0.80},
				{	70	,	0.40,	   0.70,	  0.90,		0.70},
				{	80	,	0.30,	   0.60,	  0.80,		0.60},
				{	90	,	0.30,	   0.60,	  0.80,		0.60},

        };

        /// <summary>
        /// Column 0 holds the pitch, so the enum's integer value is shifted by one. For example,
        /// enum value 0 reads column 1, and value 3 reads column 4, the last one.
        /// </summary>
        public double GetValue(double roofPitch, RoofPointsOfCompass p1)
        {
            return base.GetValue(
                roofPitch,
                (int)p1 + 1
            );
        }
    }
}
