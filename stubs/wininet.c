/*
 * Stand-in for WinINet's cookie functions (wininet.dll), which only Windows has. It keeps a
 * cookie jar in the process: a cookie is stored for the host of the URL it is set for; a cookie
 * set without an expiry date is a session cookie and is dropped when the browser session ends
 * (option 42). An HttpOnly cookie is only returned when the HttpOnly flag is asked for, as the
 * browser's own cookies are. Strings are UTF-8, as Mono passes them for the default character set.
 * Built by stubs/Stubs.csproj with gcc as libwininet.so, where Mono looks for wininet.dll.
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define INTERNET_OPTION_END_BROWSER_SESSION 42
#define INTERNET_COOKIE_HTTPONLY 0x2000

struct cookie {
    char *host;
    char *name;
    char *value;
    int session;
    int httponly;
    struct cookie *next;
};

static struct cookie *jar;

/* Copies the host of "scheme://host[:port]/path" into a new string, lower-cased. */
static char *host_of(const char *url)
{
    const char *start = strstr(url, "://");
    start = start ? start + 3 : url;
    size_t length = strcspn(start, ":/?#");
    char *host = strndup(start, length);
    for (char *c = host; *c; c++) {
        if (*c >= 'A' && *c <= 'Z') {
            *c += 'a' - 'A';
        }
    }
    return host;
}

static void drop(struct cookie **link)
{
    struct cookie *gone = *link;
    *link = gone->next;
    free(gone->host);
    free(gone->name);
    free(gone->value);
    free(gone);
}

/* Stores name=data for the URL's host; data may carry attributes after ';': an expires
 * attribute makes the cookie outlive the session, an HttpOnly one hides it from plain queries.
 * Without a name, data starts with name=. */
int InternetSetCookie(const char *url, const char *name, const char *data)
{
    if (url == NULL || data == NULL) {
        return 0;
    }
    char *pair = NULL;
    const char *value = data;
    if (name == NULL || *name == '\0') {
        const char *equals = strchr(data, '=');
        if (equals == NULL) {
            return 0;
        }
        pair = strndup(data, equals - data);
        name = pair;
        value = equals + 1;
    }
    char *host = host_of(url);
    if (*host == '\0') {
        free(host);
        free(pair);
        return 0;
    }
    for (struct cookie **link = &jar; *link; link = &(*link)->next) {
        if (strcmp((*link)->host, host) == 0 && strcmp((*link)->name, name) == 0) {
            drop(link);
            break;
        }
    }
    struct cookie *added = calloc(1, sizeof *added);
    added->host = host;
    added->name = strdup(name);
    added->value = strndup(value, strcspn(value, ";"));
    added->session = 1;
    for (const char *attribute = strchr(value, ';'); attribute; attribute = strchr(attribute + 1, ';')) {
        const char *text = attribute + 1 + strspn(attribute + 1, " ");
        if (strncasecmp(text, "expires=", 8) == 0) {
            added->session = 0;
        } else if (strncasecmp(text, "httponly", 8) == 0) {
            added->httponly = 1;
        }
    }
    added->next = jar;
    jar = added;
    free(pair);
    return 1;
}

/* Whether a query for the host (and name, when given) with these flags returns the cookie. */
static int returned(const struct cookie *c, const char *host, const char *name, int flags)
{
    return strcmp(c->host, host) == 0 && (name == NULL || strcmp(c->name, name) == 0) &&
           (!c->httponly || (flags & INTERNET_COOKIE_HTTPONLY));
}

/* Writes "name=value; name=value" of the URL's host (only the named cookie when a name is
 * given). When the buffer is missing or smaller than the text and its terminating zero, it
 * fails and sets *size to the size needed; with no cookie it fails and leaves *size alone. */
int InternetGetCookieEx(const char *url, const char *name, char *data, int *size, int flags, void *reserved)
{
    (void)reserved;
    if (url == NULL || size == NULL) {
        return 0;
    }
    char *host = host_of(url);
    size_t needed = 0;
    for (struct cookie *c = jar; c; c = c->next) {
        if (returned(c, host, name, flags)) {
            needed += strlen(c->name) + 1 + strlen(c->value) + 2;
        }
    }
    if (needed == 0) {
        free(host);
        return 0;
    }
    needed -= 1; /* the last "; " becomes the terminating zero */
    if (data == NULL || *size < (int)needed) {
        *size = (int)needed;
        free(host);
        return 0;
    }
    data[0] = '\0';
    for (struct cookie *c = jar; c; c = c->next) {
        if (returned(c, host, name, flags)) {
            if (data[0] != '\0') {
                strcat(data, "; ");
            }
            strcat(data, c->name);
            strcat(data, "=");
            strcat(data, c->value);
        }
    }
    *size = (int)needed;
    free(host);
    return 1;
}

int InternetGetCookie(const char *url, const char *name, char *data, int *size)
{
    return InternetGetCookieEx(url, name, data, size, 0, NULL);
}

/* Only ending the browser session is known: it drops the session cookies. */
int InternetSetOption(void *internet, int option, void *buffer, int length)
{
    (void)internet;
    (void)buffer;
    (void)length;
    if (option != INTERNET_OPTION_END_BROWSER_SESSION) {
        return 0;
    }
    for (struct cookie **link = &jar; *link;) {
        if ((*link)->session) {
            drop(link);
        } else {
            link = &(*link)->next;
        }
    }
    return 1;
}
