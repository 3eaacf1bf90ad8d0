/* Stand-in for the serial call of the terminal's Readers.dll, SendSerialCommand, with an ISO 7816
 * smart card reader on the port: the reader takes "u<APDU in hex>\r" and answers the response
 * data and SW1 SW2 in hex, or "F" when no card is in. The card is the image card.txt of the
 * stand-in folder, read anew for each command; a missing file is no card. Its lines:
 *   KEY <48 hex digits>              the card's key; else the environment setting VELTALIX_CARD_KEY
 *   DF <path>                        a dedicated file, e.g. 3F00/5044 (3F00 is always there)
 *   EF <path> <size> [<key>/<type>]  a transparent file of size bytes, zero-filled
 *   LF <path> <size>x<count> [<key>/<type>]  a linear fixed file of count records
 *   B <path> <offset> <data>         binary data at offset (decimal) of a transparent file
 *   R <path> <record> <data>         a record (from 1) of a linear fixed file, zero-filled
 *   DATA <P1P2 in hex> <data>        a data object of GET DATA
 *   FCP <path> <data>                what SELECT of the file answers instead of its FCP template
 * Data is hex digits and "text" in any mix; '#' starts a comment line. A file given <key>/<type>
 * is read and updated only after an EXTERNAL AUTHENTICATE (P2 = 0x80 + key - 1) on it answers the
 * challenge of the GET CHALLENGE just before with the first 8 bytes of the Triple DES (ECB) of the
 * challenge under the card's key with its last byte XORed with type, as VeltalixCardSecurityAPI
 * computes it. UPDATE BINARY and UPDATE RECORD append their B or R line to the image. Answers are
 * the ISO 7816-4 status words; every exchange is recorded in card.log. */
#include "zt_stub.h"
#include <ctype.h>
#include <openssl/evp.h>
#include <openssl/rand.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_FILES 64
#define MAX_DATA 4096

typedef struct {
    char path[64];
    int kind;                   /* 'D' dedicated, 'T' transparent, 'L' linear fixed, 'G' GET DATA object */
    int id, size, recsize, key, type, fcplen;
    unsigned char *data, fcp[256];
} card_file;

static card_file files[MAX_FILES];
static int nfiles;
static unsigned char card_key[24];
static int have_key;
/* The card's session: selected file, challenge given by the last command, file unlocked. */
static char current[64] = "3F00";
static unsigned char challenge[8];
static int challenged, unlocked;
static pthread_mutex_t card_lock = PTHREAD_MUTEX_INITIALIZER;

static int hex_value(const char *s, unsigned char *out, int bytes)
{
    for (int i = 0; i < bytes; i++) {
        unsigned int b;
        if (!isxdigit((unsigned char)s[2 * i]) || !isxdigit((unsigned char)s[2 * i + 1]) || sscanf(s + 2 * i, "%2x", &b) != 1)
            return 0;
        out[i] = (unsigned char)b;
    }
    return 1;
}

/* Hex digits and "text" into buf; the byte count, or -1. */
static int parse_data(const char *s, unsigned char *buf, int max)
{
    int n = 0;
    while (*s) {
        if (isspace((unsigned char)*s))
            s++;
        else if (*s == '"') {
            for (s++; *s && *s != '"'; s++)
                if (n < max)
                    buf[n++] = (unsigned char)*s;
            if (*s++ != '"')
                return -1;
        } else if (n < max && hex_value(s, buf + n, 1)) {
            n++;
            s += 2;
        } else
            return -1;
    }
    return n;
}

/* Printable runs as "text", other bytes as hex. */
static void format_data(const unsigned char *d, int n, char *out, size_t size)
{
    size_t k = 0;
    int quoted = 0;
    for (int i = 0; i < n && k + 6 < size; i++) {
        int text = d[i] >= 0x20 && d[i] < 0x7F && d[i] != '"';
        if (quoted && !text) {
            out[k++] = '"';
            quoted = 0;
        }
        if (text && !quoted) {
            out[k++] = ' ';
            out[k++] = '"';
            quoted = 1;
        }
        if (text)
            out[k++] = (char)d[i];
        else
            k += sprintf(out + k, " %02X", d[i]);
    }
    if (quoted)
        out[k++] = '"';
    out[k] = 0;
}

