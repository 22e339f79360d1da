/* Stand-in for the part of MSVCR90.dll, the Visual C++ 2008 C runtime, that glibc and libstdc++
   do not have under the same name: Module1.dll.config sends the other calls to them. */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <langinfo.h>
#include <locale.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/random.h>
#include <time.h>
#include <wchar.h>
#include <wctype.h>

typedef struct { int mdisp, pdisp, vdisp; } PMD;
typedef struct FrameInfo { void *object; struct FrameInfo *next; } FrameInfo;

char *__cxa_demangle(const char *name, char *buffer, size_t *size, int *status);
void (*_ZSt15get_new_handlerv(void))(void);

int memcpy_s(void *dst, size_t size, const void *src, size_t count)
{
	if (count > size) {
		memset(dst, 0, size);
		return ERANGE;
	}
	memcpy(dst, src, count);
	return 0;
}

int memmove_s(void *dst, size_t size, const void *src, size_t count)
{
	if (count > size) return ERANGE;
	memmove(dst, src, count);
	return 0;
}

int strcpy_s(char *dst, size_t size, const char *src)
{
	size_t n = strlen(src) + 1;
	if (n > size) {
		if (size) *dst = 0;
		return ERANGE;
	}
	memcpy(dst, src, n);
	return 0;
}

size_t wcslen_utf16(const unsigned short *s)
{
	size_t n = 0;
	while (s[n]) n++;
	return n;
}

int _callnewh(size_t size)
{
	void (*handler)(void) = _ZSt15get_new_handlerv();
	if (!handler) return 0;
	handler();
	return 1;
}

static pthread_mutex_t locks[64] = { [0 ... 63] = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP };

void _lock(int index)
{
	pthread_mutex_lock(&locks[index]);
}

void _unlock(int index)
{
	pthread_mutex_unlock(&locks[index]);
}

static uintptr_t secret;

__attribute__((constructor)) static void make_secret(void)
{
	getrandom(&secret, sizeof secret, 0);
}

void *_encode_pointer(void *p)
{
	return (void *)((uintptr_t)p ^ secret);
}

void *_decode_pointer(void *p)
{
	return (void *)((uintptr_t)p ^ secret);
}

void *_encoded_null(void)
{
	return _encode_pointer(NULL);
}

static int is_c_locale(const char *name)
{
	return !strcmp(name, "C") || !strcmp(name, "POSIX") || !strncmp(name, "C.", 2);
}

unsigned *___lc_handle_func(void)
{
	static __thread unsigned lcids[6];
	static const int categories[6] = { LC_ALL, LC_COLLATE, LC_CTYPE, LC_MONETARY, LC_NUMERIC, LC_TIME };
	for (int i = 0; i < 6; i++) lcids[i] = is_c_locale(setlocale(categories[i], NULL)) ? 0 : 0x1000;
	return lcids;
}

static unsigned codepage(int category)
{
	locale_t l = newlocale(LC_CTYPE_MASK, setlocale(category, NULL), 0);
	unsigned cp = l && !strcmp(nl_langinfo_l(CODESET, l), "UTF-8") ? 65001 : 0;
	if (l) freelocale(l);
	return cp;
}

unsigned ___lc_codepage_func(void)
{
	return codepage(LC_CTYPE);
}

unsigned ___lc_collate_cp_func(void)
{
	return codepage(LC_COLLATE);
}

