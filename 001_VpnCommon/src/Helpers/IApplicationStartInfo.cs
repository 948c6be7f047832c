/*
 * Reports whether this start came first, and is disposable so the holder releases it.
 */
using System;

namespace Vpn.Common.Helpers
{
    public interface IApplicationStartInfo : IDisposable
    {
        bool IsStartedFirst { get; }
    }
}
