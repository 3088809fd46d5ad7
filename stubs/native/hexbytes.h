/*
 * Shared by the DaasComm.c and DirectMacs.c stand-ins: reads one side of a line of their data
 * files ("hex bytes = hex bytes", '#' starts a comment).
 */
#include <stdint.h>
#include <stdlib.h>

/* Reads hex bytes up to '=', '#' or the end of the line; returns their count, -1 on a bad token. */
static int parse_bytes(char **p, uint8_t *out, int max)
{
    int n = 0;
    for (;;) {
        while (**p == ' ' || **p == '\t') (*p)++;
        if (!**p || **p == '\n' || **p == '\r' || **p == '=' || **p == '#') return n;
        char *end;
        long v = strtol(*p, &end, 16);
        if (end == *p || v < 0 || v > 255 || n == max) return -1;
        out[n++] = (uint8_t)v;
        *p = end;
    }
}
