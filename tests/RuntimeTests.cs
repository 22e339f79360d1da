/*
 * Exercises the C runtime functions that Module1 exposes: heap and memory routines, string and
 * character functions, locale data and collation, C++ exception helpers, per-thread data, locks,
 * pointer encoding and the clock. The locale test installs the "C" locale and destroys it in a
 * finally block, so it is torn down even when an assertion fails.
 */
using System;
using System.Threading;
using Xunit;
using static Native;

public unsafe class RuntimeTests
{
	[Fact]
	public void ManagesNativeMemory()
	{
		byte* a = (byte*)Module1.malloc(16), b = (byte*)Module1.calloc(4, 4);
		Assert.Equal(0, b[15]);
		Module1.memset(a, 7, 16);
		Assert.Equal(0, Module1.memcpy_s(b, 16, a, 16));
		Assert.Equal(0, Module1.memcmp(a, b, 16));
		// An 8-byte destination is too small for 16 bytes, so the call fails and clears the
		// destination, which is why b[0] reads 0 instead of 7.
		Assert.NotEqual(0, Module1.memcpy_s(b, 8, a, 16));
		Assert.Equal(0, b[0]);
		Assert.True(Module1.memcpy(b, a, 4) == b);
		a[3] = 9;
		Assert.True(Module1.memchr(a, 9, 16) == a + 3);
		// b now starts with four 7s while a[3] is 9, so a compares greater.
		Assert.True(Module1.memcmp(a, b, 4) > 0);
		// The ranges overlap, and memmove copies a[3] = 9 forward to a[4].
		Module1.memmove(a + 1, a, 8);
		Assert.Equal(9, a[4]);
		Assert.Equal(0, Module1.memmove_s(a, 16, a + 4, 8));
		Assert.Equal(9, a[0]);
		Assert.NotEqual(0, Module1.memmove_s(a, 4, b, 8));
		Module1.free(a);
		Module1.free(b);
		void* block = Module1.OperatorNew(32);
		Assert.True(block != null);
		Module1.OperatorDelete(block);
		Assert.Equal(0, Module1._callnewh(32));
	}

	[Fact]
	public void HandlesStringsAndCharacters()
	{
		sbyte* text = Text("12.5e1 rest");
		Assert.Equal(11ul, Module1.strlen(text));
		fixed (char* wide = "wide")
			Assert.Equal(4ul, Module1.wcslen(wide));
		Assert.True(Module1.strcmp(Text("abc"), Text("abd")) < 0);
		sbyte* copy = stackalloc sbyte[4];
		Assert.Equal(0, Module1.strcpy_s(copy, 4, Text("abc")));
		Assert.Equal("abc", new string(copy));
		// "abcd" needs five bytes with its terminator, so copying it into four bytes fails and
		// leaves an empty string.
		Assert.NotEqual(0, Module1.strcpy_s(copy, 4, Text("abcd")));
		Assert.Equal("", new string(copy));
		Assert.Equal(2ul, Module1.strcspn(text, Text(". ")));
		sbyte* end;
		// strtod reads "12.5e1" as 125 and stops at the space, six characters in.
		Assert.Equal(125.0, Module1.strtod(text, &end));
		Assert.Equal(6, end - text);
		Module1.strtod(Text("1e999"), &end);
		Assert.Equal(34, *Module1._errno());
		Assert.Equal('a', Module1.tolower('A'));
		Assert.NotEqual(0, Module1.isspace(' '));
		Assert.NotEqual(0, Module1.isupper('Q'));
		Assert.Equal(0, Module1.islower('Q'));
	}

