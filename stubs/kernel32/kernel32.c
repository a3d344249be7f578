/*
 * STAND-IN for Windows' kernel32 (not the real one): the five calls that SOLLATRA.Win32.Disk
 * makes to page sectors of a USB disk, done here over an ordinary file, a disk image.
 * Mono maps "kernel32.dll" to this library for the SOLLATRA assembly only (SOLLATRA.dll.config,
 * dllmap); Windows keeps using the real kernel32. Built by kernel32.targets with gcc.
 *
 * A handle is an index into this library's own table (offset by HANDLE_BASE, far above any file
 * descriptor): Mono releases a SafeFileHandle through its own handle table, which does not know
 * these values and leaves them alone, so no call tells this library when a handle is closed.
 * The table therefore keeps only the path, the open flags and the file pointer of each handle,
 * and each read or write opens the image, transfers and closes it again.
 * Errors are handed back as Windows error codes through errno, which Mono's SetLastError
 * marshalling stores for Marshal.GetLastWin32Error.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

typedef int32_t BOOL;
typedef uint32_t DWORD;
typedef uint16_t WCHAR;

#define HANDLE_BASE 0x4B330000L
#define INVALID_HANDLE_VALUE ((intptr_t)-1)

#define OPEN_EXISTING 3u
#define FILE_FLAG_WRITE_THROUGH 0x80000000u
#define FILE_FLAG_NO_BUFFERING 0x20000000u

/* Control codes as CTL_CODE(FILE_DEVICE_FILE_SYSTEM, n, METHOD_BUFFERED, FILE_ANY_ACCESS). */
#define FSCTL_LOCK_VOLUME 0x00090018u
#define FSCTL_DISMOUNT_VOLUME 0x00090020u

#define ERROR_INVALID_FUNCTION 1
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_GEN_FAILURE 31
#define ERROR_INVALID_PARAMETER 87
#define ERROR_NEGATIVE_SEEK 131

/* Transfers on a handle opened with FILE_FLAG_NO_BUFFERING must be whole sectors. */
#define SECTOR_SIZE 512

struct handle { char *path; int oflags; int nobuffering; int64_t pos; };

static struct handle *table;
static size_t count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void set_error(int code) { errno = code; }

static int win_error(int posix)
{
	switch (posix) {
	case ENOENT: return ERROR_FILE_NOT_FOUND;
	case ENOTDIR: return ERROR_PATH_NOT_FOUND;
	case EACCES: case EPERM: case EROFS: return ERROR_ACCESS_DENIED;
	case EINVAL: return ERROR_INVALID_PARAMETER;
	default: return ERROR_GEN_FAILURE;
	}
}

/* Looks a handle up; on success the table lock is held and must be released by the caller. */
static struct handle *get(intptr_t h)
{
	pthread_mutex_lock(&lock);
	if (h >= HANDLE_BASE && (size_t)(h - HANDLE_BASE) < count)
		return &table[h - HANDLE_BASE];
	pthread_mutex_unlock(&lock);
	set_error(ERROR_INVALID_HANDLE);
	return NULL;
}