static card_file *find(const char *path)
{
    for (int i = 0; i < nfiles; i++)
        if (!strcasecmp(files[i].path, path))
            return &files[i];
    return NULL;
}

static card_file *add(const char *path, int kind, int size)
{
    if (nfiles == MAX_FILES || find(path) || size < 0 || size > MAX_DATA)
        return NULL;
    card_file *f = &files[nfiles++];
    memset(f, 0, sizeof *f);
    snprintf(f->path, sizeof f->path, "%s", path);
    const char *last = strrchr(path, '/');
    f->kind = kind;
    f->id = (int)strtol(last ? last + 1 : path, NULL, 16);
    f->size = size;
    f->data = calloc(1, size + 1);
    return f;
}

static void unload(void)
{
    for (int i = 0; i < nfiles; i++)
        free(files[i].data);
    nfiles = 0;
}

/* Reads card.txt; 0 when there is no card. Lines that make no sense are recorded and skipped. */
static int load(void)
{
    unload();
    FILE *in = fopen(zt_stub_path("card.txt"), "r");
    if (!in)
        return 0;
    const char *env = getenv("VELTALIX_CARD_KEY");
    have_key = env && strlen(env) == 48 && hex_value(env, card_key, 24);
    add("3F00", 'D', 0);
    char line[2 * MAX_DATA], word[8], path[64], arg[32];
    unsigned char buf[MAX_DATA];
    int lineno = 0;
    while (fgets(line, sizeof line, in)) {
        int n = 0, ok = 1, a = 0, key = 0, type = 0;
        lineno++;
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%7s %n", word, &n) < 1 || word[0] == '#')
            continue;
        if (!strcmp(word, "KEY"))
            ok = strlen(line + n) == 48 && (have_key = hex_value(line + n, card_key, 24));
        else if (!strcmp(word, "DF"))
            ok = sscanf(line + n, "%63s", path) == 1 && add(path, 'D', 0);
        else if (!strcmp(word, "EF") || !strcmp(word, "LF")) {
            int k = sscanf(line + n, "%63s %31s %d/%d", path, arg, &key, &type);
            int count = 1;
            ok = k >= 2 && k != 3 && (word[0] == 'E' ? sscanf(arg, "%d", &a) == 1 : sscanf(arg, "%dx%d", &a, &count) == 2);
            card_file *f = ok && a > 0 && count > 0 ? add(path, word[0] == 'E' ? 'T' : 'L', a * count) : NULL;
            if ((ok = f != NULL)) {
                f->recsize = word[0] == 'E' ? 0 : a;
                f->key = key;
                f->type = type;
            }
        } else if (!strcmp(word, "B") || !strcmp(word, "R")) {
            int m = 0, len;
            card_file *f = sscanf(line + n, "%63s %d %n", path, &a, &m) >= 2 && m > 0 ? find(path) : NULL;
            ok = f && (len = parse_data(line + n + m, buf, MAX_DATA)) >= 0;
            if (ok && word[0] == 'B')
                ok = f->kind == 'T' && a >= 0 && a + len <= f->size;
            else if (ok) {
                ok = f->kind == 'L' && a >= 1 && a * f->recsize <= f->size && len <= f->recsize;
                if (ok)
                    memset(f->data + (a - 1) * f->recsize, 0, f->recsize);
                a = (a - 1) * f->recsize;
            }
            if (ok)
                memcpy(f->data + a, buf, len);
        } else if (!strcmp(word, "FCP")) {
            int m = 0, len = -1;
            card_file *f = sscanf(line + n, "%63s %n", path, &m) >= 1 && m > 0 ? find(path) : NULL;
            if (f && (len = parse_data(line + n + m, buf, sizeof f->fcp)) > 0)
                memcpy(f->fcp, buf, f->fcplen = len);
            ok = len > 0;
        } else if (!strcmp(word, "DATA")) {
            int m = 0, len = -1;
            card_file *f = NULL;
            if (sscanf(line + n, "%4s %n", path, &m) >= 1 && m > 0)
                len = parse_data(line + n + m, buf, MAX_DATA);
            if (len >= 0 && strlen(path) == 4 && strspn(path, "0123456789ABCDEFabcdef") == 4 && (f = add(path, 'G', len)))
                memcpy(f->data, buf, len);
            ok = f != NULL;
        } else
            ok = 0;
        if (!ok)
            zt_record("card", "card.txt line %d skipped: %s", lineno, line);
    }
    fclose(in);
    return 1;
}

