/* Stand-in for Windows' user32.dll: the seven functions DrareNex calls, done on the
   X display (Xlib, XTest). Messages reach a Mono form as an X ClientMessage
   "_SWF_PostMessageAtom" with data.l = { hwnd, msg, wParam, lParam }. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>

#define WM_HOTKEY 0x0312
#define WM_COPYDATA 0x004A
#define MODS (ShiftMask | ControlMask | Mod1Mask | Mod4Mask)

typedef struct { uintptr_t dwData; uint32_t cbData; char *lpData; } COPYDATASTRUCT;
typedef struct { Window hwnd; int id; unsigned code, mods; } HotKey;

static Display *dpy;      /* the library's own connection */
static HotKey keys[32];
static int nkeys, failed;
static Window owner, top; /* the registered window and its top-level ancestor */
static char *page;        /* below 2 GiB: a pointer must fit a 32-bit ClientMessage value */
static XErrorHandler chained;
static Atom copy;         /* the property that carries WM_COPYDATA's wParam and bytes */
static Atom post_atom, net_wm_name;

static int on_error(Display *d, XErrorEvent *e)
{
    if (d == dpy) {
        failed = 1;
        return 0;
    }
    return chained ? chained(d, e) : 0;
}

static Display *display(void)
{
    if (!dpy && (dpy = XOpenDisplay(NULL))) {
        chained = XSetErrorHandler(on_error);
        copy = XInternAtom(dpy, "_USER32_COPYDATA", False);
        post_atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
        net_wm_name = XInternAtom(dpy, "_NET_WM_NAME", False);
    }
    return dpy;
}

static KeySym keysym(unsigned vk)
{
    if (vk >= 0x70 && vk <= 0x7B)
        return XK_F1 + vk - 0x70;
    if (vk == 0x11)
        return XK_Control_L;
    return (vk >= '0' && vk <= '9') || (vk >= 'A' && vk <= 'Z') ? vk : NoSymbol;
}

static void post(Window hwnd, long msg, long wparam, long lparam)
{
    XEvent e;
    memset(&e, 0, sizeof e);
    e.xclient.type = ClientMessage;
    e.xclient.window = hwnd;
    e.xclient.message_type = post_atom;
    e.xclient.format = 32;
    e.xclient.data.l[0] = hwnd;
    e.xclient.data.l[1] = msg;
    e.xclient.data.l[2] = wparam;
    e.xclient.data.l[3] = lparam;
    XSendEvent(dpy, hwnd, False, 0, &e);
    XFlush(dpy);
}

/* the bytes a SendMessage, maybe of another process, left on our top-level window */
static void copy_data(void)
{
    Atom type;
    int format;
    unsigned long n, left;
    unsigned char *v = NULL;
    COPYDATASTRUCT *cds = (COPYDATASTRUCT *)page;
    if (XGetWindowProperty(dpy, top, copy, 0, 1000, True, XA_STRING, &type, &format, &n, &left, &v) == Success
        && v && n > 4) {
        cds->dwData = 0;
        cds->cbData = n - 4;
        cds->lpData = page + sizeof *cds;
        memcpy(cds->lpData, v + 4, n - 4);
        cds->lpData[n - 4] = 0;
        post(owner, WM_COPYDATA, *(int32_t *)v, (long)cds);
    }
    if (v)
        XFree(v);
}

static void *watch(void *unused)
{
    struct pollfd p = { ConnectionNumber(dpy), POLLIN, 0 };
    XEvent e;
    int i;
    for (;;) {
        XLockDisplay(dpy);
        while (XPending(dpy)) {
            XNextEvent(dpy, &e);
            if (e.type == KeyPress) {
                for (i = 0; i < nkeys; i++)
                    if (keys[i].code == e.xkey.keycode && keys[i].mods == (e.xkey.state & MODS))
                        post(keys[i].hwnd, WM_HOTKEY, keys[i].id, 0);
            } else if (e.type == PropertyNotify && e.xproperty.atom == copy
                       && e.xproperty.state == PropertyNewValue) {
                copy_data();
            }
        }
        XUnlockDisplay(dpy);
        poll(&p, 1, 100);
    }
    return unused;
}

