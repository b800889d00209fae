/* Stand-in for Windows' kernel32.dll under Mono: the calls the program makes, answering as Windows does when there is nothing to find. */
#include <errno.h>
#include <stdint.h>

typedef void *HANDLE;
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)
#define GEOID_NOT_AVAILABLE (-1)

/* No such file or device here: INVALID_HANDLE_VALUE, last error ERROR_FILE_NOT_FOUND (2). */
HANDLE CreateFileW(const void *name, uint32_t access, uint32_t share, void *security, uint32_t creation, uint32_t flags, HANDLE template_file)
{
    errno = 2;
    return INVALID_HANDLE_VALUE;
}

int GetUserGeoID(int geo_class)
{
    return GEOID_NOT_AVAILABLE;
}
