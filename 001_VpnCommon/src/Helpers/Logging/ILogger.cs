/*
 * Logging contract with one method per level, each taking a message and an optional exception that
 * defaults to null.
 */
using System;

namespace Vpn.Common.Helpers.Logging
{
    public interface ILogger
    {
        void Debug(string message, Exception exception = null);
        void Info(string message, Exception exception = null);
        void Warn(string message, Exception exception = null);
        void Error(string message, Exception exception = null);
        void Fatal(string message, Exception exception = null);
    }
}
