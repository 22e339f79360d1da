/*
 * Declares native entry points that managed code reaches through platform invoke, gathered as
 * static externs in one partial class. It covers several groups: C runtime routines for memory,
 * strings, locale and character classes, and exception frames; C++ standard library and mixed-mode
 * runtime helpers bound by decorated name; kernel32 calls for critical sections, activation
 * contexts, module handles and timing; and the AS5216X64.DLL device library, bound by export
 * ordinal, whose signatures exchange pixel counts, wavelength and spectrum arrays and I/O port
 * values. The class keeps no state of its own. Balancing is left to callers, such as lock with
 * unlock, enter with leave, initialize with delete, activate with deactivate, and allocate with
 * the matching release. AVS_Activate turns an identity record into an int, and the per-device AVS_
 * calls each take an int handle.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Releases the runtime lock numbered _File that a matching _lock took, on the same lock
	/// number. The reliability contract lets this call appear inside a constrained execution
	/// region, such as a finally block that must release the lock even under resource pressure.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _unlock(int _File);

	/// <summary>
	/// Blocks until the runtime lock numbered _File is free and holds it until _unlock is called
	/// with the same number. Put the _unlock in a finally so that an exception between the two
	/// cannot leave the lock held.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _lock(int _File);

	/// <summary>
	/// No CallingConvention is given here, so the platform default applies. The structure behind
	/// lpCriticalSection must have gone through InitializeCriticalSection and must stay at a fixed
	/// address, either native memory or pinned, because the garbage collector moving it would
	/// corrupt the lock. The owning thread may enter again, but it must leave as many times as it
	/// entered.
	/// </summary>
	[DllImport("kernel32.dll")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

	/// <summary>
	/// Only the thread that entered may leave, once for each EnterCriticalSection. The Cer.Success
	/// contract lets this call sit in a finally block of a constrained region, so the release still
	/// runs during an asynchronous abort.
	/// </summary>
	[DllImport("kernel32.dll")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

	/// <summary>
	/// Drops one reference to an activation context handle from CreateActCtxW. After the last
	/// release the handle must not be activated or deactivated again.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void ReleaseActCtx(void* hActCtx);

	/// <summary>
	/// ulCookie must be the exact value that ActivateActCtx wrote. Activations form a per-thread
	/// stack, so nested contexts have to be deactivated in the reverse order of activation. The
	/// return is a Win32 BOOL: nonzero means success, and on zero Marshal.GetLastWin32Error gives
	/// the reason because SetLastError is set.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int DeactivateActCtx(uint dwFlags, ulong ulCookie);

	/// <summary>
	/// Returns elapsed clock ticks since the process started as an int, or -1 when the value is
	/// unavailable. Dividing the difference of two readings by the runtime's ticks-per-second
	/// constant gives seconds.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int clock();

	/// <summary>
	/// lpCookie receives the cookie that the matching DeactivateActCtx call needs.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int ActivateActCtx(void* hActCtx, ulong* lpCookie);

	/// <summary>
	/// The handle returned here must be released with ReleaseActCtx. Each ActivateActCtx must be
	/// undone by DeactivateActCtx, passing the cookie it wrote through lpCookie, before the context
	/// is released.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* CreateActCtxW(tagACTCTXW* pActCtx);

	/// <summary>
	/// A null lpModuleName returns the handle of the process executable. Otherwise lpModuleName
	/// must be a null-terminated UTF-16 module name.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern HINSTANCE__* GetModuleHandleW(char* lpModuleName);

	/// <summary>
	/// The decorated entry point encodes the parameter list (a managed String and an Exception), so
	/// this overload and the one below bind to two different exports. Changing either parameter
	/// list means changing its EntryPoint as well.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?ThrowModuleLoadException@<CrtImplementationDetails>@@YAXPE$AAVString@System@@PE$AAVException@3@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string _Message, Exception _InnerException);

	/// <summary>
	/// Same export family as the overload above, but the decorated name carries only the message
	/// parameter, so it resolves to a separate symbol in msvcm90.dll.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?ThrowModuleLoadException@<CrtImplementationDetails>@@YAXPE$AAVString@System@@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string _Message);

	/// <summary>
	/// Takes nothing and returns nothing. Any problem it finds can only reach the caller as an
	/// exception or a process-level effect, not through a result.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?DoDllLanguageSupportValidation@<CrtImplementationDetails>@@YAXXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void DoDllLanguageSupportValidation();

	/// <summary>
	/// Both arguments are managed exceptions passed straight through. The export is found by its
	/// full decorated name, so any change to the parameter types must update EntryPoint too.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?ThrowNestedModuleLoadException@<CrtImplementationDetails>@@YAXPE$AAVException@System@@0@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowNestedModuleLoadException(Exception _InnerException, Exception _NestedException);

	/// <summary>
	/// The EventHandler is marshaled to native code. The delegate must stay reachable from managed
	/// code, for example in a static field, for as long as native code may invoke it; otherwise the
	/// garbage collector can reclaim it and the native side calls freed memory.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?RegisterModuleUninitializer@<CrtImplementationDetails>@@YAXPE$AAVEventHandler@System@@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RegisterModuleUninitializer(EventHandler _Handler);

	/// <summary>
	/// The encoding can be undone only by _decode_pointer in the same process, so an encoded value
	/// must not be called directly or saved across processes.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* _encode_pointer(void* _Ptr);

	/// <summary>
	/// Reverses _encode_pointer. Passing a value that did not come from _encode_pointer in this
	/// process yields an unrelated address.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* _decode_pointer(void* _Ptr);

	/// <summary>
	/// Returns the encoded form of a null pointer, which in general is not zero. An encoded slot
	/// should be tested against this value, not against null, to tell whether it is empty.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* _encoded_null();

	/// <summary>
	/// Binds the global operator new taking a size_t. Memory from it goes back through
	/// OperatorDelete, not free, and _Size is 64-bit, matching size_t only in a 64-bit process.
	/// </summary>
	[DllImport("MSVCR90.dll", EntryPoint = "??2@YAPEAX_K@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* OperatorNew(ulong _Size);

	/// <summary>
	/// Releases memory obtained from OperatorNew. By the C++ standard, deleting a null pointer does
	/// nothing.
	/// </summary>
	[DllImport("MSVCR90.dll", EntryPoint = "??3@YAXPEAX@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void OperatorDelete(void* _Ptr);

	/// <summary>
	/// Returns memory from malloc or calloc to the runtime heap. By the C standard a null argument
	/// is a no-op, and freeing the same block twice is undefined.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void free(void* _Memory);

	/// <summary>
	/// Ends the program through the installed terminate handler. Under the standard library this
	/// call does not come back to the caller.
	/// </summary>
	[DllImport("MSVCR90.dll", EntryPoint = "?terminate@@YAXXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// Compares byte by byte up to the first difference or terminator. For example, "abc" against
	/// "abd" is negative, and "abc" against "abc" is zero. Both buffers must be null-terminated.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int strcmp(sbyte* _Str1, sbyte* _Str2);

	/// <summary>
	/// _DstSize is the destination size in elements, including the terminator. A source that does
	/// not fit leaves an empty destination and a nonzero return, instead of a truncated copy.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int strcpy_s(sbyte* _Dst, ulong _DstSize, sbyte* _Src);

	/// <summary>
	/// _BufferSize is an int while most size parameters in this class are ulong, so a buffer larger
	/// than int.MaxValue cannot be described to this call.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* __unDNameHelper(sbyte* _Buffer, sbyte* _Name, int _BufferSize, ushort _Flags);

	/// <summary>
	/// Counts bytes before the terminator without counting it: "hello" gives 5. A copy therefore
	/// needs strlen + 1 bytes of destination.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern ulong strlen(sbyte* _Str);

	/// <summary>
	/// Returns uninitialized memory, or null when the allocation fails. The block is released with
	/// free, not OperatorDelete.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* malloc(ulong _Size);

	/// <summary>
	/// The three text parameters are UTF-16 (char*) pointers, unlike the sbyte* strings elsewhere
	/// in this class. _Reserved is ulong, so it is pointer-sized in a 64-bit process.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void _invoke_watson(char* _Expression, char* _Function, char* _File, uint _Line, ulong _Reserved);

	/// <summary>
	/// Returns the length of the leading part of _Str that contains none of the bytes in _Control.
	/// For example, "key=value" with control "=" returns 3, the index of the separator.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern ulong strcspn(sbyte* _Str, sbyte* _Control);

	/// <summary>
	/// Raises a native C++ exception. _ThrowInfo describes the thrown type to the unwinder, so it
	/// must match the object at _ExceptionObject.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void _CxxThrowException(void* _ExceptionObject, _s__ThrowInfo* _ThrowInfo);

	/// <summary>
	/// The destination size _DstSize comes before the source pointer. If _MaxCount exceeds _DstSize
	/// nothing useful is copied and a nonzero error is returned.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int memcpy_s(void* _Dst, ulong _DstSize, void* _Src, ulong _MaxCount);

	/// <summary>
	/// Only the low byte of _Val is written, converted to unsigned char. For example, 0x141 fills
	/// with 0x41. The return value is _Dst.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* memset(void* _Dst, int _Val, ulong _Size);

	/// <summary>
	/// Gives the largest number of bytes one character can take in the current locale's code page:
	/// 1 for a single-byte code page, more for multibyte ones. It sizes buffers for _Wcrtomb.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int ___mb_cur_max_func();

	/// <summary>
	/// Invokes the runtime's invalid-parameter handler with no expression, function, file or line
	/// details.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _invalid_parameter_noinfo();

	/// <summary>
	/// Converts at most _Count bytes of _Src into one wide character at _Dst, following mbrtowc's
	/// return conventions. _State carries the shift state between calls, so it must start at zero
	/// for a new sequence and be passed again for a continuation. _Cvt comes from _Getcvt.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Mbrtowc@@YAHPEA_WPEBD_KPEAHPEBU_Cvtvec@@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int _Mbrtowc(char* _Dst, sbyte* _Src, ulong _Count, int* _State, _Cvtvec* _Cvt);

	/// <summary>
	/// The returned lconv is runtime-owned and can be overwritten by a later locale change. Copy
	/// any field you need before making further locale calls.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern lconv* localeconv();

	/// <summary>
	/// Looks for (unsigned char)_Val only within the first _MaxCount bytes and does not stop at
	/// zero bytes. It returns null when no match is found.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* memchr(void* _Buf, int _Val, ulong _MaxCount);

	/// <summary>
	/// Without MarshalAs(U2), a char in a Cdecl signature with no CharSet would be marshaled as a
	/// single ANSI byte. The attribute keeps _Char as a 16-bit wchar_t. _Dst needs room for at
	/// least ___mb_cur_max_func() bytes.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Wcrtomb@@YAHPEAD_WPEAHPEBU_Cvtvec@@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int _Wcrtomb(sbyte* _Dst, [MarshalAs(UnmanagedType.U2)] char _Char, int* _State, _Cvtvec* _Cvt);

	/// <summary>
	/// Runs the ios_base teardown on the object at _This. The storage itself stays with the caller,
	/// and the object must not be used afterwards.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Ios_base_dtor@ios_base@std@@CAXPEAV12@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void IosBaseDtor(std.ios_base* _This);

	[DllImport("msvcm90.dll", EntryPoint = "?_Getgloballocale@locale@std@@CAPEAV_Locimp@12@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.locale._Locimp* GetGlobalLocale();

	[DllImport("msvcm90.dll", EntryPoint = "?_Locimp_dtor@_Locimp@locale@std@@CAXPEAV123@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void LocimpDtor(std.locale._Locimp* _This);

	/// <summary>
	/// _Facet is registered under the numeric id _Id. The id values come from the locale::id
	/// objects returned by the *IdFunc accessors below.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Locimp_Addfac@_Locimp@locale@std@@CAXPEAV123@PEAVfacet@23@_K@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void LocimpAddFacet(std.locale._Locimp* _This, std.locale.facet* _Facet, ulong _Id);

	/// <summary>
	/// Takes the standard library lock of kind _Kind. It must be matched by LockitDtor with the
	/// same _Kind on the same thread, ideally from a finally block.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Lockit_ctor@_Lockit@std@@SAXH@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LockitCtor(int _Kind);

	/// <summary>
	/// Releases the lock that LockitCtor took for the same _Kind. Passing a different kind leaves
	/// the first lock held.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Lockit_dtor@_Lockit@std@@SAXH@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void LockitDtor(int _Kind);

	/// <summary>
	/// This overload takes the locale name as a std::basic_string. The overload below takes a
	/// null-terminated byte string. Both initialize the _Locinfo at _This, which LocinfoDtor must
	/// later tear down.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Locinfo_ctor@_Locinfo@std@@SAXPEAV12@AEBV?$basic_string@DU?$char_traits@D@std@@V?$allocator@D@2@@2@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void LocinfoCtor(std._Locinfo* _This, std.basic_string* _Locname);

	[DllImport("msvcm90.dll", EntryPoint = "?_Locinfo_ctor@_Locinfo@std@@SAXPEAV12@PEBD@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void LocinfoCtor(std._Locinfo* _This, sbyte* _Locname);

	/// <summary>
	/// Pairs with either LocinfoCtor overload. Calling it on an object that was never constructed,
	/// or twice on the same object, is undefined.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Locinfo_dtor@_Locinfo@std@@SAXPEAV12@@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void LocinfoDtor(std._Locinfo* _This);

	/// <summary>
	/// Returns a _Cvtvec by value for the current locale. It is the conversion context passed as
	/// _Cvt to _Mbrtowc and _Wcrtomb, so take a fresh one after the locale changes.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Getcvt@@YA?AU_Cvtvec@@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern _Cvtvec _Getcvt();

	/// <summary>
	/// Has the same parameter order as memcpy_s, destination size before source, but tolerates
	/// overlapping source and destination ranges.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int memmove_s(void* _Dst, ulong _DstSize, void* _Src, ulong _MaxCount);

	/// <summary>
	/// Runs the installed new handler for a failed request of _Size bytes. A zero result means no
	/// handler ran, and an allocation loop should then give up rather than retry.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int _callnewh(ulong _Size);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* __AdjustPointer(void* _ThisPtr, PMD* _Pmd);

	[DllImport("MSVCR90.dll", EntryPoint = "?_inconsistency@@YAXXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _inconsistency();

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int _IsExceptionObjectToBeDestroyed(void* _ExceptionObject);

	/// <summary>
	/// _Size is a uint, so one call can check at most 4,294,967,295 bytes even though pointers here
	/// are 64-bit.
	/// </summary>
	[DllImport("MSVCR90.dll", EntryPoint = "?_ValidateRead@@YAHPEBXI@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int _ValidateRead(void* _Data, uint _Size);

	/// <summary>
	/// The returned block belongs to the calling thread only. Reading it from another thread sees
	/// that thread's data, not the caller's.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe _tiddata* _getptd();

	/// <summary>
	/// Links frame information for _ExceptionObject into the current thread's list, using storage
	/// the caller provides. That storage must outlive the link, so _FindAndUnlinkFrame has to run
	/// before the caller's frame is left.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern FrameInfo* _CreateFrameInfo(FrameInfo* _FrameInfo, void* _ExceptionObject);

	[DllImport("MSVCR90.dll", EntryPoint = "?_ValidateWrite@@YAHPEAXI@Z", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int _ValidateWrite(void* _Data, uint _Size);

	/// <summary>
	/// Removes the entry added by _CreateFrameInfo. Skipping this leaves the per-thread list
	/// pointing at storage that no longer exists.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void _FindAndUnlinkFrame(FrameInfo* _FrameInfo);

	/// <summary>
	/// Unlike memcpy, this copies correctly when the ranges overlap. For example, shifting a buffer
	/// up by one byte within itself works here and is undefined with memcpy.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* memmove(void* _Dst, void* _Src, ulong _Size);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* _ExceptionPointers);

	/// <summary>
	/// The returned pointer refers to runtime-owned data for the current locale. Read it after any
	/// locale change, not before.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern uint* ___lc_handle_func();

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint ___lc_codepage_func();

	/// <summary>
	/// The table is indexed by character value and is valid for EOF and for 0 through 255. Index a
	/// signed byte through its unsigned value.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern ushort* __pctype_func();

	/// <summary>
	/// _C must be EOF or a value that fits in unsigned char. A byte 0xE9 read as sbyte becomes -23,
	/// which is out of range, so widen through byte first. The same rule holds for islower, isspace
	/// and tolower.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int isupper(int _C);

	/// <summary>
	/// Allocates _Count × _Size zero-filled bytes. It returns null when the product overflows or
	/// memory runs out, and the block is released with free.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* calloc(ulong _Count, ulong _Size);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int __crtLCMapStringA(localeinfo_struct* _Locale, uint _LocaleId, uint _MapFlags, sbyte* _Src, int _SrcCount, sbyte* _Dst, int _DstCount, int _CodePage, int _Error);

	/// <summary>
	/// The ranges must not overlap, and memmove is the choice when they might. The return value is
	/// _Dst.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* memcpy(void* _Dst, void* _Src, ulong _Size);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int islower(int _C);

	/// <summary>
	/// _CharType receives one ushort per input character, so it must hold at least _SrcCount
	/// entries.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int __crtGetStringTypeW(localeinfo_struct* _Locale, uint _InfoType, char* _Src, int _SrcCount, ushort* _CharType, int _CodePage, int _LocaleId);

	/// <summary>
	/// In the LCMapString style, a _DstCount of zero asks for the required destination size instead
	/// of writing output.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int __crtLCMapStringW(localeinfo_struct* _Locale, uint _LocaleId, uint _MapFlags, char* _Src, int _SrcCount, char* _Dst, int _DstCount, int _CodePage);

	/// <summary>
	/// The native library returns the address of its own counter. Writes through this pointer
	/// change state shared by every user of the library in the process, and the same holds for the
	/// counter accessors just below.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Index_func@ios_base@std@@CAAEAHXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int* IosBaseIndexFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Sync_func@ios_base@std@@CAAEA_NXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern bool* IosBaseSyncFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Init_cnt_func@Init@ios_base@std@@CAAEAHXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int* IosBaseInitCountFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Id_cnt_func@id@locale@std@@CAAEAHXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int* LocaleIdCountFunc();

	/// <summary>
	/// The result is a pointer to the runtime's classic-locale pointer slot, one level more
	/// indirect than GetGlobalLocale, so it must be dereferenced twice.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Clocptr_func@_Locimp@locale@std@@CAAEAPEAV123@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.locale._Locimp** ClassicLocalePointerFunc();

	/// <summary>
	/// Returns the address of a standard stream object owned by the native library. It lives for
	/// the whole process and must not be freed or destroyed by the caller, like the other stream
	/// accessors here.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Cin_func@std@@YAAEAV?$basic_istream@DU?$char_traits@D@std@@@1@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.istream* CinFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Wclog_func@std@@YAAEAV?$basic_ostream@_WU?$char_traits@_W@std@@@1@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.wostream* WclogFunc();

	/// <summary>
	/// The returned locale::id is used as the key when adding or finding this facet type. Its
	/// numeric value comes from the library and is not fixed here.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_Id_func@?$codecvt@_WDH@std@@SAAEAVid@locale@2@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.locale.id* CodecvtWideIdFunc();

	/// <summary>
	/// Returns a pointer to a constant the library uses as its invalid stream offset. Compare
	/// against the value it points to rather than a hard-coded number.
	/// </summary>
	[DllImport("msvcm90.dll", EntryPoint = "?_BADOFF_func@std@@YAAEB_JXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern long* BadOffsetFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Wcerr_func@std@@YAAEAV?$basic_ostream@_WU?$char_traits@_W@std@@@1@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.wostream* WcerrFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Id_func@?$ctype@G@std@@SAAEAVid@locale@2@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.locale.id* CtypeUShortIdFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Cout_func@std@@YAAEAV?$basic_ostream@DU?$char_traits@D@std@@@1@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.ostream* CoutFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Id_func@?$ctype@_W@std@@SAAEAVid@locale@2@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.locale.id* CtypeWideIdFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Fpz_func@std@@YAAEA_JXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern long* FpzFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Clog_func@std@@YAAEAV?$basic_ostream@DU?$char_traits@D@std@@@1@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.ostream* ClogFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Id_func@?$codecvt@GDH@std@@SAAEAVid@locale@2@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.locale.id* CodecvtUShortIdFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Cerr_func@std@@YAAEAV?$basic_ostream@DU?$char_traits@D@std@@@1@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.ostream* CerrFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Wcin_func@std@@YAAEAV?$basic_istream@_WU?$char_traits@_W@std@@@1@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.wistream* WcinFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Id_func@?$ctype@D@std@@SAAEAVid@locale@2@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.locale.id* CtypeCharIdFunc();

	[DllImport("msvcm90.dll", EntryPoint = "?_Wcout_func@std@@YAAEAV?$basic_ostream@_WU?$char_traits@_W@std@@@1@XZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern std.wostream* WcoutFunc();

	/// <summary>
	/// Call this only after no thread owns or waits on the section. After it returns,
	/// EnterCriticalSection must not be used on the structure, and its memory may then be freed or
	/// unpinned.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

	/// <summary>
	/// Suspends the calling thread for at least dwMilliseconds. A value of 0 gives up the rest of
	/// the current time slice.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint dwMilliseconds);

	/// <summary>
	/// The structure must already sit in native or pinned memory, since its address is recorded and
	/// must not change until DeleteCriticalSection.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

	/// <summary>
	/// Ends the process at once. Managed finally blocks and finalizers after this point do not run.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void abort();

	/// <summary>
	/// Returns _C unchanged when it is not an uppercase letter. For example, 65 ('A') becomes 97
	/// ('a') and 49 ('1') stays 49.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int tolower(int _C);

	/// <summary>
	/// Returns the address of the calling thread's errno. Read it straight after the call being
	/// checked, because later runtime calls may overwrite it.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int* _errno();

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int isspace(int _C);

	/// <summary>
	/// _EndPtr, when not null, receives the address of the first character that was not converted.
	/// If it equals _Str, nothing was parsed.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern double strtod(sbyte* _Str, sbyte** _EndPtr);

	/// <summary>
	/// The returned block is what _Strftime takes as its _Names argument to supply day and month
	/// names.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* _Gettnames();

	/// <summary>
	/// Counts UTF-16 code units before the null terminator, not bytes and not user-visible
	/// characters.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern ulong wcslen(char* _Str);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern sbyte* _Getdays();

	/// <summary>
	/// Returns the count written excluding the terminator. A result of 0 can mean the output did
	/// not fit in _SizeInBytes, in which case the buffer contents are not usable.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern ulong _Strftime(sbyte* _Buf, ulong _SizeInBytes, sbyte* _Format, tm* _Tm, void* _Names);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern sbyte* _Getmonths();

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint ___lc_collate_cp_func();

	/// <summary>
	/// Follows the CompareString convention: 1, 2 and 3 mean less, equal and greater, and 0 means
	/// failure. Subtract 2 to get the usual negative, zero or positive result.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int __crtCompareStringA(localeinfo_struct* _Locale, uint _LocaleId, uint _CmpFlags, sbyte* _Str1, int _Count1, sbyte* _Str2, int _Count2, int _CodePage);

	/// <summary>
	/// Compares exactly _Size bytes, including any zero bytes, and returns the sign of the first
	/// differing byte as unsigned.
	/// </summary>
	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int memcmp(void* _Buf1, void* _Buf2, ulong _Size);

	/// <summary>
	/// With cchData of 0 it returns the required size including the terminator. Otherwise it
	/// returns the count written, or 0 on failure, with the cause in Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int GetLocaleInfoA(uint Locale, uint LCType, sbyte* lpLCData, int cchData);

	[DllImport("MSVCR90.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int __crtCompareStringW(localeinfo_struct* _Locale, uint _LocaleId, uint _CmpFlags, char* _Str1, int _Count1, char* _Str2, int _Count2, int _CodePage);

	/// <summary>
	/// AS5216X64.DLL exports are bound by ordinal (#22 here), not by name. If the library's ordinal
	/// table differs, the call silently reaches another export with the same stack layout assumed,
	/// so each EntryPoint must match the library actually loaded.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#22", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_SetParameter(int handle, DeviceConfigType* config);

	/// <summary>
	/// Counts milliseconds since system start in a uint, which wraps after about 49.7 days. Elapsed
	/// time should be taken as an unsigned difference: a start of 4294967000 and a later reading of
	/// 200 give 496.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetTickCount();

	/// <summary>
	/// The signature carries no buffer length, so the caller-owned, pinned byte buffer must be
	/// large enough for everything the library writes.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#16", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetSaturatedPixels(int handle, byte* saturated);

	/// <summary>
	/// timeLabel and spectrum are output pointers. The spectrum array has no length parameter, so
	/// its size must be established before the call and the memory must stay fixed during it.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#15", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetScopeData(int handle, uint* timeLabel, double* spectrum);

	/// <summary>
	/// numMeasurements is a 16-bit short, so the largest count that can be passed is 32767.
	/// windowHandle is a 32-bit int.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#10", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_Measure(int handle, int windowHandle, short numMeasurements);

	/// <summary>
	/// measConfig points to a caller-filled MeasConfigType that must stay at a fixed address for
	/// the duration of the call.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#9", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_PrepareMeasure(int handle, MeasConfigType* measConfig);

	/// <summary>
	/// The U1 return marshaling reads a single byte. Default bool marshaling would read a 4-byte
	/// Win32 BOOL, and leftover upper bytes could then turn a false result into true.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#6", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool AVS_Deactivate(int handle);

	[DllImport("AS5216X64.DLL", EntryPoint = "#28", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_StopMeasure(int handle);

	/// <summary>
	/// deviceId can point at one element of the buffer filled by AVS_GetList. The int returned is
	/// the value the per-device calls take as handle.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#5", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_Activate(AvsIdentityType* deviceId);

	/// <summary>
	/// wavelengths receives doubles with no length given, so the array must be sized for the device
	/// before the call.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#11", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetLambda(int handle, double* wavelengths);

	/// <summary>
	/// prescan is marshaled as one byte (U1) instead of the 4-byte default for bool, so it matches
	/// a single-byte native boolean.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#35", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_SetPrescanMode(int handle, [MarshalAs(UnmanagedType.U1)] bool prescan);

	/// <summary>
	/// requiredSize is written by the library and config is filled through a raw pointer. The
	/// DeviceConfigType storage must be at least as large as the size passed in size.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#13", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetParameter(int handle, uint size, uint* requiredSize, DeviceConfigType* config);

	/// <summary>
	/// The count comes back as a ushort, so it cannot exceed 65535. It is a natural size for
	/// per-pixel double arrays.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#12", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetNumPixels(int handle, ushort* numPixels);

	/// <summary>
	/// Three caller buffers are written with no sizes passed, so each one must be large enough for
	/// its version text plus terminator.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#20", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetVersionInfo(int handle, sbyte* fpgaVersion, sbyte* firmwareVersion, sbyte* libraryVersion);

	/// <summary>
	/// list is a caller buffer of identity records and listSize its size. requiredSize is written
	/// by the library, so it must point to writable storage.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#4", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetList(uint listSize, uint* requiredSize, AvsIdentityType* list);

	[DllImport("AS5216X64.DLL", EntryPoint = "#3", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_GetNrOfDevices();

	[DllImport("AS5216X64.DLL", EntryPoint = "#2", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_Done();

	/// <summary>
	/// port is a 16-bit short passed by value.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#1", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_Init(short port);

	/// <summary>
	/// The reading is written through value, so the pointer must refer to a writable float, for
	/// example a local taken with the address-of operator.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#17", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetAnalogIn(int handle, byte portId, float* value);

	/// <summary>
	/// Unlike AVS_GetAnalogIn, the value is passed by value, so nothing is written back to the
	/// caller.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#24", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_SetAnalogOut(int handle, byte portId, float value);

	[DllImport("AS5216X64.DLL", EntryPoint = "#25", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_SetDigOut(int handle, byte portId, byte value);

	/// <summary>
	/// frequency is a uint and dutyCycle a byte, so the duty value the signature can carry is
	/// limited to 0 through 255.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#27", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AVS_SetPwmOut(int handle, byte portId, uint frequency, byte dutyCycle);

	/// <summary>
	/// The port state is written as one byte through value, which must point to writable memory
	/// owned by the caller.
	/// </summary>
	[DllImport("AS5216X64.DLL", EntryPoint = "#18", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern int AVS_GetDigIn(int handle, byte portId, byte* value);
}
