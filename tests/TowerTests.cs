using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The slime tower: enter from the hall, clear a floor and open the chest, take the door
// to the next floor, die in the tower, leave.
public class TowerTests
{
    /// <summary>Steps with the move buttons until the player stands at x; what the screen printed.</summary>
    public static List<string> To(Start s, float x)
    {
        var screen = new List<string>();
        for (int i = 0; i < 60 && Start.player.transform.position.x != x && !Start.player.IsPlayerDie; i++)
            screen.AddRange(s.Do(Start.player.transform.position.x > x ? "hold 左 0.2" : "hold 右 0.2"));
        return screen;
    }

    /// <summary>A named player in the hall, strong (after the start's respec) or as new.</summary>
    static Start Hall(string server = "127.0.0.1:1", bool strong = true)
    {
        var s = new Start(server);
        s.Do("set nameInput Alice", "tap OKName", "wait 3");
        if (strong) { Start.player.JC_damage = 1000; Start.player.JC_hpMax = 1000; Start.player.HP = 1000; }
        return s;
    }

    /// <summary>The player in the tower: walked to its entrance and pressed Use.</summary>
    static Start Tower(string server = "127.0.0.1:1", bool strong = true)
    {
        var s = Hall(server, strong);
        To(s, -12);
        s.Do("hold 触发 0.1");
        return s;
    }

    [Fact]
    public void EnteringShowsTheFirstFloor()
    {
        var s = Hall();
        Assert.Contains("UseButtonTMP: 史莱姆高塔", To(s, -12));
        var screen = s.Do("hold 触发 0.1");
        Assert.Contains("提示小框框头部TMP: 史莱姆之塔", screen);
        Assert.Contains("提示小框框底部TMP: 第 1 层", screen);
        Assert.Equal(new Vector3(15, 1, 0), Start.player.transform.position);
    }

    [Fact]
    public void ClearingTheFloorOpensTheDoorAndTheChestGivesGear()
    {
        var s = Tower();
        var screen = To(s, 7); // four slimes and the boss, the gold at 8, the chest at 7
        Assert.Contains("mansterInfoTMPName: 不死血莱姆", screen);
        Assert.Equal(5, screen.Count(l => l.StartsWith("DamageText: 经验+")));
        Assert.Contains(screen, l => l.StartsWith("DamageText: 金币加 + "));
        Assert.Contains("UseButtonTMP: 装备箱", screen);
        Assert.True(BIGMAPshilaimu.instance.SLMGTtran.GetComponent<SLMZTDoor>().door.activeSelf);
        int n = BIGMAPshilaimu.instance.boxCount;
        screen = s.Do("hold 触发 0.1");
        Assert.Contains("DamageText: 塔箱子 剩余 " + (n - 1) + " 次", screen);
        Assert.Contains(screen, l => l.StartsWith("提示小框框底部TMP: 获得 ["));
        for (int i = 1; i < n; i++) s.Do("hold 触发 0.1");
        Assert.Null(GameObject.FindGameObjectWithTag("boxTa"));
    }

    [Fact]
    public void TheDoorLeadsToTheNextFloorWithHarderSlimes()
    {
        var s = Tower();
        Assert.Contains(To(s, 4), l => l.StartsWith("mansterInfoTMP: 生命 240 "));
        Assert.Contains("提示小框框底部TMP: 第 2 层", s.Do("wait 1"));
        Assert.Equal(15, Start.player.transform.position.x);
        var screen = To(s, 8);
        Assert.Contains(screen, l => l.StartsWith("mansterInfoTMP: 生命 280 ")); // slimes grow with the floor
        Assert.Contains("mansterInfoTMPName: 不死攻莱姆", screen); // the boss variant of floor 2
    }

    [Fact]
    public void DyingCostsGoldAndResurrectionReturnsToTheHall()
    {
        var s = Tower(strong: false);
        Assert.Contains("goldTMP: 金币 90", To(s, 5)); // a new player falls to the first slime: 10% of the gold
        Assert.True(Start.player.IsPlayerDie);
        Assert.Contains("goldTMP: 金币 81", s.Do("tap Resurrection"));
        Assert.Equal(new Vector3(-5, -200, 0), Start.player.transform.position);
        Assert.Equal(0, BIGMAPshilaimu.instance.boxCount);
        Assert.Null(GameObject.FindGameObjectWithTag("SLMZTOBJ"));
    }

    [Fact]
    public void LeavingReturnsToTheHallAndTheServerHearsTheFloor()
    {
        using var srv = new Server();
        var s = Tower(srv.address);
        To(s, 8);
        Assert.Contains("UseButtonTMP: 出去", To(s, 16));
        s.Do("hold 触发 0.1");
        Assert.Equal(new Vector3(-12, -200, 0), Start.player.transform.position);
        Assert.Null(GameObject.FindGameObjectWithTag("SLMZTOBJ"));
        var boards = srv.Send("phb").Split("\\n");
        Assert.Equal("Alice,2", boards[10]); // today's tower, as "slmtOut" reported it
    }
}
