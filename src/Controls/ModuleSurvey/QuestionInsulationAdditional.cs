/*
 * Keeps a yes/no flag and 21 numbers, grouped as a width, Tcc and percentage triple for each of
 * seven building parts: outside, inside and core walls, basement and top slabs, and pitched and
 * flat roofs. Every property wraps one private field. Its setter stores the value and then calls
 * the base class's OnPropertyChanged with the property's own name, so listeners hear of each
 * change. No setter validates, clamps or compares the value it receives. Nothing here links the
 * flag to the numbers.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// Derives from AbstractQuestionData, which supplies the OnPropertyChanged method that every
    /// setter below calls.
    /// </summary>
    public class QuestionInsulationAdditional : AbstractQuestionData
    {
        /// <summary>
        /// Stored independently of the values below; setting it to false leaves all 21 numbers as
        /// they were.
        /// </summary>
        private bool m_isAdditionalInsulationAvailable;

        /// <summary>
        /// The same width, Tcc and percentage triple repeats for each building part; the fields
        /// start at 0.0, so a part that was never set reads as all zeros.
        /// </summary>
        private double m_widthWallOutside;
        private double m_tccWallOutside;
        private double m_percentageWallOutside;

        private double m_widthWallInside;
        private double m_tccWallInside;
        private double m_percentageWallInside;

        private double m_widthWallCore;
        private double m_tccWallCore;
        private double m_percentageWallCore;

        private double m_widthSlabBasement;
        private double m_tccSlabBasement;
        private double m_percentageSlabBasement;

        private double m_widthSlabTop;
        private double m_tccSlabTop;
        private double m_percentageSlabTop;

        private double m_widthRoofPitch;
        private double m_tccRoofPitch;
        private double m_percentageRoofPitch;

        private double m_widthRoofFlat;
        private double m_tccRoofFlat;
        private double m_percentageRoofFlat;

        /// <summary>
        /// Each setter fires its notification on every assignment, even when the new value equals
        /// the old one.
        /// </summary>
        public bool IsAdditionalInsulationAvailable
        {
            get { return m_isAdditionalInsulationAvailable; }
            set
            {
                m_isAdditionalInsulationAvailable = value;
                OnPropertyChanged("IsAdditionalInsulationAvailable");
            }
        }

        /// <summary>
        /// The literal passed to OnPropertyChanged must match the property name exactly; renaming a
        /// property without renaming its literal would announce a name that no longer exists.
        /// </summary>
        public double WidthWallOutside
        {
            get { return m_widthWallOutside; }
            set
            {
                m_widthWallOutside = value;
                OnPropertyChanged("WidthWallOutside");
            }
        }
        public double TccWallOutside
        {
            get { return m_tccWallOutside; }
            set
            {
                m_tccWallOutside = value;
                OnPropertyChanged("TccWallOutside");
            }
        }
        /// <summary>
        /// Accepts any double as given; no range such as 0 to 100 is checked here.
        /// </summary>
        public double PercentageWallOutside
        {
            get { return m_percentageWallOutside; }
            set
            {
                m_percentageWallOutside = value;
                OnPropertyChanged("PercentageWallOutside");
            }
        }

        public double WidthWallInside
        {
            get { return m_widthWallInside; }
            set
            {
                m_widthWallInside = value;
                OnPropertyChanged("WidthWallInside");
            }
        }
        public double TccWallInside
        {
            get { return m_tccWallInside; }
            set
            {
                m_tccWallInside = value;
                OnPropertyChanged("TccWallInside");
            }
        }
        /// <summary>
        /// Same store-then-notify pattern as the other properties, only with the getter body spread
        /// over several lines.
        /// </summary>
        public double PercentageWallInside
        {
            get
            {
                return m_percentageWallInside;
            }
            set
            {
                m_percentageWallInside = value;
                OnPropertyChanged("PercentageWallInside");
            }
        }

        public double WidthWallCore
        {
            get { return m_widthWallCore; }
            set
            {
                m_widthWallCore = value;
                OnPropertyChanged("WidthWallCore");
            }
        }
        public double TccWallCore
        {
            get { return m_tccWallCore; }
            set
            {
                m_tccWallCore = value;
                OnPropertyChanged("TccWallCore");
            }
        }
        public double PercentageWallCore
        {
            get { return m_percentageWallCore; }
            set
            {
                m_percentageWallCore = value;
                OnPropertyChanged("PercentageWallCore");
            }
        }

        /// <summary>
        /// The slab group follows the wall groups' pattern; each of its three properties has its
        /// own field and its own notification name.
        /// </summary>
        public double WidthSlabBasement
        {
            get { return m_widthSlabBasement; }
            set
            {
                m_widthSlabBasement = value;
                OnPropertyChanged("WidthSlabBasement");
            }
        }
        public double TccSlabBasement
        {
            get { return m_tccSlabBasement; }
            set
            {
                m_tccSlabBasement = value;
                OnPropertyChanged("TccSlabBasement");
            }
        }
        public double PercentageSlabBasement
        {
            get { return m_percentageSlabBasement; }
            set
            {
                m_percentageSlabBasement = value;
                OnPropertyChanged("PercentageSlabBasement");
            }
        }

        public double WidthSlabTop
        {
            get { return m_widthSlabTop; }
            set
            {
                m_widthSlabTop = value;
                OnPropertyChanged("WidthSlabTop");
            }
        }
        public double TccSlabTop
        {
            get { return m_tccSlabTop; }
            set
            {
                m_tccSlabTop = value;
                OnPropertyChanged("TccSlabTop");
            }
        }
        public double PercentageSlabTop
        {
            get { return m_percentageSlabTop; }
            set
            {
                m_percentageSlabTop = value;
                OnPropertyChanged("PercentageSlabTop");
            }
        }

        /// <summary>
        /// Pitched and flat roofs are stored as separate triples, and nothing here sums or compares
        /// them.
        /// </summary>
        public double WidthRoofPitch
        {
            get { return m_widthRoofPitch; }
            set
            {
                m_widthRoofPitch = value;
                OnPropertyChanged("WidthRoofPitch");
            }
        }
        public double TccRoofPitch
        {
            get { return m_tccRoofPitch; }
            set
            {
                m_tccRoofPitch = value;
                OnPropertyChanged("TccRoofPitch");
            }
        }
        public double PercentageRoofPitch
        {
            get { return m_percentageRoofPitch; }
            set
            {
                m_percentageRoofPitch = value;
                OnPropertyChanged("PercentageRoofPitch");
            }
        }

        /// <summary>
        /// Last triple in the class; as with every other property, the order in which width, Tcc
        /// and percentage are assigned does not matter, since no setter reads another field.
        /// </summary>
        public double WidthRoofFlat
        {
            get { return m_widthRoofFlat; }
            set
            {
                m_widthRoofFlat = value;
                OnPropertyChanged("WidthRoofFlat");
            }
        }
        public double TccRoofFlat
        {
            get { return m_tccRoofFlat; }
            set
            {
                m_tccRoofFlat = value;
                OnPropertyChanged("TccRoofFlat");
            }
        }
        /// <summary>
        /// The store comes before the notify, so the field already holds the new value when
        /// OnPropertyChanged runs.
        /// </summary>
        public double PercentageRoofFlat
        {
            get { return m_percentageRoofFlat; }
            set
            {
                m_percentageRoofFlat = value;
                OnPropertyChanged("PercentageRoofFlat");
            }
        }
    }
}
