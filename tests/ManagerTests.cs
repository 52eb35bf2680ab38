/*
 * Calls three shared singletons directly in this process. It checks text lookup with formatting,
 * the blocking of a request that is sent again, and the cache that answers delegates waiting for
 * another player's base info. These instances outlive a single test, so the blocking test clears
 * the block before and after its steps.
 */
using UnityEngine;
using Xunit;

public class ManagerTests
{
    [Fact]
    public void LanguageManagerFormatsArgumentsAndReturnsAnUnknownIdAsItself()
    {
        SpriteText text = new GameObject("text").AddComponent<SpriteText>();

        // An unknown id is used as the format string itself.
        LanguageManager.Instance().SetSpriteTextWithStringId(text, "no.such.id {0}/{1}", 3u, "x");
        Assert.Equal("no.such.id 3/x", text.Text);

        // With a null argument, the unknown id is shown unchanged.
        LanguageManager.Instance().SetSpriteTextWithStringId(text, "no.such.id", null);
        Assert.Equal("no.such.id", text.Text);
        Assert.Equal("no.such.id", LanguageManager.Instance().GetTextById("no.such.id"));
    }

    [Fact]
    public void BlockManagerBlocksARequestSentAgainUntilItsReplyArrives()
    {
        // The loading view's buttons sound through the scene's SoundManager.
        if (SoundManager.Instance() == null) new GameObject("SoundManager").AddComponent<SoundManager>();
        BlockManager block = BlockManager.Instance();
        block.CloseBlock();

        block.BlockNetData((EN_CliProto_MessageId)1306);
        Assert.False(block.IsBlocked);
        block.BlockNetData((EN_CliProto_MessageId)1530);
        Assert.False(block.IsBlocked);

        // Sending 1306 again while it is still pending turns the block on.
        block.BlockNetData((EN_CliProto_MessageId)1306);
        Assert.True(block.IsBlocked);

        block.OnNetDataRecv((EN_CliProto_MessageId)1531);
        Assert.True(block.IsBlocked);
        block.OnNetDataRecv((EN_CliProto_MessageId)1307);
        Assert.False(block.IsBlocked);

        // Once 1306 has been answered, sending it again does not block.
        block.BlockNetData((EN_CliProto_MessageId)1306);
        Assert.False(block.IsBlocked);
        block.CloseBlock();
    }

    [Fact]
    public void PlayerBaseInfoCacheAnswersItsWaitingDelegateWhenTheAckComes()
    {
        GMNetManager net = GMNetManager.Instance() ?? new GameObject("GMNetManager").AddComponent<GMNetManager>();
        const uint roleId = 987654;
        SPlayerBaseInfo got = null;
        object gotData = null;
        PlayerBaseInfoRecvDelegate del = delegate(SPlayerBaseInfo info, object data) { got = info; gotData = data; };

        // No info is cached yet, so the delegate waits and is not called at once.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(roleId, del, "row");
        Assert.Null(got);

        GC_QUERY_PLAYER_BASE_INFO_ACK ack = new GC_QUERY_PLAYER_BASE_INFO_ACK();
        ack.dwTargetId = roleId;
        ack.stInfo = new SPlayerBaseInfo();
        ack.stInfo.stInfo = new PlayerDisBaseInfo();
        ack.stInfo.stInfo.dwRoleId = roleId;
        ack.stInfo.qwGold = 500;
        // Passing the ack through the net manager fills the cache and calls the waiting delegate
        // with its data.
        net.DealPacket(1307, ack);

        Assert.Same(ack.stInfo, got);
        Assert.Equal("row", gotData);

        got = null;
        // Now the info is cached, so the delegate is answered at once, with null data because none
        // was passed.
        OtherPlayerBaseInfoMgr.Instance().GetPlayerBaseInfo(roleId, del);
        Assert.Same(ack.stInfo, got);
        Assert.Null(gotData);
    }
}
