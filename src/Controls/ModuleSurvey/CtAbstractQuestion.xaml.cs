/*
 * Base WPF user control for one survey question. It holds the question's data object as its
 * DataContext and reaches sibling questions by type through the owning survey in m_moduleSurvey. A
 * change in the data runs TriggerQuestionDataChanged, which recomputes completeness, calls the
 * virtual QuestionDataChanged and then raises PropertyChanged; other questions can listen for that
 * through TriggerQuestionDataChangedByQuestions. Enabling follows a per-question list of the
 * sender types that disable it. Derived classes are built with the protected constructor, because
 * only that constructor sets m_isInitialized; without it, the change checks, the completeness
 * check and the focus search do nothing.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
  public class CtAbstractQuestion : System.Windows.Controls.UserControl, IQuestion, System.ComponentModel.INotifyPropertyChanged
  {
    public CtAbstractQuestion()
    {
      
    }
     
    public void UnsubscribeEvents()
    {
      // Clearing the event drops every subscriber, including handlers that other questions added
      // through TriggerQuestionDataChangedByQuestions.
      PropertyChanged = null;
    }
     
    public CtAbstractQuestion FindQuestionByType(System.Type questionClass)
    {
      return (m_moduleSurvey.FindQuestionByType(questionClass));
    }

    /// <summary>
    /// Returns null when the type is null or the survey has no question of that type.
    /// </summary>
    public AbstractQuestionData FindQuestionDataByType(System.Type questionClass)
    {
      CtAbstractQuestion question = null;
      if (null != questionClass)
      {
        question = FindQuestionByType(questionClass);
        if (null == question) return (null);
        return (question.QuestionData);
      }
      return (null);
    }

    /// <summary>
    /// Wraps plain text in a new TextBlock so that both overloads store the same kind of note.
    /// </summary>
    public void SetQuestionNote(System.Type questionClass, string message)
    {
      System.Windows.Controls.TextBlock _message = new System.Windows.Controls.TextBlock();
      _message.Text = message;
      SetQuestionNote(questionClass, _message);
    }

    /// <summary>
    /// The note is stored on this question but takes its number and header from the target
    /// question. When the target is not found, the note is cleared to null. Either way, the
    /// QuestionNote setter re-renders the question.
    /// </summary>
    public void SetQuestionNote(System.Type questionClass, System.Windows.Controls.TextBlock message)
    {
      QuestionNote note = null;
      CtAbstractQuestion question = FindQuestionByType(questionClass);
      if (null != question)
      {
        note = new QuestionNote(message, question.QuestionNumber, question.QuestionHeader);
      }
      QuestionNote = note;
    }
     
    /// <summary>
    /// The sender recorded in the target's list is this question's runtime type.
    /// </summary>
    public void DisableQuestionByType(System.Type questionClass, bool isDisabled)
    {
      DisableQuestionByType(this.GetType(), questionClass, isDisabled);
    }

    /// <summary>
    /// Each sender type appears at most once in the target's list, and the target is enabled only
    /// when the list is empty. Example: A and B both disable C, giving [A, B]; A then re-enables,
    /// leaving [B], so C stays disabled until B re-enables as well.
    /// </summary>
    public void DisableQuestionByType(System.Type senderQuestionClass, System.Type targetQuestionClass, bool isDisabled)
    {
      int index = m_moduleSurvey.FindQuestionIndexByType(targetQuestionClass);
      if (index < 0) return;
      CtAbstractQuestion question = m_moduleSurvey.QuestionControls[index];
      if (question.DisablingQuestionList.Contains(senderQuestionClass))
      {
        if (!isDisabled)
        {
          question.DisablingQuestionList.Remove(senderQuestionClass); 
        }
      }
      else
      {
        if (isDisabled)
        {
          question.DisablingQuestionList.Add(senderQuestionClass);
        }
      }
      question.QuestionData.IsQuestionEnabled = CheckQuestionDisablingList(question);
    }

    /// <summary>
    /// Has a side effect: it removes every sender that is now itself disabled, so a disabled
    /// question no longer blocks others. Senders the survey cannot find stay in the list. Example:
    /// C is blocked only by A; A becomes disabled, A is pruned, and the method returns true.
    /// </summary>
    public bool CheckQuestionDisablingList(CtAbstractQuestion targetQuestion)
    {
      // The removals are gathered first because removing from a List while a foreach runs over it
      // throws InvalidOperationException.
      System.Collections.Generic.List<System.Type> cachedListForRemoving = new System.Collections.Generic.List<System.Type>();
      foreach (var disablingQuestionType in targetQuestion.DisablingQuestionList)
      {
        CtAbstractQuestion disablingQuestion = FindQuestionByType(disablingQuestionType);
        if (disablingQuestion != null)
        {
          if (!disablingQuestion.QuestionData.IsQuestionEnabled)
            cachedListForRemoving.Add(disablingQuestionType);
        }
      }

      foreach (var obj in cachedListForRemoving)
        targetQuestion.DisablingQuestionList.Remove(obj);
               
      return (targetQuestion.DisablingQuestionList.Count == 0);
    }

    public void TriggerQuestionDataChanged()
    {
      // Needs both WPF's IsInitialized and this class's own flag, so nothing runs before the
      // control is loaded or outside the protected constructor.
      if ((IsInitialized) && (m_isInitialized))
      {
        try
        {
          IsQuestionCompleteCheck();
          QuestionDataChanged();
        }
        catch (System.Exception exc)
        {
          // Exceptions from the checks are logged only when the configuration flag is set;
          // otherwise they are dropped.
          if (Utility.Misc.LogX.Config.Log_QuestionDataChangedException)
          {
            Utility.Misc.LogX.LogError(exc);
          }
        }
        finally
        {
          // Raised in finally, so observers are notified even when the checks threw. The handlers
          // added by TriggerQuestionDataChangedByQuestions ignore the property name.
          OnPropertyChanged("ConcreteQuestionData");
        }
      }
    }

    /// <summary>
    /// Each call adds new handlers, so calling it twice for the same type makes this question
    /// recompute twice per change. Types the survey cannot find are skipped without notice.
    /// </summary>
    public void TriggerQuestionDataChangedByQuestions(params System.Type[] observedQuestions)
    {
      if ((null == observedQuestions)||(observedQuestions.Length < 1)) return;
      foreach (var observedType in observedQuestions)
      {
        var question = FindQuestionByType(observedType);
        if (null != question)
        {
          question.PropertyChanged += (sender, e) => { TriggerQuestionDataChanged(); };
        }
      }
    }
     
    /// <summary>
    /// The value comes first from the ConverterParameter of the IsChecked binding, which is
    /// expected to be a string, and only then from a string Tag.
    /// </summary>
    public static string GetRadioButtonEnumValue(object sender)
    {
      System.Windows.Controls.RadioButton button = sender as System.Windows.Controls.RadioButton;
      if (null != button)
      {
        System.Windows.Data.BindingExpression bindingExpression = Utility.CustomControls.XSRadioButton.GetIsCheckedBindingExpression(button);
        if (null != bindingExpression)
        {
          return ((string)bindingExpression.ParentBinding.ConverterParameter);
        }
        if (button.Tag is string) return ((string)button.Tag);
      }
      // Returned when the sender is not a radio button or has neither an IsChecked binding nor a
      // Tag.
      return (Utility.Converter.EnumBooleanConverter.NONE);
    }
     
    public virtual void ResetQuestionData()
    {
       
    }
     
    public virtual CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
    {
      return (null);
    }
           
    public virtual bool Validate(bool hasValidationRuleError)
    {
      return (Validate());
    }

    public virtual bool Validate()
    {
      return (false);
    }

    public virtual void QuestionDataChanged()
    {

    }
    public virtual void RenderQuestion()
    {

    }
    protected virtual void HandleRadioButtonA_Click(string enumValue)
    {

    }

    protected virtual void HandleRadioButtonB_Click(string enumValue)
    {

    }

    protected virtual void HandleRadioButtonC_Click(string enumValue)
    {

    }

    protected virtual void HandleRadioButtonD_Click(string enumValue)
    {

    }

    /// <summary>
    /// Does a depth-first search of the logical tree for the first Control whose TabIndex is 10,
    /// descending through both FrameworkElement and FrameworkContentElement children. Only a found
    /// control is cached. A null result, including the one returned before initialization, is not
    /// cached, so later calls search again.
    /// </summary>
    protected System.Windows.Controls.Control FindFirstInputControl(object obj)
    {
      if (null != m_firstInputControl) return (m_firstInputControl);

      if ((App.IsInitialized) && (m_isInitialized) && (m_moduleSurvey.IsSurveyInitialized) && (App.IsInitialized))
      {
        if ((obj is System.Windows.Controls.Control) && (((System.Windows.Controls.Control)obj).TabIndex == 10))
        {
          return (m_firstInputControl = (System.Windows.Controls.Control)obj);
        }

        if (obj is System.Windows.FrameworkElement)
        {
          foreach (var child in System.Windows.LogicalTreeHelper.GetChildren((System.Windows.FrameworkElement)obj))        
          {
            var ctrl = FindFirstInputControl(child);
            if (null != ctrl)
            {
              return (ctrl);
            }
          }
        }

        if (obj is System.Windows.FrameworkContentElement)
        {
          foreach (var child in System.Windows.LogicalTreeHelper.GetChildren((System.Windows.FrameworkContentElement)obj))
          {
            var ctrl = FindFirstInputControl(child);
            if (null != ctrl)
            {
              return (ctrl);
            }
          }
        }
      }
      return (null);
    }
     
    /// <summary>
    /// Any exception raised while scheduling focus is swallowed, so a focus failure never reaches
    /// the caller.
    /// </summary>
    public void SetFocusToFirstInputControl()
    {
      System.Windows.Controls.Control ctl = FindFirstInputControl(this);
      if (null != ctl)
      {
        try
        {
          Utility.Misc.FocusX.FocusDelayed(ctl);
        }
        catch (System.Exception)
        {

        }
      }
    }
     
    /// <summary>
    /// The virtual handler runs only when a non-empty value was found. The B, C and D handlers
    /// below follow the same pattern.
    /// </summary>
    protected void RadioButtonA_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      string enumValue = GetRadioButtonEnumValue(sender);
      if (!string.IsNullOrEmpty(enumValue))
      {
        HandleRadioButtonA_Click(enumValue);
      }
    }

    protected void RadioButtonB_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      string enumValue = GetRadioButtonEnumValue(sender);
      if (!string.IsNullOrEmpty(enumValue))
      {
        HandleRadioButtonB_Click(enumValue);
      }
    }

    protected void RadioButtonC_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      string enumValue = GetRadioButtonEnumValue(sender);
      if (!string.IsNullOrEmpty(enumValue))
      {
        HandleRadioButtonC_Click(enumValue);
      }
    }

    protected void RadioButtonD_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      string enumValue = GetRadioButtonEnumValue(sender);
      if (!string.IsNullOrEmpty(enumValue))
      {
        HandleRadioButtonD_Click(enumValue);
      }
    }
     
    /// <summary>
    /// On LostFocus, each bound numeric field sets HasInputValidationRuleError from its own binding
    /// state. The flag therefore reflects whichever field lost focus last. It also falls to false
    /// when the control is not initialized or the check throws.
    /// </summary>
    public void SubscribeForInputFieldsWithBinding()
    {
      System.Collections.Generic.List<CustomControls.XSTextBoxNumericAbstract> inputFields = new System.Collections.Generic.List<CustomControls.XSTextBoxNumericAbstract>();
      CustomControls.XSTextBoxNumericAbstract.CollectInputFieldsWithBinding(this, inputFields);
      foreach (CustomControls.XSTextBoxNumericAbstract xsTextBoxNumeric in inputFields)
      {
        xsTextBoxNumeric.LostFocus += (sender, e) =>
        {
          if ((IsInitialized) && (m_isInitialized) && (App.IsInitialized))
          {
            try
            {             
              CustomControls.XSTextBoxNumericAbstract xsTextBox = (CustomControls.XSTextBoxNumericAbstract)sender;
              System.Windows.Data.BindingExpression binding = xsTextBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
              if ((null != binding) && (binding.HasError))
              {
                HasInputValidationRuleError = true;
                return;
              }
            }
            catch { }
          }
          HasInputValidationRuleError = false;          
        };
      }
    }
     
    /// <summary>
    /// m_isInitialized is set last, so the TriggerQuestionDataChanged call inside the QuestionData
    /// setter does nothing during construction.
    /// </summary>
    protected CtAbstractQuestion(CtModuleSurvey moduleSurvey, QuestionCategories questionCategory, int questionNumber, AbstractQuestionData questionData)
    {
      m_moduleSurvey = moduleSurvey;
      m_questionCategory = questionCategory;
      m_questionNumber = questionNumber;
      QuestionData = questionData;
      m_isInitialized = true;
    }
     
    /// <summary>
    /// A disabled question always counts as complete. A master question validates itself, passing
    /// the input-error flag to Validate. Any other question copies its master's completeness, and
    /// stays incomplete when it has no master. On an exception the error is logged and the question
    /// is marked incomplete.
    /// </summary>
    private bool IsQuestionCompleteCheck()
    {
      if ((IsInitialized) && (m_isInitialized) && (App.IsInitialized))
      {
        try
        {
          bool isComplete = false;
          if (this == this.MasterQuestion)
          {
            isComplete = ((!QuestionData.IsQuestionEnabled) || (Validate(HasInputValidationRuleError)));
          }
          else
          {
            if (null != MasterQuestion)
            {
              isComplete = ((!QuestionData.IsQuestionEnabled) || (MasterQuestion.QuestionData.IsQuestionComplete));
            }
          }
          QuestionData.IsQuestionComplete = isComplete;
        }
        catch (System.Exception exc)
        {
          Utility.Misc.LogX.LogError(exc);
          QuestionData.IsQuestionComplete = false;
        }
      }
      return (QuestionData.IsQuestionComplete);
    }
         
    #region INotifyPropertyChanged Members
      /// <summary>
      /// Re-entry guard: while this question is raising PropertyChanged, a nested raise on the same
      /// question is dropped. Example: A and B observe each other. A raises, B recomputes and
      /// raises, and A's handler recomputes A, but A's second raise is skipped, which ends the
      /// loop.
      /// </summary>
      private bool m_isWorking;

      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

      public void OnPropertyChanged(string name)
      {
        // Copies the delegate first so that handlers removed during the call do not affect this
        // raise.
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = PropertyChanged;
        if ((propertyChanged != null) && !m_isWorking)
        {
          m_isWorking = true;
          try
          {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
          }
          finally
          {
            m_isWorking = false;
          }
        }
      }
    #endregion
       
    public CtModuleSurvey ModuleSurvey
    {
      get
      {
        return (m_moduleSurvey);
      }
      set
      {
        m_moduleSurvey = value;
      }
    }
     
    public AbstractQuestionData QuestionData
    {
      get
      {
        return (m_questionData);
      }
      set
      {
        // Carries the enabled state from the old data object over to the new one; on the first
        // assignment it defaults to true.
        var isQuestionEnabled = m_questionData != null ? m_questionData.IsQuestionEnabled : true;
        
        if (m_questionData != null)
          m_questionData.UnsubscribeEvents();
        
        // Setting DataContext makes the XAML bindings target the new data object.
        DataContext = m_questionData = value;
        
        m_questionData.IsQuestionEnabled = isQuestionEnabled;
        // Any property change on the data object re-runs the completeness check and notifies
        // observers.
        m_questionData.PropertyChanged += (sender, e) =>
        {
          this.TriggerQuestionDataChanged();
        };
        TriggerQuestionDataChanged();
      }
    }

    public QuestionCategories QuestionCategory 
    {
      get
      {
        return (m_questionCategory);
      }
    }
     
    public int QuestionNumber
    {
      get { return (m_questionNumber); }
    }
     
    /// <summary>
    /// The header is read lazily from the element named quHeader and is cached once it is
    /// non-empty.
    /// </summary>
    public string QuestionHeader
    {
      get
      {
        if (string.IsNullOrEmpty(m_questionHeader))
        {
          System.Windows.Controls.TextBlock quHeader = FindName("quHeader") as System.Windows.Controls.TextBlock;
          if (null != quHeader)
          {
            m_questionHeader = quHeader.Text;
          }
        }
        return (m_questionHeader);
      }
    }
     
    /// <summary>
    /// Switches to the element named quHelp only while the current TextBlock's text is empty. If
    /// that element's text is also empty, the lookup repeats on every access.
    /// </summary>
    public System.Windows.Controls.TextBlock QuestionHelp
    {
      get
      {
        if (string.IsNullOrEmpty(m_questionHelp.Text))
        {
          System.Windows.Controls.TextBlock quHelp = FindName("quHelp") as System.Windows.Controls.TextBlock;
          if (null != quHelp)
          {
            m_questionHelp = quHelp;
          }
        }
        return (m_questionHelp);
      }      
    }
     
    public QuestionNote QuestionNote
    {
      get
      {
        return (m_questionNote);
      }
      set
      {
        m_questionNote = value;
        RenderQuestion();
      }
    }
     
    public CtAbstractQuestion MasterQuestion
    {
      get 
      {
        return (this.m_masterQuestion);
      }
      set
      {
        m_masterQuestion = value;
      }
    }
     
    /// <summary>
    /// Only a change to true notifies the data object, which through the QuestionData subscription
    /// triggers a completeness recheck. A change back to false raises nothing.
    /// </summary>
    public bool HasInputValidationRuleError 
    {
      get
      {
        return (this.m_hasInputValidationRuleError);
      }
      set
      {
        var valueHasChanged = m_hasInputValidationRuleError != value;
        this.m_hasInputValidationRuleError = value;

        if ((valueHasChanged) && (this.m_hasInputValidationRuleError))
        {
          QuestionData.OnPropertyChanged("HasInputValidationRuleError");
        }
      }
    }

    /// <summary>
    /// Lists the types of the questions currently disabling this one. The list itself is returned,
    /// and DisableQuestionByType and CheckQuestionDisablingList change it in place.
    /// </summary>
    public System.Collections.Generic.List<System.Type> DisablingQuestionList 
    {
      get
      {
        return (this.m_disablingQuestionList);
      }
    }
     
    /// <summary>
    /// Stays -1 on controls built with the parameterless constructor.
    /// </summary>
    private int m_questionNumber = -1;
    private string m_questionHeader = "";
    private System.Windows.Controls.Control m_firstInputControl;
    private bool m_isInitialized;
    private CtModuleSurvey m_moduleSurvey;
    /// <summary>
    /// Starts as an empty TextBlock so that the QuestionHelp getter can read Text before any lookup
    /// has been made.
    /// </summary>
    private System.Windows.Controls.TextBlock m_questionHelp = new System.Windows.Controls.TextBlock();
    protected AbstractQuestionData m_questionData;
    private QuestionCategories m_questionCategory;
    private QuestionNote m_questionNote;
    private CtAbstractQuestion m_masterQuestion;
    private bool m_hasInputValidationRuleError;
    private System.Collections.Generic.List<System.Type> m_disablingQuestionList = new System.Collections.Generic.List<System.Type>();
  }
}
