using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The hall and UI: potions, the level-up panel, passive skills, enhancement, rerolls and the
// panels (stat sheet, equipment, menu, kill statistics, HP bar,
// volume, difficulty, floating-text toggle). Gold, HP and found gear are set where a dungeon
// would give them.
public class PanelTests
{
    static Player p { get { return Start.player; } }
    static UIManager ui { get { return UIManager.instance; } }

    /// <summary>Steps right from the start (x = -1) to the zone at x and presses Use.</summary>
    static List<string> UseZone(Start s, int x)
    {
        var steps = Enumerable.Range(0, x + 1).SelectMany(i => new[] { "hold 右 0.1", "wait 0.3" });
        return s.Do(steps.Append("hold 触发 0.1").ToArray());
    }

    static void Grade(EquiAttribute e, int quality, int level = 0)
    {
        e.SX访问器_装备品质 = quality; e.SX访问器_装备等级 = level; e.SX访问器_文本 = "";
    }

    [Fact]
    public void HealingZoneSellsAndUsesPotions()
    {
        var s = new Start();
        Assert.Contains("UseButtonTMP: 恢复/药品", UseZone(s, 7));
        Assert.Equal(0, ui.购买血瓶UI.anchoredPosition.x);
        var buy = s.Do("tap Buy1HPItem");
        Assert.Contains("DamageText: 购买了药品 1个", buy);
        Assert.Contains("goldTMP: 金币 75", buy);
        Assert.Contains("hpItemTMP: 4", buy);
        Assert.Contains("DamageText: 金币不足", s.Do("tap Buy5HPItem"));
        p.HP = 50; p.MP = 10;
        Assert.Contains("playerHPMPInfoTMP:  / 70 / 100 /  / 30 / 50 /  / 0 / 10", s.Do("tap UseHPItem", "tap UseMPItem"));
        var heal = s.Do("tap AddHP");
        Assert.Contains("DamageText: 生命++", heal);
        Assert.Contains("goldTMP: 金币 65", heal);
        var yy = s.Do("tap YYBox");
        Assert.Contains("DamageText: 金币 -25", yy);
        Assert.EndsWith("摇摇乐 还差 99 次出现保底", yy.First(l => l.StartsWith("attackInfoTMP")));
    }

    [Fact]
    public void PotionRefusalsAndCaps()
    {
        var s = new Start();
        UseZone(s, 7);
        s.Do("tap UseHPItem");
        Assert.Equal(3, p.HPItem);
        p.HPItem = 9; p.Gold = 99;
        var five = s.Do("tap Buy5HPItem");
        Assert.Contains("DamageText: 数量上限,转换金币+1", five);
        Assert.Equal(10, p.HPItem);
        Assert.Equal(1, p.Gold);
        Assert.Contains("DamageText: 药品已满,无法购买", s.Do("tap Buy1HPItem"));
        Assert.Contains("DamageText: 红药水已满,无法购买", s.Do("tap Buy5HPItem"));
        p.HP = 95;
        s.Do("tap UseHPItem");
        Assert.Equal(100, p.HP);
        p.HP = 50;
        Assert.Contains("DamageText: 需要 10 金币", s.Do("tap AddHP"));
        Assert.Contains("DamageText: 需要 25 金币", s.Do("tap YYBox"));
        Assert.Equal(1, p.Gold);
        p.HP = 100;
        Assert.Contains("DamageText: 你不需要这个", s.Do("tap AddHP"));
    }

