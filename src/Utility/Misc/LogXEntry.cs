namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// LogX: assembling of the log entries
    /// </summary>
    public partial class LogX
    {
        /// <summary>
        /// AssembleLogEntry: prefixes every line with the time stamp.
        /// </summary>
        private static string[] AssembleLogEntry(string[] lines)
        {
            string timeStamp = GetTimeStamp();
            string[] entry = new string[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                entry[i] = timeStamp + " " + lines[i];
            }
            return entry;
        }
    }
}
