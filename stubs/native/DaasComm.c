/*
 * Stand-in for DaasComm.dll, the driver of the DAAS serial interface that part 024
 * (Sytavio.RENBETIX.Daas.DaasAPI) P/Invokes. The real driver talks to an appliance board over a
 * COM port; no such interface or board exists here. This file exports every entry point that
 * DaasAPI declares, with the same marshalled signatures, and simulates one board reachable on any
 * port number from 1 to 255:
 *   - opening, resetting, baud changes, break and power states, boot activation and board
 *     selection succeed and only keep their settings;
 *   - the board's memory is a sparse 32-bit space per bank (the low two bits of a bank-and-flags
 *     byte; plain reads, writes and burst streams use bank 0) that starts erased (0xFF). Writes
 *     store bytes, reads return what is stored, page programming writes pages, erase calls set
 *     ranges back to 0xFF. An address of 16 bits lies in the sector SelectSectorAddress chose
 *     (sector << 16); a wider address is taken whole. ResetCom selects sector 0 again;
 *   - burst streams (after StartBurstProg) are decoded as 012's StreamPacket writes them: data
 *     packets [len][addrHi][addrLo][data][xor of all before], control packets [2][char][xor],
 *     0x00 padding between them; the data goes to the selected sector of bank 0;
 *   - DAAS_STANDIN_PRESET names an S-record file (S1/S2/S3 records, bank 0): whenever SetupCom
 *     sees a new value, the board starts over with that memory (and the default ID);
 *   - a routine does what the memory at its address holds: "SUM8", a 16-bit pointer p and a bank
 *     byte make it an 8-bit additive sum over [start, end) of that bank (16-bit big-endian words at
 *     p and p + 2), the result byte; eight printable characters are a program that starts there
 *     and answers later connection tests with them, until a restart (command 0x02 or the end of
 *     page programming); anything else is a routine that is done (result 0x00);
 *   - a command is answered from the file DAAS_STANDIN_COMMANDS names, as DirectMacs.c's boards
 *     file: one line per answer, '#' starts a comment, hex bytes of the command code and the data
 *     sent with it, '=', hex bytes of the answer, e.g. "F0 = FF 00" (read again at every command;
 *     the first line that matches answers). A command with no line is acknowledged with no bytes;
 *   - plug-ins are acknowledged but not executed and there is no user-data area.
 * Result codes follow 024's enums: GeneralResult DAAS_OK = 0, DAAS_FAILURE = 1,
 * NOT_PERFORMED = 2, NOT_SUPPORTED = 4; ConnectionTestResult / BootActivationResult
 * CONNECTION_OK = 2, CONNECTION_ERROR = 1; BOOTACTIVATION_SELECTION_OK = 3; PortTestResult
 * PORT_NOT_AVAILABLE = 0, DAAS_SETUP = 30. The ID string of a connection test comes from the
 * environment variable DAAS_STANDIN_ID (default "STANDIN").
 * Built by 024_SytavioRENBETIXDaas.csproj into libDaasComm.so (StdCall has no meaning on Linux).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include "hexbytes.h"

typedef int16_t res_t;
enum { OK = 0, FAILURE = 1, NOT_PERFORMED = 2, NOT_SUPPORTED = 4 };
enum { CONN_ERROR = 1, CONN_OK = 2, SELECTION_OK = 3, PORT_NOT_AVAILABLE = 0, DAAS_SETUP = 30 };
enum { CMD_RESTART = 0x02, CMD_GET_USER_DATA = 0x46, MASS_ERASE_FLAG = 0x04, MAX_VAR_SIZE = 250, MAX_VAR_NR = 16,
       MAX_TAB_VAR_SIZE = 15, MAX_BLOCK = 250, MAX_EXTRA_DATA_SIZE = 1023, ERASED = 0xFF };

/* ---- the board's memory: per bank 65536 chunks of 64 KiB, allocated on first write ---- */
static uint8_t *banks[4][65536];
static uint8_t **chunks = banks[0];
static char running[9];   /* the ID of a program a routine started, "" while none */

static void mem_write(uint32_t a, const uint8_t *src, uint32_t n)
{
    for (uint32_t i = 0; i < n; i++, a++) {
        uint8_t **c = &chunks[a >> 16];
        if (!*c) { *c = malloc(65536); memset(*c, ERASED, 65536); }
        (*c)[a & 0xFFFF] = src[i];
    }
}

