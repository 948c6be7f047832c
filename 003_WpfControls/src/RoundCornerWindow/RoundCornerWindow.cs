namespace Wpf.Controls.RoundCornerWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;


    /// <summary>
    /// Round corner window.
    /// </summary>
    public class RoundCornerWindow : Window
    {
        /// <summary>
        /// Relay property for the CornerRadiusProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius),
            typeof(double),
            typeof(RoundCornerWindow),
            new PropertyMetadata(10d));

        /// <summary>
        /// Sets the key to reference the style for this control.
        /// </summary>
        static RoundCornerWindow()
        {
            // The window's look, including the rounded corners and caption buttons, comes from the
            // theme style registered under this type key.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RoundCornerWindow),
                new FrameworkPropertyMetadata(typeof(RoundCornerWindow)));
        }

        /// <summary>
        /// Gets or sets the corner radius.
        /// </summary>
        public double CornerRadius
        {
            get => (double)this.GetValue(CornerRadiusProperty);
            set => this.SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Drags the window while the left mouse button is pressed.
        /// </summary>
        /// <param name="e"><see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // This is checked on each press, so changing IsDraggable applies to the next click. It
            // is a plain CLR property and cannot be bound or styled.
            if (this.IsDraggable)
            {
                try
                {
                    // DragMove throws InvalidOperationException when the left button is no longer
                    // down, for example after a fast click; any exception is swallowed so a click
                    // never breaks the window.
                    this.DragMove();
                }
                catch
                {
                    // Nothing to do.
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the windon can be drag when left mouse button is pressed.
        /// </summary>
        public bool IsDraggable { get; set; } = true;

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Both caption buttons are optional template parts; when one is missing its action is
            // simply unavailable.
            if (this.GetTemplateChild("PART_MinimizeButton") is Button minimizeButton)
            {
                // The handler is attached on each template application and is never detached, so a
                // template applied again to the same button instance adds a second subscription.
                minimizeButton.Click += OnMinimizeButtonClick;
            }

            if (this.GetTemplateChild("PART_CloseButton") is Button closeButton)
            {
                closeButton.Click += OnCloseButtonClick;
            }

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Close window if close button is pressed.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            // Close raises the normal Closing event, so owners can still cancel it.
            this.Close();
        }

        /// <summary>
        /// Minimize window if minimize button is pressed.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
    }
}
