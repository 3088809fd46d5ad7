/*
 * Stand-in for DirectMacs.dll, the driver of the USB interface to the MACS bus that part 001
 * (Sytavio.RENBETIX.Macs.MacsAPI) P/Invokes. No such interface or bus exists here. This file
 * exports every entry point MacsAPI declares, with the same marshalled signatures:
 *   - one interface is listed while the environment variable DIRECTMACS_BOARDS names a file, none
 *     otherwise (location ID 1, opened as channel 0; the description is not read); the channel
 *     opens (SetupDMacsCom*) and closes (ResetDMacsCom); timings and the PC's MACS address are kept;
 *   - a message sent is taken (transmitter callback), and every line of the boards file whose
 *     request equals the frame sent queues its reply on the receive path: GetMacsMessage[Ex],
 *     GetMacsMessagesQueue[LV] and the receiver callback (queue state RC_RX_MSG_REC). A read of an
 *     empty queue waits its sleep time once, then gives DMACS_NO_MESSAGE_RECEIVED. Nothing answers
 *     beyond that file;
 *   - the memory, connection and block-size services and Eject need what this stand-in does
 *     not know (the board protocol, the USB device): they return DMACS_NOT_PERFORMED.
 * Boards file: one line per answer, '#' starts a comment. Hex bytes of the request (LDU LSU
 * body...), '=', hex bytes of the reply (LDU LSU body...), e.g. "0A 01 F6 02 01 = 01 0A F6 03 01 41".
 * The file is read again at every send. The checksum is the stand-in's own 8-bit sum of LDU, LSU,
 * length and body; the header byte is 0. Result codes are 001's GeneralResult.
 * Built by 001_SytavioRENBETIXMacs.csproj into libDirectMacs.so.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include "hexbytes.h"

enum { OK = 0, FAILURE, NOT_PERFORMED, INSUFFICIENT_RESOURCES, CHANNEL_ALREADY_OPEN, CHANNEL_ALREADY_CLOSE,
       CHANNEL_CLOSE, CHANNEL_ERROR, CHANNEL_NOT_AVAILABLE, INVALID_PARAMETERS, NO_MESSAGE_RECEIVED = 16,
       SETUP_CHANNEL_OPEN = 25, SETUP_CHANNEL_CLOSE, QUEUE_RECEIVED = 30, QUEUE_EMPTY, QUEUE_OVERRUN,
       INVALID_BAUD_RATE = 34 };
enum { RC_RX_MSG_REC = 1, CHANNELS = 127, DESCR_LEN = 100, INFO_LEN = 40, LV_ROW = INFO_LEN + 19,
       MIN_QUEUE = 10, UNIT_POSITIONS = 16, LOC_ID = 1 };
static const char DESCRIPTION[] = "DirectMacs stand-in";

#pragma pack(push, 1)
typedef struct { int32_t status; uint8_t hdr, ldu, lsu, len, body[INFO_LEN], chk; double ts; } msg_t;   /* cMACSMessage */
typedef struct { int16_t channel; uint8_t hdr, ldu, lsu, len, body[INFO_LEN], chk; double ts; } event_t; /* cMACSEvent */
#pragma pack(pop)
typedef void (*callback_t)(event_t *);

typedef struct {
    int open;
    msg_t *queue; unsigned size, head, count, lost;
    callback_t receiver, transmitter;
    uint16_t timing[UNIT_POSITIONS][3];
    uint8_t address[UNIT_POSITIONS][2];
} channel_t;

static channel_t channels[CHANNELS];
static pthread_mutex_t lock = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;

static double now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000.0 + t.tv_nsec / 1e6;
}

static uint8_t checksum(uint8_t ldu, uint8_t lsu, uint8_t len, const uint8_t *body)
{
    unsigned s = ldu + lsu + len;
    for (int i = 0; i < len; i++) s += body[i];
    return (uint8_t)s;
}

static channel_t *open_channel(int16_t ch)
{
    return ch >= 0 && ch < CHANNELS && channels[ch].open ? &channels[ch] : NULL;
}

static void notify(callback_t cb, int16_t ch, const msg_t *m)
{
    event_t e = { ch, m->hdr, m->ldu, m->lsu, m->len, {0}, m->chk, m->ts };
    memcpy(e.body, m->body, INFO_LEN);
    if (cb) cb(&e);
}

