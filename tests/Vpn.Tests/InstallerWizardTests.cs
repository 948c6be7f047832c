/*
 * Drives the installer wizard through its view models without a window: language choice,
 * initialization against an update provider, the start screen's navigation, a failing installation
 * and the finish screen. Each test builds a MainViewModel the way the app does, with a unique
 * temporary installation folder and log file. It then moves from screen to screen by executing
 * commands and awaiting the async steps. FixedAppUpdateProvider returns version 2.0.0 with a
 * chosen download URL, so the archive download goes to a local server or to a port with nothing
 * behind it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Vpn.Common.Helpers.Logging;
using Vpn.Common.UseCases.ApplicationSettings;
using Vpn.Common.UseCases.AppUpdate;
using Vpn.Installer.Models;
using Vpn.Installer.ViewModels;
using Wpf.Localization;
using Xunit;

namespace Vpn.Tests
{
    public sealed class InstallerWizardTests
    {
        [Fact]
        public void Language_PickingRussianSwitchesTheCulture_NextOpensInitialization()
        {
            // The first screen is language selection, with the culture reset to en-US by
            // CreateMainViewModel.
            var mainViewModel = CreateMainViewModel(new LatestAppUpdateProvider());
            var languageSelection = Assert.IsType<LanguageSelectionStateViewModel>(mainViewModel.State);

            // Selecting an item switches the process culture at once and clears the other items'
            // selection, as the next two asserts check.
            languageSelection.AvailableLanguages.Single(x => x.Language == "Русский").IsSelected = true;

            Assert.Equal("ru-RU", CultureInfo.CurrentUICulture.Name);
            Assert.False(languageSelection.AvailableLanguages.Single(x => x.Language == "English").IsSelected);

            languageSelection.NextCommand.Execute(null);

            Assert.IsType<InitializationStateViewModel>(mainViewModel.State);
        }

        [Fact]
        public async Task Initialization_OpensTheFailedScreenWithoutAVersion_AndTheStartScreenWithOne()
        {
            // The update host doesn't resolve here.
            var failedMainViewModel = await CreateInitializedMainViewModelAsync(new LatestAppUpdateProvider());
            // Without a version to install, initialization ends on the failed screen.
            Assert.IsType<FailedInitializationStateViewModel>(failedMainViewModel.State);

            // With a version available, initialization reaches the start screen even though no
            // server listens at the URL on port 1.
            var mainViewModel = await CreateInitializedMainViewModelAsync(new FixedAppUpdateProvider("http://127.0.0.1:1/"));
            Assert.IsType<StartStateViewModel>(mainViewModel.State);
        }

        [Fact]
        public async Task Start_CommandsOpenTheirScreens_BackReturnsToANewStart()
        {
            var mainViewModel = await CreateInitializedMainViewModelAsync(new FixedAppUpdateProvider("http://127.0.0.1:1/"));
            var start = Assert.IsType<StartStateViewModel>(mainViewModel.State);

            start.TermsOfServiceCommand.Execute(null);
            Assert.IsType<TermsOfServiceStateViewModel>(mainViewModel.State).BackCommand.Execute(null);
            var newStart = Assert.IsType<StartStateViewModel>(mainViewModel.State);
            // Back builds a new start screen instead of restoring the old one.
            Assert.NotSame(start, newStart);

            newStart.PrivacyPolicyCommand.Execute(null);
            Assert.IsType<PrivacyPolicyStateViewModel>(mainViewModel.State).BackCommand.Execute(null);

            Assert.IsType<StartStateViewModel>(mainViewModel.State).InstallCommand.Execute(null);
            // Install moves straight to the installation screen with the settings given in
            // CreateMainViewModel.
            Assert.IsType<InstallationStateViewModel>(mainViewModel.State);
        }

        [Fact]
        public async Task Installation_FailsOnAMissingArchive_AndRejectsInvalidSettings()
        {
            // The server answers 404 to the archive request, which the installer reports as
            // ArchiveDownloadFailed.
            using (var server = new LocalHttpServer(404))
            {
                var mainViewModel = await CreateInitializedMainViewModelAsync(new FixedAppUpdateProvider(server.Url));
                ((StartStateViewModel)mainViewModel.State).InstallCommand.Execute(null);
                var installation = (InstallationStateViewModel)mainViewModel.State;

                // Awaiting the installation lets the status checks below see its final state.
                await installation.InstallAsync();

                Assert.Equal(InstallationStatus.ArchiveDownloadFailed, mainViewModel.Installer.InstallationStatus);
                // The message is English because CreateMainViewModel set en-US.
                Assert.Equal("Installation error: failed to download the installation files.", installation.InstallationStatus);
                Assert.True(installation.HasInstallationError);
                Assert.False(installation.IsInstallationInProgress);

                // The setter validates its value: null throws ArgumentNullException, and a drive
                // root such as / or C:\ throws ArgumentException.
                Assert.Throws<ArgumentNullException>(() => mainViewModel.Installer.InstallationSettings = null);
                Assert.Throws<ArgumentException>(() => mainViewModel.Installer.InstallationSettings =
                    new InstallationSettings(Path.GetPathRoot(Path.GetTempPath()), false, false, false, false));
            }
        }

        [Fact]
        public void Finish_StoresTheCultureInEffectInTheAppSettings()
        {
            var mainViewModel = CreateMainViewModel(new LatestAppUpdateProvider());
            // Switched after the main view model exists, so only the finish screen can have stored
            // ru-RU.
            CultureChangeNotifier.Instance.CurrentCulture = new CultureInfo("ru-RU");

            mainViewModel.State = new SuccessfulFinishStateViewModel(mainViewModel);

            // A new factory reads the settings file again, so this passes only if the finish
            // screen's value reached the file.
            Assert.Equal("ru-RU", new AppSettingsFactory().CreateAppSettings().CultureSetting.SelectedCulture);
        }

        /// <summary>
        /// Joined as App.xaml.cs joins them, with choices that neither launch an app nor close the
        /// installer.
        /// </summary>
        private static MainViewModel CreateMainViewModel(ILatestAppUpdateProvider latestAppUpdateProvider)
        {
            // Resets the process-wide culture, since an earlier test may have left ru-RU in place.
            CultureChangeNotifier.Instance.CurrentCulture = new CultureInfo("en-US");
            // A unique folder for each test, with the log file beside it: the same path with .log
            // appended.
            var temporaryFolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var logger = new Log4NetLoggerFactory().Create("Vpn.Installer", "1.0.0", temporaryFolderPath + ".log");

            // The app settings come from the per-run data folder, so tests in one run share them.
            return new MainViewModel(
                new InstallerImplementation(
                    latestAppUpdateProvider,
                    new InstallationSettings(temporaryFolderPath, false, false, false, false),
                    logger),
                new AppSettingsFactory().CreateAppSettings());
        }

        private static async Task<MainViewModel> CreateInitializedMainViewModelAsync(ILatestAppUpdateProvider latestAppUpdateProvider)
        {
            var mainViewModel = CreateMainViewModel(latestAppUpdateProvider);
            ((LanguageSelectionStateViewModel)mainViewModel.State).NextCommand.Execute(null);
            // Awaits the fetch of the latest version; afterwards State is the start screen or the
            // failed screen.
            await ((InitializationStateViewModel)mainViewModel.State).InitializeAsync();

            return mainViewModel;
        }

        private sealed class FixedAppUpdateProvider : ILatestAppUpdateProvider
        {
            private readonly string _downloadUrl;

            public FixedAppUpdateProvider(string downloadUrl)
            {
                _downloadUrl = downloadUrl;
            }

            public Task<AppVersionInfo> GetLatestUpdateAsync()
            {
                // Round-tripped through JSON with camelCase names, so AppVersionInfo is filled
                // through its JSON mapping rather than a constructor or setters.
                return Task.FromResult(JsonConvert.DeserializeObject<AppVersionInfo>(
                    JsonConvert.SerializeObject(new { versionCode = "2.0.0", downloadUrl = _downloadUrl })));
            }
        }
    }
}
