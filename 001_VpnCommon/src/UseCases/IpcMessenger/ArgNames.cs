/*
 * Argument keys for update-related IPC messages, each equal to its identifier; the class name also
 * exists in Helpers.Logging, so code that imports both namespaces must qualify it.
 */
using System;

namespace Vpn.Common.UseCases.IpcMessenger
{
    public static class ArgNames
    {
        public const string Status = nameof(Status);
        public const string Version = nameof(Version);
        public const string OldVersion = nameof(OldVersion);
        public const string NewVersion = nameof(NewVersion);
        public const string State = nameof(State);
        public const string Count = nameof(Count);
    }
}
