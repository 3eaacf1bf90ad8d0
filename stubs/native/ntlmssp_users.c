/* Stand-in for the Windows CE Ntlmssp.dll call NTLMSetUserInfo, with which the program saves the
 * maintenance users. Each user is recorded in ntlm.log and kept, one "user password" line each, in
 * ntlm_users.txt in the stand-in folder. */
#include "zt_stub.h"
#include <stdio.h>
#include <string.h>

int NTLMSetUserInfo(const char *user, const char *password)
{
    char lines[64][160];
    int count = 0;
    FILE *f = fopen(zt_stub_path("ntlm_users.txt"), "r");
    size_t len = strlen(user);
    while (f && count < 64 && fgets(lines[count], sizeof lines[count], f))
        if (!(strncmp(lines[count], user, len) == 0 && lines[count][len] == ' '))
            count++;
    if (f)
        fclose(f);
    f = fopen(zt_stub_path("ntlm_users.txt"), "w");
    if (!f)
        return 0;
    for (int i = 0; i < count; i++)
        fputs(lines[i], f);
    fprintf(f, "%s %s\n", user, password);
    fclose(f);
    zt_record("ntlm", "NTLMSetUserInfo %s", user);
    return 1;
}
