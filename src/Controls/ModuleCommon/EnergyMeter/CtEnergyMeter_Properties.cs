/*
 * Holds the drag-and-drop manager that the constructor in the methods part creates for lvInfo,
 * which keeps it referenced for as long as the meter lives.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleCommon.EnergyScale;
using Prideno.Source.Controls.ModuleCommon.EnergyBalance;
using Prideno.Source.Controls.ModuleCommon.Kernel;
using Prideno.Source.Utility.DragAndDrop;
using Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics;

namespace Prideno.Source.Controls.ModuleCommon.EnergyMeter
{
    /// <summary>
    /// Interaction logic for CtEnergyMeter.xaml
    /// </summary>
    public partial class CtEnergyMeter : UserControl
    {
        ListViewDragDropManager<ListViewItem> m_dragManager;     
    }
}
