using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Prideno.Source.Controls.ModuleSurvey
  {
  /// <summary>
  /// Provides basic functionality which is helpful for the Question data classes of the <see cref="SurveySheet"/> classes.
  /// Objects of this type are intended to be assigned via a data binding to the DataContext of controls
  /// representing complex questions within the questionnaire UserControls which are mostly <see cref="SurveySheet"/> type objects.
  /// </summary>
  public class AbstractQuestionData : AbstractCloneable
    {
    /// <summary>
    /// Will be called if a question/option is enabled/disabled or when a question should
    /// evaluate its completeness status.
    /// This event implicates a recursion into the relevant question/option sub-control. Therefore, this object 
    /// is the central point of this processing.
    /// That means, that every implementation of questions/sub-controls has to execute an
    /// update in case of this event.
    /// </summary>
    [field: NonSerialized]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    private bool m_isWorking = false;

    public virtual void UnsubscribeEvents()
      {
      // This drops every subscriber at once, not only the caller's own handler.
      PropertyChanged = null;
      }

    /// <summary>
    /// Hands down the call for property changes, i.e. if a question/option
    /// is enabled/disabled or when a question should
    /// evaluate its completeness status.
    /// This event implicates a recursion into the relevant question/option sub-control. Therefore, this object 
    /// is the central point of this processing.
    /// That means, that every implementation of questions/sub-controls has to execute an
    /// update in case of this event.
    /// </summary>
    public void OnPropertyChanged(string name)
      {
      // Copying to a local keeps the null check and the invocation on the same delegate, even if
      // the event is cleared in between.
      System.ComponentModel.PropertyChangedEventHandler del = PropertyChanged;
      // Reentrancy guard: if a handler raises OnPropertyChanged on this object again during
      // dispatch, that nested notification is dropped, not queued. This keeps the recursion into
      // sub-controls from looping.
      if (del != null && !m_isWorking)
        try
          {
          m_isWorking = true;
          del(this, new PropertyChangedEventArgs(name));
          }
        finally
          {
          // Resetting the flag in finally keeps one throwing handler from silencing every later
          // notification.
          m_isWorking = false;
          }
      }

    private bool m_isQuestionComplete;

    /// <summary>
    /// Property which receives changes of the users input+clarification state of the question.
    /// Information is routed to the parent Question2TextExtended object, which completenessstatus
    /// is drawn within the view of the control.
    /// </summary>
    [XmlIgnore]
    public bool IsQuestionComplete
      {
      get
        {
        return m_isQuestionComplete;
        }

      set
        {
        // The comparison happens before the assignment so the event fires only on a real change.
        // Assigning the same value again raises nothing.
        bool valueHasChanged = m_isQuestionComplete != value;
        m_isQuestionComplete = value;
        if (valueHasChanged)
          OnPropertyChanged("IsQuestionComplete");
        }
      }

    private bool m_isQuestionEnabled = true;

    /// <summary>
    /// Property which is false if this question is not intended to be shown. 
    /// E.g. if a change in the choice of possible answers of another question implies that
    /// this question is unsuited.
    /// </summary>
    [XmlIgnore]
    public bool IsQuestionEnabled
      {
      get
        {
        return m_isQuestionEnabled;
        }

      set
        {
        bool valueHasChanged = m_isQuestionEnabled != value;
        m_isQuestionEnabled = value;
        if (valueHasChanged)
          OnPropertyChanged("IsQuestionEnabled");
        }
      }
    }
  }
