/*
 * Stand-in for Windows' user32.dll under Mono on Linux (built as libuser32.so), not Windows itself:
 * only the functions that ScreenShot and ActiveWindowControl import, handed on to libX11 and
 * libgdiplus. A window handle is an X window id, a DC is a libgdiplus graphics.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
int GdipDeleteGraphics(void *graphics);

/* One connection to the display that the program's windows are on. */
static Display *display(void)
{
	static Display *s_display;
	if (!s_display)
		s_display = XOpenDisplay(NULL);
	return s_display;
}

/* Nonzero when the window's name (_NET_WM_NAME, else WM_NAME) is the title. */
static int has_title(Display *d, Window w, const char *title)
{
	Atom type;
	int format, result = 0;
	unsigned long count, after;
	unsigned char *name = NULL;
	char *plain = NULL;
	if (XGetWindowProperty(d, w, XInternAtom(d, "_NET_WM_NAME", False), 0, 4096, False,
			XInternAtom(d, "UTF8_STRING", False), &type, &format, &count, &after, &name) == Success && name) {
		result = strcmp((char *)name, title) == 0;
		XFree(name);
		return result;
	}
	if (XFetchName(d, w, &plain) && plain) {
		result = strcmp(plain, title) == 0;
		XFree(plain);
	}
	return result;
}

/* The first viewable window below parent, in stacking order, whose name is the title. */
static Window find_titled(Display *d, Window parent, const char *title)
{
	Window root, up, *children = NULL, found = 0;
	unsigned int count, i;
	XWindowAttributes attributes;
	if (!XQueryTree(d, parent, &root, &up, &children, &count))
		return 0;
	for (i = count; i-- > 0 && !found; ) {
		if (XGetWindowAttributes(d, children[i], &attributes) && attributes.map_state == IsViewable
				&& has_title(d, children[i], title))
			found = children[i];
		else
			found = find_titled(d, children[i], title);
	}
	if (children)
		XFree(children);
	return found;
}

uintptr_t FindWindow(const char *class_name, const char *window_name)
{
	Display *d = display();
	(void)class_name;
	return d && window_name ? find_titled(d, DefaultRootWindow(d), window_name) : 0;
}

int SetForegroundWindow(uintptr_t window)
{
	Display *d = display();
	XRaiseWindow(d, window);
	XSetInputFocus(d, window, RevertToParent, CurrentTime);
	XSync(d, False);
	return 1;
}

uintptr_t GetForegroundWindow(void)
{
	Window focus = 0;
	int revert;
	XGetInputFocus(display(), &focus, &revert);
	return focus == PointerRoot ? 0 : focus;
}

/* The window's rectangle on the root window. */
intptr_t GetWindowRect(uintptr_t window, RECT *rect)
{
	Display *d = display();
	XWindowAttributes attributes;
	Window child;
	int x, y;
	if (!XGetWindowAttributes(d, window, &attributes)
			|| !XTranslateCoordinates(d, window, DefaultRootWindow(d), 0, 0, &x, &y, &child))
		return 0;
	rect->left = x;
	rect->top = y;
	rect->right = x + attributes.width;
	rect->bottom = y + attributes.height;
	return 1;
}

void *GetWindowDC(uintptr_t window)
{
	void *graphics = NULL;
	GdipCreateFromXDrawable_linux(window, display(), &graphics);
	return graphics;
}

intptr_t ReleaseDC(uintptr_t window, void *dc)
{
	(void)window;
	GdipDeleteGraphics(dc);
	return 1;
}