static void mem_read(uint32_t a, uint8_t *dst, uint32_t n)
{
    for (uint32_t i = 0; i < n; i++, a++)
        dst[i] = chunks[a >> 16] ? chunks[a >> 16][a & 0xFFFF] : ERASED;
}

/* Sets the inclusive range [first, last] to the erase value. */
static void mem_erase(uint32_t first, uint32_t last)
{
    if (last < first) return;
    for (uint32_t k = first >> 16; k <= last >> 16; k++) {
        if (chunks[k]) {
            uint32_t lo = k == first >> 16 ? (first & 0xFFFF) : 0;
            uint32_t hi = k == last >> 16 ? (last & 0xFFFF) : 0xFFFF;
            memset(chunks[k] + lo, ERASED, hi - lo + 1);
        }
    }
}

/* ---- per-port settings ---- */
typedef struct {
    int open, breakState, power;
    uint32_t baud, timeout;
    int16_t openOpen, closeOpen;
    uint8_t eraseCmd, sectorMode;
    uint16_t eraseTime, sectorDelay, sector, rate;
    int paging; uint32_t pageSize;
    struct { uint16_t addr; uint8_t size; int used; } table[16];
} port_t;
static port_t ports[256];
static uint16_t relaxingTime;

static port_t *P(int16_t p) { return (p >= 1 && p <= 255) ? &ports[p] : 0; }
static port_t *OPEN(int16_t p) { port_t *s = P(p); return s && s->open ? s : 0; }

/* Selects the bank and turns a 16-bit address into one in the selected sector. */
static uint32_t AT(port_t *s, uint8_t bankAndFlags, uint32_t a)
{
    chunks = banks[bankAndFlags & 3];
    return a > 0xFFFF ? a : ((uint32_t)s->sector << 16) | a;
}

static int hexb(const char *h) { int v = 0; sscanf(h, "%2x", &v); return v; }

/* A new preset file: every bank erased, no program running, then the file's data records. */
static void preset(void)
{
    static char loaded[4096];
    const char *name = getenv("DAAS_STANDIN_PRESET");
    if (!name || !strcmp(name, loaded)) return;
    strncpy(loaded, name, sizeof loaded - 1);
    for (int b = 0; b < 4; b++)
        for (int k = 0; k < 65536; k++) { free(banks[b][k]); banks[b][k] = 0; }
    running[0] = 0;
    chunks = banks[0];
    FILE *f = fopen(name, "r");
    char line[600];
    while (f && fgets(line, sizeof line, f)) {
        int w = line[1] - '0' + 1, n;   /* S1, S2, S3: 2, 3, 4 address bytes */
        if (line[0] != 'S' || w < 2 || w > 4) continue;
        n = hexb(line + 2) - w - 1;
        uint32_t a = 0;
        for (int i = 0; i < w; i++) a = a << 8 | hexb(line + 4 + 2 * i);
        for (int i = 0; i < n; i++) { uint8_t b = hexb(line + 4 + 2 * (w + i)); mem_write(a + i, &b, 1); }
    }
    if (f) fclose(f);
}

void SetCOMRelaxingTime(uint16_t d) { relaxingTime = d; }
uint16_t GetCOMRelaxingTime(void) { return relaxingTime; }
void GetDAASLibraryVersion(uint16_t *major, uint16_t *minor) { *major = 0; *minor = 0; }

int16_t DaasSetupTest(int16_t p) { return P(p) ? DAAS_SETUP : PORT_NOT_AVAILABLE; }

int32_t GetAvailableCOMPorts(int32_t *result)
{
    for (int i = 0; i < 255; i++) result[i] = DAAS_SETUP;
    return 255;
}

res_t SetDiagnMode(int16_t p, uint8_t diag, uint8_t popup) { return P(p) ? OK : FAILURE; }

res_t SetupCom(int16_t p, uint32_t baud, uint32_t timeout)
{
    port_t *s = P(p);
    if (!s) return FAILURE;
    s->open = 1; s->baud = baud; s->timeout = timeout;
    preset();
    return OK;
}

res_t ResetCom(int16_t p)
{
    port_t *s = P(p);
    if (!s) return FAILURE;
    s->open = 0; s->paging = 0; s->sector = 0;
    return OK;
}

