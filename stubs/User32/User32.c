/* Stand-in for Windows' User32.dll under Mono on Linux: built as libUser32.so, it exports only
 * GetLastInputInfo, which src/InactivityTimer.cs calls. The idle time is read from the X server
 * named by DISPLAY through its screen saver extension (libXss). */
#include <time.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

/* Same layout as InactivityTimer.LASTINPUTINFO */
typedef struct
{
	int cbSize;
	int dwTime;
} LASTINPUTINFO;

/* Sets dwTime to the tick count (milliseconds of CLOCK_MONOTONIC, as Environment.TickCount
 * counts under Mono) of the last input and returns 1; returns 0 when there is no display. */
int GetLastInputInfo (LASTINPUTINFO *plii)
{
	Display *display = XOpenDisplay (NULL);
	XScreenSaverInfo *info;
	struct timespec now;
	int result = 0;

	if (display == NULL)
		return 0;
	info = XScreenSaverAllocInfo ();
	if (info != NULL && XScreenSaverQueryInfo (display, DefaultRootWindow (display), info))
	{
		clock_gettime (CLOCK_MONOTONIC, &now);
		plii->dwTime = (int) (unsigned int) (now.tv_sec * 1000 + now.tv_nsec / 1000000 - info->idle);
		result = 1;
	}
	XFree (info);
	XCloseDisplay (display);
	return result;
}
