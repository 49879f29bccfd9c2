/* Stand-in for the Windows kernel32.dll heap functions that clsPipelineCounter.Memory calls,
 * over the C allocator. Each block keeps its requested size in a header in front of it, so
 * HeapSize answers exactly and HeapReAlloc can zero just the part that grows. */
#include <stdlib.h>
#include <string.h>

#define HEAP_ZERO_MEMORY 0x00000008
#define HEADER 16

int GetProcessHeap(void)
{
    return 1;
}

void *HeapAlloc(int heap, int flags, int size)
{
    char *p = (flags & HEAP_ZERO_MEMORY) ? calloc(1, size + HEADER) : malloc(size + HEADER);
    if (!p) return NULL;
    *(int *)p = size;
    return p + HEADER;
}

int HeapFree(int heap, int flags, void *block)
{
    if (block) free((char *)block - HEADER);
    return 1;
}

int HeapSize(int heap, int flags, void *block)
{
    return block ? *(int *)((char *)block - HEADER) : -1;
}

void *HeapReAlloc(int heap, int flags, void *block, int size)
{
    int old = HeapSize(heap, flags, block);
    char *p = realloc((char *)block - HEADER, size + HEADER);
    if (!p) return NULL;
    *(int *)p = size;
    if ((flags & HEAP_ZERO_MEMORY) && size > old) memset(p + HEADER + old, 0, size - old);
    return p + HEADER;
}
