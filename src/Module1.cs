using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualC;
using mxwDotNetCS;

internal unsafe partial class Module1
{
    /// <summary>
    /// Byte-wise ordering of the first 16 bytes, compared as signed bytes, so a byte of 0x80 or
    /// above sorts before 0x00.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eni(MaxCmdKey* self, MaxCmdKey* rhs)
    {
        sbyte* left = (sbyte*)self;
        sbyte* right = (sbyte*)rhs;
        for (int index = 0; index < 16; index++)
        {
            if (left[index] < right[index])
            {
                return true;
            }
            if (left[index] > right[index])
            {
                return false;
            }
        }
        // Used only when all 16 leading bytes are equal: the tie-break number at +20 of both keys.
        return *(uint*)((byte*)self + 20) < *(uint*)((byte*)rhs + 20);
    }

    internal static ImxwTask7* enk(sf* self)
    {
        return *(ImxwTask7**)self;
    }

    internal static ImxwEBlock* eno(dd* self)
    {
        return *(ImxwEBlock**)self;
    }

    internal static char** enp(CniBStr* self)
    {
        return (char**)self;
    }

    internal static void enq(CniBStr* self)
    {
        uint str;
        str = *(uint*)self;
        if (str != 0)
        {
            // The first field is freed only when it is non-zero. It is not cleared here, so enq
            // must not be called twice on the same value.
            SysFreeString(str);
        }
    }