res_t ChangeComSpeed(int16_t p, uint32_t baud) { port_t *s = OPEN(p); if (!s) return FAILURE; s->baud = baud; return OK; }
res_t SetMinSilenceTimes(int16_t p, int16_t oo, int16_t co) { port_t *s = P(p); if (!s) return FAILURE; s->openOpen = oo; s->closeOpen = co; return OK; }
res_t GetMinSilenceTimes(int16_t p, int16_t *oo, int16_t *co) { port_t *s = P(p); if (!s) return FAILURE; *oo = s->openOpen; *co = s->closeOpen; return OK; }
res_t SetCommTimeout(int16_t p, uint32_t t) { port_t *s = P(p); if (!s) return FAILURE; s->timeout = t; return OK; }
res_t GetCommTimeout(int16_t p, uint32_t *t) { port_t *s = P(p); if (!s) return FAILURE; *t = s->timeout; return OK; }

/* ---- connection test: the ID string has at most 8 characters plus a terminator ---- */
static int16_t connect(int16_t p, char *id)
{
    if (!OPEN(p)) return CONN_ERROR;
    const char *env = getenv("DAAS_STANDIN_ID");
    strncpy(id, running[0] ? running : env ? env : "STANDIN", 8);
    id[8] = 0;
    return CONN_OK;
}
int16_t MachineConnection(int16_t p, char *id) { return connect(p, id); }
int16_t MachineConnectionWithDelay(int16_t p, char *id, uint16_t d) { return connect(p, id); }
int16_t MachineConnectionIdx(int16_t p, char *id, uint8_t idx) { return connect(p, id); }
int16_t MachineConnectionIdxWithDelay(int16_t p, char *id, uint16_t d, uint8_t idx) { return connect(p, id); }

/* Puts the answer of the commands file's first line whose request is the command code and its
   data in place of the data; no bytes when no line matches. */
static uint16_t command_answer(uint8_t cmd, uint16_t len, uint8_t *data)
{
    const char *path = getenv("DAAS_STANDIN_COMMANDS");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[8192];
    uint8_t req[1 + MAX_EXTRA_DATA_SIZE];
    int n = -1;
    while (f && n < 0 && fgets(line, sizeof line, f)) {
        char *p = line;
        if (parse_bytes(&p, req, sizeof req) != len + 1 || *p != '=' || req[0] != cmd || (len && memcmp(req + 1, data, len)))
            continue;
        p++;
        n = parse_bytes(&p, data, MAX_EXTRA_DATA_SIZE);
    }
    if (f) fclose(f);
    return n < 0 ? 0 : (uint16_t)n;
}

/* Commands are answered from the commands file (a restart also ends a program a routine
   started); the simulated board has no user-data area. */
res_t SendCommand(int16_t p, uint8_t cmd, uint16_t len, uint8_t *data, uint8_t enq, uint16_t *resBytes)
{
    if (!OPEN(p)) return FAILURE;
    *resBytes = 0;
    if (cmd == CMD_RESTART) running[0] = 0;
    if (cmd == CMD_GET_USER_DATA) return NOT_SUPPORTED;
    if (data) *resBytes = command_answer(cmd, len, data);
    return OK;
}

/* What the routine at addr does follows from the memory there (see the top of this file). */
res_t SendExecuteRoutine(int16_t p, uint32_t addr, uint8_t *par, uint8_t *ret, uint8_t hbf)
{
    port_t *s = OPEN(p);
    uint8_t code[8], w[4], sum = 0;
    int text = 1;
    if (!s) return FAILURE;
    mem_read(AT(s, 0, addr), code, 8);
    for (int i = 0; i < 8; i++) text &= code[i] >= 0x20 && code[i] < 0x7F;
    if (!memcmp(code, "SUM8", 4)) {
        mem_read(AT(s, 0, (uint32_t)code[4] << 8 | code[5]), w, 4);
        for (uint32_t a = (uint32_t)w[0] << 8 | w[1]; a < ((uint32_t)w[2] << 8 | w[3]); a++) {
            uint8_t b;
            mem_read(AT(s, code[6], a), &b, 1);
            sum += b;
        }
    } else if (text) {
        memcpy(running, code, 8); running[8] = 0;
    }
    if (ret) *ret = sum;
    return OK;
}

