using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using mxwDotNetCS;

// Plays the host application: it makes the module's objects through the module's own code,
// gives every job input of its own and prints a line of result for each, then shows the options
// dialog and the event viewer in a window. An argument N closes that window after N seconds.
internal static unsafe class Program
{
    internal static Form Window;
    internal static EventViewer Viewer;

    [STAThread]
    private static void Main(string[] args)
    {
        Start();
        Func<string>[] jobs = { CommandKeys, BStrHolder, RectSize, WindowRects, SolidFills, DelayedDraws, OptionContainers, Holders, EventViewerTool, OptionsDialog };
        foreach (Func<string> job in jobs)
        {
            Console.WriteLine(job());
        }
        Window.Hide();
        Form form = new Form();
        form.Text = Window.Text;
        form.ClientSize = Window.ClientSize;
        form.Controls.Add(Viewer);
        CmxwOptionsDlg* dialog = OpenDialog(form);
        Viewer.AppendText("\r\noptions shown: edit a value, then OK, Cancel or Restore Defaults");
        if (args.Length > 0)
        {
            Timer timer = new Timer();
            timer.Interval = int.Parse(args[0]) * 1000;
            timer.Tick += delegate { form.Close(); };
            timer.Start();
        }
        form.ShowDialog();
        Module1.eww(dialog);
        Console.WriteLine("the window closed: the dialog ended with " + form.DialogResult + "; options " + HostValues());
    }

    internal static void Start()
    {
        if (Window != null)
        {
            return;
        }
        AddOption("Zoom", __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Double, 1.5, 1.0);
        AddOption("Title", __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_String, "Main", "Untitled");
        AddOption("Count", __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Int32, 3, 10);
        Window = new Form();
        Window.Text = "Options and events";
        Window.ClientSize = new Size(480, 320);
        Window.Show();
        Application.DoEvents();
    }

    private static void AddOption(string name, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074 type, object value, object defaultValue)
    {
        HostOption option = new HostOption();
        option.Name = name;
        option.Type = type;
        option.Value = value;
        option.Default = defaultValue;
        Host.Options.Add(option);
    }

    internal static string HostValues()
    {
        List<string> values = new List<string>();
        foreach (HostOption option in Host.Options)
        {
            values.Add(option.Name + "=" + option.Value);
        }
        return string.Join(" ", values);
    }

    /// <summary>Zeroed memory from the module's heap, as the host allocates a native object.</summary>
    internal static byte* Alloc(int size)
    {
        byte* block = (byte*)Module1.@new((uint)size);
        for (int index = 0; index < size; index++)
        {
            block[index] = 0;
        }
        return block;
    }

    internal static string CommandKeys()
    {
        // Three keys side by side: ties 1 and 2, and a key whose first byte is 0x80.
        byte* keys = Alloc(3 * sizeof(MaxCmdKey) + 4);
        *(uint*)(keys + 20) = 1;
        *(uint*)(keys + 44) = 2;
        keys[48] = 0x80;
        MaxCmdKey* one = (MaxCmdKey*)keys, two = (MaxCmdKey*)(keys + 24), high = (MaxCmdKey*)(keys + 48);
        return "command keys: tie 1 < tie 2 " + Module1.eni(one, two) + ", tie 2 < tie 1 " + Module1.eni(two, one)
            + ", a key < itself " + Module1.eni(one, one) + ", 0x80 < 0x00 " + Module1.eni(high, one);
    }

    internal static string BStrHolder()
    {
        CniBStr* held = Module1.enr((CniBStr*)Alloc(sizeof(CniBStr))), other = Module1.enr((CniBStr*)Alloc(sizeof(CniBStr)));
        *Module1.enp(held) = (char*)Marshal.StringToBSTR("event log");
        string text = Marshal.PtrToStringBSTR((IntPtr)(*Module1.enp(held)));
        Module1.enq(held);
        *Module1.enp(other) = (char*)Marshal.StringToBSTR("item");
        Module1.NiSysFreeString(Module1.enp(other));
        return "bstr holder: held \"" + text + "\"; after enq the slot is " + (*(uint*)held != 0 ? "set" : "clear")
            + ", after NiSysFreeString " + (*(uint*)other != 0 ? "set" : "clear");
    }

