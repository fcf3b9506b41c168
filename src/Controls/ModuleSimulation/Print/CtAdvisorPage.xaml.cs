/*
 * Code-behind for a WPF print page control; its constructor only loads the XAML-defined layout.
 */
using Prideno.Source.Utility.Misc;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
  public partial class CtAdvisorPage:UserControl
  {
    public CtAdvisorPage() { InitializeComponent(); }
  }
}
