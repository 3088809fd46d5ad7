/* Stand-in for wn_comm.dll, the WriteNow programmer's communication library, which can't be had here.
 * A plain replacement built into libwn_comm.so: no device is opened. It keeps the programmer's storage
 * as a table of files in memory and the target's memory as a sparse space that starts erased (0xFF):
 * a file sent (WN_SendFileW) is stored under its folder, WN_ReceiveFileW writes a stored file back to
 * the PC, and "#exec -o prj -f <project>" runs the stored project's lines: "data -o set -c in -t file
 * -f <image>" picks the image, "prog -o cmd -c erase|program|verify" erases the target, writes the
 * image into it or compares the image with it (connect and the others only succeed). An image is what
 * the wn_bin2wni stand-in writes: a 4-byte big-endian start address, then the bytes from there on.
 * Commands are answered with an acknowledge (0x3E); an unknown project, missing image or a verify
 * mismatch with a not-acknowledge (0x21) and the error text that "#status -o get -p err" returns.
 * Strings are UTF-16. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint32_t (*WN_ExeCommandProgressProc)(uint32_t progress);
typedef uint32_t (*WN_FileTransferProgressProc)(uint32_t file_size, uint32_t file_pos);

#define WN_ANSWER_ACK 0x3E
#define WN_ANSWER_NACK 0x21
#define MAX_FILES 64
#define MAX_NAME 512

typedef struct { char name[MAX_NAME]; uint8_t *data; uint32_t size; } wn_file;

static wn_file storage[MAX_FILES];
static uint8_t *target[65536];   /* 64 KiB chunks of the target's memory, allocated on first write */
static char last_error[512] = "";
static int handle_token;

static void narrow(const uint16_t *w, char *out, size_t len)
{
    size_t i = 0;
    for (; w && w[i] && i + 1 < len; i++) out[i] = w[i] < 0x80 ? (char)w[i] : '?';
    out[i] = 0;
}

static void widen(const char *s, uint16_t *out, uint32_t chars)
{
    uint32_t i = 0;
    if (!out || !chars) return;
    for (; s[i] && i + 1 < chars; i++) out[i] = (uint8_t)s[i];
    out[i] = 0;
}

static const char *base_name(const char *path)
{
    const char *a = strrchr(path, '\\'), *b = strrchr(path, '/');
    if (b > a) a = b;
    return a ? a + 1 : path;
}

static wn_file *find(const char *name, int create)
{
    for (int i = 0; i < MAX_FILES; i++) if (storage[i].data && strcmp(storage[i].name, name) == 0) return &storage[i];
    if (!create) return NULL;
    for (int i = 0; i < MAX_FILES; i++)
        if (!storage[i].data) { snprintf(storage[i].name, MAX_NAME, "%s", name); return &storage[i]; }
    return NULL;
}

static void put(wn_file *f, const uint8_t *data, uint32_t size)
{
    free(f->data);
    f->data = malloc(size ? size : 1);
    memcpy(f->data, data, size);
    f->size = size;
}

void WN_GetLastErrorMessageW(uint16_t *msg, uint32_t len) { widen(last_error, msg, len); }

void *WN_OpenCommPortW(const uint16_t *port, const uint16_t *settings)
{
    (void)settings;
    if (!port || !port[0]) { snprintf(last_error, sizeof last_error, "Invalid port"); return NULL; }
    return &handle_token;
}

uint32_t WN_CloseCommPortW(void *handle) { return handle ? 0 : 1; }

uint32_t WN_SendFrameW(void *handle, const uint16_t *frame) { (void)frame; return handle ? 0 : 1; }

uint32_t WN_GetFrameW(void *handle, uint16_t *frame, uint32_t maxlen, uint32_t timeout_ms)
{
    (void)timeout_ms;
    if (!handle) return 1;
    widen("", frame, maxlen);
    return 0;
}

/* Runs one "prog -o cmd -c" step with the image; returns the error text, or NULL. */
static const char *step(const char *op, const wn_file *image)
{
    if (strncmp(op, "erase", 5) == 0) {
        for (int k = 0; k < 65536; k++) { free(target[k]); target[k] = NULL; }
        return NULL;
    }
    if (strncmp(op, "program", 7) && strncmp(op, "verify", 6)) return NULL;
    if (!image || image->size < 4) return "No image to program";
    uint32_t a = (uint32_t)image->data[0] << 24 | image->data[1] << 16 | image->data[2] << 8 | image->data[3];
    for (uint32_t i = 4; i < image->size; i++, a++) {
        uint8_t **c = &target[(a >> 16) & 0xFFFF];
        if (*op == 'p') {
            if (!*c) { *c = malloc(65536); memset(*c, 0xFF, 65536); }
            (*c)[a & 0xFFFF] = image->data[i];
        } else if ((*c ? (*c)[a & 0xFFFF] : 0xFF) != image->data[i]) {
            return "Verify failed";
        }
    }
    return NULL;
}

