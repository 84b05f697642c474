/*
 * Declares the WinINet functions that read and write the cookies of a URL and set an internet
 * option; each returns false when it fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// The cookie functions of WinINet.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read why a call failed. Because size is
        /// passed by ref, it carries the buffer's capacity in and may come back changed by the
        /// call.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool InternetGetCookieEx(string url, string cookieName, StringBuilder cookieData, ref int size, int flags, IntPtr reserved);

        [DllImport("wininet.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool InternetGetCookie(string url, string cookieName, StringBuilder cookieData, ref int size);

        [DllImport("wininet.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool InternetSetCookie(string url, string cookieName, string cookieData);

        [DllImport("wininet.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool InternetSetOption(IntPtr hInternet, int option, IntPtr buffer, int bufferLength);
    }
}
