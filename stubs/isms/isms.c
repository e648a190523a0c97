/*
 * Stand-in for the native video-platform SDK that TorriRa.InterfaceDef imports (libisms.so).
 * It is not the real SDK and draws no video: it serves a platform described in a text file
 * named by the environment variable ISMS_DATA, written from the calls in TorriRa's VideoCaps.
 *
 * Data file, one record per line, '#' starts a comment, '-' stands for an empty uuid, the name
 * is the rest of the line:
 *   user     <userName> <password>
 *   ctrlunit <uuid> <parentCtrlUnitUuid> <name>
 *   region   <uuid> <parentRegionUuid> <parentCtrlUnitUuid> <name>
 *   device   <uuid> <ctrlUnitUuid> <name>
 *   camera   <uuid> <deviceUuid> <regionUuid> <width> <height> <frameRate> <name>
 *   plan     <cameraUuid> <planUuid> <location>
 *   record   <cameraUuid> <startEpochSeconds> <endEpochSeconds>
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define UUID_LEN 64
#define NAME_LEN 128
#define MAX_HANDLES 4096

/* error codes reported by ISMS_GetLastError */
#define ERR_OK 0
#define ERR_NOT_INIT 1
#define ERR_LOGIN 2
#define ERR_NOT_LOGIN 3
#define ERR_PARAM 4
#define ERR_NOT_FOUND 5
#define ERR_HANDLE 6
#define ERR_NO_RECORD 13

/* layouts of TorriRa.StructDataDef */
typedef struct { int iPageNo; int iPageRows; } stPageReq;
typedef struct { int iPageNo; int iRealRows; int iTotalPage; long long iUpdateTime; } stPageRsp;
typedef struct { char szCtrlUnitUuid[UUID_LEN]; char szCtrlUnitName[NAME_LEN]; char szParentCtrlUnitUuid[UUID_LEN]; } stCtrlUnit;
typedef struct { char szRegionUuid[UUID_LEN]; char szRegionName[NAME_LEN]; char szParentRegionUuid[UUID_LEN];
                 char szParentCtrlUnitUuid[UUID_LEN]; } stRegion;
typedef struct { char szDeviceUuid[UUID_LEN]; char szDeviceName[NAME_LEN]; char szCtrlUnitUuid[UUID_LEN]; } stDevice;
typedef struct { char szCameraUuid[UUID_LEN]; char szCameraName[NAME_LEN]; char szDeviceUuid[UUID_LEN];
                 char szRegionUuid[UUID_LEN]; } stCamera;
typedef struct stRecPlan { char szRecPlanUuid[UUID_LEN]; int enLocation; struct stRecPlan *pNext; } stRecPlan;
typedef struct stRecSection { long long i64StartTime; long long i64EndTime; struct stRecSection *pNext; } stRecSection;
typedef struct { int iPicWidth; int iPicHeight; unsigned long long ui64FrameRate; } stVideoDetailInfo;

/* TorriRa.EnumDef values */
enum { TYPE_ERROR_STREAM = -1 };
enum { TRACE_ERROR = -1, TRACE_DEVICE = 0 };
enum { PLAY_TYPE_PREVIEW = 0, PLAY_TYPE_PLAYBACK = 1 };

typedef void (*PlayMsgCallBack)(int iPlayHandle, int iMsg, void *pUserData);

typedef struct { stCamera info; int width, height; unsigned long long fps; } camera_t;
typedef struct { int cam; char uuid[UUID_LEN]; int location; } plan_t;
typedef struct { int cam; long long start, end; } record_t;

enum { H_FREE, H_PREVIEW, H_QUERY, H_PLAYBACK };
typedef struct { int kind; int cam; int stream; } handle_t;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static __thread int g_lastError;
static int g_init, g_login;
static long long g_updateTime;
static char g_user[NAME_LEN], g_password[NAME_LEN];
static stCtrlUnit *g_units; static int g_nUnits;
static stRegion *g_regions; static int g_nRegions;
static stDevice *g_devices; static int g_nDevices;
static camera_t *g_cameras; static int g_nCameras;
static plan_t *g_plans; static int g_nPlans;
static record_t *g_records; static int g_nRecords;
static handle_t g_handles[MAX_HANDLES];

static int fail(int err) { g_lastError = err; return -1; }
static int ok(void) { g_lastError = ERR_OK; return 0; }

