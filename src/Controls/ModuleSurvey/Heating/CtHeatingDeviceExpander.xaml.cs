/*
 * Hosts one heating device control inside an expander whose header shows its current and maximum
 * count. Opening the expander raises PropertyChanged with the name "Expanded", so a parent can
 * react when a user opens a device. Subscribers are added and removed without locks and can all be
 * dropped at once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.ComponentModel;

namespace Prideno.Source.Controls.ModuleSurvey.Heating
{
  public partial class CtHeatingDeviceExpander: UserControl, INotifyPropertyChanged
  {
    #region private fields
    private PropertyChangedEventHandler propertyChanged;
    #endregion

    #region Constructors

    public CtHeatingDeviceExpander()
    {
      InitializeComponent();
    }

    public CtHeatingDeviceExpander(int curCount, int maxCount, CtHeatingDevice device) : this()
    {
      // Appending an empty string turns the number into label text, so 3 and 5 display as "3" and
      // "5".
      lbHeaderCur.Content = curCount + "";
      lbHeaderMax.Content = maxCount + "";
      epDevice.Content = device;
    }
    #endregion

    #region INotifyPropertyChanged Member
    /// <summary>
    /// Informiert die UI, dass sich die im Parameter angegebene INotifyChanged-Property geändert hat.
    /// Wurde der Parameter nicht gesetzt, informiert die Methode, dass sich alle Properties geändert haben.
    /// </summary>
    public void OnPropertyChanged(string name)
    {
      // The field is null while nobody has subscribed, so raising is skipped.
      if (this.propertyChanged != null)
      {
        this.propertyChanged(this, new PropertyChangedEventArgs(name));
      }
    }

    public event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        // The new list is stored only if the field still holds the list just read; otherwise the
        // loop retries, so two subscribers added at once are both kept.
        PropertyChangedEventHandler handler = this.propertyChanged;
        PropertyChangedEventHandler handler2;
        do
        {
          handler2 = handler;
          PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
          handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, handler3, handler2);
        } while (handler != handler2);
      }
      remove
      {
        PropertyChangedEventHandler handler = this.propertyChanged;
        PropertyChangedEventHandler handler2;
        do
        {
          handler2 = handler;
          PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
          handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, handler3, handler2);
        } while (handler != handler2);
      }
    }

    public void UnsubscribeEvents()
    {
      // Drops every subscriber in one step.
      this.propertyChanged = null;
    }
    #endregion

    private void epDevice_Expanded(object sender, RoutedEventArgs e)
    {
      // The fixed name "Expanded" is sent on each expansion.
      OnPropertyChanged("Expanded");
    }
  }
}
