/*
 * Tests the installation building blocks one at a time: the shared HttpClient's file download with
 * progress, ZipArchiveHelper's extraction and WindowsServicesHelper's sc.exe call. Each works in
 * its own temporary folder or against its own local server. The service test puts a script named
 * sc.exe first on PATH, and that script writes its arguments to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Vpn.Common.Helpers;
using Xunit;

namespace Vpn.Tests
{
    public sealed class InstallationStepsTests
    {
        [Fact]
        public async Task DownloadFileAsync_WritesTheFileAndReportsProgress()
        {
            // Seed 1 makes the 20000 bytes the same on every run; the file is compared byte for
            // byte.
            var content = new byte[20000];
            new Random(1).NextBytes(content);
            var filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var progress = new List<double>();

            using (var server = new LocalHttpServer(200, content))
            {
                await HttpClient.Instance.DownloadFileAsync(server.Url, filePath, progress.Add);
            }

            Assert.Equal(content, File.ReadAllBytes(filePath));
            // Progress is a fraction of the whole, so the last report must be exactly 1.0.
            Assert.Equal(1.0, progress[progress.Count - 1]);
        }

        [Fact]
        public async Task ExtractArchiveAsync_ExtractsEntriesAndRejectsClimbingPaths()
        {
            var workFolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(workFolderPath);
            var archivePath = Path.Combine(workFolderPath, "app.zip");
            using (var archive = ZipFile.Open(archivePath, ZipArchiveMode.Create))
            {
                // A folder entry plus one file gives two entries, so progress reports 0.5 and then
                // 1.0, one report per entry.
                archive.CreateEntry("1.0.0/");
                using (var writer = new StreamWriter(archive.CreateEntry("1.0.0/Vpn.Setup.exe").Open()))
                {
                    writer.Write("setup");
                }
            }

            var progress = new List<double>();
            var extractFolderPath = Path.Combine(workFolderPath, "App");
            await ZipArchiveHelper.ExtractArchiveAsync(archivePath, extractFolderPath, progress.Add);

            Assert.Equal("setup", File.ReadAllText(Path.Combine(extractFolderPath, "1.0.0", "Vpn.Setup.exe")));
            Assert.Equal(new[] { 0.5, 1.0 }, progress);

            var climbingArchivePath = Path.Combine(workFolderPath, "climbing.zip");
            using (var archive = ZipFile.Open(climbingArchivePath, ZipArchiveMode.Create))
            {
                // An entry named ../outside.txt would land beside the extraction folder; the
                // helper must throw IOException and write nothing there.
                archive.CreateEntry("../outside.txt");
            }

            await Assert.ThrowsAsync<IOException>(() => ZipArchiveHelper.ExtractArchiveAsync(climbingArchivePath, extractFolderPath));
            Assert.False(File.Exists(Path.Combine(workFolderPath, "outside.txt")));
        }

        [Fact]
        public void InstallService_StoresTheServicePathQuoted()
        {
            // The script prints each argument on its own line into a file named arguments next to
            // itself, so the exact argument list can be compared.
            using (var sc = new FakeTool("sc.exe", "printf '%s\\n' \"$@\" > \"$(dirname \"$0\")/arguments\""))
            {
                WindowsServicesHelper.InstallService("VpnBoot", @"C:\Program Files\Vpn\Vpn.Boot.exe");

                // BinPath's value carries its own quotes as one argument, so the space in Program
                // Files stays inside the path.
                Assert.Equal(new[] { "create", "VpnBoot", "start=", "auto", "BinPath=", "\"C:\\Program Files\\Vpn\\Vpn.Boot.exe\"" },
                    File.ReadAllLines(Path.Combine(sc.FolderPath, "arguments")));
            }
        }
    }
}
