/* Stand-in for msvcrt.dll's _mkdir, _rmdir and _unlink (used by
   035_CMSDirectoryProviderWin32) on Linux, over libc.
   Like msvcrt, a backslash counts as a path separator; each returns 0 on
   success and -1 on failure, like the originals. */
#include <limits.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static const char *unix_path(const char *path, char *buf)
{
    size_t i, n = strlen(path);
    if (n >= PATH_MAX) return NULL;
    for (i = 0; i <= n; i++) buf[i] = path[i] == '\\' ? '/' : path[i];
    return buf;
}

int _mkdir(const char *path)
{
    char buf[PATH_MAX];
    return unix_path(path, buf) && mkdir(buf, 0777) == 0 ? 0 : -1;
}

int _rmdir(const char *path)
{
    char buf[PATH_MAX];
    return unix_path(path, buf) && rmdir(buf) == 0 ? 0 : -1;
}

int _unlink(const char *path)
{
    char buf[PATH_MAX];
    return unix_path(path, buf) && unlink(buf) == 0 ? 0 : -1;
}
