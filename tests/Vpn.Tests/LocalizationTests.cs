/*
 * Checks that switching CultureChangeNotifier's culture changes the strings LocalizedStringsSource
 * returns and raises the indexer notification that WPF bindings refresh on. The resource manager
 * it registers reads the Wpf.Controls neutral and ru-RU resources after copying them to a
 * temporary folder as .resources files.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using Wpf.Localization;
using Xunit;

namespace Vpn.Tests
{
    public sealed class LocalizationTests
    {
        [Fact]
        public void SwitchingCulture_SwitchesTheCaptionsAndRefreshesTheBindings()
        {
            // The source is a process-wide singleton, so every run of this test adds another
            // manager; lookups stop at the first one that has the key.
            LocalizedStringsSource.Instance.AddResourceManager(CreateWpfControlsResourceManager());
            var changedProperties = new List<string>();
            LocalizedStringsSource.Instance.PropertyChanged += (sender, args) => changedProperties.Add(args.PropertyName);

            // Setting the culture updates CultureInfo.CurrentUICulture and raises CultureChanged,
            // which LocalizedStringsSource turns into an Item[] change.
            CultureChangeNotifier.Instance.CurrentCulture = new CultureInfo("ru-RU");

            // The Russian caption for the Next key comes from the ru-RU resources.
            Assert.Equal("Далее", LocalizedStringsSource.Instance["Next"]);
            Assert.Equal("ru-RU", CultureInfo.CurrentUICulture.Name);
            Assert.Contains("Item[]", changedProperties);

            CultureChangeNotifier.Instance.CurrentCulture = new CultureInfo("en-US");

            // Switching back to en-US restores the neutral caption and leaves the process culture
            // as other tests expect.
            Assert.Equal("Next", LocalizedStringsSource.Instance["Next"]);
        }

        /// <summary>
        /// Wpf.Controls' own resources, read from files: an assembly-based ResourceManager reads the
        /// assembly's ThemeInfo attribute, whose WPF type can't load here.
        /// </summary>
        private static ResourceManager CreateWpfControlsResourceManager()
        {
            var assembly = typeof(Wpf.Properties.Resources).Assembly;
            // The ru-RU satellite assembly sits in a ru-RU subfolder beside the main assembly.
            var satelliteAssembly = Assembly.LoadFile(
                Path.Combine(Path.GetDirectoryName(assembly.Location), "ru-RU", "Wpf.Controls.resources.dll"));
            var resourcesFolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(resourcesFolderPath);

            // File names follow the file-based ResourceManager's pattern: the base name plus
            // .resources, with .ru-RU inserted for that culture.
            var resources = new[]
            {
                (assembly, "Wpf.Properties.Resources.resources"),
                (satelliteAssembly, "Wpf.Properties.Resources.ru-RU.resources")
            };
            foreach (var (source, name) in resources)
            {
                using (var file = File.Create(Path.Combine(resourcesFolderPath, name)))
                {
                    source.GetManifestResourceStream(name).CopyTo(file);
                }
            }

            // A null ResourceSet type selects the default reader for .resources files.
            return ResourceManager.CreateFileBasedResourceManager("Wpf.Properties.Resources", resourcesFolderPath, null);
        }
    }
}