    internal static string RectSize()
    {
        int* rect = (int*)Alloc(sizeof(CniRect));
        rect[0] = 10;
        rect[1] = 2;
        rect[2] = 4;
        rect[3] = 9;
        return "rectangle 10,2 to 4,9: width " + Module1.eny((CniRect*)rect) + ", height " + Module1.enz((CniRect*)rect);
    }

    private static string Sides(int* rect)
    {
        return rect[0] + "," + rect[1] + "," + rect[2] + "," + rect[3];
    }

    internal static string WindowRects()
    {
        int* client = (int*)Alloc(sizeof(CniClientRect)), frame = (int*)Alloc(sizeof(CniRect)), clientToo = (int*)Alloc(sizeof(CniRect));
        HWND__* window = (HWND__*)Window.Handle;
        Module1.eoc((CniClientRect*)client, window);
        Module1.eod((CniRect*)frame, window, false);
        Module1.eod((CniRect*)clientToo, window, true);
        return "window rectangles: client " + Sides(client) + " (again " + Sides(clientToo) + "), window " + Sides(frame);
    }

    internal static string SolidFills()
    {
        using (Graphics graphics = Window.CreateGraphics())
        {
            IntPtr hdc = graphics.GetHdc();
            CniDC* dc = Module1.eoe((CniDC*)Alloc(sizeof(CniDC)), (int)hdc, true);
            int* rect = (int*)Alloc(sizeof(CniRect));
            rect[2] = 40;
            rect[3] = 40;
            // COLOR_HIGHLIGHT (13), then pure red (COLORREF 0x0000FF) beside it.
            Module1.eoa(dc, (CniRect*)rect, 13);
            rect[0] = 40;
            rect[2] = 80;
            Module1.eob(dc, (CniRect*)rect, 0x0000FF);
            graphics.ReleaseHdc(hdc);
            using (Bitmap shot = new Bitmap(80, 40))
            {
                using (Graphics copy = Graphics.FromImage(shot))
                {
                    copy.CopyFromScreen(Window.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                }
                return "solid fills: system colour 13 " + ColorTranslator.ToHtml(shot.GetPixel(20, 20)) + " (the system's "
                    + (shot.GetPixel(20, 20).ToArgb() == SystemColors.Highlight.ToArgb()) + "), given colour " + ColorTranslator.ToHtml(shot.GetPixel(60, 20))
                    + ", delayed draw " + Module1.eog(dc);
            }
        }
    }

    internal static string DelayedDraws()
    {
        std.al* list = Module1.epi((std.al*)Alloc(sizeof(std.al)));
        std.si._Node* head = *(std.si._Node**)((byte*)list + 4);
        for (uint value = 1; value <= 3; value++)
        {
            // Link a new node before the head, as the list's push_back does.
            std.si._Node* node = (std.si._Node*)Alloc(12), last = *Module1.eor(head);
            *(uint*)Module1.epf(node) = value;
            Module1.ept(Module1.eoo(node), &head);
            Module1.ept(Module1.eor(node), &last);
            Module1.eps(null, Module1.eoo(last), &node);
            Module1.eps(null, Module1.eor(head), &node);
            *(uint*)((byte*)list + 8) += 1;
        }
        std.al.an* it = (std.al.an*)Alloc(8), end = Module1.epc(list, (std.al.an*)Alloc(8));
        string walked = "";
        for (Module1.eov(it, *Module1.eoo(head), list); Module1.epa((std.al.am*)it, (std.al.am*)end); )
        {
            std.si._Node* node = *(std.si._Node**)((byte*)it + 4);
            walked += " " + *(uint*)Module1.epf(node);
            Module1.eow((std.al.am*)it, *Module1.eoo(node), list);
        }
        bool atEnd = Module1.epb((std.al.am*)it, (std.al.am*)end);
        Module1.eoj(list);
        return "delayed draws: walked" + walked + ", end reached " + atEnd + ", freed to head " + *(uint*)((byte*)list + 4) + " size " + *(uint*)((byte*)list + 8);
    }

    internal static std.fh* Text(string text)
    {
        std.fh* value = (std.fh*)Alloc(sizeof(std.fh));
        Module1.gxe(value);
        for (int index = 0; index < text.Length; index++)
        {
            ((char*)((byte*)value + 4))[index] = text[index];
        }
        *(uint*)((byte*)value + 20) = (uint)text.Length;
        return value;
    }

    internal static string OptionContainers()
    {
        std.kz* values = Module1.ewy((std.kz*)Alloc(sizeof(std.kz)));
        bool reserved = Module1.ext(values, 3);
        byte* first = *(byte**)((byte*)values + 4);
        Module1.ewq((CmxwOptionsDlg.StrVal*)first);
        Module1.ewq((CmxwOptionsDlg.StrVal*)(first + 28));
        *(byte**)((byte*)values + 8) = first + 56;
        Module1.ewz(values);
        uint* tidy = (uint*)values;
        string vector = "reserve 3 " + reserved + ", tidy " + tidy[1] + " " + tidy[2] + " " + tidy[3] + ", reserve 0 " + Module1.ext(values, 0);
        byte* heads = Alloc(48), arg = Alloc(4);
        Module1.eya((std.hu*)heads, (std.tx*)arg, null);
        Module1.eyg((std.hv*)(heads + 12), (std.tx*)arg, null);
        Module1.eyl((std.hw*)(heads + 24), (std.tx*)arg, null);
        Module1.eyq((std.hx*)(heads + 36), (std.ty*)arg, null);
        int[] isNil = { 73, 61, 85, 17 };
        string maps = "";
        for (int map = 0; map < 4; map++)
        {
            byte* head = *(byte**)(heads + 12 * map + 4);
            maps += " " + (head[isNil[map]] == 1 && *(byte**)head == head && *(byte**)(head + 4) == head && *(byte**)(head + 8) == head && *(uint*)(heads + 12 * map + 8) == 0);
        }
        uint low = 1, high = 2;
        ulong* iterator = (ulong*)Alloc(8);
        *iterator = ulong.MaxValue;
        Module1.ezc((std.hu.iterator*)iterator);
        return "option containers: " + vector + "; maps empty" + maps + "; \"abc\" < \"abd\" " + Module1.eye(null, Text("abc"), Text("abd"))
            + ", key 1 < 2 " + Module1.eyu(null, (jg*)&low, (jg*)&high) + " " + Module1.fab((jg*)&low, (jg*)&high) + " " + Module1.fas((jh*)&high, (jh*)&low)
            + "; max sizes " + Module1.ezi(null) + " " + Module1.ezn(null) + " " + Module1.ezs(null) + " " + Module1.ezx(null) + "; iterator at nothing " + (*iterator == 0);
    }

    internal static string Holders()
    {
        uint* none = (uint*)Alloc(4), some = (uint*)Alloc(4);
        *some = (uint)some;
        byte* info = Alloc(32), holder = Alloc(4), flag = Alloc(1);
        info[28] = 1;
        Module1.epx((CmxUIItemInfo*)holder, (_mxUIItemInfo*)info);
        flag[0] = 1;
        Module1.epu((CMaxBOOL*)flag);
        CNIIM* item = (CNIIM*)Alloc(4);
        *(IntPtr*)item = Marshal.StringToBSTR("item");
        Module1.ens(item);
        return "holders: empty " + Module1.erb((ti*)none) + " " + Module1.eri((ru*)none) + " " + Module1.erj((rq*)none) + " " + Module1.etc((tn*)none)
            + ", held " + Module1.erb((ti*)some) + " " + Module1.eri((ru*)some) + " " + Module1.erj((rq*)some) + " " + Module1.etc((tn*)some)
            + " gives it back " + (Module1.erc((ti*)some) == some) + "; item info flags " + info[28] + " kept " + (*(byte**)holder == info)
            + "; provider " + (Module1.epw(null) == Module1.epw(null) && Module1.epw(null) != null) + "; bool " + flag[0] + "; item released " + (*(uint*)item == 0);
    }

    internal static string EventViewerTool()
    {
        CmxwEventViewer* tool = Module1.eqm((CmxwEventViewer*)Alloc(sizeof(CmxwEventViewer)));
        ImxwToolViewsContainer* container = (ImxwToolViewsContainer*)Alloc(4);
        IUnknown* views;
        Module1.eqo((CmxwEventViewer*)((byte*)tool + 4), container, null, &views);
        bool kept = *(void**)((byte*)views + 4) == tool && *(void**)((byte*)views + 8) == container && *(void**)((byte*)views + 124) == tool;
        CmxwEventView* view = Module1.eqp((CmxwEventView*)Alloc(sizeof(CmxwEventView)));
        Viewer = (EventViewer)Module1.emz(*(Microsoft.VisualC.MFC.CWinFormsControlSite**)((byte*)view + 232));
        Viewer.Dock = DockStyle.Bottom;
        Viewer.Height = 100;
        Window.Controls.Add(Viewer);
        Module1.eqr(tool, view);
        Viewer.AppendText("plug-in loaded\r\noptions read");
        int shown = Viewer.Lines.Length;
        int before = Host.Codes.Count;
        Module1.eqt(tool);
        int after = Viewer.Lines.Length;
        Module1.equ(tool, false);
        Module1.equ(tool, true);
        Viewer.AppendText("events cleared and shown again");
        return "event viewer: views keep the tool " + kept + ", " + shown + " event lines shown, " + after + " after refresh; host got "
            + string.Join(" ", Host.Codes.GetRange(before, Host.Codes.Count - before));
    }

    /// <summary>Creates an options dialog, puts its OptionsDlg into the form and opens it.</summary>
    internal static CmxwOptionsDlg* OpenDialog(Form form)
    {
        CmxwOptionsDlg* dialog = Module1.ewh((CmxwOptionsDlg*)Alloc(sizeof(CmxwOptionsDlg)));
        OptionsDlg view = (OptionsDlg)((GCHandle)new IntPtr(*(int*)((byte*)dialog + 200))).Target;
        view.Dock = DockStyle.Fill;
        form.Controls.Add(view);
        view.BringToFront();
        Module1.ewi(dialog);
        return dialog;
    }

    internal static string Shown(Form form)
    {
        string shown = "";
        foreach (DataGridViewRow row in ((DataGridView)form.Controls[0].Controls[0]).Rows)
        {
            shown += " " + row.Cells[0].Value + "=" + row.Cells[1].Value;
        }
        return shown;
    }

    internal static void Edit(Form form, int row, string value)
    {
        ((DataGridView)form.Controls[0].Controls[0]).Rows[row].Cells[1].Value = value;
    }

    internal static void Click(Form form, string button)
    {
        ((Button)form.Controls[0].Controls.Find(button, true)[0]).PerformClick();
    }

    internal static string OptionsDialog()
    {
        Form form = new Form();
        form.Show();
        CmxwOptionsDlg* dialog = OpenDialog(form);
        string line = "options dialog: shown" + Shown(form) + " with " + Module1.ewo(dialog, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Double)
            + ", " + Module1.ewo(dialog, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_String) + ", " + Module1.ewo(dialog, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Int32)
            + ", observer " + (Module1.ewl(dialog) == DotNetObserver.GetObserver(2));
        Edit(form, 2, "7");
        Click(form, "ok");
        line += "; Count 7 then OK: " + form.DialogResult + ", host " + HostValues();
        Module1.eww(dialog);
        form.Close();
        form = new Form();
        form.Show();
        dialog = OpenDialog(form);
        Edit(form, 0, "2.5");
        Click(form, "defaults");
        line += "; Zoom 2.5 then Restore Defaults shows" + Shown(form);
        Click(form, "cancel");
        line += ", then Cancel: " + form.DialogResult + ", host " + HostValues();
        Module1.eww(dialog);
        form.Close();
        return line + "; closed and detached, view disposed " + ((Control)((GCHandle)new IntPtr(*(int*)((byte*)dialog + 200))).Target).IsDisposed;
    }
}
