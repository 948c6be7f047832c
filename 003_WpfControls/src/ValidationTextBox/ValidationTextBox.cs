namespace Wpf.Controls.ValidationTextBox
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;


    /// <summary>
    /// Textbox suporting placeholder and validation color
    /// </summary>
    public sealed class ValidationTextBox : TextBox
    {
        /// <summary>
        /// Relay property for the PlaceholderText dependency property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextProperty = DependencyProperty.Register(
            nameof(PlaceholderText),
            typeof(string),
            typeof(ValidationTextBox));

        /// <summary>
        /// Relay property for the PlaceholderTextColor dependency property.
        /// </summary>
        public static readonly DependencyProperty PlaceholderTextColorProperty = DependencyProperty.Register(
            nameof(PlaceholderTextColor),
            typeof(Brush),
            typeof(ValidationTextBox),
            new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Relay property for the IsTextValid dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTextValidProperty = DependencyProperty.Register(
            nameof(IsTextValid),
            typeof(bool),
            typeof(ValidationTextBox),
            new PropertyMetadata(true));

        /// <summary>
        /// Placeholder text block
        /// </summary>
        private TextBlock _placeholderTextBlock;

        /// <summary>
        /// Creates a new ValidationTextBox object.
        /// </summary>
        public ValidationTextBox()
        {
            // Placeholder visibility is set only when the control loads; before that the template
            // part may not exist, and a non-empty initial Text would otherwise leave the hint
            // drawn over it.
            this.Loaded += HandleLoaded;
        }

        /// <summary>
        /// Sets the default value override.
        /// </summary>
        static ValidationTextBox()
        {
            // Points the default style lookup at this type, so the theme style must supply a
            // template with a TextBlock named PART_PlaceholderTextBlock.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ValidationTextBox),
                new FrameworkPropertyMetadata(typeof(ValidationTextBox)));
        }

        /// <summary>
        /// Gets or sets the placeholder text.
        /// </summary>
        public string PlaceholderText
        {
            get => (string)this.GetValue(PlaceholderTextProperty);
            set => this.SetValue(PlaceholderTextProperty, value);
        }

        /// <summary>
        /// Gets or sets the placeholder text color.
        /// </summary>
        public Brush PlaceholderTextColor
        {
            get => (Brush)this.GetValue(PlaceholderTextColorProperty);
            set => this.SetValue(PlaceholderTextColorProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text is valid.
        /// </summary>
        public bool IsTextValid
        {
            get => (bool)this.GetValue(IsTextValidProperty);
            set => this.SetValue(IsTextValidProperty, value);
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The part is optional here, but every focus, text and load handler dereferences it
            // without a check, so a template lacking it throws a NullReferenceException.
            if (this.GetTemplateChild("PART_PlaceholderTextBlock") is TextBlock textBlock)
            {
                this._placeholderTextBlock = textBlock;
            }

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Call "OnGotFocus" just before raise the base event "GotFocus"
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // The GotFocus and GotKeyboardFocus overrides both hide the hint, and hiding twice
            // does no harm.
            this.OnGotFocus();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Call "OnGotFocus" just before raise the base event "GotKeyboardFocus"
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            this.OnGotFocus();
            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// Call "OnLostFocus" just before raise the base event "LostFocus"
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            this.OnLostFocus();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Call "OnLostFocus" just before raise the base event "LostKeyboardFocus"
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Focus loss shows the hint again only when the text is blank; typed text keeps it
            // hidden.
            this.OnLostFocus();
            base.OnLostKeyboardFocus(e);
        }

        /// <summary>
        /// Sets Focus to 'None' when 'Return' key is presssed
        /// </summary>
        /// <param name="e"><see cref="KeyEventArgs"/> instance containing the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return drops keyboard focus instead of inserting anything, which raises the
                // lost-focus path and may bring the hint back.
                Keyboard.ClearFocus();
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Called when the <see cref="TextBox.Text"/> property value changes.
        /// </summary>
        /// <param name="e"><see cref="TextChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Text set from code while unfocused, such as a binding clearing or filling the value,
            // would otherwise leave the hint hidden over an empty box or drawn over the text.
            // Before the template applies, HandleLoaded hides it instead.
            if (!this.IsKeyboardFocused)
            {
                this.OnLostFocus();

                if (this._placeholderTextBlock != null && !string.IsNullOrWhiteSpace(this.Text))
                {
                    this.OnGotFocus();
                }
            }
        }

        /// <summary>
        /// Called when the Text Box gets focuse. Hide the placeholder label.
        /// </summary>
        private void OnGotFocus()
        {
            this._placeholderTextBlock.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Called when the Text Box lost focuse. Show the placeholder label.
        /// </summary>
        private void OnLostFocus()
        {
            // Whitespace-only text counts as empty: it is cleared and the hint shown, so "   "
            // becomes "" once focus leaves.
            if (string.IsNullOrWhiteSpace(this.Text))
            {
                // Assigning Text raises OnTextChanged again; that nested pass sees empty text and
                // just shows the hint once more, so it ends there.
                this.Text = string.Empty;
                this._placeholderTextBlock.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Called when the control is loaded. Hides the placeholder label if there is text.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            // Null, empty and whitespace Text all leave the hint in its template state here.
            if (!string.IsNullOrWhiteSpace(this.Text))
            {
                this._placeholderTextBlock.Visibility = Visibility.Hidden;
            }
        }
    }
}
