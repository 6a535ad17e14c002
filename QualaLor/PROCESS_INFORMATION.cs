using System;

namespace QualaLor
{
    /// <summary>
    /// Mirrors the Win32 PROCESS_INFORMATION layout that CreateProcess fills (see CProcesso), so
    /// keep the field order and widths. The two handles belong to the caller once CreateProcess
    /// returns.
    /// </summary>
    public struct PROCESS_INFORMATION
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public uint dwProcessId;
        public uint dwThreadId;
    }
}