#define GROW(arr, n) (arr = realloc(arr, sizeof(*arr) * (n + 1)), memset(&arr[n], 0, sizeof(*arr)), &arr[n++])

static void copy_uuid(char *dst, const char *src)
{
    snprintf(dst, UUID_LEN, "%s", strcmp(src, "-") ? src : "");
}

static const char *rest_of_line(const char *line, int words)
{
    const char *p = line;
    while (words-- > 0)
    {
        while (*p == ' ' || *p == '\t') p++;
        while (*p && *p != ' ' && *p != '\t') p++;
    }
    while (*p == ' ' || *p == '\t') p++;
    return p;
}

static void free_data(void)
{
    free(g_units); free(g_regions); free(g_devices); free(g_cameras); free(g_plans); free(g_records);
    g_units = NULL; g_regions = NULL; g_devices = NULL; g_cameras = NULL; g_plans = NULL; g_records = NULL;
    g_nUnits = g_nRegions = g_nDevices = g_nCameras = g_nPlans = g_nRecords = 0;
    g_user[0] = g_password[0] = 0;
    memset(g_handles, 0, sizeof(g_handles));
}

static int find_camera(const char *uuid)
{
    for (int i = 0; uuid && i < g_nCameras; i++)
        if (!strcmp(g_cameras[i].info.szCameraUuid, uuid)) return i;
    return -1;
}

static int load_data(const char *path)
{
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f) return -1;
    char line[1024], kind[16], a[UUID_LEN], b[UUID_LEN], c[UUID_LEN];
    while (fgets(line, sizeof(line), f))
    {
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%15s", kind) != 1 || kind[0] == '#') continue;
        if (!strcmp(kind, "user"))
        {
            sscanf(line, "%*s %127s %127s", g_user, g_password);
        }
        else if (!strcmp(kind, "ctrlunit") && sscanf(line, "%*s %63s %63s", a, b) == 2)
        {
            stCtrlUnit *u = GROW(g_units, g_nUnits);
            copy_uuid(u->szCtrlUnitUuid, a); copy_uuid(u->szParentCtrlUnitUuid, b);
            snprintf(u->szCtrlUnitName, NAME_LEN, "%s", rest_of_line(line, 3));
        }
        else if (!strcmp(kind, "region") && sscanf(line, "%*s %63s %63s %63s", a, b, c) == 3)
        {
            stRegion *r = GROW(g_regions, g_nRegions);
            copy_uuid(r->szRegionUuid, a); copy_uuid(r->szParentRegionUuid, b); copy_uuid(r->szParentCtrlUnitUuid, c);
            snprintf(r->szRegionName, NAME_LEN, "%s", rest_of_line(line, 4));
        }
        else if (!strcmp(kind, "device") && sscanf(line, "%*s %63s %63s", a, b) == 2)
        {
            stDevice *d = GROW(g_devices, g_nDevices);
            copy_uuid(d->szDeviceUuid, a); copy_uuid(d->szCtrlUnitUuid, b);
            snprintf(d->szDeviceName, NAME_LEN, "%s", rest_of_line(line, 3));
        }
        else if (!strcmp(kind, "camera"))
        {
            int w, h; unsigned long long fps;
            if (sscanf(line, "%*s %63s %63s %63s %d %d %llu", a, b, c, &w, &h, &fps) != 6) continue;
            camera_t *cam = GROW(g_cameras, g_nCameras);
            copy_uuid(cam->info.szCameraUuid, a); copy_uuid(cam->info.szDeviceUuid, b); copy_uuid(cam->info.szRegionUuid, c);
            snprintf(cam->info.szCameraName, NAME_LEN, "%s", rest_of_line(line, 7));
            cam->width = w; cam->height = h; cam->fps = fps;
        }
        else if (!strcmp(kind, "plan"))
        {
            int loc;
            if (sscanf(line, "%*s %63s %63s %d", a, b, &loc) != 3 || find_camera(a) < 0) continue;
            plan_t *p = GROW(g_plans, g_nPlans);
            p->cam = find_camera(a); copy_uuid(p->uuid, b); p->location = loc;
        }
        else if (!strcmp(kind, "record"))
        {
            long long s, e;
            if (sscanf(line, "%*s %63s %lld %lld", a, &s, &e) != 3 || find_camera(a) < 0) continue;
            record_t *r = GROW(g_records, g_nRecords);
            r->cam = find_camera(a); r->start = s; r->end = e;
        }
    }
    fclose(f);
    return 0;
}

