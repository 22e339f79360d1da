/*
 * Checks the Windows API calls that Module1 provides: recursive critical sections, tick counts and
 * Sleep, activation contexts from a manifest file, module handles for shared libraries, and locale
 * information queries.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using static Native;

public unsafe class WindowsTests
{
	[Fact]
	public void CriticalSectionCountsAcrossThreads()
	{
		var section = (_RTL_CRITICAL_SECTION*)Marshal.AllocHGlobal(sizeof(_RTL_CRITICAL_SECTION));
		Module1.InitializeCriticalSection(section);
		// Each thread enters twice before leaving twice, so the section must let its owner
		// re-enter and count the depth; the total of 200000 shows the two threads still exclude
		// each other.
		Action enter = () =>
		{
			Module1.EnterCriticalSection(section);
			Module1.EnterCriticalSection(section);
		};
		Action leave = () =>
		{
			Module1.LeaveCriticalSection(section);
			Module1.LeaveCriticalSection(section);
		};
		Assert.Equal(200000, CountOnTwoThreads(enter, leave));
		Module1.DeleteCriticalSection(section);
		Marshal.FreeHGlobal((IntPtr)section);
	}

	[Fact]
	public void TicksMoveOnBySleep()
	{
		uint start = Module1.GetTickCount();
		Module1.Sleep(50);
		// Unsigned subtraction keeps the difference right even if the tick count wraps.
		Assert.InRange(Module1.GetTickCount() - start, 50u, 5000u);
	}

	[Fact]
	public void ActivatesContextFromManifest()
	{
		string manifest = Path.GetTempFileName();
		File.WriteAllText(manifest, "<assembly xmlns=\"urn:schemas-microsoft-com:asm.v1\" manifestVersion=\"1.0\"/>");
		fixed (char* source = manifest)
		{
			var actctx = new tagACTCTXW { cbSize = (uint)sizeof(tagACTCTXW), lpSource = source };
			void* context = Module1.CreateActCtxW(&actctx);
			Assert.True(context != (void*)-1);
			ulong cookie;
			Assert.NotEqual(0, Module1.ActivateActCtx(context, &cookie));
			// Deactivation succeeds only with the exact cookie ActivateActCtx returned, and only
			// once.
			Assert.Equal(0, Module1.DeactivateActCtx(0, cookie + 1));
			Assert.NotEqual(0, Module1.DeactivateActCtx(0, cookie));
			Assert.Equal(0, Module1.DeactivateActCtx(0, cookie));
			Module1.ReleaseActCtx(context);
			File.Delete(manifest);
			// With the manifest file deleted, creating the context fails and returns the
			// invalid-handle value -1.
			Assert.True(Module1.CreateActCtxW(&actctx) == (void*)-1);
		}
		Assert.True(Module1.GetModuleHandleW(null) != null);
		fixed (char* loaded = "libc.so.6", missing = "libnotloaded.so.1")
		{
			Assert.True(Module1.GetModuleHandleW(loaded) != null);
			Assert.True(Module1.GetModuleHandleW(missing) == null);
		}
	}

	[Fact]
	public void AnswersLocaleInformation()
	{
		sbyte* buffer = stackalloc sbyte[32];
		// The result counts the terminating zero, 2 for "." and 7 for "Monday", and a buffer size
		// of 0 only reports that length.
		Assert.Equal(2, Module1.GetLocaleInfoA(0, 0x0E, buffer, 32));
		Assert.Equal(".", new string(buffer));
		Assert.Equal(7, Module1.GetLocaleInfoA(0, 0x2A, buffer, 0));
		Assert.Equal(7, Module1.GetLocaleInfoA(0, 0x2A, buffer, 32));
		Assert.Equal("Monday", new string(buffer));
		Module1.GetLocaleInfoA(0, 0x37, buffer, 32);
		Assert.Equal("Sun", new string(buffer));
		Module1.GetLocaleInfoA(0, 0x43, buffer, 32);
		Assert.Equal("December", new string(buffer));
		Assert.Equal(0, Module1.GetLocaleInfoA(0, 0x9999, buffer, 32));
	}
}