	[Fact]
	public void ReadsLocaleDataAndCollates()
	{
		var info = new std._Locinfo();
		Module1.LocinfoCtor(&info, Text("C.UTF-8"));
		Assert.Equal(65001u, Module1.___lc_codepage_func());
		Assert.Equal(65001u, Module1.___lc_collate_cp_func());
		Assert.True(Module1.___mb_cur_max_func() > 1);
		Module1.LocinfoDtor(&info);
		Module1.LocinfoCtor(&info, Text("C"));
		try
		{
			Assert.Equal(".", new string(Module1.localeconv()->decimal_point));
			Assert.Equal(0u, Module1.___lc_codepage_func());
			Assert.Equal(1, Module1.___mb_cur_max_func());
			Assert.Equal(0u, Module1.___lc_handle_func()[2]);
			ushort* ctype = Module1.__pctype_func();
			Assert.Equal(0x181, ctype['A']);
			Assert.Equal(0x48, ctype[' ']);
			// Results follow the scheme 1 less, 2 equal, 3 greater: flag 1 makes the
			// case-differing words equal, and a count of 2 compares only "ab" with "ab".
			Assert.Equal(2, Module1.__crtCompareStringA(null, 0, 1, Text("Hello"), -1, Text("hELLO"), -1, 0));
			Assert.Equal(2, Module1.__crtCompareStringA(null, 0, 0, Text("abc"), 2, Text("abd"), 2, 0));
			Assert.Equal(3, Module1.__crtCompareStringA(null, 0, 0, Text("abd"), -1, Text("abc"), -1, 0));
			sbyte* upper = stackalloc sbyte[8];
			// A destination size of 0 only reports the length needed, five letters plus the
			// terminator, without writing anything.
			Assert.Equal(6, Module1.__crtLCMapStringA(null, 0, 0x200, Text("mixed"), -1, upper, 0, 0, 0));
			Assert.Equal(6, Module1.__crtLCMapStringA(null, 0, 0x200, Text("mixed"), -1, upper, 8, 0, 0));
			Assert.Equal("MIXED", new string(upper));
			char* lower = stackalloc char[8];
			ushort* types = stackalloc ushort[2];
			fixed (char* apple = "apple", banana = "baNAna")
			{
				Assert.Equal(1, Module1.__crtCompareStringW(null, 0, 0, apple, -1, banana, -1, 0));
				Assert.Equal(7, Module1.__crtLCMapStringW(null, 0, 0x100, banana, -1, lower, 8, 0));
				Assert.Equal("banana", new string(lower));
				Assert.Equal(1, Module1.__crtGetStringTypeW(null, 1, apple, 2, types, 0, 0));
			}
			Assert.Equal(0x182, types[0]);
			Assert.StartsWith(":Sun:Sunday:Mon:Monday:", new string(Module1._Getdays()));
			Assert.StartsWith(":Jan:January:Feb:February:", new string(Module1._Getmonths()));
			// The table holds seven short and seven long day names, then twelve short and twelve
			// long month names, then AM and PM, so indexes 7, 25 and 39 reach Sunday, Dec and PM.
			sbyte** names = (sbyte**)Module1._Gettnames();
			Assert.Equal("Sunday", new string(names[7]));
			Assert.Equal("Dec", new string(names[25]));
			Assert.Equal("PM", new string(names[39]));
			// tm_year counts from 1900, and tm_mon and tm_wday count from zero, which the expected
			// text checks.
			var time = new tm { tm_year = 126, tm_mon = 11, tm_mday = 15, tm_wday = 2 };
			sbyte* formatted = stackalloc sbyte[64];
			Assert.Equal(24ul, Module1._Strftime(formatted, 64, Text("%A %d %B %Y"), &time, names));
			Assert.Equal("Tuesday 15 December 2026", new string(formatted));
		}
		finally
		{
			Module1.LocinfoDtor(&info);
		}
	}

	[Fact]
	public void SupportsCxxExceptions()
	{
		long* derived = stackalloc long[4];
		int* vbtable = stackalloc int[2];
		vbtable[1] = 16;
		derived[1] = (long)vbtable;
		var pmd = new PMD { mdisp = 4, pdisp = 8, vdisp = 4 };
		// Trace: vdisp 4 selects vbtable[1] = 16 from the table pointer stored at derived + 8, so
		// the result is 4 + 8 + 16 = 28; with a negative pdisp the table is skipped and only mdisp
		// 4 remains.
		Assert.True(Module1.__AdjustPointer(derived, &pmd) == (byte*)derived + 28);
		pmd.pdisp = -1;
		Assert.True(Module1.__AdjustPointer(derived, &pmd) == (byte*)derived + 4);

		FrameInfo frame;
		int thrown;
		// An exception object counts as destroyable until a frame created by _CreateFrameInfo
		// refers to it, and again after that frame is unlinked.
		Assert.Equal(1, Module1._IsExceptionObjectToBeDestroyed(&thrown));
		Assert.True(Module1._CreateFrameInfo(&frame, &thrown) == &frame);
		Assert.Equal(0, Module1._IsExceptionObjectToBeDestroyed(&thrown));
		Module1._FindAndUnlinkFrame(&frame);
		Assert.Equal(1, Module1._IsExceptionObjectToBeDestroyed(&thrown));

		Assert.Equal(0, Module1._ValidateRead(null, 4));
		Assert.Equal(1, Module1._ValidateWrite(&thrown, 4));
		var other = IntPtr.Zero;
		var thread = new Thread(() => other = (IntPtr)Module1._getptd());
		thread.Start();
		thread.Join();
		Assert.True(Module1._getptd() == Module1._getptd());
		// _getptd gives one block per thread: the same pointer twice on this thread, and another
		// one on a second thread.
		Assert.NotEqual(other, (IntPtr)Module1._getptd());
		Assert.Equal(0, Module1.__FrameUnwindFilter(null));
		sbyte* name = stackalloc sbyte[64];
		Module1.__unDNameHelper(name, Text("_ZSt9terminatev"), 64, 0);
		Assert.Equal("std::terminate()", new string(name));
		Module1.__unDNameHelper(name, Text("plain"), 64, 0);
		Assert.Equal("plain", new string(name));
	}

	[Fact]
	public void GuardsRuntimeState()
	{
		Assert.Equal(200000, CountOnTwoThreads(() => Module1._lock(3), () => Module1._unlock(3)));
		int value;
		void* encoded = Module1._encode_pointer(&value);
		Assert.True(encoded != &value);
		Assert.True(Module1._decode_pointer(encoded) == &value);
		Assert.True(Module1._decode_pointer(Module1._encoded_null()) == null);
		int start = Module1.clock();
		while (Module1.clock() == start)
		{
		}
		Assert.True(Module1.clock() > start);
	}
}