/* Puts a board's reply on the receive path: the queue, then the receiver callback. */
static void receive(int16_t ch, const uint8_t *frame, int n)
{
    channel_t *c = &channels[ch];
    msg_t m = { RC_RX_MSG_REC, 0, frame[0], frame[1], (uint8_t)(n - 2), {0}, 0, now_ms() };
    memcpy(m.body, frame + 2, n - 2);
    m.chk = checksum(m.ldu, m.lsu, m.len, m.body);
    if (c->count < c->size) c->queue[(c->head + c->count++) % c->size] = m;
    else c->lost++;
    notify(c->receiver, ch, &m);
}

/* Every line of the boards file whose request is the frame sent gives its reply. */
static void answer(int16_t ch, const uint8_t *sent, int sent_len)
{
    const char *path = getenv("DIRECTMACS_BOARDS");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[512];
    uint8_t req[2 + INFO_LEN], rep[2 + INFO_LEN];
    while (f && fgets(line, sizeof line, f)) {
        char *p = line;
        int nreq = parse_bytes(&p, req, sizeof req);
        if (nreq != sent_len || *p != '=' || memcmp(req, sent, sent_len)) continue;
        p++;
        int nrep = parse_bytes(&p, rep, sizeof rep);
        if (nrep >= 2) receive(ch, rep, nrep);
    }
    if (f) fclose(f);
}

void GetDMacsLibraryVersion(uint16_t *major, uint16_t *minor) { *major = 1; *minor = 0; }

uint16_t DMacsSupportTest(void) { return OK; }

uint16_t DMacsSetupTest(int16_t ch)
{
    if (ch < 0 || ch >= CHANNELS) return INVALID_PARAMETERS;
    return channels[ch].open ? SETUP_CHANNEL_OPEN : SETUP_CHANNEL_CLOSE;
}

uint16_t DMacsGetAvailableChannels(uint8_t *count, char *descriptions, uint32_t *loc_ids)
{
    *count = 0;
    if (getenv("DIRECTMACS_BOARDS")) {
        strncpy(descriptions, DESCRIPTION, DESCR_LEN - 1);
        loc_ids[0] = LOC_ID;
        *count = 1;
    }
    return OK;
}

static uint16_t setup(uint32_t loc_id, uint16_t queue_len, int16_t *ch, callback_t rx, callback_t tx, uint32_t baud)
{
    if (!getenv("DIRECTMACS_BOARDS") || loc_id != LOC_ID) return CHANNEL_NOT_AVAILABLE;
    if (queue_len < MIN_QUEUE) return INVALID_PARAMETERS;
    if (baud == 0) return INVALID_BAUD_RATE;
    pthread_mutex_lock(&lock);
    channel_t *c = &channels[0];
    uint16_t res = OK;
    if (c->open) res = CHANNEL_ALREADY_OPEN;
    else if (!(c->queue = malloc((size_t)queue_len * sizeof(msg_t)))) res = INSUFFICIENT_RESOURCES;
    else {
        c->open = 1; c->size = queue_len; c->head = c->count = c->lost = 0;
        c->receiver = rx; c->transmitter = tx;
        for (int i = 0; i < UNIT_POSITIONS; i++) {
            c->timing[i][0] = 6; c->timing[i][1] = 60; c->timing[i][2] = 20; /* MacsAPI's defaults */
            c->address[i][0] = c->address[i][1] = 0;
        }
        *ch = 0;
    }
    pthread_mutex_unlock(&lock);
    return res;
}

uint16_t SetupDMacsCom(uint8_t *d, uint32_t loc, uint16_t q, int16_t *ch) { return setup(loc, q, ch, NULL, NULL, 1); }
uint16_t SetupDMacsComBaudRate(uint8_t *d, uint32_t loc, uint16_t q, int16_t *ch, uint32_t baud) { return setup(loc, q, ch, NULL, NULL, baud); }
uint16_t SetupDMacsComEx(uint8_t *d, uint32_t loc, uint16_t q, int16_t *ch, callback_t rx, callback_t tx, callback_t dbg, uint8_t normal)
{ return setup(loc, q, ch, rx, tx, 1); }
uint16_t SetupDMacsComExBaudRate(uint8_t *d, uint32_t loc, uint16_t q, int16_t *ch, callback_t rx, callback_t tx, callback_t dbg, uint8_t normal, uint32_t baud)
{ return setup(loc, q, ch, rx, tx, baud); }

