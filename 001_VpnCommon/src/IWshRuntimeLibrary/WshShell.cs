using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// COM interface of the WScript.Shell object; only CreateShortcut is declared, so the gap
    /// method keeps it at its own vtable slot.
    /// </summary>
    [ComImport]
    [Guid(@"41904400-BE18-11D3-A28B-00104BD35090")]
    [TypeIdentifier]
    public interface WshShell
    {
        void _VtblGap1_4();

        /// <summary>
        /// Returns an IWshShortcut; the file is written only by its Save.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1002)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateShortcut([In] [MarshalAs(UnmanagedType.BStr)] string PathLink);
    }
}