/* handles are handed out in turn, so a closed handle is not given again at once */
static int new_handle(int kind, int cam)
{
    static int next;
    for (int n = 0; n < MAX_HANDLES; n++)
    {
        int i = (next + n) % MAX_HANDLES;
        if (g_handles[i].kind != H_FREE) continue;
        memset(&g_handles[i], 0, sizeof(handle_t));
        g_handles[i].kind = kind; g_handles[i].cam = cam;
        next = i + 1;
        return i;
    }
    return -1;
}

static handle_t *get_handle(int h, int kind)
{
    return (h >= 0 && h < MAX_HANDLES && g_login && g_handles[h].kind == kind) ? &g_handles[h] : NULL;
}

typedef struct { PlayMsgCallBack fn; int handle; void *user; } msg_t;

static void *msg_thread(void *arg)
{
    msg_t *m = arg;
    m->fn(m->handle, 1, m->user);
    free(m);
    return NULL;
}

/* reports message 1 (play started) from a thread of its own */
static void report_started(PlayMsgCallBack fn, int handle, void *user)
{
    if (!fn) return;
    msg_t *m = malloc(sizeof(msg_t));
    m->fn = fn; m->handle = handle; m->user = user;
    pthread_t t;
    if (pthread_create(&t, NULL, msg_thread, m) == 0) pthread_detach(t); else free(m);
}

int ISMS_Init(void)
{
    pthread_mutex_lock(&g_lock);
    free_data();
    int r = load_data(getenv("ISMS_DATA"));
    g_init = (r == 0);
    g_login = 0;
    g_updateTime = time(NULL);
    pthread_mutex_unlock(&g_lock);
    return r == 0 ? ok() : fail(ERR_NOT_INIT);
}

int ISMS_Fini(void)
{
    pthread_mutex_lock(&g_lock);
    free_data();
    g_init = g_login = 0;
    pthread_mutex_unlock(&g_lock);
    return ok();
}

