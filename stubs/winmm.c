/* Stand-in for Windows' winmm.dll wave-out device, built as libwinmm.dll.so: one device that takes each
   buffer at once, appending its bytes to the file that WAVEOUT_CAPTURE names when that is set. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define WHDR_DONE 0x1
#define WHDR_PREPARED 0x2
#define WHDR_INQUEUE 0x10
#define MMSYSERR_BADDEVICEID 2

typedef struct {
    char *lpData;
    uint32_t dwBufferLength;
    uint32_t dwBytesRecorded;
    uintptr_t dwUser;
    uint32_t dwFlags;
    uint32_t dwLoops;
    void *lpNext;
    uintptr_t reserved;
} WAVEHDR;

unsigned waveOutGetNumDevs(void) { return 1; }

/* WAVEOUTCAPS: two WORD ids and a DWORD version, then the product name in 32 chars. */
unsigned waveOutGetDevCaps(uintptr_t id, char *caps, unsigned size)
{
    if (id != 0) return MMSYSERR_BADDEVICEID;
    memset(caps, 0, size);
    strncpy(caps + 8, "Stand-in device", 31);
    return 0;
}

unsigned waveOutOpen(void **handle, uintptr_t id, const void *format, uintptr_t callback, uintptr_t instance, unsigned flags)
{
    if (id != 0 && id != (uintptr_t)-1) return MMSYSERR_BADDEVICEID; /* -1 is WAVE_MAPPER */
    *handle = (void *)1;
    return 0;
}

unsigned waveOutPrepareHeader(void *handle, WAVEHDR *header, unsigned size)
{
    header->dwFlags |= WHDR_PREPARED;
    return 0;
}

unsigned waveOutUnprepareHeader(void *handle, WAVEHDR *header, unsigned size)
{
    header->dwFlags &= ~WHDR_PREPARED;
    return 0;
}

unsigned waveOutWrite(void *handle, WAVEHDR *header, unsigned size)
{
    const char *path = getenv("WAVEOUT_CAPTURE");
    FILE *capture = path ? fopen(path, "ab") : NULL;
    if (capture) {
        fwrite(header->lpData, 1, header->dwBufferLength, capture);
        fclose(capture);
    }
    header->dwFlags = (header->dwFlags & ~WHDR_INQUEUE) | WHDR_DONE;
    return 0;
}

unsigned waveOutReset(void *handle) { return 0; }

unsigned waveOutClose(void *handle) { return 0; }
