using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DrareNex
{
    [StructLayout(LayoutKind.Sequential)]
    struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }

    class MessageHelper
    {
        public const int WM_COPYDATA = 0x004A;

        [DllImport("User32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);
        [DllImport("User32.dll")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        public int GetWindowId(string className, string windowName)
        {
            return FindWindow(className, windowName);
        }

        public int SendWindowsStringMessage(int hWnd, int wParam, string msg)
        {
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            cds.cbData = Encoding.Default.GetBytes(msg).Length + 1;
            cds.lpData = msg;
            return SendMessage(hWnd, WM_COPYDATA, wParam, ref cds);
        }
    }
}
