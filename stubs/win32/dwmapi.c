/*
 * Stand-in for Windows' dwmapi.dll under Mono on Linux (built as libdwmapi.so), not Windows itself:
 * with no desktop composition here, a window's frame bounds are its rectangle from libuser32.so.
 */
#include <stdint.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

intptr_t GetWindowRect(uintptr_t window, RECT *rect);

int DwmGetWindowAttribute(uintptr_t window, int attribute, RECT *rect, int size)
{
	(void)attribute;
	(void)size;
	return GetWindowRect(window, rect) ? 0 : 1;
}
