/*
 * Holds a material answer in three alternative forms: a catalog choice (id, description, Tcc,
 * width), a directly entered other material (description, Tcc) and an assembled material (width,
 * description, Tcc, parts). ComponentSelectionType says which form is active, and
 * MaterialDescription, MaterialTcc and MaterialWidth read the values of that form. Each setter
 * except the one for MaterialAssembledParts raises OnPropertyChanged. Within this class only
 * ComponentSelectionType, MaterialChoosedWidth and MaterialAssembledParts are left to XML
 * serialization; the subclasses shown here expose most of the other values under their own names.
 */
using System.Xml.Serialization;

namespace Prideno.Source.Controls.ModuleSurvey.MaterialSelection
{
    public class MaterialSelectionData : AbstractQuestionData
    {
        /// <summary>
        /// The backing fields are public, so subclasses read them directly; their setters write
        /// through the properties so that a change notification is raised.
        /// </summary>
        [XmlIgnore]
        public string m_materialChoosedDescription = "";

        [XmlIgnore]
        private ComponentSelectionType m_componentSelectionType;

        /// <summary>
        /// The catalog PartId of the chosen material; subclasses turn it into a catalog key for
        /// saving.
        /// </summary>
        [XmlIgnore]
        public int m_materialChoosed = 0;

        [XmlIgnore]
        public double m_materialChoosedTcc = 0;

        /// <summary>
        /// Starts at 30, so a fresh Choosed answer reports a width of 30 through MaterialWidth
        /// until one is set.
        /// </summary>
        [XmlIgnore]
        public double m_materialChoosedWidth = 30d; 

        [XmlIgnore]
        public string m_materialOtherDescription = "";

        [XmlIgnore]
        public double m_materialOtherTcc = 0;

        [XmlIgnore]
        public double m_materialAssembledWidth = 0;

        [XmlIgnore]
        public string m_materialAssembledDescription = "";

        [XmlIgnore]
        public double m_materialAssembledTcc = 0;
        /// <summary>
        /// Starts as an empty PartAssemblerData rather than null.
        /// </summary>
        [XmlIgnore]
        private PartAssemblerData m_materialAssembledParts = new PartAssemblerData();

        /// <summary>
        /// Starts at the enum's zero value until set, and it decides what the three Material*
        /// read-only properties return.
        /// </summary>
        public ComponentSelectionType ComponentSelectionType
        {
            get { return m_componentSelectionType; }
            set
            {
                m_componentSelectionType = value;
                OnPropertyChanged("ComponentSelectionType");
            }
        }

        [XmlIgnore]
        public string MaterialChoosedDescription
        {
            get { return m_materialChoosedDescription; }
            set
            {
                m_materialChoosedDescription = value;
                OnPropertyChanged("MaterialChoosedDescription");
            }
        }

        [XmlIgnore]
        public int MaterialChoosed
        {
            get { return m_materialChoosed; }
            set
            {
                m_materialChoosed = value;
                OnPropertyChanged("MaterialChoosed");
            }
        }

        [XmlIgnore]
        public double MaterialChoosedTcc
        {
            get { return m_materialChoosedTcc; }
            set
            {
                m_materialChoosedTcc = value;
                OnPropertyChanged("MaterialChoosedTcc");
            }
        }

        public double MaterialChoosedWidth
        {
            get { return m_materialChoosedWidth; }
            set
            {
                m_materialChoosedWidth = value;
                OnPropertyChanged("MaterialChoosedWidth");
            }
        }

        [XmlIgnore]
        public string MaterialOtherDescription
        {
            get { return m_materialOtherDescription; }
            set
            {
                m_materialOtherDescription = value;
                OnPropertyChanged("MaterialOtherDescription");
            }
        }

        [XmlIgnore]
        public double MaterialOtherTcc
        {
            get { return m_materialOtherTcc; }
            set
            {
                m_materialOtherTcc = value;
                OnPropertyChanged("MaterialOtherTcc");
            }
        }

        [XmlIgnore]
        public double MaterialAssembledWidth
        {
            get { return m_materialAssembledWidth; }
            set
            {
                m_materialAssembledWidth = value;
                OnPropertyChanged("MaterialAssembledWidth");
            }
        }

        [XmlIgnore]
        public string MaterialAssembledDescription
        {
            get { return m_materialAssembledDescription; }
            set
            {
                m_materialAssembledDescription = value;
                OnPropertyChanged("MaterialAssembledDescription");
            }
        }

        [XmlIgnore]
        public double MaterialAssembledTcc
        {
            get { return m_materialAssembledTcc; }
            set
            {
                m_materialAssembledTcc = value;
                OnPropertyChanged("MaterialAssembledTcc");
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises no change notification.
        /// </summary>
        public PartAssemblerData MaterialAssembledParts
        {
            get { return m_materialAssembledParts; }
            set
            {
                m_materialAssembledParts = value;
            }
        }


        /// <summary>
        /// Picks the description of the active form; for example, Assembled returns
        /// m_materialAssembledDescription. Any other enum value gives "". The setter is empty, so
        /// the value follows only from the stored fields.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string MaterialDescription
        {
            get
            {
                switch (ComponentSelectionType)
                {
                    case ComponentSelectionType.Choosed:
                        return this.m_materialChoosedDescription;
                    case ComponentSelectionType.DirectEntered:
                        return this.m_materialOtherDescription;
                    case ComponentSelectionType.Assembled:
                        return this.m_materialAssembledDescription;
                    default:
                        return "";
                }
            }
            set { }
        }


        /// <summary>
        /// Picks the Tcc of the active form in the same way, with 0 for any unlisted enum value;
        /// assignments have no effect.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public double MaterialTcc
        {
            get
            {
                switch (ComponentSelectionType)
                {
                    case ComponentSelectionType.Choosed:
                        return this.m_materialChoosedTcc;
                    case ComponentSelectionType.DirectEntered:
                        return this.m_materialOtherTcc;
                    case ComponentSelectionType.Assembled:
                        return this.m_materialAssembledTcc;
                    default:
                        return 0;  
                }
            }
            set { }
        }

        /// <summary>
        /// Only Choosed and Assembled carry a width. DirectEntered and unlisted values give 0, so a
        /// Choosed answer with the default gives 30 and an entered one gives 0. The setter is
        /// empty, so the value follows only from the stored fields.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public double MaterialWidth
        {
            get
            {
                switch (ComponentSelectionType)
                {
                    case ComponentSelectionType.Choosed:
                        return this.m_materialChoosedWidth;
                    case ComponentSelectionType.DirectEntered:
                        return 0;
                    case ComponentSelectionType.Assembled:
                        return this.m_materialAssembledWidth;
                    default:
                        return 0;
                }
            }
            set { }
        }

    }
}
