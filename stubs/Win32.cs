using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for the Win32 calls that Module1 makes (user32, gdi32, oleaut32), done through Mono's
// WinForms and System.Drawing. An HWND is a control's Handle; an HDC is what Graphics.GetHdc() gives.
internal unsafe partial class Module1
{
    // The KnownColor of each COLOR_ index from COLOR_SCROLLBAR (0) to COLOR_MENUBAR (30); 25 has none.
    private static readonly short[] sysColors = { 23, 11, 2, 17, 21, 24, 25, 22, 26, 3, 1, 16, 4, 13, 14, 5, 6, 12, 10, 18, 9, 7, 8, 20, 19, 0, 15, 171, 172, 174, 173 };
    private static readonly Dictionary<int, uint> backColors = new Dictionary<int, uint>();

    internal static uint GetSysColor(int index)
    {
        if ((uint)index >= sysColors.Length || sysColors[index] == 0)
        {
            return 0;
        }
        return (uint)ColorTranslator.ToWin32(Color.FromKnownColor((KnownColor)sysColors[index]));
    }

    // The background colour of an HDC: white until SetBkColor gives another.
    private static uint backColor(int hdc)
    {
        uint color;
        return backColors.TryGetValue(hdc, out color) ? color : 0xFFFFFF;
    }

    internal static uint SetBkColor(int hdc, uint color)
    {
        uint previous = backColor(hdc);
        backColors[hdc] = color;
        return previous;
    }

    internal static int ExtTextOutW(int hdc, int x, int y, uint options, tagRECT* rect, uint text, uint count, uint dx)
    {
        // ETO_OPAQUE (2) fills the rectangle with the background colour; there is never text.
        if ((options & 2) != 0 && rect != null)
        {
            int* r = (int*)rect;
            using (Graphics graphics = Graphics.FromHdc((System.IntPtr)hdc))
            using (SolidBrush brush = new SolidBrush(ColorTranslator.FromWin32((int)backColor(hdc))))
            {
                graphics.FillRectangle(brush, r[0], r[1], r[2] - r[0], r[3] - r[1]);
            }
        }
        return 1;
    }

    private static void setRect(tagRECT* rect, Rectangle bounds)
    {
        int* r = (int*)rect;
        r[0] = bounds.Left;
        r[1] = bounds.Top;
        r[2] = bounds.Right;
        r[3] = bounds.Bottom;
    }

    internal static int GetClientRect(HWND__* window, tagRECT* rect)
    {
        setRect(rect, Control.FromHandle((System.IntPtr)window).ClientRectangle);
        return 1;
    }

    internal static int GetWindowRect(HWND__* window, tagRECT* rect)
    {
        Control control = Control.FromHandle((System.IntPtr)window);
        setRect(rect, control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds));
        return 1;
    }

    internal static void SysFreeString(uint str)
    {
        Marshal.FreeBSTR((System.IntPtr)(int)str);
    }
}
