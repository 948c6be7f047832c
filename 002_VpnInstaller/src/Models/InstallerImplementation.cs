/*
 * Installs the VPN application as a staged pipeline driven by a status field. InitializeAsync
 * fetches the latest version info and moves the status from NonInitialized to ReadyToInstall.
 * InstallAsync then runs its stages in order: it downloads the archive to a temp file, removes any
 * registered old app and the two Windows services, prepares the target folder and extracts the
 * archive. Last, it runs the setup executable and installs and starts the services. A stage that
 * throws sets its own failure status and ends the run, and every status or progress change raises
 * an event. Dispose deletes the temp archive and, depending on the failure, the bin folder or a
 * root folder this run created.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Sentry;
using Vpn.Common;
using Vpn.Common.Helpers;
using Vpn.Common.Helpers.Logging;
using Vpn.Common.UseCases.AppUpdate;

namespace Vpn.Installer.Models
{
    internal class InstallerImplementation : IInstaller
    {
        private const string BootServiceName = "VpnBootService";
        private const string LoggingServiceName = "VpnLogger";
        private const string VpnConfigurationProfile = "vpn-service.example";
        /// <summary>
        /// Exit code that the setup executable's status command returns once the app is running;
        /// WaitForAppToStart polls until it sees it.
        /// </summary>
        private const int AppStartedExitCode = 3;

        private readonly ILatestAppUpdateProvider _latestAppUpdateProvider;
        private InstallationSettings _installationSettings;
        private readonly ILogger _logger;
        /// <summary>
        /// Snapshot taken when InstallAsync starts, so assigning a new settings object mid-run does
        /// not change the folder used by later stages or by Dispose.
        /// </summary>
        private InstallationSettings _selectedInstallationSettings;

        private InstallationStatus _installationStatus;
        private double _installationProgress;
        private bool _isDisposed;

        private AppVersionInfo _latestVersionInfo;
        private string _downloadedArchivePath;
        /// <summary>
        /// Set only when the target folder did not exist before PrepareAppDirectoryAsync; Dispose
        /// removes the root folder on failure only when this is true, so a folder that existed
        /// beforehand is left in place.
        /// </summary>
        private bool _isInstallationDirectoryNewlyCreated;
        /// <summary>
        /// Set in PrepareAppDirectoryAsync and null before it: for folder F and version V this is
        /// F\V, and the common folder below is F\Common.
        /// </summary>
        private string _appBinFolderPath;
        private string _appCommonBinFolderPath;

        /// <summary>
        /// The settings field is assigned directly here, so these settings do not go through
        /// ValidateSettings; only later assignments through the property do.
        /// </summary>
        public InstallerImplementation(ILatestAppUpdateProvider latestAppUpdateProvider, InstallationSettings installationSettings, ILogger logger)
        {
            _latestAppUpdateProvider = latestAppUpdateProvider;
            _installationSettings = installationSettings;
            _logger = logger;
        }

        public InstallationSettings InstallationSettings
        {
            get => _installationSettings;
            set
            {
                // ValidateSettings throws before the assignment, so a rejected value leaves the
                // previous settings in place.
                ValidateSettings(value);
                _installationSettings = value;
            }
        }

        public InstallationStatus InstallationStatus
        {
            get => _installationStatus;
            private set
            {
                // The event fires only on a real change, so setting the same status twice raises
                // it once.
                if (_installationStatus != value)
                {
                    _installationStatus = value;
                    // Stages set the status inside Task.Run and after ConfigureAwait(false), so
                    // handlers can run on a thread-pool thread rather than the caller's.
                    InstallationStatusChanged?.Invoke();
                }
            }
        }

        public double InstallationProgress
        {
            get => _installationProgress;
            private set
            {
                // Progress is per stage, not overall: the uninstall and install stages each climb
                // to 1.0 from their own start, so the value drops when a new stage begins.
                if (!_installationProgress.Equals(value))
                {
                    _installationProgress = value;
                    InstallationProgressChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// True only for the four in-progress statuses; ReadyToInstall, Completed and every failure
        /// status give false.
        /// </summary>
        public bool IsBusy => InstallationStatus == InstallationStatus.DownloadingArchive
                              || InstallationStatus == InstallationStatus.UninstallingOldApp
                              || InstallationStatus == InstallationStatus.ExtractingArchive
                              || InstallationStatus == InstallationStatus.Installing;

        /// <summary>
        /// Covers all six failure statuses, including detection failure before any install step;
        /// Dispose relies on this to decide on cleanup.
        /// </summary>
        public bool IsInstallationFailed => InstallationStatus == InstallationStatus.LatestVersionAppDetectionFailed
                                            || InstallationStatus == InstallationStatus.ArchiveDownloadFailed
                                            || InstallationStatus == InstallationStatus.UninstallingOldAppFailed
                                            || InstallationStatus == InstallationStatus.AppRootDirectoryCreationFailed
                                            || InstallationStatus == InstallationStatus.ArchiveExtractionFailed
                                            || InstallationStatus == InstallationStatus.InstallationFailed;

        public bool IsInstalledApplicationLaunched { get; private set; }

        public async Task InitializeAsync()
        {
            // Runs once: any status other than NonInitialized makes this a no-op, including a
            // previous detection failure, so this instance cannot retry detection.
            if (InstallationStatus != InstallationStatus.NonInitialized)
                return;

            try
            {
                _logger.Info("Initializing installer...");
                _latestVersionInfo = await _latestAppUpdateProvider.GetLatestUpdateAsync().ConfigureAwait(false);
                _logger.Info("Initialized installer.");
                InstallationStatus = InstallationStatus.ReadyToInstall;
            }
            catch (Exception e)
            {
                _logger.Error("Failed to initialize installer.", e);
                InstallationStatus = InstallationStatus.LatestVersionAppDetectionFailed;
            }
        }

        public async Task InstallAsync()
        {
            // Proceeds only from ReadyToInstall; once a stage fails, the status stays at a failure
            // value and later calls return at once.
            if (InstallationStatus != InstallationStatus.ReadyToInstall)
                return;

            _selectedInstallationSettings = _installationSettings;
            _logger.Info("Starting installation...");

            // Each stage has its own catch that records a stage-specific failure status and
            // returns, so no later stage runs after a failure.
            try
            {
                await DownloadArchiveAsync();
            }
            catch (Exception e)
            {
                InstallationStatus = InstallationStatus.ArchiveDownloadFailed;
                _logger.Error("Archive download failed.", e);
                return;
            }

            try
            {
                await UninstallOldAppIfRequiredAsync();
            }
            catch (Exception e)
            {
                InstallationStatus = InstallationStatus.UninstallingOldAppFailed;
                _logger.Error("Failed to uninstall old app.", e);
                return;
            }

            try
            {
                await PrepareAppDirectoryAsync();
            }
            catch (Exception e)
            {
                InstallationStatus = InstallationStatus.AppRootDirectoryCreationFailed;
                _logger.Error("Failed to prepare app root directory.", e);
                return;
            }

            try
            {
                await ExtractArchiveAsync();
            }
            catch (Exception e)
            {
                InstallationStatus = InstallationStatus.ArchiveExtractionFailed;
                _logger.Error("Archive extraction failed.", e);
                return;
            }

            try
            {
                await InstallAppAsync();
            }
            catch (Exception e)
            {
                // Only this stage rolls back the services, because InstallAppAsync may already
                // have installed or started them before it threw.
                InstallationStatus = InstallationStatus.InstallationFailed;

                StopBootServiceIfRequired();
                UninstallBootServiceIfRequired();

                StopLoggingServiceIfRequired();
                UninstallLoggingServiceIfRequired();

                // Besides the local log, this failure is also reported to Sentry as a message.
                SentrySdk.CaptureMessage("App installation failed.");
                _logger.Error("App installation failed.", e);
            }
        }

        public void LaunchApp()
        {
            // Launches only after Completed, and only once per instance.
            if (InstallationStatus != InstallationStatus.Completed || IsInstalledApplicationLaunched)
                return;

            _logger.Info("Launching installed app...");
            WindowsAdminHelper.RunExeAsCurrentUser(Path.Combine(_appBinFolderPath, "Vpn.Client.Launcher.exe"));
            IsInstalledApplicationLaunched = true;
            _logger.Info("Launched installed app.");
        }

        private async Task DownloadArchiveAsync()
        {
            _logger.Info("Downloading installation archive...");
            InstallationStatus = InstallationStatus.DownloadingArchive;
            // Fetches the version info again, overwriting the one from InitializeAsync; this info
            // also names the bin folder and the version file later.
            _latestVersionInfo = await _latestAppUpdateProvider.GetLatestUpdateAsync();
            // Temp file named by a new GUID with no extension; Dispose deletes it.
            _downloadedArchivePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            await HttpClientExtensions.DownloadFileAsync(HttpClient.Instance, _latestVersionInfo.DownloadUrl,
                _downloadedArchivePath, x => InstallationProgress = x);
            _logger.Info("Downloaded installation archive.");
        }

        private async Task UninstallOldAppIfRequiredAsync()
        {
            // Runs on the thread pool because it waits on external processes and service
            // operations.
            await Task.Run(() =>
            {
                InstallationStatus = InstallationStatus.UninstallingOldApp;
                InstallationProgress = 0.2;

                // Null means no registered previous install; the process step is then skipped, but
                // the services are still cleaned below.
                var registryInfo = AppRegistryHelper.GetAppRegistryInfo();
                if (registryInfo != null)
                {
                    _logger.Info("Uninstalling old app...");
                    // Runs the old app's own setup executable with the uninstall flag and waits
                    // for it; a nonzero exit code becomes UninstallingOldAppFailed in
                    // InstallAsync.
                    using var proc =
                        WindowsProcessHelper.StartDetachedProcess(Path.Combine(registryInfo.AppBinFolderPath, "Vpn.Setup.exe"),
                            CmdFlags.Uninstall);

                    proc.WaitForExit();

                    if (proc.ExitCode != 0)
                    {
                        throw new Exception("Old app uninstallation failed.");
                    }

                    _logger.Info("Uninstalled old app.");
                }
                InstallationProgress = 0.5;

                // The services are looked up by name, so they are stopped and removed even when no
                // old app is registered.
                StopBootServiceIfRequired();
                UninstallBootServiceIfRequired();

                StopLoggingServiceIfRequired();
                UninstallLoggingServiceIfRequired();
                InstallationProgress = 1.0;
            });
        }

        private async Task PrepareAppDirectoryAsync()
        {
            await Task.Run(() =>
            {
                // Checked before the helper call below, which creates the folder when it is
                // missing.
                if (!Directory.Exists(_selectedInstallationSettings.InstallationFolderPath))
                {
                    _isInstallationDirectoryNewlyCreated = true;
                }

                _logger.Info("Creating app root directory...");

                FileSystemHelper.CreateEmptyOrClearExistingDirectory(_selectedInstallationSettings.InstallationFolderPath);

                _logger.Info("Created app root directory.");

                _appBinFolderPath = Path.Combine(_selectedInstallationSettings.InstallationFolderPath, _latestVersionInfo.Version);
                _appCommonBinFolderPath = Path.Combine(_selectedInstallationSettings.InstallationFolderPath, "Common");
            });
        }

        private async Task ExtractArchiveAsync()
        {
            _logger.Info("Extracting files...");
            InstallationStatus = InstallationStatus.ExtractingArchive;

            // Extracts into the installation folder root; the later stages expect the version
            // folder and Common folder to be directly under it.
            await ZipArchiveHelper.ExtractArchiveAsync(_downloadedArchivePath, _selectedInstallationSettings.InstallationFolderPath, x => InstallationProgress = x);

            _logger.Info("Extracted files.");
        }

        private async Task InstallAppAsync()
        {
            // Logging-service failures are caught and sent to Sentry, so they never fail the
            // install. Failures of the setup executable or the boot service propagate to
            // InstallAsync, which rolls back both services. The version file is written before the
            // boot service starts.
            await Task.Run(() =>
            {
                _logger.Info("Installing app...");

                var setupExePath = Path.Combine(_appBinFolderPath, "Vpn.Setup.exe");

                InstallationStatus = InstallationStatus.Installing;

                InstallationProgress = 0.2;
                InstallLoggingService();
                InstallationProgress = 0.25;
                StartLoggingService();

                InstallationProgress = 0.3;
                InstallApp(setupExePath);
                InstallationProgress = 0.4;
                InstallBootService();
                CreateVersionFile();
                StartBootService();
                InstallationProgress = 0.8;

                // Does not throw on timeout, so the status becomes Completed even if the app never
                // reports that it started.
                WaitForAppToStart(setupExePath);

                InstallationProgress = 1.0;
                InstallationStatus = InstallationStatus.Completed;
                _logger.Info("Installed app.");
            });
        }

        private void InstallApp(string setupExePath)
        {
            // For example, with both shortcuts chosen the arguments are the install flag, the
            // profile, the desktop-shortcut flag and the start-menu flag, joined by single spaces.
            var arguments = CmdFlags.Install;
            arguments += " " + VpnConfigurationProfile;

            if (_selectedInstallationSettings.CreateDesktopShortcut)
            {
                arguments += " " + CmdFlags.DesktopShortcut;
            }

            if (_selectedInstallationSettings.CreateStartMenuShortcut)
            {
                arguments += " " + CmdFlags.StartMenuShortcut;
            }

            using var proc = WindowsProcessHelper.StartDetachedProcess(setupExePath, arguments);

            proc.WaitForExit();

            if (proc.ExitCode != 0)
            {
                throw new Exception("App installation failed.");
            }
        }

        private void WaitForAppToStart(string setupExePath)
        {
            // Up to 10 status checks, 500 ms apart (about 5 seconds of sleep); the loop ends early
            // on the started exit code and otherwise just runs out.
            for (int i = 0; i < 10; i++)
            {
                using var proc = WindowsProcessHelper.StartDetachedProcess(setupExePath, CmdFlags.Status);
                proc.WaitForExit();

                if (proc.ExitCode == AppStartedExitCode)
                    break;

                Thread.Sleep(500);
            }
        }

        private void StopBootServiceIfRequired()
        {
            // Stops only a service that is installed and not already stopped, so this is safe to
            // call when the service is absent.
            if (WindowsServicesHelper.CheckServiceInstalled(BootServiceName) && !WindowsServicesHelper.CheckServiceStopped(BootServiceName))
            {
                _logger.Info("Stopping boot service...");
                WindowsServicesHelper.StopService(BootServiceName);
                _logger.Info("Stopped boot service.");
            }
        }

        private void UninstallBootServiceIfRequired()
        {
            if (WindowsServicesHelper.CheckServiceInstalled(BootServiceName))
            {
                _logger.Info("Uninstalling boot service...");
                WindowsServicesHelper.UninstallService(BootServiceName);
                _logger.Info("Uninstalled boot service.");
            }
        }

        private void InstallBootService()
        {
            _logger.Info("Installing boot service...");

            var bootServicePath = Path.Combine(_appCommonBinFolderPath, "Vpn.BootService.exe");
            // Installed with start mode "auto", whereas the logging service uses "demand".
            WindowsServicesHelper.InstallService(BootServiceName, bootServicePath, "auto");

            _logger.Info("Installed boot service.");
        }

        private void StartBootService()
        {
            _logger.Info("Starting boot service...");
            WindowsServicesHelper.StartService(BootServiceName);
            _logger.Info("Started boot service.");
        }

        private void StopLoggingServiceIfRequired()
        {
            if (WindowsServicesHelper.CheckServiceInstalled(LoggingServiceName) && !WindowsServicesHelper.CheckServiceStopped(LoggingServiceName))
            {
                _logger.Info("Stopping logging service...");
                WindowsServicesHelper.StopService(LoggingServiceName);
                _logger.Info("Stopped logging service.");
            }
        }

        private void UninstallLoggingServiceIfRequired()
        {
            if (WindowsServicesHelper.CheckServiceInstalled(LoggingServiceName))
            {
                _logger.Info("Uninstalling logging service...");
                WindowsServicesHelper.UninstallService(LoggingServiceName);
                _logger.Info("Uninstalled logging service.");
            }
        }

        private void InstallLoggingService()
        {
            _logger.Info("Installing logging service...");
            var loggingServicePath = Path.Combine(_appCommonBinFolderPath, "Vpn.Logging.exe");
            // A failure is sent to Sentry and otherwise ignored; the log line after it is written
            // either way.
            try { WindowsServicesHelper.InstallService(LoggingServiceName, loggingServicePath, "demand"); }
            catch (Exception e) { SentrySdk.CaptureException(e); }
            _logger.Info("Installed logging service.");
        }

        private void StartLoggingService()
        {
            _logger.Info("Starting logging service...");
            try { WindowsServicesHelper.StartService(LoggingServiceName); }
            catch (Exception e) { SentrySdk.CaptureException(e); }
            _logger.Info("Started logging service.");
        }

        private void CreateVersionFile()
        {
            var versionContent = new StringBuilder();
            // The content is a single line such as VERSION=V; followed by a newline.
            versionContent.AppendLine("VERSION=" + _latestVersionInfo.Version + ";");

            var versionLogsFolderPath = Path.Combine(_appCommonBinFolderPath, "Versions");
            FileSystemHelper.CreateEmptyOrClearExistingDirectory(versionLogsFolderPath);
            // The file name is the version plus ".log", inside Common\Versions.
            File.WriteAllText(Path.Combine(versionLogsFolderPath, _latestVersionInfo.Version + ".log"), versionContent.ToString());
        }

        public void Dispose()
        {
            // Safe to call more than once; later calls do nothing.
            if (_isDisposed)
                return;

            // File.Exists returns false for null, so nothing happens when the download never set a
            // path.
            if (File.Exists(_downloadedArchivePath))
            {
                try
                {
                    _logger.Info("Removing downloaded archive...");
                    File.Delete(_downloadedArchivePath);
                    _logger.Info("Removed downloaded archive.");
                }
                catch (Exception e)
                {
                    _logger.Error("Failed to remove downloaded archive.", e);
                }
            }

            // Only an extraction failure removes the bin folder; its path was set by
            // PrepareAppDirectoryAsync, which ran before extraction.
            if (InstallationStatus == InstallationStatus.ArchiveExtractionFailed)
            {
                try
                {
                    _logger.Info("Removing app bin folder...");
                    FileSystemHelper.RemoveDirectoryIfExists(_appBinFolderPath);
                    _logger.Info("Removed app bin folder.");
                }
                catch (Exception e)
                {
                    _logger.Error("Failed to remove app bin folder.", e);
                }
            }

            // Any failure removes the root folder, but only if this run created it; failures
            // before PrepareAppDirectoryAsync leave the flag false.
            if (IsInstallationFailed && _isInstallationDirectoryNewlyCreated)
            {
                try
                {
                    _logger.Info("Removing app root folder...");
                    FileSystemHelper.RemoveDirectoryIfExists(_selectedInstallationSettings.InstallationFolderPath);
                    _logger.Info("Removed app root folder.");
                }
                catch (Exception e)
                {
                    _logger.Error("Failed to remove app root folder.", e);
                }
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Rules: settings must be non-null, the path's root must exist, and the path must not be
        /// the root itself. For example, C:\ is rejected and C:\Vpn is accepted when C:\ exists. A
        /// relative path has an empty root, which fails the existence check.
        /// </summary>
        private void ValidateSettings(InstallationSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            if (!Directory.Exists(Path.GetPathRoot(settings.InstallationFolderPath)))
                throw new ArgumentException("Installation folder root doesn't exist.");

            if (Path.GetPathRoot(settings.InstallationFolderPath) == settings.InstallationFolderPath)
                throw new ArgumentException("Installation in the root folder is not permitted.");
        }

        /// <summary>
        /// Raised by the status and progress setters only when the value actually changes.
        /// </summary>
        public event Action InstallationStatusChanged;
        public event Action InstallationProgressChanged;
    }
}