    [Fact]
    public void LevelUpPointsAreSpentInThePanel()
    {
        var s = new Start();
        Assert.False(ui.upLevelButton.activeSelf);
        for (int i = 0; i < 3; i++) p.EXP = p.MaxEXP;
        var up = s.Do("wait 0.1");
        Assert.Contains("levelTMP: 等级 3", up);
        Assert.Contains("DamageText: 升级!!!", up);
        Assert.Contains("sxDianText: 3", up);
        Assert.True(ui.upLevelButton.activeSelf);
        s.Do("tap ShowUpLevelUI2", "wait 0.5");
        Assert.Equal(270, ui.upLevelKK.anchoredPosition.x);
        Assert.False(ui.movePanel.blocksRaycasts);
        var spent = s.Do("tap AddShuXin(0)", "tap AddShuXin(1)", "tap AddShuXin(2)", "tap AddShuXin(2)");
        Assert.Contains("sxDianText: 0", spent);
        Assert.Contains("playerInfoTMP:  / 攻 3.0 / 防 2.0 / 暴 5.0 / 闪 5.0 / 速 0.0", spent);
        Assert.Equal(110, p.HPMax);
        Assert.False(ui.upLevelButton.activeSelf);
        s.Do("tap ShowUpLevelUI(false)");
        Assert.Equal(1422, ui.upLevelKK.anchoredPosition.x);
        Assert.True(ui.movePanel.blocksRaycasts);
    }

    // Ten potions raise 药罐 to level 1, which opens ten paid clicks.
    [Fact]
    public void PotionUseLevelsASkillThatGoldThenAdvances()
    {
        var s = new Start();
        s.Do("tap changeSize_SkillTrue");
        p.HPItem = 10; p.Gold = 1000;
        var screen = new List<string>();
        for (int i = 0; i < 10; i++) { p.HP = 1; screen.AddRange(s.Do("tap UseHPItem")); }
        Assert.Contains("playerSkillTMP: 药罐(等级01)  ", screen);
        Assert.Contains("buttonTmp7: 点/长按加进度 / (剩余10) / 5G", screen);
        var hold = s.Do("hold SkillLongDown7 1");
        Assert.Contains("goldTMP: 金币 950", hold);
        Assert.Contains("buttonTmp7: 点/长按加进度 / (剩余0) / 5G", hold);
        Assert.StartsWith("skillTmp7: 药罐 (等级01)  [10/20]", hold.Last(l => l.StartsWith("skillTmp7")));
        s.Do("hold SkillLongDown7 0.1");
        Assert.Equal(950, p.Gold);
    }

    [Fact]
    public void SkillPriceDoublesAboveFiftyAndStopsAtNinety()
    {
        var s = new Start();
        var ps = GameManager.instance.playerSkill;
        s.Do("tap changeSize_SkillTrue");
        ps.YG = 51; ps.int药罐BT = 2; p.Gold = 9;
        s.Do("hold SkillLongDown7 0.1");
        Assert.Equal(9, p.Gold);
        p.Gold = 10;
        Assert.Contains("buttonTmp7: 点/长按加进度 / (剩余1) / 10G", s.Do("hold SkillLongDown7 0.1"));
        Assert.Equal(0, p.Gold);
        ps.YG = 90;
        Assert.Contains("buttonTmp7: 90级以上无法增加进度", s.Do("wait 0.1"));
        Assert.False(ps.buttons[7].interactable);
    }

    // Found D-grade gear on every slot, enhanced at the 强化 zone.
    [Fact]
    public void EnhanceZoneUpgradesEachWornItem()
    {
        var s = new Start();
        foreach (var e in new[] { p.weaponAttribute, p.helmetAttibute, p.handAttibute, p.eyeAttibute }) Grade(e, 1);
        p.weaponAttribute.SX访问器_装备武器种类 = 1; p.weaponAttribute.QHEquiDamage = 10;
        p.eyeAttibute.QHEquiHit = 10;
        p.Gold = 200;
        Assert.Contains("QHWPTMP: 强化25金币 / (成功率99%)", UseZone(s, 3));
        Assert.Equal(0, ui.强化或洗词条面板UI.anchoredPosition.x);
        s.Do("tap ShowPlayerItemInfoUI(true)");
        Assert.Equal(1, ui.QHbuttonWP.alpha);
        Random.InitState(1);
        var screen = s.Do("tap QHwp", "tap QHhlm", "tap QHhand", "tap QHeye");
        Assert.Equal(100, p.Gold);
        foreach (var t in new[] { "QHWPTMP", "QHHLMTMP", "QHHANDTMP", "QHEYETMP" })
            Assert.Contains(t + ": 强化26金币 / (成功率98%)", screen);
        Assert.Contains("武器TMP: 强化(<color=#FF1493>1</color>)  / <color=#A9A9A9>品质D[0]</color>  / 攻击 +0.3 /  / <color=#A9A9A9></color>", screen);
        Assert.Contains("命中 +0.3", screen.Last(l => l.StartsWith("眼镜TMP")));
        s.Do("tap ShowPlayerItemInfoUI(false)");
        Assert.Equal(0, ui.QHbuttonWP.alpha);
    }

