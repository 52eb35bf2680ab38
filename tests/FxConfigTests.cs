/*
 * Checks the tab-separated table loader directly, with no game running. The first test reads typed
 * values by header column name and row index. The second test checks that blank lines left at the
 * end of cached text add no record.
 */
using QuadeNo;
using Xunit;

public class FxConfigTests
{
    [Fact]
    public void FxConfigReadsRowsUnderTheHeaderByColumnName()
    {
        FxConfig table = new FxConfig();
        // The text starts with a byte-order mark before the first header, so the lookup by "ID"
        // below only works if the loader drops it.
        Assert.True(table.LoadConfigFromText("\uFEFFID\t名称\t倍率\t次数\r\n7\tname.7\t1.5\t-2\r\n300\tname.300\t\t9\r\n"));

        Assert.Equal(2, table.GetCount());
        Assert.Equal(7u, table.GetUInt(0, "ID"));
        Assert.Equal("name.7", table.GetString(0, "名称"));
        Assert.Equal(1.5f, table.GetFloat(0, "倍率"));
        Assert.Equal(-2, table.GetInt(0, "次数"));
        Assert.Equal((ushort)300, table.GetUShort(1, "ID"));
        Assert.Equal((byte)9, table.GetByte(1, "次数"));
        // Row 1 has an empty cell under 倍率, which reads back as 0.
        Assert.Equal(0f, table.GetFloat(1, "倍率"));
    }

    [Fact]
    public void ATrailingLineBreakOfACachedTableAddsNoRecord()
    {
        // The cache writer appends a line break; an empty filter word would make the chat filter throw.
        FilterConfig filter = new FilterConfig();
        filter.LoadConfigFromText("文本\nbad\n\n");

        // Only the one word is kept; the two line breaks after it add nothing.
        Assert.Equal(new object[] { "bad" }, filter.AllFilterItems.ToArray());
    }
}
