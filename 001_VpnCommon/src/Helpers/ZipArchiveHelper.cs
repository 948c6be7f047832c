/*
 * Extracts a zip archive on a thread-pool task, entry by entry. Cancellation is checked before
 * each entry, and progress is reported as the fraction of entries done. An entry whose path
 * resolves outside the destination directory stops extraction with an IOException, and entries
 * extracted before it stay on disk.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;

namespace Vpn.Common.Helpers
{
    public static class ZipArchiveHelper
    {
        public static async Task ExtractArchiveAsync(string archiveFilePath, string extractDirectoryPath,
            Action<double> progressCallback = null, CancellationToken token = new CancellationToken(),
            bool overwrite = true)
        {
            await Task.Run(() =>
            {
                Directory.CreateDirectory(extractDirectoryPath);

                var extractDirectoryFullPath = Path.GetFullPath(extractDirectoryPath);

                // The trailing separator keeps the prefix check exact. Without it, "C:\out" would
                // also prefix-match "C:\outside\x".
                if (!extractDirectoryFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    extractDirectoryFullPath += Path.DirectorySeparatorChar;

                using (var archive = ZipFile.OpenRead(archiveFilePath))
                {
                    var totalEntries = 0;

                    foreach (var item in archive.Entries)
                    {
                        token.ThrowIfCancellationRequested();

                        var destinationPath =
                            Path.GetFullPath(Path.Combine(extractDirectoryFullPath, item.FullName));

                        // For example, an entry named "..\x.txt" under C:\out\ resolves to
                        // C:\x.txt, so the check fails and extraction stops.
                        if (!destinationPath.StartsWith(extractDirectoryFullPath, StringComparison.OrdinalIgnoreCase))
                            throw new IOException(
                                "Extracting the archive entry would have resulted in a file outside the specified destination directory: " +
                                item.FullName);

                        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));

                        // Directory entries have an empty Name, since their FullName ends in '/',
                        // so only their folder is created above.
                        if (!string.IsNullOrEmpty(item.Name)) item.ExtractToFile(destinationPath, overwrite);

                        totalEntries++;
                        // Directory entries count too. For example, after 3 of 4 entries the
                        // callback gets 0.75.
                        progressCallback?.Invoke((double) totalEntries / archive.Entries.Count);
                    }
                }
            }, token).ConfigureAwait(false);
        }
    }
}
