/*
 * Places a date in one of four seasons using a fixed, ordered table of season start dates, and
 * exposes the fixed lower and upper date bounds used as defaults elsewhere, such as by ConvertX.
 * GetSeasonIndex returns 0 to 3, and GetSeasonName uses that number as an index into SEASON_NAMES.
 * The order of the names must therefore match the order in which each year's starts are listed.
 */
using System;

namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// DateX
    /// </summary>
    public class DateX
    {

        /// <summary>
        /// GetSeasonIndex
        /// </summary>
        public static int GetSeasonIndex(DateTime date)
        {
            // Finds the first start date later than the given date; the season in force is the one
            // whose start comes just before it.
            for (int i = 0; i < SEASONS.Length; i++)
            {
                if (SEASONS[i].CompareTo(date) > 0)
                {
                    // Entry i starts season i % 4, so the entry before it belongs to season (i +
                    // 3) % 4. Example: a July 2010 date first falls before index 14, the 2010
                    // autumn start, giving (14 + 3) % 4 = 1, Summer.
                    return ((i + 3) % 4);
                }
            }
            // Dates on or after the last entry are placed by month and day against the last year's
            // four starts. Dates before the first entry stop at i = 0 and get (0 + 3) % 4 = 3, Winter.
            int monthDay = date.Month * 100 + date.Day;
            // Walks the last four entries backwards, comparing month * 100 + day. For example,
            // August 1 becomes 801, which first reaches the June 21 start (621) at index 29,
            // giving 29 % 4 = 1, Summer.
            for (int i = SEASONS.Length - 1; i >= SEASONS.Length - 4; i--)
            {
                if (monthDay >= SEASONS[i].Month * 100 + SEASONS[i].Day)
                {
                    return (i % 4);
                }
            }
            // Reached when monthDay is below the last spring start of 320, that is, early in the
            // year. Example: January 10 gives 110, which is below all four starts, so the result
            // is 3, Winter.
            return 3;
        }

        /// <summary>
        /// GetSeasonName
        /// </summary>
        public static string GetSeasonName(DateTime date)
        {
            return SEASON_NAMES[GetSeasonIndex(date)];
        }

        /// <summary>
        /// MINDATE
        /// </summary>
        public static DateTime MINDATE
        {
            get
            {
                return s_MINDATE;
            }
        }

        /// <summary>
        /// MAXDATE
        /// </summary>
        public static DateTime MAXDATE
        {
            get
            {
                return s_MAXDATE;
            }
        }

        /// <summary>
        /// constants
        /// </summary>
        private static DateTime s_MINDATE = new DateTime(1753, 01, 01);
        private static DateTime s_MAXDATE = new DateTime(9999, 12, 31);
        /// <summary>
        /// Must stay in date order, with each year listed as spring, summer, autumn and winter
        /// start. GetSeasonIndex derives the season from the index modulo 4 and uses the final four
        /// entries as the pattern for later years.
        /// </summary>
        private static DateTime[] SEASONS = 
        {
            new DateTime(2007, 3, 21), 
            new DateTime(2007, 6, 21), 
            new DateTime(2007, 9, 23), 
            new DateTime(2007, 12, 22),
            new DateTime(2008, 3, 20), 
            new DateTime(2008, 6, 21), 
            new DateTime(2008, 9, 22), 
            new DateTime(2008, 12, 21),
            new DateTime(2009, 3, 20), 
            new DateTime(2009, 6, 21), 
            new DateTime(2009, 9, 22), 
            new DateTime(2009, 12, 21),
            new DateTime(2010, 3, 20), 
            new DateTime(2010, 6, 21), 
            new DateTime(2010, 9, 23), 
            new DateTime(2010, 12, 22),
            new DateTime(2011, 3, 21), 
            new DateTime(2011, 6, 21), 
            new DateTime(2011, 9, 23), 
            new DateTime(2011, 12, 22),
            new DateTime(2012, 3, 20), 
            new DateTime(2012, 6, 21), 
            new DateTime(2012, 9, 22), 
            new DateTime(2012, 12, 21),
            new DateTime(2013, 3, 20), 
            new DateTime(2013, 6, 21), 
            new DateTime(2013, 9, 22), 
            new DateTime(2013, 12, 21),
            new DateTime(2014, 3, 20), 
            new DateTime(2014, 6, 21), 
            new DateTime(2014, 9, 23), 
            new DateTime(2014, 12, 22)
        };
        /// <summary>
        /// Indexed by the 0 to 3 result of GetSeasonIndex.
        /// </summary>
        private static string[] SEASON_NAMES = 
        {
            "Spring", 
            "Summer", 
            "Autumn", 
            "Winter"
        };

    }
}
