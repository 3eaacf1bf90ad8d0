/* Stand-in for the point-to-point message queue calls of the Windows CE coredll.dll
 * (CreateMsgQueue, OpenMsgQueue, WriteMsgQueue, ReadMsgQueue, GetMsgQueueInfo, CloseMsgQueue): a
 * working in-memory queue shared by the handles of one process. Handles created with the same
 * name reach the same queue, each for reading or for writing; the queue goes when its last handle
 * is closed. Errors are given as the Windows error codes, through errno (which Mono reads for
 * SetLastError). Creations, closings, writes and reads are recorded in queue.log. */
#include "zt_stub.h"
#include <errno.h>
#include <stdio.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_ACCESS_DENIED 5
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_PIPE_NOT_CONNECTED 233
#define ERROR_TIMEOUT 1460
#define MSGQUEUE_ALLOW_BROKEN 2
#define INFINITE (-1)
#define MAX_HANDLES 64

typedef struct { int32_t size, flags, maxMessages, maxMessage, readAccess; } MSGQUEUEOPTIONS;
typedef struct {
    int32_t size, flags, maxMessages, maxMessage, currentMessages, maxQueueMessages;
    int16_t readers, writers;
} MSGQUEUEINFO;

typedef struct message { struct message *next; int32_t size; uint8_t data[]; } message_t;
typedef struct queue {
    struct queue *next;
    char name[256];
    int32_t flags, maxMessages, maxMessage, count, peak, readers, writers;
    message_t *head, *tail;
} queue_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t changed = PTHREAD_COND_INITIALIZER;
static queue_t *queues;
static struct { queue_t *queue; int read; } handles[MAX_HANDLES];

static int fail(int error)
{
    errno = error;
    return 0;
}

/* Under the lock: the handle's slot, or -1 */
static int slot(intptr_t handle)
{
    int i = (int)(handle - 0x1000);
    return i >= 0 && i < MAX_HANDLES && handles[i].queue ? i : -1;
}

/* Under the lock: the queue of HANDLE, opened for reading when READ, else for writing; NULL with
 * the error in *ERROR when it is not */
static queue_t *queue_for(intptr_t handle, int read, int *error)
{
    int i = slot(handle);
    if (i < 0)
        *error = ERROR_INVALID_HANDLE;
    else if (handles[i].read != read)
        *error = ERROR_ACCESS_DENIED;
    return *error ? NULL : handles[i].queue;
}

/* Under the lock: a new handle on QUEUE */
static intptr_t add_handle(queue_t *queue, int read)
{
    for (int i = 0; i < MAX_HANDLES; i++)
        if (!handles[i].queue) {
            handles[i].queue = queue;
            handles[i].read = read;
            *(read ? &queue->readers : &queue->writers) += 1;
            return 0x1000 + i;
        }
    return 0;
}

/* Under the lock: waits for a change until DEADLINE; 0 when the time is up */
static int wait_change(int32_t timeout, const struct timespec *deadline)
{
    if (timeout == INFINITE)
        return pthread_cond_wait(&changed, &lock) == 0;
    return timeout > 0 && pthread_cond_timedwait(&changed, &lock, deadline) == 0;
}

static void deadline_after(int32_t timeout, struct timespec *t)
{
    clock_gettime(CLOCK_REALTIME, t);
    t->tv_sec += timeout / 1000;
    t->tv_nsec += (timeout % 1000) * 1000000L;
    if (t->tv_nsec >= 1000000000L)
        t->tv_sec++, t->tv_nsec -= 1000000000L;
}

intptr_t CreateMsgQueue(const char *name, const MSGQUEUEOPTIONS *options)
{
    queue_t *q = NULL;
    intptr_t handle;
    pthread_mutex_lock(&lock);
    for (q = name ? queues : NULL; q && strcmp(q->name, name); q = q->next)
        ;
    if (!q) {
        q = calloc(1, sizeof *q);
        snprintf(q->name, sizeof q->name, "%s", name ? name : "");
        q->flags = options->flags;
        q->maxMessages = options->maxMessages;
        q->maxMessage = options->maxMessage;
        q->next = queues;
        queues = q;
    }
    handle = add_handle(q, options->readAccess);
    pthread_mutex_unlock(&lock);
    zt_record("queue", "CreateMsgQueue %s %s: handle 0x%lx", q->name, options->readAccess ? "read" : "write", (long)handle);
    return handle;
}

