/*
 * Stand-in for the INI-file ("private profile") functions of the Windows kernel32 library, which
 * Mono does not have. Built into libkernel32.so beside the program, it answers
 * DllImport("kernel32") and reads and writes the INI file for real: sections and keys match
 * without regard to case, a missing key gives the default, a write replaces the key, adds it to
 * its section, or adds the section, and creates the file.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The whole file as one string (empty when it does not exist). */
static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    long len = 0;
    char *text;
    if (f) {
        fseek(f, 0, SEEK_END);
        len = ftell(f);
        fseek(f, 0, SEEK_SET);
    }
    text = calloc(len + 1, 1);
    if (f) {
        len = (long)fread(text, 1, len, f);
        text[len] = '\0';
        fclose(f);
    }
    return text;
}

/* Bounds of a line with blanks and the line end cut off. */
static void trim(const char **start, const char **end)
{
    while (*start < *end && isspace((unsigned char)**start)) (*start)++;
    while (*end > *start && isspace((unsigned char)(*end)[-1])) (*end)--;
}

static int equal(const char *a, const char *a_end, const char *b)
{
    size_t n = (size_t)(a_end - a);
    return strlen(b) == n && strncasecmp(a, b, n) == 0;
}

/*
 * Finds section/key. Sets *section_end to the end of the section's last line (NULL when the
 * section is missing); returns the start of the key's line and sets *value, *value_end, *line_end
 * (NULL when the key is missing).
 */
static const char *find(const char *text, const char *section, const char *key, const char **section_end,
                        const char **value, const char **value_end, const char **line_end)
{
    int in_section = 0;
    const char *line = text;
    *section_end = NULL;
    while (*line) {
        const char *next = strchr(line, '\n');
        const char *end = next ? next : line + strlen(line);
        const char *s = line, *e = end;
        trim(&s, &e);
        if (s < e && *s == '[') {
            const char *close = memchr(s, ']', (size_t)(e - s));
            const char *n = s + 1, *ne = close ? close : e;
            trim(&n, &ne);
            in_section = equal(n, ne, section);
            if (in_section) *section_end = next ? next + 1 : end;
        } else if (in_section) {
            const char *eq = memchr(s, '=', (size_t)(e - s));
            if (s < e) *section_end = next ? next + 1 : end;
            if (eq && *s != ';') {
                const char *k = s, *ke = eq;
                trim(&k, &ke);
                if (equal(k, ke, key)) {
                    *value = eq + 1;
                    *value_end = e;
                    trim(value, value_end);
                    *line_end = next ? next + 1 : end;
                    return line;
                }
            }
        }
        line = next ? next + 1 : end;
    }
    return NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char *text = read_file(path);
    const char *section_end, *value = def ? def : "", *value_end, *line_end;
    size_t n;
    if (find(text, section, key, &section_end, &value, &value_end, &line_end) == NULL) {
        value_end = value + strlen(value);
    }
    n = (size_t)(value_end - value);
    if (size <= 0) {
        free(text);
        return 0;
    }
    if (n > (size_t)size - 1) n = (size_t)size - 1;
    memcpy(ret, value, n);
    ret[n] = '\0';
    free(text);
    return (int)n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char *text = read_file(path);
    const char *section_end, *v, *ve, *line_end;
    const char *line = find(text, section, key, &section_end, &v, &ve, &line_end);
    FILE *f = fopen(path, "wb");
    if (!f) {
        free(text);
        return 0;
    }
    if (line) {
        fwrite(text, 1, (size_t)(line - text), f);
        fprintf(f, "%s=%s\n", key, value);
        fputs(line_end, f);
    } else if (section_end) {
        fwrite(text, 1, (size_t)(section_end - text), f);
        if (section_end > text && section_end[-1] != '\n') fputc('\n', f);
        fprintf(f, "%s=%s\n", key, value);
        fputs(section_end, f);
    } else {
        fputs(text, f);
        if (*text && text[strlen(text) - 1] != '\n') fputc('\n', f);
        fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    }
    fclose(f);
    free(text);
    return 1;
}
