/* Stands in for the four calls of Windows' user32.dll with which a program raises a window that
 * another of its instances left open: FindWindow, ShowWindow, SetWindowPos and
 * SetForegroundWindow (CALVILIO.POS.Infrastructure's Win32Window: the server monitor and the point-of-sale configuration).
 * Linux has no user32; there the windows of Mono's WinForms are X windows, and a window handle
 * here is the X window's id. The calls do the same work on the X server the programs show their
 * windows on ($DISPLAY): FindWindow finds a top-level window by its title (and WM_CLASS when a
 * class is given), ShowWindow maps, iconifies, maximizes or withdraws it, SetWindowPos restacks,
 * moves and sizes it and keeps it on top (_NET_WM_STATE_ABOVE, for the window manager),
 * SetForegroundWindow raises it and gives it the input focus. Any other user32 call stays
 * missing, as before.
 * Mono loads it for "user32.dll" through the dllmap of CALVILIO.POS.Infrastructure.dll.config.
 * Build: gcc -shared -fPIC -o libuser32.so user32.c -lX11 */

#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>

#define SW_HIDE 0
#define SW_SHOWNORMAL 1
#define SW_SHOWMINIMIZED 2
#define SW_MAXIMIZE 3
#define SW_SHOWNOACTIVATE 4
#define SW_MINIMIZE 6
#define SW_SHOWMINNOACTIVE 7
#define SW_SHOWNA 8
#define SW_FORCEMINIMIZE 11

#define HWND_TOP 0
#define HWND_BOTTOM 1
#define HWND_TOPMOST (-1)
#define HWND_NOTOPMOST (-2)

#define SWP_NOSIZE 0x0001
#define SWP_NOMOVE 0x0002
#define SWP_NOZORDER 0x0004
#define SWP_NOACTIVATE 0x0010
#define SWP_SHOWWINDOW 0x0040
#define SWP_HIDEWINDOW 0x0080

#define NET_WM_STATE_REMOVE 0
#define NET_WM_STATE_ADD 1

static Display *display;
static XErrorHandler previous_handler;
static int failed;

/* Errors of this library's requests (a window gone meanwhile) fail the call instead of ending
 * the program, as Xlib's default handler would; errors of the program's own connection go on to
 * the handler it had. */
static int on_error(Display *d, XErrorEvent *error)
{
    if (d == display) {
        failed = 1;
        return 0;
    }
    return previous_handler ? previous_handler(d, error) : 0;
}

static int begin(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    if (!display)
        return 0;
    failed = 0;
    previous_handler = XSetErrorHandler(on_error);
    return 1;
}

static int end(void)
{
    XSync(display, False);
    XSetErrorHandler(previous_handler);
    return !failed;
}

static int is_mapped(Window window)
{
    XWindowAttributes attributes;
    return XGetWindowAttributes(display, window, &attributes) && attributes.map_state != IsUnmapped;
}

static int has_property(Window window, const char *name)
{
    Atom type = None;
    int format;
    unsigned long count, after;
    unsigned char *data = NULL;

    XGetWindowProperty(display, window, XInternAtom(display, name, False), 0, 0, False,
                       AnyPropertyType, &type, &format, &count, &after, &data);
    if (data)
        XFree(data);
    return type != None;
}

static int title_is(Window window, const char *title)
{
    Atom type = None;
    int format, same = 0;
    unsigned long count, after;
    unsigned char *data = NULL;
    char *name = NULL;

    if (XGetWindowProperty(display, window, XInternAtom(display, "_NET_WM_NAME", False), 0, 4096,
                           False, XInternAtom(display, "UTF8_STRING", False), &type, &format,
                           &count, &after, &data) == Success && data && type != None) {
        same = strcmp((char *)data, title) == 0;
        XFree(data);
        return same;
    }
    if (data)
        XFree(data);
    if (XFetchName(display, window, &name) && name) {
        same = strcmp(name, title) == 0;
        XFree(name);
        return same;
    }
    return title[0] == '\0';
}

static int class_is(Window window, const char *class_name)
{
    XClassHint hint = { NULL, NULL };
    int same = 0;

    if (!XGetClassHint(display, window, &hint))
        return 0;
    same = (hint.res_class && strcmp(hint.res_class, class_name) == 0)
        || (hint.res_name && strcmp(hint.res_name, class_name) == 0);
    if (hint.res_name)
        XFree(hint.res_name);
    if (hint.res_class)
        XFree(hint.res_class);
    return same;
}

static int matches(Window window, const char *class_name, const char *title)
{
    return (!title || title_is(window, title)) && (!class_name || class_is(window, class_name));
}

/* The top-level windows are the children of the root window, or, under a window manager that
 * frames them, the windows with WM_STATE inside those frames. */
