/* Stands in for the native video fingerprint library (VisioForge_VideoFingerprinting.dll and its 64-bit build),
 * as 038's VFPAPI86/VFPAPI64 call it. Only the entry points that 038 uses are exported.
 *
 * A fingerprint here is one 8x8 grid of mean luma values (one byte a cell) per second of video: each frame given
 * to *_Process adds its grid to the second its time stamp falls in, and *_Build averages them (a second with no
 * frame repeats the one before). Differences are the sum of the 64 cell differences of a second (0..16320),
 * averaged over the compared seconds.
 *
 * Licence: the key that VFPAPI.VFPSetLicenseKey passes on while its trial is valid is accepted; with any other key,
 * or none, frames are refused, fingerprints come out empty and images compare as wholly different. */
#include <limits.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define GRID 8
#define CELLS (GRID * GRID)
#define MAX_DIFF (CELLS * 255)

typedef struct
{
    int seconds;          /* seconds the sums have room for */
    double *sum;          /* seconds * CELLS luma sums */
    int *frames;          /* frames added to each second */
    unsigned char *built; /* last built fingerprint */
} vfp_state;

static int licensed;

void VFPSetLicenseKey(const uint16_t *key)
{
    static const char trial[] = "YOUR-TRIAL-LICENSE-KEY";
    size_t i = 0;
    while (key != NULL && trial[i] != 0 && key[i] == (uint16_t)trial[i])
    {
        i++;
    }

    licensed = key != NULL && trial[i] == 0 && key[i] == 0;
}

/* Mean luma of each grid cell of an RGB24 (B, G, R) image with the given row stride. */
static void grid_of(const unsigned char *p, int w, int h, int stride, double *cells)
{
    for (int gy = 0; gy < GRID; gy++)
    {
        for (int gx = 0; gx < GRID; gx++)
        {
            int x0 = gx * w / GRID, x1 = (gx + 1) * w / GRID, y0 = gy * h / GRID, y1 = (gy + 1) * h / GRID;
            double sum = 0;
            int n = 0;
            for (int y = y0; y < y1; y++)
            {
                const unsigned char *row = p + (long)y * stride;
                for (int x = x0; x < x1; x++, n++)
                {
                    sum += 0.114 * row[x * 3] + 0.587 * row[x * 3 + 1] + 0.299 * row[x * 3 + 2];
                }
            }

            cells[gy * GRID + gx] = n > 0 ? sum / n : 0;
        }
    }
}

static void *state_new(int count)
{
    vfp_state *st = calloc(1, sizeof(vfp_state));
    st->seconds = count > 0 ? count : 1;
    st->sum = calloc((size_t)st->seconds * CELLS, sizeof(double));
    st->frames = calloc((size_t)st->seconds, sizeof(int));
    return st;
}

static void state_clear(vfp_state *st)
{
    if (st != NULL)
    {
        free(st->sum);
        free(st->frames);
        free(st->built);
        free(st);
    }
}

static int state_process(unsigned char *p, int w, int h, int s, double ms, vfp_state *st)
{
    if (!licensed || st == NULL || p == NULL || w < GRID || h < GRID || ms < 0)
    {
        return -1;
    }

    int second = (int)(ms / 1000);
    if (second >= st->seconds)
    {
        int grown = second * 2 + 1;
        st->sum = realloc(st->sum, (size_t)grown * CELLS * sizeof(double));
        st->frames = realloc(st->frames, (size_t)grown * sizeof(int));
        memset(st->sum + (size_t)st->seconds * CELLS, 0, (size_t)(grown - st->seconds) * CELLS * sizeof(double));
        memset(st->frames + st->seconds, 0, (size_t)(grown - st->seconds) * sizeof(int));
        st->seconds = grown;
    }

    double cells[CELLS];
    grid_of(p, w, h, s, cells);
    for (int i = 0; i < CELLS; i++)
    {
        st->sum[(size_t)second * CELLS + i] += cells[i];
    }

    st->frames[second]++;
    return 0;
}

