/*
 * Stand-in for coredll.dll, the system library of Windows CE, with the calls this program makes.
 * This host has no device windows and no owner name set; the device ID comes from the machine.
 * Built as libcoredll.so; the program's App.config maps the other name it imports, Coredll.dll, to it.
 */
#include <stdint.h>
#include <string.h>
#include <unistd.h>

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define IOCTL_HAL_GET_DEVICEID 0x01010054

typedef uint32_t DWORD;

/* The DEVICE_ID header; the ID bytes follow it. */
typedef struct {
	DWORD dwSize;
	DWORD dwPresetIDOffset;
	DWORD dwPresetIDBytes;
	DWORD dwPlatformIDOffset;
	DWORD dwPlatformIDBytes;
} DEVICE_ID;

void *FindWindow(const char *lpClassName, const char *lpWindowName)
{
	return 0;
}

int SetForegroundWindow(void *hWnd)
{
	return 0;
}

int RegOpenKeyEx(DWORD hKey, const char *lpSubKey, int ulOptions, int samDesired, DWORD *phkResult)
{
	return ERROR_FILE_NOT_FOUND;
}

int RegQueryValueEx(DWORD hKey, const char *lpValueName, int lpReserved, DWORD *lpType, void *lpData, int *lpcbData)
{
	return ERROR_FILE_NOT_FOUND;
}

int RegCloseKey(DWORD hKey)
{
	return ERROR_SUCCESS;
}

/* Only IOCTL_HAL_GET_DEVICEID: the preset ID is this machine's host ID. */
int KernelIoControl(DWORD dwIoControlCode, void *lpInBuf, DWORD nInBufSize, void *lpOutBuf, DWORD nOutBufSize, DWORD *lpBytesReturned)
{
	DEVICE_ID id;
	uint32_t hostid = (uint32_t)gethostid();

	if (dwIoControlCode != IOCTL_HAL_GET_DEVICEID || nOutBufSize < sizeof(id) + sizeof(hostid))
		return 0;
	id.dwSize = sizeof(id) + sizeof(hostid);
	id.dwPresetIDOffset = sizeof(id);
	id.dwPresetIDBytes = sizeof(hostid);
	id.dwPlatformIDOffset = sizeof(id) + sizeof(hostid);
	id.dwPlatformIDBytes = 0;
	memcpy(lpOutBuf, &id, sizeof(id));
	memcpy((char *)lpOutBuf + sizeof(id), &hostid, sizeof(hostid));
	if (lpBytesReturned)
		*lpBytesReturned = id.dwSize;
	return 1;
}
