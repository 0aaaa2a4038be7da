/*
 * Stand-in for the Windows API calls Disk Scrubber makes, for running under Mono on Linux.
 * The exe's config maps shell32.dll, user32.dll, gdi32.dll and kernel32.dll to this library.
 * It stands in for three things:
 *
 * - The shell (shell32 SHGetFileInfo): the drive icon is blank (transparent), 16 or 32 pixels.
 *   Under Mono an HICON is a GDI+ image, so it is made with libgdiplus; user32 DestroyIcon frees it.
 * - The volume device (kernel32 CreateFile, DeviceIoControl, CloseHandle): CreateFile on
 *   "\\.\<volume>" opens the directory <volume>, and FSCTL_GET_VOLUME_BITMAP gives a bitmap of
 *   the volume's blocks, one cluster per block, from statvfs. statvfs only counts blocks, so the
 *   (total - free) blocks in use are put first, clusters 0 to used-1, and the rest are free.
 *   Failures set errno to the Windows error code, and Mono's SetLastError reads errno.
 * - The window renderer (user32 GetDC, ReleaseDC, UpdateLayeredWindow; gdi32 CreateCompatibleDC,
 *   SelectObject, DeleteObject, DeleteDC): the calls succeed and draw nothing. DeleteObject
 *   leaves the object alone.
 *
 * Build: gcc -shared -fPIC -O2 -Wall -o libwinapi.so winapi.c -lgdiplus
 */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/statvfs.h>
#include <unistd.h>

/* Windows error codes */
#define ERROR_INVALID_FUNCTION    1
#define ERROR_FILE_NOT_FOUND      2
#define ERROR_ACCESS_DENIED       5
#define ERROR_INVALID_HANDLE      6
#define ERROR_GEN_FAILURE         31
#define ERROR_INVALID_PARAMETER   87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_MORE_DATA           234

#define FSCTL_GET_VOLUME_BITMAP   0x9006F
#define INVALID_HANDLE_VALUE      ((intptr_t)-1)

/* ---- shell32 ---- */

/* libgdiplus */
struct gdiplus_startup_input { uint32_t version; void *debug_callback; int no_thread, no_codecs; };
extern int GdiplusStartup(uintptr_t *token, const struct gdiplus_startup_input *input, void *output);
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format,
                                     unsigned char *scan0, void **bitmap);
extern int GdipDisposeImage(void *image);
#define GdiplusNotInitialized 18
#define PixelFormat32bppARGB 0x26200A
#define SHGFI_ICON      0x100
#define SHGFI_SMALLICON 0x1

/* SHFILEINFO as the program declares it: it starts with the icon handle. */
struct shfileinfo { void *hIcon; };

intptr_t SHGetFileInfo(const char *path, unsigned attributes, struct shfileinfo *info,
                       unsigned size, unsigned flags)
{
    int pixels = (flags & SHGFI_SMALLICON) ? 16 : 32;
    void *bitmap = NULL;
    int status;

    (void)path; (void)attributes;
    if (!(flags & SHGFI_ICON) || info == NULL || size < sizeof(void *))
        return 0;
    status = GdipCreateBitmapFromScan0(pixels, pixels, 0, PixelFormat32bppARGB, NULL, &bitmap);
    if (status == GdiplusNotInitialized) {  /* called before System.Drawing started GDI+ */
        struct gdiplus_startup_input input = { 1, NULL, 0, 0 };
        uintptr_t token;
        if (GdiplusStartup(&token, &input, NULL) == 0)
            status = GdipCreateBitmapFromScan0(pixels, pixels, 0, PixelFormat32bppARGB, NULL, &bitmap);
    }
    if (status != 0)
        return 0;
    info->hIcon = bitmap;
    return 1;
}

int DestroyIcon(void *icon)
{
    return icon != NULL && GdipDisposeImage(icon) == 0;
}

/* ---- kernel32: a handle is the descriptor of the opened volume ---- */

