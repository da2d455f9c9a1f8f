/*
 * Radio button with an extra bindable IsActive flag that defaults to false, and whose default
 * style is looked up by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelviTix
{
    public class ExtendedRadioButton : RadioButton
    {
        public static readonly DependencyProperty IsActiveProperty
        = DependencyProperty.Register("IsActive", typeof(bool), typeof(ExtendedRadioButton),
            new UIPropertyMetadata(false, OnIsActiveChanged));

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newIsActive = (bool)e.NewValue;

            ExtendedRadioButton radioButton = d as ExtendedRadioButton;
            if (radioButton != null)
            {
                radioButton.IsActive = newIsActive;
            }

        }
        /// <summary>
        /// Overriding the style key makes WPF look for a style keyed by this type; without it, the
        /// base RadioButton style would apply.
        /// </summary>
        static ExtendedRadioButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExtendedRadioButton), new FrameworkPropertyMetadata(typeof(ExtendedRadioButton)));
        }
        /// <summary>
        /// CLR wrapper over IsActiveProperty; bindings and styles set the dependency property
        /// directly, not through this wrapper.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }
}