intptr_t OpenMsgQueue(intptr_t process, intptr_t source, const MSGQUEUEOPTIONS *options)
{
    intptr_t handle = 0;
    pthread_mutex_lock(&lock);
    int i = slot(source);
    if (i >= 0)
        handle = add_handle(handles[i].queue, options->readAccess);
    pthread_mutex_unlock(&lock);
    if (i < 0)
        errno = ERROR_INVALID_HANDLE;
    return handle;
}

int32_t WriteMsgQueue(intptr_t handle, const uint8_t *buffer, int32_t size, int32_t timeout, int32_t flags)
{
    struct timespec deadline;
    int error = 0;
    deadline_after(timeout, &deadline);
    pthread_mutex_lock(&lock);
    queue_t *q = queue_for(handle, 0, &error);
    if (!error && size > q->maxMessage)
        error = ERROR_INSUFFICIENT_BUFFER;
    if (!error && !q->readers && !(q->flags & MSGQUEUE_ALLOW_BROKEN))
        error = ERROR_PIPE_NOT_CONNECTED;
    while (!error && q->maxMessages && q->count >= q->maxMessages)
        if (!wait_change(timeout, &deadline))
            error = ERROR_TIMEOUT;
    if (!error) {
        message_t *m = malloc(sizeof *m + size);
        m->next = NULL;
        m->size = size;
        memcpy(m->data, buffer, size);
        *(q->tail ? &q->tail->next : &q->head) = m;
        q->tail = m;
        if (++q->count > q->peak)
            q->peak = q->count;
        pthread_cond_broadcast(&changed);
        zt_record("queue", "WriteMsgQueue %s: %d bytes", q->name, size);
    }
    pthread_mutex_unlock(&lock);
    return error ? fail(error) : 1;
}

int32_t ReadMsgQueue(intptr_t handle, uint8_t *buffer, int32_t size, int32_t *read, int32_t timeout, int32_t *flags)
{
    struct timespec deadline;
    int error = 0;
    deadline_after(timeout, &deadline);
    *read = 0;
    *flags = 0;
    pthread_mutex_lock(&lock);
    queue_t *q = queue_for(handle, 1, &error);
    while (!error && !q->head)
        if (!q->writers && !(q->flags & MSGQUEUE_ALLOW_BROKEN))
            error = ERROR_PIPE_NOT_CONNECTED;
        else if (!wait_change(timeout, &deadline))
            error = ERROR_TIMEOUT;
    if (!error && q->head->size > size)
        error = ERROR_INSUFFICIENT_BUFFER;
    if (!error) {
        message_t *m = q->head;
        if (!(q->head = m->next))
            q->tail = NULL;
        q->count--;
        memcpy(buffer, m->data, m->size);
        *read = m->size;
        free(m);
        pthread_cond_broadcast(&changed);
        zt_record("queue", "ReadMsgQueue %s: %d bytes", q->name, *read);
    }
    pthread_mutex_unlock(&lock);
    return error ? fail(error) : 1;
}

int32_t GetMsgQueueInfo(intptr_t handle, MSGQUEUEINFO *info)
{
    pthread_mutex_lock(&lock);
    int i = slot(handle);
    if (i >= 0) {
        queue_t *q = handles[i].queue;
        info->flags = q->flags;
        info->maxMessages = q->maxMessages;
        info->maxMessage = q->maxMessage;
        info->currentMessages = q->count;
        info->maxQueueMessages = q->peak;
        info->readers = (int16_t)q->readers;
        info->writers = (int16_t)q->writers;
    }
    pthread_mutex_unlock(&lock);
    return i >= 0 ? 1 : fail(ERROR_INVALID_HANDLE);
}

int32_t CloseMsgQueue(intptr_t handle)
{
    pthread_mutex_lock(&lock);
    int i = slot(handle);
    if (i >= 0) {
        queue_t *q = handles[i].queue, **p;
        *(handles[i].read ? &q->readers : &q->writers) -= 1;
        handles[i].queue = NULL;
        zt_record("queue", "CloseMsgQueue %s: handle 0x%lx", q->name, (long)handle);
        if (!q->readers && !q->writers) {
            for (p = &queues; *p != q; p = &(*p)->next)
                ;
            *p = q->next;
            while (q->head) {
                message_t *m = q->head;
                q->head = m->next;
                free(m);
            }
            free(q);
        }
    }
    pthread_mutex_unlock(&lock);
    return i >= 0 ? 1 : fail(ERROR_INVALID_HANDLE);
}
