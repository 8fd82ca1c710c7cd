/*
 * Provides an integer spin control whose Value is a two-way-bindable dependency property, changed
 * by the buttons, the Up and Down keys, the mouse wheel or typing into the text box. Every write
 * to Value passes through the coerce callback, which clamps it to the constant range 0 to 10000. A
 * value that actually changes is pushed back into the text box by the change callback. The text
 * box therefore shows the committed Value, except while the user is typing, and losing focus
 * rewrites it from Value.
 */
namespace SoldaLix.Common
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// CustomNumericUpDown.xaml の相互作用ロジック
    /// </summary>
    public partial class CustomNumericUpDown : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Coercion runs before the change callback, so the callback fires only when the clamped
        /// result differs from the current value.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ValueProperty = System.Windows.DependencyProperty.Register(
            "Value",
            typeof(int),
            typeof(CustomNumericUpDown),
            new System.Windows.FrameworkPropertyMetadata(
                ((int)(0)),
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new System.Windows.PropertyChangedCallback(OnValueChanged),
                new System.Windows.CoerceValueCallback(OnCoerceValue)));

        public static readonly System.Windows.DependencyProperty MaximumProperty = System.Windows.DependencyProperty.Register(
            "Maximum",
            typeof(double),
            typeof(CustomNumericUpDown),
            new System.Windows.FrameworkPropertyMetadata(((double)(MaxValue))));

        public static readonly System.Windows.DependencyProperty MinimumProperty = System.Windows.DependencyProperty.Register(
            "Minimum",
            typeof(double),
            typeof(CustomNumericUpDown),
            new System.Windows.FrameworkPropertyMetadata(((double)(MinValue))));

        private const double MaxValue = 10000;

        private const double MinValue = 0;

        public CustomNumericUpDown()
        {
            this.InitializeComponent();
        }

        public int Value
        {
            get { return ((int)(base.GetValue(ValueProperty))); }
            set { base.SetValue(ValueProperty, value); }
        }

        public double Maximum
        {
            get { return ((double)(base.GetValue(MaximumProperty))); }
            set { base.SetValue(MaximumProperty, value); }
        }

        public double Minimum
        {
            get { return ((double)(base.GetValue(MinimumProperty))); }
            set { base.SetValue(MinimumProperty, value); }
        }

        private static void OnValueChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var instance = o as CustomNumericUpDown;
            instance.UpdateText();
        }

        /// <summary>
        /// Clamps with the MinValue and MaxValue constants, not the Minimum and Maximum properties,
        /// so 12000 becomes 10000 and -5 becomes 0.
        /// </summary>
        private static object OnCoerceValue(DependencyObject d, object baseValue)
        {
            double value = (int)baseValue;
            value = Math.Max(MinValue, Math.Min(MaxValue, value));
            return (int)value;
        }

        /// <summary>
        /// Maximum only gates the step here; coercion still caps the result at 10000 even if
        /// Maximum is set higher.
        /// </summary>
        private void ValuePlus(object sender, RoutedEventArgs e)
        {
            if (this.Value < this.Maximum)
            {
                this.Value++;
            }
        }

       private void ValueMinus(object sender, RoutedEventArgs e)
        {
            if (this.Value > this.Minimum)
            {
                this.Value--;
            }
        }

        private void UpdateText()
        {
            this.textBox1.Text = this.Value.ToString();
        }

        /// <summary>
        /// Steps from the text currently typed rather than from Value, so with Value 5 and text 7,
        /// Up sets Value to 8; unparsable text is ignored.
        /// </summary>
        private void TextPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                int value;
                if (int.TryParse(((TextBox)sender).Text, out value))
                {
                    value += e.Key == Key.Up ? 1 : -1;
                    this.Value = value;
                }
            }
        }

        /// <summary>
        /// Each wheel event moves the value by exactly one, whatever the size of Delta.
        /// </summary>
        private void TextMouseWheel(object sender, MouseWheelEventArgs e)
        {
            int value;
            if (int.TryParse(((TextBox)sender).Text, out value))
            {
                value += e.Delta > 0 ? 1 : -1;
                this.Value = value;
            }
        }

        /// <summary>
        /// UpdateText is called unconditionally because a coerced write that leaves Value unchanged
        /// fires no change callback: typing 20000 while Value is already 10000 would otherwise
        /// leave 20000 on screen, and unparsable text is also reverted here.
        /// </summary>
        private void TextLostFocus(object sender, RoutedEventArgs e)
        {
            int value;
            if (int.TryParse(((TextBox)sender).Text, out value))
            {
                if (this.Value != value)
                {
                    this.Value = value;
                }
            }

            this.UpdateText();
        }
    }
}
