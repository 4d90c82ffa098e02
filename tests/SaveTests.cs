using System.IO;
using UnityEngine;
using Xunit;

// The name entry, quit and start again in the same data folder (settings kept) and
// the backup after three hours of play, read when the save is broken.
public class SaveTests
{
    static Player p { get { return Start.player; } }
    static GameManager gm { get { return GameManager.instance; } }

    [Fact]
    public void NewPlayerChoosesANameOnce()
    {
        var s = new Start();
        // A name containing | is refused.
        Assert.Contains("DamageText: 名字不能为空, 不能有 | , - =", s.Do("set nameInput a|b", "tap OKName"));
        Assert.Contains("playerNameTMP: Alice", s.Do("set nameInput Alice", "tap OKName"));
        // The stored name carries a suffix after '=', so only its start is compared.
        Assert.StartsWith("Alice=", p.PlayerName);
        // The wait lets the save be written before a second Start reads the same folder.
        s.Do("wait 2.5");
        var again = new Start(data: s.data);
        Assert.Contains("playerNameTMP: Alice", again.screen);
        // Once a name is saved, the name input is not shown again.
        Assert.Contains("nothing to set: nameInput", again.Do("set nameInput Bob"));
    }

    [Fact]
    public void StartingAgainRestoresGoldGearBagSkillsAndSettings()
    {
        var s = new Start();
        s.Do("set nameInput Alice", "tap OKName");
        p.Gold = 500;
        p.helmetAttibute.SX访问器_装备品质 = 3; p.helmetAttibute.SX访问器_装备颜色 = "#61BDE0";
        Bag.instance.LianCardInsItem(p.helmetAttibute);
        Bag.instance.bagCountMax = 21;
        gm.playerSkill.YG = 5; gm.YYLcount = 7;
        s.Do("set 音量 0.3", "set ClossTextShow 0", "tap NanDuTiaoZheng(2)", "wait 2.5");

        var again = new Start(data: s.data);
        Assert.Contains("goldTMP: 金币 500", again.screen);
        Assert.Contains("护甲TMP: <color=#61BDE0>品质B[0]</color>  / 新手头盔", again.screen);
        Assert.Contains("cradTextS: 品质B[0]  词条0", again.screen);
        Assert.Contains("BagCoutTMP: 1/21", again.screen);
        Assert.Equal((5, 7, 2), (gm.playerSkill.YG, gm.YYLcount, gm.NanD));
        Assert.Equal(0.3f, again.play.scene.Get<YinLiang>().slider.value, 3);
        Assert.False(gm.isShowText);
        Assert.Equal(1, PlayerPrefs.GetInt("czgtt"));
    }

    [Fact]
    public void BackupAfterThreeHoursOfPlayIsReadWhenTheSaveIsBroken()
    {
        var s = new Start();
        // One second short of 10800, three hours in seconds; the 2.5 s wait crosses it, writes the
        // backup and restarts the counter.
        gm.bkSave = 10799;
        p.Gold = 500;
        s.Do("wait 2.5");
        Assert.True(File.Exists(Path.Combine(s.data, "TelnoliaGameBK.Telnolia")));
        Assert.True(gm.bkSave < 2);
        p.Gold = 900;
        s.Do("wait 1.5");
        string save = Path.Combine(s.data, "TelnoliaGame.Telnolia");
        File.WriteAllBytes(save, File.ReadAllBytes(save)[..100]); // cut off mid-write
        // Only the backup holds 500; the broken save had 900, so 500 shows the backup was read.
        Assert.Contains("goldTMP: 金币 500", new Start(data: s.data).screen);
    }
}
