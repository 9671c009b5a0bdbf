using System;
using System.Runtime.InteropServices;

// Stand-in for the C runtime that the module is linked with: operator new and delete on the
// process heap, and the handler that stops a call with an invalid parameter.
internal unsafe partial class Module1
{
    internal static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((IntPtr)(int)size);
    }

    internal static void delete(void* block)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    internal static void _invalid_parameter_noinfo()
    {
        throw new ArgumentException("invalid parameter");
    }
}