#define CLASSIFY(is, c) ((is##upper(c) ? 0x1 : 0) | (is##lower(c) ? 0x2 : 0) | (is##digit(c) ? 0x4 : 0) | \
	(is##space(c) ? 0x8 : 0) | (is##punct(c) ? 0x10 : 0) | (is##cntrl(c) ? 0x20 : 0) | \
	(is##blank(c) ? 0x40 : 0) | (is##xdigit(c) ? 0x80 : 0) | (is##alpha(c) ? 0x100 : 0))

unsigned short *__pctype_func(void)
{
	static __thread unsigned short table[256];
	for (int c = 0; c < 256; c++) table[c] = CLASSIFY(is, c);
	return table;
}

int __crtGetStringTypeW(void *locale, unsigned type, const unsigned short *src, int n, unsigned short *types, int cp, int lcid)
{
	if (type != 1) return 0;
	if (n < 0) n = wcslen_utf16(src) + 1;
	for (int i = 0; i < n; i++) types[i] = CLASSIFY(isw, src[i]);
	return 1;
}

static wchar_t *from_multibyte(const char *s, int n)
{
	char *copy = n < 0 ? strdup(s) : strndup(s, n);
	size_t length = mbstowcs(NULL, copy, 0);
	wchar_t *w = length == (size_t)-1 ? NULL : malloc((length + 1) * sizeof *w);
	if (w) mbstowcs(w, copy, length + 1);
	free(copy);
	return w;
}

static wchar_t *from_utf16(const unsigned short *s, int n)
{
	if (n < 0) n = wcslen_utf16(s);
	wchar_t *w = malloc((n + 1) * sizeof *w);
	for (int i = 0; i < n; i++) w[i] = s[i];
	w[n] = 0;
	return w;
}

static void fold(wchar_t *s)
{
	for (; *s; s++) *s = towlower(*s);
}

static int compare(unsigned flags, wchar_t *a, wchar_t *b)
{
	int result = 0;
	if (a && b) {
		if (flags & 1) {
			fold(a);
			fold(b);
		}
		int order = wcscoll(a, b);
		result = order < 0 ? 1 : order > 0 ? 3 : 2;
	}
	free(a);
	free(b);
	return result;
}

int __crtCompareStringA(void *locale, unsigned lcid, unsigned flags, const char *a, int na, const char *b, int nb, int cp)
{
	return compare(flags, from_multibyte(a, na), from_multibyte(b, nb));
}

int __crtCompareStringW(void *locale, unsigned lcid, unsigned flags, const unsigned short *a, int na, const unsigned short *b, int nb, int cp)
{
	return compare(flags, from_utf16(a, na), from_utf16(b, nb));
}

#define MAP(to, c) (flags & 0x100 ? to##lower(c) : flags & 0x200 ? to##upper(c) : (c))

int __crtLCMapStringA(void *locale, unsigned lcid, unsigned flags, const char *src, int n, char *dst, int size, int cp, int error)
{
	if (n < 0) n = strlen(src) + 1;
	if (!size) return n;
	if (size < n) return 0;
	for (int i = 0; i < n; i++) dst[i] = MAP(to, (unsigned char)src[i]);
	return n;
}

int __crtLCMapStringW(void *locale, unsigned lcid, unsigned flags, const unsigned short *src, int n, unsigned short *dst, int size, int cp)
{
	if (n < 0) n = wcslen_utf16(src) + 1;
	if (!size) return n;
	if (size < n) return 0;
	for (int i = 0; i < n; i++) dst[i] = MAP(tow, src[i]);
	return n;
}

static char *names(nl_item abbreviated, nl_item full, int count)
{
	size_t size = 1;
	for (int i = 0; i < count; i++) size += strlen(nl_langinfo(abbreviated + i)) + strlen(nl_langinfo(full + i)) + 2;
	char *s = malloc(size), *p = s;
	*p = 0;
	for (int i = 0; i < count; i++) p += sprintf(p, ":%s:%s", nl_langinfo(abbreviated + i), nl_langinfo(full + i));
	return s;
}

char *_Getdays(void)
{
	return names(ABDAY_1, DAY_1, 7);
}

char *_Getmonths(void)
{
	return names(ABMON_1, MON_1, 12);
}

/* The block starts with pointers to the abbreviated and full day names, the abbreviated and full
   month names, then AM and PM, in the order that glibc numbers them too. */
void *_Gettnames(void)
{
	size_t size = 40 * sizeof(char *);
	for (int i = 0; i < 40; i++) size += strlen(nl_langinfo(ABDAY_1 + i)) + 1;
	char **block = malloc(size), *p = (char *)(block + 40);
	for (int i = 0; i < 40; i++) p = stpcpy(block[i] = p, nl_langinfo(ABDAY_1 + i)) + 1;
	return block;
}

size_t _Strftime(char *dst, size_t size, const char *format, const int *time, void *names)
{
	struct tm t = { 0 };
	memcpy(&t, time, 9 * sizeof(int));
	return strftime(dst, size, format, &t);
}

void *__AdjustPointer(void *object, const PMD *pmd)
{
	char *p = (char *)object + pmd->mdisp;
	if (pmd->pdisp >= 0) {
		char *vbtable = *(char **)((char *)object + pmd->pdisp);
		p += pmd->pdisp + *(int *)(vbtable + pmd->vdisp);
	}
	return p;
}

static __thread FrameInfo *frames;

FrameInfo *_CreateFrameInfo(FrameInfo *frame, void *object)
{
	frame->object = object;
	frame->next = frames;
	return frames = frame;
}

void _FindAndUnlinkFrame(FrameInfo *frame)
{
	for (FrameInfo **p = &frames; *p; p = &(*p)->next)
		if (*p == frame) {
			*p = frame->next;
			return;
		}
}

int _IsExceptionObjectToBeDestroyed(void *object)
{
	for (FrameInfo *f = frames; f; f = f->next)
		if (f->object == object) return 0;
	return 1;
}

int _ValidateRead(const void *p, unsigned size)
{
	return p != NULL;
}

void *_getptd(void)
{
	static __thread char data[824];
	return data;
}

int __FrameUnwindFilter(void *pointers)
{
	return 0;
}

char *__unDNameHelper(char *buffer, const char *name, int size, unsigned short flags)
{
	char *plain = __cxa_demangle(name, NULL, NULL, NULL);
	snprintf(buffer, size, "%s", plain ? plain : name);
	free(plain);
	return buffer;
}
