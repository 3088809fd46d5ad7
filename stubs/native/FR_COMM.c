/* Stand-in for FR_COMM.dll, the FlashRunner programmer's communication library, which can't be had here.
 * A plain replacement built into libFR_COMM.so: no device is opened. It keeps the programmer's SD card
 * as a table of files in memory: a file sent (FR_SendFile*) is stored there and a file fetched
 * (FR_GetFile*) is written back from it. It also keeps the target's memory (per memory type F and E, a
 * sparse space that starts erased, 0xFF). Commands are answered as 016 sends them: SPING with "PONG>";
 * FSCD selects a folder, FSLS lists its files ("NAME.EXT size mm/dd/yyyy  hh:mm:ss" lines), FSRF removes
 * one; TPSETSRC FILE picks the FRB file (32-byte header, then the data) in \BINARIES; TPCMD PROGRAM,
 * VERIFY (memory, [R,] file offset, address, length), BLANKCHECK and MASSERASE/CHIP_ERASE act on the
 * target's memory. Others are acknowledged with ">"; a failure answers with the device's error code and
 * "!" ("$1B3A!" for a verify mismatch), the codes 016's table of FlashRunner errors describes.
 * Both the ANSI (A) and UTF-16 (W) entry points 016 imports are exported. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint32_t (*FR_FileTransferProgressProc)(uint32_t file_size, uint32_t file_pos);

#define MAX_FILES 64
#define MAX_NAME 512
#define ERR_NONE 0
#define ERR_GENERIC 1

typedef struct { char name[MAX_NAME]; uint8_t *data; uint32_t size; } sd_file;

static sd_file card[MAX_FILES];
static char last_error[256] = "";
static char answer[1024] = "";
static int handle_token;
static char cwd[MAX_NAME] = "\\", source[MAX_NAME] = "";
static uint8_t *target[2][65536];   /* F and E: 64 KiB chunks, allocated on first write */

static uint8_t *cell(int mem, uint32_t a, int create)
{
    uint8_t **c = &target[mem][a >> 16];
    if (!*c && create) { *c = malloc(65536); memset(*c, 0xFF, 65536); }
    return *c ? *c + (a & 0xFFFF) : NULL;
}

static void set_error(const char *msg) { snprintf(last_error, sizeof last_error, "%s", msg); }

/* UTF-16 (as Mono passes LPWStr) to a plain C string; characters above 0x7F become '?'. */
static void narrow(const uint16_t *w, char *out, size_t len)
{
    size_t i = 0;
    for (; w && w[i] && i + 1 < len; i++) out[i] = w[i] < 0x80 ? (char)w[i] : '?';
    out[i] = 0;
}

static void widen(const char *s, uint8_t *out, uint32_t bytes)
{
    uint32_t i = 0;
    for (; s[i] && (i + 1) * 2 + 2 <= bytes; i++) { out[2 * i] = (uint8_t)s[i]; out[2 * i + 1] = 0; }
    if (bytes >= 2) { out[2 * i] = 0; out[2 * i + 1] = 0; }
}

static void card_path(const char *dir, const char *file, char *out)
{
    const char *base = strrchr(file, '\\');
    const char *base2 = strrchr(file, '/');
    if (base2 > base) base = base2;
    base = base ? base + 1 : file;
    snprintf(out, MAX_NAME, "%s%s%s", dir, (*dir && dir[strlen(dir) - 1] != '\\') ? "\\" : "", base);
}

static sd_file *find(const char *name, int create)
{
    for (int i = 0; i < MAX_FILES; i++) if (card[i].data && strcmp(card[i].name, name) == 0) return &card[i];
    if (!create) return NULL;
    for (int i = 0; i < MAX_FILES; i++)
        if (!card[i].data) { snprintf(card[i].name, MAX_NAME, "%s", name); return &card[i]; }
    return NULL;
}

static uint32_t store(const char *name, const uint8_t *buf, uint32_t size, FR_FileTransferProgressProc progress)
{
    sd_file *f = find(name, 1);
    if (!f) { set_error("SD card full"); return ERR_GENERIC; }
    free(f->data);
    f->data = malloc(size ? size : 1);
    memcpy(f->data, buf, size);
    f->size = size;
    if (progress) progress(size, size);
    return ERR_NONE;
}

static uint32_t send_file(const char *src, const char *dst)
{
    FILE *in = fopen(src, "rb");
    if (!in) { set_error("Cannot open the source file"); return ERR_GENERIC; }
    fseek(in, 0, SEEK_END);
    long size = ftell(in);
    fseek(in, 0, SEEK_SET);
    uint8_t *buf = malloc(size ? size : 1);
    size_t got = fread(buf, 1, size, in);
    fclose(in);
    char name[MAX_NAME];
    card_path(dst, src, name);
    uint32_t r = store(name, buf, (uint32_t)got, NULL);
    free(buf);
    return r;
}

