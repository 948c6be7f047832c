/*
 * Tests AppSettingsFactory against settings files written to the path the app reads; the test
 * assembly points that path into a fresh temporary folder for each run.
 */
using System.IO;
using Vpn.Common;
using Vpn.Common.UseCases.ApplicationSettings;
using Xunit;

namespace Vpn.Tests
{
    public sealed class AppSettingsTests
    {
        [Fact]
        public void CreateAppSettings_FallsBackToTheDefaultsForAnEmptySettingsFile()
        {
            // An empty file must not throw; the defaults apply, with en-US as the culture.
            WriteSettingsFile("");

            Assert.Equal("en-US", new AppSettingsFactory().CreateAppSettings().CultureSetting.SelectedCulture);
        }

        [Fact]
        public void FavoriteServers_CanBeRemovedWhileEnumerated()
        {
            // Two servers, both favorites, so the loop removes every entry while iterating; it
            // passes only if FavoriteServers tolerates removal during enumeration.
            WriteSettingsFile("{\"countries\":[{\"servers\":[{\"host\":\"a.example\"},{\"host\":\"b.example\"}]}]," +
                              "\"favorites\":[\"a.example\",\"b.example\"]}");
            var serversSettings = new AppSettingsFactory().CreateAppSettings().ServersSettings;

            foreach (var favoriteServer in serversSettings.FavoriteServers)
            {
                serversSettings.RemoveFavoriteServer(favoriteServer);
            }

            Assert.Empty(serversSettings.FavoriteServers);
        }

        private static void WriteSettingsFile(string settingsJson)
        {
            // The folder may not exist yet inside the fresh per-run data folder.
            Directory.CreateDirectory(Path.GetDirectoryName(PresetValues.APP_SETTINGS_FILE_PATH));
            File.WriteAllText(PresetValues.APP_SETTINGS_FILE_PATH, settingsJson);
        }
    }
}
