namespace Wpf.Controls.RoundCornerButton
{
    using System.Windows;
    using System.Windows.Media;


    /// <summary>
    /// Round corner button control
    /// </summary>
    public sealed class RoundCornerButton : OnMouseUpClickButton
    {
        /// <summary>
        /// Relay property for the CornerRadiusProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius),
            typeof(double),
            typeof(RoundCornerButton),
            new PropertyMetadata(5d));

        /// <summary>
        /// Relay property for the MouseOverBackgroundProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register(
            nameof(MouseOverBackground),
            typeof(Brush),
            typeof(RoundCornerButton),
            new PropertyMetadata(Brushes.LightGray));

        /// <summary>
        /// Relay property for the MouseOverBorderBrushProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty MouseOverBorderBrushProperty = DependencyProperty.Register(
            nameof(MouseOverBorderBrush),
            typeof(Brush),
            typeof(RoundCornerButton),
            new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Relay property for the MousePressedBackgroundProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty MousePressedBackgroundProperty = DependencyProperty.Register(
            nameof(MousePressedBackground),
            typeof(Brush),
            typeof(RoundCornerButton),
            new PropertyMetadata(Brushes.LightGray));

        /// <summary>
        /// Relay property for the MousePressedBorderBrushProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty MousePressedBorderBrushProperty = DependencyProperty.Register(
            nameof(MousePressedBorderBrush),
            typeof(Brush),
            typeof(RoundCornerButton),
            new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Relay property for the DisabledBackgroundProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty DisabledBackgroundProperty = DependencyProperty.Register(
            nameof(DisabledBackground),
            typeof(Brush),
            typeof(RoundCornerButton),
            new PropertyMetadata(Brushes.LightGray));

        /// <summary>
        /// Relay property for the DisabledBorderBrushProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty DisabledBorderBrushProperty = DependencyProperty.Register(
            nameof(DisabledBorderBrush),
            typeof(Brush),
            typeof(RoundCornerButton),
            new PropertyMetadata(Brushes.Transparent));

        /// <summary>
        /// Sets the key to reference the style for this control.
        /// </summary>
        static RoundCornerButton()
        {
            // The hover, pressed and disabled brushes act only through the theme style registered
            // under this key; the class itself never reads them.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RoundCornerButton),
                new FrameworkPropertyMetadata(typeof(RoundCornerButton)));
        }

        /// <summary>
        /// Gets or sets the corner radius.
        /// </summary>
        public double CornerRadius
        {
            // Defaults to 5 device-independent units, while RoundCornerWindow defaults to 10.
            get => (double)this.GetValue(CornerRadiusProperty);
            set => this.SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Gets or sets the mouse over background.
        /// </summary>
        public Brush MouseOverBackground
        {
            // Defaults to LightGray, the same as MousePressedBackground and DisabledBackground, so
            // by default the hover, pressed and disabled states look alike until callers set
            // distinct brushes.
            get => (Brush)this.GetValue(MouseOverBackgroundProperty);
            set => this.SetValue(MouseOverBackgroundProperty, value);
        }

        /// <summary>
        /// Gets or sets the mouse over border brush.
        /// </summary>
        public Brush MouseOverBorderBrush
        {
            // Defaults to Transparent, like the pressed and disabled border brushes, so by default
            // no border appears in any of these states.
            get => (Brush)this.GetValue(MouseOverBorderBrushProperty);
            set => this.SetValue(MouseOverBorderBrushProperty, value);
        }

        /// <summary>
        /// Gets or sets the mouse pressed background.
        /// </summary>
        public Brush MousePressedBackground
        {
            // Defaults to LightGray. Set it apart from MouseOverBackground if a press should look
            // different from a hover.
            get => (Brush)this.GetValue(MousePressedBackgroundProperty);
            set => this.SetValue(MousePressedBackgroundProperty, value);
        }

        /// <summary>
        /// Gets or sets the mouse pressed border brush.
        /// </summary>
        public Brush MousePressedBorderBrush
        {
            // Defaults to Transparent, so pressing shows no border unless a brush is supplied.
            get => (Brush)this.GetValue(MousePressedBorderBrushProperty);
            set => this.SetValue(MousePressedBorderBrushProperty, value);
        }

        /// <summary>
        /// Gets or sets the disabled background.
        /// </summary>
        public Brush DisabledBackground
        {
            // Defaults to LightGray. Whether it is used while IsEnabled is false depends on the
            // style triggers.
            get => (Brush)this.GetValue(DisabledBackgroundProperty);
            set => this.SetValue(DisabledBackgroundProperty, value);
        }

        /// <summary>
        /// Gets or sets the disabled border brush.
        /// </summary>
        public Brush DisabledBorderBrush
        {
            // Defaults to Transparent. The default Brushes values are shared frozen instances, so
            // callers should assign a new brush rather than try to change these.
            get => (Brush)this.GetValue(DisabledBorderBrushProperty);
            set => this.SetValue(DisabledBorderBrushProperty, value);
        }
    }
}