static uint32_t get_file(const char *src, const char *dst, FR_FileTransferProgressProc progress)
{
    sd_file *f = find(src, 0);
    if (!f) { set_error("File not found on the SD card"); return ERR_GENERIC; }
    char out_path[MAX_NAME];
    const char *base = strrchr(src, '\\');
    snprintf(out_path, MAX_NAME, "%s/%s", dst, base ? base + 1 : src);
    FILE *out = fopen(out_path, "wb");
    if (!out) { set_error("Cannot write the destination file"); return ERR_GENERIC; }
    fwrite(f->data, 1, f->size, out);
    fclose(out);
    if (progress) progress(f->size, f->size);
    return ERR_NONE;
}

/* One TPCMD on the target's memory; returns the FlashRunner error code of a failure, or NULL. */
static const char *target_command(const char *cmd)
{
    char op[32], m = 'F', r;
    unsigned off = 0, addr = 0, len = 0;
    int n = sscanf(cmd, "TPCMD %31s %c", op, &m), mem = m == 'E';
    if (n < 1) return NULL;
    if (!strcmp(op, "MASSERASE") || !strcmp(op, "CHIP_ERASE")) {
        for (int k = 0; k < 65536; k++) { free(target[mem][k]); target[mem][k] = NULL; }
    } else if (!strcmp(op, "BLANKCHECK")) {
        if (sscanf(cmd, "TPCMD %*s %*c %u %u", &addr, &len) == 2)
            for (unsigned i = 0; i < len; i++) { uint8_t *c = cell(mem, addr + i, 0); if (c && *c != 0xFF) return "$1B32"; }
    } else if (!strcmp(op, "PROGRAM") || !strcmp(op, "VERIFY")) {
        char name[MAX_NAME];
        int args = op[0] == 'P' ? sscanf(cmd, "TPCMD %*s %*c %u %u %u", &off, &addr, &len)
                                : sscanf(cmd, "TPCMD %*s %*c %c %u %u %u", &r, &off, &addr, &len) - 1;
        snprintf(name, sizeof name, "\\BINARIES\\%s", source);
        sd_file *f = find(name, 0);
        if (args != 3) return op[0] == 'P' ? "$1B33" : "$1B37";
        if (!f || 32 + (uint64_t)off + len > f->size) return op[0] == 'P' ? "$1B35" : "$1B39";
        for (unsigned i = 0; i < len; i++) {
            uint8_t b = f->data[32 + off + i], *c = cell(mem, addr + i, op[0] == 'P');
            if (op[0] == 'P') *c = b;
            else if ((c ? *c : 0xFF) != b) return "$1B3A";
        }
    }
    return NULL;
}

static uint32_t command(void *handle, const char *cmd)
{
    const char *error = NULL;
    if (!handle) { set_error("Communication not open"); return ERR_GENERIC; }
    snprintf(answer, sizeof answer, ">");
    if (strcmp(cmd, "SPING") == 0) {
        snprintf(answer, sizeof answer, "PONG>");
    } else if (strncmp(cmd, "FSCD ", 5) == 0) {
        snprintf(cwd, sizeof cwd, "%s", cmd + 5);
    } else if (strncmp(cmd, "FSRF ", 5) == 0) {
        sd_file *f = find(cmd + 5, 0);
        if (f) { free(f->data); f->data = NULL; f->size = 0; }
    } else if (strcmp(cmd, "FSLS") == 0) {
        size_t used = 0, dir = strlen(cwd);
        for (int i = 0; i < MAX_FILES; i++) {
            const char *n = card[i].name + dir + (cwd[dir - 1] != '\\');
            if (card[i].data && !strncmp(card[i].name, cwd, dir) && n[-1] == '\\' && !strchr(n, '\\'))
                used += snprintf(answer + used, sizeof answer - used, "%s %u 01/01/2024  00:00:%02d\r", n, card[i].size, i % 60);
        }
        snprintf(answer + used, sizeof answer - used, ">");
    } else if (strncmp(cmd, "TPSETSRC FILE ", 14) == 0) {
        snprintf(source, sizeof source, "%s", cmd + 14);
    } else if ((error = target_command(cmd))) {
        snprintf(answer, sizeof answer, "%s!", error);
    }
    return ERR_NONE;
}

void FR_GetLastErrorMessageA(char *msg, uint32_t len) { if (len) snprintf(msg, len, "%s", last_error); }
void FR_GetLastErrorMessageW(uint8_t *msg, uint32_t len) { widen(last_error, msg, len); }