/* UTF-16 (what CharSet.Unicode hands over) to UTF-8 (what open() takes). */
static char *utf8(const WCHAR *s)
{
	size_t n = 0, i, o = 0;
	while (s[n]) n++;
	char *r = malloc(3 * n + 1);
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) r[o++] = c;
		else if (c < 0x800) { r[o++] = 0xC0 | c >> 6; r[o++] = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { r[o++] = 0xE0 | c >> 12; r[o++] = 0x80 | (c >> 6 & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
		else { r[o++] = 0xF0 | c >> 18; r[o++] = 0x80 | (c >> 12 & 0x3F); r[o++] = 0x80 | (c >> 6 & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
	}
	r[o] = 0;
	return r;
}

EXPORT intptr_t CreateFileW(const WCHAR *name, DWORD access, DWORD share, void *security,
	DWORD disposition, DWORD flags, intptr_t template_file)
{
	(void)access; (void)share; (void)security; (void)template_file;
	if (name == NULL || disposition != OPEN_EXISTING) {
		set_error(ERROR_INVALID_PARAMETER);
		return INVALID_HANDLE_VALUE;
	}
	/* Disk always asks for read and write access. */
	int oflags = O_RDWR;
	if (flags & FILE_FLAG_WRITE_THROUGH)
		oflags |= O_DSYNC;
	char *path = utf8(name);
	int fd = open(path, oflags);
	if (fd < 0) {
		int e = win_error(errno);
		free(path);
		set_error(e);
		return INVALID_HANDLE_VALUE;
	}
	close(fd);

	pthread_mutex_lock(&lock);
	struct handle *grown = realloc(table, (count + 1) * sizeof *table);
	if (grown == NULL) {
		pthread_mutex_unlock(&lock);
		free(path);
		set_error(ERROR_GEN_FAILURE);
		return INVALID_HANDLE_VALUE;
	}
	table = grown;
	table[count] = (struct handle){ path, oflags, (flags & FILE_FLAG_NO_BUFFERING) != 0, 0 };
	intptr_t h = HANDLE_BASE + (intptr_t)count++;
	pthread_mutex_unlock(&lock);
	return h;
}

/* Disk only seeks from the start (FILE_BEGIN, 0). */
EXPORT BOOL SetFilePointerEx(intptr_t h, int64_t distance, int64_t *new_pos, DWORD method)
{
	struct handle *e = get(h);
	if (e == NULL)
		return 0;
	int err = 0;
	if (method != 0)
		err = ERROR_INVALID_PARAMETER;
	else if (distance < 0)
		err = ERROR_NEGATIVE_SEEK;
	if (!err) {
		e->pos = distance;
		if (new_pos)
			*new_pos = e->pos;
	}
	pthread_mutex_unlock(&lock);
	set_error(err);
	return !err;
}

/* Shared by ReadFile and WriteFile: whole-sector checks, open, positioned transfer, close. */
static BOOL transfer(intptr_t h, void *buffer, DWORD size, DWORD *done, int writing)
{
	struct handle *e = get(h);
	if (e == NULL)
		return 0;
	int err = 0;
	ssize_t n = 0;
	if (done)
		*done = 0;
	if (e->nobuffering && (size % SECTOR_SIZE || e->pos % SECTOR_SIZE || (uintptr_t)buffer % SECTOR_SIZE))
		err = ERROR_INVALID_PARAMETER;
	else {
		int fd = open(e->path, e->oflags);
		if (fd < 0)
			err = win_error(errno);
		else {
			n = writing ? pwrite(fd, buffer, size, e->pos) : pread(fd, buffer, size, e->pos);
			if (n < 0)
				err = win_error(errno);
			else {
				e->pos += n;
				if (done)
					*done = (DWORD)n;
			}
			close(fd);
		}
	}
	pthread_mutex_unlock(&lock);
	set_error(err);
	return !err;
}

EXPORT BOOL ReadFile(intptr_t h, void *buffer, DWORD size, DWORD *read, void *overlapped)
{
	(void)overlapped;
	return transfer(h, buffer, size, read, 0);
}

EXPORT BOOL WriteFile(intptr_t h, const void *buffer, DWORD size, DWORD *written, void *overlapped)
{
	(void)overlapped;
	return transfer(h, (void *)buffer, size, written, 1);
}

/* An image has no file system to dismount and no other user to lock out: the lock and dismount
 * codes that Disk sends succeed on a valid handle, any other code is refused as Windows refuses
 * an unknown one. */
EXPORT BOOL DeviceIoControl(intptr_t h, DWORD code, void *in, DWORD in_size, void *out,
	DWORD out_size, DWORD *returned, void *overlapped)
{
	(void)in; (void)in_size; (void)out; (void)out_size; (void)overlapped;
	struct handle *e = get(h);
	if (e == NULL)
		return 0;
	pthread_mutex_unlock(&lock);
	if (code != FSCTL_LOCK_VOLUME && code != FSCTL_DISMOUNT_VOLUME) {
		set_error(ERROR_INVALID_FUNCTION);
		return 0;
	}
	if (returned)
		*returned = 0;
	set_error(0);
	return 1;
}
