using System.Collections.Generic;

// Stand-in for the host application that loads the plug-in: the options it owns, the command
// codes that it is sent, and its item-info cleanup.
internal class HostOption
{
    internal string Name;
    internal __MIDL___MIDL_itf_PluginInterface_0000_0000_0074 Type;
    internal object Value;
    internal object Default;
}

internal static class Host
{
    internal static readonly List<HostOption> Options = new List<HostOption>();
    internal static readonly List<int> Codes = new List<int>();

    internal static void Send(int code)
    {
        Codes.Add(code);
    }
}

internal unsafe partial class Module1
{
    // A NIIM holds the BSTR of its item's text at +0; cleanup frees it and clears the slot.
    internal static void NIIMCleanup(NIIM* item)
    {
        NiSysFreeString((char**)item);
    }
}