/* ---- memory access ---- */
res_t SendExternalRead(int16_t p, uint32_t a, uint16_t n, uint8_t *buf, uint8_t hbf, uint8_t bank, uint16_t *read)
{
    port_t *s = OPEN(p);
    if (!s) return FAILURE;
    mem_read(AT(s, bank, a), buf, n); *read = n;
    return OK;
}
res_t SendRead(int16_t p, uint32_t a, uint16_t n, uint8_t *buf, uint8_t hbf, uint16_t *read)
{
    return SendExternalRead(p, a, n, buf, hbf, 0, read);
}

res_t SendExternalWrite(int16_t p, uint32_t a, uint16_t n, uint8_t *buf, uint8_t hbf, uint8_t bank)
{
    port_t *s = OPEN(p);
    if (!s) return FAILURE;
    mem_write(AT(s, bank, a), buf, n);
    return OK;
}
res_t SendWrite(int16_t p, uint32_t a, uint16_t n, uint8_t *buf, uint8_t hbf) { return SendExternalWrite(p, a, n, buf, hbf, 0); }

/* Only the bits set in the mask take the new value. */
res_t SendExternalWriteBits(int16_t p, uint32_t a, uint16_t n, uint8_t *buf, uint8_t *bits, uint8_t hbf, uint8_t bank)
{
    port_t *s = OPEN(p);
    if (!s) return FAILURE;
    a = AT(s, bank, a);
    for (uint16_t i = 0; i < n; i++) {
        uint8_t b;
        mem_read(a + i, &b, 1);
        b = (uint8_t)((b & ~bits[i]) | (buf[i] & bits[i]));
        mem_write(a + i, &b, 1);
    }
    return OK;
}
res_t SendWriteBits(int16_t p, uint32_t a, uint16_t n, uint8_t *buf, uint8_t *bits, uint8_t hbf) { return SendExternalWriteBits(p, a, n, buf, bits, hbf, 0); }

/* ---- sampling table: SendTable sets variable slots, GetSamples reads them from memory ---- */
res_t SendTable(int16_t p, uint16_t a, uint8_t size, uint8_t pos, uint8_t hbf)
{
    port_t *s = OPEN(p);
    if (!s || pos >= MAX_VAR_NR || size > MAX_TAB_VAR_SIZE) return FAILURE;
    s->table[pos].addr = a; s->table[pos].size = size; s->table[pos].used = size > 0;
    return OK;
}
res_t SendRate(int16_t p, uint16_t rate, uint8_t hbf) { port_t *s = OPEN(p); if (!s) return FAILURE; s->rate = rate; return OK; }

int16_t GetSamples(int16_t p, uint8_t *flags, uint8_t *bufs, uint8_t *overrun, double *sampleTime)
{
    port_t *s = OPEN(p);
    int any = 0;
    if (!s) return 1; /* GET_SAMPLES_ERROR */
    for (int i = 0; i < MAX_VAR_NR; i++) {
        flags[i] = (uint8_t)s->table[i].used;
        if (s->table[i].used) { mem_read(AT(s, 0, s->table[i].addr), bufs + i * MAX_TAB_VAR_SIZE, s->table[i].size); any = 1; }
    }
    *overrun = 0; *sampleTime = s->rate;
    return any ? 3 : 2; /* GOOD_SAMPLE_RECEIVED : VOID_SAMPLE_RECEIVED */
}

static res_t blockSize(int16_t p, uint16_t *size)
{
    if (!OPEN(p)) return FAILURE;
    if (*size == 0 || *size > MAX_BLOCK) *size = MAX_BLOCK;
    return OK;
}
res_t DetectMaxReadBlockSize(int16_t p, uint32_t a, uint16_t *size, uint8_t hbf) { return blockSize(p, size); }
res_t DetectMaxWriteBlockSize(int16_t p, uint32_t a, uint16_t *size, uint8_t hbf) { return blockSize(p, size); }

res_t SetMassEraseCustomOptions(int16_t p, uint8_t cmd, uint16_t t) { port_t *s = P(p); if (!s) return FAILURE; s->eraseCmd = cmd; s->eraseTime = t; return OK; }
res_t GetMassEraseCustomOptions(int16_t p, uint8_t *cmd, uint16_t *t) { port_t *s = P(p); if (!s) return FAILURE; *cmd = s->eraseCmd; *t = s->eraseTime; return OK; }

