// Stand-in for Microsoft.WindowsCE.Forms (MessageWindow, Message), a Windows CE assembly that no
// package registry serves. Only the members RasEntry uses: a window handle that native code can post
// messages to, and the WndProc that receives them. The handle is a GCHandle of the window; the
// native stand-ins (stubs/native, coredll) hand each message posted to it to the window procedure
// registered here, on their own thread.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public IntPtr HWnd;
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
        public IntPtr Result;
    }

    public class MessageWindow : IDisposable
    {
        delegate void WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        // Kept in a static field so that the native side can call it for the life of the process
        static readonly WindowProc _windowProc = Dispatch;

        [DllImport("coredll")]
        static extern void MessageWindowRegister(WindowProc proc);

        static MessageWindow()
        {
            MessageWindowRegister(_windowProc);
        }

        static void Dispatch(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            MessageWindow window = GCHandle.FromIntPtr(hwnd).Target as MessageWindow;
            if (window == null)
                return;
            Message m = new Message { HWnd = hwnd, Msg = msg, WParam = wParam, LParam = lParam };
            window.WndProc(ref m);
        }

        public IntPtr Hwnd { get; private set; }

        public MessageWindow()
        {
            Hwnd = (IntPtr)GCHandle.Alloc(this, GCHandleType.Weak);
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        public void Dispose()
        {
            if (Hwnd != IntPtr.Zero)
                GCHandle.FromIntPtr(Hwnd).Free();
            Hwnd = IntPtr.Zero;
        }
    }
}