int ISMS_Login(const char *ip, int port, const char *user, const char *password)
{
    (void)ip; (void)port;
    pthread_mutex_lock(&g_lock);
    int r = !g_init ? fail(ERR_NOT_INIT)
          : (user && password && g_user[0] && !strcmp(user, g_user) && !strcmp(password, g_password)) ? ok()
          : fail(ERR_LOGIN);
    g_login = (r == 0);
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_Logout(void)
{
    pthread_mutex_lock(&g_lock);
    int r = g_login ? ok() : fail(ERR_NOT_LOGIN);
    g_login = 0;
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_GetLastError(void) { return g_lastError; }

int ISMS_StartListenEvent(void *fn, void *user) { (void)user; return !g_login ? fail(ERR_NOT_LOGIN) : fn ? ok() : fail(ERR_PARAM); }
int ISMS_StopListenEvent(void) { return g_login ? ok() : fail(ERR_NOT_LOGIN); }
int ISMS_StartListenResourceStatus(void *fn, void *user) { return ISMS_StartListenEvent(fn, user); }
int ISMS_StopListenResourceStatus(void) { return ISMS_StopListenEvent(); }

/* pages through one list: page numbers start at 1, a page past the end has no rows */
static int get_page(const void *list, int count, size_t size, stPageReq *req, stPageRsp *rsp, void *buffer)
{
    pthread_mutex_lock(&g_lock);
    int r;
    if (!g_login) r = fail(ERR_NOT_LOGIN);
    else if (!req || !rsp || !buffer || req->iPageNo < 1 || req->iPageRows < 1) r = fail(ERR_PARAM);
    else
    {
        int first = (req->iPageNo - 1) * req->iPageRows;
        int rows = count - first;
        if (rows > req->iPageRows) rows = req->iPageRows;
        if (rows < 0) rows = 0;
        if (rows > 0) memcpy(buffer, (const char *)list + first * size, rows * size);
        rsp->iPageNo = req->iPageNo;
        rsp->iRealRows = rows;
        rsp->iTotalPage = (count + req->iPageRows - 1) / req->iPageRows;
        rsp->iUpdateTime = g_updateTime;
        r = ok();
    }
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_GetCtrlUnitInfo(stPageReq *req, stPageRsp *rsp, void *buf) { return get_page(g_units, g_nUnits, sizeof(stCtrlUnit), req, rsp, buf); }
int ISMS_GetRegionInfo(stPageReq *req, stPageRsp *rsp, void *buf) { return get_page(g_regions, g_nRegions, sizeof(stRegion), req, rsp, buf); }
int ISMS_GetVideoDeviceInfo(stPageReq *req, stPageRsp *rsp, void *buf) { return get_page(g_devices, g_nDevices, sizeof(stDevice), req, rsp, buf); }

/* cameras are kept with their picture size, so the page is copied record by record */
int ISMS_GetCameraInfo(stPageReq *req, stPageRsp *rsp, void *buf)
{
    pthread_mutex_lock(&g_lock);
    stCamera *list = malloc(sizeof(stCamera) * (g_nCameras + 1));
    for (int i = 0; i < g_nCameras; i++) list[i] = g_cameras[i].info;
    int n = g_nCameras;
    pthread_mutex_unlock(&g_lock);
    int r = get_page(list, n, sizeof(stCamera), req, rsp, buf);
    free(list);
    return r;
}

int ISMS_GetCameraInfoByUuid(const char *uuid, stCamera *info)
{
    pthread_mutex_lock(&g_lock);
    int i = find_camera(uuid);
    int r = !g_login ? fail(ERR_NOT_LOGIN) : (i < 0 || !info) ? fail(ERR_NOT_FOUND) : (*info = g_cameras[i].info, ok());
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_GetVideoDeviceInfoByUuid(const char *uuid, stDevice *info)
{
    pthread_mutex_lock(&g_lock);
    int r = !g_login ? fail(ERR_NOT_LOGIN) : fail(ERR_NOT_FOUND);
    for (int i = 0; g_login && uuid && info && i < g_nDevices; i++)
        if (!strcmp(g_devices[i].szDeviceUuid, uuid)) { *info = g_devices[i]; r = ok(); break; }
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_StartPreviewEx(const char *uuid, void *hWnd, int streamType, void *fnStream, PlayMsgCallBack fnMsg,
                        void *fnDecoded, void *user)
{
    (void)hWnd; (void)fnStream; (void)fnDecoded;
    pthread_mutex_lock(&g_lock);
    int cam = find_camera(uuid), h = -1;
    if (!g_login) fail(ERR_NOT_LOGIN);
    else if (cam < 0) fail(ERR_NOT_FOUND);
    else if ((h = new_handle(H_PREVIEW, cam)) < 0) fail(ERR_HANDLE);
    else { g_handles[h].stream = streamType; ok(); }
    pthread_mutex_unlock(&g_lock);
    if (h >= 0) report_started(fnMsg, h, user);
    return h;
}

static int close_handle(int h, int kind)
{
    pthread_mutex_lock(&g_lock);
    handle_t *p = get_handle(h, kind);
    int r = p ? (p->kind = H_FREE, ok()) : fail(ERR_HANDLE);
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_StopPreview(int h) { return close_handle(h, H_PREVIEW); }
int ISMS_StopPlayback(int h) { return close_handle(h, H_PLAYBACK); }
int ISMS_CloseQueryRecord(int h) { return close_handle(h, H_QUERY); }

int ISMS_QueryRecordPlan(const char *uuid, stRecPlan **head)
{
    pthread_mutex_lock(&g_lock);
    int cam = find_camera(uuid), r;
    if (!g_login) r = fail(ERR_NOT_LOGIN);
    else if (cam < 0 || !head) r = fail(ERR_NOT_FOUND);
    else
    {
        stRecPlan **tail = head;
        *head = NULL;
        for (int i = 0; i < g_nPlans; i++)
        {
            if (g_plans[i].cam != cam) continue;
            stRecPlan *p = calloc(1, sizeof(stRecPlan));
            memcpy(p->szRecPlanUuid, g_plans[i].uuid, UUID_LEN);
            p->enLocation = g_plans[i].location;
            *tail = p; tail = &p->pNext;
        }
        r = ok();
    }
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_ReleaseRecordPlan(stRecPlan *head)
{
    while (head) { stRecPlan *next = head->pNext; free(head); head = next; }
    return ok();
}

int ISMS_ReleaseRecordSection(stRecSection *head)
{
    while (head) { stRecSection *next = head->pNext; free(head); head = next; }
    return 0;
}

/* returns a query handle over the segments that overlap [start, end), listed through *head */
int ISMS_QueryRecord(const char *uuid, int recordType, int location, long long start, long long end, stRecSection **head)
{
    (void)recordType; (void)location;
    pthread_mutex_lock(&g_lock);
    int cam = find_camera(uuid), h = -1;
    if (!g_login) fail(ERR_NOT_LOGIN);
    else if (cam < 0 || !head || start >= end) fail(cam < 0 ? ERR_NOT_FOUND : ERR_PARAM);
    else
    {
        stRecSection **tail = head;
        *head = NULL;
        for (int i = 0; i < g_nRecords; i++)
        {
            if (g_records[i].cam != cam || g_records[i].end <= start || g_records[i].start >= end) continue;
            stRecSection *s = calloc(1, sizeof(stRecSection));
            s->i64StartTime = g_records[i].start; s->i64EndTime = g_records[i].end;
            *tail = s; tail = &s->pNext;
        }
        if (!*head) fail(ERR_NO_RECORD);
        else if ((h = new_handle(H_QUERY, cam)) < 0) { fail(ERR_HANDLE); ISMS_ReleaseRecordSection(*head); *head = NULL; }
        else ok();
    }
    pthread_mutex_unlock(&g_lock);
    return h;
}

int ISMS_StartPlaybackEx(int qry, void *hWnd, void *fnStream, PlayMsgCallBack fnMsg, void *fnDecoded, void *user)
{
    (void)hWnd; (void)fnStream; (void)fnDecoded;
    pthread_mutex_lock(&g_lock);
    handle_t *q = get_handle(qry, H_QUERY);
    int h = -1;
    if (!q) fail(ERR_HANDLE);
    else if ((h = new_handle(H_PLAYBACK, q->cam)) < 0) fail(ERR_HANDLE);
    else ok();
    pthread_mutex_unlock(&g_lock);
    if (h >= 0) report_started(fnMsg, h, user);
    return h;
}

static int playback_ctrl(int h)
{
    pthread_mutex_lock(&g_lock);
    int r = get_handle(h, H_PLAYBACK) ? ok() : fail(ERR_HANDLE);
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_SetPlaybackSpeed(int h, int speed) { (void)speed; return playback_ctrl(h); }
int ISMS_SeekPlayback(int h, long long t) { (void)t; return playback_ctrl(h); }
int ISMS_PausePlayback(int h) { return playback_ctrl(h); }
int ISMS_ResumePlayback(int h) { return playback_ctrl(h); }

int ISMS_PtzControl(const char *uuid, int command, int action, int speed, int param)
{
    (void)command; (void)action; (void)speed; (void)param;
    pthread_mutex_lock(&g_lock);
    int r = !g_login ? fail(ERR_NOT_LOGIN) : find_camera(uuid) < 0 ? fail(ERR_NOT_FOUND) : ok();
    pthread_mutex_unlock(&g_lock);
    return r;
}

/* live preview or playback handle, or NULL */
static handle_t *live_handle(int h)
{
    handle_t *p = get_handle(h, H_PREVIEW);
    return p ? p : get_handle(h, H_PLAYBACK);
}

int ISMS_GetStreamTraceType(const char *uuid)
{
    pthread_mutex_lock(&g_lock);
    int r = !g_login ? (fail(ERR_NOT_LOGIN), TRACE_ERROR) : find_camera(uuid) < 0 ? (fail(ERR_NOT_FOUND), TRACE_ERROR)
          : (ok(), TRACE_DEVICE);
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_GetStreamType(int h)
{
    pthread_mutex_lock(&g_lock);
    handle_t *p = live_handle(h);
    int r = p ? (ok(), p->stream) : (fail(ERR_HANDLE), TYPE_ERROR_STREAM);
    pthread_mutex_unlock(&g_lock);
    return r;
}

int ISMS_GetVideoDetailInfo(int h, stVideoDetailInfo *info, int playType)
{
    pthread_mutex_lock(&g_lock);
    handle_t *p = get_handle(h, playType == PLAY_TYPE_PLAYBACK ? H_PLAYBACK : H_PREVIEW);
    int r = (!p || !info) ? fail(ERR_HANDLE) : ok();
    if (r == 0)
    {
        info->iPicWidth = g_cameras[p->cam].width;
        info->iPicHeight = g_cameras[p->cam].height;
        info->ui64FrameRate = g_cameras[p->cam].fps;
    }
    pthread_mutex_unlock(&g_lock);
    return r;
}
