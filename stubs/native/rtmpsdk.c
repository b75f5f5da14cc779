/* Stand-in for the native RTMP client SDK (RtmpSDK.dll), built as libRtmpSDK.so: it talks to the
   media-server stand-in (stubs/MediaServer) in their own format, one request or reply a line,
   fields split by tabs. Only the exports that the code calls. */
#include <errno.h>
#include <netdb.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <unistd.h>

typedef struct {
    int fd;
} ConnInfo;

void *RtmpSDK_CreateConnInfo(void)
{
    ConnInfo *c = malloc(sizeof *c);
    c->fd = -1;
    return c;
}

int RtmpSDK_ReleaseConnInfo(ConnInfo *c)
{
    if (c->fd >= 0)
        close(c->fd);
    free(c);
    return 0;
}

static int send_line(ConnInfo *c, const char *verb, char **fields, int n)
{
    size_t len = strlen(verb) + 2;
    for (int i = 0; i < n; i++)
        len += strlen(fields[i]) + 1;
    char *line = malloc(len), *p = line + sprintf(line, "%s", verb);
    for (int i = 0; i < n; i++)
        p += sprintf(p, "\t%s", fields[i]);
    *p++ = '\n';
    ssize_t k = -1;
    if (c->fd >= 0)
        while ((k = send(c->fd, line, p - line, MSG_NOSIGNAL)) < 0 && errno == EINTR)
            ;
    int ok = k == p - line;
    free(line);
    return ok ? 0 : -1;
}

static int read_line(ConnInfo *c, char *buf, int len)
{
    int n = 0;
    ssize_t k;
    char ch;
    /* Mono's signals to its threads interrupt a call with a timeout */
    while ((k = recv(c->fd, &ch, 1, 0)) == 1 || (k < 0 && errno == EINTR)) {
        if (k < 0)
            continue;
        if (ch == '\n') {
            buf[n] = 0;
            return n;
        }
        if (n < len - 1)
            buf[n++] = ch;
    }
    buf[0] = 0;
    return -1;
}

/* connect's result, or where it was interrupted, what the connection came to */
static int connected(int fd, int rc)
{
    struct pollfd p = { fd, POLLOUT, 0 };
    int err = 0;
    socklen_t len = sizeof err;
    if (rc == 0 || errno != EINTR)
        return rc == 0;
    while ((rc = poll(&p, 1, 3000)) < 0 && errno == EINTR)
        ;
    return rc == 1 && getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &len) == 0 && err == 0;
}

/* url: rtmp://host[:port]/app[/instance]; login: NULL, or user and password for the admin service */
static int open_conn(ConnInfo *c, const char *url, const char *user, const char *pswd)
{
    char host[256], app[256] = "", port[16] = "1935", reply[64];
    if (sscanf(url, "rtmp://%255[^:/]:%15[0-9]/%255[^/]", host, port, app) < 2
        && sscanf(url, "rtmp://%255[^:/]/%255[^/]", host, app) < 1)
        return 0;
    struct addrinfo hints = { .ai_family = AF_INET, .ai_socktype = SOCK_STREAM }, *ai;
    if (getaddrinfo(host, port, &hints, &ai) != 0)
        return 0;
    c->fd = socket(AF_INET, SOCK_STREAM, 0);
    struct timeval tv = { 3, 0 };
    setsockopt(c->fd, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    setsockopt(c->fd, SOL_SOCKET, SO_SNDTIMEO, &tv, sizeof tv);
    int ok = connected(c->fd, connect(c->fd, ai->ai_addr, ai->ai_addrlen));
    freeaddrinfo(ai);
    char *login[] = { app, (char *)user, (char *)pswd };
    if (ok)
        ok = send_line(c, user ? "admin" : "connect", login, user ? 3 : 1) == 0
            && read_line(c, reply, sizeof reply) >= 0 && strcmp(reply, "ok") == 0;
    if (!ok) {
        close(c->fd);
        c->fd = -1;
    }
    return ok;
}

int RtmpSDK_Connect(ConnInfo *c, const char *url)
{
    return open_conn(c, url, NULL, NULL);
}

int RtmpSDK_ConnectAdmin(ConnInfo *c, const char *url, const char *user, const char *pswd)
{
    return open_conn(c, url, user ? user : "", pswd ? pswd : "");
}

int RtmpSDK_CallServer(ConnInfo *c, char **params, int n)
{
    return send_line(c, "call", params, n);
}

/* the server's reply into buf; 0, or -1 when the call fails */
int RtmpSDK_CallTwoway(ConnInfo *c, char **params, int n, char *buf, int len)
{
    buf[0] = 0;
    if (send_line(c, "call2", params, n) != 0)
        return -1;
    return read_line(c, buf, len) < 0 ? -1 : 0;
}
