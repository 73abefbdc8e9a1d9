/* Stands in for the Windows profile API of kernel32 (GetPrivateProfileString,
   GetPrivateProfileInt), which Mono does not have: reads one key of one section of an INI file.
   Section and key names compare case-insensitively; backslashes in the path become slashes. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static int lookup(const char *app, const char *key, char *out, int size, const char *file)
{
    char path[4096], line[4096], *s, *e;
    int in = 0, found = 0;
    FILE *f;
    snprintf(path, sizeof path, "%s", file ? file : "");
    for (s = path; *s; s++) if (*s == '\\') *s = '/';
    if (!app || !key || !(f = fopen(path, "r"))) return 0;
    while (!found && fgets(line, sizeof line, f))
    {
        s = trim(line);
        if (*s == '[')
        {
            if ((e = strchr(s, ']'))) *e = 0;
            in = strcasecmp(trim(s + 1), app) == 0;
        }
        else if (in && (e = strchr(s, '=')))
        {
            *e = 0;
            if (strcasecmp(trim(s), key) == 0)
            {
                snprintf(out, size, "%s", trim(e + 1));
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, int size, const char *file)
{
    if (size <= 0) return 0;
    if (!lookup(app, key, ret, size, file)) snprintf(ret, size, "%s", def ? def : "");
    return (int)strlen(ret);
}

int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
    char buf[64];
    return lookup(app, key, buf, sizeof buf, file) ? atoi(buf) : def;
}
