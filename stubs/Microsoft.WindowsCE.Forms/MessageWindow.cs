// Stand-in for Microsoft.WindowsCE.Forms (MessageWindow, Message), a Windows CE assembly that no
// package registry serves. Only the members RasEntry uses: a window handle that native code can post
// messages to, and the WndProc that receives them.
using System;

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
        public IntPtr Hwnd { get; private set; }

        public MessageWindow()
        {
            Hwnd = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(this, System.Runtime.InteropServices.GCHandleType.Weak);
        }

        protected virtual void WndProc(ref Message m)
        {
        }

        public void Dispose()
        {
            if (Hwnd != IntPtr.Zero)
                System.Runtime.InteropServices.GCHandle.FromIntPtr(Hwnd).Free();
            Hwnd = IntPtr.Zero;
        }
    }
}
