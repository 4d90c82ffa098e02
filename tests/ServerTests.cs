/*
 * Each test but the last starts its own Server, names the player through Named, and checks the
 * printed screen, the player's state or the server's replies.
 */
using System.Linq;
using Xunit;

// What goes through Key and the server stand-in: the ad, the PB centre, the quiz, the
// leaderboards, and the failure texts with the server stopped.
public class ServerTests
{
    /// <summary>
    /// The player named here is the one whose PB the tests set with "CPB2|" requests.
    /// </summary>
    static Start Named(Server srv, string name = "Alice")
    {
        var s = new Start(srv.address);
        s.Do("set nameInput " + name, "tap OKName");
        return s;
    }

    [Fact]
    public void AdGivesGoldAndOnePB()
    {
        using var srv = new Server();
        var s = Named(srv);
        var screen = s.Do("tap ShowNeedGoldUI", "tap ShowVideo");
        Assert.Contains("提示小框框底部TMP: 获得200金币 1PB", screen);
        Assert.Contains("goldTMP: 金币 300", screen);
        Assert.Contains("PB数量UI: 1", screen);
    }

    [Fact]
    public void PBBuysPotionsRespecRenameAndSSR()
    {
        using var srv = new Server();
        var s = Named(srv);
        // Sets the player's PB to 5660 through the server, as another client would, rather than
        // through the game.
        srv.Send("CPB2|" + Start.player.PlayerName + "|5660");
        Assert.Contains("PB数量UI: 5660", s.Do("tap ShowPBUI"));
        Assert.Contains("DamageText: 购买了蓝药水 5个", s.Do("tap ShowBuyHPItemUI", "tap Buy5MPItem"));
        // From 5660 to 5555: the five blue potions and the respec together take 105 PB.
        Assert.Contains("PB数量UI: 5555", s.Do("tap XiDian"));
        Assert.Contains("兑换了一个随机SSR", s.Do("tap ShowPBUI", "tap DHJP").Last(l => l.StartsWith("attackInfoTMP")));
        // After the SSR exchange, too little PB is left for another five potions.
        Assert.Contains("DamageText: PB不足", s.Do("tap Buy5MPItem"));
        srv.Send("CPB2|" + Start.player.PlayerName + "|100");
        // The wait lets the rename prompt open before the new name is entered.
        s.Do("tap NewName", "wait 0.1", "set nameInput Bob", "tap OKName");
        // The stored player name holds the name before an '='.
        Assert.Equal("Bob", Start.player.PlayerName.Split('=')[0]);
        // After renaming with 100 PB set, the server answers "1|0" for the new name.
        Assert.Equal("1|0", srv.Send("ChaPB|" + Start.player.PlayerName));
    }

    [Fact]
    public void QuizTakesABet()
    {
        using var srv = new Server();
        var s = Named(srv);
        // With no PB, the first bet is refused with the failure text.
        Assert.Contains("xuanzeTiShi: 竞猜失败,PB不足,或网络问题,请重试", s.Do("tap ShowPBUI", "tap ZDShowFalse", "wait 2.5", "tap LSelcesJC"));
        srv.Send("CPB2|" + Start.player.PlayerName + "|5");
        Assert.Contains("xuanzeTiShi: 竞猜成功", s.Do("tap LSelcesJC"));
        Assert.Contains("no button RSelcesJC", s.Do("tap RSelcesJC")); // one bet a round
    }

    [Fact]
    public void LevelBoardShowsThePlayer()
    {
        using var srv = new Server();
        var s = Named(srv);
        var screen = s.Do("tap ShowPHBUI", "wait 2.5", "tap PHBleve");
        Assert.Contains("nemetmp: Alice", screen.Single(l => l.StartsWith("nemetmp")));
        // The new player's count starts at 0.
        Assert.StartsWith("couttmp: 0 /", screen.Single(l => l.StartsWith("couttmp")));
    }

    [Fact]
    public void WithTheServerStoppedNothingIsCharged()
    {
        // The default address is the stopped server here, so every PB request fails.
        var s = new Start();
        s.Do("set nameInput Alice", "tap OKName");
        Assert.Contains("DamageText: PB不足", s.Do("tap ShowBuyHPItemUI", "tap Buy5MPItem"));
        // The failed purchase leaves the player with the starting 3 MP potions.
        Assert.Equal(3, Start.player.MPItem);
        Assert.DoesNotContain(s.Do("tap ShowPBUI", "tap XiDian"), l => l.StartsWith("sxDianText"));
        Assert.EndsWith("网络请求失败", s.Do("tap ZDShowFalse", "wait 2.5").Last(l => l.StartsWith("attackInfoTMP")));
        // After the failed request, the panel's dlay object is left inactive.
        Assert.False(s.play.scene.Get<PBFuWuZhongXin>().dlay.activeSelf);
    }
}
