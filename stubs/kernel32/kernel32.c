/*
 * Replacement of Windows' GetPrivateProfileString and WritePrivateProfileString (kernel32) for Mono:
 * built into libkernel32.so beside each program that reads ini files, so DllImport("kernel32") finds it.
 * It reads and writes real ini files: [section] lines and key=value lines, names matched without case.
 * Backslashes in the file's path are taken as folder separators, as MONO_IOMAP does for managed code.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

static FILE *open_file(const char *path, const char *mode)
{
    char unix_path[4096];
    snprintf(unix_path, sizeof unix_path, "%s", path);
    for (char *c = unix_path; *c; c++)
        if (*c == '\\') *c = '/';
    return fopen(unix_path, mode);
}

/* Reads the whole file into lines; returns the count, 0 when the file is missing. */
static int read_lines(const char *path, char ***out)
{
    FILE *f = open_file(path, "rb");
    int n = 0, cap = 16;
    char **lines = malloc(cap * sizeof *lines), buf[4096];
    if (f) {
        while (fgets(buf, sizeof buf, f)) {
            buf[strcspn(buf, "\r\n")] = '\0';
            if (n == cap) lines = realloc(lines, (cap *= 2) * sizeof *lines);
            lines[n++] = strdup(buf);
        }
        fclose(f);
    }
    *out = lines;
    return n;
}

static int is_section(const char *line, const char *section)
{
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%s", line);
    char *t = trim(tmp);
    size_t len = strlen(t);
    if (len < 2 || t[0] != '[' || t[len - 1] != ']') return 0;
    t[len - 1] = '\0';
    return section == NULL || strcasecmp(trim(t + 1), section) == 0;
}

/* Returns the value part when the line sets key, else NULL. */
static char *key_value(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    if (!eq) return NULL;
    char name[4096];
    snprintf(name, sizeof name, "%.*s", (int)(eq - line), line);
    return strcasecmp(trim(name), key) == 0 ? eq + 1 : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char **lines;
    int n = read_lines(path, &lines), in = 0;
    const char *found = def ? def : "";
    char value[4096] = "";
    for (int i = 0; i < n; i++) {
        if (is_section(lines[i], NULL)) { in = is_section(lines[i], section); continue; }
        char *v = in ? key_value(lines[i], key) : NULL;
        if (v) { snprintf(value, sizeof value, "%s", trim(v)); found = value; break; }
    }
    int len = 0;
    if (size > 0) {
        snprintf(ret, size, "%s", found);
        len = (int)strlen(ret);
    }
    for (int i = 0; i < n; i++) free(lines[i]);
    free(lines);
    return len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char **lines;
    int n = read_lines(path, &lines), in = 0, sec_end = -1, done = 0;
    FILE *f = open_file(path, "wb");
    if (!f) return 0;
    for (int i = 0; i < n; i++) {
        if (is_section(lines[i], NULL)) {
            if (in && !done && val) { fprintf(f, "%s=%s\r\n", key, val); done = 1; }
            in = is_section(lines[i], section);
            if (in) sec_end = i;
            if (in && key == NULL) { done = 1; continue; }
        } else if (in && key == NULL) {
            continue;
        } else if (in && !done && key_value(lines[i], key)) {
            if (val) fprintf(f, "%s=%s\r\n", key, val);
            done = 1;
            continue;
        }
        fprintf(f, "%s\r\n", lines[i]);
    }
    if (!done && key && val) {
        if (sec_end < 0) fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, val);
    }
    fclose(f);
    for (int i = 0; i < n; i++) free(lines[i]);
    free(lines);
    return 1;
}
