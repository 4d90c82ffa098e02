using System;
using UnityEngine;
using UnityEngine.UI;

// The slime tower: the tower room (its floor, the way out, the door to the next floor), the
// slimes, the boss slime and the tower chest. Also the monster prefab shape the dungeon shares.
public partial class Scene
{
    partial void BuildTower()
    {
        var t = Get<BIGMAPshilaimu>();
        var room = Engine.NewPrefab("SLMGT");
        room.tag = "SLMZTOBJ";
        RoomFloor(room);
        RoomExit(room, "出史莱姆塔", NameLT.出史莱姆塔);
        // The door is the tile left of the floor, shown once the floor is cleared; stepping onto
        // it enters the StairsTwo trigger, which hides it again and builds the next floor.
        var door = Child(room, "door", typeof(BoxCollider2D));
        door.tag = "ground";
        door.layer = Layer("ground");
        door.transform.localPosition = new Vector3(4, 1, 0);
        door.SetActive(false);
        room.AddComponent<SLMZTDoor>().door = door;
        RoomTrigger(room, "下一层", 4, typeof(StairsTwo));
        t.SLMGT = room;
        t.SLM = Monster("SLM", 1, Manster.MansterNameENUM.迷你绿莱姆, 0, 5).gameObject;
        t.BSSLM = Monster("BSSLM", 2, Manster.MansterNameENUM.迷你红莱姆, 3, 20).gameObject;
        var box = Engine.NewPrefab("SLMbox", typeof(BoxCollider2D));
        box.tag = "boxTa";
        box.GetComponent<BoxCollider2D>().isTrigger = true;
        t.SLMbox = box;
    }

    /// <summary>The walkable row of a room: ground tiles x = 5..16 at y = 1.</summary>
    static void RoomFloor(GameObject room)
    {
        for (int x = 5; x <= 16; x++)
        {
            var g = Child(room, "ground", typeof(BoxCollider2D));
            g.tag = "ground";
            g.layer = Layer("ground");
            g.transform.localPosition = new Vector3(x, 1, 0);
        }
    }

    /// <summary>A trigger of a room at (x, 1), on Default so the player's rays pass it.</summary>
    static GameObject RoomTrigger(GameObject room, string name, float x, params Type[] components)
    {
        var g = Child(room, name, components);
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        g.transform.localPosition = new Vector3(x, 1, 0);
        return g;
    }

    /// <summary>The way out of a room at its right end (x = 16).</summary>
    static void RoomExit(GameObject room, string name, NameLT kind)
    {
        var g = RoomTrigger(room, name, 16, typeof(Stairs));
        g.tag = "stairs";
        g.GetComponent<Stairs>().nameLT = kind;
    }

    /// <summary>A monster prefab: tag and layer manster, a box collider, the animator, the hit mark
    /// "attackRet", the HP bar (MansterHP with an Image) and the Manster fields the inspector sets
    /// (stats come from the tables or the mode in Manster.ChuShiHua). Shared with the dungeon.</summary>
    public static Manster Monster(string name, int gameMode, Manster.MansterNameENUM kind, int indx, float outExp)
    {
        var g = Engine.NewPrefab(name, typeof(BoxCollider2D), typeof(Animator));
        g.tag = "manster";
        g.layer = Layer("manster");
        Child(g, "attackRet").SetActive(false);
        Child(g, "MansterHP", typeof(RectTransform), typeof(Image), typeof(MansterHP));
        var m = g.AddComponent<Manster>();
        m.GameMode = gameMode;
        m.eNUM = kind;
        m.mansterIndx = indx;
        m.masterName = kind.ToString();
        m.sss = 100;
        m.mansterData = new MstData { speed = 1, speedMax = 1, hp = 1, maxHP = 1, outExp = outExp };
        m.mansterSkill = new MansterSkillData();
        m.pKData = new PKData();
        m.buffOBJ = new[] { Engine.NewPrefab("破防图标") };
        return m;
    }
}
