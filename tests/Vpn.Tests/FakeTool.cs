using System;
using System.IO;

namespace Vpn.Tests
{
    /// <summary>
    /// Puts a shell script under a Windows tool's name first on PATH, so that the helpers that
    /// start the tool by its name run the script here.
    /// </summary>
    internal sealed class FakeTool : IDisposable
    {
        private readonly string _oldPath;

        public FakeTool(string toolName, string script)
        {
            FolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(FolderPath);
            var toolPath = Path.Combine(FolderPath, toolName);
            File.WriteAllText(toolPath, "#!/bin/sh\n" + script + "\n");
            File.SetUnixFileMode(toolPath, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

            _oldPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", FolderPath + Path.PathSeparator + _oldPath);
        }

        public string FolderPath { get; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", _oldPath);
        }
    }
}