uint16_t ResetDMacsCom(int16_t ch)
{
    if (ch < 0 || ch >= CHANNELS) return INVALID_PARAMETERS;
    pthread_mutex_lock(&lock);
    uint16_t res = channels[ch].open ? OK : CHANNEL_ALREADY_CLOSE;
    if (res == OK) { free(channels[ch].queue); memset(&channels[ch], 0, sizeof(channel_t)); }
    pthread_mutex_unlock(&lock);
    return res;
}

/* Timings and addresses: one slot per unit position; the calls without Ex use position 0. */
#define WITH_SLOT(ch, pos, body) \
    channel_t *c = open_channel(ch); \
    if (!c) return CHANNEL_CLOSE; \
    if (pos >= UNIT_POSITIONS) return INVALID_PARAMETERS; \
    body; \
    return OK;

uint16_t SetKernelTimingEx(int16_t ch, uint8_t pos, uint16_t ack, uint16_t init, uint16_t ack_rec)
{ WITH_SLOT(ch, pos, { c->timing[pos][0] = ack; c->timing[pos][1] = init; c->timing[pos][2] = ack_rec; }) }
uint16_t GetKernelTimingEx(int16_t ch, uint8_t pos, uint16_t *ack, uint16_t *init, uint16_t *ack_rec)
{ WITH_SLOT(ch, pos, { *ack = c->timing[pos][0]; *init = c->timing[pos][1]; *ack_rec = c->timing[pos][2]; }) }
uint16_t SetMacsAddressEx(int16_t ch, uint8_t pos, uint8_t unit, uint8_t dist)
{ WITH_SLOT(ch, pos, { c->address[pos][0] = unit; c->address[pos][1] = dist; }) }
uint16_t GetMacsAddressEx(int16_t ch, uint8_t pos, uint8_t *unit, uint8_t *dist)
{ WITH_SLOT(ch, pos, { *unit = c->address[pos][0]; *dist = c->address[pos][1]; }) }
uint16_t SetKernelTiming(int16_t ch, uint16_t a, uint16_t i, uint16_t r) { return SetKernelTimingEx(ch, 0, a, i, r); }
uint16_t GetKernelTiming(int16_t ch, uint16_t *a, uint16_t *i, uint16_t *r) { return GetKernelTimingEx(ch, 0, a, i, r); }
uint16_t SetMacsAddress(int16_t ch, uint8_t u, uint8_t d) { return SetMacsAddressEx(ch, 0, u, d); }
uint16_t GetMacsAddress(int16_t ch, uint8_t *u, uint8_t *d) { return GetMacsAddressEx(ch, 0, u, d); }

uint16_t SendMacsMessage(int16_t ch, uint8_t ldu, uint8_t lsu, uint8_t len, uint8_t *msg, uint16_t attempts, uint8_t *chk)
{
    if (len == 0 || len > INFO_LEN) return INVALID_PARAMETERS;
    pthread_mutex_lock(&lock);
    channel_t *c = open_channel(ch);
    if (c) {
        msg_t sent = { 0, 0, ldu, lsu, len, {0}, checksum(ldu, lsu, len, msg), now_ms() };
        memcpy(sent.body, msg, len);
        *chk = sent.chk;
        notify(c->transmitter, ch, &sent);
        uint8_t frame[2 + INFO_LEN] = { ldu, lsu };
        memcpy(frame + 2, msg, len);
        answer(ch, frame, 2 + len);
    }
    pthread_mutex_unlock(&lock);
    return c ? OK : CHANNEL_CLOSE;
}