    [Fact]
    public void EnhanceCostsRollsAndCap()
    {
        var s = new Start();
        s.Do("wait 2.5"); // after the start's QHReset, which recomputes the gear
        var w = p.weaponAttribute;
        Grade(w, 6, 10);
        w.SX访问器_强化次数 = 85; w.SX访问器_装备武器种类 = 1; w.QHEquiDamage = 10;
        Assert.Contains("QHWPTMP: 强化135金币 / (成功率10%)", s.Do("wait 0.1"));
        s.Do("tap ShowPlayerItemInfoUI(true)");
        p.Gold = 134;
        Assert.Contains("DamageText: 需要 135 金币", s.Do("tap QHwp"));
        Assert.Equal(134, p.Gold);
        p.Gold = 1000000;
        var seen = new HashSet<int>();
        for (int i = 0; i < 2000 && seen.Count < 3; i++)
        {
            float lv = w.SX访问器_强化次数, dmg = w.EquiDamage, gold = p.Gold;
            string log = s.Do("tap QHwp").Last(l => l.StartsWith("attackInfoTMP"));
            int d = (int)(w.SX访问器_强化次数 - lv);
            seen.Add(d);
            Assert.Equal(25 + lv + (lv >= 90 ? 40 : 25), gold - p.Gold);
            Assert.Equal(d * 0.31f, w.EquiDamage - dmg, 3);
            Assert.EndsWith(d > 0 ? "强化成功</color> /  / " : d < 0 ? "强化失败 你的装备强化-1</color> /  / " : "强化失败</color> /  / ", log);
            if (w.SX访问器_强化次数 >= 95) w.SX访问器_强化次数 = 85;
        }
        Assert.Equal(3, seen.Count);
        w.SX访问器_强化次数 = 99; p.Gold = 0;
        Assert.EndsWith("强化次数达到上限</color> /  / ", s.Do("tap QHwp").Last(l => l.StartsWith("attackInfoTMP")));
    }

    // C-grade gear on every slot, rerolled from the 强化 zone.
    [Fact]
    public void RerollReplacesTheBonusLinesOfEachSlot()
    {
        var s = new Start();
        UseZone(s, 3);
        Assert.Contains("btWP: 无法洗练", s.Do("tap ShowPlayerXCTUI"));
        Assert.Contains("DamageText: 辣鸡装备不能洗练", s.Do("tap XCTBUTTON(0)"));
        var gear = new[] { p.weaponAttribute, p.helmetAttibute, p.handAttibute, p.eyeAttibute };
        foreach (var e in gear) { Grade(e, 2, 5); e.SX访问器_攻击加成 = 50; }
        p.Gold = 4 * 233;
        Assert.Contains("btWP: 洗练 / 233G", s.Do("tap ShowPlayerXCTUI", "tap ShowPlayerXCTUI"));
        var names = new[] { "wpTMP", "hmTMP", "hdTMP", "eyeTMP" };
        for (int i = 0; i < 4; i++)
        {
            var screen = s.Do("tap XCTBUTTON(" + i + ")");
            Assert.Contains("DamageText: 金币 -233", screen);
            Assert.Contains(screen, l => l.StartsWith(names[i] + ": <color=#95E061>品质C[5]</color>"));
            Assert.InRange(gear[i].SX访问器_词条数量, 1, 2);
            Assert.True(gear[i].SX访问器_攻击加成 < 19.1f);
        }
        Assert.Equal(0, p.Gold);
        Assert.Contains("DamageText: 需要233金币", s.Do("tap XCTBUTTON(0)"));
    }