/* ---- page programming and erasing ---- */
res_t StartPAGEProgrammingExt(int16_t p, uint32_t a, uint16_t pages, uint32_t pageSize, uint16_t rows,
                              uint8_t flags, uint16_t checkTimeout, uint32_t checkAddr, uint8_t checkSize, uint8_t checkValue)
{
    port_t *s = OPEN(p);
    if (!s) return FAILURE;
    s->paging = 1; a = AT(s, flags, a); s->pageSize = pageSize;
    if ((flags & MASS_ERASE_FLAG) && pages && pageSize)
        mem_erase(a, a + (uint32_t)pages * pageSize - 1);
    return OK;
}

res_t ProgramPage(int16_t p, uint32_t a, uint32_t n, uint8_t *buf, uint8_t retries, uint8_t flags, uint8_t hbf)
{
    port_t *s = OPEN(p);
    if (!s || !s->paging) return NOT_PERFORMED;
    mem_write(AT(s, flags, a), buf, n);
    return OK;
}

res_t EndPAGEProgramming(int16_t p) { port_t *s = OPEN(p); if (!s) return FAILURE; s->paging = 0; running[0] = 0; return OK; }

/* Pages are numbered as the caller counts them, from address 0 of the bank given: page n starts at
   n * the page size of the last page programming start. */
res_t ErasePageOrSector(int16_t p, uint16_t page, uint8_t bank, uint8_t enq)
{
    port_t *s = OPEN(p);
    if (!s || !s->pageSize) return NOT_PERFORMED;
    uint32_t first = (uint32_t)page * s->pageSize;
    chunks = banks[bank & 3];
    mem_erase(first, first + s->pageSize - 1);
    return OK;
}

res_t EraseRangeExt(int16_t p, uint8_t bank, uint32_t first, uint32_t last, uint32_t timeout, uint8_t enq, uint8_t hbf)
{
    port_t *s = OPEN(p);
    if (!s) return FAILURE;
    mem_erase(AT(s, bank, first), AT(s, bank, last));
    return OK;
}
res_t EraseRange(int16_t p, uint8_t bank, uint16_t first, uint16_t last, uint32_t timeout, uint8_t enq, uint8_t hbf) { return EraseRangeExt(p, bank, first, last, timeout, enq, hbf); }

/* ---- boot activation, board and sector selection ---- */
int16_t BootActivationEx(int16_t p, uint16_t period, uint8_t attempts, uint16_t timeout, uint8_t busMode,
                         uint8_t forceCode, uint16_t forceTimeout, uint8_t forceAttempts, uint8_t frameType)
{
    return OPEN(p) ? CONN_OK : CONN_ERROR;
}

/* A buffer size of 0 tells the caller the board sets no limit of its own. */
res_t SelectBoard(int16_t p, uint8_t board, uint16_t *bufferSize, uint8_t hbf)
{
    if (!OPEN(p)) return FAILURE;
    *bufferSize = 0;
    return OK;
}

int16_t BootActivationAndSelectBoardEx(int16_t p, uint16_t period, uint8_t attempts, uint16_t timeout, uint8_t busMode,
                                       uint8_t forceCode, uint16_t forceTimeout, uint8_t forceAttempts, uint8_t board,
                                       uint16_t *bufferSize, uint8_t hbf, uint8_t frameType)
{
    return SelectBoard(p, board, bufferSize, hbf) == OK ? SELECTION_OK : 1; /* BOOTACTIVATION_SELECTION_ERROR */
}

res_t SelectSectorAddress(int16_t p, uint16_t sector, uint8_t hbf) { port_t *s = OPEN(p); if (!s) return FAILURE; s->sector = sector; return OK; }

/* The simulated board is big-endian for addresses and data, the byte order DaasAPI defaults to. */
res_t GetEndianness(int16_t p, uint8_t *addr, uint8_t *data) { if (!OPEN(p)) return FAILURE; *addr = 1; *data = 1; return OK; }

res_t StackMove(int16_t p, uint8_t ps, uint16_t base, uint8_t pos, uint16_t old, uint8_t hbf) { return OPEN(p) ? OK : FAILURE; }
res_t StartBurstProg(int16_t p, uint8_t pv, uint8_t v, uint8_t pd, uint16_t div, uint8_t hbf) { return OPEN(p) ? OK : FAILURE; }
res_t GetBaudParameter(int16_t p, uint32_t *param, uint8_t hbf) { return NOT_SUPPORTED; }
res_t SetCustomBaudRate(int16_t p, uint16_t div, uint8_t hbf) { return OPEN(p) ? OK : FAILURE; }

