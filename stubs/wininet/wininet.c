/*
 * Stand-in for Windows' wininet.dll (not WinINet itself): the two cookie calls that
 * Veldedex.Tools.CookieManager makes, InternetSetCookie and InternetGetCookie, over a plain
 * cookie file instead of Internet Explorer's store. Mono hands the strings over as UTF-8.
 * The file is $WININET_COOKIES (default: wininet-cookies.txt in the current folder), one
 * cookie a line: "host<TAB>name<TAB>expiry (Unix seconds, 0 = session)<TAB>value".
 * Build: gcc -shared -fPIC -o libwininet.so wininet.c
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define MAX_COOKIES 256
#define LINE 8192

typedef struct { char host[256], name[256]; long long expiry; char value[4096]; } cookie_t;

static const char *store_path(void)
{
    const char *p = getenv("WININET_COOKIES");
    return p && *p ? p : "wininet-cookies.txt";
}

/* the host of "scheme://host[:port]/path" */
static int url_host(const char *url, char *host, size_t size)
{
    const char *s = strstr(url, "://"), *e;
    if (!s) return 0;
    s += 3;
    e = s + strcspn(s, ":/?#");
    if (e == s || (size_t)(e - s) >= size) return 0;
    memcpy(host, s, e - s);
    host[e - s] = 0;
    return 1;
}

static int load(cookie_t *c)
{
    FILE *f = fopen(store_path(), "r");
    char line[LINE], *host, *name, *expiry, *value;
    int n = 0;
    if (!f) return 0;
    while (n < MAX_COOKIES && fgets(line, sizeof line, f))
    {
        line[strcspn(line, "\r\n")] = 0;
        host = strtok(line, "\t");
        name = strtok(NULL, "\t");
        expiry = strtok(NULL, "\t");
        value = strtok(NULL, "");
        if (!expiry) continue;
        snprintf(c[n].host, sizeof c[n].host, "%s", host);
        snprintf(c[n].name, sizeof c[n].name, "%s", name);
        c[n].expiry = atoll(expiry);
        snprintf(c[n].value, sizeof c[n].value, "%s", value ? value : "");
        n++;
    }
    fclose(f);
    return n;
}

static int save(const cookie_t *c, int n)
{
    FILE *f = fopen(store_path(), "w");
    int i;
    if (!f) return 0;
    for (i = 0; i < n; i++)
        fprintf(f, "%s\t%s\t%lld\t%s\n", c[i].host, c[i].name, c[i].expiry, c[i].value);
    return fclose(f) == 0;
}

static int expired(const cookie_t *c) { return c->expiry != 0 && c->expiry <= (long long)time(NULL); }

/* data is "value; attribute; expires=ddd, dd MMM yyyy HH:mm:ss GMT;": the value is kept, and
   an expiry date in the past deletes the cookie, as it does in WinINet */
int InternetSetCookie(const char *url, const char *name, const char *data)
{
    static cookie_t c[MAX_COOKIES];
    char host[256];
    const char *exp;
    struct tm tm;
    long long expiry = 0;
    int n, i, len;

    if (!url || !name || !*name || !data || !url_host(url, host, sizeof host)) return 0;
    len = (int)strcspn(data, ";");
    if (len >= 4096) return 0;
    if ((exp = strcasestr(data, "expires=")) != NULL)
    {
        memset(&tm, 0, sizeof tm);
        if (strptime(exp + 8, "%a, %d %b %Y %H:%M:%S", &tm)) expiry = (long long)timegm(&tm);
    }
    n = load(c);
    for (i = 0; i < n && !(strcasecmp(c[i].host, host) == 0 && strcmp(c[i].name, name) == 0); i++);
    if (i == n)
    {
        if (n == MAX_COOKIES) return 0;
        n++;
    }
    snprintf(c[i].host, sizeof c[i].host, "%s", host);
    snprintf(c[i].name, sizeof c[i].name, "%s", name);
    memcpy(c[i].value, data, len);
    c[i].value[len] = 0;
    c[i].expiry = expiry;
    if (expired(&c[i])) c[i] = c[--n];
    return save(c, n);
}

/* writes "a=1; b=2" for the url's host into data; size is in characters, terminator included,
   and gets the size needed when data is too small */
int InternetGetCookie(const char *url, const char *name, char *data, unsigned int *size)
{
    static cookie_t c[MAX_COOKIES];
    static char out[MAX_COOKIES * 64 + LINE];
    char host[256];
    int n, i;
    size_t len = 0, need;

    if (!url || !size || !url_host(url, host, sizeof host)) return 0;
    n = load(c);
    out[0] = 0;
    for (i = 0; i < n; i++)
    {
        if (expired(&c[i]) || strcasecmp(c[i].host, host) != 0 || (name && strcmp(c[i].name, name) != 0)) continue;
        len += snprintf(out + len, sizeof out - len, "%s%s=%s", len ? "; " : "", c[i].name, c[i].value);
        if (len >= sizeof out) return 0;
    }
    if (len == 0) return 0;
    need = len + 1;
    if (!data || *size < need)
    {
        *size = (unsigned int)need;
        return 0;
    }
    memcpy(data, out, need);
    *size = (unsigned int)len;
    return 1;
}