intptr_t CreateFile(const char *name, unsigned access, unsigned share, void *security,
                    unsigned disposition, unsigned flags, void *template_file)
{
    int fd;

    (void)access; (void)share; (void)security; (void)disposition; (void)flags; (void)template_file;
    if (name == NULL) {
        errno = ERROR_INVALID_PARAMETER;
        return INVALID_HANDLE_VALUE;
    }
    if (strncmp(name, "\\\\.\\", 4) == 0)
        name += 4;
    fd = open(name, O_RDONLY | O_CLOEXEC);
    if (fd < 0) {
        errno = errno == ENOENT || errno == ENOTDIR ? ERROR_FILE_NOT_FOUND
              : errno == EACCES ? ERROR_ACCESS_DENIED : ERROR_GEN_FAILURE;
        return INVALID_HANDLE_VALUE;
    }
    errno = 0;
    return fd;
}

int CloseHandle(intptr_t handle)
{
    if (handle < 0 || handle > INT32_MAX || close((int)handle) != 0) {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    errno = 0;
    return 1;
}

/* Output: int64 StartingLcn, int64 BitmapSize (clusters from StartingLcn to the end), then one
 * bit per cluster, lowest bit first. */
int DeviceIoControl(intptr_t handle, unsigned code, void *in, unsigned in_size,
                    void *out, unsigned out_size, unsigned *returned, void *overlapped)
{
    struct statvfs vfs;
    int64_t total, used, start, count, fit, set;
    unsigned char *bits;

    (void)overlapped;
    if (returned)
        *returned = 0;
    if (code != FSCTL_GET_VOLUME_BITMAP) {
        errno = ERROR_INVALID_FUNCTION;
        return 0;
    }
    if (handle < 0 || handle > INT32_MAX || fstatvfs((int)handle, &vfs) != 0) {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    if (in == NULL || in_size < 8 || out == NULL) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (out_size < 16) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }

    total = (int64_t)vfs.f_blocks;
    used = total - (int64_t)vfs.f_bfree;
    memcpy(&start, in, 8);
    start &= ~(int64_t)7;                   /* Windows rounds down to a whole byte */
    if (start < 0 || start >= total) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    count = total - start;
    memcpy((char *)out, &start, 8);
    memcpy((char *)out + 8, &count, 8);

    fit = count;                            /* clusters whose bits fit in the buffer */
    if ((count + 7) / 8 > (int64_t)out_size - 16)
        fit = ((int64_t)out_size - 16) * 8;
    bits = (unsigned char *)out + 16;
    set = used - start;                     /* clusters in use from StartingLcn on */
    if (set < 0)
        set = 0;
    if (set > fit)
        set = fit;
    memset(bits, 0, (size_t)((fit + 7) / 8));
    memset(bits, 0xFF, (size_t)(set / 8));
    if (set % 8)
        bits[set / 8] = (unsigned char)((1 << (set % 8)) - 1);

    if (returned)
        *returned = (unsigned)(16 + (fit + 7) / 8);
    if (fit < count) {
        errno = ERROR_MORE_DATA;
        return 0;
    }
    errno = 0;
    return 1;
}

/* ---- user32 / gdi32: a device context holds the object selected into it ---- */

struct dc { void *selected; };
static struct dc screen_dc;
static int stock_bitmap;                    /* what a new memory DC holds, as on Windows */

void *GetDC(void *window) { (void)window; return &screen_dc; }

int ReleaseDC(void *window, void *dc) { (void)window; (void)dc; return 1; }

void *CreateCompatibleDC(void *dc)
{
    struct dc *d = malloc(sizeof *d);

    (void)dc;
    if (d != NULL)
        d->selected = &stock_bitmap;
    return d;
}

void *SelectObject(void *dc, void *object)
{
    struct dc *d = dc;
    void *old;

    if (d == NULL)
        return NULL;
    old = d->selected;
    d->selected = object;
    return old;
}

int DeleteObject(void *object) { return object != NULL; }

int DeleteDC(void *dc)
{
    if (dc == NULL || dc == &screen_dc)
        return 0;
    free(dc);
    return 1;
}

int UpdateLayeredWindow(void *window, void *dst_dc, void *dst_point, void *size, void *src_dc,
                        void *src_point, int key, void *blend, int flags)
{
    (void)window; (void)dst_dc; (void)dst_point; (void)size; (void)src_dc;
    (void)src_point; (void)key; (void)blend; (void)flags;
    return 1;
}
