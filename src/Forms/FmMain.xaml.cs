/*
 * Code-behind for the main window: it hosts three module controls (survey, certificate,
 * simulation), shows one at a time by visibility, and owns the project lifecycle of new, load,
 * save and print. Project state lives in the modules' data objects. SaveProject and ReadProject
 * move all four of them as one XmlSerializer ProjectData document, and LoadProject then refreshes
 * the survey module. btSave.IsEnabled serves as the shared unsaved-changes flag: module
 * PropertyChanged notifications set it, new, load and a successful save clear it, and new, load
 * and closing ask before discarding. Startup runs the market and language check, module setup and
 * an empty project in the constructor, then license, template folders, start argument and command
 * bindings in Loaded.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;

using Prideno.Properties;
using Prideno.Source.Controls.ModuleCertificate;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Print;
using Prideno.Source.Utility;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.License;
using Prideno.Source.Utility.Misc;

using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

namespace Prideno.Source.Forms
{
  public partial class FmMain : Window
  {

    #region constants

    /// <summary>
    /// None is what GetActiveModule returns when no module control is visible; HandleModuleSwitch
    /// is only called with the other three in this class.
    /// </summary>
    private enum ModuleTypes { None, Survey, Certificate, Simulation };

    #endregion

    #region variables

    /// <summary>
    /// Full path of the current project; null means a new or template-based project and makes
    /// btSave_Click go through Save As.
    /// </summary>
    private string  m_projectFilename;

    /// <summary>
    /// Zoom in percent, 100 being unscaled; written to Settings.Default.Scaling when the window
    /// closes.
    /// </summary>
    private double  m_scalingFactor = 100;

    #endregion

    #region constructors and destructors

    /// <summary>
    /// The modules are initialized before their PropertyChanged handlers are attached, so
    /// notifications raised during setup cannot set the save flag. The empty project is created
    /// last, after App.IsInitialized is set.
    /// </summary>
    public FmMain()
    {
      InitializeComponent();

      LogX.LogBegAction("=== Application started ===");
      LogX.LogApplicationInfo();

      // May set App.IsApplicationError and request shutdown; that flag later makes fmMain_Closing
      // skip saving settings and the catalog.
      CheckMarketAndLanguage();

      ProjectFileName = null;
      ctModuleSurvey.InitializeModule(this);
      ctModuleCertificate.InitializeModule(this);
      ctModuleSimulation.InitializeModule(this);
      HandleModuleSwitch(ModuleTypes.Survey);

      // Any survey notification, whatever its property name, marks the simulation as stale, so
      // btModuleSimulation_Click resets it rather than only reinitializing its GUI.
      ctModuleSurvey.PropertyChanged += (sender, e) =>
        {
          ctModuleSimulation.IsSurveyChanged = true;
          HandleModuleButtonState();
          // btSave.IsEnabled doubles as the unsaved-changes flag. Only a "SurveyHasChanged"
          // notification turns it on; new, load and save turn it off.
          if (e.PropertyName == "SurveyHasChanged") HandleProjectSaveButtonState(true);
        };
      // Certificate notifications only refresh the module buttons and never mark the project as
      // changed.
      ctModuleCertificate.PropertyChanged += (sender, e) =>
        {
          HandleModuleButtonState();
        };
      ctModuleSimulation.PropertyChanged += (sender, e) =>
        {
          HandleModuleButtonState();
          // Only "SimulationHasChanged" enables save; other simulation notifications leave it.
          if (e.PropertyName == "SimulationHasChanged") HandleProjectSaveButtonState(true);
        };

      // restore last scaling
      double scalingFactor = Settings.Default.Scaling;
      // A stored value below the slider minimum falls back to 100 percent; e.g. with a minimum of
      // 50, a stored 20 becomes 100.
      ScalingFactor = scalingFactor < slScaling.Minimum ? 100 : scalingFactor;

      // After this flag the constructor calls btNew_Click with a null sender, which skips the
      // template chooser and creates fresh data objects.
      App.IsInitialized = true;

      // start empty project
      btNew_Click(null, null);
    }

    /// <summary>
    /// Runs once the window has loaded; the command bindings are added at the end, so the keyboard
    /// commands exist only after the license, folder and start-argument steps.
    /// </summary>
    private void fmMain_Loaded(object sender, RoutedEventArgs e)
    {
      LogX.LogBegAction("Main form loaded");

      try
      {
        // license check
        {
          // Any value other than int.MaxValue shows the info dialog and then runs a full license
          // check; a failed check closes the window.
          int trialDays = LicenseCheck.GetRemainingTrialPeriod();
          if (trialDays != int.MaxValue)
          {
            FmInfo infoDlg = new FmInfo();
            infoDlg.ShowDialog();
            if (!LicenseCheck.DoLicenseCheck())
            {
              Close();
            }
          }
        }

        // restore additional project template
        try
        {
          // Failures while creating folders or copying files are logged by the catch below and do
          // not stop the start-argument and command-binding steps.
          string documentPath = FileX.GetApplicationDocumentPath(App.ApplicationName);
          string templatePath = FileX.GetApplicationTemplatePath(App.ApplicationName);

          if (!Directory.Exists(documentPath))
          {
            Directory.CreateDirectory(documentPath);
          }
          // Bundled project files are copied only when the document folder holds no project file
          // at all, e.g. on first start; LastFilePath then points there, so the Open dialog starts
          // in it.
          if (Directory.GetFiles(documentPath, "*" + App.ProjectFileExtension).Count() < 1)
          {
            FileX.CopyFilesToDocumentPath(App.ApplicationProjectFileFolderName, "", "*" + App.ProjectFileExtension, true, true);
            Settings.Default.LastFilePath = documentPath; // open last file path
          }

          if (!Directory.Exists(templatePath))
          {
            Directory.CreateDirectory(templatePath);
          }
          // Same seeding for templates; btNew_Click later loads a chosen template from this folder
          // by its ProjectName.
          if (Directory.GetFiles(templatePath, "*" + App.ProjectFileExtension).Count() < 1)
          {
            FileX.CopyFilesToDocumentPath(App.ApplicationTemplateFileFolderPath, App.ApplicationTemplateFileFolderName, "*" + App.ProjectFileExtension, true, true);
          }
        }
        catch (Exception ex)
        {
          App.LogError(ex);
        }
        // refresh project template state
        ProjectTemplateRefresh.Refresh();

        // open with additional parameter
        string[] arguments = App.GetStartArguments();
        // Only the first argument is considered, and only if it ends with the project extension;
        // EndsWith here is case-sensitive, so a differently cased extension is ignored.
        if (arguments != null && arguments.Count() > 0)
        {
          if (arguments[0].EndsWith(App.ProjectFileExtension))
          {
            // false keeps the path as ProjectFileName, so a later Save writes back to this file.
            LoadProject(arguments[0], false);
          }
        }

        // initialize Command Bindings
        CommandBindings.Add(new CommandBinding(ApplicationCommands.New,   HandleNewExecuted,   HandleNewCanExecute));
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Open,  HandleLoadExecuted,  HandleLoadCanExecute));
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, HandlePrintExecuted, HandlePrintCanExecute));
        // Save's CanExecute follows btSave.IsEnabled, so the Save shortcut does nothing while
        // there are no unsaved changes.
        CommandBindings.Add(new CommandBinding(ApplicationCommands.Save,  HandleSaveExecuted,  HandleSaveCanExecute));

        CommandBindings.Add(new CommandBinding(PridenoCommands.SaveAs,   HandleSaveAsExecuted,   HandleSaveAsCanExecute));
        // Next and Previous can only execute while the survey module is visible.
        CommandBindings.Add(new CommandBinding(PridenoCommands.Next,     HandleNextExecuted,     HandleNextCanExecute));
        CommandBindings.Add(new CommandBinding(PridenoCommands.Previous, HandlePreviousExecuted, HandlePreviousCanExecute));
      }
      finally
      {
        LogX.LogEndAction("Main form loaded");
      }
    }

    /// <summary>
    /// With App.IsApplicationError set, settings, the discard prompt and the catalog save are all
    /// skipped and the window simply closes.
    /// </summary>
    private void fmMain_Closing(object sender, CancelEventArgs e)
    {
      if (!App.IsApplicationError)
      {
        // store splitter location and scaling factor
        Settings.Default.SplitterLocationNavigation = new GridLengthConverter().ConvertToString(ctModuleSurvey.cdNavigation.Width);
        Settings.Default.Scaling = m_scalingFactor;
        Settings.Default.Save();

        // unsaved changes of project
        if (btSave.IsEnabled && FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogDiscardChanges) == MessageBoxText.MessageBoxResults.Cancel)
        {
          // Cancelling the discard prompt keeps the window open; the master catalog below is still
          // saved in that case.
          e.Cancel = true;
        }

        // save master catalog
        Prideno.Source.Data.Catalog.MasterCatalog.GetInstance().Save();
      }

      if (!e.Cancel)
      {
        LogX.LogEndAction("=== Application stopped ===");
      }
    }

    #endregion

    #region properties

    /// <summary>
    /// null titles the window with the new-project text; otherwise the title is the application
    /// name, a dash and the full path.
    /// </summary>
    public string ProjectFileName
    {
      get
      {
        return m_projectFilename;
      }
      set
      {
        m_projectFilename = value;
        Title = App.ApplicationName + " - " + (m_projectFilename == null ? rsNewProject.Text : value);
      }
    }

    public double ScalingFactor
    {
      get
      {
        return m_scalingFactor;
      }
      set
      {
        // The chained assignment stores value in the field and the slider and scales the layout.
        // Setting the slider raises slScaling_ValueChanged, which re-enters this setter; that
        // second pass assigns an unchanged slider value, so no further event follows.
        HandleModuleScaling(m_scalingFactor = slScaling.Value = value);
        // Shows the raw double in the current culture, e.g. 125 as 125% and 112.5 as 112.5% with a
        // dot separator.
        lbScaling.Content = value.ToString() + "%";
      }
    }

    #endregion

    #region event handling

    /// <summary>
    /// In the lite version a click also saves the project, through Save As if it has no file name
    /// yet, and then opens the mail dialog for the saved file. If Save As is cancelled, the file
    /// name stays empty and no mail dialog appears.
    /// </summary>
    public void btModuleSurvey_Click(object sender, RoutedEventArgs e)
    {
      HandleModuleSwitch(ModuleTypes.Survey);

      if (LicenseCheck.IsLiteVersion())
      {
        // save before mail
        btSave_Click(sender, null);
        if (!string.IsNullOrEmpty(m_projectFilename))
        {
          // mail project file
          FmMailProject mailProjectDlg = new FmMailProject(this, ctModuleSurvey.SurveyData, m_projectFilename);
          mailProjectDlg.ShowDialog();
        }
      }
    }

    /// <summary>
    /// No IsEnabled check here: HandleModuleButtonState never disables the survey button, unlike
    /// the other two.
    /// </summary>
    private void btModuleSurvey_MouseUp(object sender, MouseButtonEventArgs e)
    {
      btModuleSurvey_Click(sender, null);
    }

    /// <summary>
    /// The certificate module is reinitialized every time it is shown, not only on the first
    /// switch.
    /// </summary>
    public void btModuleCertificate_Click(object sender, RoutedEventArgs e)
    {
      HandleModuleSwitch(ModuleTypes.Certificate);
      if (GetActiveModule() == ModuleTypes.Certificate)
      {
        ctModuleCertificate.InitializeModule(this);
      }
    }

    /// <summary>
    /// Forwards the mouse-up to the click handler only while the button is enabled, which
    /// HandleModuleButtonState ties to a complete survey outside the lite version.
    /// </summary>
    private void btModuleCertificate_MouseUp(object sender, MouseButtonEventArgs e)
    {
      if (btModuleCertificate.IsEnabled)
      {
        btModuleCertificate_Click(sender, null);
      }
    }

    public void btModuleSimulation_Click(object sender, RoutedEventArgs e)
    {
      HandleModuleSwitch(ModuleTypes.Simulation);
      if (GetActiveModule() == ModuleTypes.Simulation)
      {
        // IsSurveyChanged is set by any survey notification and by LoadProject; in that case the
        // module is reset instead of only reinitialized.
        if (ctModuleSimulation.IsSurveyChanged)
        {
          ctModuleSimulation.ResetModule();
        }
        else
        {
          // relod module GUI - discard cursor/selection state
          ctModuleSimulation.InitializeModule(this);
        }
      }
    }

    private void btModuleSimulation_MouseUp(object sender, MouseButtonEventArgs e)
    {
      if (btModuleSimulation.IsEnabled)
      {
        btModuleSimulation_Click(sender, null);
      }
    }

    private void HandleLoadExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      btLoad_Click(sender, null);
    }

    private void HandleLoadCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// Cancel in the discard prompt returns before the dialog, leaving the current project
    /// untouched.
    /// </summary>
    private void btLoad_Click(object sender, RoutedEventArgs e)
    {
      // unsaved changes of project
      if (btSave.IsEnabled && FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogDiscardChanges) == MessageBoxText.MessageBoxResults.Cancel)
      {
        return;
      }

      // A Windows Forms dialog used from WPF; it starts in the last used folder.
      System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
      try
      {
        dialog.Title = App.ApplicationName + rsActionLoad.Text;
        dialog.Filter = String.Format(rsProjectFileExtensions.Text, App.ProjectFileExtension);
        dialog.FileName = "";
        dialog.InitialDirectory = Settings.Default.LastFilePath;
        dialog.Multiselect = false;

        System.Windows.Forms.DialogResult result = dialog.ShowDialog();
        if (result == System.Windows.Forms.DialogResult.OK)
        {
          LoadProject(dialog.FileName, false);
        }
      }
      finally
      {
        // Whenever the dialog ends with a non-empty file name, its folder becomes LastFilePath for
        // the next Open or Save As, even if loading was not confirmed.
        if (!String.IsNullOrEmpty(dialog.FileName))
        {
          Settings.Default.LastFilePath = new FileInfo(dialog.FileName).DirectoryName;
        }
      }
    }

    private void HandleSaveExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      btSave_Click(sender, null);
    }

    private void HandleSaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Ties the Save command to the unsaved-changes flag.
      e.CanExecute = btSave.IsEnabled;
    }

    /// <summary>
    /// With no file name yet (new or template project) this delegates to Save As; otherwise it
    /// overwrites the current file under a wait cursor.
    /// </summary>
    public void btSave_Click(object sender, RoutedEventArgs e)
    {
      if (m_projectFilename == null)
      {
        btSaveAs_Click(sender, e);
      }
      else
      {
        Mouse.OverrideCursor = CursorX.Wait;
        try
        {
          SaveProject(m_projectFilename);
        }
        finally
        {
          Mouse.OverrideCursor = null;
        }
      }
    }

    private void HandleSaveAsExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      btSaveAs_Click(sender, null);
    }

    private void HandleSaveAsCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void btSaveAs_Click(object sender, RoutedEventArgs e)
    {
      System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
      try
      {     
        dialog.Title = App.ApplicationName + rsActionSave.Text;
        dialog.Filter = String.Format(rsProjectFileExtensions.Text, App.ProjectFileExtension);
        // Pre-fills the current path, so Save As on a loaded project suggests that file.
        dialog.FileName = (m_projectFilename != null) ? m_projectFilename : "";
        dialog.InitialDirectory = Settings.Default.LastFilePath;

        System.Windows.Forms.DialogResult result = dialog.ShowDialog();
        if (result == System.Windows.Forms.DialogResult.OK)
        {
          // Set before saving, so the title and later Save calls use the new path.
          ProjectFileName = dialog.FileName;

          Mouse.OverrideCursor = CursorX.Wait;
          try
          {
            SaveProject(m_projectFilename);
          }
          finally
          {
            Mouse.OverrideCursor = null;
          }
        }
      }
      finally
      {
        if (!String.IsNullOrEmpty(dialog.FileName))
        {
          Settings.Default.LastFilePath = new FileInfo(dialog.FileName).DirectoryName;
        }
      }
    }

    private void HandleNewExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      btNew_Click(sender, null);
    }

    private void HandleNewCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// A null sender, as from the constructor, skips the template chooser and goes straight to
    /// fresh data; any other sender shows the chooser first.
    /// </summary>
    private void btNew_Click(object sender, RoutedEventArgs e)
    {
      // unsaved changes of project
      if (btSave.IsEnabled && FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogDiscardChanges) == MessageBoxText.MessageBoxResults.Cancel)
      {
        return;
      }

      // restore template
      if (sender != null)
      {
        try
        {
          LogX.LogBegAction("Template chooser started");

          FmTemplateProjects templateDlg = new FmTemplateProjects();
          templateDlg.ShowDialog();

          // There are three outcomes. A real template is loaded and the method returns; null means
          // the chooser was cancelled and nothing changes; an empty-project choice falls through
          // to the fresh data below.
          if (templateDlg.SelectedProject != null && !templateDlg.SelectedProject.IsEmptyProject)
          {
            // load project from application path
            LoadProject(FileX.GetApplicationTemplatePath(App.ApplicationName) + "\\" + templateDlg.SelectedProject.ProjectName, true);

            // Product selections carried by the template are cleared.
            ctModuleSimulation.SimulationData.ProductInsulationData = null;
            ctModuleSimulation.SimulationData.ProductWindowData = null;
            ctModuleSimulation.SimulationData.ProductHeatingData = null;

            // Chained assignment: each of the five cost fields receives the value currently in
            // CostsSolar, which itself stays as loaded.
            ctModuleSimulation.SimulationData.CostsInsulationWall =
            ctModuleSimulation.SimulationData.CostsInsulationBasement =
            ctModuleSimulation.SimulationData.CostsInsulationRoof =
            ctModuleSimulation.SimulationData.CostsInsulationSlabTop =
            ctModuleSimulation.SimulationData.CostsHeating = ctModuleSimulation.SimulationData.CostsSolar;

            return;
          }
          else if (templateDlg.SelectedProject == null)
          {
            return; // user cancel
          }
        }
        finally
        {
          LogX.LogEndAction("Template chooser stopped");
        }
      }
      
      LogX.LogBegAction("Initialize new project started");
      Mouse.OverrideCursor = CursorX.Wait;
      try
      {
        // new data objects
        ctModuleSurvey.SurveyData = new SurveyData();
        // All four data objects are replaced together, so the modules match one empty ProjectData.
        ctModuleCertificate.AdaptionData = new AdaptionData();
        ctModuleCertificate.CertificateData = new CertificateData();
        ctModuleSimulation.SimulationData = new SimulationData();
        
        ProjectFileName = null;

        // refresh
        HandleModuleSwitch(ModuleTypes.Survey);
        ctModuleSurvey.RenderStatusQuestion();
        ctModuleSurvey.ValidateQuestions();
        ctModuleSurvey.IsSurveyCompleteCheck();
        ctModuleSurvey.CurrentQuestionIndex = 0;
        // HandleModuleButtonState reads IsSurveyComplete, so it runs after IsSurveyCompleteCheck;
        // clearing the save flag last means a notification raised by the calls above cannot leave
        // it set.
        HandleModuleButtonState();
        HandleProjectSaveButtonState(false);
      }
      finally
      {
        Mouse.OverrideCursor = null;
        LogX.LogEndAction("Initialize new project stopped");
      }
    }

    private void HandlePrintExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      btPrint_Click(sender, null);
    }

    private void HandlePrintCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = btPrint.IsEnabled;
    }

    /// <summary>
    /// The snapshot shares the modules' data objects. For the certificate module, the adaption data
    /// is swapped for a fresh object and the certificate recomputed by SimpleKernel from the survey
    /// data, only inside this snapshot; the module's own data is unchanged. With the survey module
    /// active, no dialog is shown.
    /// </summary>
    private void btPrint_Click(object sender, RoutedEventArgs e)
    {
      FmPrint printDlg = null;

      ProjectData projectData = new ProjectData();
      projectData.SurveyData = ctModuleSurvey.SurveyData;
      projectData.AdaptionData = ctModuleCertificate.AdaptionData;
      projectData.CertificateData = ctModuleCertificate.CertificateData;
      projectData.SimulationData = ctModuleSimulation.SimulationData;

      if (GetActiveModule() == ModuleTypes.Certificate)
      {
        projectData.AdaptionData = new AdaptionData();
        projectData.CertificateData = new SimpleKernel().calculate(projectData.SurveyData, projectData.AdaptionData);

        printDlg = new FmPrint(new CertificatePrintContext(rsPrintCertificateTitle.Text, rsPrintCertificateText.Text) { ProjectData = projectData });
      }
      else if (GetActiveModule() == ModuleTypes.Simulation)
      {
        // The simulation print context also receives the module control itself.
        printDlg = new FmPrint(new AdvisorPrintContext(rsPrintSimulationTitle.Text, rsPrintSimulationText.Text) { ProjectData = projectData, ModuleSimulation = ctModuleSimulation });
      }

      if (printDlg != null)
      {
        printDlg.ShowDialog();
      }
    }

    private void HandleNextExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      if (ctModuleSurvey != null)
      {
        ctModuleSurvey.IncCurrentQuestionIndex();
        e.Handled = true;
      }
    }

    private void HandleNextCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = GetActiveModule() == ModuleTypes.Survey;
    }

    private void HandlePreviousExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      if (ctModuleSurvey != null)
      {
        ctModuleSurvey.DecCurrentQuestionIndex();
        e.Handled = true;
      }
    }

    private void HandlePreviousCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = GetActiveModule() == ModuleTypes.Survey;
    }

    private void btInfo_Click(object sender, RoutedEventArgs e)
    {
      FmInfo infoDlg = new FmInfo();
      infoDlg.ShowDialog();
    }

    private void btSettings_Click(object sender, RoutedEventArgs e)
    {
      // The settings control subscribes to the popup's OK before ShowDialog blocks, so its handler
      // is in place while the popup is open.
      CtSettings ctSettings = new CtSettings();
      FmPopup fmPopup = new FmPopup(btSettings, rsSettingsTitle.Text, ctSettings);
      ctSettings.SubscribeForEventOk(fmPopup);
      fmPopup.ShowDialog();
    }

    #endregion

    #region methods

    private void ResetModules()
    {
      ctModuleSurvey.ResetModule();
      ctModuleCertificate.ResetModule();
      ctModuleSimulation.ResetModule();
    }

    /// <summary>
    /// Writes the four module data objects as one ProjectData XML document; FileMode.Create
    /// replaces an existing file. On success the unsaved flag is cleared. On any exception the
    /// stream is closed and the error is logged and shown, with the flag left as it was, so the
    /// project still counts as unsaved.
    /// </summary>
    private void SaveProject(string fileName)
    {
      LogX.LogBegAction("Storing project started: '" + fileName + "'");

      FileStream writer = null;
      try
      {
        XmlSerializer serializer = new XmlSerializer(typeof(ProjectData));
        writer = new FileStream(fileName, FileMode.Create);

        ProjectData projectData = new ProjectData();
        projectData.SurveyData = ctModuleSurvey.SurveyData;
        projectData.AdaptionData = ctModuleCertificate.AdaptionData;
        projectData.CertificateData = ctModuleCertificate.CertificateData;
        projectData.SimulationData = ctModuleSimulation.SimulationData;

        serializer.Serialize(writer, projectData);
        writer.Close();

        HandleProjectSaveButtonState(false); // project successfull saved
      }
      catch (Exception ex)
      {
        if (writer != null)
        {
          writer.Close();
        }

        App.LogError(ex);

        FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogFileProjectSaveError, true, fileName);
      }
      finally
      {
        LogX.LogEndAction("Storing project stopped: '" + fileName + "'");
      }
    }

    /// <summary>
    /// resetFilename true is used for templates so the project stays untitled. After reading, the
    /// certificate module is reset and the simulation marked for a reset on its next display. The
    /// survey module is then shown, re-rendered, validated and checked for completeness before its
    /// question index is corrected.
    /// </summary>
    private void LoadProject(string fileName, bool resetFilename)
    {
      try
      {
        Mouse.OverrideCursor = CursorX.Wait;

        // reset filename to default
        ProjectFileName = resetFilename ? null : fileName;

        // read project
        ReadProject(fileName);

        // reset modules
        ctModuleCertificate.ResetModule();
        ctModuleSimulation.IsSurveyChanged = true;

        // relod ctModuleSurvey - discard cursor/selection state
        HandleModuleSwitch(ModuleTypes.Survey);
        ctModuleSurvey.RenderStatusQuestion();
        ctModuleSurvey.ValidateQuestions();
        ctModuleSurvey.IsSurveyCompleteCheck();

        ctModuleSurvey.CorrectCurrentQuestionIndex();
      }
      finally
      {
        Mouse.OverrideCursor = null;
      }
    }

    /// <summary>
    /// The survey module is reset before the file is opened. Deserialized data replaces all four
    /// module data objects and clears the unsaved flag. Errors are logged and shown with the file
    /// name and do not propagate to LoadProject.
    /// </summary>
    private void ReadProject(string fileName)
    {
      LogX.LogBegAction("Loading project started: '" + fileName + "'");

      FileStream reader = null;
      try
      {
        // reset ctModuleSurvey
        ctModuleSurvey.ResetModule();

        XmlSerializer serializer = new XmlSerializer(typeof(ProjectData));
        reader = new FileStream(fileName, FileMode.Open, FileAccess.Read);

        ProjectData projectData = (ProjectData)serializer.Deserialize(reader);
        reader.Close();

        ctModuleSurvey.SurveyData = projectData.SurveyData;
        ctModuleCertificate.AdaptionData = projectData.AdaptionData;
        ctModuleCertificate.CertificateData = projectData.CertificateData;
        ctModuleSimulation.SimulationData = projectData.SimulationData;

        HandleProjectSaveButtonState(false);
      }
      catch (Exception ex)
      {
        if (reader != null)
        {
          reader.Close();
        }

        App.LogError(ex);

        FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogFileProjectLoadError, true, fileName);
      }
      finally
      {
        LogX.LogEndAction("Loading project stopped: '" + fileName + "'");
      }
    }

    /// <summary>
    /// Checks in survey, certificate, simulation order and returns the first visible one;
    /// HandleModuleSwitchVisibility keeps at most one visible.
    /// </summary>
    private ModuleTypes GetActiveModule()
    {
      if (ctModuleSurvey.Visibility == Visibility.Visible)
      {
        return ModuleTypes.Survey;
      }
      else if (ctModuleCertificate.Visibility == Visibility.Visible)
      {
        return ModuleTypes.Certificate;
      }
      else if (ctModuleSimulation.Visibility == Visibility.Visible)
      {
        return ModuleTypes.Simulation;
      }
      else
      {
        return ModuleTypes.None;
      }
    }

    private void HandleModuleSwitch(ModuleTypes activeModule)
    {
      HandleModuleSwitchVisibility(activeModule);
      HandleModuleButtonState();
    }

    private void HandleModuleSwitchVisibility(ModuleTypes activeModule)
    {
      // Hidden rather than Collapsed keeps each module's layout space reserved.
      ctModuleSurvey.Visibility      = activeModule == ModuleTypes.Survey      ? Visibility.Visible : Visibility.Hidden;
      ctModuleCertificate.Visibility = activeModule == ModuleTypes.Certificate ? Visibility.Visible : Visibility.Hidden;
      ctModuleSimulation.Visibility  = activeModule == ModuleTypes.Simulation  ? Visibility.Visible : Visibility.Hidden;
    }

    private void HandleModuleButtonState()
    {
      // Completion decides the glow colors; e.g. a complete survey glows InputFinished, an
      // incomplete one InputAwaited.
      bool surveyComplete       = ctModuleSurvey.IsSurveyComplete;
      bool certificateComplete  = ctModuleCertificate.IsCertificateComplete;
      bool simulationComplete   = ctModuleSimulation.IsSimulationComplete;

      // Lite hides the certificate and simulation buttons and labels and always highlights survey
      // as the active module.
      bool lite = LicenseCheck.IsLiteVersion();

      btModuleCertificate.Visibility = lite ? Visibility.Hidden : Visibility.Visible;
      lbModuleCertificate.Visibility = lite ? Visibility.Hidden : Visibility.Visible;

      btModuleSimulation.Visibility = lite ? Visibility.Hidden : Visibility.Visible;
      lbModuleSimulation.Visibility = lite ? Visibility.Hidden : Visibility.Visible;

      lbModuleSurvey.Content = lite ? lbModuleSurveyLite.Text : lbModuleSurveyFull.Text;

      ModuleTypes activeModule = lite ? ModuleTypes.Survey : GetActiveModule();

      btModuleSurvey.GlowColor = surveyComplete ? CustomColors.InputFinished : CustomColors.InputAwaited;
      btModuleCertificate.GlowColor = certificateComplete ? CustomColors.InputFinished : CustomColors.InputAwaited;
      btModuleSimulation.GlowColor = simulationComplete ? CustomColors.InputFinished : CustomColors.InputAwaited;

      // Only the active button takes its glow color as foreground; the others are drawn Disabled.
      btModuleSurvey.Foreground      = activeModule == ModuleTypes.Survey ? btModuleSurvey.GlowColor : CustomColors.Disabled;
      btModuleCertificate.Foreground = activeModule == ModuleTypes.Certificate ? btModuleCertificate.GlowColor : CustomColors.Disabled;
      btModuleSimulation.Foreground  = activeModule == ModuleTypes.Simulation ? btModuleSimulation.GlowColor : CustomColors.Disabled;

      elModuleSurvey.Visibility      = activeModule == ModuleTypes.Survey ? Visibility.Visible : Visibility.Hidden;
      elModuleCertificate.Visibility = activeModule == ModuleTypes.Certificate ? Visibility.Visible : Visibility.Hidden;
      elModuleSimulation.Visibility  = activeModule == ModuleTypes.Simulation ? Visibility.Visible : Visibility.Hidden;

      // Shadow parameters are copied from elModuleSurvey's current effect, which must be a
      // DropShadowEffect. Because the survey ellipse receives the new effect when active, the
      // copied values carry over between calls. The color comes from the active button's
      // foreground, which must be a SolidColorBrush.
      DropShadowEffect shadowEffect = new DropShadowEffect();
      shadowEffect.BlurRadius = ((DropShadowEffect)elModuleSurvey.Effect).BlurRadius;
      shadowEffect.ShadowDepth = ((DropShadowEffect)elModuleSurvey.Effect).ShadowDepth;
      shadowEffect.Direction = ((DropShadowEffect)elModuleSurvey.Effect).Direction;

      if (activeModule == ModuleTypes.Survey)
      {
        shadowEffect.Color = ((SolidColorBrush)btModuleSurvey.Foreground).Color;
        elModuleSurvey.Effect = shadowEffect;
      }
      else if (activeModule == ModuleTypes.Certificate)
      {
        shadowEffect.Color = ((SolidColorBrush)btModuleCertificate.Foreground).Color;
        elModuleCertificate.Effect = shadowEffect;
      }
      else if (activeModule == ModuleTypes.Simulation)
      {
        shadowEffect.Color = ((SolidColorBrush)btModuleSimulation.Foreground).Color;
        elModuleSimulation.Effect = shadowEffect;
      }

      // Certificate and simulation open only with a complete survey outside lite. Print also needs
      // an active certificate or simulation module; e.g. a complete survey with survey active
      // leaves print disabled.
      bool enabled = surveyComplete && !lite;
      btModuleCertificate.IsEnabled = enabled;
      lbModuleCertificate.Foreground = enabled ? CustomColors.Enabled : CustomColors.Disabled;

      btModuleSimulation.IsEnabled = enabled;
      lbModuleSimulation.Foreground = enabled ? CustomColors.Enabled : CustomColors.Disabled;

      btPrint.IsEnabled = enabled && (activeModule == ModuleTypes.Certificate || activeModule == ModuleTypes.Simulation);
    }

    private void HandleProjectSaveButtonState(bool hasProjektChanged)
    {
      // The enabled state is the project's unsaved flag, read by the Save command, closing, new
      // and load; the icon switches between blue and gray to match.
      btSave.IsEnabled = hasProjektChanged;
      imSave.Source = btSave.IsEnabled ? new BitmapImage(new Uri("/Images/FileSystemSaveBlue.png", UriKind.Relative)) :
                                         new BitmapImage(new Uri("/Images/FileSystemSaveGray.png", UriKind.Relative));
    }

    /// <summary>
    /// Scales the whole main grid by percent divided by 100 on both axes, e.g. 125 gives 1.25;
    /// LayoutTransform makes the layout re-measure the scaled content.
    /// </summary>
    private void HandleModuleScaling(double scaleFactor)
    {
      // set scale
      gdMain.LayoutTransform = new ScaleTransform((scaleFactor / 100), (scaleFactor / 100));
    }

    /// <summary>
    /// Slider moves feed back into ScalingFactor, which updates the label and the transform.
    /// </summary>
    private void slScaling_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
      ScalingFactor = e.NewValue;
    }

    /// <summary>
    /// wrong starts true and turns false at a detected problem, which triggers the dialog. Empty
    /// market and culture settings are checked first and unconditionally, so when both are empty,
    /// culture ends up with the culture setting. The support checks run only while no problem has
    /// been found.
    /// </summary>
    private void CheckMarketAndLanguage()
    {
      LogX.LogBegAction("Check market and language");

      try
      {
        bool wrong = true;
        string culture = "";

        // check market
        if (string.IsNullOrEmpty(Settings.Default.Market))
        {
          wrong = false;
          culture = Settings.Default.Market;
        }
        // check culture
        if (string.IsNullOrEmpty(Settings.Default.CultureInfo))
        {
          wrong = false;
          culture = Settings.Default.CultureInfo;
        }

        // check supported markets/languages
        if (wrong && !MasterCatalog.GetSupportedMarkets().Contains(Settings.Default.Market))
        {
          wrong = false;
          culture = Settings.Default.Market;
        }
        if (wrong && !MasterCatalog.GetSupportedLanguages().Contains(Settings.Default.CultureInfo))
        {
          wrong = false;
          culture = Settings.Default.CultureInfo;
        }

        // does not work
        if (!wrong)
        {
          // Cancel marks an application error and requests shutdown. Otherwise the info dialog is
          // shown and the license and culture setting are checked again, with the same shutdown on
          // failure.
          if (FmMessageBox.Show(MessageBoxText.MessageBoxTexts.DialogMarketNotSupported, culture) == MessageBoxText.MessageBoxResults.Cancel)
          {
            App.IsApplicationError = true;
            App.Current.Shutdown();
          }
          else
          {
            FmInfo infoDlg = new FmInfo();
            infoDlg.ShowDialog();
            if (!LicenseCheck.DoLicenseCheck() || !MasterCatalog.GetSupportedLanguages().Contains(Settings.Default.CultureInfo))
            {
              App.IsApplicationError = true;
              App.Current.Shutdown();
            }
          }
        }
      }
      finally
      {
        LogX.LogEndAction("Check market and language");
      }
    }
    #endregion

  }
}
