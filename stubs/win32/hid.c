/* Stand-in for Windows' hid.dll under Mono: the HID class driver with no HID device to talk to. */
#include <errno.h>
#include <stdint.h>
#include <string.h>

typedef int BOOL;
#define ERROR_INVALID_HANDLE 6
#define HIDP_STATUS_INVALID_PREPARSED_DATA ((int32_t)0xC0110001)

/* The HID device interface class GUID {4D1E55B2-F16F-11CF-88CB-001111000030}. */
void HidD_GetHidGuid(void *guid)
{
    static const unsigned char hid_guid[16] = { 0xB2, 0x55, 0x1E, 0x4D, 0x6F, 0xF1, 0xCF, 0x11, 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 };
    memcpy(guid, hid_guid, 16);
}

/* Every handle reaching these is no HID device: FALSE with ERROR_INVALID_HANDLE. */
static BOOL no_device(void) { errno = ERROR_INVALID_HANDLE; return 0; }

BOOL HidD_GetAttributes(void *device, void *attributes) { return no_device(); }
BOOL HidD_FlushQueue(void *device) { return no_device(); }
BOOL HidD_GetPreparsedData(void *device, void **data) { return no_device(); }
BOOL HidD_FreePreparsedData(void *data) { return no_device(); }
BOOL HidD_GetFeature(void *device, void *buffer, uint32_t length) { return no_device(); }
BOOL HidD_SetFeature(void *device, void *buffer, uint32_t length) { return no_device(); }
BOOL HidD_SetOutputReport(void *device, void *buffer, uint32_t length) { return no_device(); }
BOOL HidD_GetNumInputBuffers(void *device, uint32_t *count) { return no_device(); }
BOOL HidD_SetNumInputBuffers(void *device, uint32_t count) { return no_device(); }

int32_t HidP_GetCaps(void *data, void *caps) { return HIDP_STATUS_INVALID_PREPARSED_DATA; }
int32_t HidP_GetValueCaps(int32_t type, void *caps, uint16_t *length, void *data) { return HIDP_STATUS_INVALID_PREPARSED_DATA; }
