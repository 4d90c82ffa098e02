using System.Linq;
using UnityEngine;

// The PK arena: the arena room, the opponent (a stored player, Manster GameMode 999) with its
// arrow.
public partial class Scene
{
    partial void BuildPK()
    {
        var map = Get<MapManager>();
        var arena = Engine.NewPrefab("PKCOBJ");
        arena.tag = "PKCOBJ";
        RoomFloor(arena);
        RoomExit(arena, "出PK场", NameLT.出PK场);
        map.PKCOBJ = arena;

        var arrow = Engine.NewPrefab("ShotOBJTwo", typeof(Rigidbody2D), typeof(BoxCollider2D));
        arrow.GetComponent<BoxCollider2D>().isTrigger = true;
        arrow.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        arrow.AddComponent<ShotOBJTwo>().moveSpeed = 5;

        var m = Monster("PKplayerOBJ", 999, default, -2, 0);
        var g = m.gameObject;
        m.shotOBJ = arrow;
        m.mfd = Child(g, "mfd");
        m.mfdOBJ = Enumerable.Range(0, 9).Select(i => Child(m.mfd, "mfd" + i)).ToArray();
        m.mfd.SetActive(false);
        Child(Child(g, "Square (1)"), "wuqi", typeof(SpriteRenderer));
        // The clip events of the opponent's animations, as on the player.
        var anim = g.GetComponent<Animator>();
        anim.AddEvent("Player_SkillSowd", 0.3f, "CallMstTakeSkillDamage");
        anim.AddEvent("Player_SkillSowd", 0.5f, "ResetMoveBack");
        anim.AddEvent("Player_SkillBow", 0.3f, "CallSkillBow");
        anim.AddEvent("Player_SkillBow", 0.5f, "ResetMoveBack");
        map.PKplayerOBJ = g;

    }
}
