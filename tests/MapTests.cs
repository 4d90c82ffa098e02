/*
 * Dungeon reads a floor from the live objects: ground, doors and monsters are found by tag and
 * layer, and positions are compared as Vector2, so z plays no part. Enter seeds Random, walks a
 * new Start to the level 0 entrance and goes in. FreePair and Beside place the player by setting
 * its position directly. Reach walks the floor breadth-first, and MapTests uses it to check that
 * every floor is connected. The other MapTests cover stepping, doors, pickups, stairs down to the
 * boss and back, and chests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A dungeon floor as the tests read it, and the way in.</summary>
public static class Dungeon
{
    /// <summary>A new game walked to 关卡1 and into level 0 (floor 1 of 5); the seed only steadies
    /// the random floor, the tests hold for any.</summary>
    public static Start Enter(out List<string> screen, string server = "127.0.0.1:1")
    {
        Random.InitState(1);
        var s = new Start(server);
        // x = 13 is the 关卡1 entrance in the hall, and holding 触发 there goes in.
        screen = TowerTests.To(s, 13);
        screen.AddRange(s.Do("hold 触发 0.1", "wait 0.3"));
        return s;
    }
    public static Start Enter() { return Enter(out _); }

    static IEnumerable<GameObject> Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
    public static HashSet<Vector2> Cells(string tag, string layer)
    {
        // Both the tag and the layer must match. The cast to Vector2 drops z, so cells compare by
        // x and y only.
        return new HashSet<Vector2>(Tagged(tag).Where(g => g.layer == Scene.Layer(layer)).Select(g => (Vector2)g.transform.position));
    }
    public static HashSet<Vector2> Ground() { return Cells("ground", "ground"); }
    /// <summary>
    /// Only monsters whose GameMode is 0 are counted.
    /// </summary>
    public static List<Manster> Monsters() { return Tagged("manster").Select(g => g.GetComponent<Manster>()).Where(m => m.GameMode == 0).ToList(); }
    static bool Thing(GameObject g) { return g.CompareTag("manster") || g.GetComponent<PickItemSC>() != null || g.CompareTag("stairs"); }
    /// <summary>
    /// A cell counts as taken by a monster, a pickup or the stairs, but not by a wall or a chest.
    /// </summary>
    static bool Taken(Vector2 c) { return Engine.AllObjects.Any(g => (Vector2)g.transform.position == c && Thing(g)); }

    /// <summary>A ground cell with ground on its right, both cleared of monsters and pickups.</summary>
    public static Vector2 FreePair(Start s)
    {
        var ground = Ground();
        Vector2 stairs = MapManager.instance.stairs.transform.position;
        // Picks the lowest row first, then the leftmost cell, so the same floor always gives the
        // same pair. Neither cell may be the stairs.
        var a = ground.Where(c => ground.Contains(c + new Vector2(1, 0)) && c != stairs && c + new Vector2(1, 0) != stairs).OrderBy(c => c.y).ThenBy(c => c.x).First();
        foreach (var g in Engine.AllObjects.Where(g => ((Vector2)g.transform.position == a || (Vector2)g.transform.position == a + new Vector2(1, 0)) && Thing(g)))
            Object.Destroy(g);
        // The short wait lets the destroyed objects go before the cells are used.
        s.Do("wait 0.1");
        return a;
    }

    /// <summary>Puts the player on free ground beside a monster; the button that bumps it.</summary>
    public static string Beside(out Manster target)
    {
        // Takes the first monster in tag order that has free ground on its left or right.
        foreach (var m in Monsters())
            foreach (int dx in new[] { -1, 1 })
            {
                var c = (Vector2)m.transform.position + new Vector2(dx, 0);
                if (!Ground().Contains(c) || Taken(c)) continue;
                target = m;
                Start.player.transform.position = c;
                // A cell on the monster's left (dx = -1) bumps it by moving right, and a cell on
                // its right bumps by moving left.
                return dx < 0 ? "hold 右 0.1" : "hold 左 0.1";
            }
        throw new System.InvalidOperationException("no monster to reach");
    }

    /// <summary>Cells the player can walk to from `from`: left/right over ground, up/down through a
    /// door onto the ground two rows away.</summary>
    public static HashSet<Vector2> Reach(Vector2 from)
    {
        var ground = Ground();
        var doors = Cells("door", "door");
        var seen = new HashSet<Vector2> { from };
        var todo = new Queue<Vector2>(seen);
        while (todo.Count > 0)
        {
            var c = todo.Dequeue();
            // A vertical move goes two rows and needs a door in the row between them: from (3, 1)
            // up to (3, 3) needs a door at (3, 2).
            foreach (var d in new[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 2), new Vector2(0, -2) })
                if (ground.Contains(c + d) && (d.y == 0 || doors.Contains(c + d / 2)) && seen.Add(c + d)) todo.Enqueue(c + d);
        }
        return seen;
    }
}

// The dungeon floors, moving, pickups, stairs and chests.
public class MapTests
{
    static Player p { get { return Start.player; } }
    static GameManager gm { get { return GameManager.instance; } }

    [Fact]
    public void EnteringLevelOneBuildsTheFloor()
    {
        Dungeon.Enter(out var screen);
        Assert.Contains("UseButtonTMP: 关卡 1", screen);
        Assert.Contains("mapLayerTMP: F 1/5", screen);
        var monsters = Dungeon.Monsters();
        Assert.Contains("mansterCountTMP: 怪物 " + monsters.Count, screen);
        Assert.NotEmpty(monsters);
        // Level 0 monsters use indexes 0 to 3.
        Assert.All(monsters, m => Assert.InRange(m.mansterIndx, 0, 3));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("wall"));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("wallZD"));
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("door"));
        var ground = Dungeon.Ground();
        Assert.Contains((Vector2)p.transform.position, ground);
        Assert.Contains((Vector2)MapManager.instance.stairs.transform.position, ground);
        Assert.All(monsters, m => Assert.Contains((Vector2)m.transform.position, ground));
    }

    // The rules the floors rest on, over levels and floors: every row is reached through doors,
    // the player, stairs, monsters and pickups stand on reachable ground, a chest beside it, and
    // the HUD counts the monsters; the last floor is the boss room.
    [Fact]
    public void EveryFloorIsConnected()
    {
        var s = Dungeon.Enter();
        gm.TotalGameLevel = 29;
        foreach (int level in new[] { 0, 4, 21, 29 })
        {
            // A layer of -1 puts the game back in the hall state, shown as F -1/0, before each
            // level is entered.
            gm.nowLevelMapLayer = -1;
            // Standing on the level's entrance and holding 触发 goes in.
            p.transform.position = gm.levelOBJ[level].transform.position;
            s.Do("wait 0.1", "hold 触发 0.1", "wait 0.1");
            for (int floor = 1; ; floor++)
            {
                var reach = Dungeon.Reach(p.transform.position);
                // Every ground cell must be reachable from the player's cell.
                Assert.Equal(Dungeon.Ground().Count, reach.Count);
                Assert.Contains((Vector2)MapManager.instance.stairs.transform.position, reach);
                var monsters = Dungeon.Monsters();
                Assert.All(monsters.Select(m => (Vector2)m.transform.position).Concat(Engine.AllObjects.Where(g => g.GetComponent<PickItemSC>() != null).Select(g => (Vector2)g.transform.position)),
                    c => Assert.Contains(c, reach));
                foreach (var box in GameObject.FindGameObjectsWithTag("Box"))
                    Assert.Contains(reach, c => c.y == box.transform.position.y && Mathf.Abs(c.x - box.transform.position.x) == 1);
                // The boss floor skips the count and index checks and ends the floor loop.
                if (floor == gm.nowLevelMapMaxLayer) break;
                Assert.Equal(gm.nowLevelMapMansterCount, monsters.Count);
                // The index rounded down to a multiple of 4 (index & ~3) is 4 × level up to level
                // 20 and 4 × level + 4 after that. For example, level 4 gives indexes 16 to 19 and
                // level 21 gives 88 to 91.
                Assert.All(monsters, m => Assert.Equal(level <= 20 ? 4 * level : 4 * level + 4, m.mansterIndx & ~3));
                // Pressing Space here moves on to the next floor.
                s.Do("key Space", "wait 0.1");
            }
            var boss = Dungeon.Monsters().Single();
            // The boss floor holds one monster: a Boss whose index equals the level.
            Assert.Equal((Manster.MansterNameENUM.Boss, level), (boss.eNUM, boss.mansterIndx));
        }
    }

    [Fact]
    public void MovingStepsOnGroundIsBlockedByWallsAndUsesDoors()
    {
        var s = Dungeon.Enter();
        var a = Dungeon.FreePair(s);
        // The player is placed by setting its position, and each 0.1 s hold steps one cell.
        p.transform.position = a;
        s.Do("hold 右 0.1", "wait 0.3");
        Assert.Equal(a + new Vector2(1, 0), (Vector2)p.transform.position);
        s.Do("hold 左 0.1", "wait 0.3");
        Assert.Equal(a, (Vector2)p.transform.position);

        var ground = Dungeon.Ground();
        // A ground cell with no ground on its left is the end of a row, so walking left from there
        // leaves the player in place.
        var end = ground.First(c => !ground.Contains(c - new Vector2(1, 0)) && !Dungeon.Monsters().Any(m => (Vector2)m.transform.position == c));
        p.transform.position = end;
        s.Do("hold 左 0.1", "wait 0.3");
        Assert.Equal(end, (Vector2)p.transform.position);

        var door = Dungeon.Cells("door", "door").First();
        // A door sits between rows two apart. Pressing 触发 below it crosses to the cell above, and
        // pressing it again crosses back down.
        p.transform.position = door - new Vector2(0, 1);
        s.Do("hold 触发 0.1", "wait 0.3");
        Assert.Equal(door + new Vector2(0, 1), (Vector2)p.transform.position);
        s.Do("hold 触发 0.1", "wait 0.3");
        Assert.Equal(door - new Vector2(0, 1), (Vector2)p.transform.position);
    }

    [Fact]
    public void PickingUpCoinsPotionsGoldAndPB()
    {
        using var srv = new Server();
        var s = Dungeon.Enter(out _, srv.address);
        var a = Dungeon.FreePair(s);
        // Each pickup is spawned on the right-hand cell of the free pair and walked into from the
        // left, and it must be gone afterwards.
        List<string> Pick(GameObject prefab)
        {
            p.transform.position = a;
            var item = Object.Instantiate(prefab, a + new Vector2(1, 0), Quaternion.identity);
            var screen = s.Do("hold 右 0.1", "wait 0.3");
            Assert.False(item);
            return screen;
        }
        var items = MapManager.instance.items;
        // items[0] gives 1 gold, or 2 when lucky.
        Assert.Contains(Pick(items[0]), l => l == "DamageText: 金币 + 1" || l == "DamageText: 金币 + 2 (幸运)");
        // Each potion pickup adds one: HP potions go from 3 to 4, and then to 5 after items[3]
        // gives one of each.
        Assert.Contains("hpItemTMP: 4", Pick(items[1]));
        Assert.Contains("mpItemTMP: 4", Pick(items[2]));
        var both = Pick(items[3]);
        Assert.Contains("DamageText: 红 蓝药水 + 1", both);
        Assert.Contains("hpItemTMP: 5", both);
        float gold = p.Gold;
        Assert.Contains(Pick(items[4]), l => l.StartsWith("DamageText: 金币加 + "));
        // items[4] adds between 5 and 10 gold.
        Assert.InRange(p.Gold - gold, 5, 10);
        // The PB a boss drops is paid by the server.
        var pb = Pick(MapManager.instance.boss[5].GetComponent<Manster>().PB);
        // The amount paid is read from the message and must match the PB count shown.
        var n = pb.Single(l => l.StartsWith("DamageText: PB + ")).Substring("DamageText: PB + ".Length);
        Assert.Contains("PB数量UI: " + n, pb);
    }

    [Fact]
    public void StairsLeadToTheBossAndBackToTheHall()
    {
        var s = Dungeon.Enter();
        // The level 2 entrance stays hidden until the boss is beaten.
        Assert.False(gm.levelOBJ[1].activeSelf);
        for (int floor = 2; floor <= 5; floor++)
        {
            // Standing on the stairs shows 下一层, and holding 触发 with a 0.7 s wait goes down one
            // floor.
            p.transform.position = MapManager.instance.stairs.transform.position;
            Assert.Contains("UseButtonTMP: 下一层", s.Do("wait 0.1"));
            Assert.Contains("mapLayerTMP: F " + floor + "/5", s.Do("hold 触发 0.1", "wait 0.7"));
        }
        // The boss room: the boss at (4, 1) between the player and the stairs.
        var boss = Dungeon.Monsters().Single().GetComponent<Manster>();
        Assert.Equal(Manster.MansterNameENUM.Boss, boss.eNUM);
        Assert.Equal(new Vector3(4, 1, 0), boss.transform.position);
        Assert.Equal(new Vector3(1, 1, 0), p.transform.position);
        // Damage 1000 lets the walk to x = 7 kill the boss on the way.
        p.JC_damage = 1000;
        var screen = TowerTests.To(s, 7);
        Assert.Contains("mansterInfoTMPName: Boss", screen);
        Assert.Contains("UseButtonTMP: 下一层", screen);
        // The kill sets TotalGameLevel to 1.
        Assert.Equal(1, gm.TotalGameLevel);
        screen = s.Do("hold 触发 0.1", "wait 0.3");
        Assert.Contains("mapLayerTMP: F -1/0", screen);
        // The player is back in the hall at x = 13, the level's entrance, and the floor's ground
        // is gone.
        Assert.Equal(new Vector3(13, -200, 0), p.transform.position);
        Assert.Empty(GameObject.FindGameObjectsWithTag("ground"));
        Assert.Empty(Dungeon.Monsters());
        // The boss kill opens the next level's entrance, kept by the save.
        Assert.Contains("UseButtonTMP: 关卡 2", TowerTests.To(s, 15));
        // After the 3 s autosave, a new Start on the same data folder shows the level 2 entrance
        // open.
        s.Do("wait 3");
        new Start(data: s.data);
        Assert.True(gm.levelOBJ[1].activeSelf);
    }

    [Fact]
    public void ChestsGiveGearToEquipOrSell()
    {
        var s = Dungeon.Enter();
        var a = Dungeon.FreePair(s);
        // equiGet holds the gear the chest gave, and its quality, species and sell label are
        // compared with the worn item and the gold.
        var eq = gm.equiGet;
        List<string> Open()
        {
            p.transform.position = a;
            Object.Instantiate(MapManager.instance.box2, a + new Vector2(1, 0), Quaternion.identity);
            var screen = s.Do("hold 右 0.1", "wait 0.3");
            Assert.Contains("UseButtonTMP: 装备箱", screen);
            screen = s.Do("hold 触发 0.1");
            Assert.Contains(screen, l => l.StartsWith("getTMP: "));
            return screen;
        }
        // Returns the worn slot for the chest item's species, using the order weapon, helmet,
        // hand, eye.
        EquiAttribute Worn() { return new[] { p.weaponAttribute, p.helmetAttibute, p.handAttibute, p.eyeAttibute }[eq.equiSpecies]; }

        Open();
        s.Do("tap UseGetItem(false)");
        Assert.Equal(eq.equiQuality, Worn().SX访问器_装备品质);

        Open();
        // The sell price is read after the '+' in the CSgold label and added to the current gold.
        float gold = p.Gold + float.Parse(eq.CSgold.text.Split('+')[1]);
        Assert.Contains("goldTMP: 金币 " + gold, s.Do("tap SellGetItem(false)"));

        // Over S gear (quality 5) the swap asks first.
        Open();
        // With quality-5 gear worn, the swap asks first, and the old item stays on until
        // YesOrNoCall(true).
        Worn().SX访问器_装备品质 = 5;
        s.Do("tap UseGetItem(false)");
        Assert.Equal(5, Worn().SX访问器_装备品质);
        Assert.Equal(0, UIManager.instance.确认出售装备UI.anchoredPosition.x);
        s.Do("tap YesOrNoCall(true)");
        Assert.Equal(eq.equiQuality, Worn().SX访问器_装备品质);

        // The floor chest (宝箱) stands on the wall at a row's end and opens from the cell beside it.
        p.transform.position = a;
        // The floor chest is placed on the cell left of the player.
        Object.Instantiate(MapManager.instance.box, a - new Vector2(1, 0), Quaternion.identity);
        Assert.Contains("UseButtonTMP: 宝箱", s.Do("wait 0.1"));
        Assert.Contains("提示小框框头部TMP: 开启宝箱", s.Do("hold 触发 0.1"));
        // Opening the chest removes it, so no Box-tagged object remains.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Box"));
    }
}