static Window find(Window parent, int depth, const char *class_name, const char *title)
{
    Window root, up, *children = NULL, found = 0;
    unsigned int count, i;

    if (!XQueryTree(display, parent, &root, &up, &children, &count))
        return 0;
    for (i = count; i-- > 0 && !found;) {
        if ((depth == 0 || has_property(children[i], "WM_STATE"))
            && matches(children[i], class_name, title))
            found = children[i];
        else if (depth == 0 && !has_property(children[i], "WM_STATE"))
            found = find(children[i], 1, class_name, title);
    }
    if (children)
        XFree(children);
    return found;
}

static void send_to_root(Window window, const char *message, long a, long b, long c)
{
    XEvent event;

    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = window;
    event.xclient.message_type = XInternAtom(display, message, False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = a;
    event.xclient.data.l[1] = b;
    event.xclient.data.l[2] = c;
    event.xclient.data.l[3] = 1;
    XSendEvent(display, DefaultRootWindow(display), False,
               SubstructureRedirectMask | SubstructureNotifyMask, &event);
}

/* _NET_WM_STATE: asked of the window manager once the window is mapped, written on the window
 * before, where the window manager reads it when the window is mapped. */
static void set_state(Window window, int add, const char *first, const char *second)
{
    Atom state = XInternAtom(display, "_NET_WM_STATE", False);
    Atom atoms[2];
    int count = 0;

    atoms[count++] = XInternAtom(display, first, False);
    if (second)
        atoms[count++] = XInternAtom(display, second, False);
    if (is_mapped(window))
        send_to_root(window, "_NET_WM_STATE", add ? NET_WM_STATE_ADD : NET_WM_STATE_REMOVE,
                     (long)atoms[0], count > 1 ? (long)atoms[1] : 0);
    else if (add)
        XChangeProperty(display, window, state, XA_ATOM, 32, PropModeAppend, (unsigned char *)atoms, count);
}

static void activate(Window window)
{
    XRaiseWindow(display, window);
    send_to_root(window, "_NET_ACTIVE_WINDOW", 1, CurrentTime, 0);
    XSync(display, False);
    if (is_mapped(window))
        XSetInputFocus(display, window, RevertToParent, CurrentTime);
}

void *FindWindow(const char *class_name, const char *title)
{
    Window found;

    if (!begin())
        return NULL;
    found = find(DefaultRootWindow(display), 0, class_name, title);
    return end() ? (void *)found : NULL;
}

int ShowWindow(void *handle, unsigned int command)
{
    Window window = (Window)handle;
    int was_visible;

    if (!begin())
        return 0;
    was_visible = is_mapped(window);
    switch (command) {
    case SW_HIDE:
        XWithdrawWindow(display, window, DefaultScreen(display));
        break;
    case SW_SHOWMINIMIZED:
    case SW_MINIMIZE:
    case SW_SHOWMINNOACTIVE:
    case SW_FORCEMINIMIZE:
        XIconifyWindow(display, window, DefaultScreen(display));
        break;
    case SW_MAXIMIZE:
        XMapRaised(display, window);
        set_state(window, 1, "_NET_WM_STATE_MAXIMIZED_VERT", "_NET_WM_STATE_MAXIMIZED_HORZ");
        break;
    case SW_SHOWNOACTIVATE:
    case SW_SHOWNA:
        XMapWindow(display, window);
        break;
    default:
        XMapRaised(display, window);
        break;
    }
    end();
    return was_visible;
}

int SetWindowPos(int handle, int insert_after, int x, int y, int width, int height, unsigned int flags)
{
    Window window = (Window)(unsigned int)handle;
    XWindowChanges changes;

    if (!begin())
        return 0;
    if (flags & SWP_HIDEWINDOW)
        XWithdrawWindow(display, window, DefaultScreen(display));
    if (!(flags & SWP_NOMOVE))
        XMoveWindow(display, window, x, y);
    if (!(flags & SWP_NOSIZE) && width > 0 && height > 0)
        XResizeWindow(display, window, (unsigned int)width, (unsigned int)height);
    if (flags & SWP_SHOWWINDOW)
        XMapWindow(display, window);
    if (!(flags & SWP_NOZORDER)) {
        switch (insert_after) {
        case HWND_TOPMOST:
            set_state(window, 1, "_NET_WM_STATE_ABOVE", NULL);
            XRaiseWindow(display, window);
            break;
        case HWND_NOTOPMOST:
            set_state(window, 0, "_NET_WM_STATE_ABOVE", NULL);
            break;
        case HWND_TOP:
            XRaiseWindow(display, window);
            break;
        case HWND_BOTTOM:
            XLowerWindow(display, window);
            break;
        default:
            changes.sibling = (Window)(unsigned int)insert_after;
            changes.stack_mode = Below;
            XConfigureWindow(display, window, CWSibling | CWStackMode, &changes);
            break;
        }
    }
    if (!(flags & SWP_NOACTIVATE) && !(flags & SWP_HIDEWINDOW))
        activate(window);
    return end();
}

int SetForegroundWindow(int handle)
{
    if (!begin())
        return 0;
    activate((Window)(unsigned int)handle);
    return end();
}