/* Decodes the packets of a burst stream into the selected sector; a bad checksum or length
   stops it with the DAAS error code (PROCESS_SENDSTREAM_ERR_MSG_CHKS 22 / _MSG_LEN 21). */
res_t SendStream(int16_t p, uint8_t *buf, uint32_t size, uint16_t *written, uint8_t *maxByteTime,
                 int16_t *errorCode, uint16_t *flashErrorAt, uint16_t *lastOkAt)
{
    port_t *s = OPEN(p);
    uint32_t i = 0;
    if (!s) return FAILURE;
    *errorCode = 0; *maxByteTime = 1;
    while (i < size) {
        uint8_t len = buf[i], x = 0;
        if (len == 0) { i++; continue; }
        if (len < 2 || i + len >= size) { *errorCode = 21; break; }
        for (uint32_t k = i; k < i + len; k++) x ^= buf[k];
        if (x != buf[i + len]) { *errorCode = 22; break; }
        if (len > 2) {
            mem_write(AT(s, 0, (uint32_t)buf[i + 1] << 8 | buf[i + 2]), buf + i + 3, len - 3);
            *lastOkAt = (uint16_t)(buf[i + 1] << 8 | buf[i + 2]) + len - 4;
        }
        i += len + 1;
    }
    *written = (uint16_t)i;
    return OK;
}

/* ---- multiple reads: one row of MAX_VAR_SIZE bytes per variable ---- */
res_t MultipleMemoryReadExt(int16_t p, uint16_t nVars, uint16_t maxBlock, uint32_t *addr, uint8_t *bank,
                            uint16_t *size, uint8_t *bufs, uint8_t hbf, uint16_t *blocks)
{
    if (!OPEN(p)) return FAILURE;
    for (int i = 0; i < nVars; i++)
        mem_read(AT(P(p), bank ? bank[i] : 0, addr[i]), bufs + i * MAX_VAR_SIZE, size[i] < MAX_VAR_SIZE ? size[i] : MAX_VAR_SIZE);
    *blocks = 1;
    return OK;
}
res_t MultipleMemoryRead(int16_t p, uint16_t nVars, uint16_t maxBlock, uint32_t *addr, uint16_t *size,
                         uint8_t *bufs, uint8_t hbf, uint16_t *blocks)
{
    return MultipleMemoryReadExt(p, nVars, maxBlock, addr, 0, size, bufs, hbf, blocks);
}

/* Device after device, each reading its variables into the shared rows. */
res_t ScanDevices(uint8_t nDev, int16_t *port, uint16_t *nVars, uint16_t *maxBlock, uint32_t *addr, uint16_t *size,
                  uint8_t *bufs, uint8_t *hbf, uint16_t *blocks, int16_t *result)
{
    res_t all = OK;
    for (int d = 0, v = 0; d < nDev; v += nVars[d], d++) {
        result[d] = MultipleMemoryRead(port[d], nVars[d], maxBlock[d], addr + v, size + v, bufs + v * MAX_VAR_SIZE, hbf[d], &blocks[d]);
        if (result[d] != OK) all = FAILURE;
    }
    return all;
}

/* ---- line states ---- */
res_t ChangeCommBreakState(int16_t p, uint8_t mode, uint32_t duration)
{
    port_t *s = OPEN(p);
    if (!s) return FAILURE;
    s->breakState = mode == 0 ? 1 : mode == 1 ? 0 : !s->breakState; /* set, clear, toggle */
    return OK;
}
res_t SetSectorSelectionMode(int16_t p, uint8_t mode, uint16_t delay) { port_t *s = P(p); if (!s) return FAILURE; s->sectorMode = mode; s->sectorDelay = delay; return OK; }
res_t GetSectorSelectionMode(int16_t p, uint8_t *mode, uint16_t *delay) { port_t *s = P(p); if (!s) return FAILURE; *mode = s->sectorMode; *delay = s->sectorDelay; return OK; }
res_t SetPowerState(int16_t p, uint8_t on) { port_t *s = P(p); if (!s) return FAILURE; s->power = on != 0; return OK; }
res_t GetPowerState(int16_t p, uint8_t *on) { port_t *s = P(p); if (!s) return FAILURE; *on = (uint8_t)s->power; return OK; }
