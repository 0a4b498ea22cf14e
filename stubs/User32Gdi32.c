/*
 * Stand-in for the three calls that MainForm makes into Windows' User32.dll and Gdi32.dll, which
 * machines without Windows lack. It reads the screen through Xlib; the build compiles it as
 * libUser32.so and libGdi32.so, the names under which Mono looks for those DLLs.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>

/* The "device context" of the whole screen is a connection to the X display. */
void *GetDC(void *window)
{
	return XOpenDisplay(NULL);
}

void ReleaseDC(void *window, void *dc)
{
	XCloseDisplay(dc);
}

/* Returns the pixel of the root window at (x, y) as a COLORREF: red in the low byte, blue in the third. */
int GetPixel(void *dc, int x, int y)
{
	Display *display = dc;
	XImage *image = XGetImage(display, DefaultRootWindow(display), x, y, 1, 1, AllPlanes, ZPixmap);
	XColor color;
	color.pixel = XGetPixel(image, 0, 0);
	XDestroyImage(image);
	/* The colour map turns the pixel value into 16-bit channels whatever the visual. */
	XQueryColor(display, DefaultColormap(display, DefaultScreen(display)), &color);
	return (color.red >> 8) | (color.green & 0xff00) | ((color.blue >> 8) << 16);
}
