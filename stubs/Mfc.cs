using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC: the WinForms control site (its control's GCHandle at +0) and the
// CDialog/CWnd members that the dialogs call. The options dialog is a CWinFormsDialog, whose
// control's GCHandle is at +200; ending it sets the DialogResult of the form that shows the control.
internal unsafe partial class Module1
{
    internal static void SetControl(Microsoft.VisualC.MFC.CWinFormsControlSite* self, Control control)
    {
        *(int*)self = (int)(IntPtr)GCHandle.Alloc(control);
    }

    internal static Control GetControl(Microsoft.VisualC.MFC.CWinFormsControlSite* self)
    {
        return (Control)((GCHandle)new IntPtr(*(int*)self)).Target;
    }

    private static Control dialogControl(void* self)
    {
        return (Control)((GCHandle)new IntPtr(*(int*)((byte*)self + 200))).Target;
    }

    private static void endDialog(CDialog* self, DialogResult result)
    {
        Form form = dialogControl(self).FindForm();
        if (form != null)
        {
            form.DialogResult = result;
        }
    }

    // CDialog::OnCancel: ends the dialog with IDCANCEL.
    internal static void OnCancel(CDialog* self)
    {
        endDialog(self, DialogResult.Cancel);
    }

    // CDialog::OnOK: ends the dialog with IDOK.
    internal static void OnOK(CDialog* self)
    {
        endDialog(self, DialogResult.OK);
    }

    // CWnd::OnDestroy: the window goes, and the control it shows with it.
    internal static void OnDestroy(CWnd* self)
    {
        dialogControl(self).Dispose();
    }
}
