/*
 * Base controller for heating questions that keeps a question data object and recomputes its
 * completeness on every change. Setting QuestionData subscribes to its PropertyChanged and runs
 * TriggerQuestionDataChanged. That method checks completeness through the virtual Validate, calls
 * the QuestionDataChanged hook and raises ConcreteQuestionData. LostFocus handlers on bound
 * numeric inputs maintain HasInputValidationRuleError. A newly found error is announced through
 * the question data, which loops back into another completeness check. Subclasses supply Validate
 * and QuestionDataChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Prideno.Source.Controls.ModuleCommon.Controller;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleCommon.Misc;
using Prideno.Source.Controls.CustomControls;

namespace Prideno.Source.Controls.ModuleSimulation
{
    public class CtControllerAbstractHeating : CtAbstractController
    {
        protected AbstractQuestionData m_questionData;

        bool m_hasInputValidationRuleError;

        public CtControllerAbstractHeating()
            : base()
        {
            // The collapsed height is 80 and the expanded width is 470.
            Height = UnexpandedHeight = 80;
            ExpandedWidth = 470;
        }

        protected override bool IsExpandable()
        {
            return true;
        }

        public void TriggerQuestionDataChanged()
        {
            if (IsInitialized)
            {
                // Exceptions from the check or the hook are swallowed, so the ConcreteQuestionData
                // notification below is still raised.
                try
                {
                    IsQuestionCompleteCheck();
                    QuestionDataChanged();
                }
                catch (Exception) { }

                OnPropertyChanged("ConcreteQuestionData");
            }
        }

        protected virtual void QuestionDataChanged()
        {
            return;
        }

        /// <summary>
        /// By default the error flag is ignored and the parameterless overload decides; it returns
        /// false, so a controller that overrides neither is complete only while its question is
        /// disabled.
        /// </summary>
        protected virtual bool Validate(bool hasValidationRuleError)
        {
            return Validate();
        }

        public virtual bool Validate()
        {
            return false;
        }

        public void SubscribeForInputFieldsWithBinding(object obj)
        {
            List<XSTextBoxNumericAbstract> Inputs = new List<XSTextBoxNumericAbstract>();
            // Gathers the bound numeric inputs under obj; each one found gets its own LostFocus
            // handler below.
            XSTextBoxNumericAbstract.CollectInputFieldsWithBinding(obj, Inputs);

            foreach (XSTextBoxNumericAbstract Input in Inputs)
            {
                Input.LostFocus += delegate(object sender, RoutedEventArgs e)
                {
                    try
                    {
                        XSTextBoxNumericAbstract tb = (XSTextBoxNumericAbstract)sender;
                        BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);

                        if ((be != null) && be.HasError)
                        {
                            HasInputValidationRuleError = true;
                            return;
                        }
                    }
                    catch { }

                    // This runs only when no rule error was found, so the flag is cleared.
                    // Only its true transition raises a notification.
                    HasInputValidationRuleError = false;
                    return;
                };
            }
        }

        bool IsQuestionCompleteCheck()
        {
            bool complete = false;

            if (IsInitialized)
            {
                try
                {
                    // A disabled question counts as complete without running Validate.
                    complete = !QuestionData.IsQuestionEnabled || Validate(HasInputValidationRuleError);
                }
                catch (Exception) { }
            }

            // The result is both stored on the question data and returned; QuestionData must
            // already be set, since this line sits outside the try block.
            return (QuestionData.IsQuestionComplete = complete);
        }

        public AbstractQuestionData QuestionData
        {
            get
            {
                return m_questionData;
            }

            set
            {
                // The enabled state carries over from the old question data to the new one, and
                // defaults to true on the first assignment.
                bool isQuestionEnabled = (m_questionData != null ? m_questionData.IsQuestionEnabled : true);
 
                m_questionData = value;

                m_questionData.IsQuestionEnabled = isQuestionEnabled;
                m_questionData.PropertyChanged += delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
                {
                    TriggerQuestionDataChanged();
                };

                TriggerQuestionDataChanged();
            }
        }

        public bool HasInputValidationRuleError
        {
            get 
            {
                return m_hasInputValidationRuleError;
            }

            set
            {
                bool triggerChange = (m_hasInputValidationRuleError != value);

                m_hasInputValidationRuleError = value;

                // The notification goes through the question data's PropertyChanged, which reaches
                // the handler attached in the QuestionData setter and so re-runs the completeness
                // check with the error flag set.
                if (triggerChange && m_hasInputValidationRuleError)
                {
                    QuestionData.OnPropertyChanged("HasInputValidationRuleError");
                }
            }
        }
    }
}
