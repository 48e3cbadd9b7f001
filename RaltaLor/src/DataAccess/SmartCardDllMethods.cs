/*
 * Static wrappers over a native smart-card library; each public method forwards directly to its
 * extern counterpart in NativeMethods. The exports use StdCall, which must match how the native
 * functions are declared. GetAtrData returns only a pointer, and its length comes from a separate
 * call to GetAtrDataLength.
 */
namespace RaltaLor.DataAccess
{
	using System;
	using System.Runtime.InteropServices;
	using RaltaLor.Model;
	public static class SmartCardDllMethods
	{

		public static void InitialiseSc()
		{
			NativeMethods.InitialiseSc();
		}

		public static void ScRelease()
		{
			NativeMethods.ScRelease();
		}

		public static IntPtr GetAtrData()
		{
			return NativeMethods.GetAtrData();
		}

		public static int GetAtrDataLength()
		{
			return NativeMethods.GetAtrDataLength();
		}

		/// <summary>
		/// The delegate is marshalled to a native function pointer. The caller must keep the
		/// delegate referenced for as long as native code may call it, or the garbage collector can
		/// reclaim it.
		/// </summary>
		public static void RegisterScCallback(ScDelegate callback, ref uint scCallbackParameter)
		{
			NativeMethods.RegisterScCallback(callback, ref scCallbackParameter);
		}

		// Unmanaged Methods
		static class NativeMethods
		{
			private const string DLL_LOCATION = "SydeVan_Sc.dll";

			[DllImport(DLL_LOCATION,
				CharSet = CharSet.Ansi,
				CallingConvention = CallingConvention.StdCall,
				EntryPoint = "initialiseSc")]
			internal static extern void InitialiseSc();

			[DllImport(DLL_LOCATION,
				CharSet = CharSet.Ansi,
				CallingConvention = CallingConvention.StdCall,
				EntryPoint = "scRelease")]
			internal static extern void ScRelease();

			[DllImport(DLL_LOCATION,
				CharSet = CharSet.Ansi,
				CallingConvention = CallingConvention.StdCall,
				EntryPoint = "getAtrData")]
			internal static extern IntPtr GetAtrData();

			[DllImport(DLL_LOCATION,
				CharSet = CharSet.Ansi,
				CallingConvention = CallingConvention.StdCall,
				EntryPoint = "getAtrDataLength")]
			internal static extern int GetAtrDataLength();

			[DllImport(DLL_LOCATION,
				CharSet = CharSet.Ansi,
				CallingConvention = CallingConvention.StdCall,
				EntryPoint = "registerScCallback")]
			internal static extern void RegisterScCallback(ScDelegate callback, ref uint scCallbackParameter);
		}

		#region Delegates
		/// <summary>
		/// The marshalling attribute passes connectionStatus as a 4-byte Win32 BOOL, not a 1-byte
		/// value.
		/// </summary>
		public delegate void ScDelegate(ref uint parameter, [MarshalAs(UnmanagedType.Bool)]bool connectionStatus, DeviceCardType currentCardType);
		#endregion

	}
}
