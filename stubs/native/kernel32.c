/* Stand-in for the Windows kernel32 calls that the module makes (INI files, AttachConsole),
   built into libkernel32.so for Mono. INI rules as on Windows: section and key names match
   without regard to case, the default comes back when a key is missing, a value longer than the
   buffer is cut, a write creates the file or updates the key in place, a NULL value deletes the
   key and a NULL key the whole section, and a backslash in the path is a folder separator. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *unix_path(const char *path)
{
    char *copy = strdup(path), *c;
    for (c = copy; *c; c++)
        if (*c == '\\')
            *c = '/';
    return copy;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* The section name of a "[name]" line, or NULL for any other line (the line is changed). */
static char *section_of(char *line)
{
    char *s = trim(line), *close;
    if (*s != '[' || !(close = strchr(s, ']')))
        return NULL;
    *close = '\0';
    return trim(s + 1);
}

/* The value of a "key=value" line for this key, or NULL (the line is changed). */
static char *value_of(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    if (!eq)
        return NULL;
    *eq = '\0';
    return strcasecmp(trim(line), key) == 0 ? trim(eq + 1) : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *path)
{
    char line[4096], copy[4096], *name, *value;
    const char *result = def ? def : "";
    int in_section = 0;
    char *file_name = unix_path(path);
    FILE *file = fopen(file_name, "r");
    free(file_name);
    if (file) {
        while (fgets(line, sizeof line, file)) {
            strcpy(copy, line);
            if ((name = section_of(copy))) {
                in_section = strcasecmp(name, section) == 0;
            } else if (in_section && (value = value_of(line, key))) {
                result = value;
                break;
            }
        }
    }
    if (size > 0) {
        strncpy(buffer, result, size - 1);
        buffer[size - 1] = '\0';
    }
    if (file)
        fclose(file);
    return size > 0 ? (int)strlen(buffer) : 0;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *path)
{
    char line[4096], copy[4096], *name, *text = NULL;
    size_t length = 0;
    int in_section = 0, section_seen = 0, written = 0;
    char *file_name = unix_path(path);
    FILE *file = fopen(file_name, "r");
    FILE *out = open_memstream(&text, &length);
    if (file) {
        while (fgets(line, sizeof line, file)) {
            strcpy(copy, line);
            if ((name = section_of(copy))) {
                if (in_section && !written && key && value) {
                    fprintf(out, "%s=%s\n", key, value);
                    written = 1;
                }
                in_section = strcasecmp(name, section) == 0;
                section_seen |= in_section;
                if (in_section && !key)
                    continue;
            } else if (in_section && !key) {
                continue;
            } else if (in_section && !written) {
                strcpy(copy, line);
                if (value_of(copy, key)) {
                    if (value)
                        fprintf(out, "%s=%s\n", key, value);
                    written = 1;
                    continue;
                }
            }
            fputs(line, out);
            if (line[0] && line[strlen(line) - 1] != '\n')
                fputc('\n', out);
        }
        fclose(file);
    }
    if (!written && key && value) {
        if (!section_seen)
            fprintf(out, "[%s]\n", section);
        fprintf(out, "%s=%s\n", key, value);
    }
    fclose(out);
    file = fopen(file_name, "w");
    free(file_name);
    if (file) {
        fwrite(text, 1, length, file);
        fclose(file);
    }
    free(text);
    return file != NULL;
}

int AttachConsole(int process_id)
{
    (void)process_id;
    return 1;
}
