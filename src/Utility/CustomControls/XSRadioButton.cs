using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Prideno.Source.Utility.CustomControls
{
    /// <summary>
    /// this class is used to fix the issue in WPF RadioButton
    /// you can regard this issue in the original class, 
    /// WPF won't update bound property unless the RadioButton is checked, 
    /// not turned off;
    /// </summary>
    class XSRadioButton : RadioButton
    {        
        /// <summary>
        /// Holds the first non-null IsChecked binding seen, so it can be reattached once the
        /// IsChecked binding is gone.
        /// </summary>
        BindingExpression m_isCheckedBinding;
        
        
        public XSRadioButton()
        {            
            this.Loaded += new RoutedEventHandler(XSRadioButton_Loaded);
        }

        // this function is used to deal with an UI problem with WPF's radio button
        // original CheckBox and RadioButton only update its checked property in OnCheck
        // function. That is to say, the binding source updated only when it's checked. 
        // Actually, we also need to set this property to false. In order to solve this 
        // problem, we need to force update the binding source when the property is changed. 

        // In order to do that, we create a function that returns the binding expression
        // of the checked status. Then, when clicked, we update the binding source. 
        public static BindingExpression GetIsCheckedBindingExpression(RadioButton radioButton)
        {
            // A plain RadioButton has no stored binding, so it yields only its current expression,
            // which may be null.
            if (radioButton is XSRadioButton)
            {
                return (radioButton as XSRadioButton).IsCheckedBindingExpression;
            }
            return radioButton.GetBindingExpression(RadioButton.IsCheckedProperty);
        }


        protected void XSRadioButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can run more than once; the setter keeps only the first non-null expression.
            IsCheckedBindingExpression = GetBindingExpression(RadioButton.IsCheckedProperty);
        }
        /// <summary>
        /// The base call is skipped, so the Checked event is not raised and this control does not
        /// uncheck other buttons in its group.
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)
        {
            // 事件不响应
        }
        /// <summary>
        /// The base call is skipped, so a click never sets IsChecked; the value comes only from the
        /// binding or from code.
        /// </summary>
        protected override void OnToggle()
        {
            // 简单类的事件不响应
        }


        /// <summary>
        /// 获取IsChecked属性的BindingExpression
        /// </summary>
        BindingExpression IsCheckedBindingExpression
        {
            get
            {

                BindingExpression bindingExpression = GetBindingExpression(RadioButton.IsCheckedProperty);
                // The IsChecked binding has been removed, so the stored Binding is set again
                // before returning.
                if (bindingExpression == null && m_isCheckedBinding != null)
                {
                    bindingExpression = SetBinding(RadioButton.IsCheckedProperty, m_isCheckedBinding.ParentBinding) as BindingExpression;
                }

                return bindingExpression;
            }
            set
            {
                if (m_isCheckedBinding == null && value != null)
                {
                    m_isCheckedBinding = value;
                }
            }
        }
    }
}
