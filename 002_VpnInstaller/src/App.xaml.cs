/*
 * Runs the installer's WPF application. It relaunches itself elevated when it lacks admin rights,
 * and it stops unless the start info for APP_GUID reports IsStartedFirst. It then sets up a log
 * file next to the executable, a sender that uploads that file, the localized string sources, and
 * the main view model and window. On exit and on any unhandled exception it sends the log file.
 * The order matters because later steps and the exception handler use the logger created earlier.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows;
using Vpn.Common;
using Vpn.Common.Helpers;
using Vpn.Common.Helpers.Logging;
using Vpn.Common.UseCases.ApplicationSettings;
using Vpn.Common.UseCases.AppUpdate;
using Vpn.Common.UseCases.LogFileSender;
using Vpn.Installer.Models;
using Vpn.Installer.ViewModels;
using Vpn.Installer.Views;
using Wpf.Localization;
using Wpf.Properties;

namespace Vpn.Installer
{
    public partial class App : Application
    {
        private const string APP_GUID = "815D9E56-5D0E-4286-8041-C659EEAC4BFE";

        /// <summary>
        /// Held until OnExit disposes it, so it lasts the whole run.
        /// </summary>
        private IApplicationStartInfo _appStartInfo;

        private ILogger _logger;

        private ILogFileSender _logFileSender;

        private string _logFilePath;

        private MainViewModel _mainViewModel;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            if (!WindowsAdminHelper.CheckHasAdminRights())
            {
                // Starts an elevated copy from the executable in the base directory with no
                // arguments, then this process ends. Shutdown still raises OnExit while every
                // field is null, which is why OnExit uses null-conditional calls.
                WindowsAdminHelper.RunAsAdmin(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Vpn.Installer.exe"), "");
                Shutdown();
                return;
            }

            _appStartInfo = AppHelper.GetAppStartInfo(APP_GUID);
            if (!_appStartInfo.IsStartedFirst)
            {
                Current.Shutdown();
                return;
            }

            _logFileSender = new LogFileSender(
                "https://api.example/api/v2/desktop/log",
                WindowsSystemInfoHelper.GetMachineUuid()
            );

            // OnExit and the crash handler both upload this same path.
            _logFilePath = Path.Combine(AppHelper.GetAppExeDirectoryPath(), "installer.log");
            _logger = new Log4NetLoggerFactory().Create(
                "Vpn.Installer",
                AppHelper.GetAppVersionWithoutRevision(),
                _logFilePath
            );
            _logger.Info("Starting installer...");

            WindowsSystemInfoHelper.GetOsVersion();

            // Subscribed only after the logger exists, because the handler calls _logger without a
            // null check.
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;

            LocalizedStringsSource.Instance.AddResourceManager(new ResourceManager("Vpn.Installer.Properties.Resource", typeof(Vpn.Installer.Properties.Resource).Assembly));
            LocalizedStringsSource.Instance.AddResourceManager(new ResourceManager("Wpf.Properties.Resources", typeof(Resources).Assembly));
            // Fixes the UI culture to en-US at start; the two resource managers above supply the
            // strings for it.
            CultureChangeNotifier.Instance.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            // Installation starts from the default folder with all four settings flags set to
            // true.
            _mainViewModel = new MainViewModel(
                new InstallerImplementation(
                    new LatestAppUpdateProvider(),
                    new InstallationSettings(
                        PresetValues.DEFAULT_INSTALLATION_FOLDER_PATH,
                        true,
                        true,
                        true,
                        true
                    ),
                    _logger
                ),
                new AppSettingsFactory().CreateAppSettings()
            );
            new MainWindow(_mainViewModel).Show();

            _logger.Info("Started installer.");
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            _logger?.Info("Exiting installer...");

            _mainViewModel?.Exit();

            _logger?.Info("Exited installer.");

            // Sent after the final log entries so the uploaded file includes them.
            _logFileSender?.SendSilently(_logFilePath);

            _appStartInfo?.Dispose();
        }

        private void HandleUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            _logger.Fatal("Unhandled exception.", (Exception)e.ExceptionObject);
            _logFileSender?.SendSilently(_logFilePath);
        }
    }
}