/* Takes the oldest queued message, waiting up to sleep_ms for one. */
static uint16_t take(int16_t ch, uint16_t sleep_ms, msg_t *out)
{
    for (int waited = 0;; waited = 1) {
        pthread_mutex_lock(&lock);
        channel_t *c = open_channel(ch);
        uint16_t res = !c ? CHANNEL_CLOSE : c->count ? OK : NO_MESSAGE_RECEIVED;
        if (res == OK) { *out = c->queue[c->head]; c->head = (c->head + 1) % c->size; c->count--; }
        pthread_mutex_unlock(&lock);
        if (res != NO_MESSAGE_RECEIVED || waited || sleep_ms == 0) return res;
        usleep(sleep_ms * 1000u);
    }
}

uint16_t GetMacsMessageEx(int16_t ch, uint16_t sleep_ms, uint8_t *hdr, uint8_t *ldu, uint8_t *lsu, uint8_t *len, uint8_t *msg, uint8_t *chk, double *ts)
{
    msg_t m;
    uint16_t res = take(ch, sleep_ms, &m);
    if (res == OK) {
        *hdr = m.hdr; *ldu = m.ldu; *lsu = m.lsu; *len = m.len; *chk = m.chk; *ts = m.ts;
        memcpy(msg, m.body, INFO_LEN);
    }
    return res;
}

uint16_t GetMacsMessage(int16_t ch, uint16_t sleep_ms, uint8_t *ldu, uint8_t *lsu, uint8_t *len, uint8_t *msg, double *ts)
{
    uint8_t hdr, chk;
    return GetMacsMessageEx(ch, sleep_ms, &hdr, ldu, lsu, len, msg, &chk, ts);
}

/* Empties the queue into records `stride` bytes apart. */
static uint16_t drain(int16_t ch, uint8_t *out, size_t stride, uint16_t *read, uint16_t *lost)
{
    pthread_mutex_lock(&lock);
    channel_t *c = open_channel(ch);
    uint16_t res = CHANNEL_CLOSE;
    *read = 0;
    if (c) {
        msg_t m;
        while (take(ch, 0, &m) == OK) memcpy(out + (size_t)(*read)++ * stride, &m, sizeof m);
        *lost = (uint16_t)c->lost;
        res = c->lost ? QUEUE_OVERRUN : *read ? QUEUE_RECEIVED : QUEUE_EMPTY;
        c->lost = 0;
    }
    pthread_mutex_unlock(&lock);
    return res;
}

uint16_t GetMacsMessagesQueue(int16_t ch, msg_t *msgs, uint16_t *read, uint16_t *lost) { return drain(ch, (uint8_t *)msgs, sizeof(msg_t), read, lost); }
uint16_t GetMacsMessagesQueueLV(int16_t ch, uint8_t *rows, uint16_t *read, uint16_t *lost) { return drain(ch, rows, LV_ROW, read, lost); }

/* Board protocol services: not known to this stand-in. */
uint16_t DMacsMachineConnection(int16_t ch, uint8_t ldu, uint8_t lsu, uint16_t t, uint16_t s, uint8_t *id) { return NOT_PERFORMED; }
uint16_t DMacsMemoryRead(int16_t ch, uint8_t ldu, uint8_t lsu, uint16_t t, uint16_t s, uint16_t a, uint8_t n, uint8_t *buf) { return NOT_PERFORMED; }
uint16_t DMacsMemoryWrite(int16_t ch, uint8_t ldu, uint8_t lsu, uint16_t t, uint16_t s, uint16_t a, uint8_t n, uint8_t *buf) { return NOT_PERFORMED; }
uint16_t DMacsDetectMaxReadBlockSize(int16_t ch, uint8_t ldu, uint8_t lsu, uint16_t t, uint16_t s, uint16_t a, uint8_t *n) { return NOT_PERFORMED; }
uint16_t DMacsDetectMaxWriteBlockSize(int16_t ch, uint8_t ldu, uint8_t lsu, uint16_t t, uint16_t s, uint16_t a, uint8_t *n) { return NOT_PERFORMED; }
uint16_t DMacsMultipleMemoryRead(int16_t ch, uint8_t ldu, uint8_t lsu, uint16_t t, uint16_t s, uint8_t nvar, uint8_t block,
                                 uint16_t *addr, uint8_t *size, uint8_t *bufs, uint8_t *blocks) { return NOT_PERFORMED; }
uint16_t Eject(int16_t ch) { return NOT_PERFORMED; }
