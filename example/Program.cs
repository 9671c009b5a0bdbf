/*
 * Runs a fixed list of jobs. Each job builds native layouts in zeroed memory from the module heap,
 * calls Module1 members on them, reads the results back at fixed byte offsets and returns one
 * console line. Window and Viewer are the state the jobs share. Start must create Window before
 * any job draws on it, and EventViewerTool creates the Viewer that Main later moves. Every layout
 * steps pointers by 4 bytes and casts them to int or uint, so the code depends on a 32-bit
 * process.
 */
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
    /// <summary>
    /// Created once by Start; WindowRects reads its handle and SolidFills draws on it.
    /// </summary>
    internal static Form Window;
    /// <summary>
    /// Set only by EventViewerTool, which therefore has to run before Main moves the control into
    /// the final form.
    /// </summary>
    internal static EventViewer Viewer;

    [STAThread]
    private static void Main(string[] args)
    {
        Start();
        // The order matters: OptionsDialog presses OK on an edit, so the final dialog loads
        // whatever that OK left in Host.Options.
        Func<string>[] jobs = { CommandKeys, BStrHolder, RectSize, WindowRects, SolidFills, DelayedDraws, OptionContainers, Holders, EventViewerTool, OptionsDialog };
        foreach (Func<string> job in jobs)
        {
            Console.WriteLine(job());
        }
        Window.Hide();
        Form form = new Form();
        form.Text = Window.Text;
        form.ClientSize = Window.ClientSize;
        // A control has one parent, so adding Viewer here takes it out of Window's controls.
        form.Controls.Add(Viewer);
        CmxwOptionsDlg* dialog = OpenDialog(form);
        Viewer.AppendText("\r\noptions shown: edit a value, then OK, Cancel or Restore Defaults");
        if (args.Length > 0)
        {
            Timer timer = new Timer();
            // The argument is in whole seconds and Interval is in milliseconds, so "5" gives 5000;
            // text that isn't an integer makes int.Parse throw.
            timer.Interval = int.Parse(args[0]) * 1000;
            timer.Tick += delegate { form.Close(); };
            timer.Start();
        }
        form.ShowDialog();
        // The dialog is destroyed only after the modal loop has ended.
        Module1.OnDestroy(dialog);
        // Reads Host.Options after the dialog is gone, so an OK pressed in the window shows up
        // here.
        Console.WriteLine("the window closed: the dialog ended with " + form.DialogResult + "; options " + HostValues());
    }

    /// <summary>
    /// The Window check makes every later call return at once, so the three options are added only
    /// once.
    /// </summary>
    internal static void Start()
    {
        if (Window != null)
        {
            return;
        }
        // Each option has a current value and a default: Zoom 1.5 against 1.0, Title "Main"
        // against "Untitled", Count 3 against 10.
        AddOption("Zoom", __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Double, 1.5, 1.0);
        AddOption("Title", __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_String, "Main", "Untitled");
        AddOption("Count", __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Int32, 3, 10);
        Window = new Form();
        Window.Text = "Options and events";
        Window.ClientSize = new Size(480, 320);
        Window.Show();
        // Lets the shown window handle its pending messages and appear before the jobs read its
        // rectangles and copy its pixels from the screen.
        Application.DoEvents();
    }

    /// <summary>
    /// Appends without checking for a name that is already there.
    /// </summary>
    private static void AddOption(string name, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074 type, object value, object defaultValue)
    {
        HostOption option = new HostOption();
        option.Name = name;
        option.Type = type;
        option.Value = value;
        option.Default = defaultValue;
        Host.Options.Add(option);
    }

    /// <summary>
    /// Joins name=value pairs in list order; just after Start this gives "Zoom=1.5 Title=Main
    /// Count=3".
    /// </summary>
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
        // Clears the block byte by byte, so jobs can leave fields unset and rely on zero, such as
        // two rectangle sides or an iterator's slots.
        for (int index = 0; index < size; index++)
        {
            block[index] = 0;
        }
        return block;
    }

    /// <summary>
    /// Each key is 24 bytes, so the 76-byte block holds keys at 0, 24 and 48. The 1 and the 2 go 20
    /// bytes into the first and second keys, so those two keys differ only there, and the third key
    /// differs from the first only in its first byte.
    /// </summary>
    internal static string CommandKeys()
    {
        // Three keys side by side: ties 1 and 2, and a key whose first byte is 0x80.
        byte* keys = Alloc(3 * sizeof(MaxCmdKey) + 4);
        *(uint*)(keys + 20) = 1;
        *(uint*)(keys + 44) = 2;
        keys[48] = 0x80;
        MaxCmdKey* one = (MaxCmdKey*)keys, two = (MaxCmdKey*)(keys + 24), high = (MaxCmdKey*)(keys + 48);
        return "command keys: tie 1 < tie 2 " + Module1.op_LessThan(one, two) + ", tie 2 < tie 1 " + Module1.op_LessThan(two, one)
            + ", a key < itself " + Module1.op_LessThan(one, one) + ", 0x80 < 0x00 " + Module1.op_LessThan(high, one);
    }

    internal static string BStrHolder()
    {
        // The first holder's BSTR is read back and then destroyed; the second's goes to
        // NiSysFreeString. Afterwards each report reads the holder's 4-byte slot at +0.
        CniBStr* held = Module1.ctor((CniBStr*)Alloc(sizeof(CniBStr))), other = Module1.ctor((CniBStr*)Alloc(sizeof(CniBStr)));
        *Module1.op_AddressOf(held) = (char*)Marshal.StringToBSTR("event log");
        string text = Marshal.PtrToStringBSTR((IntPtr)(*Module1.op_AddressOf(held)));
        Module1.dtor(held);
        *Module1.op_AddressOf(other) = (char*)Marshal.StringToBSTR("item");
        Module1.NiSysFreeString(Module1.op_AddressOf(other));
        return "bstr holder: held \"" + text + "\"; after the destructor the slot is " + (*(uint*)held != 0 ? "set" : "clear")
            + ", after NiSysFreeString " + (*(uint*)other != 0 ? "set" : "clear");
    }

    /// <summary>
    /// Writes the four ints in memory order 10, 2, 4, 9, where the third is below the first, and
    /// reports what Width and Height give for that.
    /// </summary>
    internal static string RectSize()
    {
        int* rect = (int*)Alloc(sizeof(CniRect));
        rect[0] = 10;
        rect[1] = 2;
        rect[2] = 4;
        rect[3] = 9;
        return "rectangle 10,2 to 4,9: width " + Module1.Width((CniRect*)rect) + ", height " + Module1.Height((CniRect*)rect);
    }

    /// <summary>
    /// Formats the four 4-byte ints in memory order, for example "10,2,4,9".
    /// </summary>
    private static string Sides(int* rect)
    {
        return rect[0] + "," + rect[1] + "," + rect[2] + "," + rect[3];
    }

    /// <summary>
    /// Builds three rectangles from one window handle, so the client-rect result and the CniRect
    /// result made with true can be compared side by side.
    /// </summary>
    internal static string WindowRects()
    {
        int* client = (int*)Alloc(sizeof(CniClientRect)), frame = (int*)Alloc(sizeof(CniRect)), clientToo = (int*)Alloc(sizeof(CniRect));
        HWND__* window = (HWND__*)Window.Handle;
        Module1.ctor((CniClientRect*)client, window);
        Module1.ctor((CniRect*)frame, window, false);
        Module1.ctor((CniRect*)clientToo, window, true);
        return "window rectangles: client " + Sides(client) + " (again " + Sides(clientToo) + "), window " + Sides(frame);
    }

    internal static string SolidFills()
    {
        using (Graphics graphics = Window.CreateGraphics())
        {
            IntPtr hdc = graphics.GetHdc();
            // The wrapper is built with true, which is the flag that IsDelayDraw is asked about at
            // the end.
            CniDC* dc = Module1.ctor((CniDC*)Alloc(sizeof(CniDC)), (int)hdc, true);
            int* rect = (int*)Alloc(sizeof(CniRect));
            // Alloc zeroed the first two sides, so the first square spans 0,0 to 40,40.
            rect[2] = 40;
            rect[3] = 40;
            // COLOR_HIGHLIGHT (13), then pure red (COLORREF 0x0000FF) beside it.
            Module1.FillSysColorRect(dc, (CniRect*)rect, 13);
            // The second square spans 40,0 to 80,40, next to the first.
            rect[0] = 40;
            rect[2] = 80;
            Module1.FillSolidRect(dc, (CniRect*)rect, 0x0000FF);
            // The HDC is released before anything else draws, because a Graphics can't be used
            // while GetHdc's handle is out.
            graphics.ReleaseHdc(hdc);
            using (Bitmap shot = new Bitmap(80, 40))
            {
                using (Graphics copy = Graphics.FromImage(shot))
                {
                    // Copies what is on the screen, so a window covering Window at this moment
                    // changes the sampled pixels.
                    copy.CopyFromScreen(Window.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                }
                // Samples the middle of each square: (20,20) in the first and (60,20) in the
                // second.
                return "solid fills: system colour 13 " + ColorTranslator.ToHtml(shot.GetPixel(20, 20)) + " (the system's "
                    + (shot.GetPixel(20, 20).ToArgb() == SystemColors.Highlight.ToArgb()) + "), given colour " + ColorTranslator.ToHtml(shot.GetPixel(60, 20))
                    + ", delayed draw " + Module1.IsDelayDraw(dc);
            }
        }
    }

    internal static string DelayedDraws()
    {
        std.list* list = Module1.ctor((std.list*)Alloc(sizeof(std.list)));
        std.si._Node* head = *(std.si._Node**)((byte*)list + 4);
        // Nodes are 12 bytes from Alloc, the same @new heap that the list's _Tidy frees with
        // delete.
        for (uint value = 1; value <= 3; value++)
        {
            // Link a new node before the head, as the list's push_back does.
            std.si._Node* node = (std.si._Node*)Alloc(12), last = *Module1._Prevnode(head);
            *(uint*)Module1._Myval(node) = value;
            // last was read before head's prev is rewritten, so it is the old last node, and after
            // three passes the order from the head is 1, 2, 3. No list member inserts the node, so
            // the size at +8 is bumped by hand.
            Module1._Construct(Module1._Nextnode(node), &head);
            Module1._Construct(Module1._Prevnode(node), &last);
            Module1.construct(null, Module1._Nextnode(last), &node);
            Module1.construct(null, Module1._Prevnode(head), &node);
            *(uint*)((byte*)list + 8) += 1;
        }
        std.list.iterator* it = (std.list.iterator*)Alloc(8), end = Module1.end(list, (std.list.iterator*)Alloc(8));
        string walked = "";
        // Starts at the head's next node, the first one, and stops at end; a correct walk gives "
        // 1 2 3".
        for (Module1.ctor(it, *Module1._Nextnode(head), list); Module1.op_Inequality((std.list.const_iterator*)it, (std.list.const_iterator*)end); )
        {
            std.si._Node* node = *(std.si._Node**)((byte*)it + 4);
            walked += " " + *(uint*)Module1._Myval(node);
            // Advances by rebuilding the iterator on the current node's next, not by an increment.
            Module1.ctor((std.list.const_iterator*)it, *Module1._Nextnode(node), list);
        }
        bool atEnd = Module1.op_Equality((std.list.const_iterator*)it, (std.list.const_iterator*)end);
        // The list's own memory stays allocated, so the report can still read its head and size at
        // +4 and +8.
        Module1.dtor(list);
        return "delayed draws: walked" + walked + ", end reached " + atEnd + ", freed to head " + *(uint*)((byte*)list + 4) + " size " + *(uint*)((byte*)list + 8);
    }

    /// <summary>
    /// _Tidy sets the capacity to 7, so c_str reads the inline buffer at +4. That buffer ends where
    /// the length at +20 begins, which leaves room for 8 chars, so the text may have at most 7. The
    /// char after the text stays zero from Alloc and ends the string.
    /// </summary>
    internal static std.wstring* Text(string text)
    {
        std.wstring* value = (std.wstring*)Alloc(sizeof(std.wstring));
        Module1._Tidy(value);
        for (int index = 0; index < text.Length; index++)
        {
            ((char*)((byte*)value + 4))[index] = text[index];
        }
        *(uint*)((byte*)value + 20) = (uint)text.Length;
        return value;
    }

    internal static string OptionContainers()
    {
        std.vector* values = Module1.ctor((std.vector*)Alloc(sizeof(std.vector)));
        bool reserved = Module1._Buy(values, 3);
        byte* first = *(byte**)((byte*)values + 4);
        Module1.ctor((CmxwOptionsDlg.StrVal*)first);
        // Setting +8 to first + 56 marks both 28-byte elements as in use before the destructor
        // runs.
        Module1.ctor((CmxwOptionsDlg.StrVal*)(first + 28));
        *(byte**)((byte*)values + 8) = first + 56;
        Module1.dtor(values);
        // Reads the words at +4, +8 and +12 after the destructor, then asks _Buy for zero
        // elements.
        uint* tidy = (uint*)values;
        string vector = "reserve 3 " + reserved + ", tidy " + tidy[1] + " " + tidy[2] + " " + tidy[3] + ", reserve 0 " + Module1._Buy(values, 0);
        // Four 12-byte map objects sit at 0, 12, 24 and 36 and share one zeroed argument. In each,
        // +4 holds the head node and +8 the size.
        byte* heads = Alloc(48), arg = Alloc(4);
        Module1.ctor((std.hu*)heads, (std.tx*)arg, null);
        Module1.ctor((std.hv*)(heads + 12), (std.tx*)arg, null);
        Module1.ctor((std.hw*)(heads + 24), (std.tx*)arg, null);
        Module1.ctor((std.hx*)(heads + 36), (std.ty*)arg, null);
        // Each index is the last byte of its head node as _Buyheadnode sizes it: 16+56+2 = 74
        // gives 73, 62 gives 61, 86 gives 85, and 18 gives 17.
        int[] isNil = { 73, 61, 85, 17 };
        string maps = "";
        for (int map = 0; map < 4; map++)
        {
            byte* head = *(byte**)(heads + 12 * map + 4);
            maps += " " + (head[isNil[map]] == 1 && *(byte**)head == head && *(byte**)(head + 4) == head && *(byte**)(head + 8) == head && *(uint*)(heads + 12 * map + 8) == 0);
        }
        uint low = 1, high = 2;
        // Starts as all ones, so only a constructor that writes zero over all eight bytes makes
        // the last check true.
        ulong* iterator = (ulong*)Alloc(8);
        *iterator = ulong.MaxValue;
        Module1.ctor((std.hu.iterator*)iterator);
        return "option containers: " + vector + "; maps empty" + maps + "; \"abc\" < \"abd\" " + Module1.op_FunctionCall(null, Text("abc"), Text("abd"))
            + ", key 1 < 2 " + Module1.op_FunctionCall(null, (jg*)&low, (jg*)&high) + " " + Module1.op_LessThan((jg*)&low, (jg*)&high) + " " + Module1.op_LessThan((jh*)&high, (jh*)&low)
            + "; max sizes " + Module1.max_size((std.hu*)heads) + " " + Module1.max_size((std.hv*)(heads + 12)) + " " + Module1.max_size((std.hw*)(heads + 24)) + " " + Module1.max_size((std.hx*)(heads + 36)) + "; iterator at nothing " + (*iterator == 0);
    }

    internal static string Holders()
    {
        // none holds 0 and some holds its own address, so op_Implicit sees an empty slot and a set
        // one.
        uint* none = (uint*)Alloc(4), some = (uint*)Alloc(4);
        *some = (uint)some;
        // info has 1 at +28; the report reads it again after the holder's constructor and checks
        // that the holder keeps info at +0.
        byte* info = Alloc(32), holder = Alloc(4), flag = Alloc(1);
        info[28] = 1;
        Module1.ctor((CmxUIItemInfo*)holder, (_mxUIItemInfo*)info);
        flag[0] = 1;
        Module1.ctor((CMaxBOOL*)flag);
        CNIIM* item = (CNIIM*)Alloc(4);
        *(IntPtr*)item = Marshal.StringToBSTR("item");
        Module1.dtor(item);
        // GetProvider is called three times: two calls must agree and a third must be non-null.
        return "holders: empty " + Module1.op_Implicit((ImxwBaseInfoPtr*)none) + " " + Module1.op_Implicit((ImxwContainerPtr*)none) + " " + Module1.op_Implicit((rq*)none) + " " + Module1.op_Implicit((ImxwEBasePtr*)none)
            + ", held " + Module1.op_Implicit((ImxwBaseInfoPtr*)some) + " " + Module1.op_Implicit((ImxwContainerPtr*)some) + " " + Module1.op_Implicit((rq*)some) + " " + Module1.op_Implicit((ImxwEBasePtr*)some)
            + " gives it back " + (Module1.op_MemberSelection((ImxwBaseInfoPtr*)some) == some) + "; item info flags " + info[28] + " kept " + (*(byte**)holder == info)
            + "; provider " + (Module1.GetProvider(null) == Module1.GetProvider(null) && Module1.GetProvider(null) != null) + "; bool " + flag[0] + "; item released " + (*(uint*)item == 0);
    }

    internal static string EventViewerTool()
    {
        CmxwEventViewer* tool = Module1.ctor((CmxwEventViewer*)Alloc(sizeof(CmxwEventViewer)));
        ImxwToolViewsContainer* container = (ImxwToolViewsContainer*)Alloc(4);
        IUnknown* views;
        // The views get the tool at +4. The check compares the views' slots +4, +8 and +124, the
        // last slot of the 128-byte block, with the tool and the container.
        Module1.CreateToolViews((CmxwEventViewer*)((byte*)tool + 4), container, null, &views);
        bool kept = *(void**)((byte*)views + 4) == tool && *(void**)((byte*)views + 8) == container && *(void**)((byte*)views + 124) == tool;
        CmxwEventView* view = Module1.ctor((CmxwEventView*)Alloc(sizeof(CmxwEventView)));
        // The view's constructor put a site holding a new EventViewer at +232, and GetControl
        // hands that control back.
        Viewer = (EventViewer)Module1.GetControl(*(Microsoft.VisualC.MFC.CWinFormsControlSite**)((byte*)view + 232));
        Viewer.Dock = DockStyle.Bottom;
        Viewer.Height = 100;
        Window.Controls.Add(Viewer);
        Module1.SetView(tool, view);
        Viewer.AppendText("plug-in loaded\r\noptions read");
        // The two appended lines give 2 here.
        int shown = Viewer.Lines.Length;
        // Counting first lets the report show only the codes sent from Clear onward.
        int before = Host.Codes.Count;
        Module1.Clear(tool);
        int after = Viewer.Lines.Length;
        Module1.OnShow(tool, false);
        Module1.OnShow(tool, true);
        Viewer.AppendText("events cleared and shown again");
        return "event viewer: views keep the tool " + kept + ", " + shown + " event lines shown, " + after + " after refresh; host got "
            + string.Join(" ", Host.Codes.GetRange(before, Host.Codes.Count - before));
    }

    /// <summary>Creates an options dialog, puts its OptionsDlg into the form and opens it.</summary>
    internal static CmxwOptionsDlg* OpenDialog(Form form)
    {
        CmxwOptionsDlg* dialog = Module1.ctor((CmxwOptionsDlg*)Alloc(sizeof(CmxwOptionsDlg)));
        // The constructor stored a GCHandle to a new OptionsDlg at +200 as an int; turning it back
        // gives the control.
        OptionsDlg view = (OptionsDlg)((GCHandle)new IntPtr(*(int*)((byte*)dialog + 200))).Target;
        view.Dock = DockStyle.Fill;
        form.Controls.Add(view);
        // Moves the view to index 0 of form.Controls, which Shown, Edit and Click rely on. Being
        // docked last, it also fills the space the bottom-docked Viewer leaves in Main.
        view.BringToFront();
        Module1.OnInitDialog(dialog);
        return dialog;
    }

    internal static string Shown(Form form)
    {
        string shown = "";
        // Controls[0] of the view is its grid, which OptionsDlg adds first.
        foreach (DataGridViewRow row in ((DataGridView)form.Controls[0].Controls[0]).Rows)
        {
            shown += " " + row.Cells[0].Value + "=" + row.Cells[1].Value;
        }
        return shown;
    }

    /// <summary>
    /// Setting a value cell raises the grid's CellValueChanged, so the edit goes through the
    /// converter and the observer like a typed one. Rows follow Start's order, so row 0 is Zoom and
    /// row 2 is Count.
    /// </summary>
    internal static void Edit(Form form, int row, string value)
    {
        ((DataGridView)form.Controls[0].Controls[0]).Rows[row].Cells[1].Value = value;
    }

    /// <summary>
    /// Find searches nested controls because the buttons sit in a panel. PerformClick only acts on
    /// a button that can be selected, so the form is shown first.
    /// </summary>
    internal static void Click(Form form, string button)
    {
        ((Button)form.Controls[0].Controls.Find(button, true)[0]).PerformClick();
    }

    internal static string OptionsDialog()
    {
        Form form = new Form();
        form.Show();
        CmxwOptionsDlg* dialog = OpenDialog(form);
        // Asks for the converter of each value type, and compares the dialog's observer with the
        // shared one for id 2.
        string line = "options dialog: shown" + Shown(form) + " with " + Module1.GetConverterName(dialog, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Double)
            + ", " + Module1.GetConverterName(dialog, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_String) + ", " + Module1.GetConverterName(dialog, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Int32)
            + ", observer " + (Module1.GetObserver(dialog) == DotNetObserver.GetObserver(2));
        Edit(form, 2, "7");
        Click(form, "ok");
        // The host part shows whether OK copied the edited Count 7 into Host.Options.
        line += "; Count 7 then OK: " + form.DialogResult + ", host " + HostValues();
        Module1.OnDestroy(dialog);
        form.Close();
        form = new Form();
        form.Show();
        // A fresh form and dialog run the second round, starting from the values the first OK
        // left.
        dialog = OpenDialog(form);
        Edit(form, 0, "2.5");
        Click(form, "defaults");
        line += "; Zoom 2.5 then Restore Defaults shows" + Shown(form);
        Click(form, "cancel");
        // Shows whether Cancel kept Host.Options as the first OK left them.
        line += ", then Cancel: " + form.DialogResult + ", host " + HostValues();
        Module1.OnDestroy(dialog);
        form.Close();
        // Reads the GCHandle at +200 again after OnDestroy to report whether the view was
        // disposed.
        return line + "; closed and detached, view disposed " + ((Control)((GCHandle)new IntPtr(*(int*)((byte*)dialog + 200))).Target).IsDisposed;
    }
}
