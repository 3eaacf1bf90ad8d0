/* Stand-in for the font call of the Windows CE coredll.dll, AddFontResource: the font file
 * (a Windows CE path, whose backslashes become slashes as MONO_IOMAP does for the program) is
 * added to this process's fonts through fontconfig, where the program's drawing (libgdiplus)
 * finds it; this machine's fonts are left alone. Each call is recorded in fonts.log. */
#include "zt_stub.h"
#include <dlfcn.h>
#include <stdio.h>

int32_t AddFontResource(const char *file)
{
    char path[1024];
    int (*add)(void *, const char *) = NULL;
    size_t i = 0;
    for (; file[i] && i + 1 < sizeof path; i++)
        path[i] = file[i] == '\\' ? '/' : file[i];
    path[i] = 0;
    void *fontconfig = dlopen("libfontconfig.so.1", RTLD_NOW);
    if (fontconfig)
        add = (int (*)(void *, const char *))dlsym(fontconfig, "FcConfigAppFontAddFile");
    int added = add && add(NULL, path) ? 1 : 0;
    zt_record("fonts", "AddFontResource %s: %d font%s added", path, added, added == 1 ? "" : "s");
    return added;
}
