/*
 * Stand-in for the Win32 calls that Brimeto GpsDataFeed declares (kernel32, advapi32, shell32),
 * for Mono on Linux; each program's .exe.config maps those DLL names to libwin32.so.
 * A named pipe \\server\pipe\NAME is the Unix domain socket /tmp/NAME.pipe; a pipe HANDLE
 * points to a struct pipe. A NULL DACL in the pipe's security descriptor lets every user connect.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <unistd.h>

#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)
#define SE_DACL_PRESENT 0x0004

typedef struct { unsigned char revision, sbz1; unsigned short control; void *owner, *group, *sacl, *dacl; } SECURITY_DESCRIPTOR;
typedef struct { int nLength; SECURITY_DESCRIPTOR *lpSecurityDescriptor; int bInheritHandle; } SECURITY_ATTRIBUTES;

struct pipe {
    int listen_fd;      /* server end: the listening socket, else -1 */
    int fd;             /* the connection, else -1 */
    struct sockaddr_un addr;
};

static struct pipe *pipe_new(const char *name)
{
    const char *base = strrchr(name, '\\');
    struct pipe *p = calloc(1, sizeof *p);
    p->listen_fd = p->fd = -1;
    p->addr.sun_family = AF_UNIX;
    snprintf(p->addr.sun_path, sizeof p->addr.sun_path, "/tmp/%s.pipe", base ? base + 1 : name);
    return p;
}

static void *pipe_fail(struct pipe *p)
{
    int e = errno;
    if (p->listen_fd >= 0) close(p->listen_fd);
    if (p->fd >= 0) close(p->fd);
    free(p);
    errno = e;
    return INVALID_HANDLE_VALUE;
}

void *CreateNamedPipeA(const char *name, unsigned open_mode, unsigned pipe_mode, unsigned max_instances,
                       unsigned out_size, unsigned in_size, unsigned timeout, SECURITY_ATTRIBUTES *sa)
{
    struct pipe *p = pipe_new(name);
    unlink(p->addr.sun_path);
    if ((p->listen_fd = socket(AF_UNIX, SOCK_STREAM, 0)) < 0
        || bind(p->listen_fd, (struct sockaddr *)&p->addr, sizeof p->addr) < 0
        || listen(p->listen_fd, 16) < 0)
        return pipe_fail(p);
    if (sa && sa->lpSecurityDescriptor && (sa->lpSecurityDescriptor->control & SE_DACL_PRESENT)
        && !sa->lpSecurityDescriptor->dacl)
        chmod(p->addr.sun_path, 0666);
    return p;
}

int ConnectNamedPipe(struct pipe *p, void *overlapped)
{
    do p->fd = accept(p->listen_fd, NULL, NULL); while (p->fd < 0 && errno == EINTR);
    return p->fd >= 0;
}

int DisconnectNamedPipe(struct pipe *p)
{
    if (p->fd >= 0) close(p->fd);
    p->fd = -1;
    return 1;
}

void *CreateFileA(const char *name, unsigned access, unsigned share, void *sa, unsigned creation,
                  unsigned flags, void *template_file)
{
    struct pipe *p = pipe_new(name);
    int r;
    if ((p->fd = socket(AF_UNIX, SOCK_STREAM, 0)) < 0)
        return pipe_fail(p);
    do r = connect(p->fd, (struct sockaddr *)&p->addr, sizeof p->addr); while (r < 0 && errno == EINTR);
    return r < 0 ? pipe_fail(p) : p;
}

int ReadFile(struct pipe *p, void *buffer, unsigned count, unsigned *read_count, void *overlapped)
{
    ssize_t r;
    do r = read(p->fd, buffer, count); while (r < 0 && errno == EINTR);
    *read_count = r > 0 ? (unsigned)r : 0;
    return r >= 0;
}

int WriteFile(struct pipe *p, const void *buffer, unsigned count, unsigned *written, void *overlapped)
{
    ssize_t r;
    do r = send(p->fd, buffer, count, MSG_NOSIGNAL); while (r < 0 && errno == EINTR);
    *written = r > 0 ? (unsigned)r : 0;
    return r >= 0;
}

int CloseHandle(struct pipe *p)
{
    if (p == INVALID_HANDLE_VALUE || !p)
        return 0;
    if (p->fd >= 0) close(p->fd);
    if (p->listen_fd >= 0) {
        close(p->listen_fd);
        unlink(p->addr.sun_path);
    }
    free(p);
    return 1;
}

int InitializeSecurityDescriptor(SECURITY_DESCRIPTOR *sd, unsigned revision)
{
    memset(sd, 0, sizeof *sd);
    sd->revision = (unsigned char)revision;
    return 1;
}

int SetSecurityDescriptorDacl(SECURITY_DESCRIPTOR *sd, int dacl_present, void *dacl, int dacl_defaulted)
{
    sd->control = dacl_present ? (sd->control | SE_DACL_PRESENT) : (sd->control & ~SE_DACL_PRESENT);
    sd->dacl = dacl;
    return 1;
}

/* Only the Personal folder (My Documents) is asked for: it is $HOME. */
int SHGetFolderPathA(void *owner, int folder, void *token, unsigned flags, char *path)
{
    const char *home = getenv("HOME");
    snprintf(path, 260, "%s", home ? home : "/");
    return 0;
}
