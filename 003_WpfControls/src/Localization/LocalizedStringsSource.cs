namespace Wpf.Localization
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Resources;


    /// <summary>
    /// Source of localized strings for bindings: {Binding [Key], Source={x:Static loc:LocalizedStringsSource.Instance}}.
    /// </summary>
    public sealed class LocalizedStringsSource : INotifyPropertyChanged
    {
        /// <summary>
        /// Resource managers, asked in the order they were added.
        /// </summary>
        private readonly List<ResourceManager> _resourceManagers = new List<ResourceManager>();

        /// <summary>
        /// Creates the single instance, which refreshes every bound string when the culture changes.
        /// </summary>
        private LocalizedStringsSource()
        {
            // "Item[]" is the name WPF listens to for a change of every indexer value.
            CultureChangeNotifier.Instance.CultureChanged +=
                () => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static LocalizedStringsSource Instance { get; } = new LocalizedStringsSource();

        /// <summary>
        /// Raised for the indexer when the culture changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the string for the current culture from the first resource manager that has the key.
        /// </summary>
        /// <param name="key">Resource key</param>
        public string this[string key]
        {
            get
            {
                foreach (var resourceManager in this._resourceManagers)
                {
                    var value = resourceManager.GetString(key, CultureChangeNotifier.Instance.CurrentCulture);
                    if (value != null)
                    {
                        return value;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Adds a resource manager to look strings up in.
        /// </summary>
        /// <param name="resourceManager">Resource manager</param>
        public void AddResourceManager(ResourceManager resourceManager)
        {
            this._resourceManagers.Add(resourceManager);
        }
    }
}
