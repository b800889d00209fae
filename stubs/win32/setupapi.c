/* Stand-in for Windows' setupapi.dll under Mono: device enumeration that finds no devices, as Windows does with none attached. */
#include <errno.h>
#include <stdint.h>

typedef int BOOL;
#define ERROR_NO_MORE_ITEMS 259

static int empty_set;

/* An empty device information set. */
void *SetupDiGetClassDevsW(const void *class_guid, const void *enumerator, void *parent, uint32_t flags)
{
    return &empty_set;
}

BOOL SetupDiEnumDeviceInterfaces(void *set, void *info, const void *guid, uint32_t index, void *data)
{
    errno = ERROR_NO_MORE_ITEMS;
    return 0;
}

BOOL SetupDiGetDeviceInterfaceDetailW(void *set, void *data, void *detail, uint32_t size, uint32_t *required, void *info)
{
    errno = ERROR_NO_MORE_ITEMS;
    return 0;
}

BOOL SetupDiDestroyDeviceInfoList(void *set)
{
    return 1;
}
