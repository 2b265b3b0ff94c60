/*
 * Stands in for kernel32's profile-string calls that 009's IniFile declares (DllImport "kernel32"):
 * GetPrivateProfileString and WritePrivateProfileString, reading and writing a real INI file with the
 * Windows rules: sections and keys match without regard to case, names and values are trimmed (and a value's
 * surrounding quotes dropped), a missing key gives the default (none gives ""), at most size - 1 characters are
 * copied and their number returned; a null key deletes the section, a null value the key. New keys go after
 * the section's last line, new sections at the end of the file, lines end in CRLF. Returns are 64-bit, as the
 * code declares them. Strings come from Mono as UTF-8.
 *
 * Build (Linux, found by Mono beside Util.dll): gcc -shared -fPIC -O2 -o libkernel32.so kernel32.c
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { const char *s; size_t n; } span;

/* Where a section and key stand in the text: the section's header line, the end of its body, the key's line
   and the end of the section's last non-blank line (where a new key goes); -1 for what isn't there. */
typedef struct { long head, body_end, key, key_end, last; span value; } place;

static char *load(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *text;
    long n;
    *len = 0;
    if (!f)
        return calloc(1, 1);
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(n + 1);
    *len = fread(text, 1, n, f);
    text[*len] = 0;
    fclose(f);
    return text;
}

static span trim(const char *s, size_t n)
{
    while (n && isspace((unsigned char)*s)) { s++; n--; }
    while (n && isspace((unsigned char)s[n - 1])) n--;
    return (span){ s, n };
}

static int same(span a, const char *b)
{
    return a.n == strlen(b) && strncasecmp(a.s, b, a.n) == 0;
}

static place find(const char *text, size_t len, const char *section, const char *key)
{
    place p = { -1, -1, -1, -1, -1, { "", 0 } };
    size_t at = 0, end;
    int in = 0;
    for (; at < len; at = end) {
        const char *nl = memchr(text + at, '\n', len - at);
        span line;
        end = nl ? (size_t)(nl - text) + 1 : len;
        line = trim(text + at, end - at);
        if (line.n && line.s[0] == '[') {
            const char *close = memchr(line.s, ']', line.n);
            if (in)
                break;
            in = close && same(trim(line.s + 1, close - line.s - 1), section);
            if (in) {
                p.head = at;
                p.last = end;
            }
        } else if (in && line.n) {
            const char *eq = memchr(line.s, '=', line.n);
            p.last = end;
            if (eq && p.key < 0 && key && same(trim(line.s, eq - line.s), key)) {
                p.key = at;
                p.key_end = end;
                p.value = trim(eq + 1, line.s + line.n - eq - 1);
                if (p.value.n >= 2 && (p.value.s[0] == '"' || p.value.s[0] == '\'') && p.value.s[p.value.n - 1] == p.value.s[0])
                    p.value.s++, p.value.n -= 2;
            }
        }
    }
    if (p.head >= 0)
        p.body_end = at;
    return p;
}

int64_t GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int32_t size, const char *file)
{
    size_t len, n;
    char *text = load(file, &len);
    place p = find(text, len, section, key);
    span v = p.key >= 0 ? p.value : (span){ def ? def : "", def ? strlen(def) : 0 };
    if (p.key < 0)
        while (v.n && v.s[v.n - 1] == ' ') v.n--;
    n = 0;
    if (size > 0) {
        n = v.n < (size_t)size - 1 ? v.n : (size_t)size - 1;
        memcpy(buf, v.s, n);
        buf[n] = 0;
    }
    free(text);
    return n;
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    size_t len;
    char *text;
    place p;
    long cut, resume;
    FILE *f;
    if (!section)
        return 0;
    text = load(file, &len);
    p = find(text, len, section, key);
    if (!key)
        cut = p.head, resume = p.body_end;
    else if (p.key >= 0)
        cut = p.key, resume = p.key_end;
    else if (val)
        cut = resume = p.head >= 0 ? p.last : (long)len;
    else
        cut = -1;
    if (cut < 0) {
        free(text);
        return 1;
    }
    if (!(f = fopen(file, "wb"))) {
        free(text);
        return 0;
    }
    fwrite(text, 1, cut, f);
    if (key && val) {
        if (cut > 0 && text[cut - 1] != '\n')
            fputs("\r\n", f);
        if (p.head < 0)
            fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, val);
    }
    fwrite(text + resume, 1, len - resume, f);
    fclose(f);
    free(text);
    return 1;
}
