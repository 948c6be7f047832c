/*
 * Uses a named mutex to tell whether this process is the first holder for a given name. Dispose
 * releases the mutex only when it was acquired, then closes the handle.
 */
using System;
using System.Threading;

namespace Vpn.Common.Helpers
{
    internal sealed class ApplicationStartInfo : IApplicationStartInfo
    {
        private readonly Mutex _mutex;

        public ApplicationStartInfo(string appGuid)
        {
            _mutex = new Mutex(true, appGuid);

            if (_mutex.WaitOne(TimeSpan.Zero, true)) IsStartedFirst = true;
        }

        public bool IsStartedFirst { get; }

        public void Dispose()
        {
            if (IsStartedFirst)
            {
                _mutex.ReleaseMutex();
            }

            _mutex.Dispose();
        }
    }
}
