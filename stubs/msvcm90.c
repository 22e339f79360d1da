/* Stand-in for msvcm90.dll, the Visual C++ 2008 C++/CLI support library: module load support,
   character conversion, locale objects and standard stream objects of its own, laid out as far as
   the Visual C++ runtime's callers read them. Module1.dll.config maps each decorated name here. */
#define _GNU_SOURCE
#include <locale.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { unsigned handle, page; } Cvtvec;
typedef struct { void **vtable; size_t refs; } Facet;
typedef struct { Facet base; Facet **facets; size_t count; } Locimp;
typedef struct { Locimp *imp; } Locale;
typedef struct { void *fields[8]; Locale *locale; } IosBase;
typedef struct { char *old_name; } Locinfo;
typedef struct { union { char buffer[16]; char *pointer; }; size_t size, capacity; } String;
typedef struct { char object[112]; } Istream;
typedef struct { char object[104]; } Ostream;

unsigned *___lc_handle_func(void);
unsigned ___lc_codepage_func(void);
void _ZdlPv(void *p);

void DoDllLanguageSupportValidation(void)
{
}

void ThrowModuleLoadException(const char *message)
{
	fprintf(stderr, "%s\n", message);
	exit(EXIT_FAILURE);
}

Cvtvec _Getcvt(void)
{
	Cvtvec cvt = { ___lc_handle_func()[2] /* LC_CTYPE */, ___lc_codepage_func() };
	return cvt;
}

int _Mbrtowc(unsigned short *dst, const char *src, size_t n, int *state, const Cvtvec *cvt)
{
	const unsigned char *s = (const unsigned char *)src;
	if (!n) return -2;
	unsigned c = s[0];
	int length = cvt->page != 65001 || c < 0x80 ? 1 : c >= 0xC2 && c < 0xE0 ? 2 : c >= 0xE0 && c < 0xF0 ? 3 : 0;
	if (!length) return -1;
	if (length > 1) c &= 0x3F >> (length - 1);
	for (int i = 1; i < length; i++) {
		if (i >= n) return -2;
		if ((s[i] & 0xC0) != 0x80) return -1;
		c = c << 6 | (s[i] & 0x3F);
	}
	if (length == 3 && (c < 0x800 || (c >= 0xD800 && c < 0xE000))) return -1;
	if (dst) *dst = c;
	return c ? length : 0;
}

int _Wcrtomb(char *dst, unsigned short c, int *state, const Cvtvec *cvt)
{
	if (cvt->page != 65001) {
		if (c > 0xFF) return -1;
		*dst = c;
		return 1;
	}
	if (c >= 0xD800 && c < 0xE000) return -1;
	int length = c < 0x80 ? 1 : c < 0x800 ? 2 : 3;
	for (int i = length - 1; i > 0; i--, c >>= 6) dst[i] = 0x80 | (c & 0x3F);
	dst[0] = length == 1 ? c : (0xF00 >> length) | c;
	return length;
}

static pthread_mutex_t locks[8] = { [0 ... 7] = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP };

void LockitCtor(int kind)
{
	pthread_mutex_lock(&locks[kind]);
}

void LockitDtor(int kind)
{
	pthread_mutex_unlock(&locks[kind]);
}

static Locimp classic = { { NULL, 1 } }, *classic_pointer = &classic;

Locimp *GetGlobalLocale(void)
{
	return &classic;
}

Locimp **ClassicLocalePointerFunc(void)
{
	return &classic_pointer;
}

void LocimpAddFacet(Locimp *imp, Facet *facet, size_t id)
{
	if (id >= imp->count) {
		imp->facets = realloc(imp->facets, (id + 1) * sizeof *imp->facets);
		memset(imp->facets + imp->count, 0, (id + 1 - imp->count) * sizeof *imp->facets);
		imp->count = id + 1;
	}
	if (imp->facets[id]) imp->facets[id]->refs--;
	imp->facets[id] = facet;
	facet->refs++;
}

void LocimpDtor(Locimp *imp)
{
	for (size_t i = 0; i < imp->count; i++)
		if (imp->facets[i]) imp->facets[i]->refs--;
	free(imp->facets);
	imp->facets = NULL;
	imp->count = 0;
}

void LocinfoCtor(Locinfo *info, const char *name)
{
	info->old_name = strdup(setlocale(LC_ALL, NULL));
	setlocale(LC_ALL, name);
}

void LocinfoCtorString(Locinfo *info, const String *name)
{
	LocinfoCtor(info, name->capacity < sizeof name->buffer ? name->buffer : name->pointer);
}

void LocinfoDtor(Locinfo *info)
{
	setlocale(LC_ALL, info->old_name);
	free(info->old_name);
}

void IosBaseDtor(IosBase *base)
{
	if (!base->locale) return;
	base->locale->imp->base.refs--;
	_ZdlPv(base->locale);
	base->locale = NULL;
}

#define STATIC(name, type, value) type *name(void) { static type object = value; return &object; }

STATIC(CtypeCharIdFunc, size_t, 0)
STATIC(CtypeWideIdFunc, size_t, 0)
STATIC(CtypeUShortIdFunc, size_t, 0)
STATIC(CodecvtWideIdFunc, size_t, 0)
STATIC(CodecvtUShortIdFunc, size_t, 0)
STATIC(LocaleIdCountFunc, int, 0)
STATIC(IosBaseIndexFunc, int, 0)
STATIC(IosBaseSyncFunc, _Bool, 1)
STATIC(IosBaseInitCountFunc, int, 0)
STATIC(BadOffsetFunc, long long, -1)
STATIC(FpzFunc, long long, 0)
STATIC(CinFunc, Istream, { { 0 } })
STATIC(WcinFunc, Istream, { { 0 } })
STATIC(CoutFunc, Ostream, { { 0 } })
STATIC(CerrFunc, Ostream, { { 0 } })
STATIC(ClogFunc, Ostream, { { 0 } })
STATIC(WcoutFunc, Ostream, { { 0 } })
STATIC(WcerrFunc, Ostream, { { 0 } })
STATIC(WclogFunc, Ostream, { { 0 } })
