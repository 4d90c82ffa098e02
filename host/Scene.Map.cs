using System.Linq;
using UnityEngine;

// The dungeon: the tiles of the 30 levels, the wall shades, the floor builders (DoorInsScript,
// CheKenEnd), the stairs, chests, pickups, the PB drop, each level's monsters and boss, and the
// training dummy at the hall's left end.
public partial class Scene
{
    partial void BuildMap()
    {
        var map = Get<MapManager>();
        // Floor size ranges of level 0 (InsMap widens them with the level).
        map.xSize = new Vector2(7, 11);
        map.ySize = new Vector2(5, 9);
        map.wall = new GameObject[30]; map.ground = new GameObject[30]; map.groundLast = new GameObject[30]; map.door = new GameObject[30];
        map.mansterPrf = new MansterObj[30]; map.boss = new GameObject[30];
        // The monster prefab of each mansterIndx, for a saved floor (84-87 are used by no level).
        map.saveInsManster = new GameObject[124];
        var pb = Pickup("PB", "ground", 0.5f);
        pb.AddComponent<OUTPB>();
        for (int L = 0; L < 30; L++)
        {
            // A wall has no collider: the rays of the player and of DoorInsScript find no ground
            // there, which blocks a step and ends a run of door spots.
            map.wall[L] = Tile("wall" + L, "wall", null);
            map.ground[L] = Tile("ground" + L, "ground", "ground");
            map.groundLast[L] = Tile("groundLast" + L, "ground", "ground");
            map.door[L] = Tile("door" + L, "door", "door");
            // Levels 0-20 use mansterIndx 4L..4L+3, levels 21-29 4L+4..4L+7.
            int first = L <= 20 ? 4 * L : 4 * L + 4;
            map.mansterPrf[L] = new MansterObj
            {
                levelMasterPrf = Enumerable.Range(first, 4).Select(i => map.saveInsManster[i] = DungeonMonster((Manster.MansterNameENUM)(i < 68 ? i : i < 84 ? i + 1 : i + 2), i)).ToArray()
            };
            map.boss[L] = DungeonMonster(Manster.MansterNameENUM.Boss, L);
            map.boss[L].GetComponent<Manster>().PB = pb;
        }
        map.wallZD = Tile("wallZD", "wallZD", "ZD");

        // Pickups are triggers on Default, tagged ground so DesMap clears them with the floor.
        map.items = new GameObject[5];
        var kinds = new[] { PickItemSC.ItemENUM.金币, PickItemSC.ItemENUM.红瓶, PickItemSC.ItemENUM.蓝瓶, PickItemSC.ItemENUM.红蓝瓶, PickItemSC.ItemENUM.金币堆 };
        for (int i = 0; i < 5; i++)
        {
            map.items[i] = Pickup(kinds[i].ToString(), "ground", 0.5f);
            map.items[i].AddComponent<PickItemSC>().itemENUM = kinds[i];
        }
        // The chest stands on the wall at a row's end (or left of the boss room's lower row), so it
        // reaches over the cell next to it; the dropped equipment box is stepped on.
        map.box = Pickup("宝箱", "Box", 2f);
        map.box2 = Pickup("箱子", "xiangzi", 0.5f);

        var builder = Engine.NewPrefab("doorCheken");
        var d = builder.AddComponent<DoorInsScript>();
        d.layerMask = LayerMask.GetMask("ground");
        d.doorMask = LayerMask.GetMask("door");
        d.insDoorPiont = new System.Collections.Generic.List<Vector2>(); d.tempDoorPoint = new System.Collections.Generic.List<Vector2>();
        d.desDoors = new System.Collections.Generic.List<GameObject>(); d.allDoorsPiont = new System.Collections.Generic.List<Vector2>();
        map.doorCheken = builder;
        map.chekenEndOBJ = Engine.NewPrefab("chekenEndOBJ");
        map.chekenEndOBJ.AddComponent<CheKenEnd>();

        // The stairs: a small trigger; its rigidbody lets it feel the ground it lands on (Stairs).
        var stairs = new GameObject("stairs", typeof(BoxCollider2D), typeof(Rigidbody2D));
        stairs.tag = "stairs";
        stairs.GetComponent<BoxCollider2D>().isTrigger = true;
        stairs.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        stairs.transform.position = new Vector3(-5, -1, 0);
        stairs.AddComponent<Stairs>().nameLT = NameLT.LTLT;
        map.stairs = stairs;

        var p = Get<Player>();
        map.saveZDOBJ = new[] { p.ZDl, p.ZDr, p.ZDl1, p.ZDr1 };

        // The training dummy left of the hall's walkable end (x = -16): hit from there, it never
        // hits back and reports each hit to the server's world boss (mode 9).
        var dummy = DungeonMonster(Manster.MansterNameENUM.Boss, -1).GetComponent<Manster>();
        dummy.GameMode = 9;
        dummy.masterName = "稻草人";
        dummy.mansterData = new MstData { hp = 10000, maxHP = 10000, speedMax = 1 };
        Object.Instantiate(dummy.gameObject, new Vector3(-17, -200, 0), Quaternion.identity).name = "稻草人";
    }

    /// <summary>A 1x1 tile prefab; layer null gives no collider.</summary>
    static GameObject Tile(string name, string tag, string layer)
    {
        var g = Engine.NewPrefab(name);
        g.tag = tag;
        if (layer == null) return g;
        g.layer = Layer(layer);
        g.AddComponent<BoxCollider2D>();
        return g;
    }

    /// <summary>A trigger the player walks into, `width` wide.</summary>
    static GameObject Pickup(string name, string tag, float width)
    {
        var g = Engine.NewPrefab(name, typeof(BoxCollider2D));
        g.tag = tag;
        var c = g.GetComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(width, 0.5f);
        return g;
    }

    /// <summary>A dungeon monster (Monster's shape, table stats by mansterIndx): its hit mark
    /// hides itself at the end of its clip, and the 炎爆剑击 clip throws the YBJJEFF effect.</summary>
    static GameObject DungeonMonster(Manster.MansterNameENUM kind, int indx)
    {
        var m = Monster(kind == Manster.MansterNameENUM.Boss ? "Boss" + indx : kind.ToString(), 0, kind, indx, 0);
        m.GetComponent<Animator>().AddEvent("YBJL", 0.5f, "UseYBJJEFF");
        var hit = m.transform.Find("attackRet").gameObject;
        hit.AddComponent<DesThis>().desMode = DesThis.DesMode.隐藏;
        hit.AddComponent<Animator>().AddEvent("", 0.3f, "FalseThis");
        return m.gameObject;
    }
}
