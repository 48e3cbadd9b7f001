/*
 * Exposes the native MSR library to managed code as static methods, each forwarding directly to a
 * matching P/Invoke declaration in the nested NativeMethods class with no added checks, caching or
 * error handling. Control passes in one step: caller, wrapper, native export. Data comes back in
 * two ways: on demand through the getters for card tracks, card fields, MRZ lines and MRZ fields,
 * or pushed through the two delegate types once they are registered. Any required call order, such
 * as initialising before reading, is left to the native library and is not checked here.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace RaltaLor.DataAccess
{
    public static class MsrDllMethods
    {
        // Delegates
        public delegate void MsrDelegate(ref uint parameter, [MarshalAs(UnmanagedType.LPStr)] StringBuilder data, int dataSize);

        /// <summary>
        /// Signature for connection changes; connectionStatus is marshaled by default as a
        /// four-byte Win32 BOOL, so any non-zero value from the library reads as true.
        /// </summary>
        public delegate void MsrConnectionDelegate(ref uint parameter, bool connectionStatus);


        //
        // Public Methods
        //
        public static void InitialiseMsr(bool managedCode)
        {
            // The flag is marshaled as a four-byte BOOL; what the library does with it is decided
            // natively.
            NativeMethods.InitialiseMsr(managedCode);
        }

        public static void MsrRelease()
        {
            // Forwards directly; no managed state is cleared, as this class keeps none.
            NativeMethods.MsrRelease();
        }

        // Enable/Disable Calls
        public static bool EnableMsr()
        {
            // Returns the library's result, marshaled from a four-byte BOOL, so only a zero return
            // reads as false.
            return NativeMethods.EnableMsr();
        }

        public static bool DisableMsr()
        {
            return NativeMethods.DisableMsr();
        }

        // General calls
        public static MsrDllMethods.PacketType GetPacketType()
        {
            // The native value is mapped straight onto PacketType by number, so the result is
            // meaningful only if the library's numbering matches the enum's declaration order.
            return NativeMethods.GetPacketType();
        }
        public static string GetDeviceName()
        {
            // Returned strings are copied from ANSI native memory into new managed strings; a null
            // native pointer becomes null, so callers should expect null as well as empty text.
            return NativeMethods.GetDeviceName();
        }

        ///  MSR calls
        public static string GetTrackOneData()
        {
            // Returns track text as the library supplies it; no parsing or validation happens
            // here.
            return NativeMethods.GetTrackOneData();
        }

        public static string GetTrackTwoData()
        {
            return NativeMethods.GetTrackTwoData();
        }

        public static string GetTrackThreeData()
        {
            return NativeMethods.GetTrackThreeData();
        }
        public static string GetAccountNumber()
        {
            // Field getters like this one return values already split out by the library, rather
            // than values derived here from the track strings.
            return NativeMethods.GetAccountNumber();
        }

        public static string GetCardHolder()
        {
            return NativeMethods.GetCardHolder();
        }

        public static string GetExpiryDate()
        {
            return NativeMethods.GetExpiryDate();
        }

        public static string GetServiceCode()
        {
            return NativeMethods.GetServiceCode();
        }

        public static string GetPvv()
        {
            return NativeMethods.GetPvv();
        }

        public static string GetDiscretionaryData()
        {
            return NativeMethods.GetDiscretionaryData();
        }

        /// MRZ calls
        public static string GetLineOneData()
        {
            // MRZ line and field getters mirror the track getters: each is one native call that
            // returns ANSI text, possibly null.
            return NativeMethods.GetLineOneData();
        }

        public static string GetLineTwoData()
        {
            return NativeMethods.GetLineTwoData();
        }

        public static string GetLineThreeData()
        {
            return NativeMethods.GetLineThreeData();
        }
        public static string GetDocumentType()
        {
            return NativeMethods.GetDocumentType();
        }

        public static string GetDocumentNumber()
        {
            return NativeMethods.GetDocumentNumber();
        }

        public static string GetFirstName()
        {
            return NativeMethods.GetFirstName();
        }

        public static string GetLastName()
        {
            return NativeMethods.GetLastName();
        }

        public static string GetDateOfBirth()
        {
            return NativeMethods.GetDateOfBirth();
        }
        public static string GetDateOfExpiry()
        {
            return NativeMethods.GetDateOfExpiry();
        }
        public static string GetIssuingState()
        {
            return NativeMethods.GetIssuingState();
        }

        public static string GetNationality()
        {
            return NativeMethods.GetNationality();
        }

        public static string GetGender()
        {
            return NativeMethods.GetGender();
        }

        public static string GetOptionalDataOne()
        {
            return NativeMethods.GetOptionalDataOne();
        }

        public static string GetOptionalDataTwo()
        {
            return NativeMethods.GetOptionalDataTwo();
        }

        /// MRZ Failure Status
        public static int GetMrzFailureStatus()
        {
            // Raw status code from the library; its values are defined natively and are not mapped
            // to any enum here.
            return NativeMethods.GetMrzFailureStatus();
        }

        public static bool RegisterMsrCallback(MsrDelegate callback, ref uint parameter)
        {
            // The delegate is turned into a function pointer for native code, and the uint is
            // passed by reference, so the library receives the address of the caller's value.
            // Returns the library's success flag.
            return NativeMethods.RegisterMsrCallback(callback, ref parameter);
        }

        public static bool RegisterMsrConnectionCallback(MsrConnectionDelegate callback, ref uint parameter)
        {
            // Same marshaling as the data callback registration, using the connection delegate's
            // signature.
            return NativeMethods.RegisterMsrConnectionCallback(callback, ref parameter);
        }


        /// <summary>
        /// Actual DLL calls which match those in the DLL itself
        /// </summary>
        private static class NativeMethods
        {
            //
            // Constants
            //
            private const string DLL_LOCATION = "Access_IS_MSR.dll";

            //
            // DLL Calls
            //
            [DllImport(DLL_LOCATION, EntryPoint = "initialiseMsr", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            internal static extern void InitialiseMsr(bool managedCode);

            /// <summary>
            /// Every import uses StdCall and the same library, so the library must export these
            /// entry-point names with that calling convention; a mismatched convention leaves the
            /// stack unbalanced instead of failing cleanly.
            /// </summary>
            [DllImport(DLL_LOCATION, EntryPoint = "msrRelease", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            internal static extern void MsrRelease();

            // Enable/Disable Calls
            [DllImport(DLL_LOCATION, EntryPoint = "enableMSR", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            internal static extern bool EnableMsr();

            /// <summary>
            /// A bool return without MarshalAs uses the default four-byte BOOL marshaling.
            /// </summary>
            [DllImport(DLL_LOCATION, EntryPoint = "disableMSR", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            internal static extern bool DisableMsr();

            // General calls
            [DllImport(DLL_LOCATION, EntryPoint = "getPacketType", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            internal static extern MsrDllMethods.PacketType GetPacketType();

            /// <summary>
            /// MarshalAs LPStr tells the marshaler to read a null-terminated ANSI string from the
            /// returned pointer.
            /// </summary>
            [DllImport(DLL_LOCATION, EntryPoint = "getDeviceName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetDeviceName();

            // MSR data
            [DllImport(DLL_LOCATION, EntryPoint = "getTrackOneData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetTrackOneData();

            [DllImport(DLL_LOCATION, EntryPoint = "getTrackTwoData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetTrackTwoData();

            [DllImport(DLL_LOCATION, EntryPoint = "getTrackThreeData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetTrackThreeData();

            [DllImport(DLL_LOCATION, EntryPoint = "getAccountNumber", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetAccountNumber();

            [DllImport(DLL_LOCATION, EntryPoint = "getCardHolder", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetCardHolder();

            [DllImport(DLL_LOCATION, EntryPoint = "getExpiryDate", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetExpiryDate();

            [DllImport(DLL_LOCATION, EntryPoint = "getServiceCode", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetServiceCode();

            [DllImport(DLL_LOCATION, EntryPoint = "getPvv", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetPvv();

            [DllImport(DLL_LOCATION, EntryPoint = "getDiscretionaryData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetDiscretionaryData();

            // MRZ data
            [DllImport(DLL_LOCATION, EntryPoint = "getLineOneData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetLineOneData();

            [DllImport(DLL_LOCATION, EntryPoint = "getLineTwoData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetLineTwoData();

            [DllImport(DLL_LOCATION, EntryPoint = "getLineThreeData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetLineThreeData();

            /// <summary>
            /// Document fields are fetched one at a time, so reading a full record takes one native
            /// call per field.
            /// </summary>
            [DllImport(DLL_LOCATION, EntryPoint = "getDocumentType", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetDocumentType();

            [DllImport(DLL_LOCATION, EntryPoint = "getDocumentNumber", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetDocumentNumber();

            [DllImport(DLL_LOCATION, EntryPoint = "getFirstName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetFirstName();

            [DllImport(DLL_LOCATION, EntryPoint = "getLastName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetLastName();

            [DllImport(DLL_LOCATION, EntryPoint = "getDateOfBirth", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetDateOfBirth();

            [DllImport(DLL_LOCATION, EntryPoint = "getDateOfExpiry", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetDateOfExpiry();

            [DllImport(DLL_LOCATION, EntryPoint = "getIssuingState", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetIssuingState();

            [DllImport(DLL_LOCATION, EntryPoint = "getNationality", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetNationality();

            [DllImport(DLL_LOCATION, EntryPoint = "getGender", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetGender();

            [DllImport(DLL_LOCATION, EntryPoint = "getOptionalDataOne", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetOptionalDataOne();

            [DllImport(DLL_LOCATION, EntryPoint = "getOptionalDataTwo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            [return: MarshalAs(UnmanagedType.LPStr)]
            internal static extern string GetOptionalDataTwo();

            // MRZ Failure Status
            [DllImport(DLL_LOCATION, EntryPoint = "getMrzFailureStatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            internal static extern int GetMrzFailureStatus();

            /// <summary>
            /// The delegate is converted to an unmanaged StdCall function pointer; no CharSet is
            /// given, and the C# default of Ansi matches the ANSI text in the delegate's
            /// StringBuilder.
            /// </summary>
            [DllImport(DLL_LOCATION, EntryPoint = "registerMSRCallback", CallingConvention = CallingConvention.StdCall)]
            internal static extern bool RegisterMsrCallback(MsrDllMethods.MsrDelegate callback, ref uint parameter);

            /// <summary>
            /// The uint is passed by reference, so the library gets a pointer to it rather than its
            /// value.
            /// </summary>
            [DllImport(DLL_LOCATION, EntryPoint = "registerMSRConnectionCallback", CallingConvention = CallingConvention.StdCall)]
            internal static extern bool RegisterMsrConnectionCallback(MsrDllMethods.MsrConnectionDelegate callback, ref uint parameter);
        }


        // Enums
        public enum PacketType
        {
            /// <summary>
            /// MRZ is 0 and MSR is 1 by declaration order; inserting or reordering members changes
            /// how GetPacketType results are read.
            /// </summary>
            MRZ,
            MSR,
        };
    }
}
