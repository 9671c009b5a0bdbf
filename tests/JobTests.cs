/*
 * xUnit tests for Module1's jobs, driven through Program. The constructor runs Program.Start
 * before every test. Most facts compare one summary string from Program against the full expected
 * text. The rest write raw fields at fixed byte offsets into memory from Program.Alloc and call
 * Module1's operators and members directly. Host.Codes is a static list that all tests share and
 * keep adding to.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using mxwDotNetCS;
using Xunit;

// One test a job, through the example that plays the host, then the rules the jobs rest on.
public unsafe class JobTests
{
    public JobTests()
    {
        // xUnit builds a new JobTests for each fact, so this start-up runs once per test, not once
        // per run.
        Program.Start();
    }

    [Fact]
    public void CommandKeysOrderByLeadingBytesThenTie()
    {
        Assert.Equal("command keys: tie 1 < tie 2 True, tie 2 < tie 1 False, a key < itself False, 0x80 < 0x00 True", Program.CommandKeys());
    }

    [Fact]
    public void BStrHolderFreesAndOnlyNiSysFreeStringClears()
    {
        Assert.Equal("bstr holder: held \"event log\"; after the destructor the slot is set, after NiSysFreeString clear", Program.BStrHolder());
    }

    [Fact]
    public void RectangleSizeIsAbsolute()
    {
        Assert.Equal("rectangle 10,2 to 4,9: width 6, height 7", Program.RectSize());
    }

    [Fact]
    public void WindowRectanglesComeFromTheWindow()
    {
        System.Drawing.Rectangle bounds = Program.Window.Bounds;
        // The client rectangle is fixed at 480 by 320. The window rectangle is built from
        // Program.Window.Bounds when the test runs, because it depends on where the window was
        // placed.
        Assert.Equal("window rectangles: client 0,0,480,320 (again 0,0,480,320), window " + bounds.Left + "," + bounds.Top + "," + bounds.Right + "," + bounds.Bottom, Program.WindowRects());
    }

    [Fact]
    public void SolidFillsReachThePixels()
    {
        // Only the end of the summary is checked. Its leading part is not compared.
        Assert.EndsWith("(the system's True), given colour #FF0000, delayed draw True", Program.SolidFills());
    }

    [Fact]
    public void DelayedDrawListWalksAndFrees()
    {
        Assert.Equal("delayed draws: walked 1 2 3, end reached True, freed to head 0 size 0", Program.DelayedDraws());
    }

    [Fact]
    public void OptionContainersBuildEmpty()
    {
        Assert.Equal("option containers: reserve 3 True, tidy 0 0 0, reserve 0 False; maps empty True True True True; \"abc\" < \"abd\" True, key 1 < 2 True True False;"
            + " max sizes 76695844 89478485 59652323 1073741823; iterator at nothing True", Program.OptionContainers());
    }

    [Fact]
    public void HoldersAndItemInfo()
    {
        Assert.Equal("holders: empty False False False False, held True True True True gives it back True; item info flags 3 kept True; provider True; bool 0; item released True", Program.Holders());
    }

    [Fact]
    public void EventViewerShowsClearsAndRefreshes()
    {
        Assert.Equal("event viewer: views keep the tool True, 2 event lines shown, 0 after refresh; host got 219 219", Program.EventViewerTool());
    }

    [Fact]
    public void OptionsDialogAppliesOnOKOnly()
    {
        Assert.Equal("options dialog: shown Zoom=1.5 Title=Main Count=3 with mxwDotNetCS.mxwDoubleConverter, mxwDotNetCS.StringEnumConverter, mxwDotNetCS.mxwInt32Converter, observer True;"
            + " Count 7 then OK: OK, host Zoom=1.5 Title=Main Count=7; Zoom 2.5 then Restore Defaults shows Zoom=1 Title=Untitled Count=10, then Cancel: Cancel, host Zoom=1.5 Title=Main Count=7;"
            + " closed and detached, view disposed True", Program.OptionsDialog());
    }

    [Fact]
    public void CommandKeyLeadingBytesBeatTheTie()
    {
        // Two keys lie back to back, 24 bytes apart. The first gets a 1 in byte 15. The second
        // gets 5 in its 4-byte field at +20, since 44 = 24 + 20.
        byte* keys = Program.Alloc(2 * sizeof(MaxCmdKey));
        keys[15] = 1;
        *(uint*)(keys + 44) = 5;
        // The first key is not less than the second, even though the second has the larger tie
        // field. So byte 15 decides the order before the tie field does.
        Assert.False(Module1.op_LessThan((MaxCmdKey*)keys, (MaxCmdKey*)(keys + 24)));
        Assert.True(Module1.op_LessThan((MaxCmdKey*)(keys + 24), (MaxCmdKey*)keys));
    }

    [Fact]
    public void VectorReserveLimits()
    {
        std.vector* values = (std.vector*)Program.Alloc(sizeof(std.vector));
        *(uint*)((byte*)values + 4) = 1;
        // The field at +4 was set to 1 just before, so the next check shows that asking for 0
        // clears it back to 0 while _Buy returns false.
        Assert.False(Module1._Buy(values, 0));
        Assert.Equal(0u, *(uint*)((byte*)values + 4));
        // A count this large makes _Buy throw with the vector's length message.
        Assert.Equal("vector<T> too long", Assert.Throws<InvalidOperationException>(() => Module1._Buy(values, 153391690)).Message);
    }

    [Fact]
    public void ListIteratorsOfNoListOrTwoListsAreInvalid()
    {
        std.list* one = Module1.ctor((std.list*)Program.Alloc(sizeof(std.list))), two = Module1.ctor((std.list*)Program.Alloc(sizeof(std.list)));
        std.list.const_iterator* left = (std.list.const_iterator*)Program.Alloc(8), right = (std.list.const_iterator*)Program.Alloc(8);
        // An iterator built over no list is rejected at construction.
        Assert.Throws<ArgumentException>(() => Module1.ctor((std.list.iterator*)left, null, null));
        Module1.ctor(left, null, one);
        Module1.ctor(right, null, two);
        // The two iterators belong to different lists, so both equality and inequality refuse to
        // compare them.
        Assert.Throws<ArgumentException>(() => Module1.op_Inequality(left, right));
        Assert.Throws<ArgumentException>(() => Module1.op_Equality(left, right));
        *(uint*)left = 0;
        // With its first word zeroed, the iterator refers to no list, so it throws even when
        // compared with itself.
        Assert.Throws<ArgumentException>(() => Module1.op_Equality(left, left));
    }

    [Fact]
    public void StringOrderingOfShortAndHeapHeldStrings()
    {
        std.wstring* shortText = Program.Text("abc"), longText = Program.Text("abc");
        // 40 bytes hold 20 UTF-16 characters, enough for the 10 written below.
        char* heap = (char*)Module1.@new(40);
        for (int index = 0; index < 10; index++)
        {
            heap[index] = "abcdefghij"[index];
        }
        *(char**)((byte*)longText + 4) = heap;
        *(uint*)((byte*)longText + 20) = 10;
        *(uint*)((byte*)longText + 24) = 15;
        // longText now points at the heap buffer at +4, with size 10 at +20 and capacity 15 at
        // +24. "abc" is a proper prefix of "abcdefghij", so it orders first.
        Assert.True(Module1.op_LessThan(shortText, longText));
        Assert.False(Module1.op_LessThan(longText, shortText));
        Assert.False(Module1.op_LessThan(shortText, shortText));
        // 'C' (0x43) is below 'c' (0x63), so "abC" orders before "abc".
        Assert.True(Module1.op_LessThan(Program.Text("abC"), shortText));
        Module1.dtor(longText);
        // The destructor frees the heap buffer and puts the capacity at +24 back to 7.
        Assert.Equal(7u, *(uint*)((byte*)longText + 24));
    }

    [Fact]
    public void KeysCompareUnsigned()
    {
        uint low = 1, high = 0x80000000;
        // 0x80000000 would be negative as a signed int, so true here shows these keys compare as
        // unsigned values.
        Assert.True(Module1.op_FunctionCall(null, (jg*)&low, (jg*)&high));
        Assert.False(Module1.op_LessThan((jg*)&high, (jg*)&low));
        Assert.True(Module1.op_LessThan((jh*)&low, (jh*)&high));
    }

    [Fact]
    public void EventViewerWithNoViewOnlyRefreshes()
    {
        // Only the codes added by this one call are compared, because other tests have already
        // added to the shared list.
        int before = Host.Codes.Count;
        Module1.Clear(Module1.ctor((CmxwEventViewer*)Program.Alloc(sizeof(CmxwEventViewer))));
        Assert.Equal(new[] { 219 }, Host.Codes.GetRange(before, Host.Codes.Count - before));
    }

    [Fact]
    public void OptionTypeWithNoConverterGivesNull()
    {
        // A type value that the converter lookup has no case for gives null.
        Assert.Null(Module1.GetConverterName(null, (__MIDL___MIDL_itf_PluginInterface_0000_0000_0074)99));
    }

    [Fact]
    public void DetachedDialogNoLongerGetsValuesAndKeepsOneProxy()
    {
        Form form = new Form();
        form.Show();
        CmxwOptionsDlg* dialog = Program.OpenDialog(form);
        // The delegate map sits at +204 of the dialog. Asking it twice for the same dialog returns
        // the same proxy.
        msclr.delegate_map.@internal.delegate_proxy_factory* map = (msclr.delegate_map.@internal.delegate_proxy_factory*)((byte*)dialog + 204);
        Assert.Same(Module1.get_proxy(map, dialog), Module1.get_proxy(map, dialog));
        // This disposes the control whose handle is at +200.
        Module1.OnDestroy(dialog);
        PropertySpec spec = new PropertySpec();
        spec.Name = "Title";
        spec.Value = "Detached";
        DotNetObserver.GetObserver(2).OnSetValues(null, new BatchPropertySpecEventArgs(new[] { spec }));
        // The pending values live in a dictionary reached through the GCHandle at +212. After
        // destroy, the observer's new value does not reach it.
        Dictionary<string, object> pending = (Dictionary<string, object>)((GCHandle)new IntPtr(*(int*)((byte*)dialog + 212))).Target;
        Assert.NotEqual("Detached", pending["Title"]);
        form.Close();
    }
}