int RegisterHotKey(Window hwnd, int id, unsigned mods, unsigned vk)
{
    Window root, parent, *kids;
    unsigned n, xmods = (mods & 1 ? Mod1Mask : 0) | (mods & 2 ? ControlMask : 0)
                        | (mods & 4 ? ShiftMask : 0) | (mods & 8 ? Mod4Mask : 0);
    KeySym sym = keysym(vk);
    pthread_t thread;
    if (!display())
        return 0;
    XLockDisplay(dpy);
    if (!page) {
        page = mmap((void *)0x10000000, 4096, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        pthread_create(&thread, NULL, watch, NULL);
    }
    owner = top = hwnd;
    while (XQueryTree(dpy, top, &root, &parent, &kids, &n) && parent != root) {
        XFree(kids);
        top = parent;
    }
    XSelectInput(dpy, top, PropertyChangeMask);
    failed = sym == NoSymbol || nkeys == 32;
    if (!failed) {
        keys[nkeys].code = XKeysymToKeycode(dpy, sym);
        keys[nkeys].mods = xmods;
        keys[nkeys].hwnd = hwnd;
        keys[nkeys].id = id;
        XGrabKey(dpy, keys[nkeys].code, xmods, DefaultRootWindow(dpy), False, GrabModeAsync, GrabModeAsync);
        XSync(dpy, False);
        nkeys += !failed;
    }
    XUnlockDisplay(dpy);
    return !failed;
}

int UnregisterHotKey(Window hwnd, int id)
{
    int i, found = 0;
    if (!display())
        return 0;
    XLockDisplay(dpy);
    for (i = 0; i < nkeys; i++)
        if (keys[i].hwnd == hwnd && keys[i].id == id) {
            XUngrabKey(dpy, keys[i].code, keys[i].mods, DefaultRootWindow(dpy));
            keys[i--] = keys[--nkeys];
            found = 1;
        }
    XUnlockDisplay(dpy);
    return found;
}

Window GetForegroundWindow(void)
{
    Window w = 0;
    int revert;
    if (display())
        XGetInputFocus(dpy, &w, &revert);
    return w;
}

int SetForegroundWindow(Window hwnd)
{
    if (!display() || hwnd <= PointerRoot)
        return 0;
    failed = 0;
    XSetInputFocus(dpy, hwnd, RevertToParent, CurrentTime);
    XSync(dpy, False);
    return !failed;
}

void keybd_event(unsigned char vk, unsigned char scan, unsigned flags, unsigned extra)
{
    if (display()) {
        XTestFakeKeyEvent(dpy, XKeysymToKeycode(dpy, keysym(vk)), !(flags & 2), CurrentTime);
        XSync(dpy, False);
    }
}

static int named(Window w, Atom name, const char *title)
{
    Atom type;
    int format, same;
    unsigned long n, left;
    unsigned char *v = NULL;
    same = XGetWindowProperty(dpy, w, name, 0, 1000, False, AnyPropertyType, &type, &format, &n, &left, &v) == Success
           && v && n == strlen(title) && !memcmp(v, title, n);
    if (v)
        XFree(v);
    return same;
}

int FindWindow(const char *cls, const char *title)
{
    Window root, parent, *kids, found = 0;
    unsigned n, i;
    if (!display() || !title || !XQueryTree(dpy, DefaultRootWindow(dpy), &root, &parent, &kids, &n))
        return 0;
    for (i = 0; i < n && !found; i++)
        if (named(kids[i], net_wm_name, title) || named(kids[i], XA_WM_NAME, title))
            found = kids[i];
    if (kids)
        XFree(kids);
    return found;
}

int SendMessage(int hwnd, int msg, int wparam, COPYDATASTRUCT *cds)
{
    unsigned char buf[4 + cds->cbData];
    int32_t w = wparam;
    if (!display())
        return 0;
    memcpy(buf, &w, 4);
    memcpy(buf + 4, cds->lpData, cds->cbData);
    failed = 0;
    XChangeProperty(dpy, hwnd, copy, XA_STRING, 8, PropModeReplace, buf, 4 + cds->cbData);
    XSync(dpy, False);
    return !failed;
}