static uint32_t execute(void *handle, const char *cmd, uint16_t *answer, uint32_t maxlen, int32_t *type)
{
    const char *reply = "";
    *type = WN_ANSWER_ACK;
    if (!handle) { *type = 0; return 1; }
    if (strncmp(cmd, "#status -o get -p err", 21) == 0) {
        reply = last_error;
    } else if (strncmp(cmd, "#exec -o prj", 12) == 0) {
        const char *f = strstr(cmd, "-f "), *error = "Project not found";
        char project[MAX_NAME] = "", line[MAX_NAME], name[MAX_NAME];
        if (f) sscanf(f + 3, "%511s", project);
        wn_file *prj = find(project, 0), *image = NULL;
        for (uint32_t i = 0, n; prj && i < prj->size; i += n + 1) {
            const char *at, *end = memchr(prj->data + i, '\n', prj->size - i);
            n = end ? (uint32_t)(end - (const char *)prj->data) - i : prj->size - i;
            snprintf(line, sizeof line, "%.*s", (int)(n < MAX_NAME ? n : MAX_NAME - 1), (const char *)prj->data + i);
            error = NULL;
            if ((at = strstr(line, "data -o set -c in -t file -f ")) && sscanf(at + 29, "%511s", name) == 1)
                image = find(name, 0);
            else if ((at = strstr(line, "prog -o cmd -c ")) && (error = step(at + 15, image)))
                break;
        }
        snprintf(last_error, sizeof last_error, "%s", error ? error : "");
        if (error) *type = WN_ANSWER_NACK;
    }
    widen(reply, answer, maxlen);
    return 0;
}

uint32_t WN_ExeCommandW(void *handle, const uint16_t *command, uint16_t *answer, uint32_t maxlen, uint32_t timeout_ms, int32_t *type)
{
    char c[MAX_NAME];
    (void)timeout_ms;
    narrow(command, c, sizeof c);
    return execute(handle, c, answer, maxlen, type);
}

uint32_t WN_ExeCommand_CBW(void *handle, const uint16_t *command, uint16_t *answer, uint32_t maxlen, uint32_t timeout_ms,
                           int32_t *type, WN_ExeCommandProgressProc progress)
{
    uint32_t r = WN_ExeCommandW(handle, command, answer, maxlen, timeout_ms, type);
    if (progress && *type == WN_ANSWER_ACK) progress(100);
    return r;
}

/* The PC file src is stored as dst\<its name>; force_transfer is a Win32 BOOL. */
uint32_t WN_SendFileW(void *handle, const uint16_t *protocol, const uint16_t *src, const uint16_t *dst,
                      int32_t force_transfer, WN_FileTransferProgressProc progress)
{
    char s[MAX_NAME], d[MAX_NAME], name[MAX_NAME];
    (void)protocol; (void)force_transfer;
    if (!handle) return 1;
    narrow(src, s, sizeof s); narrow(dst, d, sizeof d);
    FILE *in = fopen(s, "rb");
    if (!in) { snprintf(last_error, sizeof last_error, "Cannot open %s", s); return 1; }
    fseek(in, 0, SEEK_END);
    long size = ftell(in);
    fseek(in, 0, SEEK_SET);
    uint8_t *buf = malloc(size ? size : 1);
    size_t got = fread(buf, 1, size, in);
    fclose(in);
    snprintf(name, sizeof name, "%s\\%s", d, base_name(s));
    wn_file *f = find(name, 1);
    if (!f) { free(buf); snprintf(last_error, sizeof last_error, "Storage full"); return 1; }
    put(f, buf, (uint32_t)got);
    free(buf);
    if (progress) progress((uint32_t)got, (uint32_t)got);
    return 0;
}

/* The stored file src is written into the PC folder dst. */
uint32_t WN_ReceiveFileW(void *handle, const uint16_t *protocol, const uint16_t *src, const uint16_t *dst,
                         int32_t force_transfer, WN_FileTransferProgressProc progress)
{
    char s[MAX_NAME], d[MAX_NAME], path[MAX_NAME * 2];
    (void)protocol; (void)force_transfer;
    if (!handle) return 1;
    narrow(src, s, sizeof s); narrow(dst, d, sizeof d);
    wn_file *f = find(s, 0);
    if (!f || !f->data) { snprintf(last_error, sizeof last_error, "File %s not found", s); return 1; }
    snprintf(path, sizeof path, "%s/%s", d, base_name(s));
    FILE *out = fopen(path, "wb");
    if (!out) { snprintf(last_error, sizeof last_error, "Cannot write %s", path); return 1; }
    fwrite(f->data, 1, f->size, out);
    fclose(out);
    if (progress) progress(f->size, f->size);
    return 0;
}
