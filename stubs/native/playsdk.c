/* Stand-in for the native player SDK (PlaySDK.dll), built as libPlaySDK.so: the renderer is not
   rebuilt. It connects to the media-server stand-in through libRtmpSDK.so and plays only a stream
   that is live there; it draws nothing. */
#include <stdio.h>
#include <string.h>

void *RtmpSDK_CreateConnInfo(void);
int RtmpSDK_ReleaseConnInfo(void *conn);
int RtmpSDK_Connect(void *conn, const char *url);
int RtmpSDK_CallTwoway(void *conn, char **params, int n, char *buf, int len);

static char last_error[512];

void *PlaySDK_Connect(const char *url, const char *user, const char *pswd, void *wnd)
{
    void *conn = RtmpSDK_CreateConnInfo();
    if (RtmpSDK_Connect(conn, url))
        return conn;
    snprintf(last_error, sizeof last_error, "cannot connect to %s", url);
    RtmpSDK_ReleaseConnInfo(conn);
    return NULL;
}

int PlaySDK_SetImageSize(void *conn, int width, int height)
{
    return 0;
}

int PlaySDK_SetAudio(void *conn, int on)
{
    return 0;
}

/* 1 while the stream is live, else 0 and the last error names it */
int PlaySDK_Play(void *conn, const char *stream)
{
    char reply[256], *params[] = { "play", (char *)stream };
    if (RtmpSDK_CallTwoway(conn, params, 2, reply, sizeof reply) == 0
        && strncmp(reply, "CallResult=RtmpSDK.Call.Success", 31) == 0)
        return 1;
    snprintf(last_error, sizeof last_error, "stream %s is not live", stream);
    return 0;
}

/* a copy, which the caller's marshaler frees */
char *PlaySDK_GetLastError(void)
{
    return strdup(last_error);
}

int PlaySDK_Stop(void *conn)
{
    return 0;
}
