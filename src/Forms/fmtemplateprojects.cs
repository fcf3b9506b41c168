/*
 * Lists the template projects found in the application's template folder and exposes the entry the
 * user picked in the list box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Forms
{
  public partial class FmTemplateProjects : Window
  {
    public FmTemplateProjects()
    {
      InitializeComponent();
      lbTemplateProjectsListBox.Initialize(this, FileX.GetApplicationTemplatePath(App.ApplicationName));
    }

    public ProjectFileInfo SelectedProject
    {
      get { return lbTemplateProjectsListBox.SelectedProject; }
    }
  }
}
