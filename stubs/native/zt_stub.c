/* Shared helpers of the native stand-ins: the stand-in folder and its record files. */
#include "zt_stub.h"
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <pthread.h>

static pthread_mutex_t record_lock = PTHREAD_MUTEX_INITIALIZER;

const char *zt_stub_dir(void)
{
    static char dir[512];
    if (!dir[0]) {
        const char *env = getenv("ZT_STUB_DIR");
        snprintf(dir, sizeof dir, "%s", env && *env ? env : "/tmp/ztapps-stubs");
        mkdir(dir, 0777);
    }
    return dir;
}

const char *zt_stub_path(const char *name)
{
    static __thread char path[768];
    snprintf(path, sizeof path, "%s/%s", zt_stub_dir(), name);
    return path;
}

void zt_record(const char *name, const char *fmt, ...)
{
    char file[128];
    snprintf(file, sizeof file, "%s.log", name);
    pthread_mutex_lock(&record_lock);
    FILE *f = fopen(zt_stub_path(file), "a");
    if (f) {
        time_t now = time(NULL);
        char stamp[32];
        strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
        fprintf(f, "%s ", stamp);
        va_list ap;
        va_start(ap, fmt);
        vfprintf(f, fmt, ap);
        va_end(ap);
        fputc('\n', f);
        fclose(f);
    }
    pthread_mutex_unlock(&record_lock);
}

void zt_from_utf16(const uint16_t *src, char *dst, size_t size)
{
    size_t i = 0;
    for (; src && src[i] && i + 1 < size; i++)
        dst[i] = src[i] < 128 ? (char)src[i] : '?';
    dst[i] = 0;
}

void zt_to_utf16(const char *src, uint16_t *dst, size_t size)
{
    size_t i = 0;
    for (; src[i] && i + 1 < size; i++)
        dst[i] = (unsigned char)src[i];
    dst[i] = 0;
}
