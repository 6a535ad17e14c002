// Stand-in for Xceed.Wpf.Toolkit.DecimalUpDown (Extended.Wpf.Toolkit): a text box for a decimal
// Value kept inside Minimum..Maximum; Text is Value written with FormatString, typing a number sets
// Value, the Up/Down keys step it by Increment, and ValueChanged reports each change.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public class DecimalUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal?), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ValorAlterado, CoercaoValor));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(decimal.MinValue, LimiteAlterado));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(decimal.MaxValue, LimiteAlterado));
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
            "Increment", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(1m));
        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register(
            "FormatString", typeof(string), typeof(DecimalUpDown), new PropertyMetadata(string.Empty, FormatoAlterado));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, TextoAlterado));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(DecimalUpDown));

        private bool sincronizando;

        public DecimalUpDown()
        {
            FrameworkElementFactory caixa = new FrameworkElementFactory(typeof(TextBox));
            caixa.SetBinding(TextBox.TextProperty, new Binding("Text")
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.LostFocus
            });
            caixa.SetValue(TextBox.HorizontalContentAlignmentProperty, HorizontalAlignment.Right);
            // The template is one right-aligned TextBox with no spin buttons and no mouse-wheel
            // stepping, unlike the Xceed control, whose template holds a ButtonSpinner; in this
            // stub only the Up and Down keys step Value.
            Template = new ControlTemplate(typeof(DecimalUpDown)) { VisualTree = caixa };
            Focusable = false;
            PreviewKeyDown += AoTeclar;
        }

        public decimal? Value
        {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal? Minimum
        {
            get { return (decimal?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public decimal? Maximum
        {
            get { return (decimal?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public decimal? Increment
        {
            get { return (decimal?)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        public string FormatString
        {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static object CoercaoValor(DependencyObject d, object valor)
        {
            DecimalUpDown c = (DecimalUpDown)d;
            decimal? v = (decimal?)valor;
            if (!v.HasValue) return null;
            if (c.Minimum.HasValue && v.Value < c.Minimum.Value) return c.Minimum.Value;
            if (c.Maximum.HasValue && v.Value > c.Maximum.Value) return c.Maximum.Value;
            return v;
        }

        private static void ValorAlterado(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DecimalUpDown c = (DecimalUpDown)d;
            c.EscreveTexto();
            c.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        private static void LimiteAlterado(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            d.CoerceValue(ValueProperty);

        private static void FormatoAlterado(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((DecimalUpDown)d).EscreveTexto();

        private void EscreveTexto()
        {
            if (sincronizando) return;
            sincronizando = true;
            Text = Value.HasValue ? Value.Value.ToString(FormatString, CultureInfo.CurrentCulture) : string.Empty;
            sincronizando = false;
        }

        /// <summary>
        /// Typed text becomes Value when it reads as a number; otherwise the text goes back to the
        /// current Value.
        /// </summary>
        private static void TextoAlterado(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DecimalUpDown c = (DecimalUpDown)d;
            if (c.sincronizando) return;
            string s = (string)e.NewValue;
            c.sincronizando = true;
            if (string.IsNullOrWhiteSpace(s))
                c.Value = null;
            else if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out decimal v))
                c.Value = v;
            c.sincronizando = false;
            c.EscreveTexto();
        }

        private void AoTeclar(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Up && e.Key != Key.Down) return;
            if (e.OriginalSource is TextBox caixa)
                caixa.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            decimal passo = Increment ?? 1m;
            Value = (Value ?? 0m) + (e.Key == Key.Up ? passo : -passo);
            e.Handled = true;
        }
    }
}
