/*
 * Checks the C++ runtime support exposed by Module1: locale setup and teardown, multibyte
 * conversion, facet reference counting, the locale lock and the standard stream objects. Several
 * tests install a locale with LocinfoCtor and rely on LocinfoDtor to restore the previous one, so
 * constructors and destructors are paired in reverse order.
 */
using System;
using System.Linq;
using Xunit;
using static Native;

public unsafe class CppSupportTests
{
	[Fact]
	public void ValidatesLanguageSupport()
	{
		Module1.DoDllLanguageSupportValidation();
	}

	[Fact]
	public void ConvertsCharacters()
	{
		var info = new std._Locinfo();
		Module1.LocinfoCtor(&info, Text("C.UTF-8"));
		_Cvtvec cvt = Module1._Getcvt();
		Module1.LocinfoDtor(&info);
		Assert.Equal(65001u, cvt._Page);
		sbyte* bytes = stackalloc sbyte[4];
		int state = 0;
		char c;
		// '€' is three bytes in UTF-8: two bytes report an incomplete sequence with -2, all three
		// decode it, and replacing the second byte with 'x' makes the sequence invalid.
		Assert.Equal(3, Module1._Wcrtomb(bytes, '€', &state, &cvt));
		Assert.Equal(-2, Module1._Mbrtowc(&c, bytes, 2, &state, &cvt));
		Assert.Equal(3, Module1._Mbrtowc(&c, bytes, 3, &state, &cvt));
		Assert.Equal('€', c);
		bytes[1] = (sbyte)'x';
		Assert.Equal(-1, Module1._Mbrtowc(&c, bytes, 3, &state, &cvt));
		// With code page 0 only characters below 256 map to a single byte, so '€' fails while 'é'
		// converts both ways.
		cvt._Page = 0;
		Assert.Equal(-1, Module1._Wcrtomb(bytes, '€', &state, &cvt));
		Assert.Equal(1, Module1._Wcrtomb(bytes, 'é', &state, &cvt));
		Assert.Equal(1, Module1._Mbrtowc(&c, bytes, 1, &state, &cvt));
		Assert.Equal('é', c);
	}

	[Fact]
	public void KeepsLocaleObjects()
	{
		Assert.True(Module1.GetGlobalLocale() == Module1.GetGlobalLocale());
		Assert.True(*Module1.ClassicLocalePointerFunc() != null);
		var ids = new[] { (IntPtr)Module1.CtypeCharIdFunc(), (IntPtr)Module1.CtypeWideIdFunc(), (IntPtr)Module1.CtypeUShortIdFunc(),
			(IntPtr)Module1.CodecvtWideIdFunc(), (IntPtr)Module1.CodecvtUShortIdFunc(), (IntPtr)Module1.LocaleIdCountFunc() };
		Assert.Equal(6, ids.Distinct().Count());

		var imp = new std.locale._Locimp();
		long* facet = stackalloc long[2];
		facet[1] = 0;
		// facet[1] acts as the facet's reference count: adding the facet to the locale raises it
		// to 1, and destroying the locale drops it back to 0.
		Module1.LocimpAddFacet(&imp, (std.locale.facet*)facet, 5);
		Assert.Equal(1, facet[1]);
		Module1.LocimpDtor(&imp);
		Assert.Equal(0, facet[1]);

		Assert.Equal(200000, CountOnTwoThreads(() => Module1.LockitCtor(0), () => Module1.LockitDtor(0)));

		var name = new std.basic_string { _Mysize = 1, _Myres = 15 };
		name._Buf[0] = (sbyte)'C';
		std._Locinfo outer, inner;
		Module1.LocinfoCtor(&outer, Text("C.UTF-8"));
		// The inner locale is built from a one-character basic_string whose _Myres of 15 keeps the
		// text in _Buf; destroying it must bring back the outer locale's code page.
		Module1.LocinfoCtor(&inner, &name);
		Assert.Equal(0u, Module1.___lc_codepage_func());
		Module1.LocinfoDtor(&inner);
		Assert.Equal(65001u, Module1.___lc_codepage_func());
		Module1.LocinfoDtor(&outer);
	}

	[Fact]
	public void GivesStandardStreams()
	{
		var streams = new[] { (IntPtr)Module1.CinFunc(), (IntPtr)Module1.WcinFunc(), (IntPtr)Module1.CoutFunc(), (IntPtr)Module1.CerrFunc(),
			(IntPtr)Module1.ClogFunc(), (IntPtr)Module1.WcoutFunc(), (IntPtr)Module1.WcerrFunc(), (IntPtr)Module1.WclogFunc() };
		Assert.Equal(8, streams.Distinct().Count());
		Assert.Equal((IntPtr)Module1.CoutFunc(), streams[2]);
		Assert.Equal(-1, *Module1.BadOffsetFunc());
		Assert.Equal(0, *Module1.FpzFunc());
		Assert.True(Module1.IosBaseIndexFunc() != null && Module1.IosBaseSyncFunc() != null && Module1.IosBaseInitCountFunc() != null);

		var ios = new std.ios_base();
		var locale = (std.locale._Locimp**)Module1.OperatorNew(8);
		*locale = Module1.GetGlobalLocale();
		long* references = (long*)*locale + 1;
		(*references)++;
		((void**)&ios)[8] = locale;
		Module1.IosBaseDtor(&ios);
		Assert.True(((void**)&ios)[8] == null);
		Assert.Equal(1, *references);
	}
}
