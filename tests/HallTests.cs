/*
 * These tests cover the hall of a new game: the HUD's first values, the save file that appears in
 * the data folder after a few seconds, loading of the monster tables when the decimal mark is a
 * comma, and the tip and use-button labels met while walking. Each test builds its own Start.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HallTests
{
    [Fact]
    public void NewGameShowsTheHudAndAutosaves()
    {
        var s = new Start();
        Assert.Contains("levelTMP: 等级 0", s.screen);
        Assert.Contains("goldTMP: 金币 100", s.screen);
        Assert.Contains("mapLayerTMP: F -1/0", s.screen);
        s.Do("wait 3");
        // The save lands in s.data, the folder this Start uses.
        Assert.True(File.Exists(Path.Combine(s.data, "TelnoliaGame.Telnolia")));
    }

    [Fact]
    public void MonsterTablesLoadForEveryPrefab()
    {
        // The tables as an editor leaves them, a newline after the last row and a last row of two
        // monsters, read on a device whose decimal mark is a comma.
        string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources");
        var tables = new[] { "MansterData", "MansterBossData" }.Select(n => Path.Combine(dir, n + ".txt")).ToArray();
        var texts = tables.Select(File.ReadAllText).ToArray();
        try
        {
            File.WriteAllText(tables[0], texts[0] + "\n999|999,x,1|1,1|1,0.5|0.5,1|1,1|1,1|1,1|1,1|1,0|0,1|1\n");
            File.WriteAllText(tables[1], texts[1] + "\n");
            // Start runs under the comma decimal mark, and the finally block writes the original
            // tables back even if Start throws.
            Start.CommaDecimals(() => new Start());
        }
        finally
        {
            for (int i = 0; i < 2; i++) File.WriteAllText(tables[i], texts[i]);
        }
        var res = GameManager.instance.resData;
        Assert.True(res.mansterDatas.Count >= 120);
        Assert.True(res.mansterBossDatas.Count >= 30);
        // Every row except the two appended ones keeps its index, in order.
        for (int i = 0; i < res.mansterDatas.Count - 2; i++) Assert.Equal(i, res.mansterDatas[i].mansterIndx);
        Assert.Equal(999, res.mansterDatas.Last().mansterIndx);
        Assert.True(res.mansterDatas[119].hp > res.mansterDatas[0].hp);
        // Reading 0.5 as one half shows the table's dots are parsed without regard to the comma
        // mark.
        Assert.Equal(0.5f, res.mansterDatas[0].amor);
    }

    [Fact]
    public void WalkingPastZonesShowsTipsAndUseLabel()
    {
        var s = new Start();
        var right = s.Do("key D 2.2");
        Assert.Contains("Y提示小框框头部TMP: 摇摇乐", right);
        Assert.Contains("UseButtonTMP: 装备加强", right);
        Assert.Contains("UseButtonTMP: 关卡 1", right);
        s.Do("wait 0.5");
        float x = Start.player.transform.position.x;
        s.Do("hold 左 0.2");
        // A 0.2 s hold to the left moves exactly one cell.
        Assert.Equal(x - 1, Start.player.transform.position.x, 2);
    }
}
