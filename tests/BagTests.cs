/*
 * These tests run a new game through Start's scripted commands and judge each command by the
 * screen lines it returns and by the state of the player, bag and draw panel. Each test builds its
 * own Start, and the shortcuts p, ui and lian read the singletons that this Start leaves behind,
 * so they are only valid after it has been built. Gold and bag contents are set directly, and
 * ToBag adds items by the same call a drawn card uses. Tests that spend PB run a Server and name
 * the player first, because the server commands carry p.PlayerName.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The ten-card draw at 摇摇乐, the bag and the sacrifice enhancement. Gold and
// found gear are set where play would give them; bag items go in as a drawn card does.
public class BagTests
{
    /// <summary>
    /// These are read on each use, so they always follow the Start the test built last.
    /// </summary>
    static Player p { get { return Start.player; } }
    static UIManager ui { get { return UIManager.instance; } }
    static LianCard lian { get { return GameManager.instance.lianCard; } }

    /// <summary>Two steps right from the start (x = -1) to 摇摇乐, then the given commands.</summary>
    static List<string> AtYYL(Start s, params string[] commands)
    {
        // Each 0.1 s hold moves one cell, and the 0.3 s waits come between steps and before the
        // given commands.
        return s.Do(new[] { "hold 右 0.1", "wait 0.3", "hold 右 0.1", "wait 0.3" }.Concat(commands).ToArray());
    }

    static Start Named(Server srv)
    {
        // The name dialog sets p.PlayerName, which the server commands in the PB tests carry.
        var s = new Start(srv.address);
        s.Do("set nameInput Alice", "tap OKName");
        return s;
    }

    /// <summary>
    /// Gives a bare item at level 3 with a fixed colour and price. As the tests below show, quality
    /// 5 is displayed as S and quality 3 as B[3].
    /// </summary>
    static void ToBag(int quality, int species = 1, int price = 10)
    {
        var e = new EquiAttribute();
        e.SX访问器_装备品质 = quality; e.SX访问器_装备种类 = species; e.SX访问器_装备等级 = 3;
        e.SX访问器_装备颜色 = "#E0965A"; e.SX访问器_文本 = ""; e.SX访问器_售卖价格 = price;
        Bag.instance.LianCardInsItem(e);
    }

    /// <summary>
    /// Takes the newest attackInfoTMP line from the screen. Last throws if the commands printed
    /// none.
    /// </summary>
    static string Log(List<string> screen) { return screen.Last(l => l.StartsWith("attackInfoTMP")); }

    [Fact]
    public void DrawWithTooLittleGoldTakesNothing()
    {
        var s = new Start();
        // A draw costs 233 and a new game holds 100 gold, so the draw is refused, the gold stays
        // at 100 and the card panel stays hidden.
        Assert.Contains("DamageText: 金币不够233", AtYYL(s, "hold 触发 0.1"));
        Assert.Equal(100, p.Gold);
        Assert.False(lian.gameObject.activeSelf);
    }

    [Fact]
    public void TenCardsViewSwapToBagAndSellAll()
    {
        var s = new Start();
        // 300 gold covers one draw: 300 - 233 = 67, which is the gold shown afterwards.
        p.Gold = 300;
        var draw = AtYYL(s, "hold 触发 0.1", "wait 1");
        Assert.Contains("DamageText: 十连抽金币 -233", draw);
        Assert.Contains("goldTMP: 金币 67", draw);
        // The ten card labels cradTextS0 to cradTextS9 each show a quality.
        Assert.Equal(10, draw.Count(l => Regex.IsMatch(l, @"^cradTextS\d: 品质")));
        Assert.EndsWith("摇摇乐 还差 90 次出现保底", Log(draw));

        var first = lian.crad[0].cradEqui;
        // The viewed card appears in getTMP, coloured with that card's own colour.
        Assert.Contains(s.Do("tap Crad0"), l => l.StartsWith("getTMP: <color=" + first.SX访问器_装备颜色));
        // Moving the viewed card to the bag fills the first of 20 places and hides the card.
        Assert.Contains("BagCoutTMP: 1/20", s.Do("tap ExChangeBag"));
        Assert.Equal(first.SX访问器_文本, p.bag[0].SX访问器_文本);
        Assert.False(lian.crad[0].gameObject.activeSelf);

        var drawn = lian.crad[1].cradEqui;
        s.Do("tap Crad1", "tap ExChange");
        // The worn slots are listed in species order (weapon, helmet, hand, eye), so indexing by
        // the drawn card's species finds where ExChange put it.
        var worn = new[] { p.weaponAttribute, p.helmetAttibute, p.handAttibute, p.eyeAttibute };
        Assert.Same(drawn, worn[drawn.SX访问器_装备种类]);
        // A limit of 1, with one item already in the bag, makes the next move to the bag fail.
        Bag.instance.bagCountMax = 1;
        Assert.Contains("DamageText: 裤兜已满! 请清理裤兜!", s.Do("tap Crad2", "tap ExChangeBag"));

        // A 0.5 s hold is too short to sell, so the panel stays open.
        s.Do("hold 长按出售全部卡组 0.5");
        Assert.True(lian.gameObject.activeSelf);
        // The cards' value is read before the full hold, so the expected gold is 67 plus that
        // value.
        int sum = lian.sumGoldCount;
        Assert.Contains("goldTMP: 金币 " + (67 + sum), s.Do("hold 长按出售全部卡组 1.2"));
        Assert.False(lian.gameObject.activeSelf);
    }

    [Fact]
    public void AutoDrawStopsWhenGoldRunsShortOrAtTheTarget()
    {
        var s = new Start();
        // With 700 gold and dropdown index 8 as the target, the loop is expected to run out of the
        // 233 a draw costs.
        p.Gold = 700;
        Assert.Contains("sellTmp: [长按]关闭退出 / ", AtYYL(s, "hold 触发 1"));
        s.Do("set dropdown 8");
        Assert.Contains("stratAutoButtonTMP: 点击停止", s.Do("tap StartAuto"));
        Assert.EndsWith("金币不够233,已停止自动摇摇乐", Log(s.Do("wait 3")));
        Assert.True(p.Gold < 233);
        float left = p.Gold; // the last roll missed the target and was sold at once
        // With nothing left to sell, the long press leaves the gold where it was.
        s.Do("hold 长按出售全部卡组 1.2");
        Assert.Equal(left, p.Gold);
        s.Do("hold 触发 1");

        // The fixed seed and the large stock of gold let the dropdown 0 run reach its target
        // within the waits below.
        Random.InitState(1);
        p.Gold = 100000;
        s.Do("tap StartAuto", "set dropdown 0", "tap StartAuto");
        var label = lian.stratAutoButton.GetComponentInChildren<TMPro.TMP_Text>();
        // Waits one second at a time, at most 60 times, while the label still says the loop is
        // running.
        for (int i = 0; i < 60 && label.text == "点击停止"; i++) s.Do("wait 1");
        Assert.Equal("点击开始自动连抽", label.text);
        // Stopping at the target leaves a card of quality 5 or more among the ten and shows the
        // sell button.
        Assert.Contains(lian.crad, c => c.cradEqui.SX访问器_装备品质 >= 5);
        Assert.True(lian.sellButton.gameObject.activeSelf);

        // Stopped and started again in the middle of a roll: one loop goes on, one charge a roll.
        s.Do("set dropdown 8", "tap StartAuto", "wait 0.06", "tap StartAuto", "tap StartAuto");
        int charges = 0;
        // The 44 waits of 0.02 s cover about 0.9 s. A step counts as one charge when the gold fell
        // during it, and only a single running loop keeps that count between 3 and 5.
        for (int i = 0; i < 44; i++)
        {
            float before = p.Gold;
            s.Do("wait 0.02");
            if (p.Gold < before) charges++;
        }
        Assert.InRange(charges, 3, 5);
    }

    [Fact]
    public void BagListsViewsAndSwapsWithWorn()
    {
        var s = new Start();
        // Species 1 matches the starting helmet 新手头盔, so the view compares the item against that
        // helmet.
        ToBag(3);
        var open = s.Do("tap ShowBagUI");
        Assert.Contains("cradTextS: 品质B[3]  词条0", open);
        Assert.Contains("BagCoutTMP: 1/20", open);
        // A panel counts as shown when its anchored x is 0.
        Assert.Equal(0, ui.背包UI.anchoredPosition.x);
        var view = s.Do("tap BagItems(Clone)");
        Assert.Contains("getTMP: <color=#E0965A>品质B[3]</color>  / ", view);
        Assert.Contains("nowTMP: 新手头盔", view);
        // The swap puts the bag item on as armour and moves the starting helmet into the bag.
        Assert.Contains("品质B[3]", s.Do("tap ShowBagItem.ExChange").Single(l => l.StartsWith("护甲TMP")));
        Assert.Equal("新手头盔", p.bag.Single().SX访问器_文本);
        s.Do("tap ShowBagItem.ClassEqui");
        Assert.False(ui.showBagItem.gameObject.activeSelf);
    }

    [Fact]
    public void LongPressSellsAndSAsksFirst()
    {
        var s = new Start();
        ToBag(2, 1, 10);
        ToBag(5, 1, 40);
        // A 0.5 s hold sells nothing. The items are listed as BagItems(Clone) and
        // BagItems(Clone)#2.
        s.Do("tap ShowBagUI", "hold BagItems(Clone) 0.5");
        Assert.Equal(2, p.bag.Count);
        // The second entry, the S item: viewed, then sold after a question.
        Assert.Contains("品质S", s.Do("tap BagItems(Clone)#2").Single(l => l.StartsWith("getTMP")));
        // Holding the S item for 1.2 s opens the 确认出售装备UI2 confirmation instead of selling.
        // Answering false keeps the item.
        s.Do("tap ShowBagItem.ClassEqui", "hold BagItems(Clone)#2 1.2");
        Assert.True(ui.确认出售装备UI2.gameObject.activeSelf);
        s.Do("tap SellOKCallBackButton(false)");
        Assert.Equal(2, p.bag.Count);
        var yes = s.Do("hold BagItems(Clone)#2 1.2", "tap SellOKCallBackButton(true)");
        Assert.Contains("DamageText: 金币 + 40", yes);
        Assert.Contains("BagCoutTMP: 1/20", yes);
        // The remaining B item is now the only entry, and it sells without a question.
        var sold = s.Do("hold BagItems(Clone) 1.2");
        Assert.Contains("DamageText: 金币 + 10", sold);
        Assert.Contains("BagCoutTMP: 0/20", sold);
        // 100 starting gold + 40 + 10 = 150.
        Assert.Equal(150, p.Gold);
    }

    [Fact]
    public void BagCapacityCostsPB()
    {
        using var srv = new Server();
        var s = Named(srv);
        // The server credits the named player with 50 PB. The first slot costs all 50, which
        // raises the next price to 60 and leaves 0, so the second purchase fails.
        srv.Send("CPB2|" + p.PlayerName + "|50");
        Assert.Contains("PBBagCoutTMP: 购买背包上限+1 / 消耗50", s.Do("tap ShowPBUI"));
        var buy = s.Do("tap BuyBagCount");
        Assert.Contains("BagCoutTMP: 0/21", buy);
        Assert.Contains("PBBagCoutTMP: 购买背包上限+1 / 消耗60", buy);
        Assert.Contains("PB数量UI: 0", buy);
        Assert.EndsWith("PB 不足 / ", Log(s.Do("tap BuyBagCount")));
        // The failed purchase leaves the limit at 21.
        Assert.Equal(21, Bag.instance.bagCountMax);
    }

    [Fact]
    public void SacrificeAnSItemIntoTheChosenSlot()
    {
        using var srv = new Server();
        var s = Named(srv);
        ToBag(5);
        ToBag(4);
        // The sacrifice button cannot be pressed until the XianJiQH panel is open.
        Assert.Contains("no button UseXianJiQH", s.Do("tap UseXianJiQH"));
        s.Do("tap XianJiQH");
        Assert.Equal(0, ui.背包UI.anchoredPosition.x);
        // XuanZeWUQI(1) picks the helmet slot, which shows its S and SSR sacrifice counters at 0.
        Assert.Contains("wqTMP: 新手头盔 / S献祭 <color=#E0965A>0</color>/99  SSR献祭 <color=#DE466A>0</color>/10", s.Do("tap XuanZeWUQI(1)"));
        // With no PB, the sacrifice of the first bag item (quality 5) fails, and both items stay
        // in the bag.
        Assert.EndsWith("PB 不足 / ", Log(s.Do("tap BagItems(Clone)", "tap UseXianJiQH")));
        Assert.Equal(2, p.bag.Count);

        // 10 PB is enough for one sacrifice.
        srv.Send("CPB2|" + p.PlayerName + "|10");
        var use = s.Do("tap UseXianJiQH");
        // Whether it succeeds or fails, the sacrifice uses up the S item and leaves only the
        // quality-4 item.
        Assert.Matches(@"献祭(成功 生命\+1\.5|失败了) / $", Log(use));
        Assert.Equal("1|0", srv.Send("ChaPB|" + p.PlayerName));
        Assert.Contains("BagCoutTMP: 1/20", use);
        Assert.Equal(4, p.bag.Single().SX访问器_装备品质);
        // A quality-4 item is refused, and nothing is removed from the bag.
        Assert.EndsWith("只有 S 或 SSR 才能被献祭 / ", Log(s.Do("tap BagItems(Clone)", "tap UseXianJiQH")));
        Assert.Single(p.bag);
    }
}
