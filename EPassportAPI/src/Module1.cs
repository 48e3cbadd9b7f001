/*
 * Connects the managed EPassportAPI wrapper to the native ePassport library and to the C++ runtime
 * it loads with. It declares the native entry points, then supplies pointer-level helpers for
 * native container storage; the container allocations go through qo and their releases through qp,
 * while the ch and ci holders use akp and akr. GCHandle holders let native callbacks reach managed
 * delegates and reader interfaces, and translation methods map native status codes and enums to
 * managed ones, with agy throwing EPassportAPIException for any non-zero status. The rest handles
 * module load and unload: a reference-counted lock (ake, akf, aki, akj) guards the encoded
 * exit-callback lists that _initatexit_m, _initatexit_app_domain and _atexit_helper build, and
 * ajs, ajo and ajm drive setup and teardown. Pointers and handles are read and written as 32-bit
 * ints throughout, so every layout here assumes a 32-bit process.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Win32.SafeHandles;
using msclr;
using msclr.interop;

internal partial class Module1
{
	/// <summary>
	/// [FixedAddressValueType] gives each of these statics one fixed address for the life of the
	/// domain. ajc resets oy to Progress.Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress oy;

	/// <summary>
	/// ajo swaps 1 into pa with Interlocked.Exchange and only continues when the old value was 0,
	/// so its unload work runs at most once until aiy puts pa back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int pa;

	/// <summary>
	/// ajd resets pb to Progress.Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress pb;

	/// <summary>
	/// ajo returns without doing anything while pg is 0; aix clears it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int pg;

	/// <summary>
	/// ajb resets ph to Progress.Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress ph;

	/// <summary>
	/// aiz clears pj back to false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool pj;

	/// <summary>
	/// aja resets pk to Progress.Uninitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress pk;

	/// <summary>
	/// One past the last used entry of the app-domain exit list, stored in EncodePointer form.
	/// _initatexit_app_domain sets it equal to the begin pointer, which is how an empty list looks.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value of the lock object. ajy turns a non-null value back into a handle, and
	/// ajz sets it to null before passing a new object to aka.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* px;

	/// <summary>
	/// Number of active users of the lock. ake increments it (resetting it to 0 first when no lock
	/// exists yet), and akf decrements it and calls akc when it reaches 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int py;

	/// <summary>
	/// Capacity of the app-domain exit list in entries of four bytes each. It starts at 32 and
	/// _atexit_helper raises it whenever it grows the buffer.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list in EncodePointer form. It is also the block that
	/// _atexit_helper hands to Marshal.ReAllocHGlobal when the list has to grow.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// The exit-list pointers are kept only in encoded form, so _atexit_helper decodes both ends
	/// with DecodePointer before use and re-encodes them after every change.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// EncodePointer is the inverse of DecodePointer; passing a value through both returns the same
	/// pointer.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ako(sbyte* p0);

	/// <summary>
	/// akp receives a byte count; sc and xu store its result as the buffer of a ch or ci holder,
	/// and sb and xt later hand that buffer to akr.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* akp(uint p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void akq(sbyte* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void akr(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	/// <summary>
	/// The handler destructors (wm, xi, adj, adl, adu, ady, aen, aeq) call this sized overload with
	/// 4, the size of a handler whose only field is a 32-bit handle.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, uint p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	/// <summary>
	/// qo calls this for every allocation and checks its result for null before using it.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint p0);

	/// <summary>
	/// qo calls aks when count times element size would not fit in 32 bits, and also when adding
	/// the alignment slack overflows.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void aks();

	/// <summary>
	/// qg and qf use these two to copy and to destroy an exception_ptr.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void akr(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	/// <summary>
	/// qi and yi both move bytes through memmove; qi skips the call entirely when the count is
	/// zero.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

	/// <summary>
	/// The master-list entry points exchange hg pointers: Add takes an EPassportAPIDataBuffer and
	/// writes an hg pointer through its second argument, Get takes an int and writes one, and Count
	/// writes an int. Like every ePassportAPI call here they return an int status of the kind agy
	/// converts.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIRemoveMasterList(hg* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetMasterList(int p0, hg** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetMasterListCount(int* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIAddMasterList(EPassportAPIDataBuffer* p0, hg** p1);

	/// <summary>
	/// The revocation-list calls follow the same pattern as the master-list calls, with hf pointers
	/// in place of hg.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIRemoveRevocationList(hf* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetRevocationList(int p0, hf** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetRevocationListCount(int* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIAddRevocationList(EPassportAPIDataBuffer* p0, hf** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetX509CertificateInfo(EPassportAPIDataBuffer* p0, EPassportAPIX509CertificateInfo** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetCVCertificateInfo(EPassportAPIDataBuffer* p0, EPassportAPICVCertificateInfo** p1);

	/// <summary>
	/// The certificate calls exchange he pointers; the Get and Count forms take an existing he
	/// pointer as their first argument and write their result through the last one.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIRemoveCertificate(he* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetX509Certificate(he* p0, int p1, he** p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIGetX509CertificateCount(he* p0, int* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIAddX509Certificate(EPassportAPIDataBuffer* p0, he** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetCVCertificate(he* p0, int p1, he** p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetCVCertificateCount(he* p0, int* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIAddCVCertificate(EPassportAPIDataBuffer* p0, he** p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPISaveCertificateDatabase(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPILoadCertificateDatabase(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIGetMasterListInfo(hg* p0, sbyte** p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetRawMasterList(hg* p0, EPassportAPIDataBuffer** p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetRevocationListInfo(hf* p0, sbyte** p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetRawRevocationList(hf* p0, EPassportAPIDataBuffer** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPISetCVCertificateKey(he* p0, EPassportAPIDataBuffer* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetPrivateKey(he* p0, EPassportAPIDataBuffer** p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIFree(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetRawCertificate(he* p0, EPassportAPIDataBuffer** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIConvertImage(EPassportAPIImageFormat p0, EPassportAPIDataBuffer* p1, EPassportAPIImageFormat p2, EPassportAPIDataBuffer** p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIGetIDLOptionalIssuingAuthorityDetails(EPassportAPIDataBuffer* p0, EPassportAPIIDLOptionalIssuingAuthorityDetails** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetIDLOptionalLicenseHolderDetails(EPassportAPIDataBuffer* p0, EPassportAPIIDLOptionalLicenseHolderDetails** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetEUIdlTextElements(EPassportAPIDataBuffer* p0, EPassportAPIEUIDLTextElements** p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIGetIDLMandatoryTextElements(EPassportAPIDataBuffer* p0, EPassportAPIIDLMandatoryTextElements** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetAdditionalDocumentDetails(EPassportAPIDataBuffer* p0, EPassportAPIAdditionalDocumentDetails** p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetAdditionalPersonalDetails(EPassportAPIDataBuffer* p0, EPassportAPIAdditionalPersonalDetails** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetIDLImages(EPassportAPIDataBuffer* p0, EPassportAPIBiometricImageVector** p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetImages(EPassportAPIDataBuffer* p0, EPassportAPIBiometricImageVector** p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIGetMRZ(EPassportAPIDataBuffer* p0, sbyte** p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIGetPassports(sbyte* p0, sbyte* p1, EPassportAPIStringVector** p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetPassportReaders(EPassportAPIStringVector** p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIUnregisterCustomReader(sbyte* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIRegisterCustomReader(sbyte* p0, EPassportAPICustomReaderInterface* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int ePassportAPIClearPassiveAuthenticationInterface();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int ePassportAPIInitPassiveAuthenticationLocalStorage();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIInitPassiveAuthenticationTCCInterface(EPassportAPIWebserviceConfiguration* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int ePassportAPIClearTerminalAuthenticationInterface();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int ePassportAPIInitTerminalAuthenticationLocalStorage();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIInitTerminalAuthenticationTCCInterface(EPassportAPIWebserviceConfiguration* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIInitTerminalAuthenticationCallbackInterfaceEx(EPassportAPITerminalAuthenticationInterface* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int ePassportAPIFrameworkDestroy();

	/// <summary>
	/// wf calls this with a null destination and size 0 to learn the needed length, and wg calls it
	/// again to do the actual conversion into a caller buffer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

	/// <summary>
	/// Each bool argument marked UnmanagedType.U1 crosses to native code as a single byte.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPICheckFileSignatureFromData(EPassportAPIFileType p0, EPassportAPIDataBuffer* p1, [MarshalAs(UnmanagedType.U1)] bool p2, EPassportAPISignatureValidationResult* p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIFreePassport(ho* p0, EPassportAPIDisconnectMode p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetDocumentSignerCertificate(ho* p0, EPassportAPIFileType p1, EPassportAPIDataBuffer** p2, EPassportAPIDataBuffer** p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPICheckDatagroupHashFromData(EPassportAPIDataBuffer* p0, int p1, EPassportAPIDataBuffer* p2, EPassportAPICheckResult* p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPICheckDatagroupHash(ho* p0, int p1, EPassportAPICheckResult* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPICheckFileSignatureWithCSCACertificates(ho* p0, EPassportAPIFileType p1, EPassportAPIDataBufferArray* p2, EPassportAPISignatureValidationResult* p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPICheckFileSignature(ho* p0, EPassportAPIFileType p1, [MarshalAs(UnmanagedType.U1)] bool p2, EPassportAPISignatureValidationResult* p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetDatagroup(ho* p0, int p1, EPassportAPIDataBuffer** p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetDatagroupsFromData(EPassportAPIFileType p0, EPassportAPIDataBuffer* p1, uint* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetDatagroups(ho* p0, EPassportAPIFileType p1, uint* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIGetFile(ho* p0, EPassportAPIFileType p1, EPassportAPIDataBuffer** p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIPerformTerminalAuthentication2(ho* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIPerformChipAuthentication(ho* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIPerformActiveAuthentication(ho* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIFinishChipAuthenticationMapping(ho* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetPassportInfo(ho* p0, EPassportAPIPassportInfo** p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIPerformBap(ho* p0, sbyte* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIPerformPace(ho* p0, EPassportAPISecretType p1, sbyte* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIPerformBac(ho* p0, sbyte* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ePassportAPIGetMaxAPDUSize(ho* p0, int* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPISetMaxAPDUSize(ho* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int ePassportAPIGetATR(ho* p0, sbyte** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ePassportAPIInitPassport(sbyte* p0, sbyte* p1, ho** p2);

	/// <summary>
	/// ahl releases EPassportAPIDataBuffer memory through the free declared below, so any buffer
	/// given to ahl or aif has to come from an allocator that free can release.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(uint p0);

	/// <summary>
	/// agy uses the text this returns as the message of the EPassportAPIException it throws.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe sbyte* ePassportAPIGetLastError();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _gmtime64_s(tm* p0, long* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// ajm calls _cexit only while pi is set, and then clears pi so a second ajm does not call it
	/// again.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Releases whatever the exception_ptr at r holds by passing it to __ExceptionPtrDestroy.
	/// </summary>
	internal static unsafe void qf(std.exception_ptr* r)
	{
		__ExceptionPtrDestroy(r);
	}

	/// <summary>
	/// Copy assignment for exception_ptr: __ExceptionPtrCopy copies _Rhs into r, and r is returned
	/// so calls can be chained.
	/// </summary>
	[SpecialName]
	internal static unsafe std.exception_ptr* qg(std.exception_ptr* r, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(r, _Rhs);
		return r;
	}

	/// <summary>
	/// Placement form of new: it allocates nothing and returns _Where, so the caller constructs the
	/// object in storage it already owns.
	/// </summary>
	internal static unsafe void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Moves _Count bytes from _First2 to _First1 and returns _First1. A zero count returns _First1
	/// without calling memmove at all.
	/// </summary>
	internal static unsafe sbyte* qi(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		sbyte* result;
		if (_Count == 0)
		{
			result = _First1;
		}
		else
		{
			result = (sbyte*)memmove(_First1, _First2, _Count);
		}
		return result;
	}

	/// <summary>
	/// Copies one byte from _Right into _Left.
	/// </summary>
	internal static unsafe void qj(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// Copying this container base does not share state with A_0: it only writes 0 into the first
	/// int of r and returns r.
	/// </summary>
	[SpecialName]
	internal static unsafe std._Container_base12* qk(std._Container_base12* r, std._Container_base12* A_0)
	{
		*(int*)r = 0;
		return r;
	}

	/// <summary>
	/// Copies the parent's first int into the iterator, but only when _Parent is not null;
	/// otherwise r is left as it was.
	/// </summary>
	internal static unsafe void qn(std._Iterator_base12* r, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)r = *(int*)_Parent;
		}
	}

	internal static unsafe void* qo(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0)
		{
			return null;
		}
		// 4294967295 / _Sz below _Count means _Count * _Sz would overflow 32 bits; for _Sz 44, any
		// count above 97612893 trips this check.
		if (4294967295u / _Sz < _Count)
		{
			aks();
		}
		uint num = _Count * _Sz;
		void* result;
		// Only blocks of 4096 bytes or more take the aligned path; smaller blocks come straight
		// from @new with no header.
		if (_Try_aligned_allocation && 4096 <= num)
		{
			// 35 bytes of slack leave room for up to 31 bytes of rounding plus the 4-byte stored
			// pointer; if the sum wraps around, num2 ends up at or below num and aks is called.
			uint num2 = num + 35;
			if (num2 <= num)
			{
				aks();
			}
			uint num3 = (uint)@new(num2);
			if (num3 == 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// Rounds up to a multiple of 32. For example, @new returning 0x1004 gives 0x1027 & ~31
			// = 0x1020, and 0x1004 is then stored at 0x101C, 28 bytes below the result.
			result = (void*)((num3 + 35) & 4294967264u);
			*(int*)((nint)result - 4) = (int)num3;
		}
		else
		{
			result = @new(num);
			if (result == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return result;
	}

	/// <summary>
	/// Releases a block from qo given the same count and size. Blocks under 4096 bytes go straight
	/// to delete. For larger ones the pointer must be 32-byte aligned, the stored pointer below it
	/// must be lower, and the gap between them must be 4 to 35 bytes, as qo produces; any other
	/// value calls _invalid_parameter_noinfo_noreturn before the stored pointer is deleted.
	/// </summary>
	internal static unsafe void qp(void* _Ptr, uint _Count, uint _Sz)
	{
		if (_Count > 4294967295u / _Sz)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096 <= _Count * _Sz)
		{
			if (((uint)(nint)_Ptr & 0x1Fu) != 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// Reads the pointer that qo stored four bytes below the aligned address; in the qo
			// example this is 0x1004 read from 0x101C, a gap of 28, which passes both range
			// checks.
			uint num = *(uint*)((nint)_Ptr - 4);
			if (num >= (nuint)_Ptr)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num2 = (uint)(nint)((nint)_Ptr - num);
			if (4 > num2)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 35)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (void*)num;
		}
		delete(_Ptr);
	}

	/// <summary>
	/// Copy assignment that changes nothing: it returns r and ignores A_0.
	/// </summary>
	[SpecialName]
	internal static unsafe std.bl* qq(std.bl* r, std.bl* A_0)
	{
		return r;
	}

	/// <summary>
	/// These void* overloads are the entry points native code calls with its user pointer; each one
	/// casts that pointer to CustomReaderHandler* and forwards to the typed overload of the same
	/// name.
	/// </summary>
	internal static unsafe int rj(void* userptr)
	{
		return rj((EPassportAPI.CustomReaderHandler*)userptr);
	}

	internal static unsafe int rk(void* userptr)
	{
		return rk((EPassportAPI.CustomReaderHandler*)userptr);
	}

	internal static unsafe int rl(void* userptr)
	{
		return rl((EPassportAPI.CustomReaderHandler*)userptr);
	}

	internal static unsafe int rm(void* userptr, EPassportAPIDataBuffer* request, EPassportAPIDataBuffer** response)
	{
		return rm((EPassportAPI.CustomReaderHandler*)userptr, request, response);
	}

	/// <summary>
	/// Connect callback: reads the reader interface from the handle at r through ru and calls
	/// Connect. It returns 0 on success and never lets a managed exception escape to the native
	/// caller.
	/// </summary>
	internal static unsafe int rj(EPassportAPI.CustomReaderHandler* r)
	{
		try
		{
			ru((bw*)r).Connect();
			return 0;
		}
		catch (EPassportAPI.EPassportAPIException ex)
		{
			// An EPassportAPIException carries its own error, which ahi turns into the matching
			// native int; for example CardErrorAccessDenied comes back as 26.
			return ahi(ex.Error);
		}
		catch (Exception)
		{
			// Any other exception is reported as 1, the same code ahi gives FunctionFailed.
			return 1;
		}
	}

	/// <summary>
	/// Same pattern as rj but calls Disconnect.
	/// </summary>
	internal static unsafe int rk(EPassportAPI.CustomReaderHandler* r)
	{
		try
		{
			ru((bw*)r).Disconnect();
			return 0;
		}
		catch (EPassportAPI.EPassportAPIException ex)
		{
			return ahi(ex.Error);
		}
		catch (Exception)
		{
			return 1;
		}
	}

	/// <summary>
	/// Same pattern as rj but calls Reset.
	/// </summary>
	internal static unsafe int rl(EPassportAPI.CustomReaderHandler* r)
	{
		try
		{
			ru((bw*)r).Reset();
			return 0;
		}
		catch (EPassportAPI.EPassportAPIException ex)
		{
			return ahi(ex.Error);
		}
		catch (Exception)
		{
			return 1;
		}
	}

	/// <summary>
	/// Reads the length field that bv keeps at byte offset 16.
	/// </summary>
	internal static unsafe uint ro(std.bv* r)
	{
		return *(uint*)((nint)r + 16);
	}

	/// <summary>
	/// Reads the 32-bit GCHandle stored in the first four bytes of r and returns its target as a
	/// CustomReaderInterface; rw must have stored the handle and rv must not have freed it yet.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe EPassportAPI.CustomReaderInterface ru(bw* r)
	{
		return (EPassportAPI.CustomReaderInterface)((GCHandle)new IntPtr(*(int*)r)).Target;
	}

	/// <summary>
	/// Frees the GCHandle in the first four bytes and writes 0 there, so the holder no longer
	/// refers to a handle; calling it a second time would try to free a zero handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void rv(bw* r)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)r);
		gCHandle.Free();
		*(int*)r = 0;
	}

	/// <summary>
	/// Allocates a normal GCHandle for t, which keeps the interface from being collected while
	/// native code holds r, and stores the handle as 32 bits at r.
	/// </summary>
	internal static unsafe bw* rw(bw* r, EPassportAPI.CustomReaderInterface t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)r = (int)intPtr;
		return r;
	}

	/// <summary>
	/// Gives up ownership: returns the buffer pointer and zeroes the holder, so sb no longer
	/// reaches that buffer.
	/// </summary>
	internal static unsafe sbyte* rz(msclr.interop.details.ch* r)
	{
		sbyte* result = (sbyte*)(*(int*)r);
		*(int*)r = 0;
		return result;
	}

	/// <summary>
	/// Returns the buffer pointer while the holder keeps ownership.
	/// </summary>
	internal static unsafe sbyte* sa(msclr.interop.details.ch* r)
	{
		return (sbyte*)(*(int*)r);
	}

	/// <summary>
	/// Passes the held buffer to akr; it does not clear the pointer afterwards.
	/// </summary>
	internal static unsafe void sb(msclr.interop.details.ch* r)
	{
		akr((void*)(*(int*)r));
	}

	/// <summary>
	/// Stores an akp block of _size bytes as the holder's buffer; xu is the wide-character variant.
	/// </summary>
	internal static unsafe msclr.interop.details.ch* sc(msclr.interop.details.ch* r, uint _size)
	{
		*(int*)r = (int)akp(_size);
		return r;
	}

	/// <summary>
	/// Destructors for these types have nothing to release and are left empty.
	/// </summary>
	internal static unsafe void sd(std.db* r)
	{
	}

	internal static unsafe void se(std.df* r)
	{
	}

	internal static unsafe void sf(std.dg* r)
	{
	}

	internal static unsafe void sg(std.dk* r)
	{
	}

	internal static unsafe void sh(std.dl* r)
	{
	}

	internal static unsafe void si(std.dq* r)
	{
	}

	/// <summary>
	/// Copies _Count bytes from _First2 to _First1 one at a time, lowest address first, and returns
	/// _First1. num is the constant distance from source to destination, so _First2[num] is always
	/// the destination byte paired with *_First2.
	/// </summary>
	internal static unsafe byte* sj(byte* _First1, byte* _First2, uint _Count)
	{
		if (0u < _Count)
		{
			long num = _First1 - _First2;
			do
			{
				_First2[num] = *_First2;
				_Count--;
				_First2++;
			}
			while (_Count > 0);
		}
		return _First1;
	}

	internal static unsafe void sk(std.dl._Bxty* r)
	{
	}

	/// <summary>
	/// Returns the address of the length field at offset 16; tc gives the capacity field at offset
	/// 20.
	/// </summary>
	internal static unsafe uint* sl(std.db* r)
	{
		return (uint*)((nint)r + 16);
	}

	/// <summary>
	/// Resets the string at r to length _Newsize. When _Built is true and the capacity at offset 20
	/// is 16 or more, the first four bytes point at heap storage: the first _Newsize bytes are
	/// copied back into the inline area, then the heap block is freed with qp using capacity + 1
	/// bytes. In every case capacity becomes 15, length becomes _Newsize, and a zero byte is
	/// written after the last character. With _Built false, as agl uses it, no heap block is freed.
	/// </summary>
	internal static unsafe void so(std.bv* r, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
	{
		if (_Built && 16 <= *(uint*)((nint)r + 20))
		{
			byte* ptr = (byte*)(*(int*)r);
			if (0u < _Newsize)
			{
				uint num = _Newsize;
				byte* ptr2 = ptr;
				long num2 = (byte*)r - ptr;
				do
				{
					ptr2[num2] = *ptr2;
					num--;
					ptr2++;
				}
				while (num > 0);
			}
			qp(ptr, (uint)(*(int*)((nint)r + 20) + 1), 1u);
		}
		*(int*)((nint)r + 20) = 15;
		*(int*)((nint)r + 16) = (int)_Newsize;
		((byte*)((int)_Newsize + (nint)r))[0] = 0;
	}

	/// <summary>
	/// True when _Ptr points inside the current characters, from the data start up to but not
	/// including start + length. The data start is the heap pointer when capacity is 16 or more,
	/// otherwise r itself. For example, with inline data at r and length 5, r+4 gives true and r+5
	/// false; null is always false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool sp(std.bv* r, byte* _Ptr)
	{
		if (_Ptr != null)
		{
			uint num = *(uint*)((nint)r + 20);
			byte* ptr;
			if (16 <= num)
			{
				ptr = (byte*)(*(int*)r);
			}
			else
			{
				ptr = (byte*)r;
			}
			if ((nuint)_Ptr >= (nuint)ptr)
			{
				byte* ptr2;
				if (16 <= num)
				{
					ptr2 = (byte*)(*(int*)r);
				}
				else
				{
					ptr2 = (byte*)r;
				}
				if ((nuint)(*(uint*)((nint)r + 16) + ptr2) > (nuint)_Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal static unsafe void ss(std.dq._Bxty* r)
	{
	}

	/// <summary>
	/// Returns s unchanged; r and the _Nil tag are ignored.
	/// </summary>
	internal static unsafe std.ds* st(std.ds* r, std.ds* s, std._Nil A_0)
	{
		return s;
	}

	/// <summary>
	/// Length field at offset 16 of df, laid out like the other string types.
	/// </summary>
	internal static unsafe uint* su(std.df* r)
	{
		return (uint*)((nint)r + 16);
	}

	/// <summary>
	/// These casts work because the df object begins with the ds part; no offset is added.
	/// </summary>
	internal static unsafe std.ds* sv(std.df* r)
	{
		return (std.ds*)r;
	}

	internal static unsafe std.ds* alp(std.df* r)
	{
		return (std.ds*)r;
	}

	internal static unsafe void sz(byte* _Left, byte* _Right)
	{
		*_Left = *_Right;
	}

	internal static unsafe void tb(std.dx* r, byte* _Ptr, uint _Count)
	{
		qp(_Ptr, _Count, 1u);
	}

	internal static unsafe uint* tc(std.db* r)
	{
		return (uint*)((nint)r + 20);
	}

	internal static unsafe uint* alm(std.db* r)
	{
		return (uint*)((nint)r + 16);
	}

	internal static unsafe std.dl._Bxty* td(std.db* r)
	{
		return (std.dl._Bxty*)r;
	}

	internal static unsafe std.dl* te(std.db* r)
	{
		return (std.dl*)r;
	}

	internal static unsafe std.dl* als(std.db* r)
	{
		return (std.dl*)r;
	}

	internal static unsafe std.dx* tf(std.db* r)
	{
		return (std.dx*)r;
	}

	/// <summary>
	/// Clamps a requested count to what is left after _Off: the smaller of _Size and length - _Off.
	/// For length 10 and _Off 4, a request of 100 gives 6 and a request of 3 gives 3. _Off is
	/// assumed not to be larger than the length.
	/// </summary>
	internal static unsafe uint tj(std.bv* r, uint _Off, uint _Size)
	{
		uint num = *(uint*)((nint)r + 16) - _Off;
		if (_Size <= num)
		{
			return _Size;
		}
		return num;
	}

	/// <summary>
	/// Fixed maximum length, one less than uint.MaxValue, so that a length plus its terminating
	/// zero still fits in 32 bits.
	/// </summary>
	internal static unsafe uint tk(std.bv* r)
	{
		return 4294967294u;
	}

	internal static unsafe std.ds* tn(std.dk* r)
	{
		return (std.ds*)r;
	}

	internal static unsafe std.ds* alu(std.dk* r)
	{
		return (std.ds*)r;
	}

	internal static unsafe std.eg* tp(std.eg* r, std.eg* _Al)
	{
		return r;
	}

	internal static unsafe void tq(std.ds* r, sbyte* _Ptr, uint _Count)
	{
		qp(_Ptr, _Count, 1u);
	}

	internal static unsafe uint* tr(std.df* r)
	{
		return (uint*)((nint)r + 20);
	}

	internal static unsafe uint* alo(std.df* r)
	{
		return (uint*)((nint)r + 16);
	}

	internal static unsafe std.dq._Bxty* ts(std.df* r)
	{
		return (std.dq._Bxty*)r;
	}

	internal static unsafe std.dq* tt(std.df* r)
	{
		return (std.dq*)r;
	}

	internal static unsafe std.dq* alw(std.df* r)
	{
		return (std.dq*)r;
	}

	/// <summary>
	/// Same clamp as tj, for bm: min(_Size, length - _Off).
	/// </summary>
	internal static unsafe uint ty(std.bm* r, uint _Off, uint _Size)
	{
		uint num = *(uint*)((nint)r + 16) - _Off;
		if (_Size <= num)
		{
			return _Size;
		}
		return num;
	}

	/// <summary>
	/// Moves _Count bytes from _First2 to _First1 and returns _First1, with overlapping ranges
	/// handled. When the source starts below the destination and its end passes the destination
	/// start, bytes are copied from the last one down; otherwise they are copied from the first one
	/// up. For example, source 100, destination 102 and count 5 overlap because 105 &gt; 102, so
	/// byte 104 goes to 106 first.
	/// </summary>
	internal static unsafe byte* ua(byte* _First1, byte* _First2, uint _Count)
	{
		if ((nuint)_First2 < (nuint)_First1)
		{
			uint num = (uint)((int)_Count + (nint)_First2);
			if (!((nuint)_First1 >= num))
			{
				byte* num2 = _First1 + _Count;
				byte* num3 = (byte*)num;
				if (0u >= _Count)
				{
					return _First1;
				}
				do
				{
					num3--;
					num2--;
					*num2 = *num3;
					_Count--;
				}
				while (_Count > 0);
				return _First1;
			}
		}
		if (0u < _Count)
		{
			long num4 = _First1 - _First2;
			do
			{
				_First2[num4] = *_First2;
				_Count--;
				_First2++;
			}
			while (_Count > 0);
		}
		return _First1;
	}

	internal static unsafe std.dl* ub(std.dg* r)
	{
		return (std.dl*)r;
	}

	internal static unsafe std.dl* alx(std.dg* r)
	{
		return (std.dl*)r;
	}

	internal static unsafe std.dx* uc(std.dg* r)
	{
		return (std.dx*)r;
	}

	/// <summary>
	/// Maximum element count for byte allocators; the allocate helpers below rely on qo's overflow
	/// check instead of any tighter limit.
	/// </summary>
	internal static unsafe uint ud(std.dx* r, std._Nil A_0)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Allocates _Count bytes through qo with alignment allowed; tb must release the block with the
	/// same count so qp takes the matching branch.
	/// </summary>
	internal static unsafe byte* ue(std.dx* r, uint _Count)
	{
		return (byte*)qo(_Count, 1u, _Try_aligned_allocation: true);
	}

	internal static unsafe std.dx* alt(std.db* r)
	{
		return (std.dx*)r;
	}

	internal static unsafe void ug(std.ek* r, byte* _Ptr, uint _Count)
	{
		qp(_Ptr, _Count, 1u);
	}

	internal static unsafe std.dq* uh(std.dk* r)
	{
		return (std.dq*)r;
	}

	internal static unsafe std.dq* alz(std.dk* r)
	{
		return (std.dq*)r;
	}

	/// <summary>
	/// Same maximum length as tk, for bm strings.
	/// </summary>
	internal static unsafe uint uk(std.bm* r)
	{
		return 4294967294u;
	}

	[SpecialName]
	internal static unsafe std.eh* ul(std.eh* r, std.eh* A_0)
	{
		return r;
	}

	internal static unsafe void um(std.eg* r, sbyte* _Ptr, uint _Count)
	{
		qp(_Ptr, _Count, 1u);
	}

	[SpecialName]
	internal static unsafe std.eg* un(std.eg* r, std.eg* A_0)
	{
		return r;
	}

	internal static unsafe std.dx* aly(std.dg* r)
	{
		return (std.dx*)r;
	}

	internal static unsafe uint uo(std.ek* _Al)
	{
		return uint.MaxValue;
	}

	internal static unsafe byte* up(std.ek* r, uint _Count)
	{
		return (byte*)qo(_Count, 1u, _Try_aligned_allocation: true);
	}

	internal static unsafe uint uq(std.ds* r, std._Nil A_0)
	{
		return uint.MaxValue;
	}

	internal static unsafe sbyte* ur(std.ds* r, uint _Count)
	{
		return (sbyte*)qo(_Count, 1u, _Try_aligned_allocation: true);
	}

	internal static unsafe uint us(std.ek* r)
	{
		return uint.MaxValue;
	}

	internal static unsafe uint ut(std.eg* _Al)
	{
		return uint.MaxValue;
	}

	internal static unsafe sbyte* uu(std.eg* r, uint _Count)
	{
		return (sbyte*)qo(_Count, 1u, _Try_aligned_allocation: true);
	}

	internal static unsafe uint uv(std.eg* r)
	{
		return uint.MaxValue;
	}

	internal static unsafe std.ds* uw(std.ds* _Arg)
	{
		return _Arg;
	}

	internal static unsafe byte** uz(byte** _Val)
	{
		return _Val;
	}

	internal static unsafe void va(std.dx* r, byte** _Ptr)
	{
	}

	internal static unsafe byte* vb(byte* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe std.ds* vc(std.ds* r, std.eg* _Right)
	{
		return r;
	}

	internal static unsafe sbyte** vd(sbyte** _Val)
	{
		return _Val;
	}

	internal static unsafe void ve(std.ds* r, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte* vf(sbyte* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Writes the pointer held in s into the slot at _Ptr; a null slot address is skipped. vh, vv,
	/// vx, wb, wc, aam, abe and abv do the same for their own types.
	/// </summary>
	internal static unsafe void vg(std.ds* r, sbyte** _Ptr, sbyte** s)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)s;
		}
	}

	internal static unsafe void vh(std.dx* r, byte** _Ptr, byte** s)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)s;
		}
	}

	internal static unsafe std.dx* vk(std.dx* r)
	{
		return r;
	}

	internal static unsafe std.dl._Bxty* vm(std.dl._Bxty* r)
	{
		return r;
	}

	internal static unsafe std.ek* vn(std.ek* r)
	{
		return r;
	}

	internal static unsafe std.dq._Bxty* vo(std.dq._Bxty* r)
	{
		return r;
	}

	internal static unsafe std.ds* vp(std.ds* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void vr(std.ek* _Al, byte** _Ptr)
	{
	}

	internal static unsafe std.eg* vs(std.eg* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void vt(std.eg* _Al, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte** vu(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void vv(std.eg* _Al, sbyte** _Ptr, sbyte** r)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)r;
		}
	}

	internal static unsafe byte** vw(byte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void vx(std.ek* _Al, byte** _Ptr, byte** r)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)r;
		}
	}

	internal static unsafe std.ds* vy(std.ds* r, std.ds* _Right)
	{
		return r;
	}

	internal static unsafe void vz(std.ek* r, byte** _Ptr)
	{
	}

	internal static unsafe void wa(std.eg* r, sbyte** _Ptr)
	{
	}

	internal static unsafe void wb(std.eg* r, sbyte** _Ptr, sbyte** s)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)s;
		}
	}

	internal static unsafe void wc(std.ek* r, byte** _Ptr, byte** s)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)s;
		}
	}

	internal static unsafe void delete(void* A_0, void* A_1)
	{
	}

	/// <summary>
	/// Compares _Count bytes as unsigned values and returns -1, 0 or 1 at the first difference. A
	/// first byte in _First1 below the one in _First2 skips the loop and returns -1. Comparing "ab"
	/// with "ac" over 2 bytes: the first pair is equal, the second gives 'b' &lt; 'c', so -1. A
	/// zero count returns 0.
	/// </summary>
	internal static unsafe int wd(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		if (_Count == 0)
		{
			return 0;
		}
		uint num = _Count;
		sbyte* ptr = _First2;
		int result = 0;
		byte b = (byte)(*_First1);
		byte b2;
		if (b >= (b2 = (byte)(*_First2)))
		{
			long num2 = _First1 - _First2;
			while (true)
			{
				if (b > b2)
				{
					return 1;
				}
				if (num == 1)
				{
					return result;
				}
				ptr++;
				num--;
				b = (byte)ptr[num2];
				b2 = (byte)(*ptr);
				if (b < b2)
				{
					break;
				}
			}
		}
		return -1;
	}

	internal static unsafe void we(std._Iterator_base0* r, void* A_0)
	{
	}

	/// <summary>
	/// Returns how many wide characters a narrow string of _count bytes converts to, plus 1 for a
	/// terminating zero. Counts over int.MaxValue throw ArgumentOutOfRangeException, and a zero
	/// result for a non-empty input throws ArgumentException. Code page 3 is passed to
	/// MultiByteToWideChar here and in wg, so both calls measure and convert in the same way.
	/// </summary>
	internal static unsafe uint wf(sbyte* _str, uint _count)
	{
		if (_count > 2147483647u)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		uint num = (uint)MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
		if (num == 0 && _count != 0)
		{
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		return num + 1;
	}

	/// <summary>
	/// Converts _count narrow bytes into _dest, which holds _size wide characters, and writes a
	/// terminating zero after them. The result must leave room for that zero (num &lt; _size) and
	/// may be 0 only when _size is 1. For example, 5 bytes into a buffer of 6 gives num 5, and
	/// _dest[5] is set to 0.
	/// </summary>
	internal static unsafe void wg(char* _dest, uint _size, sbyte* _src, uint _count)
	{
		if (_size <= 2147483647u && _count <= 2147483647u)
		{
			uint num = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
			if (num < _size && (num != 0 || _size == 1))
			{
				*(short*)((nint)_dest + num * 2) = 0;
				return;
			}
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
	}

	/// <summary>
	/// Both wk overloads return r unchanged; the second ignores A_0.
	/// </summary>
	internal static unsafe std.hv* wk(std.hv* r)
	{
		return r;
	}

	[SpecialName]
	internal static unsafe std.hv* wk(std.hv* r, std.hv* A_0)
	{
		return r;
	}

	/// <summary>
	/// Destructor for a logging handler: xl frees its GCHandle, then bit 0 of A_0 decides whether
	/// the handler's own 4 bytes are deleted as well. Other bits of A_0 are not looked at, and r is
	/// returned either way.
	/// </summary>
	internal static unsafe void* wm(EPassportAPI.LoggingHandler* r, uint A_0)
	{
		xl((ib*)r);
		if ((A_0 & 1) != 0)
		{
			delete(r, 4u);
		}
		return r;
	}

	/// <summary>
	/// Frees only the GCHandle and leaves the handler memory in place.
	/// </summary>
	internal static unsafe void wq(EPassportAPI.LoggingHandler* r)
	{
		xl((ib*)r);
	}

	/// <summary>
	/// Gives up ownership of the handler: returns the pointer and zeroes the holder, so ww no
	/// longer destroys it.
	/// </summary>
	internal static unsafe EPassportAPI.CustomReaderHandler* wu(std.hw* r)
	{
		EPassportAPI.CustomReaderHandler* result = (EPassportAPI.CustomReaderHandler*)(*(int*)r);
		*(int*)r = 0;
		return result;
	}

	/// <summary>
	/// Returns the handler pointer while the holder keeps ownership.
	/// </summary>
	internal static unsafe EPassportAPI.CustomReaderHandler* wv(std.hw* r)
	{
		return (EPassportAPI.CustomReaderHandler*)(*(int*)r);
	}

	/// <summary>
	/// Destroys the owned handler: a null pointer is skipped, otherwise it is passed to wn with 1
	/// as its second argument.
	/// </summary>
	internal static unsafe void ww(std.hw* r)
	{
		EPassportAPI.CustomReaderHandler* userptr = (EPassportAPI.CustomReaderHandler*)(*(int*)r);
		if (userptr != null)
		{
			wn(userptr, 1u);
		}
	}

	/// <summary>
	/// Stores _Ptr as the owned handler pointer, replacing the old value without releasing it.
	/// </summary>
	internal static unsafe std.hw* wx(std.hw* r, EPassportAPI.CustomReaderHandler* _Ptr)
	{
		*(int*)r = (int)_Ptr;
		return r;
	}

	/// <summary>
	/// The iterator's first int is a node pointer, and the node's value begins 16 bytes in.
	/// </summary>
	internal static unsafe std.hx* wz(std.hr* r)
	{
		return (std.hx*)((nint)(*(int*)r) + 16);
	}

	/// <summary>
	/// Iterators are unequal when their node pointers differ; xy is the equality test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool xa(std.hq* r, std.hq* _Right)
	{
		return (byte)((*(int*)r != *(int*)_Right) ? 1u : 0u) != 0;
	}

	/// <summary>
	/// Copies the head-node pointer of the container at r into the iterator s and returns s.
	/// </summary>
	internal static unsafe std.hr* xd(std.hy* r, std.hr* s)
	{
		*(int*)s = *(int*)r;
		return s;
	}

	/// <summary>
	/// Same release, get, destroy and store set as wu, wv, ww and wx, but for logging handlers; xi
	/// frees the GCHandle and deletes 4 bytes itself.
	/// </summary>
	internal static unsafe EPassportAPI.LoggingHandler* xg(std.hz* r)
	{
		EPassportAPI.LoggingHandler* result = (EPassportAPI.LoggingHandler*)(*(int*)r);
		*(int*)r = 0;
		return result;
	}

	internal static unsafe EPassportAPI.LoggingHandler* xh(std.hz* r)
	{
		return (EPassportAPI.LoggingHandler*)(*(int*)r);
	}

	internal static unsafe void xi(std.hz* r)
	{
		EPassportAPI.LoggingHandler* loggingHandlerPtr = (EPassportAPI.LoggingHandler*)(*(int*)r);
		if (loggingHandlerPtr != null)
		{
			xl((ib*)loggingHandlerPtr);
			delete(loggingHandlerPtr, 4u);
		}
	}

	internal static unsafe std.hz* xj(std.hz* r, EPassportAPI.LoggingHandler* _Ptr)
	{
		*(int*)r = (int)_Ptr;
		return r;
	}

	/// <summary>
	/// Frees the GCHandle held at r and zeroes it; xl, aea, aeb and ajv do the same for their own
	/// holder types.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void xk(ia* r)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)r);
		gCHandle.Free();
		*(int*)r = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void xl(ib* r)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)r);
		gCHandle.Free();
		*(int*)r = 0;
	}

	/// <summary>
	/// Sets the head pointer and the count at offset 4 to 0, then stores the head node that zx
	/// returns. yf and yp follow the same steps.
	/// </summary>
	internal static unsafe std.hp* xn(std.hp* r)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		*(int*)r = (int)zx((std.ih*)r);
		return r;
	}

	/// <summary>
	/// Overload that passes 0 as the third argument.
	/// </summary>
	internal static unsafe void xp(std.bm* r, uint _Newsize)
	{
		xp(r, _Newsize, 0);
	}

	/// <summary>
	/// Returns the wide-character buffer pointer held at r.
	/// </summary>
	internal static unsafe char* xs(msclr.interop.details.ci* r)
	{
		return (char*)(*(int*)r);
	}

	internal static unsafe void xt(msclr.interop.details.ci* r)
	{
		akr((void*)(*(int*)r));
	}

	/// <summary>
	/// Allocates room for _size wide characters, two bytes each. A _size above int.MaxValue would
	/// wrap when doubled, so uint.MaxValue is requested instead, a size akp cannot meet.
	/// </summary>
	internal static unsafe msclr.interop.details.ci* xu(msclr.interop.details.ci* r, uint _size)
	{
		uint num;
		if (_size <= 2147483647u)
		{
			num = _size << 1;
		}
		else
		{
			num = uint.MaxValue;
		}
		*(int*)r = (int)akp(num);
		return r;
	}

	internal static unsafe std.hx* xv(std.hx* _Val)
	{
		return _Val;
	}

	internal static unsafe std.hr* wy(std.hr* r)
	{
		yv((std.io*)r);
		return r;
	}

	internal static unsafe std.hx* xw(std.hr* r)
	{
		return (std.hx*)((nint)(*(int*)r) + 16);
	}

	/// <summary>
	/// Stores the node pointer and ignores _Plist; yn and yw do the same for their types.
	/// </summary>
	internal static unsafe std.hr* xx(std.hr* r, std.ie* _Pnode, std.ig* _Plist)
	{
		*(int*)r = (int)_Pnode;
		return r;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool xy(std.hq* r, std.hq* _Right)
	{
		return (byte)((*(int*)r == *(int*)_Right) ? 1u : 0u) != 0;
	}

	internal static unsafe std.ie** xz(std.ih* r)
	{
		return (std.ie**)r;
	}

	internal static unsafe std.ig* ya(std.ih* r)
	{
		return (std.ig*)r;
	}

	/// <summary>
	/// Releases the head node as one 44-byte element, matching the size that zy and zz allocate.
	/// </summary>
	internal static unsafe void yb(std.ih* r)
	{
		qp((void*)(*(int*)r), 1u, 44u);
	}

	internal static unsafe std.ie** yd(std.hy* r)
	{
		return (std.ie**)(*(int*)r);
	}

	/// <summary>
	/// Both ye overloads forward to aaf with the key and return s.
	/// </summary>
	internal static unsafe std.ii* ye(std.hy* r, std.ii* s, std.bm* _Keyval)
	{
		aaf(r, s, _Keyval);
		return s;
	}

	internal static unsafe std.ij* ye(std.hy* r, std.ij* s, std.bm* _Keyval)
	{
		aaf(r, s, _Keyval);
		return s;
	}

	internal static unsafe std.hy* yf(std.hy* r, std.ik* _Parg)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		*(int*)r = (int)zx((std.ih*)r);
		return r;
	}

	/// <summary>
	/// Three-way compare of two byte strings with their own lengths. The shorter length is compared
	/// byte by byte as unsigned values, and the first difference decides the result. If all
	/// compared bytes are equal, the shorter string sorts first. For example, "abc" (3) against
	/// "ab" (2) matches for 2 bytes, then 3 &gt; 2 gives 1.
	/// </summary>
	internal static unsafe int yh(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
	{
		uint num;
		if (_Left_size >= _Right_size)
		{
			num = _Right_size;
		}
		else
		{
			num = _Left_size;
		}
		if (num != 0)
		{
			uint num2 = num;
			sbyte* ptr = _Right;
			int result = 0;
			byte b = (byte)(*_Left);
			byte b2;
			if (b >= (b2 = (byte)(*_Right)))
			{
				long num3 = _Left - _Right;
				while (true)
				{
					if (b > b2)
					{
						result = 1;
						break;
					}
					if (num2 == 1)
					{
						break;
					}
					ptr++;
					num2--;
					b = (byte)ptr[num3];
					b2 = (byte)(*ptr);
					if (b < b2)
					{
						result = -1;
						break;
					}
				}
			}
			else
			{
				result = -1;
			}
			if (result != 0)
			{
				return result;
			}
		}
		if (_Left_size < _Right_size)
		{
			return -1;
		}
		return (int)((_Left_size > _Right_size) ? 1u : 0u);
	}

	/// <summary>
	/// Moves the string at _Right into r. A _Right with capacity below 16 keeps its text inline, so
	/// length + 1 bytes (text and terminator) are copied. Otherwise r takes over the heap pointer
	/// and _Right's pointer is zeroed so the block is not freed twice. Length and capacity are
	/// copied, then sx is called on _Right with false and 0.
	/// </summary>
	internal static unsafe void yi(std.bm* r, std.bm* _Right)
	{
		if (*(uint*)((nint)_Right + 20) < 16)
		{
			uint num = *(uint*)((nint)_Right + 16) + 1u;
			if (num != 0)
			{
				memmove(r, _Right, num);
			}
		}
		else
		{
			if (r != null)
			{
				*(int*)r = *(int*)_Right;
			}
			*(int*)_Right = 0;
		}
		*(int*)((nint)r + 16) = *(int*)((nint)_Right + 16);
		*(int*)((nint)r + 20) = *(int*)((nint)_Right + 20);
		sx(_Right, false, 0u);
	}

	internal static unsafe std.im* yj(std.il* r)
	{
		return (std.im*)r;
	}

	internal static unsafe std.ig* yk(std.im* r)
	{
		return (std.ig*)r;
	}

	internal static unsafe std.hq* yl(std.hq* r)
	{
		yv((std.io*)r);
		return r;
	}

	internal static unsafe std.hx* ym(std.hq* r)
	{
		return (std.hx*)((nint)(*(int*)r) + 16);
	}

	internal static unsafe std.hq* yn(std.hq* r, std.ie* _Pnode, std.ig* _Plist)
	{
		*(int*)r = (int)_Pnode;
		return r;
	}

	internal static unsafe std.ie** ama(std.ih* r)
	{
		return (std.ie**)r;
	}

	/// <summary>
	/// Releases one 44-byte node through qp; acj does the same.
	/// </summary>
	internal static unsafe void yo(std.ih* r, std.ie* _Pnode)
	{
		qp(_Pnode, 1u, 44u);
	}

	internal static unsafe std.ih* yp(std.ih* r, std.ik* _Parg)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		*(int*)r = (int)zx(r);
		return r;
	}

	internal static unsafe std.ie** yq(std.ie* _Pnode)
	{
		return (std.ie**)_Pnode;
	}

	internal static unsafe std.ie* yu(std.io* r)
	{
		return (std.ie*)(*(int*)r);
	}

	internal static unsafe std.io* yw(std.io* r, std.ie* _Pnode, std.ig* _Plist)
	{
		*(int*)r = (int)_Pnode;
		return r;
	}

	/// <summary>
	/// A node keeps its value 16 bytes in, after three 4-byte links at offsets 0, 4 and 8 and
	/// single bytes at 12 and 13.
	/// </summary>
	internal static unsafe std.hx* yx(std.ie* _Pnode)
	{
		return (std.hx*)((nint)_Pnode + 16);
	}

	internal static unsafe std.ie** yy(std.ie* _Pnode)
	{
		return (std.ie**)_Pnode;
	}

	internal static unsafe void yz(std.ip* r, std.ie* _Ptr, uint _Count)
	{
		qp(_Ptr, _Count, 44u);
	}

	/// <summary>
	/// The element count sits at offset 4, right after the head pointer.
	/// </summary>
	internal static unsafe uint* za(std.ih* r)
	{
		return (uint*)((nint)r + 4);
	}

	internal static unsafe std.ig* amb(std.ih* r)
	{
		return (std.ig*)r;
	}

	internal static unsafe std.ip* zb(std.ih* r)
	{
		return (std.ip*)r;
	}

	/// <summary>
	/// Replaces the head pointer with a new one from zx; the old head is not released here.
	/// </summary>
	internal static unsafe void zc(std.ih* r)
	{
		*(int*)r = (int)zx(r);
	}

	internal static unsafe std.hx* zf(std.ie* _Pnode)
	{
		return (std.hx*)((nint)_Pnode + 16);
	}

	/// <summary>
	/// Link at offset 8 of the node; zh and zt give the one at offset 4, and yq and yy the one at
	/// offset 0.
	/// </summary>
	internal static unsafe std.ie** zg(std.ie* _Pnode)
	{
		return (std.ie**)((nint)_Pnode + 8);
	}

	internal static unsafe std.ie** zh(std.ie* _Pnode)
	{
		return (std.ie**)((nint)_Pnode + 4);
	}

	/// <summary>
	/// Byte at offset 13 of the node; zj and zv give the byte at offset 12.
	/// </summary>
	internal static unsafe sbyte* zi(std.ie* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 13);
	}

	internal static unsafe sbyte* zj(std.ie* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// Follows the head pointer and returns the address of its offset-4 link; zm gives its offset-8
	/// link.
	/// </summary>
	internal static unsafe std.ie** zl(std.hy* r)
	{
		return (std.ie**)((nint)(*(int*)r) + 4);
	}

	internal static unsafe std.ie** zm(std.hy* r)
	{
		return (std.ie**)((nint)(*(int*)r) + 8);
	}

	internal static unsafe std.im* amc(std.il* r)
	{
		return (std.im*)r;
	}

	internal static unsafe std.ig* amd(std.im* r)
	{
		return (std.ig*)r;
	}

	internal static unsafe std.ip* zp(std.im* r)
	{
		return (std.ip*)r;
	}

	internal static unsafe std.ie** zs(std.ie* _Pnode)
	{
		return (std.ie**)((nint)_Pnode + 8);
	}

	internal static unsafe std.ie** zt(std.ie* _Pnode)
	{
		return (std.ie**)((nint)_Pnode + 4);
	}

	internal static unsafe sbyte* zu(std.ie* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 13);
	}

	internal static unsafe sbyte* zv(std.ie* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 12);
	}

	internal static unsafe void zw(std.iq* r, std.ie* _Ptr, uint _Count)
	{
		qp(_Ptr, _Count, 44u);
	}

	/// <summary>
	/// Allocates _Count nodes of 44 bytes through qo; yz and zw release them with the same element
	/// size.
	/// </summary>
	internal static unsafe std.ie* zy(std.ip* r, uint _Count)
	{
		return (std.ie*)qo(_Count, 44u, _Try_aligned_allocation: true);
	}

	internal static unsafe std.ie* zz(std.iq* r, uint _Count)
	{
		return (std.ie*)qo(_Count, 44u, _Try_aligned_allocation: true);
	}

	/// <summary>
	/// Runs aau for the key and returns s.
	/// </summary>
	internal static unsafe std.ir* aac(std.hp* r, std.ir* s, std.bm* _Keyval)
	{
		aau(r, s, _Keyval);
		return s;
	}

	internal static unsafe std.bm* aad(std.bm* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hx* aae(std.hx* _Val)
	{
		return _Val;
	}

	internal static unsafe std.ie** aah(std.ie** _Val)
	{
		return _Val;
	}

	internal static unsafe void aai(std.ip* r, std.ie** _Ptr)
	{
	}

	/// <summary>
	/// Leaves the two ints at r as 0 and 0; the copied _Zero_then_variadic_args_t value is not
	/// used.
	/// </summary>
	internal static unsafe std.il* aaj(std.il* r, std._One_then_variadic_args_t __unnamed000, std.ik* _Val1, std._Zero_then_variadic_args_t* s)
	{
		std._Zero_then_variadic_args_t _Zero_then_variadic_args_t = *s;
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		return r;
	}

	/// <summary>
	/// Swaps the two bytes through a temporary.
	/// </summary>
	internal static unsafe void aak(sbyte* _Left, sbyte* _Right)
	{
		sbyte b = *_Left;
		*_Left = *_Right;
		*_Right = b;
	}

	internal static unsafe void aam(std.ip* r, std.ie** _Ptr, std.ie** s)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)s;
		}
	}

	internal static unsafe std.ik* aan(std.ih* r)
	{
		return (std.ik*)r;
	}

	internal static unsafe std.bm* aao(std.hy* r, std.ie* _Pnode)
	{
		return (std.bm*)((nint)_Pnode + 16);
	}

	/// <summary>
	/// Key ordering: true only when xo returns a negative value for _Left and _Right. abf and abz
	/// use the same test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool aap(std.ik* r, std.bm* _Left, std.bm* _Right)
	{
		return (byte)((xo(_Left, _Right) < 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.ds* vy(std.ds* r)
	{
		return r;
	}

	internal static unsafe std.eg* un(std.eg* r)
	{
		return r;
	}

	internal static unsafe std.ik* aaq(std.il* r)
	{
		return (std.ik*)r;
	}

	internal static unsafe std.bm* aar(std.hy* r, std.hx* _Val)
	{
		return (std.bm*)_Val;
	}

	internal static unsafe void aax(std.iq* _Al, std.ie** _Ptr)
	{
	}

	internal static unsafe std.ik* aay(std.ik* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std._Zero_then_variadic_args_t* aaz(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.im* aba(std.im* r, std._Zero_then_variadic_args_t A_0)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		return r;
	}

	internal static unsafe sbyte* abb(sbyte* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ie** abd(std.ie** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void abe(std.iq* _Al, std.ie** _Ptr, std.ie** r)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)r;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool abf(std.bm* _Left, std.bm* _Right)
	{
		return (byte)((xo(_Left, _Right) < 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.bm* abg(std.hx* _Val)
	{
		return (std.bm*)_Val;
	}

	internal static unsafe std.ig* abh(std.ig* r)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		return r;
	}

	internal static unsafe std.ip* abi(std.ip* r)
	{
		return r;
	}

	internal static unsafe std.ik* amh(std.ih* r)
	{
		return (std.ik*)r;
	}

	/// <summary>
	/// Stores the node pointer that abw finds for _Keyval in s and returns s.
	/// </summary>
	internal static unsafe std.hr* abj(std.hy* r, std.hr* s, std.bm* _Keyval)
	{
		*(int*)s = (int)abw(r, _Keyval);
		return s;
	}

	internal static unsafe std.ik* ami(std.il* r)
	{
		return (std.ik*)r;
	}

	internal static unsafe std.iq* abk(std.iq* r)
	{
		return r;
	}

	internal static unsafe std.bm* abl(std.bm* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.iv* abm(std.iv* r, std.bm* s)
	{
		*(int*)r = (int)s;
		return r;
	}

	internal static unsafe std.hv* abn(std.hv* r)
	{
		return r;
	}

	/// <summary>
	/// Insert step: ace builds a node from the piecewise arguments, then acf links it in at _Where,
	/// given the node's value address (node + 16) and the node itself. The resulting iterator is
	/// written to s.
	/// </summary>
	internal static unsafe std.hr* abo(std.hy* r, std.hr* s, std.hq _Where, std.piecewise_construct_t* t, std.iv* ar, std.hv* @as)
	{
		std.ie* ie = ace((std.ih*)r, t, ar, @as);
		acf(r, s, _Where, (std.hx*)((nint)ie + 16), ie);
		return s;
	}

	internal static unsafe std.hr* abr(std.hr* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hq* abs(std.hq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void abt(std.iq* r, std.ie** _Ptr)
	{
	}

	internal static unsafe void abv(std.iq* r, std.ie** _Ptr, std.ie** s)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)s;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool abz(std.hy* r, std.bm* _Left, std.bm* _Right)
	{
		return (byte)((xo(_Left, _Right) < 0) ? 1u : 0u) != 0;
	}

	internal static unsafe std.iv* aca(std.iv* r, std.bm* _This_arg)
	{
		*(int*)r = (int)_This_arg;
		return r;
	}

	internal static unsafe std.piecewise_construct_t* acb(std.piecewise_construct_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.iv* acc(std.iv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hv* acd(std.hv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hr* acg(std.hr* _Arg)
	{
		return _Arg;
	}

	internal static unsafe bool* ach(bool* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hq* aci(std.hq* r)
	{
		acn((std.io*)r);
		return r;
	}

	internal static unsafe std.hq* yn(std.hq* r)
	{
		*(int*)r = 0;
		return r;
	}

	internal static unsafe void acj(std.ih* r, std.ie* _Pnode)
	{
		qp(_Pnode, 1u, 44u);
	}

	/// <summary>
	/// Element count at offset 4 of the container.
	/// </summary>
	internal static unsafe uint acm(std.hy* r)
	{
		return *(uint*)((nint)r + 4);
	}

	internal static unsafe std.io* yw(std.io* r)
	{
		*(int*)r = 0;
		return r;
	}

	internal static unsafe uint* ame(std.ih* r)
	{
		return (uint*)((nint)r + 4);
	}

	internal static unsafe std.hv* aco(std.hv* r, std._Exact_args_t A_0)
	{
		return r;
	}

	internal static unsafe std.iw* acp(std.iw* r, std.bm* _Arg)
	{
		*(int*)r = (int)_Arg;
		return r;
	}

	internal static unsafe void acq(std.ip* r, std.hx* _Ptr, std.piecewise_construct_t* s, std.iv* t, std.hv* ar)
	{
		adb((std.iq*)r, _Ptr, s, t, ar);
	}

	internal static unsafe std.hx* acr(std.hx* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.hr* acu(std.hr* r)
	{
		acn((std.io*)r);
		return r;
	}

	/// <summary>
	/// Maximum node count. 97612893 × 44 = 4294967292, the largest multiple of 44 that fits in 32
	/// bits, so qo's overflow check never fires below this count. acw, acx and acy return the same
	/// value.
	/// </summary>
	internal static unsafe uint acv(std.hy* r)
	{
		return 97612893u;
	}

	internal static unsafe uint acw(std.ip* r, std._Nil A_0)
	{
		return 97612893u;
	}

	internal static unsafe std.ip* amf(std.ih* r)
	{
		return (std.ip*)r;
	}

	internal static unsafe std.ip* amg(std.im* r)
	{
		return (std.ip*)r;
	}

	internal static unsafe uint acx(std.iq* _Al)
	{
		return 97612893u;
	}

	internal static unsafe uint acy(std.iq* r)
	{
		return 97612893u;
	}

	internal static unsafe void acz(std.iq* _Al, std.hx* _Ptr, std.piecewise_construct_t* r, std.iv* s, std.hv* t)
	{
		adb(_Al, _Ptr, r, s, t);
	}

	internal static unsafe std.ie* ada(std.hy* r, std.ie* _Node, std.hx* __unnamed001)
	{
		return _Node;
	}

	internal static unsafe std.iv* adg(std.iv* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The tuple's first int is a pointer to a bm key, which is returned.
	/// </summary>
	internal static unsafe std.bm* adh(std.iv* _Tuple)
	{
		return (std.bm*)(*(int*)_Tuple);
	}

	internal static unsafe void adi(std._Container_base0* r)
	{
	}

	/// <summary>
	/// Destructor for the PACE selection handler, same shape as wm: aeb frees the handle, then bit
	/// 0 of A_0 decides whether its 4 bytes are deleted. adl is the CA counterpart.
	/// </summary>
	internal static unsafe void* adj(EPassportAPI.SelectPaceInfoHandler* r, uint A_0)
	{
		aeb((jj*)r);
		if ((A_0 & 1) != 0)
		{
			delete(r, 4u);
		}
		return r;
	}

	internal static unsafe void adk(EPassportAPI.SelectPaceInfoHandler* r)
	{
		aeb((jj*)r);
	}

	internal static unsafe void* adl(EPassportAPI.SelectCaInfoHandler* r, uint A_0)
	{
		aea((ji*)r);
		if ((A_0 & 1) != 0)
		{
			delete(r, 4u);
		}
		return r;
	}

	internal static unsafe void adm(EPassportAPI.SelectCaInfoHandler* r)
	{
		aea((ji*)r);
	}

	/// <summary>
	/// Returns element _Pos of a 24-byte-element array whose first pointer is at offset 0. Index 2
	/// of an array starting at 1000 is 1048. _Pos is not checked against ado, so callers keep it in
	/// range.
	/// </summary>
	internal static unsafe std.bv* adn(std.jf* r, uint _Pos)
	{
		return (std.bv*)(_Pos * 24u + *(int*)r);
	}

	/// <summary>
	/// Element count: (last - first) / 24, with first at offset 0 and last at offset 4. First 1000
	/// and last 1072 give 3.
	/// </summary>
	internal static unsafe uint ado(std.jf* r)
	{
		return (uint)(*(int*)((nint)r + 4) - *(int*)r) / 24u;
	}

	internal static unsafe void adp(std.jf* r)
	{
		aei(r);
	}

	/// <summary>
	/// Sets first, last and end to 0, which is the empty state ado, afi and afa all read as 0.
	/// </summary>
	internal static unsafe std.jf* zenrenex(std.jf* r)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		*(int*)((nint)r + 8) = 0;
		return r;
	}

	/// <summary>
	/// Release, get, destroy and store for the CA selection handler holder; adw, adx, ady and adz
	/// do the same for PACE.
	/// </summary>
	internal static unsafe EPassportAPI.SelectCaInfoHandler* ads(std.jg* r)
	{
		EPassportAPI.SelectCaInfoHandler* result = (EPassportAPI.SelectCaInfoHandler*)(*(int*)r);
		*(int*)r = 0;
		return result;
	}

	internal static unsafe EPassportAPI.SelectCaInfoHandler* adt(std.jg* r)
	{
		return (EPassportAPI.SelectCaInfoHandler*)(*(int*)r);
	}

	internal static unsafe void adu(std.jg* r)
	{
		EPassportAPI.SelectCaInfoHandler* ptr = (EPassportAPI.SelectCaInfoHandler*)(*(int*)r);
		if (ptr != null)
		{
			aea((ji*)ptr);
			delete(ptr, 4u);
		}
	}

	internal static unsafe std.jg* adv(std.jg* r, EPassportAPI.SelectCaInfoHandler* _Ptr)
	{
		*(int*)r = (int)_Ptr;
		return r;
	}

	internal static unsafe EPassportAPI.SelectPaceInfoHandler* adw(std.jh* r)
	{
		EPassportAPI.SelectPaceInfoHandler* result = (EPassportAPI.SelectPaceInfoHandler*)(*(int*)r);
		*(int*)r = 0;
		return result;
	}

	internal static unsafe EPassportAPI.SelectPaceInfoHandler* adx(std.jh* r)
	{
		return (EPassportAPI.SelectPaceInfoHandler*)(*(int*)r);
	}

	internal static unsafe void ady(std.jh* r)
	{
		EPassportAPI.SelectPaceInfoHandler* ptr = (EPassportAPI.SelectPaceInfoHandler*)(*(int*)r);
		if (ptr != null)
		{
			aeb((jj*)ptr);
			delete(ptr, 4u);
		}
	}

	internal static unsafe std.jh* adz(std.jh* r, EPassportAPI.SelectPaceInfoHandler* _Ptr)
	{
		*(int*)r = (int)_Ptr;
		return r;
	}

	/// <summary>
	/// Same free-and-zero step as xk, for the CA delegate holder; aeb is the PACE one.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void aea(ji* r)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)r);
		gCHandle.Free();
		*(int*)r = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void aeb(jj* r)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)r);
		gCHandle.Free();
		*(int*)r = 0;
	}

	/// <summary>
	/// End-of-storage slot at offset 8; aed and aml give the last slot at offset 4, and aee and amm
	/// give the first at offset 0.
	/// </summary>
	internal static unsafe std.bv** aec(std.jk* r)
	{
		return (std.bv**)((nint)r + 8);
	}

	internal static unsafe std.bv** aed(std.jk* r)
	{
		return (std.bv**)((nint)r + 4);
	}

	internal static unsafe std.bv** aml(std.jk* r)
	{
		return (std.bv**)((nint)r + 4);
	}

	internal static unsafe std.bv** aee(std.jk* r)
	{
		return (std.bv**)r;
	}

	internal static unsafe std.bv** amm(std.jk* r)
	{
		return (std.bv**)r;
	}

	internal static unsafe std.jl* aef(std.jk* r)
	{
		return (std.jl*)r;
	}

	internal static unsafe std.jk* aeg(std.jk* r)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		*(int*)((nint)r + 8) = 0;
		return r;
	}

	internal static unsafe void aeh(std.jf* r, std.bv* A_0, std.bv* A_1)
	{
	}

	/// <summary>
	/// True when _Ptr lies between the first pointer (inclusive) and the last pointer (exclusive).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool aek(std.jf* r, std.bv* _Ptr)
	{
		return (byte)(((nuint)_Ptr < *(uint*)((nint)r + 4) && *(uint*)r <= (nuint)_Ptr) ? 1u : 0u) != 0;
	}

	internal static unsafe EPassportAPI.SelectCaInfoHandler** ael(std.jn* r)
	{
		return (EPassportAPI.SelectCaInfoHandler**)r;
	}

	internal static unsafe EPassportAPI.SelectCaInfoHandler** amo(std.jn* r)
	{
		return (EPassportAPI.SelectCaInfoHandler**)r;
	}

	internal static unsafe std.jo* aem(std.jn* r)
	{
		return (std.jo*)r;
	}

	/// <summary>
	/// Deleter for CA handlers: a null pointer is skipped, otherwise the handle is freed and then
	/// the 4-byte object is deleted. aeq is the PACE counterpart.
	/// </summary>
	internal static unsafe void aen(std.jo* r, EPassportAPI.SelectCaInfoHandler* _Ptr)
	{
		EPassportAPI.SelectCaInfoHandler* ptr = _Ptr;
		if (_Ptr != null)
		{
			aea((ji*)_Ptr);
			delete(_Ptr, 4u);
		}
	}

	internal static unsafe EPassportAPI.SelectPaceInfoHandler** aeo(std.jp* r)
	{
		return (EPassportAPI.SelectPaceInfoHandler**)r;
	}

	internal static unsafe EPassportAPI.SelectPaceInfoHandler** amp(std.jp* r)
	{
		return (EPassportAPI.SelectPaceInfoHandler**)r;
	}

	internal static unsafe std.jq* aep(std.jp* r)
	{
		return (std.jq*)r;
	}

	internal static unsafe void aeq(std.jq* r, EPassportAPI.SelectPaceInfoHandler* _Ptr)
	{
		EPassportAPI.SelectPaceInfoHandler* ptr = _Ptr;
		if (_Ptr != null)
		{
			aeb((jj*)_Ptr);
			delete(_Ptr, 4u);
		}
	}

	internal static unsafe std.jl* aer(std.jr* r)
	{
		return (std.jl*)r;
	}

	internal static unsafe void aes(std.jl* r, std.bv* _Ptr, uint _Count)
	{
		qp(_Ptr, _Count, 24u);
	}

	internal static unsafe std.js* aet(std.jk* r)
	{
		return (std.js*)r;
	}

	internal static unsafe std.js* amr(std.jk* r)
	{
		return (std.js*)r;
	}

	internal static unsafe void aeu(std.jk* r)
	{
	}

	/// <summary>
	/// Growth size for the 24-byte-element array: the current capacity (end - first) / 24 plus half
	/// of it, unless that sum would pass 178956970, in which case 0 is used. The larger of that
	/// value and _Count is returned. For capacity 10, a request for 12 gives 15 and a request for
	/// 20 gives 20.
	/// </summary>
	internal static unsafe uint aex(std.jf* r, uint _Count)
	{
		uint result;
		uint num = (uint)(*(int*)((nint)r + 8) - *(int*)r) / 24u;
		uint num2 = num >> 1;
		uint num3;
		if (178956970u - num2 < num)
		{
			num3 = 0u;
		}
		else
		{
			num3 = num2 + num;
		}
		result = num3;
		uint num4;
		if (num3 >= _Count)
		{
			num4 = result;
			return num4;
		}
		num4 = _Count;
		return num4;
	}

	/// <summary>
	/// Maximum element count: 178956970 × 24 = 4294967280, which fits in 32 bits. afg, afk and afm
	/// return the same value.
	/// </summary>
	internal static unsafe uint aez(std.jf* r)
	{
		return 178956970u;
	}

	/// <summary>
	/// Spare capacity: (end - last) / 24.
	/// </summary>
	internal static unsafe uint afa(std.jf* r)
	{
		return (uint)(*(int*)((nint)r + 8) - *(int*)((nint)r + 4)) / 24u;
	}

	internal static unsafe EPassportAPI.SelectCaInfoHandler** afb(std.jt* r)
	{
		return (EPassportAPI.SelectCaInfoHandler**)r;
	}

	internal static unsafe EPassportAPI.SelectCaInfoHandler** ams(std.jt* r)
	{
		return (EPassportAPI.SelectCaInfoHandler**)r;
	}

	internal static unsafe std.jo* afc(std.jt* r)
	{
		return (std.jo*)r;
	}

	internal static unsafe EPassportAPI.SelectPaceInfoHandler** afd(std.ju* r)
	{
		return (EPassportAPI.SelectPaceInfoHandler**)r;
	}

	internal static unsafe EPassportAPI.SelectPaceInfoHandler** amt(std.ju* r)
	{
		return (EPassportAPI.SelectPaceInfoHandler**)r;
	}

	internal static unsafe std.jq* afe(std.ju* r)
	{
		return (std.jq*)r;
	}

	internal static unsafe std.js* aff(std.jr* r)
	{
		return (std.js*)r;
	}

	internal static unsafe std.js* amu(std.jr* r)
	{
		return (std.js*)r;
	}

	internal static unsafe uint afg(std.jl* r, std._Nil A_0)
	{
		return 178956970u;
	}

	/// <summary>
	/// Allocates _Count elements of 24 bytes; aes and afj release them with the same count and
	/// size.
	/// </summary>
	internal static unsafe std.bv* afh(std.jl* r, uint _Count)
	{
		return (std.bv*)qo(_Count, 24u, _Try_aligned_allocation: true);
	}

	internal static unsafe std.bv** amk(std.jk* r)
	{
		return (std.bv**)((nint)r + 8);
	}

	internal static unsafe std.jl* amn(std.jk* r)
	{
		return (std.jl*)r;
	}

	/// <summary>
	/// Capacity: (end - first) / 24.
	/// </summary>
	internal static unsafe uint afi(std.jf* r)
	{
		return (uint)(*(int*)((nint)r + 8) - *(int*)r) / 24u;
	}

	internal static unsafe void afj(std.jv* r, std.bv* _Ptr, uint _Count)
	{
		qp(_Ptr, _Count, 24u);
	}

	internal static unsafe std.jl* amq(std.jr* r)
	{
		return (std.jl*)r;
	}

	internal static unsafe uint afk(std.jv* _Al)
	{
		return 178956970u;
	}

	internal static unsafe std.bv* afl(std.jv* r, uint _Count)
	{
		return (std.bv*)qo(_Count, 24u, _Try_aligned_allocation: true);
	}

	internal static unsafe uint afm(std.jv* r)
	{
		return 178956970u;
	}

	internal static unsafe std.bv* afn(std.bv* _Val)
	{
		return _Val;
	}

	internal static unsafe std.bv* afo(std.bv* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe std.bv* afp(std.bv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.jn* afr(std.jn* r, EPassportAPI.SelectCaInfoHandler* _Ptr)
	{
		*(int*)r = (int)_Ptr;
		return r;
	}

	internal static unsafe std.jp* afs(std.jp* r, EPassportAPI.SelectPaceInfoHandler* _Ptr)
	{
		*(int*)r = (int)_Ptr;
		return r;
	}

	internal static unsafe std.jr* aft(std.jr* r, std._Zero_then_variadic_args_t A_0)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		*(int*)((nint)r + 8) = 0;
		return r;
	}

	internal static unsafe std.bv* afu(std.jf* r, std.bv* _First, std.bv* _Last, std.bv* _Ptr)
	{
		return agc(_First, _Last, _Ptr, (std.jl*)r);
	}

	internal static unsafe std.js* afw(std.js* r)
	{
		*(int*)r = 0;
		*(int*)((nint)r + 4) = 0;
		*(int*)((nint)r + 8) = 0;
		return r;
	}

	internal static unsafe std.jl* afx(std.jl* r)
	{
		return r;
	}

	internal static unsafe std.jv* afy(std.jv* r)
	{
		return r;
	}

	internal static unsafe std.jt* aga(std.jt* r, std._Zero_then_variadic_args_t __unnamed000, EPassportAPI.SelectCaInfoHandler** s)
	{
		*(int*)r = *(int*)s;
		return r;
	}

	internal static unsafe std.ju* agb(std.ju* r, std._Zero_then_variadic_args_t __unnamed000, EPassportAPI.SelectPaceInfoHandler** s)
	{
		*(int*)r = *(int*)s;
		return r;
	}

	internal static unsafe EPassportAPI.SelectCaInfoHandler** agf(EPassportAPI.SelectCaInfoHandler** _Arg)
	{
		return _Arg;
	}

	internal static unsafe EPassportAPI.SelectPaceInfoHandler** agg(EPassportAPI.SelectPaceInfoHandler** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.bv* agh(std.bv* _Src)
	{
		return _Src;
	}

	internal static unsafe std.bv** agj(std.bv** _Dest, std.bv* _Src)
	{
		*(int*)_Dest = (int)_Src;
		return _Dest;
	}

	/// <summary>
	/// Moves _Right into r the same way as yi, but uses ua for the inline copy and so(_Right,
	/// false, 0) to reset the source. That call frees nothing and marks _Right as empty inline
	/// text.
	/// </summary>
	internal static unsafe void agl(std.bv* r, std.bv* _Right)
	{
		if (*(uint*)((nint)_Right + 20) < 16)
		{
			ua((byte*)r, (byte*)_Right, *(uint*)((nint)_Right + 16) + 1u);
		}
		else
		{
			if (r != null)
			{
				*(int*)r = *(int*)_Right;
			}
			*(int*)_Right = 0;
		}
		*(int*)((nint)r + 16) = *(int*)((nint)_Right + 16);
		*(int*)((nint)r + 20) = *(int*)((nint)_Right + 20);
		so(_Right, false, 0u);
	}

	internal static unsafe std._Any_tag* ago(std._Any_tag* r, std.jx* A_0)
	{
		return r;
	}

	internal static unsafe std.dx* agq(std.dx* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.bv* ags(std.bv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.dx* agu(std.dx* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.dx* vk(std.dx* r, std.dx* _Right)
	{
		return r;
	}

	[SpecialName]
	internal static unsafe std.ek* vn(std.ek* r, std.ek* A_0)
	{
		return r;
	}

	/// <summary>
	/// Forwards to _gmtime64_s and returns its error code unchanged.
	/// </summary>
	internal static unsafe int agx(tm* _Tm, long* _Time)
	{
		return _gmtime64_s(_Tm, _Time);
	}

	/// <summary>
	/// Turns a native status into an exception: 0 returns, and any other value is mapped to an
	/// ErrorCode and thrown with the text from ePassportAPIGetLastError. For example, 21 throws
	/// CardErrorCommunicationFailure, while an unlisted 7 throws FunctionFailed.
	/// </summary>
	internal static unsafe void agy(int returncode)
	{
		if (returncode != 0)
		{
			EPassportAPI.ErrorCode error = returncode switch
			{
				0 => EPassportAPI.ErrorCode.Ok,
				1 => EPassportAPI.ErrorCode.FunctionFailed,
				2 => EPassportAPI.ErrorCode.NotSupported,
				3 => EPassportAPI.ErrorCode.NoValidLicense,
				4 => EPassportAPI.ErrorCode.NotInitialized,
				5 => EPassportAPI.ErrorCode.InvalidParameter,
				6 => EPassportAPI.ErrorCode.InvalidReference,
				10 => EPassportAPI.ErrorCode.FileNotFound,
				11 => EPassportAPI.ErrorCode.WriteFailed,
				12 => EPassportAPI.ErrorCode.DecodingFailed,
				13 => EPassportAPI.ErrorCode.EncodingFailed,
				14 => EPassportAPI.ErrorCode.ItemExists,
				20 => EPassportAPI.ErrorCode.CardError,
				21 => EPassportAPI.ErrorCode.CardErrorCommunicationFailure,
				22 => EPassportAPI.ErrorCode.CardErrorInvalidCommand,
				23 => EPassportAPI.ErrorCode.CardErrorInvalidParameter,
				24 => EPassportAPI.ErrorCode.CardErrorInvalidReference,
				25 => EPassportAPI.ErrorCode.CardErrorFileNotFound,
				26 => EPassportAPI.ErrorCode.CardErrorAccessDenied,
				30 => EPassportAPI.ErrorCode.UnknownCertificateHolderReference,
				31 => EPassportAPI.ErrorCode.UnknownCertificateAuthorityReference,
				32 => EPassportAPI.ErrorCode.BuildCertificateChainFailed,
				33 => EPassportAPI.ErrorCode.InvalidKeyReference,
				34 => EPassportAPI.ErrorCode.InvalidCertificate,
				35 => EPassportAPI.ErrorCode.SelectApplicationFailed,
				40 => EPassportAPI.ErrorCode.RemoteServiceNoResponse,
				41 => EPassportAPI.ErrorCode.RemoteServiceAuthenticationError,
				42 => EPassportAPI.ErrorCode.RemoteServiceCommunicationError,
				_ => EPassportAPI.ErrorCode.FunctionFailed,
			};
			throw new EPassportAPI.EPassportAPIException(error, new string(ePassportAPIGetLastError()));
		}
	}

	/// <summary>
	/// Maps a managed FileType to the native one. SOD and COM choose their IDL variants when idl is
	/// true; every other value ignores idl, and an unknown enum value throws.
	/// </summary>
	internal static EPassportAPIFileType agz(EPassportAPI.FileType type, [MarshalAs(UnmanagedType.U1)] bool idl)
	{
		switch (type)
		{
		case EPassportAPI.FileType.Unknwon:
			return EPassportAPIFileType.EPASSPORTAPI_UNKNOWN;
		case EPassportAPI.FileType.SOD:
			return (!idl) ? EPassportAPIFileType.EPASSPORTAPI_SOD : EPassportAPIFileType.EPASSPORTAPI_IDL_SOD;
		case EPassportAPI.FileType.COM:
			return (!idl) ? EPassportAPIFileType.EPASSPORTAPI_COM : EPassportAPIFileType.EPASSPORTAPI_IDL_COM;
		case EPassportAPI.FileType.CVCA:
			return EPassportAPIFileType.EPASSPORTAPI_CVCA;
		case EPassportAPI.FileType.CardSecurity:
			return EPassportAPIFileType.EPASSPORTAPI_CARD_SECURITY;
		case EPassportAPI.FileType.CardAccess:
			return EPassportAPIFileType.EPASSPORTAPI_CARD_ACCESS;
		case EPassportAPI.FileType.ChipSecurity:
			return EPassportAPIFileType.EPASSPORTAPI_CHIP_SECURITY;
		default:
			throw new EPassportAPI.EPassportAPIException(EPassportAPI.ErrorCode.FunctionFailed, "Invalid Enum Value (EPassportAPI.FileType)");
		}
	}

	/// <summary>
	/// Native access protocol to managed; any other value throws.
	/// </summary>
	internal static EPassportAPI.AccessProtocol aha(EPassportAPIAccessProtocol protocol)
	{
		return protocol switch
		{
			EPassportAPIAccessProtocol.EPASSPORTAPI_PLAIN => EPassportAPI.AccessProtocol.Plain,
			EPassportAPIAccessProtocol.EPASSPORTAPI_BAC => EPassportAPI.AccessProtocol.BAC,
			EPassportAPIAccessProtocol.EPASSPORTAPI_PACE => EPassportAPI.AccessProtocol.PACE,
			EPassportAPIAccessProtocol.EPASSPORTAPI_BAP => EPassportAPI.AccessProtocol.BAP,
			_ => throw new EPassportAPI.EPassportAPIException(EPassportAPI.ErrorCode.FunctionFailed, "Invalid Enum Value (EPassportAPIAccessProtocol)"),
		};
	}

	/// <summary>
	/// 1 maps to EAC1_11, 2 to EAC2, and anything else to UnknownEACVersion rather than an
	/// exception.
	/// </summary>
	internal static EPassportAPI.EACVersion ahb(int eacversion)
	{
		if (eacversion == 1)
		{
			return EPassportAPI.EACVersion.EAC1_11;
		}
		if (eacversion == 2)
		{
			return EPassportAPI.EACVersion.EAC2;
		}
		return EPassportAPI.EACVersion.UnknownEACVersion;
	}

	/// <summary>
	/// Native check result to managed; values other than the three listed throw.
	/// </summary>
	internal static EPassportAPI.CheckResult ahc(EPassportAPICheckResult result)
	{
		switch (result)
		{
		case EPassportAPICheckResult.EPASSPORTAPI_VALID:
			return EPassportAPI.CheckResult.Valid;
		case EPassportAPICheckResult.EPASSPORTAPI_INVALID:
			return EPassportAPI.CheckResult.Invalid;
		case EPassportAPICheckResult.EPASSPORTAPI_NOT_CHECKED:
			return EPassportAPI.CheckResult.NotChecked;
		default:
			throw new EPassportAPI.EPassportAPIException(EPassportAPI.ErrorCode.FunctionFailed, "Invalid Enum Value (EPassportAPICheckResult)");
		}
	}

	/// <summary>
	/// Native certificate validity to managed; unlisted values throw.
	/// </summary>
	internal static EPassportAPI.CertificateValidity ahd(EPassportAPICertificateValidity validity)
	{
		return validity switch
		{
			EPassportAPICertificateValidity.EPASSPORTAPI_VALID => EPassportAPI.CertificateValidity.Valid,
			EPassportAPICertificateValidity.EPASSPORTAPI_EXPIRED => EPassportAPI.CertificateValidity.Expired,
			EPassportAPICertificateValidity.EPASSPORTAPI_NOT_YET_VALID => EPassportAPI.CertificateValidity.NotYetValid,
			EPassportAPICertificateValidity.EPASSPORTAPI_UNKNOWN_VALIDITY => EPassportAPI.CertificateValidity.Unknown,
			_ => throw new EPassportAPI.EPassportAPIException(EPassportAPI.ErrorCode.FunctionFailed, "Invalid Enum Value (EPassportAPICertificateValidity)"),
		};
	}

	/// <summary>
	/// Native image format to managed; unlisted values throw. The overload below goes the other way
	/// with the same seven pairs.
	/// </summary>
	internal static EPassportAPI.ImageFormat ahe(EPassportAPIImageFormat format)
	{
		return format switch
		{
			EPassportAPIImageFormat.EPASSPORTAPI_UNKNOWN => EPassportAPI.ImageFormat.Unknown,
			EPassportAPIImageFormat.EPASSPORTAPI_BMP => EPassportAPI.ImageFormat.Bmp,
			EPassportAPIImageFormat.EPASSPORTAPI_PNG => EPassportAPI.ImageFormat.Png,
			EPassportAPIImageFormat.EPASSPORTAPI_JPEG => EPassportAPI.ImageFormat.Jpeg,
			EPassportAPIImageFormat.EPASSPORTAPI_JPEG2000 => EPassportAPI.ImageFormat.Jpeg2000,
			EPassportAPIImageFormat.EPASSPORTAPI_WSQ => EPassportAPI.ImageFormat.Wsq,
			EPassportAPIImageFormat.EPASSPORTAPI_LOSSLESS_JPEG => EPassportAPI.ImageFormat.LosslessJpeg,
			_ => throw new EPassportAPI.EPassportAPIException(EPassportAPI.ErrorCode.FunctionFailed, "Invalid Enum Value (EPassportAPIImageFormat)"),
		};
	}

	internal static EPassportAPIImageFormat ahe(EPassportAPI.ImageFormat format)
	{
		switch (format)
		{
		case EPassportAPI.ImageFormat.Bmp:
			return EPassportAPIImageFormat.EPASSPORTAPI_BMP;
		case EPassportAPI.ImageFormat.Png:
			return EPassportAPIImageFormat.EPASSPORTAPI_PNG;
		case EPassportAPI.ImageFormat.Jpeg:
			return EPassportAPIImageFormat.EPASSPORTAPI_JPEG;
		case EPassportAPI.ImageFormat.Jpeg2000:
			return EPassportAPIImageFormat.EPASSPORTAPI_JPEG2000;
		case EPassportAPI.ImageFormat.Wsq:
			return EPassportAPIImageFormat.EPASSPORTAPI_WSQ;
		case EPassportAPI.ImageFormat.LosslessJpeg:
			return EPassportAPIImageFormat.EPASSPORTAPI_LOSSLESS_JPEG;
		case EPassportAPI.ImageFormat.Unknown:
			return EPassportAPIImageFormat.EPASSPORTAPI_UNKNOWN;
		default:
			throw new EPassportAPI.EPassportAPIException(EPassportAPI.ErrorCode.FunctionFailed, "Invalid Enum Value (EPassportAPI.ImageFormat)");
		}
	}

	/// <summary>
	/// Managed SSL implementation choice to native; unlisted values throw.
	/// </summary>
	internal static EPassportAPISSLImplementation ahf(EPassportAPI.SSLImplementation impl)
	{
		switch (impl)
		{
		case EPassportAPI.SSLImplementation.None:
			return EPassportAPISSLImplementation.EPASSPORTAPI_NONE;
		case EPassportAPI.SSLImplementation.OpenSSL:
			return EPassportAPISSLImplementation.EPASSPORTAPI_OPENSSL;
		case EPassportAPI.SSLImplementation.WindowsINetAPI:
			return EPassportAPISSLImplementation.EPASSPORTAPI_WINDOWS_INETAPI;
		default:
			throw new EPassportAPI.EPassportAPIException(EPassportAPI.ErrorCode.FunctionFailed, "Invalid Enum Value (EPassportAPI.SSLImplementation)");
		}
	}

	/// <summary>
	/// Unlike the other enum mappers, unlisted roles become Unknown instead of throwing; ahh does
	/// the same for terminal types.
	/// </summary>
	internal static EPassportAPI.CertificateHolderRole ahg(EPassportAPICertificateHolderRole role)
	{
		return role switch
		{
			EPassportAPICertificateHolderRole.EPASSPORTAPI_TERMINAL => EPassportAPI.CertificateHolderRole.Terminal,
			EPassportAPICertificateHolderRole.EPASSPORTAPI_FOREIGN_DV => EPassportAPI.CertificateHolderRole.ForeignDV,
			EPassportAPICertificateHolderRole.EPASSPORTAPI_DOMESTIC_DV => EPassportAPI.CertificateHolderRole.DomesticDV,
			EPassportAPICertificateHolderRole.EPASSPORTAPI_CVCA => EPassportAPI.CertificateHolderRole.CVCA,
			_ => EPassportAPI.CertificateHolderRole.Unknown,
		};
	}

	internal static EPassportAPI.TerminalType ahh(EPassportAPITerminalType type)
	{
		return type switch
		{
			EPassportAPITerminalType.EPASSPORTAPI_INSPECTION_SYS => EPassportAPI.TerminalType.InspectionSystem,
			EPassportAPITerminalType.EPASSPORTAPI_AUTHENTICATION_TERMINAL => EPassportAPI.TerminalType.AuthenticationTerminal,
			EPassportAPITerminalType.EPASSPORTAPI_EXTENDED_TERMINAL => EPassportAPI.TerminalType.ExtendedTerminal,
			_ => EPassportAPI.TerminalType.Unknown,
		};
	}

	/// <summary>
	/// Native int code to ErrorCode. The codes have gaps (7–9, 15–19 and so on), and every value
	/// not listed, including gaps and negatives, becomes FunctionFailed.
	/// </summary>
	internal static EPassportAPI.ErrorCode ahi(int error)
	{
		return error switch
		{
			0 => EPassportAPI.ErrorCode.Ok,
			1 => EPassportAPI.ErrorCode.FunctionFailed,
			2 => EPassportAPI.ErrorCode.NotSupported,
			3 => EPassportAPI.ErrorCode.NoValidLicense,
			4 => EPassportAPI.ErrorCode.NotInitialized,
			5 => EPassportAPI.ErrorCode.InvalidParameter,
			6 => EPassportAPI.ErrorCode.InvalidReference,
			10 => EPassportAPI.ErrorCode.FileNotFound,
			11 => EPassportAPI.ErrorCode.WriteFailed,
			12 => EPassportAPI.ErrorCode.DecodingFailed,
			13 => EPassportAPI.ErrorCode.EncodingFailed,
			14 => EPassportAPI.ErrorCode.ItemExists,
			20 => EPassportAPI.ErrorCode.CardError,
			21 => EPassportAPI.ErrorCode.CardErrorCommunicationFailure,
			22 => EPassportAPI.ErrorCode.CardErrorInvalidCommand,
			23 => EPassportAPI.ErrorCode.CardErrorInvalidParameter,
			24 => EPassportAPI.ErrorCode.CardErrorInvalidReference,
			25 => EPassportAPI.ErrorCode.CardErrorFileNotFound,
			26 => EPassportAPI.ErrorCode.CardErrorAccessDenied,
			30 => EPassportAPI.ErrorCode.UnknownCertificateHolderReference,
			31 => EPassportAPI.ErrorCode.UnknownCertificateAuthorityReference,
			32 => EPassportAPI.ErrorCode.BuildCertificateChainFailed,
			33 => EPassportAPI.ErrorCode.InvalidKeyReference,
			34 => EPassportAPI.ErrorCode.InvalidCertificate,
			35 => EPassportAPI.ErrorCode.SelectApplicationFailed,
			40 => EPassportAPI.ErrorCode.RemoteServiceNoResponse,
			41 => EPassportAPI.ErrorCode.RemoteServiceAuthenticationError,
			42 => EPassportAPI.ErrorCode.RemoteServiceCommunicationError,
			_ => EPassportAPI.ErrorCode.FunctionFailed,
		};
	}

	/// <summary>
	/// Inverse of the overload above for every listed code, so a listed value round-trips: 33 →
	/// InvalidKeyReference → 33. An unlisted int such as 7 comes back as 1, not 7.
	/// </summary>
	internal static int ahi(EPassportAPI.ErrorCode error)
	{
		return error switch
		{
			EPassportAPI.ErrorCode.Ok => 0,
			EPassportAPI.ErrorCode.FunctionFailed => 1,
			EPassportAPI.ErrorCode.NotSupported => 2,
			EPassportAPI.ErrorCode.NoValidLicense => 3,
			EPassportAPI.ErrorCode.NotInitialized => 4,
			EPassportAPI.ErrorCode.InvalidParameter => 5,
			EPassportAPI.ErrorCode.InvalidReference => 6,
			EPassportAPI.ErrorCode.FileNotFound => 10,
			EPassportAPI.ErrorCode.WriteFailed => 11,
			EPassportAPI.ErrorCode.DecodingFailed => 12,
			EPassportAPI.ErrorCode.EncodingFailed => 13,
			EPassportAPI.ErrorCode.ItemExists => 14,
			EPassportAPI.ErrorCode.CardError => 20,
			EPassportAPI.ErrorCode.CardErrorCommunicationFailure => 21,
			EPassportAPI.ErrorCode.CardErrorInvalidCommand => 22,
			EPassportAPI.ErrorCode.CardErrorInvalidParameter => 23,
			EPassportAPI.ErrorCode.CardErrorInvalidReference => 24,
			EPassportAPI.ErrorCode.CardErrorFileNotFound => 25,
			EPassportAPI.ErrorCode.CardErrorAccessDenied => 26,
			EPassportAPI.ErrorCode.UnknownCertificateHolderReference => 30,
			EPassportAPI.ErrorCode.UnknownCertificateAuthorityReference => 31,
			EPassportAPI.ErrorCode.BuildCertificateChainFailed => 32,
			EPassportAPI.ErrorCode.InvalidKeyReference => 33,
			EPassportAPI.ErrorCode.InvalidCertificate => 34,
			EPassportAPI.ErrorCode.SelectApplicationFailed => 35,
			EPassportAPI.ErrorCode.RemoteServiceNoResponse => 40,
			EPassportAPI.ErrorCode.RemoteServiceAuthenticationError => 41,
			EPassportAPI.ErrorCode.RemoteServiceCommunicationError => 42,
			_ => 1,
		};
	}

	/// <summary>
	/// Copies a native data buffer into a new managed array. The int at offset 0 is the length and
	/// the int at offset 4 is the data pointer. A null buffer gives null, and a length of 3 gives a
	/// 3-byte array.
	/// </summary>
	internal static unsafe byte[] ahj(EPassportAPIDataBuffer* source)
	{
		if (source == null)
		{
			return null;
		}
		byte[] array = new byte[*(int*)source];
		IntPtr source2 = new IntPtr(*(int*)((nint)source + 4));
		Marshal.Copy(source2, array, 0, *(int*)source);
		return array;
	}

	/// <summary>
	/// Releases the buffer with free; this code does not release the data it points at separately.
	/// </summary>
	internal static unsafe void ahl(EPassportAPIDataBuffer* buf)
	{
		free(buf);
	}

	/// <summary>
	/// Constructor for a logging handler: allocates a normal GCHandle for log so the delegate stays
	/// reachable, and stores the handle as 32 bits at r. aht and ahx do the same for the CA and
	/// PACE delegates.
	/// </summary>
	internal static unsafe EPassportAPI.LoggingHandler* ahp(EPassportAPI.LoggingHandler* r, EPassportAPI.LoggingCallback log)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(log);
		*(int*)r = (int)intPtr;
		return r;
	}

	/// <summary>
	/// Native logging trampoline: arg must be a holder built by ahs or ahp. The message is turned
	/// into a managed string and passed to the delegate that the holder's handle points at.
	/// </summary>
	internal static unsafe void ahq(void* arg, sbyte* message)
	{
		ahr((ib*)arg).Invoke(new string(message));
	}

	[SecuritySafeCritical]
	internal static unsafe EPassportAPI.LoggingCallback ahr(ib* r)
	{
		return (EPassportAPI.LoggingCallback)((GCHandle)new IntPtr(*(int*)r)).Target;
	}

	internal static unsafe ib* ahs(ib* r, EPassportAPI.LoggingCallback t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)r = (int)intPtr;
		return r;
	}

	internal static unsafe EPassportAPI.SelectCaInfoHandler* aht(EPassportAPI.SelectCaInfoHandler* r, EPassportAPI.CaConfigSelectionDelegate callback)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(callback);
		*(int*)r = (int)intPtr;
		return r;
	}

	[SecuritySafeCritical]
	internal static unsafe EPassportAPI.CaConfigSelectionDelegate ahv(ji* r)
	{
		return (EPassportAPI.CaConfigSelectionDelegate)((GCHandle)new IntPtr(*(int*)r)).Target;
	}

	internal static unsafe ji* ahw(ji* r, EPassportAPI.CaConfigSelectionDelegate t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)r = (int)intPtr;
		return r;
	}

	internal static unsafe EPassportAPI.SelectPaceInfoHandler* ahx(EPassportAPI.SelectPaceInfoHandler* r, EPassportAPI.PaceConfigSelectionDelegate callback)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(callback);
		*(int*)r = (int)intPtr;
		return r;
	}

	[SecuritySafeCritical]
	internal static unsafe EPassportAPI.PaceConfigSelectionDelegate ahz(jj* r)
	{
		return (EPassportAPI.PaceConfigSelectionDelegate)((GCHandle)new IntPtr(*(int*)r)).Target;
	}

	internal static unsafe jj* aia(jj* r, EPassportAPI.PaceConfigSelectionDelegate t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)r = (int)intPtr;
		return r;
	}

	/// <summary>
	/// The callback handle sits 4 bytes into the handler. aii replaces its target instead of
	/// allocating a new handle, so aij must have created that handle first.
	/// </summary>
	internal static unsafe void aic(EPassportAPI.TerminalAuthenticationHandler* r, EPassportAPI.TerminalAuthenticationCallback callback)
	{
		aii((ia*)((nint)r + 4), callback);
	}

	/// <summary>
	/// Native release callback: frees the buffer it is given through ahl and reports 0; userptr is
	/// not used. aig does the same for buffer arrays through ahn.
	/// </summary>
	internal static unsafe int aif(void* userptr, EPassportAPIDataBuffer* data)
	{
		ahl(data);
		return 0;
	}

	internal static unsafe int aig(void* userptr, EPassportAPIDataBufferArray* data)
	{
		ahn(data);
		return 0;
	}

	[SecuritySafeCritical]
	internal static unsafe EPassportAPI.TerminalAuthenticationCallback aih(ia* r)
	{
		return (EPassportAPI.TerminalAuthenticationCallback)((GCHandle)new IntPtr(*(int*)r)).Target;
	}

	/// <summary>
	/// Reuses the existing GCHandle by setting a new target, so no handle is allocated or freed.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ia* aii(ia* r, EPassportAPI.TerminalAuthenticationCallback t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)r);
		gCHandle.Target = t;
		return r;
	}

	internal static unsafe ia* aij(ia* r, EPassportAPI.TerminalAuthenticationCallback t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)r = (int)intPtr;
		return r;
	}

	[SecuritySafeCritical]
	internal static unsafe EPassportAPI.LoggingCallback aik(ib* r)
	{
		return (EPassportAPI.LoggingCallback)((GCHandle)new IntPtr(*(int*)r)).Target;
	}

	/// <summary>
	/// Throws when cleanup after a failed load fails too, carrying both the first exception and the
	/// later one.
	/// </summary>
	internal static void ail(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Both aim overloads throw ModuleLoadException with the message; the second also keeps the
	/// inner exception.
	/// </summary>
	internal static void aim(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void aim(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Registers handler with ModuleUninitializer; ajj uses it to hook ajo to the unload events.
	/// </summary>
	internal static void ain(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Builds a Guid from the native _GUID layout: a 4-byte value at 0, 2-byte values at 4 and 6,
	/// and single bytes at 8 through 15.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Guid aio(_GUID* guid)
	{
		return new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), ((byte*)((nint)guid + 8))[0], *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
	}

	/// <summary>
	/// Returns true only when __scrt_native_dllmain_reason is greater than 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		int result;
		if (__scrt_native_dllmain_reason > 1u)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Keeps the value passed to GC.KeepAlive reachable and always returns 0; the cookie is not
	/// used.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe int air(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when ais holds and pe is not set, or when ait holds, pl is not set and native startup
	/// state is uninitialized. ajm clears pe and pl and, when pi was set, also resets that state,
	/// so both branches can hold again after it runs.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool aiu()
	{
		int result;
		if ((ais() && !pe) || (ait() && !pl && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Returns the current value of pc.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool aiv()
	{
		return pc;
	}

	/// <summary>
	/// aix through ajd each reset one of the static fields declared at the top to its starting
	/// value.
	/// </summary>
	internal static void aix()
	{
		pg = 0;
	}

	internal static void aiy()
	{
		pa = 0;
	}

	internal static void aiz()
	{
		pj = false;
	}

	internal static void aja()
	{
		pk = Progress.Uninitialized;
	}

	internal static void ajb()
	{
		ph = Progress.Uninitialized;
	}

	internal static void ajc()
	{
		oy = Progress.Uninitialized;
	}

	internal static void ajd()
	{
		pb = Progress.Uninitialized;
	}

	/// <summary>
	/// Records the failure message first so that if aiw throws, ajs reports that message.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void ajf(LanguageSupport* r)
	{
		aju((ly*)r, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		aiw();
	}

	/// <summary>
	/// Sets the message for this step, then registers ajo so it runs on the unload events.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ajj(LanguageSupport* r)
	{
		aju((ly*)r, "The C++ module failed to load during registration for the unload events.\n");
		ain(ajo);
	}

	[SecurityCritical]
	internal static void ajl()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Exit callback: runs _exit_callback and clears pe. While pi is set it also runs _cexit,
	/// resets native startup state to uninitialized and clears pi. pl is cleared and 0 is returned
	/// in every case.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int ajm(void* cookie)
	{
		_exit_callback();
		pe = false;
		if (pi)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			pi = false;
		}
		pl = false;
		return 0;
	}

	/// <summary>
	/// Unload handler. It acts only when pg is non-zero and this caller is the first to swap 1 into
	/// pa. It then decrements pf, runs ajl for the app exit callbacks, and runs ajn only if that
	/// decrement reached zero.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static void ajo(object A_0, EventArgs A_1)
	{
		if (pg != 0 && Interlocked.Exchange(ref pa, 1) == 0)
		{
			bool flag = Interlocked.Decrement(ref pf) == 0;
			ajl();
			if (flag)
			{
				ajn();
			}
		}
	}

	/// <summary>
	/// Undoes a partly finished load with the same decrement-and-exit steps as ajo. A failure
	/// during that cleanup is rethrown through ail together with innerException.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void ajp(LanguageSupport* r, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref pf) == 0;
			ajl();
			if (flag)
			{
				ajn();
			}
		}
		catch (Exception nestedException)
		{
			ail(innerException, nestedException);
		}
		catch
		{
			ail(innerException, null);
		}
	}

	/// <summary>
	/// Constructor: ajw gives the message holder a handle that starts out holding null. ajr frees
	/// it again.
	/// </summary>
	[SecurityCritical]
	internal static unsafe LanguageSupport* ajq(LanguageSupport* r)
	{
		ajw((ly*)r);
		return r;
	}

	[SecurityCritical]
	internal static unsafe void ajr(LanguageSupport* r)
	{
		ajv((ly*)r);
	}

	/// <summary>
	/// Loads the module: sets a generic failure message, counts this load in pf, then calls ajk. On
	/// any exception the count is undone through ajp when it had been taken, and aim throws
	/// ModuleLoadException with whatever message was last set.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ajs(LanguageSupport* r)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			aju((ly*)r, "The C++ module failed to load.\n");
			// An empty try with a finally inside a constrained region makes the increment and flag
			// = true run together without interruption, so the catch blocks know exactly whether
			// pf needs undoing.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref pf);
				flag = true;
			}
			ajk(r);
		}
		catch (Exception exception)
		{
			if (flag)
			{
				ajp(r, exception);
			}
			aim(ajt((ly*)r), exception);
		}
		catch
		{
			if (flag)
			{
				ajp(r, null);
			}
			aim(ajt((ly*)r), null);
		}
	}

	/// <summary>
	/// Reads the current failure message from the handle held at r.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string ajt(ly* r)
	{
		return (string)((GCHandle)new IntPtr(*(int*)r)).Target;
	}

	/// <summary>
	/// Replaces the handle's target with t without allocating a new handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ly* aju(ly* r, string t)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)r);
		gCHandle.Target = t;
		return r;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void ajv(ly* r)
	{
		GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)r);
		gCHandle.Free();
		*(int*)r = 0;
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and stores it as 32 bits at r; aju later
	/// fills in messages.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe ly* ajw(ly* r)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)r = (int)intPtr;
		return r;
	}

	/// <summary>
	/// int-count overload that forwards to the uint-count form.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	/// <summary>
	/// Rebuilds the lock GCHandle from px and returns it boxed, or null when px is null.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ValueType ajy()
	{
		if (px != null)
		{
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(px));
		}
		return null;
	}

	/// <summary>
	/// Clears px before handing the new object to aka.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void ajz(object value)
	{
		px = null;
		aka(value);
	}

	/// <summary>
	/// True when akb returns a lock object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool akd()
	{
		int result;
		if (akb() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Takes a reference on the lock. The first caller finds none, creates it through ajz and
	/// resets py, so after two calls py is 2 and two akf calls are needed before akc runs.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ake()
	{
		if (!akd())
		{
			ajz(new object());
			py = 0;
		}
		py++;
	}

	/// <summary>
	/// Drops a reference; reaching 0 calls akc.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void akf()
	{
		py--;
		if (py == 0)
		{
			akc();
		}
	}

	/// <summary>
	/// akg enters and akh exits the monitor of the lock object from akb.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void akg()
	{
		Monitor.Enter(akb());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void akh()
	{
		Monitor.Exit(akb());
	}

	/// <summary>
	/// Enters the lock only if it exists and reports whether it did; akj exits under the same test.
	/// Callers pair them so an exit only happens after a successful enter.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool aki()
	{
		bool result = false;
		if (akd())
		{
			akg();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool akj()
	{
		bool result = false;
		if (akd())
		{
			akh();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Takes a reference and reports whether the lock now exists; akl drops that reference.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool akk()
	{
		ake();
		return akd();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void akl()
	{
		akf();
	}

	/// <summary>
	/// Appends func to an exit list whose begin and end pointers are stored encoded. It returns 0
	/// when func was added, and -1 when func is null, when the lock does not exist, or when memory
	/// runs out. All list updates happen between aki and akj.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		bool flag = true;
		delegate*<void> added = null;
		if (func == null)
		{
			return -1;
		}
		if (aki() == flag)
		{
			try
			{
				// The list length in bytes comes from the decoded end minus the decoded begin;
				// four bytes per entry.
				delegate*<void>* buf_base = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
				delegate*<void>* ptr = (delegate*<void>*)DecodePointer(*__ponexitend_e);
				int num = (int)((byte*)ptr - (byte*)buf_base);
				// Grows when the list is full: with capacity 32 and 32 entries used, 31 < 128 >> 2
				// = 32, so it grows; with 31 used it does not.
				if (*__pexit_list_size - 1 < (uint)num >> 2)
				{
					try
					{
						// New size in bytes is the current size plus at most 2048 bytes. Capacity
						// 32 gives 128 + 128 = 256 bytes and capacity 64; capacity 600 gives 2400
						// + 2048 = 4448 bytes and capacity 1112.
						uint num2 = *__pexit_list_size * 4;
						uint num3 = ((num2 < 2048) ? num2 : 2048u);
						IntPtr intPtr = new IntPtr((int)(num2 + num3));
						IntPtr intPtr2 = new IntPtr(buf_base);
						IntPtr intPtr3 = Marshal.ReAllocHGlobal(intPtr2, intPtr);
						ptr = (delegate*<void>*)((byte*)intPtr3.ToPointer() + num);
						buf_base = (delegate*<void>*)intPtr3.ToPointer();
						uint num4 = *__pexit_list_size;
						uint num5 = ((512 < num4) ? 512u : num4);
						*__pexit_list_size = num4 + num5;
					}
					catch (OutOfMemoryException)
					{
						// If the large growth fails, it retries with room for just two more
						// entries.
						IntPtr intPtr5 = new IntPtr((int)(*__pexit_list_size * 4 + 8));
						IntPtr intPtr6 = new IntPtr(buf_base);
						IntPtr intPtr7 = Marshal.ReAllocHGlobal(intPtr6, intPtr5);
						ptr = (delegate*<void>*)((byte*)intPtr7.ToPointer() - (byte*)buf_base + (byte*)ptr);
						buf_base = (delegate*<void>*)intPtr7.ToPointer();
						// Eight more bytes are two more entries.
						*__pexit_list_size = *__pexit_list_size + 2;
					}
				}
				*ptr = func;
				// The end pointer is advanced and both ends are re-encoded only after func is
				// written, so an OutOfMemoryException before this point leaves the stored list
				// unchanged.
				ptr++;
				added = func;
				*__ponexitbegin_e = (delegate*<void>*)EncodePointer(buf_base);
				*__ponexitend_e = (delegate*<void>*)EncodePointer(ptr);
			}
			catch (OutOfMemoryException)
			{
			}
			finally
			{
				// The lock is released on every path, including when the outer catch swallows
				// OutOfMemoryException.
				akj();
			}
			if (added != null)
			{
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// Sets up the module exit list: 128 bytes hold 32 four-byte entries, matching pw = 32. pv and
	/// pz both start at the encoded block, which makes the list empty. It returns 1 only when akk
	/// reports a lock, and 0 otherwise.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		bool flag = true;
		int num = 0;
		if (akk() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			pv = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			pz = pv;
			pw = 32u;
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// Same setup for the app-domain list, but it returns 1 even when no lock exists and nothing
	/// was allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		bool flag = true;
		if (akk() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Module handle of the module that contains ThisModule, used by akn to resolve tokens.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle akm()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The incoming value is a metadata method token, not a real pointer. It is resolved in this
	/// module, and the method's native entry point is returned as a function pointer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> akn(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = akm();
		RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
