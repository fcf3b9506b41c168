namespace Prideno.Source.Utility.Misc
{
    using System.Windows.Input;

    /// <summary>
    /// CursorX
    /// </summary>
    public class CursorX
    {
        
        /// <summary>
        /// constructor 
        /// </summary>
        public CursorX(Cursor currCursor)
        {
            // Keeps the cursor passed in so Restore can hand it back.
            m_currCursor = currCursor;
        }

        /// <summary>
        /// Restore
        /// </summary>
        public Cursor Restore()
        {
            // Only returns the stored cursor; the caller must assign it back.
            return m_currCursor;
        }

        /// <summary>
        /// constants
        /// </summary>
        public static Cursor Wait   = Cursors.Wait;
        public static Cursor Arrow  = Cursors.Arrow;

        /// <summary>
        /// member variables
        /// </summary>
        private Cursor m_currCursor;
    }
}
