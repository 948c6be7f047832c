using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The current culture and the localized strings are process-wide singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Vpn.Tests
{
    internal static class TestEnvironment
    {
        /// <summary>
        /// Keeps the app settings file, which lives under LocalApplicationData, in a folder of the
        /// test run's own.
        /// </summary>
        [ModuleInitializer]
        internal static void RedirectLocalApplicationData()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        }
    }
}
