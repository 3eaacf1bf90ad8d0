/* Shared helpers of the native stand-ins for the Windows CE and device libraries (coredll,
 * UxCore, Readers, toolhelp, Iphlpapi, Ntlmssp). Each stand-in keeps its state and its record
 * of what the program asked in the folder named by the environment setting ZT_STUB_DIR
 * (default /tmp/ztapps-stubs). */
#ifndef ZT_STUB_H
#define ZT_STUB_H
#include <stdint.h>
#include <stddef.h>

/* The stand-in folder, created on first use; the result is a static buffer. */
const char *zt_stub_dir(void);
/* Full path of a file in the stand-in folder; the result is a static per-thread buffer. */
const char *zt_stub_path(const char *name);
/* Appends one time-stamped line to NAME.log in the stand-in folder. */
void zt_record(const char *name, const char *fmt, ...);
/* Copies a UTF-16 string (as Windows passes it) into an ASCII/UTF-8 buffer. */
void zt_from_utf16(const uint16_t *src, char *dst, size_t size);
/* Copies an ASCII string into a UTF-16 buffer of SIZE units, NUL-terminated. */
void zt_to_utf16(const char *src, uint16_t *dst, size_t size);
#endif
