/* Stand-in for the Windows functions that ProductivityHandler imports from user32.dll and
   Oleacc.dll: there is no foreground or desktop window, so the file dialog opens with no owner. */
#include <stddef.h>

void *GetForegroundWindow(void) { return NULL; }

void *GetDesktopWindow(void) { return NULL; }

void *GetProcessHandleFromHwnd(void *hwnd) { (void)hwnd; return NULL; }
