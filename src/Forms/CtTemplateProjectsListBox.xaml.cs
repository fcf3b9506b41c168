/*
 * Shows template projects in a list box bound to a sortable observable collection. Initialize adds
 * an "empty project" entry built from the owning form's text and image. It then adds one entry for
 * each project file in the template folder and sorts the collection. Picking an item closes the
 * owning form, and the caller can then read SelectedProject. Initialize must run before any
 * selection, because the selection handler closes the form stored there.
 */
using System;
using System.Windows.Controls;
using Prideno.Source.Utility.Misc;
using System.Windows.Media.Imaging;
using System.Windows;
using System.IO;

namespace Prideno.Source.Forms
{
    public partial class CtTemplateProjectsListBox
    {
        private FmTemplateProjects m_fmTemplateProject;
        private SortableObservableCollectionX<ProjectFileInfo> m_templateProjectsItemCollection = new SortableObservableCollectionX<ProjectFileInfo>();

        public CtTemplateProjectsListBox()
        {
            InitializeComponent();

            // BINDING: Binds the listbox items to the project collection
            lbTemplProj.ItemsSource = TemplateProjectsItemCollection;
        }

        public void Initialize(FmTemplateProjects fmTemplateProject, String templateFolder)
        {
            this.m_fmTemplateProject = fmTemplateProject;

            // The empty-project entry is added before any files and even when the folder is
            // missing. Where it ends up after the sort depends on its SortingCriteria.
            m_templateProjectsItemCollection.Add(
                new ProjectFileInfo(
                    fmTemplateProject.rsEmptyProject.Text,
                    (BitmapSource)fmTemplateProject.imFileSystemNew.Source
                )
            );

            try
            {
                if (Directory.Exists(templateFolder))
                {
                    DirectoryInfo dataDirInfo = new DirectoryInfo(templateFolder);
                    FileInfo[] files = dataDirInfo.GetFiles("*" + App.ProjectFileExtension);
                    foreach (FileInfo file in files)
                    {
                        // The full path is the folder plus a backslash plus the file name.
                        ProjectFileInfoExtractor extractor = new ProjectFileInfoExtractor(templateFolder + @"\" + file.Name);
                        // Each file has its own try, so one file whose info cannot be extracted is
                        // logged and skipped while the others still load.
                        try
                        {                            
                            m_templateProjectsItemCollection.Add(extractor.extractInfo());
                        }
                        catch (Exception ex)
                        {
                            LogX.LogError(ex);
                        }
                    }
                    // Sorting happens only when the folder exists, ascending by SortingCriteria.
                    TemplateProjectsItemCollection.Sort(x => x.SortingCriteria, System.ComponentModel.ListSortDirection.Ascending);
                }
            }
            catch (Exception ex)
            {
                App.LogError(ex);
            }
        }

        private void lbTemplProj_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any selection change closes the form right away. The chosen item stays readable
            // through SelectedProject.
            this.m_fmTemplateProject.Close();
        }


        #region Properties

        public SortableObservableCollectionX<ProjectFileInfo> TemplateProjectsItemCollection
        {
            get
            {
                return m_templateProjectsItemCollection;
            }
            set
            {
                this.m_templateProjectsItemCollection = value;
            }
        }

        public ProjectFileInfo SelectedProject
        {
            get
            {
                if (lbTemplProj.SelectedIndex == -1)
                {
                    return null;
                }

                // The list box index matches the collection index, because the collection is the
                // list's ItemsSource.
                return m_templateProjectsItemCollection[lbTemplProj.SelectedIndex];
            }
        }
        #endregion
    }
}