    [Fact]
    public void RerollPriceMatchesItsLabelForEachGrade()
    {
        var s = new Start();
        var price = new Dictionary<int, int> { [3] = 500, [4] = 1000, [5] = 2333, [6] = 5000 };
        foreach (var (q, g) in price)
        {
            Grade(p.weaponAttribute, q, 1);
            p.Gold = g;
            Assert.Contains("btWP: 洗练 / " + g + "G", s.Do("tap ShowPlayerXCTUI"));
            s.Do("tap ShowPlayerXCTUI", "tap XCTBUTTON(0)");
            Assert.Equal(0, p.Gold);
        }
    }

    // The stat sheet and the equipment panel.
    [Fact]
    public void StatSheetAndEquipmentPanelToggle()
    {
        var s = new Start();
        var sheet = s.Do("tap ShowPlayerInofPlusUI").Single(l => l.StartsWith("playerInfoPlusTMP"));
        Assert.StartsWith("playerInfoPlusTMP: 生命 100.0 <color=#ABABAB>[基础</color>+100.0", sheet);
        Assert.Contains("当前防御值可减少受到的伤害[</color><color=#6DC867>1.0%", sheet);
        Assert.Contains("暴击伤害[</color><color=#6DC867>150.0%", sheet);
        s.Do("tap ShowPlayerInofPlusUI");
        Assert.False(ui.playerInofPlusUI.gameObject.activeSelf);
        s.Do("tap ShowPlayerItemInfoUI(false)");
        Assert.True(ui.武器详情UI.gameObject.activeSelf);
        s.Do("tap ShowPlayerItemInfoUI(false)");
        Assert.False(ui.武器详情UI.gameObject.activeSelf);
    }

    // Menu, skill and kill-statistics panels, log size, HP bar, volume, difficulty,
    // floating-text toggle.
    [Fact]
    public void MenuStatisticsHPBarVolumeDifficultyAndTextToggle()
    {
        var s = new Start();
        var info = s.play.scene.Get<UIinfoSize>();
        s.Do("tap changeSize_Muen", "tap changeSize_SkillTrue");
        Assert.True(info.Muen.gameObject.activeSelf && info.SkillInfo.gameObject.activeSelf);
        GameManager.instance.mansterJS[2] = 7;
        GameManager.instance.mansterBOSSJS[0] = 1;
        var cj = s.Do("tap CJchangeSize_SkillTrue");
        Assert.Contains("怪物击杀2TMP: 7/1000", cj);
        Assert.Contains("BOSS击杀0TMP: 1/100", cj);
        Assert.True(info.objects[2].activeSelf);
        s.Do("tap ChangeSize_AttakcInfo");
        Assert.Equal(695.53f, ((RectTransform)info.transform).sizeDelta.y);
        var bar = s.play.scene.Get<PlayerHPUI>();
        p.HP = 50;
        Assert.Contains("upHP: 50%", s.Do("wait 0.1"));
        Assert.True(bar.dowmHP.fillAmount > 0.9f);
        s.Do("wait 1");
        Assert.Equal(0.5f, bar.dowmHP.fillAmount);
        s.Do("set 音量 0.8", "wait 1.1");
        var yl = s.play.scene.Get<YinLiang>();
        Assert.Equal(0.8f, yl.audioSources[0].volume, 3);
        Assert.Equal(0.6f, yl.audioSources[1].volume, 3);
        s.Do("tap NanDuTiaoZheng(1)");
        Assert.Equal(1, GameManager.instance.NanD);
        s.Do("tap ShowBuyHPItemUI", "set ClossTextShow 0");
        Assert.DoesNotContain(s.Do("tap AddHP"), l => l.StartsWith("DamageText"));
        s.Do("set ClossTextShow 1");
        Assert.Contains("DamageText: 你不需要这个", s.Do("tap AddHP"));
    }
}