void *FR_OpenCommunicationA(const char *port, const char *settings)
{
    (void)settings;
    if (!port || !*port) { set_error("Invalid port"); return NULL; }
    return &handle_token;
}
void *FR_OpenCommunicationW(const uint16_t *port, const uint16_t *settings)
{
    char p[MAX_NAME], s[MAX_NAME];
    narrow(port, p, sizeof p); narrow(settings, s, sizeof s);
    return FR_OpenCommunicationA(p, s);
}

uint32_t FR_CloseCommunicationA(void *handle) { return handle ? ERR_NONE : ERR_GENERIC; }
uint32_t FR_CloseCommunicationW(void *handle) { return FR_CloseCommunicationA(handle); }

uint32_t FR_SendCommandA(void *handle, const char *cmd) { return command(handle, cmd); }
uint32_t FR_SendCommandW(void *handle, const uint16_t *cmd)
{
    char c[MAX_NAME]; narrow(cmd, c, sizeof c); return command(handle, c);
}

uint32_t FR_GetAnswerA(void *handle, char *out, uint32_t maxlen, uint32_t timeout_ms)
{
    (void)timeout_ms;
    if (!handle) return ERR_GENERIC;
    if (maxlen) snprintf(out, maxlen, "%s", answer);
    return ERR_NONE;
}
uint32_t FR_GetAnswerW(void *handle, uint8_t *out, uint32_t maxlen, uint32_t timeout_ms)
{
    (void)timeout_ms;
    if (!handle) return ERR_GENERIC;
    widen(answer, out, maxlen);
    return ERR_NONE;
}

uint32_t FR_SendFileA(void *handle, const char *protocol, const char *src, const char *dst, FR_FileTransferProgressProc progress)
{
    (void)protocol;
    if (!handle) return ERR_GENERIC;
    uint32_t r = send_file(src, dst);
    if (r == ERR_NONE && progress) progress(1, 1);
    return r;
}
uint32_t FR_SendFileW(void *handle, const uint16_t *protocol, const uint16_t *src, const uint16_t *dst, FR_FileTransferProgressProc progress)
{
    char p[MAX_NAME], s[MAX_NAME], d[MAX_NAME];
    narrow(protocol, p, sizeof p); narrow(src, s, sizeof s); narrow(dst, d, sizeof d);
    return FR_SendFileA(handle, p, s, d, progress);
}

/* The content comes from src_buf; src_filename names the file on the card. */
uint32_t FR_SendFileHexA(void *handle, const char *protocol, const char *src, const char *dst,
                         const uint8_t *buf, uint32_t size, FR_FileTransferProgressProc progress)
{
    (void)protocol;
    if (!handle) return ERR_GENERIC;
    char name[MAX_NAME];
    card_path(dst, src, name);
    return store(name, buf, size, progress);
}
uint32_t FR_SendFileHexW(void *handle, const uint16_t *protocol, const uint16_t *src, const uint16_t *dst,
                         const uint8_t *buf, uint32_t size, FR_FileTransferProgressProc progress)
{
    char p[MAX_NAME], s[MAX_NAME], d[MAX_NAME];
    narrow(protocol, p, sizeof p); narrow(src, s, sizeof s); narrow(dst, d, sizeof d);
    return FR_SendFileHexA(handle, p, s, d, buf, size, progress);
}

uint32_t FR_GetFileA(void *handle, const char *protocol, const char *src, const char *dst, FR_FileTransferProgressProc progress)
{
    (void)protocol;
    if (!handle) return ERR_GENERIC;
    return get_file(src, dst, progress);
}
uint32_t FR_GetFileW(void *handle, const uint16_t *protocol, const uint16_t *src, const uint16_t *dst, FR_FileTransferProgressProc progress)
{
    char p[MAX_NAME], s[MAX_NAME], d[MAX_NAME];
    narrow(protocol, p, sizeof p); narrow(src, s, sizeof s); narrow(dst, d, sizeof d);
    return FR_GetFileA(handle, p, s, d, progress);
}

/* The firmware image is kept on the card under its own name. */
uint32_t FR_FirmwareUpgradeA(void *handle, const char *filename, FR_FileTransferProgressProc progress)
{
    if (!handle) return ERR_GENERIC;
    uint32_t r = send_file(filename, "\\FIRMWARE");
    if (r == ERR_NONE && progress) progress(1, 1);
    return r;
}
uint32_t FR_FirmwareUpgradeW(void *handle, const uint16_t *filename, FR_FileTransferProgressProc progress)
{
    char f[MAX_NAME]; narrow(filename, f, sizeof f); return FR_FirmwareUpgradeA(handle, f, progress);
}
