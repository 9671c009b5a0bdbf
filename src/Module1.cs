/*
 * Native helper routines that work on raw struct memory through fixed byte offsets. They cover key
 * ordering, interface-pointer wrappers, BSTR cleanup, rectangle and device-context painting, and
 * the containers these types use: a doubly linked list, a vector of wide strings and several
 * ordered trees. Pointer wrappers are zeroed by their constructors, tested for non-zero by
 * op_Implicit, and handed out by op_AddressOf so a callee can fill the slot. The event viewer
 * keeps its view pointer at +52, which SetView writes and Clear reads before it notifies the host.
 * The options dialog subscribes one cached managed proxy to observer 2 in OnInitDialog, and
 * OnDestroy unsubscribes it. That proxy lives in a GCHandle that the gcroot constructor allocates
 * empty and get_proxy fills on first use.
 */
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
    /// Orders two keys lexicographically over their first 16 bytes, read as signed bytes; the first
    /// byte that differs decides. Example: a byte 0x80 reads as -128, so it sorts before 0x01 at
    /// the same position, which is the reverse of an unsigned compare. A key is never less than
    /// itself, because equal bytes and an equal tie-break number return false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_LessThan(MaxCmdKey* self, MaxCmdKey* rhs)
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

    /// <summary>
    /// Returns the stored interface pointer as is, with no null check and no change to its
    /// reference count.
    /// </summary>
    internal static ImxwTask7* op_MemberSelection(ImxwTask7Ptr* self)
    {
        return *(ImxwTask7**)self;
    }

    internal static ImxwEBlock* op_MemberSelection(ImxwEBlockPtr* self)
    {
        return *(ImxwEBlock**)self;
    }

    /// <summary>
    /// Returns the address of the string slot itself, so an out-parameter call can store a new
    /// string into the wrapper; this method frees nothing that is already there.
    /// </summary>
    internal static char** op_AddressOf(CniBStr* self)
    {
        return (char**)self;
    }

    internal static void dtor(CniBStr* self)
    {
        uint str;
        str = *(uint*)self;
        if (str != 0)
        {
            // The first field is freed only when it is non-zero. It is not cleared here, so the
            // destructor must not be called twice on the same value.
            SysFreeString(str);
        }
    }

    /// <summary>
    /// Zeroing the first field makes a later dtor a no-op when no string was ever assigned.
    /// </summary>
    internal static CniBStr* ctor(CniBStr* self)
    {
        *(uint*)self = 0;
        return self;
    }

    /// <summary>
    /// All cleanup is delegated to NIIMCleanup on the same memory viewed as NIIM.
    /// </summary>
    internal static void dtor(CNIIM* self)
    {
        NIIMCleanup((NIIM*)self);
    }

    /// <summary>
    /// Unlike the CniBStr destructor, this clears the slot after freeing it, so calling it again on
    /// the same slot does nothing; a slot that is already zero is skipped.
    /// </summary>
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

    internal static ImxwEBlock* op_PointerDereference(ImxwEBlockPtr* self)
    {
        return *(ImxwEBlock**)self;
    }

    /// <summary>
    /// CniRect uses the tagRECT layout: left at +0, top at +4, right at +8, bottom at +12. Width is
    /// |right - left|, so a reversed rect with left 30 and right 10 gives 20 rather than -20.
    /// </summary>
    internal static int Width(CniRect* self)
    {
        return Math.Abs(*(int*)((byte*)self + 8) - *(int*)self);
    }

    internal static int abs(int _X)
    {
        return Math.Abs(_X);
    }

    /// <summary>
    /// Same rule as Width applied to top and bottom: top 50 with bottom 20 gives 30.
    /// </summary>
    internal static int Height(CniRect* self)
    {
        return Math.Abs(*(int*)((byte*)self + 12) - *(int*)((byte*)self + 4));
    }

    /// <summary>
    /// Looks up the system color for index, then paints exactly as FillSolidRect does, using the DC
    /// handle at +4.
    /// </summary>
    internal static void FillSysColorRect(CniDC* self, CniRect* rect, int index)
    {
        uint color;
        color = GetSysColor(index);
        SetBkColor(*(int*)((byte*)self + 4), color);
        ExtTextOutW(*(int*)((byte*)self + 4), 0, 0, 2, (tagRECT*)rect, 0, 0, 0);
    }

    /// <summary>
    /// ExtTextOutW with option 2 (ETO_OPAQUE) and no text fills the rectangle with the current
    /// background color. The SetBkColor call before it picks that color, and the DC keeps that
    /// background color after this returns.
    /// </summary>
    internal static void FillSolidRect(CniDC* self, CniRect* rect, uint color)
    {
        SetBkColor(*(int*)((byte*)self + 4), color);
        ExtTextOutW(*(int*)((byte*)self + 4), 0, 0, 2, (tagRECT*)rect, 0, 0, 0);
    }

    internal static CniClientRect* ctor(CniClientRect* self, HWND__* window)
    {
        // The client rectangle is written straight into the CniRect memory, which works because
        // CniRect shares tagRECT's layout.
        GetClientRect(window, (tagRECT*)self);
        return self;
    }

    /// <summary>
    /// A true clientRect gives client-area coordinates. A false one gives the whole window's
    /// rectangle in screen coordinates.
    /// </summary>
    internal static CniRect* ctor(CniRect* self, HWND__* window, [MarshalAs(UnmanagedType.U1)] bool clientRect)
    {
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

    /// <summary>
    /// Reads the byte flag at +8 of the DC; any non-zero value counts as delay-draw.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDelayDraw(CniDC* self)
    {
        return *(byte*)((byte*)self + 8) != 0;
    }

    /// <summary>
    /// The list destructor leaves all node release to _Tidy.
    /// </summary>
    internal static void dtor(std.list* self)
    {
        _Tidy(self);
    }

    internal static void destroy(std.sh* self, std.si._Node* _Ptr)
    {
    }

    internal static void _Destroy(std.si._Node* _Ptr)
    {
    }

    /// <summary>
    /// List node layout: next link at +0, previous link at +4, value at +8 (see _Myval). The slot's
    /// address is returned so callers can read or rewrite the link.
    /// </summary>
    internal static std.si._Node** _Nextnode(std.si._Node* _Pnode)
    {
        return (std.si._Node**)_Pnode;
    }

    internal static void destroy(std.sj* self, std.si._Node** _Ptr)
    {
    }

    internal static void _Destroy(std.si._Node** _Ptr)
    {
    }

    internal static std.si._Node** _Prevnode(std.si._Node* _Pnode)
    {
        return (std.si._Node**)((byte*)_Pnode + 4);
    }

    /// <summary>
    /// The count is ignored; the node is freed with a single delete.
    /// </summary>
    internal static void deallocate(std.sh* self, std.si._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Iterator layout: owning list at +0, node at +4. The owner is zeroed first and the node is
    /// stored. A null list then runs _invalid_parameter_noinfo before the owner is written.
    /// </summary>
    internal static std.list.iterator* ctor(std.list.iterator* self, std.si._Node* _Pnode, std.list* _Plist)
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

    /// <summary>
    /// Builds the const iterator with the same layout and the same null-list check as the mutable
    /// iterator constructor.
    /// </summary>
    internal static std.list.const_iterator* ctor(std.list.const_iterator* self, std.si._Node* _Pnode, std.list* _Plist)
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

    internal static std.sk* ctor(std.sk* self)
    {
        *(uint*)self = 0;
        return self;
    }

    /// <summary>
    /// Both iterators must belong to the same non-null list, or the invalid-parameter handler runs
    /// first. Only the node addresses at +4 decide the result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_Inequality(std.list.const_iterator* self, std.list.const_iterator* _Right)
    {
        uint list;
        list = *(uint*)self;
        if (list == 0 || list != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(uint*)((byte*)self + 4) != *(uint*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Applies the same owner check as op_Inequality. Two iterators are equal when they refer to
    /// the same node.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_Equality(std.list.const_iterator* self, std.list.const_iterator* _Right)
    {
        uint list;
        list = *(uint*)self;
        if (list == 0 || list != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(uint*)((byte*)self + 4) == *(uint*)((byte*)_Right + 4);
    }

    /// <summary>
    /// The end iterator refers to the list's head node at +4, the sentinel that sits past the last
    /// element. It is written into the caller-supplied result, which is also returned.
    /// </summary>
    internal static std.list.iterator* end(std.list* self, std.list.iterator* result)
    {
        *(uint*)((byte*)result + 4) = *(uint*)((byte*)self + 4);
        *(void**)result = self;
        return result;
    }

    internal static CniDCDelayDraw** _Myval(std.si._Node* _Pnode)
    {
        return (CniDCDelayDraw**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// List layout: head sentinel at +4, element count at +8. A new list holds only the head node
    /// and a count of 0.
    /// </summary>
    internal static std.list* ctor(std.list* self)
    {
        *(void**)((byte*)self + 4) = _Buyheadnode(self);
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static std.sl* ctor(std.sl* self, std.sm* _Al)
    {
        return self;
    }

    internal static std.sq* ctor(std.sq* self, std.sm* _Al)
    {
        return self;
    }

    internal static std.si* ctor(std.si* self, std.sm* _Al)
    {
        return self;
    }

    internal static std.sh* ctor(std.sh* self, std.sm* source)
    {
        return self;
    }

    internal static std.sj* ctor(std.sj* self, std.sm* source)
    {
        return self;
    }

    [SpecialName]
    internal static std.sm* op_Assign(std.sm* self, std.sm* source)
    {
        return self;
    }

    internal static std.sm* ctor(std.sm* self)
    {
        return self;
    }

    /// <summary>
    /// Copies the node pointer into *_Ptr only when the destination is non-null; a null destination
    /// does nothing.
    /// </summary>
    internal static void construct(std.sj* self, std.si._Node** _Ptr, std.si._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static void _Construct(std.si._Node** _Ptr, std.si._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    /// <summary>
    /// Zeroes the one-byte flag, so the value starts out false.
    /// </summary>
    internal static CMaxBOOL* ctor(CMaxBOOL* self)
    {
        *(byte*)self = 0;
        return self;
    }

    internal static void _Unused(void* self)
    {
    }

    /// <summary>
    /// self is not used; the result comes from GetModuleProvider(0) in every call.
    /// </summary>
    internal static CmxProvider* GetProvider(CmxItemUITearoff* self)
    {
        return GetModuleProvider(0);
    }

    /// <summary>
    /// Stores the item pointer in the wrapper and ORs 2 into the flags word at +28 of the item,
    /// keeping its other bits. For example, flags 5 become 7, and flags 2 stay 2.
    /// </summary>
    internal static CmxUIItemInfo* ctor(CmxUIItemInfo* self, _mxUIItemInfo* info)
    {
        *(void**)self = info;
        *(uint*)((byte*)info + 28) = *(uint*)((byte*)info + 28) | 2;
        return self;
    }

    internal static CniTiming* ctor(CniTiming* self, char* name, [MarshalAs(UnmanagedType.U1)] bool on, [MarshalAs(UnmanagedType.U1)] bool enabled)
    {
        return self;
    }

    internal static void dtor(CniTiming* self)
    {
    }

    internal static ImxwNotifyTarget* ctor(ImxwNotifyTarget* self)
    {
        return self;
    }

    /// <summary>
    /// self points 4 bytes into the viewer object, so subtracting 4 gives the start address that
    /// the base Init and the +124 slot expect. After creation the steps match Init(oq*, ...), and
    /// the return value is 0 on every path.
    /// </summary>
    internal static int CreateToolViews(CmxwEventViewer* self, ImxwToolViewsContainer* container, IUnknown* outer, IUnknown** toolViews)
    {
        CmxwEventViewer* tool;
        oq* views;
        views = CreateInstance(outer, toolViews);
        tool = (CmxwEventViewer*)((byte*)self - 4);
        Init((CmxwToolViews*)views, (CmxwTool*)tool, container);
        *(void**)((byte*)views + 124) = tool;
        return 0;
    }

    /// <summary>
    /// Stores the view pointer that Clear reads from +52. Leaving it null means Clear only sends
    /// the host notification.
    /// </summary>
    internal static void SetView(CmxwEventViewer* self, CmxwEventView* view)
    {
        *(void**)((byte*)self + 52) = view;
    }

    /// <summary>
    /// The control is cleared only when a view is attached and that view's byte flag at +236 is
    /// non-zero. The control comes from the WinForms site at +232. NotifyHost with 219 runs in
    /// every case, with or without a view.
    /// </summary>
    internal static void Clear(CmxwEventViewer* self)
    {
        CmxwEventView* view;
        Microsoft.VisualC.MFC.CWinFormsControlSite* site;
        view = *(CmxwEventView**)((byte*)self + 52);
        if (view != null)
        {
            if (*(byte*)((byte*)view + 236) != 0)
            {
                site = *(Microsoft.VisualC.MFC.CWinFormsControlSite**)((byte*)view + 232);
                Control control = null;
                if (site != null)
                {
                    control = GetControl(site);
                }
                ((EventViewer)control).Clear();
            }
        }
        NotifyHost(self, 219);
    }

    /// <summary>
    /// Only becoming visible sends the notification; hiding sends nothing.
    /// </summary>
    internal static void OnShow(CmxwEventViewer* self, [MarshalAs(UnmanagedType.U1)] bool visible)
    {
        if (visible)
        {
            NotifyHost(self, 219);
        }
    }

    /// <summary>
    /// Zeroes the single stored field, so the value starts out empty.
    /// </summary>
    internal static jc* ctor(jc* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static ImxwEToolPtr* ctor(ImxwEToolPtr* self)
    {
        *(uint*)self = 0;
        return self;
    }

    /// <summary>
    /// Returns the slot's own address so a call can write an interface pointer into the zeroed
    /// wrapper.
    /// </summary>
    internal static ImxwETool** op_AddressOf(ImxwEToolPtr* self)
    {
        return (ImxwETool**)self;
    }

    internal static ImxwBaseInfoPtr* ctor(ImxwBaseInfoPtr* self)
    {
        *(uint*)self = 0;
        return self;
    }

    /// <summary>
    /// True exactly when the stored interface pointer is non-zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_Implicit(ImxwBaseInfoPtr* self)
    {
        return *(uint*)self != 0;
    }

    internal static ImxwBaseInfo* op_MemberSelection(ImxwBaseInfoPtr* self)
    {
        return *(ImxwBaseInfo**)self;
    }

    internal static ImxwBaseInfo** op_AddressOf(ImxwBaseInfoPtr* self)
    {
        return (ImxwBaseInfo**)self;
    }

    internal static ImxServerSitePtr* ctor(ImxServerSitePtr* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static ImxServerSite** op_AddressOf(ImxServerSitePtr* self)
    {
        return (ImxServerSite**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_Implicit(ImxwContainerPtr* self)
    {
        return *(uint*)self != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_Implicit(rq* self)
    {
        return *(uint*)self != 0;
    }

    /// <summary>
    /// Does the same work as CreateToolViews after creation, but tool is already the viewer's start
    /// address, so no 4-byte adjustment is made. The tool is written to +124 after the base Init
    /// returns.
    /// </summary>
    internal static void Init(oq* self, CmxwEventViewer* tool, ImxwToolViewsContainer* container)
    {
        Init((CmxwToolViews*)self, (CmxwTool*)tool, container);
        *(void**)((byte*)self + 124) = tool;
    }

    internal static ImxwPluginManagerPtr* ctor(ImxwPluginManagerPtr* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static ImxwPluginManager** op_AddressOf(ImxwPluginManagerPtr* self)
    {
        return (ImxwPluginManager**)self;
    }

    internal static ImxwPluginManager6* op_MemberSelection(ImxwPluginManager6Ptr* self)
    {
        return *(ImxwPluginManager6**)self;
    }

    internal static CmxwUserOptionPtr* ctor(CmxwUserOptionPtr* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static CmxwUserOption* op_MemberSelection(CmxwUserOptionPtr* self)
    {
        return *(CmxwUserOption**)self;
    }

    internal static jh* ctor(jh* self)
    {
        *(uint*)self = 0;
        return self;
    }

    internal static ImxwUpdateHint6* op_MemberSelection(ImxwUpdateHint6Ptr* self)
    {
        return *(ImxwUpdateHint6**)self;
    }

    internal static ImxwContainer2* op_MemberSelection(ImxwContainer2Ptr* self)
    {
        return *(ImxwContainer2**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_Implicit(ImxwEBasePtr* self)
    {
        return *(uint*)self != 0;
    }

    internal static ImxwEBase* op_MemberSelection(ImxwEBasePtr* self)
    {
        return *(ImxwEBase**)self;
    }

    /// <summary>
    /// Returns 0 without writing text or result.
    /// </summary>
    internal static int etl(to* self, uint code, char** text, uint* result)
    {
        return 0;
    }

    internal static void dtor(tp* self)
    {
    }

    /// <summary>
    /// Reinterprets the object's own address as IUnknown; no AddRef is done.
    /// </summary>
    internal static IUnknown* GetUnknown(CmxwToolViews* self)
    {
        return (IUnknown*)self;
    }

    internal static ImxwContainer* op_MemberSelection(ImxwContainerPtr* self)
    {
        return *(ImxwContainer**)self;
    }

    internal static ImxwContainer* op_PointerDereference(ImxwContainerPtr* self)
    {
        return *(ImxwContainer**)self;
    }

    internal static void OnInitDialog(CmxwOptionsDlg* self)
    {
        msclr.delegate_map.@internal.delegate_proxy_factory* delegateMap;
        DotNetObserver observer;
        observer = DotNetObserver.GetObserver(2);
        delegateMap = (msclr.delegate_map.@internal.delegate_proxy_factory*)((byte*)self + 204);
        // The batch-change handler is attached to the shared observer with id 2; OnDestroy detaches
        // it again using the same id and the same proxy.
        observer.SetValues += new BatchPropertySpecEventHandler(get_proxy(delegateMap, self).OnBatchChanges);
        OptionsDlg view = (OptionsDlg)dialogControl(self);
        view.Observer = observer;
        view.OnOK += new EventHandler(get_proxy(delegateMap, self).OnViewOK);
        view.OnCancel += new EventHandler(get_proxy(delegateMap, self).OnViewCancel);
        view.OnRestoreDefaults += new EventHandler(get_proxy(delegateMap, self).OnViewRestoreDefaults);
        // LoadValues runs only after every handler is attached, so events it raises already reach
        // the proxy.
        LoadValues(self);
    }

    /// <summary>
    /// Returns the same shared observer, id 2, that OnInitDialog subscribes to and OnDestroy
    /// unsubscribes from.
    /// </summary>
    internal static DotNetObserver GetObserver(CmxwOptionsDlg* self)
    {
        return DotNetObserver.GetObserver(2);
    }

    /// <summary>
    /// Maps a plugin value type to the name of its converter type. PVT_Int32 maps to
    /// "mxwDotNetCS.mxwInt32Converter", and any type other than the three listed yields null.
    /// </summary>
    internal static string GetConverterName(CmxwOptionsDlg* self, __MIDL___MIDL_itf_PluginInterface_0000_0000_0074 type)
    {
        string converter;
        converter = null;
        if (type == __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Double)
        {
            converter = "mxwDotNetCS.mxwDoubleConverter";
        }
        else if (type == __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_String)
        {
            converter = "mxwDotNetCS.StringEnumConverter";
        }
        else if (type == __MIDL___MIDL_itf_PluginInterface_0000_0000_0074.PVT_Int32)
        {
            converter = "mxwDotNetCS.mxwInt32Converter";
        }
        return converter;
    }

    /// <summary>
    /// Puts the string member into its empty state through _Tidy, so the value starts with no text.
    /// </summary>
    internal static CmxwOptionsDlg.StrVal* ctor(CmxwOptionsDlg.StrVal* self)
    {
        _Tidy((std.wstring*)self);
        return self;
    }

    /// <summary>
    /// Sets the byte flag at +264 to 1 before reloading the values; this method does not clear it
    /// again.
    /// </summary>
    internal static void OnRestoreDefaults(CmxwOptionsDlg* self, object sender, EventArgs args)
    {
        *(byte*)((byte*)self + 264) = 1;
        LoadValues(self);
    }

    /// <summary>
    /// Passes cancellation straight on to the CDialog handling.
    /// </summary>
    internal static void OnCancel(CmxwOptionsDlg* self)
    {
        OnCancel((CDialog*)self);
    }

    internal static void OnDestroy(CmxwOptionsDlg* self)
    {
        // Removal finds the handler because get_proxy returns the same cached proxy that OnInitDialog
        // subscribed, so the delegates compare equal; it runs before CWnd's OnDestroy so the observer
        // holds no handler for a window being torn down.
        DotNetObserver.GetObserver(2).SetValues -= new BatchPropertySpecEventHandler(get_proxy((msclr.delegate_map.@internal.delegate_proxy_factory*)((byte*)self + 204), self).OnBatchChanges);
        OnDestroy((CWnd*)self);
    }

    /// <summary>
    /// Vector layout: first element at +4, last (one past the live elements) at +8, end of storage
    /// at +12. All three null means an empty vector with no storage.
    /// </summary>
    internal static std.vector* ctor(std.vector* self)
    {
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        *(uint*)((byte*)self + 12) = 0;
        return self;
    }

    /// <summary>
    /// Element destruction and freeing of storage are both left to _Tidy.
    /// </summary>
    internal static void dtor(std.vector* self)
    {
        _Tidy(self);
    }

    internal static CmxwOptionsDlg.delegate_proxy_type get_proxy(msclr.delegate_map.@internal.delegate_proxy_factory* self, CmxwOptionsDlg* pNativeTarget)
    {
        // The delegate map keeps a GCHandle at offset +4, created by its gcroot's ctor with a null
        // target, and the proxy is built lazily on first use.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)self + 4));
        if (handle.Target == null)
        {
            // One proxy is bound to this native dialog and then reused, so every event hooked
            // through get_proxy shares the same target object.
            handle.Target = new CmxwOptionsDlg.delegate_proxy_type(pNativeTarget);
        }
        return (CmxwOptionsDlg.delegate_proxy_type)handle.Target;
    }

    internal static jh* op_Implicit(jg* self)
    {
        return (jh*)self;
    }

    /// <summary>
    /// The pointers are reset first, so a zero capacity returns false and leaves an empty vector
    /// with no storage. On success, first and last both point at the buffer start (size 0) and end
    /// is set to the buffer plus capacity elements; capacity 3 puts end 84 bytes past the start.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool _Buy(std.vector* self, uint _Capacity)
    {
        std.wstring* buffer;
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        *(uint*)((byte*)self + 12) = 0;
        if (_Capacity == 0)
        {
            return false;
        }
        // Cap that _Buy enforces; 153391689 elements of 28 bytes each is 4294967292 bytes, so the
        // end-of-storage offset in a 32-bit address space cannot wrap.
        if (153391689 < _Capacity)
        {
            _Xlen();
        }
        buffer = allocate((std.lb*)self, _Capacity);
        *(void**)((byte*)self + 4) = buffer;
        *(void**)((byte*)self + 8) = buffer;
        *(void**)((byte*)self + 12) = (byte*)buffer + (int)_Capacity * sizeof(std.wstring);
        return true;
    }

    /// <summary>
    /// The storage is freed with delete after its elements are destroyed, and then all three
    /// pointers are zeroed. A second _Tidy or the destructor therefore sees an empty vector. When
    /// first is null, only the zeroing happens.
    /// </summary>
    internal static void _Tidy(std.vector* self)
    {
        std.wstring* current, last;
        std.wstring* first;
        first = *(std.wstring**)((byte*)self + 4);
        if (first != null)
        {
            // Only the range from first up to last (offset +8) holds live elements; slots between
            // last and end of storage (+12) were never constructed, so they are not destroyed.
            last = *(std.wstring**)((byte*)self + 8);
            current = first;
            if (current != last)
            {
                do
                {
                    dtor(current);
                    current = (std.wstring*)((byte*)current + sizeof(std.wstring));
                }
                while (current != last);
            }
            delete(*(void**)((byte*)self + 4));
        }
        *(uint*)((byte*)self + 4) = 0;
        *(uint*)((byte*)self + 8) = 0;
        *(uint*)((byte*)self + 12) = 0;
    }

    internal static std.ud* ctor(std.ud* self, std.lb* _Al)
    {
        return self;
    }

    internal static std.lb* ctor(std.lb* self)
    {
        return self;
    }

    [SpecialName]
    internal static std.lb* op_Assign(std.lb* self, std.lb* source)
    {
        return self;
    }

    [DebuggerStepThrough]
    internal static gcroot* ctor(gcroot* self)
    {
        // Allocates a normal GCHandle that has no target yet; get_proxy and op_Assign later fill the
        // target without reallocating the handle.
        *(void**)self = ((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return self;
    }

    [DebuggerStepThrough]
    internal static gcroot* op_Assign(gcroot* self, CmxwOptionsDlg.delegate_proxy_type t)
    {
        // Reuses the handle that the gcroot constructor allocated; setting a new target drops the
        // handle's reference to the previous one.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// The key sits at +16 of the node, the same address _Myval returns, so the stored value begins
    /// with its key.
    /// </summary>
    internal static std.wstring* _Key(std.ik._Node* _Pnode)
    {
        return (std.wstring*)((byte*)_Pnode + 16);
    }

    /// <summary>
    /// Builds an empty tree. The head sentinel is stored at +4 and its flag byte at +73 is set to
    /// 1. The head's three link fields at +0, +4 and +8 all point back to the head, and the element
    /// count at +8 of the tree starts at 0.
    /// </summary>
    internal static std.hu* ctor(std.hu* self, std.tx* _Parg, std.ue* _Al)
    {
        std.ik._Node* head;
        head = _Buyheadnode(self);
        *(void**)((byte*)self + 4) = head;
        *(byte*)((byte*)head + 73) = 1;
        *(void**)((byte*)head + 4) = head;
        *(void**)head = head;
        *(void**)((byte*)head + 8) = head;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static std.wstring* _Kfn(std.jd* _Val)
    {
        return (std.wstring*)_Val;
    }

    internal static std.ue* ctor(std.ue* self)
    {
        return self;
    }

    /// <summary>
    /// Keys are ordered by the wstring less-than operator, so equal strings compare false in both
    /// directions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_FunctionCall(std.tx* self, std.wstring* _Left, std.wstring* _Right)
    {
        return op_LessThan(_Left, _Right);
    }

    internal static std.wstring* _Key(std.io._Node* _Pnode)
    {
        return (std.wstring*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Builds an empty tree the same way as the std.hu constructor, with the head's flag byte at
    /// +61 instead.
    /// </summary>
    internal static std.hv* ctor(std.hv* self, std.tx* _Parg, std.ul* _Al)
    {
        std.io._Node* head;
        head = _Buyheadnode(self);
        *(void**)((byte*)self + 4) = head;
        *(byte*)((byte*)head + 61) = 1;
        *(void**)((byte*)head + 4) = head;
        *(void**)head = head;
        *(void**)((byte*)head + 8) = head;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static std.wstring* _Kfn(std.je* _Val)
    {
        return (std.wstring*)_Val;
    }

    internal static std.ul* ctor(std.ul* self)
    {
        return self;
    }

    internal static std.wstring* _Key(std.ir._Node* _Pnode)
    {
        return (std.wstring*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Builds an empty tree the same way as the std.hu constructor, with the head's flag byte at
    /// +85.
    /// </summary>
    internal static std.hw* ctor(std.hw* self, std.tx* _Parg, std.us* _Al)
    {
        std.ir._Node* head;
        head = _Buyheadnode(self);
        *(void**)((byte*)self + 4) = head;
        *(byte*)((byte*)head + 85) = 1;
        *(void**)((byte*)head + 4) = head;
        *(void**)head = head;
        *(void**)((byte*)head + 8) = head;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static std.wstring* _Kfn(std.jf* _Val)
    {
        return (std.wstring*)_Val;
    }

    internal static std.us* ctor(std.us* self)
    {
        return self;
    }

    internal static jg* _Key(std.iv._Node* _Pnode)
    {
        return (jg*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Builds an empty tree the same way as the std.hu constructor, with the head's flag byte at
    /// +17. Its jg keys are ordered by the std.ty comparator.
    /// </summary>
    internal static std.hx* ctor(std.hx* self, std.ty* _Parg, std.uz* _Al)
    {
        std.iv._Node* head;
        head = _Buyheadnode(self);
        *(void**)((byte*)self + 4) = head;
        *(byte*)((byte*)head + 17) = 1;
        *(void**)((byte*)head + 4) = head;
        *(void**)head = head;
        *(void**)((byte*)head + 8) = head;
        *(uint*)((byte*)self + 8) = 0;
        return self;
    }

    internal static jg* _Kfn(jg* _Val)
    {
        return _Val;
    }

    internal static std.uz* ctor(std.uz* self)
    {
        return self;
    }

    /// <summary>
    /// Compares the first 32-bit word as unsigned, so 0xFFFFFFFF sorts after 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_FunctionCall(std.ty* self, jg* _Left, jg* _Right)
    {
        return *(uint*)_Left < *(uint*)_Right;
    }

    internal static std.hx.iterator* ctor(std.hx.iterator* self)
    {
        // The mutable iterator is reinterpreted as its const form and nulled through setNull; the
        // hv, hu and hw iterator constructors below follow the same pattern.
        setNull((std.hx.const_iterator*)self);
        return self;
    }

    internal static std.hv.iterator* ctor(std.hv.iterator* self)
    {
        setNull((std.hv.const_iterator*)self);
        return self;
    }

    internal static std.hu.iterator* ctor(std.hu.iterator* self)
    {
        setNull((std.hu.const_iterator*)self);
        return self;
    }

    internal static std.hw.iterator* ctor(std.hw.iterator* self)
    {
        setNull((std.hw.const_iterator*)self);
        return self;
    }

    internal static std.jd* _Myval(std.ik._Node* _Pnode)
    {
        return (std.jd*)((byte*)_Pnode + 16);
    }

    /// <summary>
    /// Returns a fixed limit that matches the 76695844 reported by max_size for the std.ue
    /// allocator.
    /// </summary>
    internal static uint max_size(std.hu* self)
    {
        return 76695844;
    }

    internal static std.vf* ctor(std.vf* self, std.tx* _Parg, std.ue* _Al)
    {
        return self;
    }

    [SpecialName]
    internal static std.ue* op_Assign(std.ue* self, std.ue* source)
    {
        return self;
    }

    internal static std.je* _Myval(std.io._Node* _Pnode)
    {
        return (std.je*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Returns a fixed limit that matches the value reported by max_size for the std.ul allocator.
    /// </summary>
    internal static uint max_size(std.hv* self)
    {
        return 89478485;
    }

    internal static std.vg* ctor(std.vg* self, std.tx* _Parg, std.ul* _Al)
    {
        return self;
    }

    [SpecialName]
    internal static std.ul* op_Assign(std.ul* self, std.ul* source)
    {
        return self;
    }

    internal static std.jf* _Myval(std.ir._Node* _Pnode)
    {
        return (std.jf*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Returns a fixed limit that matches the value reported by max_size for the std.us allocator.
    /// </summary>
    internal static uint max_size(std.hw* self)
    {
        return 59652323;
    }

    internal static std.vh* ctor(std.vh* self, std.tx* _Parg, std.us* _Al)
    {
        return self;
    }

    [SpecialName]
    internal static std.us* op_Assign(std.us* self, std.us* source)
    {
        return self;
    }

    internal static jg* _Myval(std.iv._Node* _Pnode)
    {
        return (jg*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Returns a fixed limit that matches the value reported by max_size for the std.uz allocator.
    /// </summary>
    internal static uint max_size(std.hx* self)
    {
        return 1073741823;
    }

    internal static std.vi* ctor(std.vi* self, std.ty* _Parg, std.uz* _Al)
    {
        return self;
    }

    [SpecialName]
    internal static std.uz* op_Assign(std.uz* self, std.uz* source)
    {
        return self;
    }

    /// <summary>
    /// Uses the same unsigned compare of the first word as the std.ty comparator, so 2 sorts before
    /// 3 and equal words give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_LessThan(jg* self, jg* other)
    {
        return *(uint*)self < *(uint*)other;
    }

    internal static std.hx.const_iterator* ctor(std.hx.const_iterator* self)
    {
        setNull(self);
        return self;
    }

    internal static std.hv.const_iterator* ctor(std.hv.const_iterator* self)
    {
        setNull(self);
        return self;
    }

    internal static std.hu.const_iterator* ctor(std.hu.const_iterator* self)
    {
        setNull(self);
        return self;
    }

    internal static std.hw.const_iterator* ctor(std.hw.const_iterator* self)
    {
        setNull(self);
        return self;
    }

    internal static std.vj* ctor(std.vj* self, std.tx* _Parg, std.ue* _Al)
    {
        return self;
    }

    internal static uint max_size(std.ue* self)
    {
        return 76695844;
    }

    internal static std.vk* ctor(std.vk* self, std.tx* _Parg, std.ul* _Al)
    {
        return self;
    }

    internal static uint max_size(std.ul* self)
    {
        return 89478485;
    }

    internal static std.vl* ctor(std.vl* self, std.tx* _Parg, std.us* _Al)
    {
        return self;
    }

    internal static uint max_size(std.us* self)
    {
        return 59652323;
    }

    internal static std.vm* ctor(std.vm* self, std.ty* _Parg, std.uz* _Al)
    {
        return self;
    }

    internal static uint max_size(std.uz* self)
    {
        return 1073741823;
    }

    /// <summary>
    /// Compares jh values exactly as jg values are compared: unsigned, on the first 32-bit word.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool op_LessThan(jh* self, jh* other)
    {
        return *(uint*)self < *(uint*)other;
    }

    internal static std.ik* ctor(std.ik* self, std.tx* _Parg, std.ue* _Al)
    {
        return self;
    }

    /// <summary>
    /// As with the other construct overloads, the node pointer is copied only when the destination
    /// is non-null.
    /// </summary>
    internal static void construct(std.im* self, std.ik._Node** _Ptr, std.ik._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static std.io* ctor(std.io* self, std.tx* _Parg, std.ul* _Al)
    {
        return self;
    }

    internal static void construct(std.iq* self, std.io._Node** _Ptr, std.io._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static std.ir* ctor(std.ir* self, std.tx* _Parg, std.us* _Al)
    {
        return self;
    }

    internal static void construct(std.iu* self, std.ir._Node** _Ptr, std.ir._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    internal static std.iv* ctor(std.iv* self, std.ty* _Parg, std.uz* _Al)
    {
        return self;
    }

    internal static void construct(std.ix* self, std.iv._Node** _Ptr, std.iv._Node** _Val)
    {
        if (_Ptr != null)
            *(uint*)_Ptr = *(uint*)_Val;
    }

    /// <summary>
    /// The comparator is taken by value and is not used; the object is returned unchanged.
    /// </summary>
    internal static std.uk* ctor(std.uk* self, std.tx _Parg)
    {
        return self;
    }

    internal static std.ur* ctor(std.ur* self, std.tx _Parg)
    {
        return self;
    }
}
