/*
 * Gives the native layouts C# types to point at. None has fields, because Module1 and Program read
 * and write them by byte offset. A Size is set where code allocates the type by sizeof, and it
 * must reach the highest offset used: CmxwOptionsDlg's 268 bytes cover the flag byte at +264. The
 * enum lists the three value types an option can have.
 */
using System;
using System.Runtime.InteropServices;
using mxwDotNetCS;

// The native types that Module1 reaches by pointer. Fields are read by byte offset, so each is
// empty; a size is given only where an object of the type is allocated.

namespace std
{
    /// <summary>
    /// The head node pointer is at +4 and the element count at +8; _Tidy zeroes both.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct list { internal struct iterator { } internal struct const_iterator { } }
    internal struct si { internal struct _Node { } }
    internal struct ik { internal struct _Node { } }
    internal struct io { internal struct _Node { } }
    internal struct ir { internal struct _Node { } }
    internal struct iv { internal struct _Node { } }
    internal struct hu { internal struct iterator { } internal struct const_iterator { } }
    internal struct hv { internal struct iterator { } internal struct const_iterator { } }
    internal struct hw { internal struct iterator { } internal struct const_iterator { } }
    internal struct hx { internal struct iterator { } internal struct const_iterator { } }
    /// <summary>
    /// 28 bytes: the inline buffer or heap pointer at +4, the length at +20 and the capacity at
    /// +24.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct wstring { }
    /// <summary>
    /// After _Buy, +4 points at the first element and +8 at the end of the used ones;
    /// OptionContainers also reads +12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct vector { }
    internal struct im { } internal struct iq { } internal struct iu { } internal struct ix { }
    internal struct jd { } internal struct je { } internal struct jf { } internal struct lb { }
    internal struct sh { } internal struct sj { } internal struct sk { } internal struct sl { }
    internal struct sm { } internal struct sq { } internal struct tx { } internal struct ty { }
    internal struct ud { } internal struct ue { } internal struct uk { } internal struct ul { }
    internal struct ur { } internal struct us { } internal struct uz { } internal struct vf { }
    internal struct vg { } internal struct vh { } internal struct vi { } internal struct vj { }
    internal struct vk { } internal struct vl { } internal struct vm { }
}

namespace msclr.delegate_map.@internal
{
    internal struct delegate_proxy_factory { }
}

namespace Microsoft.VisualC.MFC
{
    /// <summary>
    /// One pointer-sized slot; CmxwEventView allocates it by sizeof and keeps it at +232.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CWinFormsControlSite { }
}

internal struct jc { } internal struct jg { } internal struct jh { } internal struct gcroot { }
internal struct rq { } internal struct to { } internal struct tp { }
// Holders of one interface pointer at +0, named by what they hold.
internal struct ImxwTask7Ptr { } internal struct ImxwEBlockPtr { } internal struct ImxwEToolPtr { }
internal struct ImxwBaseInfoPtr { } internal struct ImxServerSitePtr { } internal struct ImxwContainerPtr { }
internal struct ImxwContainer2Ptr { } internal struct ImxwPluginManagerPtr { } internal struct ImxwPluginManager6Ptr { }
internal struct ImxwUpdateHint6Ptr { } internal struct ImxwEBasePtr { } internal struct CmxwUserOptionPtr { }
/// <summary>
/// CreateInstance allocates this many bytes; slot +124, which EventViewerTool checks, is its last.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 128)]
internal struct oq { }
/// <summary>
/// Keys are read 24 bytes apart, so CommandKeys places them at 0, 24 and 48.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct MaxCmdKey { }
/// <summary>
/// One 4-byte slot holding a BSTR pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CniBStr { }
/// <summary>
/// Four 4-byte ints, which Sides prints in memory order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CniRect { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CniClientRect { }
internal struct tagRECT { }
/// <summary>
/// The handle is at +4 and the flag at +8; the constructor doesn't write +0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CniDC { }
/// <summary>
/// 56 bytes reach the view slot at +52.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct CmxwEventViewer { }
/// <summary>
/// Covers the site pointer at +232 and the flag byte at +236.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 240)]
internal struct CmxwEventView { }
internal struct CmxwTool { } internal struct CmxwToolViews { } internal struct CniDCDelayDraw { }
internal struct CMaxBOOL { } internal struct CNIIM { } internal struct NIIM { }
internal struct CmxItemUITearoff { } internal struct CmxProvider { } internal struct CmxUIItemInfo { }
internal struct _mxUIItemInfo { } internal struct CmxwUserOption { } internal struct CniTiming { }
internal struct HWND__ { } internal struct IUnknown { } internal struct CWnd { } internal struct CDialog { }
internal struct ImxServerSite { } internal struct ImxwBaseInfo { } internal struct ImxwContainer { }
internal struct ImxwContainer2 { } internal struct ImxwEBase { } internal struct ImxwEBlock { }
internal struct ImxwETool { } internal struct ImxwNotifyTarget { } internal struct ImxwPluginManager { }
internal struct ImxwPluginManager6 { } internal struct ImxwTask7 { } internal struct ImxwToolViewsContainer { }
internal struct ImxwUpdateHint6 { }

/// <summary>
/// The members take the implicit values 0, 1 and 2, and LoadValues passes an option's member to
/// GetConverterName.
/// </summary>
internal enum __MIDL___MIDL_itf_PluginInterface_0000_0000_0074
{
    PVT_Double,
    PVT_String,
    PVT_Int32,
}

/// <summary>
/// +200 and +212 hold GCHandles stored as 32-bit ints, +208 a gcroot and +264 the flag byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 268)]
internal unsafe struct CmxwOptionsDlg
{
    /// <summary>
    /// OptionContainers builds these 28 bytes apart in a vector's storage.
    /// </summary>
    internal struct StrVal { }

    /// <summary>
    /// The managed side of the dialog's delegate map: each handler goes on to the native dialog.
    /// </summary>
    internal class delegate_proxy_type
    {
        /// <summary>
        /// The raw pointer owns nothing, so the native dialog must stay allocated while any view
        /// event can reach this proxy.
        /// </summary>
        private readonly CmxwOptionsDlg* target;

        internal delegate_proxy_type(CmxwOptionsDlg* pNativeTarget)
        {
            target = pNativeTarget;
        }

        internal void OnBatchChanges(object sender, BatchPropertySpecEventArgs args)
        {
            // Passes the batch on, and the dialog stores each spec's value under its name.
            Module1.OnBatchChanges(target, sender, args);
        }

        internal void OnViewOK(object sender, EventArgs args)
        {
            // OK and Cancel pass only the target, not the sender or args.
            Module1.OnOK(target);
        }

        internal void OnViewCancel(object sender, EventArgs args)
        {
            Module1.OnCancel(target);
        }

        internal void OnViewRestoreDefaults(object sender, EventArgs args)
        {
            // Restore Defaults is the one view handler besides batches that passes the sender and
            // args on.
            Module1.OnRestoreDefaults(target, sender, args);
        }
    }
}
