namespace Wpf.Localization
{
    using System;
    using System.Globalization;


    /// <summary>
    /// Holds the culture of the user interface and tells its listeners when it changes.
    /// </summary>
    public sealed class CultureChangeNotifier
    {
        /// <summary>
        /// The current culture.
        /// </summary>
        private CultureInfo _currentCulture = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static CultureChangeNotifier Instance { get; } = new CultureChangeNotifier();

        /// <summary>
        /// Raised after the current culture is set.
        /// </summary>
        public event Action CultureChanged;

        /// <summary>
        /// Gets or sets the culture of the user interface.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get => this._currentCulture;
            set
            {
                this._currentCulture = value;

                // Resource lookups without an explicit culture, and new threads, follow it too.
                CultureInfo.CurrentUICulture = value;
                CultureInfo.CurrentCulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentCulture = value;

                this.CultureChanged?.Invoke();
            }
        }
    }
}