    internal static CniBStr* enr(CniBStr* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static void ens(CNIIM* self)
    {
        NIIMCleanup((NIIM*)self);
    }

    internal static void NiSysFreeString(char** str)
    {
        uint value;
        value = *(uint*)str;
        if (value != 0)
        {
            SysFreeString(value);
            *(uint*)str = 0;
        }
    }

    internal static ImxwEBlock* env(dd* self)
    {
        return *(ImxwEBlock**)self;
    }

    internal static int eny(CniRect* self)
    {
        // Width is taken as an absolute value, so a rectangle with left 10 and right 4 still gives
        // 6.
        return Math.Abs(*(int*)((byte*)self + 8) - *(int*)self);
    }

    internal static int abs(int _X)
    {
        return Math.Abs(_X);
    }

    internal static int enz(CniRect* self)
    {
        // Height uses the top at +4 and the bottom at +12, made positive the same way as width.
        return Math.Abs(*(int*)((byte*)self + 12) - *(int*)((byte*)self + 4));
    }

    internal static void eoa(CniDC* self, CniRect* rect, int index)
    {
        uint color;
        // The system colour index is resolved on each call, so the fill follows the current system
        // scheme.
        color = GetSysColor(index);
        // The device context handle is read from offset +4 of the wrapper.
        SetBkColor(*(int*)((byte*)self + 4), color);
        // Option 2 with an empty string paints only the background colour into the rectangle, a
        // common way to fill a rectangle with a solid colour.
        ExtTextOutW(*(int*)((byte*)self + 4), 0, 0, 2, (tagRECT*)rect, 0, 0, 0);
    }

    internal static void eob(CniDC* self, CniRect* rect, uint color)
    {
        SetBkColor(*(int*)((byte*)self + 4), color);
        ExtTextOutW(*(int*)((byte*)self + 4), 0, 0, 2, (tagRECT*)rect, 0, 0, 0);
    }

    internal static CniClientRect* eoc(CniClientRect* self, HWND__* window)
    {
        GetClientRect(window, (tagRECT*)self);
        return self;
    }

    internal static CniRect* eod(CniRect* self, HWND__* window, [MarshalAs(UnmanagedType.U1)] bool clientRect)
    {
        // Client coordinates start at 0,0; window coordinates are in screen space and include the
        // frame.
        if (clientRect)
        {
            GetClientRect(window, (tagRECT*)self);
        }
        else
        {
            GetWindowRect(window, (tagRECT*)self);
        }
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eog(CniDC* self)
    {
        return *(byte*)((byte*)self + 8) != 0;
    }

    internal static void eoj(std.al* self)
    {
        eok(self);
    }

    internal static void eom(std.sh* self, std.si._Node* _Ptr)
    {
    }

    internal static void eon(std.si._Node* _Ptr)
    {
    }

    internal static std.si._Node** eoo(std.si._Node* _Pnode)
    {
        return (std.si._Node**)_Pnode;
    }

    internal static void eop(std.sj* self, std.si._Node** _Ptr)
    {
    }

    internal static void eoq(std.si._Node** _Ptr)
    {
    }

    internal static std.si._Node** eor(std.si._Node* _Pnode)
    {
        return (std.si._Node**)((byte*)_Pnode + 4);
    }

    internal static void eos(std.sh* self, std.si._Node* _Ptr, uint count)
    {
        // The count is ignored; the node is released as a single allocation.
        delete((void*)_Ptr);
    }

    internal static std.al.an* eov(std.al.an* self, std.si._Node* _Pnode, std.al* _Plist)
    {
        *(uint*)self = 0;
        *(void**)((byte*)self + 4) = _Pnode;
        // A null list pointer goes to the runtime's invalid-parameter handler; otherwise the
        // iterator records its owning list at offset 0 and its node at +4.
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(void**)self = _Plist;
        return self;
    }

    internal static std.al.am* eow(std.al.am* self, std.si._Node* _Pnode, std.al* _Plist)
    {
        *(uint*)self = 0;
        *(void**)((byte*)self + 4) = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(void**)self = _Plist;
        return self;
    }

    internal static std.sk* eox(std.sk* self)
    {
        *(uint*)self = 0;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool epa(std.al.am* self, std.al.am* _Right)
    {
        uint list;
        list = *(uint*)self;
        // Iterators of no list, or of different lists, go to the invalid-parameter handler before
        // they are compared.
        if (list == 0 || list != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Inequality is true when the node pointers at +4 differ.
        return (byte)((byte)(*(uint*)((byte*)self + 4) == *(uint*)((byte*)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool epb(std.al.am* self, std.al.am* _Right)
    {
        uint list;
        list = *(uint*)self;
        if (list == 0 || list != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (byte)(*(uint*)((byte*)self + 4) == *(uint*)((byte*)_Right + 4) ? 1 : 0) != 0;
    }

    internal static std.al.an* epc(std.al* self, std.al.an* result)
    {
        *(uint*)((byte*)result + 4) = *(uint*)((byte*)self + 4);
        *(void**)result = self;
        return result;
    }

    internal static CniDCDelayDraw** epf(std.si._Node* _Pnode)
    {
        return (CniDCDelayDraw**)((byte*)_Pnode + 8);
    }

    internal static std.al* epi(std.al* self)
    {
        *(void**)((byte*)self + 4) = epp(self);
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static std.sl* epj(std.sl* self, std.sm* _Al)
    {
        return self;
    }

    internal static std.sq* epk(std.sq* self, std.sm* _Al)
    {
        return self;
    }

    internal static std.si* epl(std.si* self, std.sm* _Al)
    {
        return self;
    }

    internal static std.sh* epm(std.sh* self, std.sm* source)
    {
        return self;
    }

    internal static std.sj* epn(std.sj* self, std.sm* source)
    {
        return self;
    }

    [SpecialName]
    internal static std.sm* epo(std.sm* self, std.sm* source)
    {
        return self;
    }

    internal static std.sm* epo(std.sm* self)
    {
        return self;
    }

    internal static void eps(std.sj* self, std.si._Node** _Ptr, std.si._Node** _Val)
    {
        // A null slot is skipped rather than written.
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static void ept(std.si._Node** _Ptr, std.si._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static CMaxBOOL* epu(CMaxBOOL* self)
    {
        *(byte*)self = 0;
        return self;
    }

    internal static void _Unused(void* self)
    {
    }

    internal static CmxProvider* epw(CmxItemUITearoff* self)
    {
        return hgk(0);
    }

    internal static CmxUIItemInfo* epx(CmxUIItemInfo* self, _mxUIItemInfo* info)
    {
        *(void**)self = info;
        *(uint*)((byte*)info + 28) = *(uint*)((byte*)info + 28) | 2;
        return self;
    }

    internal static CniTiming* eqa(CniTiming* self, char* name, [MarshalAs(UnmanagedType.U1)] bool on, [MarshalAs(UnmanagedType.U1)] bool enabled)
    {
        return self;
    }

    internal static void eqb(CniTiming* self)
    {
    }

    internal static ImxwNotifyTarget* eqk(ImxwNotifyTarget* self)
    {
        return self;
    }

    internal static int eqo(CmxwEventViewer* self, ImxwToolViewsContainer* container, IUnknown* outer, IUnknown** toolViews)
    {
        CmxwEventViewer* tool;
        oq* views;
        views = esq(outer, toolViews);
        // The incoming pointer is 4 bytes into the event viewer object, so stepping back gives the
        // start of the whole object.
        tool = (CmxwEventViewer*)((byte*)self - 4);
        hib((CmxwToolViews*)views, (CmxwTool*)tool, container);
        *(void**)((byte*)views + 124) = tool;
        return 0;
    }

    internal static void eqr(CmxwEventViewer* self, CmxwEventView* view)
    {
        *(void**)((byte*)self + 52) = view;
    }

    internal static void eqt(CmxwEventViewer* self)
    {
        CmxwEventView* view;
        Microsoft.VisualC.MFC.CWinFormsControlSite* site;
        view = *(CmxwEventView**)((byte*)self + 52);
        // With no view attached, only the refresh below runs.
        if (view != null)
        {
            // The hosted control is reached only when the flag at +236 is set and the site at +232
            // is present.
            if (*(byte*)((byte*)view + 236) != 0)
            {
                site = *(Microsoft.VisualC.MFC.CWinFormsControlSite**)((byte*)view + 232);
                Control control = null;
                if (site != null)
                {
                    control = emz(site);
                }
                ((EventViewer)control).Clear();
            }
        }
        // The same code, 219, is sent when the viewer becomes visible, so both paths refresh the
        // same way.
        eqx(self, 219);
    }

    internal static void equ(CmxwEventViewer* self, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        // Hiding the viewer sends nothing.
        if (visible)
        {
            eqx(self, 219);
        }
    }

    internal static jc* eig(jc* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static rn* ein(rn* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static ImxwETool** eqy(rn* self)
    {
        return (ImxwETool**)self;
    }

    internal static ti* eqz(ti* self)
    {
        *(uint*)self = 0;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool erb(ti* self)
    {
        int result;
        if (*(uint*)self == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    internal static ImxwBaseInfo* erc(ti* self)
    {
        return *(ImxwBaseInfo**)self;
    }

    internal static ImxwBaseInfo** erd(ti* self)
    {
        return (ImxwBaseInfo**)self;
    }

    internal static ro* ere(ro* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static ImxServerSite** erf(ro* self)
    {
        return (ImxServerSite**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eri(ru* self)
    {
        int result;
        if (*(uint*)self == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool erj(rq* self)
    {
        int result;
        if (*(uint*)self == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    internal static void erl(oq* self, CmxwEventViewer* tool, ImxwToolViewsContainer* container)
    {
        hib((CmxwToolViews*)self, (CmxwTool*)tool, container);
        *(void**)((byte*)self + 124) = tool;
    }

    internal static tg* esb(tg* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static ImxwPluginManager** esd(tg* self)
    {
        return (ImxwPluginManager**)self;
    }

    internal static ImxwPluginManager6* esg(tj* self)
    {
        return *(ImxwPluginManager6**)self;
    }

    internal static th* esi(th* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static CmxwUserOption* esl(th* self)
    {
        return *(CmxwUserOption**)self;
    }

    internal static jh* esm(jh* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static ImxwUpdateHint6* est(tk* self)
    {
        return *(ImxwUpdateHint6**)self;
    }

    internal static ImxwContainer2* esx(tl* self)
    {
        return *(ImxwContainer2**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool etc(tn* self)
    {
        int result;
        if (*(uint*)self == 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    internal static ImxwEBase* etd(tn* self)
    {
        return *(ImxwEBase**)self;
    }

    internal static int etl(to* self, uint code, char** text, uint* result)
    {
        return 0;
    }

    internal static void etz(tp* self)
    {
    }

    internal static IUnknown* evs(CmxwToolViews* self)
    {
        return (IUnknown*)self;
    }

    internal static ImxwContainer* ewa(ru* self)
    {
        return *(ImxwContainer**)self;
    }

    internal static ImxwContainer* ewb(ru* self)
    {
        return *(ImxwContainer**)self;
    }

    internal static void ewi(CmxwOptionsDlg* self)
    {
        msclr.delegate_map.@internal.ii* delegateMap;
        DotNetObserver observer;
        observer = DotNetObserver.GetObserver(2);
        // The delegate map sits at offset +204 of the dialog and the managed OptionsDlg handle at
        // +200.
        delegateMap = (msclr.delegate_map.@internal.ii*)((byte*)self + 204);
        // The batch-change handler is attached to the shared observer with id 2; eww detaches it
        // again using the same id and the same proxy.
        observer.SetValues += new BatchPropertySpecEventHandler(exb(delegateMap, self).OnBatchChanges);
        GCHandle observerHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 200));
        ((OptionsDlg)observerHandle.Target).Observer = observer;
        GCHandle okHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 200));
        ((OptionsDlg)okHandle.Target).OnOK += new EventHandler(exb(delegateMap, self).OnViewOK);
        GCHandle cancelHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 200));
        ((OptionsDlg)cancelHandle.Target).OnCancel += new EventHandler(exb(delegateMap, self).OnViewCancel);
        GCHandle restoreHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 200));
        ((OptionsDlg)restoreHandle.Target).OnRestoreDefaults += new EventHandler(exb(delegateMap, self).OnViewRestoreDefaults);
        // ewj runs only after every handler is attached, so events it raises already reach the
        // proxy.
        ewj(self);
    }

    internal static DotNetObserver ewl(CmxwOptionsDlg* self)
    {
        return DotNetObserver.GetObserver(2);
    }

    internal static string ewo(CmxwOptionsDlg* self, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074 type)
    {
        string converter;
        converter = null;
        // Only double, string and 32-bit integer options get a converter; any other type gets
        // null, which the caller must handle.
        if (type == __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Double)
        {
            converter = "mxwDotNetCS.mxwDoubleConverter";
        }
        else if (type == __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_String)
        {
            // String options go through an enum-style converter.
            converter = "mxwDotNetCS.StringEnumConverter";
        }
        else if (type == __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Int32)
        {
            converter = "mxwDotNetCS.mxwInt32Converter";
        }
        return converter;
    }

    internal static CmxwOptionsDlg.StrVal* ewq(CmxwOptionsDlg.StrVal* self)
    {
        gxe((std.fh*)self);
        return self;
    }

    internal static void ewt(CmxwOptionsDlg* self, object sender, EventArgs args)
    {
        *(byte*)((byte*)self + 264) = 1;
        ewj(self);
    }

    internal static void ewv(CmxwOptionsDlg* self)
    {
        hja((CDialog*)self);
    }

    internal static void eww(CmxwOptionsDlg* self)
    {
        // Removal finds the handler because exb returns the same cached proxy that ewi subscribed,
        // so the delegates compare equal; it runs before her so the observer holds no handler for
        // a window being torn down.
        DotNetObserver.GetObserver(2).SetValues -= new BatchPropertySpecEventHandler(exb((msclr.delegate_map.@internal.ii*)((byte*)self + 204), self).OnBatchChanges);
        her((CWnd*)self);
    }

    internal static std.kz* ewy(std.kz* self)
    {
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        *(uint*)((byte*)self + 12) = 0;
        return self;
    }

    internal static void ewz(std.kz* self)
    {
        exu(self);
    }

    internal static CmxwOptionsDlg.delegate_proxy_type exb(msclr.delegate_map.@internal.ii* self, CmxwOptionsDlg* pNativeTarget)
    {
        // The delegate map keeps a GCHandle at offset +4, created by exx with a null target, and
        // the proxy is built lazily on first use.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
        if (handle.Target == null)
        {
            // One proxy is bound to this native dialog and then reused, so every event hooked
            // through exb shares the same target object.
            CmxwOptionsDlg.delegate_proxy_type proxy = new CmxwOptionsDlg.delegate_proxy_type(pNativeTarget);
            GCHandle storeHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
            storeHandle.Target = proxy;
        }
        GCHandle resultHandle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
        // The handle is re-read from the map on each step rather than held, so the returned proxy
        // is always the one stored in the map.
        return (CmxwOptionsDlg.delegate_proxy_type)resultHandle.Target;
    }

    internal static jh* exl(jg* self)
    {
        return (jh*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ext(std.kz* self, uint _Capacity)
    {
        std.fh* buffer;
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        *(uint*)((byte*)self + 12) = 0;
        // A zero capacity leaves all three pointers null and allocates nothing, so the caller gets
        // false and an empty vector.
        if (_Capacity == 0)
        {
            return false;
        }
        // Cap that ext enforces; 153391689 elements of 28 bytes each is 4294967292 bytes, so the
        // end-of-storage offset in a 32-bit address space cannot wrap.
        if (153391689 < _Capacity)
        {
            dgr();
        }
        // The three pointers are zeroed before this allocation, so the vector is left empty rather
        // than half-built if the allocation or the size check does not return.
        buffer = dgt((std.lb*)self, _Capacity);
        *(void**)((byte*)self + 4) = buffer;
        *(void**)((byte*)self + 8) = buffer;
        *(void**)((byte*)self + 12) = (byte*)buffer + (int)_Capacity * 28;
        return true;
    }

    internal static void exu(std.kz* self)
    {
        std.fh* current, last;
        std.fh* first;
        first = *(std.fh**)((byte*)self + 4);
        if (first != null)
        {
            // Only the range from first up to last (offset +8) holds live elements; slots between
            // last and end of storage (+12) were never constructed, so they get no gxf call.
            last = *(std.fh**)((byte*)self + 8);
            current = first;
            if (current != last)
            {
                do
                {
                    gxf(current);
                    current = (std.fh*)((byte*)current + 28);
                }
                while (current != last);
            }
            // The storage is released after every element has been torn down, and only when first
            // is non-null; an empty but allocated vector still frees its buffer here.
            delete(*(void**)((byte*)self + 4));
        }
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        *(uint*)((byte*)self + 12) = 0;
    }

    internal static std.ud* exv(std.ud* self, std.lb* _Al)
    {
        return self;
    }

    internal static std.lb* exw(std.lb* self)
    {
        return self;
    }

    [SpecialName]
    internal static std.lb* exw(std.lb* self, std.lb* source)
    {
        return self;
    }

    [DebuggerStepThrough]
    internal static ij* exx(ij* self)
    {
        IntPtr handle;
        // Allocates a normal GCHandle that has no target yet; exb and exy later fill the target
        // without reallocating the handle.
        handle = (IntPtr)GCHandle.Alloc((object)null);
        *(void**)self = handle.ToPointer();
        return self;
    }

    [DebuggerStepThrough]
    internal static ij* exy(ij* self, CmxwOptionsDlg.delegate_proxy_type t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        handle.Target = t;
        return self;
    }

    internal static std.fh* exz(std.ik._Node* _Pnode)
    {
        return (std.fh*)((byte*)_Pnode + 16);
    }

    internal static std.hu* eya(std.hu* self, std.tx* _Parg, std.ue* _Al)
    {
        std.ik._Node* head;
        std.tx comparator = *_Parg;
        head = ezk(self);
        *(void**)((byte*)self + 4) = head;
        *(byte*)((byte*)head + 73) = 1;
        *(void**)((byte*)head + 4) = head;
        *(void**)head = head;
        *(void**)((byte*)head + 8) = head;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static std.fh* eyc(std.jd* _Val)
    {
        return (std.fh*)_Val;
    }

    internal static std.ue* eyd(std.ue* self)
    {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eye(std.tx* self, std.fh* _Left, std.fh* _Right)
    {
        return hiz(_Left, _Right);
    }

    internal static std.fh* eyf(std.io._Node* _Pnode)
    {
        return (std.fh*)((byte*)_Pnode + 12);
    }

    internal static std.hv* eyg(std.hv* self, std.tx* _Parg, std.ul* _Al)
    {
        std.io._Node* head;
        std.tx comparator = *_Parg;
        head = ezp(self);
        *(void**)((byte*)self + 4) = head;
        *(byte*)((byte*)head + 61) = 1;
        *(void**)((byte*)head + 4) = head;
        *(void**)head = head;
        *(void**)((byte*)head + 8) = head;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static std.fh* eyi(std.je* _Val)
    {
        return (std.fh*)_Val;
    }

    internal static std.ul* eyj(std.ul* self)
    {
        return self;
    }

    internal static std.fh* eyk(std.ir._Node* _Pnode)
    {
        return (std.fh*)((byte*)_Pnode + 12);
    }

    internal static std.hw* eyl(std.hw* self, std.tx* _Parg, std.us* _Al)
    {
        std.ir._Node* head;
        std.tx comparator = *_Parg;
        head = ezu(self);
        *(void**)((byte*)self + 4) = head;
        *(byte*)((byte*)head + 85) = 1;
        *(void**)((byte*)head + 4) = head;
        *(void**)head = head;
        *(void**)((byte*)head + 8) = head;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static std.fh* eyn(std.jf* _Val)
    {
        return (std.fh*)_Val;
    }

    internal static std.us* eyo(std.us* self)
    {
        return self;
    }

    internal static jg* eyp(std.iv._Node* _Pnode)
    {
        return (jg*)((byte*)_Pnode + 12);
    }

    internal static std.hx* eyq(std.hx* self, std.ty* _Parg, std.uz* _Al)
    {
        std.iv._Node* head;
        std.ty comparator = *_Parg;
        head = ezz(self);
        *(void**)((byte*)self + 4) = head;
        *(byte*)((byte*)head + 17) = 1;
        *(void**)((byte*)head + 4) = head;
        *(void**)head = head;
        *(void**)((byte*)head + 8) = head;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static jg* eys(jg* _Val)
    {
        return _Val;
    }

    internal static std.uz* eyt(std.uz* self)
    {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eyu(std.ty* self, jg* _Left, jg* _Right)
    {
        // Keys are compared as unsigned 32-bit values in the first field.
        return (byte)(*(uint*)_Left < *(uint*)_Right ? 1 : 0) != 0;
    }

    internal static std.hx.iterator* eyw(std.hx.iterator* self)
    {
        fat((std.hx.const_iterator*)self);
        return self;
    }

    internal static std.hv.iterator* eyz(std.hv.iterator* self)
    {
        fau((std.hv.const_iterator*)self);
        return self;
    }

    internal static std.hu.iterator* ezc(std.hu.iterator* self)
    {
        fav((std.hu.const_iterator*)self);
        return self;
    }

    internal static std.hw.iterator* ezf(std.hw.iterator* self)
    {
        faw((std.hw.const_iterator*)self);
        return self;
    }

    internal static std.jd* ezh(std.ik._Node* _Pnode)
    {
        return (std.jd*)((byte*)_Pnode + 16);
    }

    internal static uint ezi(std.hu* self)
    {
        return 76695844;
    }

    internal static std.vf* ezl(std.vf* self, std.tx* _Parg, std.ue* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    [SpecialName]
    internal static std.ue* eyd(std.ue* self, std.ue* source)
    {
        return self;
    }

    internal static std.je* ezm(std.io._Node* _Pnode)
    {
        return (std.je*)((byte*)_Pnode + 12);
    }

    internal static uint ezn(std.hv* self)
    {
        return 89478485;
    }

    internal static std.vg* ezq(std.vg* self, std.tx* _Parg, std.ul* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    [SpecialName]
    internal static std.ul* eyj(std.ul* self, std.ul* source)
    {
        return self;
    }

    internal static std.jf* ezr(std.ir._Node* _Pnode)
    {
        return (std.jf*)((byte*)_Pnode + 12);
    }

    internal static uint ezs(std.hw* self)
    {
        return 59652323;
    }

    internal static std.vh* ezv(std.vh* self, std.tx* _Parg, std.us* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    [SpecialName]
    internal static std.us* eyo(std.us* self, std.us* source)
    {
        return self;
    }

    internal static jg* ezw(std.iv._Node* _Pnode)
    {
        return (jg*)((byte*)_Pnode + 12);
    }

    internal static uint ezx(std.hx* self)
    {
        return 1073741823;
    }

    internal static std.vi* faa(std.vi* self, std.ty* _Parg, std.uz* _Al)
    {
        std.ty comparator = *_Parg;
        return self;
    }

    [SpecialName]
    internal static std.uz* eyt(std.uz* self, std.uz* source)
    {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool fab(jg* self, jg* other)
    {
        return (byte)(*(uint*)self < *(uint*)other ? 1 : 0) != 0;
    }

    internal static std.hx.const_iterator* fac(std.hx.const_iterator* self)
    {
        fat(self);
        return self;
    }

    internal static std.hv.const_iterator* fad(std.hv.const_iterator* self)
    {
        fau(self);
        return self;
    }

    internal static std.hu.const_iterator* fae(std.hu.const_iterator* self)
    {
        fav(self);
        return self;
    }

    internal static std.hw.const_iterator* faf(std.hw.const_iterator* self)
    {
        faw(self);
        return self;
    }

    internal static std.vj* fag(std.vj* self, std.tx* _Parg, std.ue* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    internal static uint fah(std.ue* self)
    {
        return 76695844;
    }

    internal static std.vk* faj(std.vk* self, std.tx* _Parg, std.ul* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    internal static uint fak(std.ul* self)
    {
        return 89478485;
    }

    internal static std.vl* fam(std.vl* self, std.tx* _Parg, std.us* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    internal static uint fan(std.us* self)
    {
        return 59652323;
    }

    internal static std.vm* fap(std.vm* self, std.ty* _Parg, std.uz* _Al)
    {
        std.ty comparator = *_Parg;
        return self;
    }

    internal static uint faq(std.uz* self)
    {
        return 1073741823;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool fas(jh* self, jh* other)
    {
        return (byte)(*(uint*)self < *(uint*)other ? 1 : 0) != 0;
    }

    internal static std.ik* fbb(std.ik* self, std.tx* _Parg, std.ue* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    internal static void fbc(std.im* self, std.ik._Node** _Ptr, std.ik._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static std.io* fbd(std.io* self, std.tx* _Parg, std.ul* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    internal static void fbe(std.iq* self, std.io._Node** _Ptr, std.io._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static std.ir* fbf(std.ir* self, std.tx* _Parg, std.us* _Al)
    {
        std.tx comparator = *_Parg;
        return self;
    }

    internal static void fbg(std.iu* self, std.ir._Node** _Ptr, std.ir._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static std.iv* fbh(std.iv* self, std.ty* _Parg, std.uz* _Al)
    {
        std.ty comparator = *_Parg;
        return self;
    }

    internal static void fbi(std.ix* self, std.iv._Node** _Ptr, std.iv._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static std.uk* fbj(std.uk* self, std.tx _Parg)
    {
        return self;
    }

    internal static std.ur* fbk(std.ur* self, std.tx _Parg)
    {
        return self;
    }
}
