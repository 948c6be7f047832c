namespace Vpn.Common.UseCases.IpcMessenger
{
    /// <summary>
    /// Separator is a sequence of chars, which rearly used by .NET applications.
    /// So it's a mark of the end of a message in IPC
    /// </summary>
    public static class Separator
    {
        /// <summary>
        /// Marks the end of a message, so message text must not contain this sequence.
        /// </summary>
        public const string Value = ";;;;;";
    }
}
