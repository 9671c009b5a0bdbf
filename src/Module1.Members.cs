using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using mxwDotNetCS;

// The members that Module1.cs calls and that the module itself holds: its own objects' creation,
// the event viewer tool, the options dialog and the C++ library parts compiled into the module.
internal unsafe partial class Module1
{
    private static CmxProvider* provider;

    internal static CniDC* ctor(CniDC* self, int hdc, [MarshalAs(UnmanagedType.U1)] bool delayDraw)
    {
        // The device context handle at +4, the delayed-draw flag at +8.
        *(int*)((byte*)self + 4) = hdc;
        *(byte*)((byte*)self + 8) = (byte)(delayDraw ? 1 : 0);
        return self;
    }

    internal static std.si._Node* _Buyheadnode(std.list* self)
    {
        std.si._Node* head;
        // A node is next at +0, prev at +4 and the value at +8; the head links to itself.
        head = (std.si._Node*)@new(12);
        *(void**)head = head;
        *(void**)((byte*)head + 4) = head;
        return head;
    }

    internal static void _Tidy(std.list* self)
    {
        std.si._Node* head, node, next;
        head = *(std.si._Node**)((byte*)self + 4);
        if (head != null)
        {
            for (node = *(std.si._Node**)head; node != head; node = next)
            {
                next = *(std.si._Node**)node;
                delete(node);
            }
            delete(head);
        }
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
    }

    internal static void _Tidy(std.wstring* self)
    {
        // The length at +20, the capacity at +24, the first char of the buffer at +4.
        *(uint*)((byte*)self + 20) = 0;
        *(uint*)((byte*)self + 24) = 7;
        *(char*)((byte*)self + 4) = '\0';
    }

    internal static void dtor(std.wstring* self)
    {
        // From a capacity of 8 on, +4 holds a pointer to the heap buffer.
        if (*(uint*)((byte*)self + 24) >= 8)
        {
            delete(*(void**)((byte*)self + 4));
        }
        _Tidy(self);
    }

