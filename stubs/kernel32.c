/* Stand-in for the KERNEL32.dll calls that Module1 makes, on pthreads, the monotonic clock, the
   dynamic loader and the C library's locale. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <iconv.h>
#include <langinfo.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef struct {
	unsigned cbSize, dwFlags;
	const unsigned short *lpSource;
	unsigned short wProcessorArchitecture, wLangId;
	const unsigned short *lpAssemblyDirectory, *lpResourceName, *lpApplicationName;
	void *hModule;
} ACTCTXW;

typedef struct Activation { void *context; struct Activation *next; } Activation;

void InitializeCriticalSection(pthread_mutex_t **section)
{
	pthread_mutexattr_t recursive;
	pthread_mutexattr_init(&recursive);
	pthread_mutexattr_settype(&recursive, PTHREAD_MUTEX_RECURSIVE);
	*section = malloc(sizeof **section);
	pthread_mutex_init(*section, &recursive);
	pthread_mutexattr_destroy(&recursive);
}

void EnterCriticalSection(pthread_mutex_t **section)
{
	pthread_mutex_lock(*section);
}

void LeaveCriticalSection(pthread_mutex_t **section)
{
	pthread_mutex_unlock(*section);
}

void DeleteCriticalSection(pthread_mutex_t **section)
{
	pthread_mutex_destroy(*section);
	free(*section);
}

unsigned GetTickCount(void)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return (unsigned)(t.tv_sec * 1000ULL + t.tv_nsec / 1000000);
}

void Sleep(unsigned ms)
{
	struct timespec t = { ms / 1000, ms % 1000 * 1000000L };
	nanosleep(&t, NULL);
}

static char *utf8(const unsigned short *s)
{
	size_t n = 0;
	while (s[n]) n++;
	size_t in = n * 2, out = n * 3 + 1;
	char *result = calloc(out, 1), *src = (char *)s, *dst = result;
	iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
	iconv(cd, &src, &in, &dst, &out);
	iconv_close(cd);
	return result;
}

void *CreateActCtxW(const ACTCTXW *actctx)
{
	if (actctx->cbSize != sizeof *actctx) return (void *)-1;
	char *manifest = utf8(actctx->lpSource);
	if (access(manifest, R_OK)) {
		free(manifest);
		return (void *)-1;
	}
	return manifest;
}

static __thread Activation *activations;

int ActivateActCtx(void *context, unsigned long *cookie)
{
	Activation *a = malloc(sizeof *a);
	a->context = context;
	a->next = activations;
	activations = a;
	*cookie = (unsigned long)a;
	return 1;
}

int DeactivateActCtx(unsigned flags, unsigned long cookie)
{
	Activation *a = activations;
	if (!a || (unsigned long)a != cookie) return 0;
	activations = a->next;
	free(a);
	return 1;
}

void ReleaseActCtx(void *context)
{
	free(context);
}

void *GetModuleHandleW(const unsigned short *name)
{
	char *file = name ? utf8(name) : NULL;
	void *module = dlopen(file, RTLD_LAZY | RTLD_NOLOAD);
	if (module) dlclose(module);
	free(file);
	return module;
}

int GetLocaleInfoA(unsigned lcid, unsigned type, char *buffer, int size)
{
	const char *text;
	if (type == 0x0E) text = nl_langinfo(RADIXCHAR);
	else if (type == 0x0F) text = nl_langinfo(THOUSEP);
	else if (type == 0x1004) text = strcmp(nl_langinfo(CODESET), "UTF-8") ? "0" : "65001";
	else if (type >= 0x2A && type <= 0x30) text = nl_langinfo(DAY_1 + (type - 0x29) % 7);
	else if (type >= 0x31 && type <= 0x37) text = nl_langinfo(ABDAY_1 + (type - 0x30) % 7);
	else if (type >= 0x38 && type <= 0x43) text = nl_langinfo(MON_1 + type - 0x38);
	else if (type >= 0x44 && type <= 0x4F) text = nl_langinfo(ABMON_1 + type - 0x44);
	else return 0;
	int n = strlen(text) + 1;
	if (!size) return n;
	if (size < n) return 0;
	memcpy(buffer, text, n);
	return n;
}
