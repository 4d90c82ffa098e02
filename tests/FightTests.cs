/*
 * These tests enter level 0 through Dungeon.Enter, then use Dungeon.Beside to place the player
 * next to a monster and get the hold that walks into it. Before bumping, they overwrite the stats
 * of both sides, so each round's damage and HP can be checked as exact numbers. The screen lines
 * returned by each command are searched for the log, HP and HUD text. The dummy test instead walks
 * through the hall with a Server running and checks the world boss total the server reports.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The training dummy, bumping a monster, the weapon skills, death and revival.
public class FightTests
{
    static Player p { get { return Start.player; } }
    static GameManager gm { get { return GameManager.instance; } }
    static TMPro.TMP_Text log { get { return UIManager.instance.attackInfoTMP; } }

    [Fact]
    public void BumpingAMonsterFightsItToTheDeath()
    {
        var s = Dungeon.Enter();
        string bump = Dungeon.Beside(out var m);
        string name = m.masterName;
        Vector2 at = m.transform.position;
        int count = gm.nowLevelMapMansterCount;
        // A drop chance of 100 and dodge 0 on both sides make every hit land and make the kill
        // leave a drop.
        m.mansterData.outItemProb = 100;
        m.mansterData.miss = 0;
        p.JC_miss = 0;
        // Half an EXP short of the next level, so the kill brings level 1 and one attribute point.
        p.EXP = p.MaxEXP - 0.5f;
        var screen = s.Do(bump, "wait 0.3");
        Assert.Contains("mansterInfoTMPName: " + name, screen);
        Assert.Contains(screen, l => l.StartsWith("mansterInfoTMP: 生命 "));
        Assert.Contains(screen, l => l.StartsWith("DamageText: "));
        Assert.Contains(screen, l => l.StartsWith("attackInfoTMP: 你 对 " + name + " 造成了共 "));
        Assert.True(m.GetComponentInChildren<MansterHP>().GetComponent<Image>().fillAmount < 1);
        // Up to 20 more bumps, stopping once m tests false, which means the monster object has
        // been destroyed.
        for (int i = 0; i < 20 && m; i++) screen.AddRange(s.Do(bump, "wait 0.3"));
        Assert.False(m);
        Assert.Contains(screen, l => l.Contains(name + " 对 你 造成了共 "));
        Assert.Contains(screen, l => l.StartsWith("DamageText: 经验+"));
        Assert.Contains("mansterCountTMP: 怪物 " + (count - 1), screen);
        Assert.Contains("levelTMP: 等级 1", screen);
        Assert.Contains("sxDianText: 1", screen);
        Assert.Equal(1, gm.mansterJS[0]);
        // The drop lands on the cell where the monster stood, as either a chest or a pickup.
        Assert.Contains(Engine.AllObjects, g => (Vector2)g.transform.position == at && (g.CompareTag("xiangzi") || g.GetComponent<PickItemSC>() != null));
    }

    // A round: the player strikes first, as often as the speed gauge fills, the monster then as
    // often as its own; armour A takes A/(100+A) off a hit; a dodged hit does nothing.
    [Fact]
    public void RoundsFollowSpeedArmourAndDodge()
    {
        var s = Dungeon.Enter();
        string bump = Dungeon.Beside(out var m);
        var d = m.mansterData;
        d.hp = d.maxHP = 1000; d.damage = 10; d.amor = 100; d.cirt = 0; d.miss = 0; d.speed = 0; d.speedMax = 1;
        p.JC_damage = 10; p.JC_amor = 100; p.JC_cirt = 0; p.JC_miss = 0; p.SpeedMax = 3; p.Speed = 0;
        // Clearing the log keeps only this round's lines. Splitting on a phrase gives one more
        // piece than the number of times it occurs.
        log.text = "";
        var round = s.Do(bump).Last(l => l.StartsWith("attackInfoTMP: "));
        // Damage 10 against armour 100 loses 10 × 100/200 = 5, so each hit deals 5. Three player
        // hits take the monster from 1000 to 985, and one monster hit takes the player from 100 to
        // 95.
        Assert.Equal(3, round.Split("你 对 " + m.masterName + " 造成了共 5 伤害").Length - 1);
        Assert.Equal(1, round.Split(m.masterName + " 对 你 造成了共 5 伤害").Length - 1);
        Assert.Equal(985, m.HP);
        Assert.Equal(95, p.HP);
        // With monster dodge at 100 the player's hit misses, and the monster's HP stays at 985.
        d.miss = 100;
        log.text = "";
        Assert.Contains(s.Do("wait 0.3", bump), l => l.StartsWith("attackInfoTMP: " + m.masterName + " 闪开了 你 的攻击!"));
        Assert.Equal(985, m.HP);
        // 炎爆剑击 leaves the player 1 HP, and its clip throws the YBJJEFF effect at the player.
        m.mansterSkill.MSL_SowdSkill = 100;
        Assert.Contains(s.Do("wait 0.3", bump, "wait 0.6"), l => l.Contains(m.masterName + " 对你使用 [炎爆剑击]"));
        Assert.Equal(1, p.HP);
        Assert.Contains(Engine.AllObjects, g => g.name.StartsWith("YBJJEFF") && g.activeSelf && g.transform.position == p.transform.position);
    }

    [Fact]
    public void WeaponSkillsSpendMPAndHit()
    {
        var s = Dungeon.Enter();
        string bump = Dungeon.Beside(out var m);
        m.mansterData.hp = m.mansterData.maxHP = 1000;
        // The first bump starts the fight, so the skills have a target.
        s.Do(bump, "wait 0.3");
        var w = p.weaponAttribute;
        w.EquiDamage = 20; w.SX访问器_装备品质 = 5; p.SpeedMax = 2;
        // Every cast starts from 50 MP and an empty log, so the MP cost and the lines of each
        // skill come from that cast alone.
        List<string> Cast(int type)
        {
            w.SX访问器_装备武器种类 = type; p.MP = 50; log.text = "";
            return s.Do("tap UesSkill", "wait 1.5");
        }
        float hp = m.HP;
        var sword = Cast(1);
        Assert.Contains("DamageText: -25MP", sword);
        Assert.Contains(sword, l => l.Contains("你 迅速的对 " + m.masterName + " 造成了 20点伤害"));
        Assert.Equal(hp - 20, m.HP);
        // After the sword skill the game is back in the attack round.
        Assert.Equal(GameRounds.attackRound, gm.gameRound);

        hp = m.HP;
        var bow = Cast(2);
        Assert.Contains("DamageText: -15MP", bow);
        var total = bow.Last(l => l.Contains("你使用滞空连射")).Split("技能总伤害 [")[1].Split(']')[0];
        Assert.Equal(hp - float.Parse(total), m.HP);
        // No ShotOBJ arrow is left once the 1.5 s wait is over.
        Assert.DoesNotContain(Engine.AllObjects, g => g.GetComponent<ShotOBJ>() != null);

        hp = m.HP;
        Assert.Contains("DamageText: -20MP", Cast(0));
        // Type 0 costs 20 MP and takes exactly 1 HP off the monster.
        Assert.Equal(hp - 1, m.HP);
        Assert.Contains(Cast(3), l => l.Contains("你 使用技能 [魔盾]"));
        Assert.Equal(1, p.MfdCounts);
        Assert.Contains("textTMP: 防御[开] / 5MP / <size=28>(长按说明)</size>", Cast(4));
        Assert.True(p.DunFanBool);
    }

    [Fact]
    public void DeathRevivesForGoldByAdOrInTheHall()
    {
        var s = Dungeon.Enter();
        string bump = Dungeon.Beside(out var m);
        var d = m.mansterData;
        // Damage 1000 against the player's 100 HP makes each bump end in death.
        d.hp = d.maxHP = 1000; d.damage = 1000; d.speedMax = 2;
        // 150 gold pays for one gold revive, which leaves 50.
        p.JC_miss = 0; p.Gold = 150;
        List<string> Die()
        {
            var screen = s.Do("wait 0.3", bump);
            Assert.True(p.IsPlayerDie);
            Assert.Equal(0, UIManager.instance.playerDieUI.anchoredPosition.x);
            return screen;
        }
        // The HP line shows 0 of 100.
        Assert.Contains(Die(), l => l.StartsWith("playerHPMPInfoTMP:  / 0 / 100"));
        float hp = m.HP;
        // A bump while dead leaves the monster's HP unchanged.
        s.Do("wait 0.3", bump);
        Assert.Equal(hp, m.HP);
        var screen = s.Do("tap ResurrectionInSituG");
        Assert.Contains("goldTMP: 金币 50", screen);
        Assert.False(p.IsPlayerDie);
        Assert.Equal(100, p.HP);

        // The one gold revive is spent: PlayerDies closes its group.
        Assert.Contains("GLODST: 剩余次数 0", Die());
        Assert.Contains("no button ResurrectionInSituG", s.Do("tap ResurrectionInSituG"));
        screen = s.Do("tap ShowVideoFH");
        Assert.Contains("提示小框框底部TMP: 原地复活!", screen);
        Assert.False(p.IsPlayerDie);

        // After the ad revive, the ad counter shows one try left.
        Assert.Contains("ADST: 剩余次数 1", Die());
        screen = s.Do("tap Resurrection");
        // The hall revive returns the player to the hall at (-5, -200), clears the floor's
        // monsters and takes the gold from 50 to 45.
        Assert.Contains("mapLayerTMP: F -1/0", screen);
        Assert.Contains("goldTMP: 金币 45", screen);
        Assert.Equal(new Vector3(-5, -200, 0), p.transform.position);
        Assert.Empty(Dungeon.Monsters());
    }

    [Fact]
    public void TrainingDummyNeverHitsBackAndFeedsTheWorldBoss()
    {
        using var srv = new Server();
        var s = new Start(srv.address);
        // Walks to x = -16 beside the dummy and collects the screen lines shown on the way.
        var screen = TowerTests.To(s, -16);
        // The dummy panel is at x 278.7 near the dummy and at 799 after the player moves back to x
        // = -14.
        Assert.Equal(278.7f, UIManager.instance.稻草人UI.anchoredPosition.x, 1);
        log.text = "";
        Assert.Contains("mansterInfoTMPName: 稻草人", screen);
        screen = s.Do("hold 左 0.1", "wait 0.3", "hold 左 0.1", "wait 0.3");
        Assert.Contains(screen, l => l.StartsWith("attackInfoTMP: 你 对 稻草人 造成了共 "));
        // Hitting the dummy leaves the player at -16 with full HP.
        Assert.Equal(-16, p.transform.position.x);
        Assert.Equal(100, p.HP);
        // The server's world boss total, out of 1000000, has lost at least 2 from these hits.
        Assert.InRange(float.Parse(srv.Send("Boss|0")), 0, 1000000 - 2);
        TowerTests.To(s, -14);
        Assert.Equal(799, UIManager.instance.稻草人UI.anchoredPosition.x);
    }
}