    internal static char* c_str(std.wstring* self)
    {
        return *(uint*)((byte*)self + 24) >= 8 ? *(char**)((byte*)self + 4) : (char*)((byte*)self + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_LessThan(std.wstring* _Left, std.wstring* _Right)
    {
        char* left = c_str(_Left);
        char* right = c_str(_Right);
        uint leftLength = *(uint*)((byte*)_Left + 20);
        uint rightLength = *(uint*)((byte*)_Right + 20);
        for (uint index = 0; index < leftLength && index < rightLength; index++)
        {
            if (left[index] != right[index])
            {
                return left[index] < right[index];
            }
        }
        return leftLength < rightLength;
    }

    internal static void _Xlen()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    internal static std.wstring* allocate(std.lb* self, uint count)
    {
        return (std.wstring*)@new(count * (uint)sizeof(std.wstring));
    }

    // The head nodes of the four maps: three links, the value, then the colour and is-nil bytes.
    internal static std.ik._Node* _Buyheadnode(std.hu* self)
    {
        return (std.ik._Node*)@new(16 + 56 + 2);
    }

    internal static std.io._Node* _Buyheadnode(std.hv* self)
    {
        return (std.io._Node*)@new(12 + 48 + 2);
    }

    internal static std.ir._Node* _Buyheadnode(std.hw* self)
    {
        return (std.ir._Node*)@new(12 + 72 + 2);
    }

    internal static std.iv._Node* _Buyheadnode(std.hx* self)
    {
        return (std.iv._Node*)@new(12 + 4 + 2);
    }

    // An iterator holds its container at +0 and its node at +4; these point at nothing.
    internal static void setNull(std.hx.const_iterator* self)
    {
        *(ulong*)self = 0;
    }

    internal static void setNull(std.hv.const_iterator* self)
    {
        *(ulong*)self = 0;
    }

    internal static void setNull(std.hu.const_iterator* self)
    {
        *(ulong*)self = 0;
    }

    internal static void setNull(std.hw.const_iterator* self)
    {
        *(ulong*)self = 0;
    }

    internal static CmxProvider* GetModuleProvider(int reserved)
    {
        if (provider == null)
        {
            provider = (CmxProvider*)@new(4);
            *(uint*)provider = 0;
        }
        return provider;
    }

    internal static CmxwEventViewer* ctor(CmxwEventViewer* self)
    {
        // No view is attached yet at +52.
        *(uint*)((byte*)self + 52) = 0;
        return self;
    }

    internal static CmxwEventView* ctor(CmxwEventView* self)
    {
        Microsoft.VisualC.MFC.CWinFormsControlSite* site;
        site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)@new((uint)sizeof(Microsoft.VisualC.MFC.CWinFormsControlSite));
        SetControl(site, new EventViewer());
        // The site of the EventViewer control at +232, and at +236 the flag that it exists.
        *(void**)((byte*)self + 232) = site;
        *(byte*)((byte*)self + 236) = 1;
        return self;
    }

    internal static oq* CreateInstance(IUnknown* outer, IUnknown** toolViews)
    {
        oq* views;
        views = (oq*)@new((uint)sizeof(oq));
        *toolViews = GetUnknown((CmxwToolViews*)views);
        return views;
    }

    internal static void Init(CmxwToolViews* self, CmxwTool* tool, ImxwToolViewsContainer* container)
    {
        // The tool at +4 and its container at +8.
        *(void**)((byte*)self + 4) = tool;
        *(void**)((byte*)self + 8) = container;
    }

    internal static void NotifyHost(CmxwEventViewer* self, int code)
    {
        Host.Send(code);
    }

    internal static CmxwOptionsDlg* ctor(CmxwOptionsDlg* self)
    {
        // +200 the OptionsDlg, +208 the delegate map's proxy handle, +212 the values that OK
        // applies, +264 the restore-defaults flag.
        *(int*)((byte*)self + 200) = (int)(IntPtr)GCHandle.Alloc(new OptionsDlg());
        ctor((gcroot*)((byte*)self + 208));
        *(int*)((byte*)self + 212) = (int)(IntPtr)GCHandle.Alloc(new Dictionary<string, object>());
        *(byte*)((byte*)self + 264) = 0;
        return self;
    }

    internal static void LoadValues(CmxwOptionsDlg* self)
    {
        List<PropertySpec> specs = new List<PropertySpec>();
        foreach (HostOption option in Host.Options)
        {
            PropertySpec spec = new PropertySpec();
            spec.Name = option.Name;
            spec.Value = *(byte*)((byte*)self + 264) != 0 ? option.Default : option.Value;
            spec.Converter = GetConverterName(self, option.Type);
            specs.Add(spec);
        }
        ((OptionsDlg)dialogControl(self)).ShowOptions(specs.ToArray());
    }

    internal static Dictionary<string, object> PendingValues(CmxwOptionsDlg* self)
    {
        // The values that OK applies, behind the GCHandle at +212.
        return (Dictionary<string, object>)((GCHandle)new IntPtr(*(int*)((byte*)self + 212))).Target;
    }

    internal static void OnBatchChanges(CmxwOptionsDlg* self, object sender, BatchPropertySpecEventArgs args)
    {
        Dictionary<string, object> pending = PendingValues(self);
        foreach (PropertySpec spec in args.Specs)
        {
            pending[spec.Name] = spec.Value;
        }
    }

    internal static void OnOK(CmxwOptionsDlg* self)
    {
        Dictionary<string, object> pending = PendingValues(self);
        foreach (HostOption option in Host.Options)
        {
            if (pending.ContainsKey(option.Name))
            {
                option.Value = pending[option.Name];
            }
        }
        pending.Clear();
        OnOK((CDialog*)self);
    }
}
