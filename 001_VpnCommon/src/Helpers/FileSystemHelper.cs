using System;
using System.IO;
using System.Linq;

namespace Vpn.Common.Helpers
{
    public static class FileSystemHelper
    {
        /// <summary>
        ///     It will validate directory format, create directory if not exists and will delete it. In other case it will return
        ///     false.
        /// </summary>
        public static bool ValidateDirectoryPathFormat(string path)
        {
            try
            {
                // The probe creates the directory and then deletes it with every parent that it
                // created. A path that already exists is accepted without any check.
                if (!Directory.Exists(path))
                {
                    var topCreatedDirectory = new DirectoryInfo(path);
                    while (topCreatedDirectory.Parent != null && !topCreatedDirectory.Parent.Exists)
                        topCreatedDirectory = topCreatedDirectory.Parent;

                    Directory.CreateDirectory(path);
                    topCreatedDirectory.Delete(true);
                }

                return true;
            }
            catch
            {
                // ignored
            }

            return false;
        }

        public static bool CheckDirectoryEmpty(string path)
        {
            // Throws if the directory does not exist, instead of returning a result.
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        /// <summary>
        ///     It will not check format (invalid characters will be omitted) and directory exists! Just compares full passed path
        ///     to path root.
        /// </summary>
        public static bool CheckDirectoryPathIsRootPath(string path)
        {
            // GetPathRoot of "C:\\" is "C:\\", but for "C:\\Folder" it is "C:\\", so only a bare
            // root matches; "C:" and "C:\\" are compared as written.
            var root = Path.GetPathRoot(path);

            return root == path;
        }

        public static void CopyDirectory(string sourceDir, string destinationDir, bool overwrite = true,
            bool recursive = true)
        {
            // Get information about the source directory
            var dir = new DirectoryInfo(sourceDir);

            // Check if the source directory exists
            if (!dir.Exists)
                throw new DirectoryNotFoundException(
                    "Source directory not found: " + dir.FullName);

            // Cache directories before we start copying
            var dirs = dir.GetDirectories();

            // Create the destination directory
            Directory.CreateDirectory(destinationDir);

            // Get the files in the source directory and copy to the destination directory
            foreach (var file in dir.GetFiles())
            {
                // An existing file is replaced only when overwrite is true; otherwise CopyTo
                // throws.
                var targetFilePath = Path.Combine(destinationDir, file.Name);
                file.CopyTo(targetFilePath, overwrite);
            }

            if (recursive)
                // Copy each subdirectory using recursion
                foreach (var subDir in dirs)
                {
                    var newDestinationDir = Path.Combine(destinationDir, subDir.Name);
                    // The recursive flag is not passed down, so recursion always continues once it
                    // has started at the top level.
                    CopyDirectory(subDir.FullName, newDestinationDir, overwrite);
                }
        }

        public static bool ArePathsSame(string path1, string path2)
        {
            // The trailing separator is trimmed so "C:\\A\\" equals "C:\\A"; the comparison
            // ignores case, as Windows paths do.
            var fullPath1 = Path.GetFullPath(path1).TrimEnd('\\');
            var fullPath2 = Path.GetFullPath(path2).TrimEnd('\\');

            return string.Compare(
                       fullPath1,
                       fullPath2,
                       StringComparison.InvariantCultureIgnoreCase) ==
                   0;
        }

        public static void CreateEmptyOrClearExistingDirectory(string directoryPath)
        {
            // Deletes everything under the path recursively before recreating it as empty.
            RemoveDirectoryIfExists(directoryPath);
            Directory.CreateDirectory(directoryPath);
        }

        public static void RemoveDirectoryIfExists(string directoryPath)
        {
            if (Directory.Exists(directoryPath)) Directory.Delete(directoryPath, true);
        }

        public static void RemoveFileIfExists(string filePath)
        {
            if (File.Exists(filePath)) File.Delete(filePath);
        }
    }
}
