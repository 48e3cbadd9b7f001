using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RaltaLor.DataAccess
{
    /// <summary>
    /// user32 functions used to identify the window of a destination document.
    /// </summary>
    public static class Win32Imports
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
    }
}
