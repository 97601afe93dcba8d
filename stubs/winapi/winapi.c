/*
 * Stand-in for the Windows API libraries that the program imports with P/Invoke
 * (kernel32.dll, advapi32.dll, winspool.Drv). Mono maps those names to this library
 * through the <assembly>.dll.config files that the build writes beside the assemblies.
 *
 * kernel32: the calls OSUtils.Isx64Process makes.
 * advapi32: string SID to binary SID, SID length, the account name of the well-known World SID.
 * winspool: a spooler that writes each document to a file in a folder per printer under
 *           $WINSPOOL_DIR (default /tmp/winspool); a printer is known when its folder exists.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_PRINTER_NAME 1801
#define ERROR_INVALID_SID 1337
#define ERROR_NONE_MAPPED 1332

/* ---- kernel32 ---- */

void *OpenProcess(int access, int inherit, int pid)
{
	(void)access; (void)inherit;
	return (void *)(long)pid;
}

void *GetModuleHandle(const char *name)
{
	(void)name;
	return dlopen(NULL, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
	(void)module;
	return dlsym(RTLD_DEFAULT, name);
}

int IsWow64Process(void *process, int *wow64)
{
	(void)process;
	/* a 32-bit process on this 64-bit machine runs under WOW64 */
	*wow64 = sizeof(void *) == 4;
	return 1;
}

int CloseHandle(void *handle)
{
	(void)handle;
	return 1;
}

/* ---- advapi32 ---- */

int ConvertStringSidToSid(const char *text, unsigned char **sid)
{
	unsigned long long authority;
	unsigned int sub[15];
	int count = 0, used = 0;
	const char *p;

	if (text == NULL || sscanf(text, "S-1-%llu%n", &authority, &used) != 1) {
		errno = ERROR_INVALID_SID;
		return 0;
	}
	for (p = text + used; *p == '-' && count < 15; count++) {
		if (sscanf(p, "-%u%n", &sub[count], &used) != 1) {
			errno = ERROR_INVALID_SID;
			return 0;
		}
		p += used;
	}

	*sid = malloc(8 + 4 * count);
	(*sid)[0] = 1;
	(*sid)[1] = (unsigned char)count;
	for (int i = 0; i < 6; i++)
		(*sid)[2 + i] = (unsigned char)(authority >> (8 * (5 - i)));
	for (int i = 0; i < count; i++)
		memcpy(*sid + 8 + 4 * i, &sub[i], 4);
	return 1;
}

int GetLengthSid(const unsigned char *sid)
{
	return 8 + 4 * sid[1];
}

static int copy_name(const char *value, char *buffer, unsigned int *size)
{
	unsigned int needed = strlen(value) + 1;
	if (buffer == NULL || *size < needed) {
		*size = needed;
		return 0;
	}
	strcpy(buffer, value);
	*size = needed - 1;
	return 1;
}

int LookupAccountSid(const char *system, const unsigned char *sid, char *name, unsigned int *nameSize,
	char *domain, unsigned int *domainSize, int *use)
{
	static const unsigned char world[] = { 1, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0 };
	int fits;

	(void)system;
	if (memcmp(sid, world, sizeof world) != 0) {
		errno = ERROR_NONE_MAPPED;
		return 0;
	}
	fits = copy_name("Everyone", name, nameSize);
	fits = copy_name("", domain, domainSize) && fits;
	if (!fits) {
		errno = ERROR_INSUFFICIENT_BUFFER;
		return 0;
	}
	*use = 5; /* SidTypeWellKnownGroup */
	return 1;
}

/* ---- winspool ---- */

typedef struct {
	char folder[4096];
	FILE *document;
} printer_t;

typedef struct {
	const char *docName;
	const char *outputFile;
	const char *dataType;
} docinfo_t;

int OpenPrinterA(const char *printer, printer_t **handle, void *defaults)
{
	const char *root = getenv("WINSPOOL_DIR");
	struct stat st;
	printer_t *p;

	(void)defaults;
	p = calloc(1, sizeof *p);
	snprintf(p->folder, sizeof p->folder, "%s/%s", root ? root : "/tmp/winspool", printer ? printer : "");
	if (printer == NULL || stat(p->folder, &st) != 0 || !S_ISDIR(st.st_mode)) {
		free(p);
		*handle = NULL;
		errno = ERROR_INVALID_PRINTER_NAME;
		return 0;
	}
	*handle = p;
	return 1;
}

int StartDocPrinterA(printer_t *p, int level, const docinfo_t *info)
{
	static int job;
	char path[4200];

	(void)level; (void)info;
	if (p == NULL || p->document != NULL) {
		errno = ERROR_INVALID_HANDLE;
		return 0;
	}
	snprintf(path, sizeof path, "%s/%ld-%d-%d.prn", p->folder, (long)time(NULL), (int)getpid(), ++job);
	p->document = fopen(path, "wb");
	if (p->document == NULL)
		return 0;
	return job;
}

int StartPagePrinter(printer_t *p)
{
	return p != NULL && p->document != NULL;
}

int WritePrinter(printer_t *p, const void *bytes, int count, int *written)
{
	*written = 0;
	if (p == NULL || p->document == NULL) {
		errno = ERROR_INVALID_HANDLE;
		return 0;
	}
	*written = (int)fwrite(bytes, 1, count, p->document);
	return *written == count;
}

int EndPagePrinter(printer_t *p)
{
	return p != NULL && p->document != NULL && fflush(p->document) == 0;
}

int EndDocPrinter(printer_t *p)
{
	int ok;
	if (p == NULL || p->document == NULL)
		return 0;
	ok = fclose(p->document) == 0;
	p->document = NULL;
	return ok;
}

int ClosePrinter(printer_t *p)
{
	if (p == NULL)
		return 0;
	if (p->document != NULL)
		fclose(p->document);
	free(p);
	return 1;
}
