/*
 * Creates the managers, the player, the hall and the UI objects whose scripts need more than a
 * blank placeholder, then wires their fields directly or by reflection. BuildManagers makes one
 * object per manager type, and the other builders read those objects back through Get. BuildUI
 * ends by calling BuildBag, which expects the cards, the dropdown, the sell object and the
 * ClossTextShow toggle made here. Everything that walks sits on the hall row at y = -200: the
 * player starts at x = -1, between the slime tower at x = -12 and the first zone at x = 1.
 */
using System;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The managers, the player with its pet and camera, the hall with its zones and level entrances,
// and the UI objects that need more than a blank placeholder.
public partial class Scene
{
    /// <summary>
    /// Partial methods: another part of Scene implements each one. A declaration with no
    /// implementing part would drop its calls silently.
    /// </summary>
    partial void BuildMap();
    partial void BuildTower();
    partial void BuildPK();
    partial void BuildBag();

    /// <summary>
    /// Returns -1 for a layer name the project does not define.
    /// </summary>
    public static int Layer(string name) { return LayerMask.NameToLayer(name); }

    /// <summary>
    /// UI managers are parented to the canvas, so Play's Shown and Changes can see them; the rest
    /// stay at the root.
    /// </summary>
    void BuildManagers()
    {
        Single<GameManager>();
        Single<UIManager>(canvas.transform);
        Single<Key>();
        Single<RESDATA>();
        Single<EquiGet>();
        Single<PoolManager>();
        Single<MapManager>();
        Single<Save>();
        Single<PlayerSkill>(canvas.transform);
        Single<SkillButton>(canvas.transform);
        Single<BrinevelPlayGG>();
        Single<Bag>(canvas.transform);
        Single<LianCard>(canvas.transform);
        Single<ShowAllCard>(canvas.transform);
        Single<ShowBagItem>(canvas.transform);
        Single<PBFuWuZhongXin>(canvas.transform);
        Single<PHB>(canvas.transform);
        Single<UIinfoSize>(canvas.transform);
        Single<PlayerDies>(canvas.transform);
        Single<PlayerHPUI>(canvas.transform);
        Single<YinLiang>(canvas.transform);
        Single<XCT>(canvas.transform);
        Single<QiangHua>(canvas.transform);
        Single<BIGMAPshilaimu>();
        Single<AllBox>();
        Single<PKDATARED>(canvas.transform);
        Single<PlayerNameS>(canvas.transform);
        Single<Panel_info_XJQH>(canvas.transform);
        Single<Panel_info_CITIAO>(canvas.transform);

        // Play reports on-screen objects by name, so this canvas shows up as "mainCanvas".
        var main = Single<CanvasReg>(canvas.transform);
        main.gameObject.name = "mainCanvas";
        main.gameObject.AddComponent<Animator>();

        var eq = Get<EquiGet>();
        // Each gear slot gets its own sprite list: 9 blanks, except the helmet, which gets 12.
        eq.weaponSwordSprite = Blanks("剑", 9); eq.weaponScepterSprite = Blanks("杖", 9); eq.weaponBowSprite = Blanks("弓", 9);
        eq.dunSprite = Blanks("盾", 9); eq.helmetSprite = Blanks("头盔", 12); eq.handSprite = Blanks("护甲", 9);
        eq.eyeSprite = Blanks("眼镜", 9); eq.S_wg = Blanks("外观", 9);

        // The floating texts, the monster death effect and the crit effect.
        var text = Engine.NewPrefab("DamageText", typeof(RectTransform));
        var dc = text.AddComponent<DamageCanvas>();
        dc.textOBJ = Child(text, "DamageText", typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();
        var die = Engine.NewPrefab("MansterDie");
        var ybj = Engine.NewPrefab("YBJJEFF");
        ybj.AddComponent<DesThis>();
        ybj.AddComponent<Animator>().AddEvent("", 0.5f, "FalseThis");
        // Each pool's tag is the name of its prefab. The sizes are 20 floating texts, 10 death
        // effects and 5 crit effects.
        Get<PoolManager>().pools = new System.Collections.Generic.List<PoolManager.Pool>
        {
            new PoolManager.Pool { tag = "DamageText", prefab = text, size = 20 },
            new PoolManager.Pool { tag = "MansterDie", prefab = die, size = 10 },
            new PoolManager.Pool { tag = "YBJJEFF", prefab = ybj, size = 5 },
        };

        var ys = Get<YinLiang>();
        // The order matters: index 0 is the 音乐 source and index 1 is the 音效 source.
        ys.audioSources = new[] { Child(ys.gameObject, "音乐", typeof(AudioSource)).GetComponent<AudioSource>(), Child(ys.gameObject, "音效", typeof(AudioSource)).GetComponent<AudioSource>() };
        ys.slider = UI("音量", ys.transform, typeof(Slider)).GetComponent<Slider>();
        // BuildBag later finds this toggle under the canvas by this exact name and hooks ClossText
        // to it.
        UI("ClossTextShow", canvas.transform, typeof(Toggle)).AddComponent<ClossTextShow>();
        Fill(ys);
    }

    void BuildPlayer()
    {
        // The player's start position is on the hall row. The tag and the "player" layer are how
        // other scripts tell the player apart.
        var g = new GameObject("Player", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AudioSource));
        g.tag = "Player";
        g.layer = Layer("player");
        g.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        g.transform.position = new Vector3(-1, -200, 0);
        var anim = g.AddComponent<Animator>();
        // The clip events of the player's animations.
        anim.AddEvent("Player_SkillSowd", 0.3f, "CallMstTakeSkillDamage");
        anim.AddEvent("Player_SkillSowd", 0.5f, "ResetMoveBack");
        anim.AddEvent("Player_SkillBow", 0.3f, "CallSkillBow");
        anim.AddEvent("Player_SkillBow", 0.5f, "ResetMoveBack");
        anim.AddEvent("Player_SkillAttack", 0.5f, "ResetMoveBack");
        g.AddComponent<ZBSHOW>();
        var p = g.AddComponent<Player>();
        // Registered by hand, not through Single. BuildMap reads ZDl, ZDr, ZDl1 and ZDr1 through
        // Get<Player>, so this entry must exist before BuildMap runs.
        singles[typeof(Player)] = p;
        p.animator = anim;
        p.audioSource = g.GetComponent<AudioSource>();
        p.audioClips = Enumerable.Range(0, 3).Select(i => new AudioClip { name = "音效" + i }).ToArray();
        p.layerMask = LayerMask.GetMask("ground");
        p.doorMask = LayerMask.GetMask("door");
        p.mansterMask = LayerMask.GetMask("manster");
        p.ZDmask = LayerMask.GetMask("ZD");
        p.WUQIOBJ = Child(g, "WUQIOBJ", typeof(SpriteRenderer));
        p.wpSprite = p.WUQIOBJ.GetComponent<SpriteRenderer>();
        p.hmSprite = Child(g, "hmSprite", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        p.handSprite = Child(g, "handSprite", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        p.eyeSprite = Child(g, "eyeSprite", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        p.attackRetOBJ = Child(g, "attackRet");
        p.mfdOBJ = Enumerable.Range(0, 9).Select(i => Child(g, "mfd" + i)).ToArray();
        p.mfd = Child(g, "mfd");
        foreach (var n in new[] { "ZDl", "ZDr", "ZDl1", "ZDr1", "SZD" })
            typeof(Player).GetField(n).SetValue(p, new GameObject(n));
        p.cnimaxun = new GameObject("CM vcam1").AddComponent<CinemachineVirtualCamera>();
        p.CW = new GameObject("CW").AddComponent<CWSpriter>();
        // The CW object starts where the player starts.
        p.CW.transform.position = g.transform.position;

        // The arrow of the bow skill.
        var arrow = Engine.NewPrefab("shotOBJ", typeof(BoxCollider2D), typeof(Rigidbody2D));
        arrow.GetComponent<BoxCollider2D>().isTrigger = true;
        arrow.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        // Launch speed (it homes at three times this).
        arrow.AddComponent<ShotOBJ>().moveSpeed = 5;
        p.shotOBJ = arrow;

        // The starting stats and gear, as the inspector sets them.
        Set(p, "jc_hpMax", 100f); Set(p, "hp", 100f); Set(p, "mpMax", 50f); Set(p, "mp", 50f);
        Set(p, "jc_damage", 2f); Set(p, "jc_amor", 1f); Set(p, "jc_cirt", 5f); Set(p, "jc_miss", 5f);
        Set(p, "jc_speedMax", 1f); Set(p, "maxExp", 10f); Set(p, "level", 0f); Set(p, "gold", 100f);
        Set(p, "hpItem", 3f); Set(p, "mpItem", 3f);
        p.bag = new System.Collections.Generic.List<EquiAttribute>();
        p.weaponAttribute = Gear(0, 0, "新手剑");
        p.helmetAttibute = Gear(1, 0, "新手头盔");
        p.handAttibute = Gear(2, 0, "新手护甲");
        p.eyeAttibute = Gear(3, 0, "新手眼镜");
        p.playerName = "";
    }

    static void Set(object o, string field, object value)
    {
        // Looks up public and non-public instance fields, so private inspector fields can be set
        // too.
        o.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(o, value);
    }

    /// <summary>
    /// species is the slot: 0 weapon, 1 helmet, 2 hand, 3 eye, matching BuildPlayer's four starting
    /// items. Each item is level 0 and coloured "#FFFFFF".
    /// </summary>
    static EquiAttribute Gear(int species, int level, string text)
    {
        var e = new EquiAttribute();
        e.SX访问器_装备种类 = species;
        e.SX访问器_装备等级 = level;
        e.SX访问器_装备颜色 = "#FFFFFF";
        e.SX访问器_文本 = text;
        e.equiSprite = Blank(text);
        return e;
    }

    void BuildHall()
    {
        // Zones of the hall (y = -200), each a trigger the player walks into.
        Zone("史莱姆塔", "SLMZT", -12, null);
        // Zones are 2 units apart on x, from 1 to 11; the slime tower sits apart at -12. Only
        // zones given a WEE value get a TTLtrigger.
        Zone("摇摇乐", "YYL", 1, TTLtrigger.WEE.YYL);
        Zone("强化", "QH", 3, TTLtrigger.WEE.QH);
        Zone("洗词条", "XCT", 5, TTLtrigger.WEE.XCT);
        Zone("回血", "HP", 7, TTLtrigger.WEE.HX);
        Zone("排行榜", "PHB", 9, TTLtrigger.WEE.PHB);
        Zone("玩家挑战", "PKCRK", 11, TTLtrigger.WEE.PKCRK);
        var gm = Get<GameManager>();
        gm.levelOBJ = new GameObject[30];
        for (int i = 0; i < 30; i++)
        {
            // Level entrances continue the row at x = 13 + 2i, so i = 29 puts "关卡30" at x = 71.
            // The name counts from 1, but GameLevel.level counts from 0: "关卡1" gets level 0.
            gm.levelOBJ[i] = Zone("关卡" + (i + 1), "MapLevel", 13 + 2 * i, null);
            gm.levelOBJ[i].AddComponent<GameLevel>().level = i;
        }
    }

    GameObject Zone(string name, string tag, float x, TTLtrigger.WEE? tip)
    {
        var g = new GameObject(name, typeof(BoxCollider2D));
        g.tag = tag;
        g.transform.position = new Vector3(x, -200, 0);
        g.GetComponent<BoxCollider2D>().isTrigger = true;
        // A null tip adds no TTLtrigger, so the tower and the level entrances carry only their
        // tag.
        if (tip != null) g.AddComponent<TTLtrigger>().wEE = tip.Value;
        return g;
    }

    void BuildUI()
    {
        // The move and use buttons (pointer down / up), named after their direction, in the group
        // the scripts block during entries and dialogs.
        var ui = Get<UIManager>();
        // Play's Open refuses any object under a CanvasGroup that is not interactable or does not
        // block raycasts. While scripts lock this group, "hold" on a move button prints "no
        // button".
        ui.movePanel = UI("movePanel", canvas.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        foreach (MOVEDIC d in Enum.GetValues(typeof(MOVEDIC)))
        {
            // Each button is named after its MOVEDIC value, so a direction name is what Play's
            // "hold NAME S" finds.
            var b = UI(d.ToString(), ui.movePanel.transform, typeof(Image)).AddComponent<ButtonSC>();
            b.mOVEDIC = d;
            b.Ping = 0.5f; b.moveSpeedJianGe = 0.15f; b.oneMinMoveCount = 4;
        }
        ui.mainCanvas = Get<CanvasReg>();

        // The passive skill rows, each bought by tap or hold.
        var ps = Get<PlayerSkill>();
        // The four arrays are index-aligned: row i owns skillTmps[i], buttons[i], buttonTmp[i] and
        // gameObjects[i]. SkillLongDown.index points back into them.
        ps.skillTmps = new TMP_Text[13]; ps.buttonTmp = new TMP_Text[13]; ps.buttons = new Button[13]; ps.gameObjects = new GameObject[13];
        for (int i = 0; i < 13; i++)
        {
            var row = UI("技能" + i, ps.transform);
            // Rows start inactive. Play's Find skips inactive objects, so "tap SkillLongDown3"
            // fails until its row is shown.
            row.SetActive(false);
            ps.gameObjects[i] = row;
            ps.skillTmps[i] = UI("skillTmp" + i, row.transform, typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();
            var b = UI("SkillLongDown" + i, row.transform, typeof(Button));
            ps.buttons[i] = b.GetComponent<Button>();
            ps.buttonTmp[i] = UI("buttonTmp" + i, b.transform, typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();
            var l = b.AddComponent<SkillLongDown>();
            l.index = i; l.Ping = 0.5f;
        }

        // The ten cards of the card draw.
        var lian = Get<LianCard>();
        // BuildBag loops over crad.Length to move each card to x = 907 and rename its text
        // cradTextS0 to cradTextS9.
        lian.crad = new Crad[10];
        for (int i = 0; i < 10; i++)
        {
            var c = UI("Crad" + i, lian.transform, typeof(Button)).AddComponent<Crad>();
            lian.crad[i] = c;
            Fill(c, c.transform);
            c.GetComponent<Button>().onClick.AddListener(c.ShowEqui);
        }
        lian.cradMoveSpeed = 30;
        lian.dropdown = UI("dropdown", lian.transform, typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>();
        // BuildBag finds this object by this exact name, then gives it a Button and a sellTmp
        // label. Renaming it breaks that lookup.
        var sell = UI("长按出售全部卡组", lian.transform, typeof(Image)).AddComponent<DownButton>();
        sell.Ping = 1f;
        sell.lian = lian;

        // The reroll panel is the XCT object; the level-up button shows only with points to spend.
        ui.词条洗练UI = (RectTransform)Get<XCT>().transform;
        ui.upLevelButton = UI("upLevelButton", canvas.transform);
        ui.upLevelButton.SetActive(false);
        Get<PlayerHPUI>().speed = 0.5f;

        var dies = Get<PlayerDies>();
        dies.ADRST = UI("ADRST", dies.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        dies.GLODRST = UI("GLODRST", dies.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();

        var info = Get<UIinfoSize>();
        // One kill row per level for monsters and one for bosses, 30 each. BuildBag sets per-level
        // maxima of 1000 and 100 for the same 30 indexes.
        info.mansterJSCounts = Enumerable.Range(0, 30).Select(i => JSRow("怪物击杀" + i, i, false, info.transform)).ToArray();
        info.mansterBossJSCounts = Enumerable.Range(0, 30).Select(i => JSRow("BOSS击杀" + i, i, true, info.transform)).ToArray();

        var names = Get<PlayerNameS>();
        names.namePanel = UI("起名面板", names.transform);
        // The panel starts hidden, so "set nameInput VALUE" reports nothing to set until a script
        // shows it.
        names.namePanel.SetActive(false);
        names.nameInput = UI("nameInput", names.namePanel.transform, typeof(TMP_InputField)).GetComponent<TMP_InputField>();
        // Must come last: BuildBag uses lian.crad, lian.dropdown, the sell object, UIinfoSize and
        // the ClossTextShow toggle, all made above.
        BuildBag();
    }

    MansterJSCount JSRow(string name, int i, bool boss, Transform parent)
    {
        var r = UI(name, parent).AddComponent<MansterJSCount>();
        r.indx = i; r.isBoss = boss;
        // The text child is the row's name plus "TMP", so Play prints its changes as lines such as
        // "怪物击杀0TMP: ...".
        r.jsTMP = UI(name + "TMP", r.transform, typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();
        return r;
    }
}
