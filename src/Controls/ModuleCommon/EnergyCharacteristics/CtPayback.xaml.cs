using System.Windows;
using System.Windows.Controls;

using Prideno.Source.Controls.ModuleSimulation;

namespace Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics
{
    /// <summary>
    /// CtPayback.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CtPayback : UserControl
    {
        /// <summary>
        /// Payback 데이터
        /// </summary>
        private PaybackData m_paybackData = new PaybackData();

        /// <summary>
        /// 초기화 중 여부
        /// </summary>
        private bool m_isInitializing = true;

        /// <summary>
        /// 초기화
        /// </summary>
        public CtPayback()
        {
            InitializeComponent();
            // Cleared only after InitializeComponent, so a PaybackData set during that call is
            // stored but not bound.
            m_isInitializing = false;
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="paybackData"></param>
        public CtPayback(PaybackData paybackData)
            : this()
        {
            this.PaybackData = paybackData;
        }

        /// <summary>
        /// Payback 데이터
        /// </summary>
        public PaybackData PaybackData
        {
            set
            {
                m_paybackData = value;
                // While initializing, the value is only stored and the data context stays unset.
                if (!m_isInitializing)
                {
                    DataContext = m_paybackData;
                }
            }
            get { return m_paybackData; }
        }
    }
}