static void append_update(const char *kind, const card_file *f, int where, const unsigned char *d, int n)
{
    char text[6 * 256];
    format_data(d, n, text, sizeof text);
    FILE *out = fopen(zt_stub_path("card.txt"), "a");
    if (out) {
        fprintf(out, "%s %s %d%s\n", kind, f->path, where, text);
        fclose(out);
    }
}

static int des3_response(const unsigned char key[24], int type, const unsigned char in[8], unsigned char out[8])
{
    unsigned char k[24];
    int n = 0, ok;
    memcpy(k, key, 24);
    k[23] ^= (unsigned char)type;
    EVP_CIPHER_CTX *c = EVP_CIPHER_CTX_new();
    ok = c && EVP_EncryptInit_ex(c, EVP_des_ede3_ecb(), NULL, k, NULL) && EVP_CIPHER_CTX_set_padding(c, 0)
         && EVP_EncryptUpdate(c, out, &n, in, 8) && n == 8;
    EVP_CIPHER_CTX_free(c);
    return ok;
}

/* SELECT by file id: the MF, or a file right under the current DF (that of the current EF). */
static int select_file(int id, unsigned char *out, int *n)
{
    char dir[64], path[80];
    card_file *f = find(current), *sel;
    snprintf(dir, sizeof dir, "%s", current);
    if (f && f->kind != 'D' && strrchr(dir, '/'))
        *strrchr(dir, '/') = 0;
    snprintf(path, sizeof path, "%s/%04X", dir, id);
    sel = id == 0x3F00 ? find("3F00") : find(path);
    if (!sel || sel->kind == 'G')
        return 0x6A82;
    snprintf(current, sizeof current, "%s", sel->path);
    unlocked = 0;
    if (sel->fcplen) {
        memcpy(out, sel->fcp, *n = sel->fcplen);
        return 0x9000;
    }
    unsigned char *p = out + 2;
    if (sel->kind != 'D') {
        *p++ = 0x80; *p++ = 2; *p++ = (unsigned char)(sel->size >> 8); *p++ = (unsigned char)sel->size;
    }
    if (sel->kind == 'L') {
        *p++ = 0x82; *p++ = 3; *p++ = 0x02; *p++ = 0x21; *p++ = (unsigned char)sel->recsize;
    } else {
        *p++ = 0x82; *p++ = 1; *p++ = sel->kind == 'D' ? 0x38 : 0x01;
    }
    *p++ = 0x83; *p++ = 2; *p++ = (unsigned char)(sel->id >> 8); *p++ = (unsigned char)sel->id;
    out[0] = 0x62;
    out[1] = (unsigned char)(p - out - 2);
    *n = (int)(p - out);
    return 0x9000;
}

