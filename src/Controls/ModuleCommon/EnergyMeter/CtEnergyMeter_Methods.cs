/*
 * Gathers a scale, a characteristics panel, an energy-balance stack and a dew point calculator
 * into one meter, and most setters hand a reference, current and optimized value triple on to one
 * or two of these children. The constructor turns the list items declared in XAML for lvInfo into
 * a bound ObservableCollection so that a ListViewDragDropManager can reorder them. Property-change
 * notifications from the characteristics panel are raised again as this control's own
 * PropertyChanged events.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.DragAndDrop;
using Prideno.Source.Controls.ModuleCommon.EnergyScale;
using Prideno.Source.Controls.ModuleCommon.EnergyBalance;
using SimpleKernel = Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics;

namespace Prideno.Source.Controls.ModuleCommon.EnergyMeter
{
    /// <summary>
    /// Interaction logic for CtEnergyMeter.xaml
    /// </summary>
    public partial class CtEnergyMeter : UserControl
    {
        public CtEnergyMeter()
        {
                    

            this.InitializeComponent();

            // Any exception thrown during the setup below is caught and discarded, so if one step
            // throws, the steps after it do not run.
            try
            {
                // Forwards each change under the same property name, so a listener bound to this
                // meter sees changes from ctEnergyCharacteristics.
                ctEnergyCharacteristics.PropertyChanged += (sender, e) => this.OnPropertyChanged(e.PropertyName);

                ObservableCollection<ListViewItem> content = new ObservableCollection<ListViewItem>();
                ItemCollection itemCollection = this.lvInfo.Items;

                // WPF throws if ItemsSource is set while Items still holds entries, so each item
                // is first taken out of the ItemCollection. Taking index 0 every pass keeps the
                // original order, so items A, B, C end up in content as A, B, C.
                while (itemCollection.Count > 0)
                {
                    ListViewItem item = (ListViewItem)itemCollection[0];
                    itemCollection.Remove(item);
                    content.Add(item);
                }

                // Once bound to an ObservableCollection, the list can be reordered by moving
                // entries in content instead of changing lvInfo.Items.
                this.lvInfo.ItemsSource = content;

                //enable drag and drop
                this.m_dragManager = new ListViewDragDropManager<ListViewItem>(this.lvInfo);
                // The dragged item's adorner is drawn at 30% opacity.
                this.m_dragManager.DragAdornerOpacity = 0.3;

                // The drop events are wired after the drag manager is created, and this class
                // handles them in the two handlers below.
                this.lvInfo.DragEnter += new DragEventHandler(this.OnListViewDragEnter);
                this.lvInfo.Drop += new DragEventHandler(this.OnListViewDrop);
            }
            catch { }
        }

        /// <summary>
        /// Only the energy scale is reset, and the characteristics, balance and dew point children
        /// keep their current values.
        /// </summary>
        public void Reset()
        {
            ctEnergyScale.Reset();
        }

        public void SetEnergyDemandTotal(double refValue, double curValue, double optValue, CtMarkersWorker.AnimationTypes animationType)
        {
            // The scale and the characteristics panel receive the same three values, so the two
            // views show matching figures.
            ctEnergyScale.SetEnergyDemandTotal(refValue, curValue, optValue, CtMarkersWorker.AnimationTypes.FromLastPosition);
            ctEnergyCharacteristics.SetEnergyDemandTotal(refValue, curValue, optValue);
        }

        public void SetEnergyDemandPrimary(double refValue, double curValue, double optValue, CtMarkersWorker.AnimationTypes animationType)
        {
            // Like SetEnergyDemandTotal, this sends one triple to both the scale and the
            // characteristics panel.
            ctEnergyScale.SetEnergyDemandPrimary(refValue, curValue, optValue, CtMarkersWorker.AnimationTypes.FromLastPosition);
            ctEnergyCharacteristics.SetEnergyDemandPrimary(refValue, curValue, optValue);
        }

        public void SetHullThermal(double refValue, double curValue, double optValue)
        {
            ctEnergyCharacteristics.SetHullThermal(refValue, curValue, optValue);
        }
        
        public void SetRequiredHeatingPower(double refValue, double curValue, double optValue)
        {
            ctEnergyCharacteristics.SetRequiredHeatingPower(refValue, curValue, optValue);
        }
        
        public void SetEnergyBalance(SimpleKernel.EnergyBalanceData refEnergyBalanceData, SimpleKernel.EnergyBalanceData curEnergyBalanceData, SimpleKernel.EnergyBalanceData optEnergyBalanceData)
        {
            ctEnergyBalanceStack.SetEnergyBalance(refEnergyBalanceData, curEnergyBalanceData, optEnergyBalanceData);
        }

        public void SetCO2Emission(double refValue, double curValue, double optValue)
        {
            ctEnergyCharacteristics.SetCO2Emission(refValue, curValue, optValue);
        }

        public void SetRemediationCosts(double refValue, double curValue, double optValue)
        {
            ctEnergyCharacteristics.SetRemediationCosts(refValue, curValue, optValue);
        }
        
        public void SetEnergyCosts(double refValue, double curValue, double optValue)
        {
            ctEnergyCharacteristics.SetEnergyCosts(refValue, curValue, optValue);
        }
        
        public void SetPaybackPeriod(double refValue, double curValue, double optValue)
        {
            ctEnergyCharacteristics.SetPaybackPeriod(refValue, curValue, optValue);
        }

        public void SetDewPoint(SimpleKernel.DewPointData refDewPointData, SimpleKernel.DewPointData curDewpointData, SimpleKernel.DewPointData optDewPointData)
        {
            ctDewPointCalculator.DewPointData = optDewPointData;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            // The handler is copied to a local before the null check, so a subscriber that is
            // removed between the check and the call cannot cause a null dereference.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        void OnListViewDragEnter(object sender, DragEventArgs e)
        {
            // Every drag entering the list is offered as a move, never as a copy, matching
            // reordering inside the list.
            e.Effects = DragDropEffects.Move;
        }

        void OnListViewDrop(object sender, DragEventArgs e)
        {
            // If the drop carries no effect, the handler returns before reading the drag data.
            if (e.Effects == DragDropEffects.None)
                return;

            object item = e.Data.GetData(typeof(ListViewItem));
        }
    }
}
