/*
 * Collects the static state and native entry points Module1 uses to reach the C and C++ runtime
 * libraries and kernel32. The fields hold fixed-address bookkeeping: counters, progress states, a
 * lock handle with a reference count, and pointers into a table of parameterless function
 * pointers. The extern methods are platform-invoke bindings. Those marked ThisCall take the native
 * object as p0, so callers must pass valid, correctly sized storage there, while Cdecl and StdCall
 * ones take plain arguments. Every pointer passed through these calls refers to unmanaged memory,
 * which the garbage collector neither tracks nor frees.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each such static at one address for its whole lifetime, so a
	/// pointer taken to it stays valid; the same reasoning applies to every field marked this way
	/// below.
	/// </summary>
	[FixedAddressValueType]
	internal static int ModuleInstanceCount;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State DefaultAppDomainInitProgress;

	[FixedAddressValueType]
	internal static bool IsDefaultDomainUnused;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State PerProcessInitProgress;

	[FixedAddressValueType]
	internal static int ModuleUninitialized;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State PerAppDomainInitProgress;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State UnloadRegistrationProgress;

	/// <summary>
	/// A 32-bit unsigned count, so it cannot go below zero; decrementing it at zero wraps to
	/// uint.MaxValue.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Typed as a pointer to slots that each hold a parameterless function pointer, so it can step
	/// through a contiguous table of such callbacks and call each entry.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Same element type as the field above; pairing the two as a start and an end pointer lets the
	/// code compare them to know when a walk over the table is done.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Kept as an untyped pointer, so nothing here can inspect the handle. It is only stored and
	/// passed back to native code.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* AtExitLockHandle;

	[FixedAddressValueType]
	internal static int AtExitLockRefCount;

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// The marshaler saves the thread's last error after the call because SetLastError is set. Read
	/// it with Marshal.GetLastWin32Error before any other native call overwrites it.
	/// </summary>
	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	/// <summary>
	/// Seeds the runtime's stack-overrun check value, so it has to run before any native code that
	/// relies on that check.
	/// </summary>
	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	/// <summary>
	/// StdCall matches the Win32 API convention; p0 is milliseconds, and 0 gives up the rest of the
	/// current time slice without sleeping.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void WriteLog(string p0, Exception p1);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void WriteLog(string p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void FlushLog();

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReportExceptions(Exception p0, Exception p1);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RegisterHandler(EventHandler p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// ThisCall passes p0 as the native `this`, so p0 must point at a live facet object.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe locale.facet* FacetDecref(locale.facet* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial @string* StringConstruct(@string* p0, @string* p1);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial void StringDestroy(@string* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial sbyte* StringCStr(@string* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial void* @new(uint p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial void delete(void* p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DeleteArray(void* p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void HandleCode(int p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void HandleCodeEx(int p0);

	/// <summary>
	/// p0 is storage for the new exception and p1 the one copied from; under ThisCall the returned
	/// pointer is the constructed object in p0.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe exception* ExceptionConstruct(exception* p0, exception* p1);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ExceptionDestroy(exception* p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void abort();

	/// <summary>
	/// The result is only meaningful to the matching decode call below; a stored value must be
	/// decoded before it is used as a real pointer.
	/// </summary>
	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encode_pointer(void* p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _decode_pointer(void* p0);

	/// <summary>
	/// Gives the encoded form of null, so a stored encoded pointer is tested for "empty" by
	/// comparing with this value, not with zero.
	/// </summary>
	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encoded_null();

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial @string* StringConstruct(@string* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial @string* StringConstruct(@string* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial wstring* WideStringConstruct(wstring* p0, wstring* p1);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial void WideStringDestroy(wstring* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial char* WideStringCStr(wstring* p0);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CharBuffer* BufferConstruct(CharBuffer* p0);

	/// <summary>
	/// Same copy-construct shape as above: p0 is raw storage that must be large enough for the
	/// native object, p1 the source.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe OpaqueString* CopyConstruct(OpaqueString* p0, OpaqueString* p1);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void BufferAssign(CharBuffer* p0, sbyte* p1, uint p2);

	/// <summary>
	/// Returns a pointer to the character at index p1 inside the buffer's own storage, valid only
	/// while the buffer lives and is not resized.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* BufferAt(CharBuffer* p0, uint p1);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint BufferSize(CharBuffer* p0);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* p0);

	/// <summary>
	/// Standard C conversion: writes at most p2 bytes into p0 and returns the byte count. If a
	/// character cannot be converted it returns (size_t)-1, which arrives here as uint.MaxValue
	/// (4294967295), so check for that before using the result as a length.
	/// </summary>
	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint wcstombs(sbyte* p0, char* p1, uint p2);

	/// <summary>
	/// Uses StdCall, unlike its Cdecl neighbours. It raises a native exception for the object at p0
	/// described by p1 and does not return normally.
	/// </summary>
	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	/// <summary>
	/// Called when a pure virtual function is invoked through an object; the runtime's default
	/// handling ends the program.
	/// </summary>
	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int _purecall();

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[SuppressUnmanagedCodeSecurity]
	public static partial void _invalid_parameter_noinfo();

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("msvcr90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe exception* ExceptionConstruct(exception* p0, sbyte** p1);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe exception* ExceptionConstruct(exception* p0);

	/// <summary>
	/// The returned text belongs to the exception object, so it must be copied out before
	/// ExceptionDestroy runs on p0.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* ExceptionWhat(exception* p0);

	/// <summary>
	/// Standard bounds-checked move: copies p3 bytes from p2 into p0, whose capacity is p1, and
	/// returns 0 on success. For example, p1 = 8 and p3 = 10 makes it fail with a nonzero error
	/// code instead of writing past p0.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial int memmove_s(void* p0, uint p1, void* p2, uint p3);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FileStreamDestroy(ofstream* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial @string* StringAppend(@string* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial sbyte* StringAt(@string* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial uint StringLength(@string* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial wstring* WideStringConstruct(wstring* p0);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial wstring* WideStringAppend(wstring* p0, char* p1);

	/// <summary>
	/// MarshalAs U2 sends the char as a 16-bit unsigned value, matching the runtime's wide
	/// character width.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial wstring* WideStringAppend(wstring* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial void WideStringClear(wstring* p0);

	/// <summary>
	/// ThisCall again: p0 is storage for the stream and p1 a null-terminated byte string; the
	/// returned pointer is that same constructed object.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ofstream* FileStreamConstruct(ofstream* p0, sbyte* p1, int p2, int p3, int p4);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial wstring* WideStringAssign(wstring* p0, wstring* p1);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial void WideStringSwap(wstring* p0, wstring* p1);

	/// <summary>
	/// Takes a 16-bit unsigned value, so a C# char converts to it without loss.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static partial int iswdigit(ushort p0);

	/// <summary>
	/// abs(int.MinValue) has no positive int result, so that one input gives no usable magnitude.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static partial int abs(int p0);

	/// <summary>
	/// Standard C requires the argument to be EOF or a value that fits in an unsigned char. An
	/// sbyte of -23 has to be widened through byte to 233 before it is passed; the same applies to
	/// isspace.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public static partial int isdigit(int p0);

	[SuppressUnmanagedCodeSecurity]
	public static partial int isspace(int p0);

	/// <summary>
	/// MarshalAs U1 reads the native one-byte bool. The default four-byte bool marshaling would
	/// also pick up whatever is in the upper three bytes.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StringEquals(@string* p0, sbyte* p1);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StringNotEquals(@string* p0, sbyte* p1);

	/// <summary>
	/// Member assignment uses ThisCall with the target string as p0, while the equality tests
	/// around it are Cdecl free functions that take both operands as plain arguments.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe @string* StringAssign(@string* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	public static unsafe partial @string* StringAppend(@string* p0, sbyte p1);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void StringClear(@string* p0);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* StreamState(ios_base* p0);

	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int StreamStatus(ostream* p0);

	/// <summary>
	/// Returns the stream it was given, so writes can be chained by feeding the result into the
	/// next call.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ostream* StreamPut(ostream* p0, sbyte p1);

	/// <summary>
	/// Cdecl rather than ThisCall, so the stream is an ordinary first argument to a free function,
	/// not the call's `this`.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ostream* StreamWriteString(ostream* p0, @string* p1);

	/// <summary>
	/// Overload of the comparison above that takes a second native string object instead of a
	/// null-terminated byte string. The one-byte bool marshaling applies here as well.
	/// </summary>
	[DllImport("msvcp90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool StringEquals(@string* p0, @string* p1);
}
