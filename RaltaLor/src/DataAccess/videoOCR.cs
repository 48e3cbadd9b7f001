/*
 * Declares two fixed-layout structures for passing passport reading results to and from unmanaged
 * code: one holds MRZ text fields and one holds scanner state flags. The outer class only groups
 * them. Both structures use sequential layout with one-byte packing, so the order and count of
 * their fields define the native layout.
 */
using System;
using System.Runtime.InteropServices;
using RaltaLor.Model;

namespace RaltaLor.DataAccess
{
    /* 
     * Structures shared with the unmanaged OCR library
     */
    public sealed class videoOCR
    {
        public videoOCR ()
        {
        }

        /* ODL specific objects */
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DLL_MRZDATA
        {
            /// <summary>
            /// Each string is marshaled as a BSTR pointer. With one-byte packing, the twelve fields
            /// occupy twelve consecutive pointers: 48 bytes in a 32-bit process and 96 in a 64-bit
            /// one. Adding, removing or reordering a field shifts every later offset.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public string RawMRZ;  // This is the raw mrz text in the scanning order

            [MarshalAs(UnmanagedType.BStr)]
            public string DocumentNumber;
            [MarshalAs(UnmanagedType.BStr)]
            public string DOB;
            [MarshalAs(UnmanagedType.BStr)]
            public string Expiry;
            [MarshalAs(UnmanagedType.BStr)]
            public string Issuer;
            [MarshalAs(UnmanagedType.BStr)]
            public string Nationality;

            [MarshalAs(UnmanagedType.BStr)]
            public string LastNames;
            [MarshalAs(UnmanagedType.BStr)]
            public string FirstNames;

            [MarshalAs(UnmanagedType.BStr)]
            public string Type;
            [MarshalAs(UnmanagedType.BStr)]
            public string Discretionary1;

            [MarshalAs(UnmanagedType.BStr)]
            public string Discretionary2;
            [MarshalAs(UnmanagedType.BStr)]
            public string Gender;
        };

        // Status of Scanners
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DLL_STATUS
        {
            /// <summary>
            /// UnmanagedType.Bool marshals each flag as a 4-byte integer rather than one byte, so
            /// the fourteen flags form a 56-byte block. Any nonzero value reads back as true.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool CameraPresent;
            [MarshalAs(UnmanagedType.Bool)]
            public bool PassportPresent;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RFIDPresent;

            [MarshalAs(UnmanagedType.Bool)]
            public bool Active;
            [MarshalAs(UnmanagedType.Bool)]
            public bool Busy;
            [MarshalAs(UnmanagedType.Bool)]
            public bool MRZDecoded;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RFIDDecoded;

            [MarshalAs(UnmanagedType.Bool)]
            public bool UVEnabled;
            [MarshalAs(UnmanagedType.Bool)]
            public bool RFIDEnabled;
            [MarshalAs(UnmanagedType.Bool)]
            public bool ColourEnabled;
            [MarshalAs(UnmanagedType.Bool)]
            public bool AutoStopEnabled;
            [MarshalAs(UnmanagedType.Bool)]
            public bool InfraredEnabled;

            /// <summary>
            /// Order matters here too: BadDecode sits at byte offset 48 and DocumentPresent at 52.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool BadDecode;
            [MarshalAs(UnmanagedType.Bool)]
            public bool DocumentPresent;

        };
    }
}
