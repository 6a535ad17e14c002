/*
 * Starts an external program through the Win32 CreateProcess call as soon as a CProcesso is
 * constructed. Both constructors pass no security attributes, no handle inheritance and no
 * creation flags, then close the returned handles, so the object keeps no link to the child and
 * cannot wait on or stop it.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace QualaLor
{
    public class CProcesso
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CreateProcess(
           string lpApplicationName,
           string lpCommandLine,
            IntPtr lpProcessAttributes,
            IntPtr lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            IntPtr lpEnvironment,
            string lpCurrentDirectory,
            ref STARTUPINFO lpStartupInfo,
            out PROCESS_INFORMATION lpProcessInformation
        );

        /// <summary>
        /// If lpApplicationName is null, CreateProcess takes the executable from the first token of
        /// lpCommandLine.
        /// </summary>
        public CProcesso(string lpApplicationName, string lpCommandLine)
        {
            STARTUPINFO si = new STARTUPINFO();
            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();
            // Null environment and directory make the child inherit this process's environment and
            // current directory; a failed start raises a Win32Exception.
            if (!CreateProcess(lpApplicationName, lpCommandLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref si, out pi))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            // Closing these handles does not end the child; it only releases this process's
            // references to it and its main thread.
            CloseHandle(pi.hProcess);
            CloseHandle(pi.hThread);
        }

        public CProcesso(String lpApplicationName)
        {
            STARTUPINFO si = new STARTUPINFO();
            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();
            // With a null command line, CreateProcess uses lpApplicationName as the command line,
            // so the program starts with no extra arguments.
            if (!CreateProcess(lpApplicationName, null, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref si, out pi))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            CloseHandle(pi.hProcess);
            CloseHandle(pi.hThread);
        }
    }
}