/* One APDU: returns the status word and puts the response data in out. */
static int apdu(const unsigned char *c, int len, unsigned char *out, int *n)
{
    int lc = len > 5 ? c[4] : 0, le = len == 5 ? c[4] : len == 6 + lc ? c[len - 1] : 0;
    const unsigned char *data = c + 5;
    int had_challenge = challenged, i;
    challenged = 0;
    *n = 0;
    if (len < 4 || (len > 5 && len != 5 + lc && len != 6 + lc))
        return 0x6700;
    if (c[0] != 0x00 && c[0] != 0x80)
        return 0x6E00;
    card_file *f = find(current);
    int offset = ((c[2] & 0x7F) << 8) | c[3];
    switch (c[1]) {
    case 0xA4:      /* SELECT */
        if (c[2] != 0 || c[3] != 0)
            return 0x6A86;
        return lc == 2 ? select_file((data[0] << 8) | data[1], out, n) : 0x6700;
    case 0xCA:      /* GET DATA */
        for (i = 0; i < nfiles; i++)
            if (files[i].kind == 'G' && files[i].id == ((c[2] << 8) | c[3])) {
                *n = files[i].size < le ? files[i].size : le;
                memcpy(out, files[i].data, *n);
                return 0x9000;
            }
        return 0x6A88;
    case 0x84:      /* GET CHALLENGE */
        if (le != 8)
            return 0x6700;
        RAND_bytes(challenge, 8);
        memcpy(out, challenge, 8);
        *n = 8;
        challenged = 1;
        return 0x9000;
    case 0x82: {    /* EXTERNAL AUTHENTICATE */
        unsigned char expected[8];
        if (!f || !f->key || !had_challenge)
            return 0x6985;
        if (lc != 8)
            return 0x6700;
        if ((c[3] & 0x80) == 0 || (c[3] & 0x1F) + 1 != f->key)
            return 0x6A88;
        if (!have_key || !des3_response(card_key, f->type, challenge, expected))
            return 0x6984;
        unlocked = !memcmp(expected, data, 8);
        return unlocked ? 0x9000 : 0x6300;
    }
    case 0xB0: case 0xD6: case 0xB2: case 0xDC:
        if (!f || f->kind == 'D')
            return 0x6986;
        if (f->kind != ((c[1] == 0xB0 || c[1] == 0xD6) ? 'T' : 'L'))
            return 0x6981;
        if (f->key && !unlocked)
            return 0x6982;
        break;
    default:
        return 0x6D00;
    }
    if (c[1] == 0xB0 || c[1] == 0xD6) {     /* READ BINARY, UPDATE BINARY */
        if (offset >= f->size)
            return 0x6B00;
        if (c[1] == 0xB0) {
            *n = f->size - offset < le ? f->size - offset : le;
            memcpy(out, f->data + offset, *n);
            return *n < le ? 0x6282 : 0x9000;
        }
        if (offset + lc > f->size)
            return 0x6A84;
        memcpy(f->data + offset, data, lc);
        append_update("B", f, offset, data, lc);
        return 0x9000;
    }
    int count = f->size / f->recsize, rec = c[2];     /* READ RECORD, UPDATE RECORD */
    if ((c[3] & 0x07) != 4 && !((c[3] & 0x07) == 5 && c[1] == 0xB2))
        return 0x6A86;
    if (rec < 1 || rec > count)
        return 0x6A83;
    if (c[1] == 0xB2) {
        int last = (c[3] & 0x07) == 5 ? count : rec;
        *n = (last - rec + 1) * f->recsize < le ? (last - rec + 1) * f->recsize : le;
        memcpy(out, f->data + (rec - 1) * f->recsize, *n);
        return *n < le ? 0x6282 : 0x9000;
    }
    if (lc != f->recsize)
        return 0x6700;
    memcpy(f->data + (rec - 1) * f->recsize, data, lc);
    append_update("R", f, rec, data, lc);
    return 0x9000;
}

/* On the terminal the strings are UTF-16 and the lengths count bytes; here Mono passes UTF-8,
 * so the response buffer holds respLen / 2 characters. Returns the length of the answer, or -1
 * for a command that is not an APDU. */
int SendSerialCommand(uint32_t comPort, const char *cmd, uint32_t cmdLen, char *resp, uint32_t respLen, uint32_t timeout)
{
    unsigned char c[260], out[MAX_DATA];
    char answer[2 * MAX_DATA + 8];
    int len = 0, n = 0, result = -1;
    size_t hex = strcspn(cmd + 1, "\r");
    answer[0] = 0;
    pthread_mutex_lock(&card_lock);
    if (cmd[0] != 'u' || hex % 2 || hex / 2 > sizeof c || !hex_value(cmd + 1, c, (int)(hex / 2)))
        zt_record("card", "port %u: not an APDU: %s", comPort, cmd);
    else if (!load()) {
        snprintf(current, sizeof current, "3F00");
        snprintf(answer, sizeof answer, "F");
    } else {
        len = (int)(hex / 2);
        int sw = apdu(c, len, out, &n);
        for (int i = 0; i < n; i++)
            sprintf(answer + 2 * i, "%02X", out[i]);
        sprintf(answer + 2 * n, "%04X", sw);
    }
    if (answer[0] && strlen(answer) < respLen / 2) {
        result = snprintf(resp, respLen / 2, "%s", answer);
        zt_record("card", "port %u: %.*s -> %s", comPort, (int)hex, cmd + 1, answer);
    }
    unload();
    pthread_mutex_unlock(&card_lock);
    return result;
}