static unsigned char *state_build(int *len, vfp_state *st)
{
    int n = 0;
    for (int i = 0; st != NULL && i < st->seconds; i++)
    {
        if (st->frames[i] > 0)
        {
            n = i + 1;
        }
    }

    *len = n * CELLS;
    if (st == NULL)
    {
        return NULL;
    }

    free(st->built);
    st->built = calloc((size_t)n * CELLS + 1, 1);
    for (int i = 0; i < n; i++)
    {
        for (int c = 0; c < CELLS; c++)
        {
            st->built[i * CELLS + c] = st->frames[i] > 0 ? (unsigned char)(st->sum[(size_t)i * CELLS + c] / st->frames[i] + 0.5)
                                                         : (i > 0 ? st->built[(i - 1) * CELLS + c] : 0);
        }
    }

    return st->built;
}

/* Mean difference of count seconds of a against b. */
static double seconds_diff(const unsigned char *a, const unsigned char *b, int count)
{
    long total = 0;
    for (int i = 0; i < count * CELLS; i++)
    {
        total += abs(a[i] - b[i]);
    }

    return (double)total / count;
}

void *VFPSearch_Init2(int count) { return state_new(count); }

void VFPSearch_Clear(void *st) { state_clear(st); }

int VFPSearch_Process(unsigned char *p, int w, int h, int s, double ms, void *st) { return state_process(p, w, h, s, ms, st); }

unsigned char *VFPSearch_Build(int *len, void *st) { return state_build(len, st); }

/* Looks for data1 (from second skip1 on) inside data2 (from second skip2 on). Returns the second of data2 where
 * the first match under maxDiff is best (the match may span a few seconds), or INT_MAX. */
int VFPSearch_Search(unsigned char *data1, int len1, int skip1, unsigned char *data2, int len2, int skip2, double *diff, int maxDiff)
{
    int needle = len1 / CELLS - (skip1 > 0 ? skip1 : 0);
    int first = skip2 > 0 ? skip2 : 0;
    int last = len2 / CELLS - needle;
    *diff = MAX_DIFF;
    if (needle <= 0)
    {
        return INT_MAX;
    }

    const unsigned char *query = data1 + (skip1 > 0 ? skip1 : 0) * CELLS;
    for (int pos = first; pos <= last; pos++)
    {
        double d = seconds_diff(query, data2 + pos * CELLS, needle);
        if (d < maxDiff)
        {
            double next;
            while (pos < last && (next = seconds_diff(query, data2 + (pos + 1) * CELLS, needle)) < d)
            {
                d = next;
                pos++;
            }

            *diff = d;
            return pos;
        }
    }

    return INT_MAX;
}

void *VFPCompare_Init2(int count) { return state_new(count); }

void VFPCompare_Clear(void *st) { state_clear(st); }

int VFPCompare_Process(unsigned char *p, int w, int h, int s, double ms, void *st) { return state_process(p, w, h, s, ms, st); }

unsigned char *VFPCompare_Build(int *len, void *st) { return state_build(len, st); }

/* Smallest mean difference of the overlapping seconds over the shifts -maxS..maxS; MAX_DIFF without overlap. */
double VFPCompare_Compare(unsigned char *data1, int len1, unsigned char *data2, int len2, int maxS)
{
    int n1 = len1 / CELLS, n2 = len2 / CELLS;
    double best = MAX_DIFF;
    for (int shift = -maxS; shift <= maxS; shift++)
    {
        int from = shift < 0 ? -shift : 0;
        int to = n2 - shift < n1 ? n2 - shift : n1;
        if (to > from)
        {
            double d = seconds_diff(data1 + from * CELLS, data2 + (from + shift) * CELLS, to - from);
            best = d < best ? d : best;
        }
    }

    return best;
}

/* Difference of the grids of two RGB24 images, rows padded to 4 bytes (any sizes). */
double VFPImageCompare_Compare(unsigned char *image1, int w1, int h1, unsigned char *image2, int w2, int h2)
{
    double a[CELLS], b[CELLS], total = 0;
    if (!licensed)
    {
        return MAX_DIFF;
    }

    grid_of(image1, w1, h1, (w1 * 3 + 3) & ~3, a);
    grid_of(image2, w2, h2, (w2 * 3 + 3) & ~3, b);
    for (int i = 0; i < CELLS; i++)
    {
        total += a[i] > b[i] ? a[i] - b[i] : b[i] - a[i];
    }

    return total;
}
