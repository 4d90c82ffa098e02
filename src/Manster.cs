/*
 * Runs one combatant in a turn-based fight; in GameMode 999 it is a duel opponent whose numbers
 * live in pKData. Start first calls ChuShiHua, which fills mansterData in one of three ways: from
 * GameManager's resource tables in mode 0 (scaled up when NanD is not 0), or from the layer
 * counter SLMZTLayer in modes 1 and 2. Start then caches components and rolls random mansterSkill
 * values. TakeDamage and TakeDamageSkill settle player attacks through dodge, armour, crit,
 * debuff, lifesteal and log text, and call Die or PKDIE when health reaches zero. Die pays out
 * experience and drops, updates kill counters, the map save lists and tower progress, then
 * destroys the object. The HP and MfdCounts setters keep the health bar and shield icons in step
 * with the data.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manster : MonoBehaviour
{
    /// <summary>
    /// Only the Boss entry is tested in this class, where it switches stat tables, skill rolls,
    /// kill counting and drops. In mode 0, Start copies this entry's text into masterName.
    /// </summary>
    public MansterNameENUM eNUM;
    /// <summary>
    /// Overwritten in Start for modes 0 and 999, and by the boss and mode 2 branches. The combat
    /// log strings are built from it.
    /// </summary>
    public string masterName;//怪物名称
    /// <summary>
    /// Indexes resData.mansterDatas or resData.mansterBossDatas in mode 0. The values -1 and -2
    /// skip stat loading. The value -1 also makes the HP setter ignore writes and sends TakeDamage
    /// down its separate branch. MansterJS groups indices in blocks of four.
    /// </summary>
    [Header("怪物库Index")]
    public int mansterIndx;

    /// <summary>
    /// Live stats read and written by every combat path. The HP property maps straight onto its hp
    /// field.
    /// </summary>
    [HideInInspector]
    public MstData mansterData;

    /// <summary>
    /// Base value for the computed modes. Mode 1 adds layer-based growth to its current value, and
    /// mode 2 replaces it with SLMZTLayer * 13 before deriving every stat from it.
    /// </summary>
    [HideInInspector]
    public float sss;

    /// <summary>
    /// Filled in Start with GetComponent, so animation calls are only valid once Start has run.
    /// </summary>
    [HideInInspector]
    public Animator animator;

    /// <summary>
    /// Values handled here: 0 loads table stats, 1 and 2 compute stats from layers, 9 also asks the
    /// server for boss HP, and 999 is a duel against pKData.
    /// </summary>
    public int GameMode;

    /// <summary>
    /// Looked up among the children in Start. The HP setter calls its HPUI after every accepted
    /// write.
    /// </summary>
    [HideInInspector]
    public MansterHP mansterHP;

    /// <summary>
    /// Child named "attackRet", switched on whenever a hit lands or the magic shield blocks one.
    /// </summary>
    [HideInInspector]
    public GameObject attackRetOBJ;

    /// <summary>
    /// Element 0 is the armour-break icon prefab. Instantiate appends "(Clone)" to the instance
    /// name, and the removal code looks for "破防图标(Clone)", so the prefab must be named 破防图标.
    /// </summary>
    public GameObject[] buffOBJ;

    /// <summary>
    /// Prefab that Die instantiates when a boss wins its pbProb roll.
    /// </summary>
    public GameObject PB;

    /// <summary>
    /// Set while the armour-break debuff is active. It is cleared once debuffPFRonud counts down to
    /// zero.
    /// </summary>
    public bool debuffPF;
    /// <summary>
    /// Armour value saved when the debuff first lands outside duels, and written back to
    /// mansterData.amor when it expires.
    /// </summary>
    public float debuffAomr;
    /// <summary>
    /// Hits left on the debuff. A successful roll resets it to 3, and each landed hit takes one off
    /// before the next roll.
    /// </summary>
    public int debuffPFRonud;

    /// <summary>
    /// Percent values rolled in Start. MSL_NotSkill is read by TakeDamageSkill, and MSL_AddAttack
    /// and MSL_AddHP by TakeDamage.
    /// </summary>
    public MansterSkillData mansterSkill;

    /// <summary>
    /// Opponent data used in mode 999: hp, mp, armour, the shield counter and the weapon kind wqzl.
    /// </summary>
    public PKData pKData;

    /// <summary>
    /// Arrow prefab for CallSkillBow. Its ShotOBJTwo.damage is read right after each Instantiate.
    /// </summary>
    public GameObject shotOBJ;

    /// <summary>
    /// Root object of the magic-shield display, shown only while the layer count is above zero.
    /// </summary>
    public GameObject mfd;
    /// <summary>
    /// Layer icons, one per shield layer. UseSkillPK caps layers at 9, so up to nine entries can be
    /// lit.
    /// </summary>
    public GameObject[] mfdOBJ;

    /// <summary>
    /// Counts landed calls of the main TakeDamage path. Every second one adds to playerSkill.intXJ
    /// and resets the counter.
    /// </summary>
    public int lianji;

    /// <summary>
    /// Entries mostly come in groups of four colour variants, with single entries such as Boss. In
    /// mode 0 the entry text becomes masterName, so renaming an entry changes the displayed name.
    /// </summary>
    public enum MansterNameENUM
    {
        迷你绿莱姆,
        迷你蓝莱姆,
        迷你紫莱姆,
        迷你红莱姆,

        幽魂白,
        幽魂绿,
        幽魂蓝,
        幽魂红,

        白小幽灵,
        蓝小幽灵,
        红小幽灵,
        黑小幽灵,

        绿蚯蚓,
        蓝蚯蚓,
        紫蚯蚓,
        红蚯蚓,

        球形鬼绿,
        球形鬼蓝,
        球形鬼橙,
        球形鬼红,


        小蝙蝠蓝,
        小蝙蝠橙,
        小蝙蝠紫,
        小蝙蝠红,


        洋葱怪绿,
        洋葱怪蓝,
        洋葱怪棕,
        洋葱怪红,

        不明生物蓝,
        不明生物橙,
        不明生物紫,
        不明生物红,

        蓝色雕像,
        橙色雕像,
        紫色雕像,
        红色雕像,

        洞穴幼龙蓝,
        洞穴幼龙橙,
        洞穴幼龙紫,
        洞穴幼龙红,

        白骨头,
        绿骨头,
        蓝骨头,
        红骨头,

        白蜘蛛,
        绿蜘蛛,
        蓝蜘蛛,
        红蜘蛛,

        白小火,
        绿小火,
        蓝小火,
        红小火,

        棕圆石怪,
        绿圆石怪,
        蓝圆石怪,
        红圆石怪,

        白变异罗,
        绿变异罗,
        蓝变异罗,
        红变异罗,
        白石头,
        绿石头,
        蓝石头,
        红石头,

        白头像,
        绿头像,
        蓝头像,
        红头像,

        Boss,

        绿地精,
        蓝地精,
        紫地精,
        红地精,


        大小眼绿,
        大小眼蓝,
        大小眼紫,
        大小眼红,

        丑哥布林绿,
        丑哥布林蓝,
        丑哥布林紫,
        丑哥布林红,

        白牛骷髅,
        蓝牛骷髅,
        紫牛骷髅,
        红牛骷髅,

        木板人,

        绿邪眼,
        蓝邪眼,
        紫邪眼,
        红邪眼,

        绿食人花,
        蓝食人花,
        紫食人花,
        红食人花,

        绿骷髅,
        蓝骷髅,
        紫骷髅,
        红骷髅,

        绿僵尸,
        蓝僵尸,
        紫僵尸,
        红僵尸,

        绿异虫,
        蓝异虫,
        紫异虫,
        红异虫,

        绿水怪,
        蓝水怪,
        紫水怪,
        红水怪,

        绿翼龙,
        蓝翼龙,
        紫翼龙,
        红翼龙,

        绿水族,
        蓝水族,
        紫水族,
        红水族,

        绿龙裔,
        蓝龙裔,
        紫龙裔,
        红龙裔,

        绿恶魔卫士,
        蓝恶魔卫士,
        紫恶魔卫士,
        红恶魔卫士,
    }
    /// <summary>
    /// Reads go straight to mansterData.hp. Writes also refresh the health bar, so damage and
    /// healing use this property rather than the field.
    /// </summary>
    public float HP
    {
        get
        {
            return mansterData.hp;
        }
        set
        {
            // Objects with index -1 never take a health change through this setter; every write,
            // including a server-supplied value, is dropped.
            if (mansterIndx == -1)
            {
                return; // 退出Setter方法
            }
            mansterData.hp = value;
            mansterHP.HPUI();
        }
    }

    /// <summary>
    /// Writing through this property stores the count in pKData and redraws the shield icons.
    /// Writing pKData.mfdCounts directly leaves the display stale.
    /// </summary>
    public int MfdCounts
    {
        get
        {
            return pKData.mfdCounts;
        }
        set
        {
            pKData.mfdCounts = value;
            MoFaDunCount(pKData.mfdCounts);
        }
    }

    /// <summary>
    /// Prepares mansterData before Start reads anything else. Duel objects set their weapon draw
    /// order first, and the reserved indices -1 and -2 stop before any stats are loaded.
    /// </summary>
    private void ChuShiHua()
    {
        if (GameMode == 999)
        {
            // The duel weapon sprite must exist at the child path "Square (1)/wuqi". Kind 4 is
            // drawn in front at order 179; every other kind goes behind at -190.
            if (pKData.wqzl == 4)
            {
                transform.Find("Square (1)/wuqi").GetComponent<SpriteRenderer>().sortingOrder = 179;
            }
            else
            {
                transform.Find("Square (1)/wuqi").GetComponent<SpriteRenderer>().sortingOrder = -190;
            }
        }

        // Reserved indices keep whatever mansterData the inspector holds. Modes 1 and 2 below are
        // skipped for them as well.
        if (mansterIndx == -1 || mansterIndx == -2) return;

        if (GameMode == 0)
        {
            // NanD 0 copies table rows unchanged. Any other NanD multiplies them, as in the else
            // branch.
            if (GameManager.instance.NanD == 0)
            {
                // Bosses read mansterBossDatas and everything else reads mansterDatas, both at
                // mansterIndx. The index must be inside the chosen table.
                if (eNUM == MansterNameENUM.Boss)
                {
                    mansterData.mansterIndx = GameManager.instance.resData.mansterBossDatas[mansterIndx].mansterIndx;
                    mansterData.hp = GameManager.instance.resData.mansterBossDatas[mansterIndx].hp;
                    mansterData.maxHP = GameManager.instance.resData.mansterBossDatas[mansterIndx].maxHP;

                    mansterData.damage = GameManager.instance.resData.mansterBossDatas[mansterIndx].damage;
                    mansterData.amor = GameManager.instance.resData.mansterBossDatas[mansterIndx].amor;

                    mansterData.cirt = GameManager.instance.resData.mansterBossDatas[mansterIndx].cirt;
                    mansterData.miss = GameManager.instance.resData.mansterBossDatas[mansterIndx].miss;
                    mansterData.speed = GameManager.instance.resData.mansterBossDatas[mansterIndx].speed;
                    mansterData.speedMax = GameManager.instance.resData.mansterBossDatas[mansterIndx].speedMax;

                    mansterData.outExp = GameManager.instance.resData.mansterBossDatas[mansterIndx].outExp;
                    mansterData.outBox = GameManager.instance.resData.mansterBossDatas[mansterIndx].outBox;
                    mansterData.outItemProb = GameManager.instance.resData.mansterBossDatas[mansterIndx].outItemProb;
                }
                else
                {
                    
                    mansterData.mansterIndx = GameManager.instance.resData.mansterDatas[mansterIndx].mansterIndx;
                    mansterData.hp = GameManager.instance.resData.mansterDatas[mansterIndx].hp;
                    mansterData.maxHP = GameManager.instance.resData.mansterDatas[mansterIndx].maxHP;

                    mansterData.damage = GameManager.instance.resData.mansterDatas[mansterIndx].damage;
                    mansterData.amor = GameManager.instance.resData.mansterDatas[mansterIndx].amor;

                    mansterData.cirt = GameManager.instance.resData.mansterDatas[mansterIndx].cirt;
                    mansterData.miss = GameManager.instance.resData.mansterDatas[mansterIndx].miss;
                    mansterData.speed = GameManager.instance.resData.mansterDatas[mansterIndx].speed;
                    mansterData.speedMax = GameManager.instance.resData.mansterDatas[mansterIndx].speedMax;

                    mansterData.outExp = GameManager.instance.resData.mansterDatas[mansterIndx].outExp;
                    mansterData.outBox = GameManager.instance.resData.mansterDatas[mansterIndx].outBox;
                    mansterData.outItemProb = GameManager.instance.resData.mansterDatas[mansterIndx].outItemProb;
                }




            }

            else
            {
                // Raised difficulty for bosses: hp and maxHP ×2.2, damage, armour, crit and speeds
                // ×1.75, experience ×2. Dodge, box and drop chance stay as in the table. Example:
                // table hp 1000 and damage 40 give 2200 and 70.
                if (eNUM == MansterNameENUM.Boss)
                {
                    mansterData.mansterIndx = GameManager.instance.resData.mansterBossDatas[mansterIndx].mansterIndx;

                    mansterData.hp = GameManager.instance.resData.mansterBossDatas[mansterIndx].hp * 2.2f;
                    mansterData.maxHP = GameManager.instance.resData.mansterBossDatas[mansterIndx].maxHP * 2.2f;

                    mansterData.damage = GameManager.instance.resData.mansterBossDatas[mansterIndx].damage * 1.75f;
                    mansterData.amor = GameManager.instance.resData.mansterBossDatas[mansterIndx].amor * 1.75f;

                    mansterData.cirt = GameManager.instance.resData.mansterBossDatas[mansterIndx].cirt * 1.75f;
                    mansterData.miss = GameManager.instance.resData.mansterBossDatas[mansterIndx].miss;
                    mansterData.speed = GameManager.instance.resData.mansterBossDatas[mansterIndx].speed * 1.75f;
                    mansterData.speedMax = GameManager.instance.resData.mansterBossDatas[mansterIndx].speedMax * 1.75f;

                    mansterData.outExp = GameManager.instance.resData.mansterBossDatas[mansterIndx].outExp * 2.0f;
                    mansterData.outBox = GameManager.instance.resData.mansterBossDatas[mansterIndx].outBox;
                    mansterData.outItemProb = GameManager.instance.resData.mansterBossDatas[mansterIndx].outItemProb;
                }
                else
                {
                    // Raised difficulty for ordinary entries: hp ×2, combat stats ×1.5, experience
                    // ×1.5. Example: hp 500, damage 20 and outExp 4 become 1000, 30 and 6.
                    mansterData.mansterIndx = GameManager.instance.resData.mansterDatas[mansterIndx].mansterIndx;
                    mansterData.hp = GameManager.instance.resData.mansterDatas[mansterIndx].hp * 2.0f;
                    mansterData.maxHP = GameManager.instance.resData.mansterDatas[mansterIndx].maxHP * 2.0f;

                    mansterData.damage = GameManager.instance.resData.mansterDatas[mansterIndx].damage * 1.5f;
                    mansterData.amor = GameManager.instance.resData.mansterDatas[mansterIndx].amor * 1.5f;

                    mansterData.cirt = GameManager.instance.resData.mansterDatas[mansterIndx].cirt * 1.5f;
                    mansterData.miss = GameManager.instance.resData.mansterDatas[mansterIndx].miss;
                    mansterData.speed = GameManager.instance.resData.mansterDatas[mansterIndx].speed * 1.5f;
                    mansterData.speedMax = GameManager.instance.resData.mansterDatas[mansterIndx].speedMax *1.5f;

                    mansterData.outExp = GameManager.instance.resData.mansterDatas[mansterIndx].outExp *1.5f;
                    mansterData.outBox = GameManager.instance.resData.mansterDatas[mansterIndx].outBox;
                    mansterData.outItemProb = GameManager.instance.resData.mansterDatas[mansterIndx].outItemProb;
                }
            }
        }
        else if (GameMode == 1)
        {
            sss = sss / 100 *100F;

            // Above layer 100 each layer adds 2.3 to sss; up to 100 it adds 20. Example: starting
            // sss 0 at layer 50 gives 1000, so hp 2000, damage 100, armour 60, crit 15, miss 25
            // and speedMax 5.5.
            if (GameManager.instance.SLMZTLayer > 100)
            {
                sss = sss + GameManager.instance.SLMZTLayer * 2.3f;
            }
            else
            {
                sss = sss + GameManager.instance.SLMZTLayer * 20f;
            }
            

            mansterData.hp = sss * 2f;
            mansterData.maxHP = mansterData.hp ;

            mansterData.damage = sss * 0.1f;
            mansterData.amor = sss * 0.06f;

            mansterData.cirt = sss * 0.015f;
            mansterData.miss = sss * 0.025f;

            // Only speedMax is derived here. speed is assigned only when the lower clamp below
            // applies; otherwise it keeps its earlier value.
            mansterData.speedMax = sss * 0.0055f;

            // Caps for mode 1: damage 2333, armour 999, crit 50, miss 30 and speedMax 6, so very
            // high layers stop growing in these stats.
            if (mansterData.damage > 2333)
            {
                mansterData.damage = 2333;
            }
            if (mansterData.amor > 999)
            {
                mansterData.amor = 999;
            }
            if (mansterData.cirt > 50f)
            {
                mansterData.cirt = 50f;
            }
            if (mansterData.miss > 30f)
            {
                mansterData.miss = 30f;
            }

            if (mansterData.speedMax > 6f)
            {
                mansterData.speedMax = 6;
            }
            // Floor of 1 on speedMax. This is the only place mode 1 copies speedMax into speed.
            if (mansterData.speedMax < 1f)
            {
                mansterData.speedMax = 1f;
                mansterData.speed = mansterData.speedMax;
            }
        }
        else if (GameMode == 2)
        {

            // Mode 2 restarts from the layer alone. Example at layer 10: sss 130 gives hp 1560,
            // damage 65, armour 58.5, crit 2.795, miss 2.6 and speedMax 1.625, which the next
            // check raises to 2.
            sss = GameManager.instance.SLMZTLayer * 13;
            mansterData.hp =  sss * 0.12f * 100f;
            mansterData.maxHP = mansterData.hp;

            mansterData.damage = (float)(sss * 0.005 * 100);
            mansterData.amor = (float)(sss * 0.0045 * 100);

            mansterData.cirt = (float)(sss * 0.000215 * 100);
            mansterData.miss = (float)(sss * 0.0002 * 100);

            mansterData.speedMax = (float)(sss * 0.000125 * 100);

            if (mansterData.speedMax < 2)
            {
                mansterData.speedMax = 2;
                mansterData.speed = mansterData.speedMax;
            }

            // SLMZTBOSSLayer picks one of six variants; Die cycles it 1 to 6. Each variant boosts
            // one stat by 2, or by 15 above layer 100. Above layer 100 it also sets MSL_NotArmor
            // to 50 + layer/5 and has a 50% chance of setting MSL_NotSkill.
            if (GameManager.instance.SLMZTBOSSLayer == 1)
            {
                masterName = "不死血莱姆";
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    mansterData.hp *= 15f;
                    masterName = "上古血莱姆";
                    mansterData.amor *= 2;
                    // Integer division: at layer 123, 123/5 is 24, so MSL_NotArmor becomes 74.
                    mansterSkill.MSL_NotArmor = 50 + (GameManager.instance.SLMZTLayer / 5);
                    if (Random.Range(0f, 100f) < 50)
                    {
                        mansterSkill.MSL_NotSkill = 20 + (GameManager.instance.SLMZTLayer / 5);
                    }
                }
                else
                {
                    mansterData.hp *= 2f;
                }

                // Damage is replaced with a smaller coefficient after the hp boost. Example at
                // layer 10: 130 * 0.155 gives 20.15, with speedMax and speed fixed at 4.
                mansterData.damage = (float)(sss * 0.00155 * 100);
                mansterData.maxHP = mansterData.hp ;
                mansterData.speedMax = 4f;
                mansterData.speed = mansterData.speedMax;
            }
            else if (GameManager.instance.SLMZTBOSSLayer == 2)
            {
                // Variant 2 boosts damage, then rebuilds armour and hp from lower coefficients.
                // Example at layer 10: damage 130, armour 45.5, hp 1300 and speed 1.
                masterName = "不死攻莱姆";
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    masterName = "上古攻莱姆";
                    mansterData.damage *= 15f;
                    mansterSkill.MSL_NotArmor = 50 + (GameManager.instance.SLMZTLayer / 5);
                    if (Random.Range(0f, 100f) < 50)
                    {
                        mansterSkill.MSL_NotSkill = 30 + (GameManager.instance.SLMZTLayer / 5);
                    }
                }
                else
                {
                    mansterData.damage *= 2f;
                }

                mansterData.amor = (float)(sss * 0.0035 * 100);

                mansterData.hp = sss * 0.1f * 100f;
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    mansterData.amor *= 2f;
                    mansterData.hp *= 2f;
                }
                mansterData.maxHP = mansterData.hp ;
                mansterData.speedMax = 1f;
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    mansterData.speedMax = 6f;
                }
                mansterData.speed = mansterData.speedMax;

            }
            else if (GameManager.instance.SLMZTBOSSLayer == 3)
            {
                // Variant 3 boosts armour and keeps the hp from the common step; above layer 100
                // that hp is ×2.5. Damage is rebuilt at coefficient 0.255 and speed fixed at 4.
                masterName = "不死防莱姆";
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    masterName = "上古防莱姆";
                    mansterData.amor *= 15f;
                    mansterData.hp *= 2.5f;
                    mansterSkill.MSL_NotArmor = 50 + (GameManager.instance.SLMZTLayer / 5);
                    if (Random.Range(0f, 100f) < 50)
                    {
                        mansterSkill.MSL_NotSkill = 30 + (GameManager.instance.SLMZTLayer / 5);
                    }
                }
                else
                {
                    mansterData.amor *= 2f;
                }

                mansterData.damage = (float)(sss * 0.00255 * 100);
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    mansterData.damage *= 2f;
                }
                mansterData.speedMax = 4f;
                mansterData.speed = mansterData.speedMax;
            }
            else if (GameManager.instance.SLMZTBOSSLayer == 4)
            {
                // Variant 4 rebuilds hp at coefficient 10 and boosts crit. speed is set one above
                // the player's current Speed, while speedMax is fixed at 2.
                mansterData.hp = sss * 0.1f * 100f;
                masterName = "不死暴莱姆";
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    masterName = "上古暴莱姆";
                    mansterData.cirt *= 15f;
                    mansterData.hp *= 7f;
                    mansterData.mansterSkill.MSL_NotArmor = 50F;
                    mansterSkill.MSL_NotArmor = 50 + (GameManager.instance.SLMZTLayer / 5);
                    if (Random.Range(0f, 100f) < 50)
                    {
                        mansterSkill.MSL_NotSkill = 30 + (GameManager.instance.SLMZTLayer / 5);
                    }
                }
                else
                {
                    mansterData.cirt *= 2f;
                }

                mansterData.speedMax = 2f;
                mansterData.speed = GameManager.instance.player.Speed + 1f;

            }
            else if (GameManager.instance.SLMZTBOSSLayer == 5)
            {
                // Variant 5 boosts miss and rebuilds armour at coefficient 0.35, tripled above
                // layer 100. Example at layer 10: miss 5.2 and armour 45.5.
                masterName = "不死闪莱姆";
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    masterName = "上古闪莱姆";
                    mansterData.miss *= 15f;
                    mansterSkill.MSL_NotArmor = 50 + (GameManager.instance.SLMZTLayer / 5);
                    if (Random.Range(0f, 100f) < 50)
                    {
                        mansterSkill.MSL_NotSkill = 30 + (GameManager.instance.SLMZTLayer / 5);
                    }
                }
                else
                {
                    mansterData.miss *= 2f;
                }

                mansterData.amor = (float)(sss * 0.0035 * 100);
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    mansterData.amor *= 3f;
                }

                mansterData.speedMax = 2f;
            }
            else if (GameManager.instance.SLMZTBOSSLayer == 6)
            {
                // Variant 6 boosts speedMax, sets speed to 0 and rebuilds hp at coefficient 9.
                // Example at layer 10: speedMax 3.25 and hp 1170.
                masterName = "不死速莱姆";
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    masterName = "上古速莱姆";
                    mansterData.speedMax *= 15f;
                    mansterData.damage *= 2f;
                    mansterSkill.MSL_NotArmor = 50 + (GameManager.instance.SLMZTLayer / 5);
                    if (Random.Range(0f, 100f) < 50)
                    {
                        mansterSkill.MSL_NotSkill = 30 + (GameManager.instance.SLMZTLayer / 5);
                    }
                }
                else
                {
                    mansterData.speedMax *= 2f;
                }

                mansterData.speed = 0f;
                mansterData.hp = sss * 0.09f * 100f;
                if (GameManager.instance.SLMZTLayer > 100)
                {
                    mansterData.hp *= 5f;
                }
                mansterData.maxHP = mansterData.hp;
            }

            // Final caps for mode 2, after the variant changes. Above layer 100, miss ends at most
            // 77, damage 23333, crit 88 and speedMax 66. At 100 and below, miss ends at most 49,
            // damage 6666, crit 66 and speedMax 36.
            if (GameManager.instance.SLMZTLayer > 100)
            {

                if (mansterData.miss > 77f)
                {
                    mansterData.miss = 77f;
                }

                if (mansterData.damage > 23333f)
                {
                    mansterData.damage = 23333f;
                }

                if (mansterData.cirt > 88f)
                {
                    mansterData.cirt = 88f;
                }

                if (mansterData.miss > 99f)
                {
                    mansterData.miss = 99f;
                }

                if (mansterData.speedMax > 66f)
                {
                    mansterData.speedMax = 66f;
                }
            }
            else
            {
                if (mansterData.miss > 49f)
                {
                    mansterData.miss = 49f;
                }

                if (mansterData.damage > 6666f)
                {
                    mansterData.damage = 6666f;
                }

                if (mansterData.cirt > 66f)
                {
                    mansterData.cirt = 66f;
                }

                if (mansterData.miss > 66f)
                {
                    mansterData.miss = 66f;
                }

                if (mansterData.speedMax > 36f)
                {
                    mansterData.speedMax = 36f;
                }
            }

            

        }
    }


    /// <summary>
    /// ChuShiHua runs first so stats exist before names and skills are set; the name assignments
    /// below can then override any name ChuShiHua gave. Components are cached here, so combat
    /// methods must not run before Start.
    /// </summary>
    public virtual void Start()                                 //初始化怪物数据
    {
        ChuShiHua();

        if (GameMode == 0)
        {
            masterName = eNUM.ToString();
        }

        if (GameMode == 999)
        {
            masterName = pKData.pkName;
        }

        animator = GetComponent<Animator>();

        attackRetOBJ = transform.Find("attackRet").gameObject;

        mansterHP = GetComponentInChildren<MansterHP>();


        //技能设置

        if (GameManager.instance.NanD == 0)
        {
            // NanD 0, boss 19: the integer Random.Range excludes its top, so there are 2 to 6
            // rolls. Each roll picks one of four skills. A repeat overwrites the same field, so 3
            // rolls landing on 1, 1, 3 set only MSL_NotArmor and MSL_NotSkill.
            if (eNUM == MansterNameENUM.Boss && mansterIndx == 19)
            {
                int skillCount = Random.Range(2, 7);
                for (int i = 0; i < skillCount; i++)
                {
                    int idx = Random.Range(0, 4);
                    if (idx == 0)
                    {
                        mansterSkill.MSL_AddHP = Random.Range(10f,30);
                    }
                    if(idx == 1)
                    {
                        mansterSkill.MSL_NotArmor = Random.Range(10f,30);
                    }
                    if(idx == 2)
                    {
                        mansterSkill.MSL_NotMiss = Random.Range(10f,30);
                    }
                    if(idx == 3)
                    {
                        mansterSkill.MSL_NotSkill = 50;
                    }

                    
                }
            }
            else if(eNUM == MansterNameENUM.Boss && mansterIndx == 20)
            {
                // Boss 20 gets a fixed name, an attack-growth chance of 20 to 50, MSL_SowdSkill
                // 2.5, and a 30% chance of MSL_NotSkill 50.
                masterName = "盾牌末日";
                mansterSkill.MSL_AddAttack = Random.Range(20f, 50f);
                mansterSkill.MSL_SowdSkill =2.5f;
                if (Random.Range(0f, 100f) < 30)
                {
                    mansterSkill.MSL_NotSkill = 50;
                }
            }
            else if(eNUM == MansterNameENUM.Boss && mansterIndx > 20 && mansterIndx < 29)
            {
                // Bosses 21 to 28 get 0 to 6 rolls on the same four skills. A count of 0 leaves
                // mansterSkill as serialized.
                int skillCount = Random.Range(0, 7);
                for (int i = 0; i < skillCount; i++)
                {
                    int idx = Random.Range(0, 4);
                    if (idx == 0)
                    {
                        mansterSkill.MSL_AddHP = Random.Range(10f, 30);
                    }
                    if (idx == 1)
                    {
                        mansterSkill.MSL_NotArmor = Random.Range(10f, 30);
                    }
                    if (idx == 2)
                    {
                        mansterSkill.MSL_NotMiss = Random.Range(10f, 30);
                    }
                    if (idx == 3)
                    {
                        mansterSkill.MSL_NotSkill = 50;
                    }


                }
            }
            else if(eNUM == MansterNameENUM.Boss && mansterIndx >= 29)
            {
                // Bosses from 29 up get every skill at once, plus a 50% chance of MSL_SowdSkill
                // between 1 and 10.
                mansterSkill.MSL_AddAttack = Random.Range(20f, 50f);
                mansterSkill.MSL_AddHP = Random.Range(10f, 30);
                mansterSkill.MSL_NotArmor = Random.Range(10f, 30);
                mansterSkill.MSL_NotMiss = Random.Range(10f, 30);
                mansterSkill.MSL_NotSkill = 50f;

                if (Random.Range(0f, 100f) < 50)
                {
                    mansterSkill.MSL_SowdSkill = Random.Range(1f, 10f);
                }
            }  
            else if(mansterIndx >= 120)
            {
                // Reached by any object not matched above whose index is 120 or more; it gets 0 or
                // 1 roll. Bosses below index 19 match nothing in this difficulty and get no rolls.
                int skillCount = Random.Range(0, 2);
                for (int i = 0; i < skillCount; i++)
                {
                    int idx = Random.Range(0, 4);
                    if (idx == 0)
                    {
                        mansterSkill.MSL_AddHP = Random.Range(10f, 30);
                    }
                    if (idx == 1)
                    {
                        mansterSkill.MSL_NotArmor = Random.Range(10f, 30);
                    }
                    if (idx == 2)
                    {
                        mansterSkill.MSL_NotMiss = Random.Range(10f, 30);
                    }
                    if (idx == 3)
                    {
                        mansterSkill.MSL_NotSkill = 50;
                    }


                }
            }
        }
        else
        {
            // Raised difficulty: bosses below 20 get 0 to 6 rolls, whereas in NanD 0 only boss 19
            // among them gets any.
            if(eNUM == MansterNameENUM.Boss && mansterIndx < 20)
            {
                int skillCount = Random.Range(0, 7);
                for (int i = 0; i < skillCount; i++)
                {
                    int idx = Random.Range(0, 4);
                    if (idx == 0)
                    {
                        mansterSkill.MSL_AddHP = Random.Range(10f, 30);
                    }
                    if (idx == 1)
                    {
                        mansterSkill.MSL_NotArmor = Random.Range(10f, 30);
                    }
                    if (idx == 2)
                    {
                        mansterSkill.MSL_NotMiss = Random.Range(10f, 30);
                    }
                    if (idx == 3)
                    {
                        mansterSkill.MSL_NotSkill = 50;
                    }
                }

            }
            else if(eNUM == MansterNameENUM.Boss && mansterIndx == 20)
            {
                // Boss 20 gets the fixed skills and then 0 to 6 extra rolls, which can overwrite
                // MSL_NotSkill.
                masterName = "盾牌末日";
                mansterSkill.MSL_AddAttack = Random.Range(20f, 50f);
                mansterSkill.MSL_SowdSkill = 2.5f;
                if (Random.Range(0f, 100f) < 30)
                {
                    mansterSkill.MSL_NotSkill = 50;
                }

                int skillCount = Random.Range(0, 7);
                for (int i = 0; i < skillCount; i++)
                {
                    int idx = Random.Range(0, 4);
                    if (idx == 0)
                    {
                        mansterSkill.MSL_AddHP = Random.Range(10f, 30);
                    }
                    if (idx == 1)
                    {
                        mansterSkill.MSL_NotArmor = Random.Range(10f, 30);
                    }
                    if (idx == 2)
                    {
                        mansterSkill.MSL_NotMiss = Random.Range(10f, 30);
                    }
                    if (idx == 3)
                    {
                        mansterSkill.MSL_NotSkill = 50;
                    }


                }
            }
            else if(eNUM == MansterNameENUM.Boss && mansterIndx > 20 && mansterIndx < 29)
            {
                int skillCount = Random.Range(0, 7);
                for (int i = 0; i < skillCount; i++)
                {
                    int idx = Random.Range(0, 4);
                    if (idx == 0)
                    {
                        mansterSkill.MSL_AddHP = Random.Range(10f, 30);
                    }
                    if (idx == 1)
                    {
                        mansterSkill.MSL_NotArmor = Random.Range(10f, 30);
                    }
                    if (idx == 2)
                    {
                        mansterSkill.MSL_NotMiss = Random.Range(10f, 30);
                    }
                    if (idx == 3)
                    {
                        mansterSkill.MSL_NotSkill = 50;
                    }


                }
            }
            else if(eNUM == MansterNameENUM.Boss && mansterIndx >= 29)
            {
                mansterSkill.MSL_AddAttack = Random.Range(20f, 50f);
                mansterSkill.MSL_AddHP = Random.Range(10f, 30);
                mansterSkill.MSL_NotArmor = Random.Range(10f, 30);
                mansterSkill.MSL_NotMiss = Random.Range(10f, 30);
                mansterSkill.MSL_NotSkill = 50f;

                if (Random.Range(0f, 100f) < 50)
                {
                    mansterSkill.MSL_SowdSkill = Random.Range(1f, 10f);
                }
            }
            else if(mansterIndx <= 120)
            {
                // Non-boss objects with index 120 or less, including -1 and -2, get 0 to 2 rolls
                // with the wider 10 to 50 range.
                int skillCount = Random.Range(0, 3);
                for (int i = 0; i < skillCount; i++)
                {
                    int idx = Random.Range(0, 4);
                    if (idx == 0)
                    {
                        mansterSkill.MSL_AddHP = Random.Range(10f, 50);
                    }
                    if (idx == 1)
                    {
                        mansterSkill.MSL_NotArmor = Random.Range(10f, 50); 
                    }
                    if (idx == 2)
                    {
                        mansterSkill.MSL_NotMiss = Random.Range(10f, 50); 
                    }
                    if (idx == 3)
                    {
                        mansterSkill.MSL_NotSkill = 50;
                    }
                }
            }
        }




    }

    /// <summary>
    /// 使用猿铁巨剑
    /// </summary>
    public void UseYBJJEFF()
    {
        // Spawns the pooled "YBJJEFF" effect at the player's position, not this object's. The pool
        // must hold that tag.
        PoolManager.instance.SpawnFromPool("YBJJEFF", GameManager.instance.player.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// 记录怪物击杀数量
    /// </summary>
    public void MansterJS()
    {
        // Non-boss indices map to mansterJS[index / 4] for 0 to 83, and to mansterJS[index / 4 -
        // 1] for 88 to 123. Example: index 90 lands in 21. Indices 84 to 87 and above 123 add
        // nothing.
        if (mansterIndx >= 0 && mansterIndx < 4 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[0]++;
        }
        else if (mansterIndx >= 4 && mansterIndx < 8 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[1]++;
        }
        else if (mansterIndx >= 8 && mansterIndx < 12 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[2]++;
        }
        else if (mansterIndx >= 12 && mansterIndx < 16 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[3]++;
        }
        else if (mansterIndx >= 16 && mansterIndx < 20 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[4]++;
        }
        else if (mansterIndx >= 20 && mansterIndx < 24 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[5]++;
        }
        else if (mansterIndx >= 24 && mansterIndx < 28 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[6]++;
        }
        else if (mansterIndx >= 28 && mansterIndx < 32 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[7]++;
        }
        else if (mansterIndx >= 32 && mansterIndx < 36 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[8]++;
        }
        else if (mansterIndx >= 36 && mansterIndx < 40 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[9]++;
        }
        else if (mansterIndx >= 40 && mansterIndx < 44 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[10]++;
        }
        else if (mansterIndx >= 44 && mansterIndx < 48 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[11]++;
        }
        else if (mansterIndx >= 48 && mansterIndx < 52 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[12]++;
        }
        else if (mansterIndx >= 52 && mansterIndx < 56 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[13]++;
        }
        else if (mansterIndx >= 56 && mansterIndx < 60 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[14]++;
        }
        else if (mansterIndx >= 60 && mansterIndx < 64 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[15]++;
        }
        else if (mansterIndx >= 64 && mansterIndx < 68 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[16]++;
        }
        else if (mansterIndx >= 68 && mansterIndx < 72 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[17]++;
        }
        else if (mansterIndx >= 72 && mansterIndx < 76 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[18]++;
        }
        else if (mansterIndx >= 76 && mansterIndx < 80 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[19]++;
        }
        else if (mansterIndx >= 80 && mansterIndx < 84 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[20]++;
        }
        else if (mansterIndx >= 88 && mansterIndx < 92 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[21]++;
        }
        else if (mansterIndx >= 92 && mansterIndx < 96 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[22]++;
        }
        else if (mansterIndx >= 96 && mansterIndx < 100 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[23]++;
        }
        else if (mansterIndx >= 100 && mansterIndx < 104 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[24]++;
        }
        else if (mansterIndx >= 104 && mansterIndx < 108 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[25]++;
        }
        else if (mansterIndx >= 108 && mansterIndx < 112 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[26]++;
        }
        else if (mansterIndx >= 112 && mansterIndx < 116 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[27]++;
        }
        else if (mansterIndx >= 116 && mansterIndx < 120 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[28]++;
        }
        else if (mansterIndx >= 120 && mansterIndx < 124 && eNUM != MansterNameENUM.Boss)
        {
            GameManager.instance.mansterJS[29]++;
        }
        else if (eNUM == MansterNameENUM.Boss && mansterIndx >= 0 && mansterIndx < GameManager.instance.mansterBOSSJS.Length)
        {
            // Boss kills count per index and are bounds-checked against mansterBOSSJS, unlike the
            // fixed slots above.
            GameManager.instance.mansterBOSSJS[mansterIndx]++;
        }
    }



    public void Die()                                           //怪物死亡
    {
        // Only the first four enum entries feed intWL. With WL% chance they add 1 to 3 experience,
        // since the integer range excludes 4, before the reward is computed.
        if (eNUM == MansterNameENUM.迷你绿莱姆 || eNUM == MansterNameENUM.迷你紫莱姆 || eNUM == MansterNameENUM.迷你红莱姆 || eNUM == MansterNameENUM.迷你蓝莱姆)
        {
            GameManager.instance.playerSkill.intWL++;
            if (GameManager.instance.playerSkill.WL > Random.Range(0f, 100f))
            {
                mansterData.outExp += Random.Range(1, 4);
            }
        }
        // Experience is scaled by the player's scleteerorr. A product of zero or less falls back
        // to the raw value. Example: outExp 10 gives 15 at 1.5 and 10 at 0. The floating text
        // shows the unscaled outExp.
        float outEXP = mansterData.outExp * GameManager.instance.player.scleteerorr;
        if (outEXP <= 0f)
        {
            outEXP = mansterData.outExp;
        }
        GameManager.instance.player.EXP += outEXP;//经验获取

        UIManager.instance.ShowText(this.transform, new Vector3(0f, 0.5f), 0.2f, 1f, "经验+"+mansterData.outExp.ToString("f2"), new Color(0.4040025f, 0.8301887f, 0.3250267f, 1), 0f);//经验获取提示


        // Keeps the level's live count in step with kills; this runs for bosses too.
        GameManager.instance.nowLevelMapMansterCount--;




        if (eNUM == MansterNameENUM.Boss)                          //BOSS变成钥匙
        {
            // Boss key chance grows 3 points per index above 2, capped at 99, and indices 3 and
            // below never roll it. Example: index 10 gives 24%, index 40 gives 99%. Failing that,
            // bosses from 19 up always drop box2.
            float pbProb = (mansterIndx - 2) * 3;
            if (pbProb > 99f)
            {
                pbProb = 99f;
            }

            if (mansterIndx > 3 && pbProb > Random.Range(0f, 100f))
            {
                Instantiate(PB, transform.position, Quaternion.identity);
            }
            else if (mansterIndx >= 19)
            {
                Instantiate(MapManager.instance.box2, transform.position, Quaternion.identity);
            }
            else
            {
                // One roll covers both outcomes: below outItemProb gives box2, and the next 20
                // points give an item. Within that item band a separate 10% roll picks
                // items[1..3]; otherwise a 50% roll picks items[0], else items[4].
                float roll = UnityEngine.Random.Range(0f, 100f);//宝箱生成概率
                if (roll < mansterData.outItemProb)
                {
                    Instantiate(MapManager.instance.box2, transform.position, Quaternion.identity);

                }
                else if (roll < mansterData.outItemProb + 20f)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        Instantiate(MapManager.instance.items[Random.Range(1, 4)], transform.position, Quaternion.identity);
                    }
                    else if (Random.Range(0f, 100f) < 50f)
                    {
                        Instantiate(MapManager.instance.items[0], transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(MapManager.instance.items[4], transform.position, Quaternion.identity);
                    }

                }
            }
        }
        else                                                //怪物获取宝箱
        {
            // Ordinary kills first pass an outItemProb% gate, then one roll picks the drop.
            // Example with outItemProb 8: minBOX2 is 4 and minPB is 13 after the cap. A roll under
            // 4 gives box2, 4 to 13 a potion, and above that items[0] at 90% or items[4].
            if (Random.Range(0f, 100f) < mansterData.outItemProb)
            {
                float roll = UnityEngine.Random.Range(0f, 100f);//宝箱生成概率

                float minBOX2 = mansterData.outItemProb / 2f;
                if (minBOX2 > 6f)
                {
                    minBOX2 = 6f;
                }
                float minPB = 10f + mansterData.outItemProb / 2f;
                if (minPB > 13f)
                {
                    minPB = 13f;
                }

                if (roll < minBOX2)                       //箱子概率小概率
                {
                    Instantiate(MapManager.instance.box2, transform.position, Quaternion.identity);
                }
                else if (roll < minPB)                      //药水概率小概率
                {
                    Instantiate(MapManager.instance.items[Random.Range(1, 4)], transform.position, Quaternion.identity);
                }
                else
                {
                    if (Random.Range(0f, 100f) < 90f)
                    {
                        Instantiate(MapManager.instance.items[0], transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(MapManager.instance.items[4], transform.position, Quaternion.identity);
                    }

                }
            }
        }

        // Kill counting happens after drops, and before the save lists and the object are removed.
        MansterJS();

        try
        {
        // saveMansterIndx and saveMansterPiont are parallel lists. The index must be looked up
        // while the point is still present, before the Remove below. If the point is missing,
        // FindIndex gives -1, RemoveAt throws, and the empty catch lets Die continue.
        MapManager.instance.saveMansterIndx.RemoveAt(MapManager.instance.saveMansterPiont.FindIndex(x => x == new Vector2(transform.position.x,transform.position.y)));
        }
        catch { }

        MapManager.instance.saveMansterPiont.Remove(transform.position);    //坐标去除列表

        // The pooled death effect is placed at the current position before the object is
        // destroyed.
        PoolManager.instance.SpawnFromPool("MansterDie", transform.position, Quaternion.identity);

        if (eNUM == MansterNameENUM.Boss)
        {
            MapManager.instance.saveBossPoint.Remove(transform.position);

            // Progress only advances when the slain boss index equals the current TotalGameLevel,
            // and it stops at 29. Example: at level 5, killing boss 5 moves to 6, while killing
            // boss 4 changes nothing.
            if (GameManager.instance.TotalGameLevel == mansterIndx && GameManager.instance.TotalGameLevel < 29)
            {
                GameManager.instance.TotalGameLevel += 1;
            }
        }

        if (GameMode == 2)
        {
            // Mode 2 kills advance the layer and cycle the variant 1 to 6 used by ChuShiHua. They
            // open the door, raise the best layer record, and past layer 500 report through
            // ShuJuKuSendSLMjc.
            GameManager.instance.SLMZTLayer++;
            GameManager.instance.SLMZTBOSSLayer++;
            if (GameManager.instance.SLMZTBOSSLayer > 6)
            {
                GameManager.instance.SLMZTBOSSLayer = 1;
            }
            BIGMAPshilaimu.instance.SLMGTtran.GetComponent<SLMZTDoor>().door.SetActive(true);

            if(GameManager.instance.SLMZTLayer > GameManager.instance.SLMZTLayerOld)
            {
                GameManager.instance.SLMZTLayerOld = GameManager.instance.SLMZTLayer;
            }

            if (GameManager.instance.SLMZTLayer > 500)
            {
                Key.instance.ShuJuKuSendSLMjc("slmtNext",false);
            }
        }

        // TakeDamage raises attackOnlyMansterCount for each attack and resets it when the target
        // is at full health. A kill after two or more attacks counts toward intPF, and the counter
        // then starts over.
        if (GameManager.instance.player.attackOnlyMansterCount >= 2)
        {
            GameManager.instance.playerSkill.intPF++;
        }
        GameManager.instance.player.attackOnlyMansterCount = 0;

        // Destroy takes effect at the end of the frame, so a caller still on the stack keeps
        // running with this object alive for that frame.
        Destroy(gameObject);
    }

    public void TakeDamageSkill()
    {
        if (GameMode == 999)
        {
            Player _player = GameManager.instance.player;
            float skillDamage = 0f;
            // Skill damage ignores armour and dodge. Kind 1 rolls between EquiDamage and a cap of
            // (Damage + EquiDamage) * 品质/10 * 0.85. Example: 40 + 10 at 品质 5 caps at 21.25, so the
            // roll is 10 to 20. Kind 0 rolls 1 to JC_damage - 1. Any other kind leaves 0.
            if (_player.weaponAttribute.SX访问器_装备武器种类 == 1)
            {
                //装备攻击
                float maxDamage = (_player.Damage + _player.weaponAttribute.EquiDamage) * (_player.weaponAttribute.SX访问器_装备品质 / 10f) * 0.85f;
                // The integer Random.Range excludes its upper bound. Example: EquiDamage 10 and maxDamage
                // 25 give 10 to 24.
                skillDamage = UnityEngine.Random.Range((int)_player.weaponAttribute.EquiDamage, (int)maxDamage);
            }
            else if (_player.weaponAttribute.SX访问器_装备武器种类 == 0)
            {
                //拳头攻击
                skillDamage = UnityEngine.Random.Range(1, (int)_player.JC_damage);
            }

            GameManager.instance.player.PlayAudio(0);//受击音效

            // Weapon kinds 3 and 4 deal no skill damage and show nothing. Index -1 objects use the
            // "dcr" animation instead of "takeDamage".
            if (_player.weaponAttribute.SX访问器_装备武器种类 != 3 && _player.weaponAttribute.SX访问器_装备武器种类 != 4)
            {
                if (mansterIndx != -1)
                {
                    animator.Play("takeDamage");
                }
                else
                {
                    animator.Play("dcr");
                }




                UIManager.instance.ShowText(transform, new Vector3(0.66f, -0.2f), 0.2f, 1.1f, skillDamage.ToString(), Color.white, 0f);
                UIManager.instance.attackInfoTMP.text += "你 迅速的对 " + pKData.pkName + " 造成了 " + skillDamage.ToString() + "点伤害\r\n并且对方来不及反应\r\n\r\n";

                // Duel skill damage goes straight to pKData.hp, bypassing the magic shield that
                // TakeDamage checks, and PKDIE is called at zero or below.
                pKData.hp -= skillDamage;
                if (pKData.hp <= 0f)
                {
                    PKDIE();
                }
            }
        }
        else
        {

            Player _player = GameManager.instance.player;
            // Turns the sprite toward the player by flipping x scale: +1 when the player is to the
            // left, -1 otherwise.
            if (transform.position.x > _player.transform.position.x)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }

            // MSL_NotSkill is a percent chance to dodge the whole skill. The early return also
            // skips the gameRound change at the end.
            if (Random.Range(0f, 100f) < mansterSkill.MSL_NotSkill)
            {
                GameManager.instance.player.PlayAudio(0);
                animator.Play("takeDamage");
                UIManager.instance.attackInfoTMP.text += masterName + " 巧妙的躲开了你发动的技能,并嘲笑了你\r\n\r\n";
                UIManager.instance.ShowText(transform, new Vector3(0.75f, -1.5f), 0f, 1.1f, "<技能闪避>", Color.green, 0f);
                return;
            }

            float skillDamage = 0f;
            if (_player.weaponAttribute.SX访问器_装备武器种类 == 1)
            {       //装备攻击
                float maxDamage = (_player.Damage + _player.weaponAttribute.EquiDamage) * (_player.weaponAttribute.SX访问器_装备品质 / 10f) * 0.85f;
                skillDamage = UnityEngine.Random.Range((int)_player.weaponAttribute.EquiDamage, (int)maxDamage);

            }
            else if (_player.weaponAttribute.SX访问器_装备武器种类 == 0)
            {      //拳头攻击
                skillDamage = UnityEngine.Random.Range(1, (int)_player.JC_damage);
            }

                GameManager.instance.player.PlayAudio(0) ;//受击音效

            if (_player.weaponAttribute.SX访问器_装备武器种类 != 3 && _player.weaponAttribute.SX访问器_装备武器种类 != 4)
            {
                if (mansterIndx != -1)
                {
                    animator.Play("takeDamage");
                }
                else
                {
                    animator.Play("dcr");
                }



                UIManager.instance.ShowText(transform, new Vector3(0.66f, -0.2f), 0.2f, 1.1f, skillDamage.ToString(), Color.white, 0f);
                UIManager.instance.attackInfoTMP.text += "你 迅速的对 " + masterName + " 造成了 " + skillDamage.ToString() + "点伤害\r\n并且对方来不及反应\r\n\r\n";

                // Goes through the HP setter, so the bar refreshes and index -1 objects take no
                // loss. The info panel is hidden before Die runs.
                HP -= skillDamage;
                UIManager.instance.MansterInfoTMPShow(true);
                if (HP <= 0f)
                {
                    UIManager.instance.MansterInfoTMPShow(false);
                    Die();
                }
            }
        }

        // Hands the turn back to attackRound after either mode, unless the skill was dodged above.
        GameManager.instance.gameRound = GameRounds.attackRound;

    }



    public void CallSkillBow()
    {
        // One arrow per started point of speedMax. Example: 2.3 gives 3 arrows.
        int shotInt = Mathf.CeilToInt(pKData.speedMax);
        UIManager.instance.attackInfoTMP.text += "\r\n\r\n" + pKData.pkName + " 使用滞空连射,对 你 造成伤害:";
        pKData.shotDamage = 0f;
        for (int i = 0; i < shotInt; i++)
        {
            GameObject arrow = null;
            // Angles fan out around 55 degrees: odd i uses 55 + 15i, even i uses 55 - 15i. Arrows
            // 0, 1, 2 get 55, 70 and 25. The spawn side and angle sign are mirrored when the x
            // scale is not 1.
            pKData.shotOBJRot = 55 + i * 15;
            if (i % 2 == 0)
            {
                pKData.shotOBJRot = 55 - i * 15;
            }
            if (transform.localScale.x == 1)
            {

                arrow = Instantiate(shotOBJ, new Vector2(transform.position.x - 1, transform.position.y + 0.75f), Quaternion.Euler(0, 0, pKData.shotOBJRot));
            }
            else
            {
                arrow = Instantiate(shotOBJ, new Vector2(transform.position.x + 1, transform.position.y + 0.75f), Quaternion.Euler(0, 0, -pKData.shotOBJRot));

            }

            // The separator is left off the last arrow, so the log reads like "12-9-14".
            if (shotInt - i == 1)
            {
                UIManager.instance.attackInfoTMP.text += arrow.GetComponent<ShotOBJTwo>().damage.ToString();
            }
            else
            {
                UIManager.instance.attackInfoTMP.text += arrow.GetComponent<ShotOBJTwo>().damage.ToString() + "-";
            }
            // Damage is read right after each Instantiate, so ShotOBJTwo must have it set by then.
            // The sum is reset before the loop and printed as the skill total.
            pKData.shotDamage += arrow.GetComponent<ShotOBJTwo>().damage;
        }

        UIManager.instance.attackInfoTMP.text += "\r\n技能总伤害 [" + pKData.shotDamage.ToString() + "]\r\n\r\n";

    }



    public void ResetMoveBack()
    {
        // Re-enables input on the move panel and returns the turn to the attack round.
        UIManager.instance.movePanel.blocksRaycasts = true;
        GameManager.instance.gameRound = GameRounds.attackRound;
    }

    public void CallMstTakeSkillDamage()
    {
        // Forwards to the player's own TakeDamageSkill, so the player side settles the skill hit.
        GameManager.instance.player.TakeDamageSkill();
    }


    public bool UseSkillPK()
    {
        // Picks the duel opponent's skill by weapon kind wqzl and spends MP. It returns true when
        // a skill fired, and false when MP is short or, for kind 4, the guard is already up.
        if (pKData.wqzl == 1 && pKData.mp >= 20)
        {
            animator.Play("Player_SkillSowd");
            pKData.mp -= 20;
            return true;
        }
        else if (pKData.wqzl == 2 && pKData.mp > 15)
        {
            animator.Play("Player_SkillBow");
            pKData.mp -= 15;
            return true;
        }
        else if (pKData.wqzl == 3 && pKData.mp > 20)
        {
            pKData.mp -= 20;

            // Heal roll from wqDamage / 2.5 to wqDamage + ZBpz, truncated to int and raised to at
            // least 20. Example: wqDamage 50 and ZBpz 10 give 20 to 60.
            int addHP = (int)UnityEngine.Random.Range(pKData.wqDamage / 2.5f, (pKData.wqDamage + pKData.ZBpz));
            if (addHP < 20)
            {
                addHP = 20;
            }
            pKData.hp += addHP;

            // Adds a shield layer through the property so the icons update. Layers stop at 9.
            if (MfdCounts < 9)
            {
                MfdCounts ++;
            }

            animator.Play("Player_SkillAttack");
            UIManager.instance.attackInfoTMP.text += pKData.pkName + " 使用技能 [魔盾]\r\n随机回复了" + addHP.ToString() + "生命值 并增加一层魔盾\r\n\r\n";
            UIManager.instance.ShowText(transform, new Vector3(-1f, 0f), 0.2f, 1f, "+" + addHP.ToString(), new Color(0.3147975f, 0.8018868f, 0.2382965f, 1), 0f);
            return true;
        }
        else if (pKData.wqzl == 4 && pKData.mp > 10 && !pKData.dunFan)
        {
            // Kind 4 needs more than 10 MP but costs only 5 to raise. While dunFan is set,
            // TakeDamage drains 5 more per hit taken. The red weapon tint marks the active guard.
            pKData.mp -= 5;
            pKData.dunFan = true;
            transform.Find("Square (1)/wuqi").GetComponent<SpriteRenderer>().color = Color.red;
            return true;
        }


        return false;
    }

    public void MoFaDunCount(int _mfdcounts)
    {
        // A count of zero hides the root and skips the icons. Otherwise icon i is lit when i is
        // below pKData.mfdCounts, which matches the argument when the call comes from the setter.
        if (_mfdcounts > 0)
        {
            mfd.SetActive(true);

        }
        else
        {
            mfd.SetActive(false);
            return;
        }

        for (int i = 0; i < mfdOBJ.Length; i++)
        {
            if (i < pKData.mfdCounts)
            {
                mfdOBJ[i].SetActive(true);
            }
            else
            {
                mfdOBJ[i].SetActive(false);
            }
        }
    }

    public void PKDIE()
    {
        // Only opponents with a level above 0 are settled. The win is reported as
        // "pkwin|player|opponent", the collider is turned off, the PK data is reset and IsPKC
        // cleared. The object itself is kept.
        if (pKData.level > 0f)
        {
            animator.Play("Player_Die");
            UIManager.instance.attackInfoTMP.text += "\r\n\r\n你在挑战中战胜了 <color=#748BC8>" + pKData.pkName + " </color>积分+1\r\n";
            //评分加1
            GetComponent<BoxCollider2D>().enabled = false;

            Key.instance.SeverJCCXZ("pkwin|" + GameManager.instance.player.PlayerName + "|" + pKData.pkName, false);

            GameManager.instance.RestPKData();
            GameManager.instance.IsPKC = false;
        }

    }



    /// <summary>
    /// _damage only matters outside duels for objects with an index other than -1: a non-zero value
    /// is applied directly, skipping rolls and formulas.
    /// </summary>
    public void TakeDamage(Player _player, int _damage = 0)                            //受伤
    {
        if (GameMode == 999)
        {
            _player.animator.Play("Player_Attack");

            // Each shield layer absorbs one whole attack. The method returns before dodge, damage,
            // MP gain or the attack counter are touched.
            if (MfdCounts > 0)
            {
                attackRetOBJ.SetActive(true);


                UIManager.instance.ShowText(transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, "抵挡", Color.green, 0f);

                MfdCounts--;
                if (MfdCounts > 0)
                {
                    UIManager.instance.attackInfoTMP.text += "\r\n" + pKData.pkName + " 的魔盾抵挡了一次伤害 层数-1\r\n\r\n";
                }
                else
                {
                    UIManager.instance.attackInfoTMP.text += "\r\n" + pKData.pkName + " 的魔盾抵挡了一次伤害 层数消耗完毕\r\n\r\n";
                }

                return;
            }


            //重置累计攻击
            if (pKData.hp == pKData.hpMax)
            {
                // The kill counter restarts whenever the opponent is still at full health, then
                // counts this attack.
                _player.attackOnlyMansterCount = 0;
            }
            _player.attackOnlyMansterCount++;
            //攻击MGR界面

            UIManager.instance.AttackInfoTMPRePiont();

            //闪避
            bool ignoreHit = false;
            // The four equipment ignore-dodge chances are summed. On success the dodge roll below
            // cannot apply.
            if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_忽视闪避 + GameManager.instance.player.helmetAttibute.SX访问器_忽视闪避 + GameManager.instance.player.handAttibute.SX访问器_忽视闪避 + GameManager.instance.player.eyeAttibute.SX访问器_忽视闪避)
            {
                ignoreHit = true;
            }

            // Integer roll 0 to 99 against miss minus total hit. Example: miss 30 and hit 12 leave
            // 18, so 18% of attacks miss.
            if (UnityEngine.Random.Range(0, 100) < pKData.miss - (_player.eyeAttibute.EquiHit + _player.weaponAttribute.EquiHit + _player.handAttibute.EquiHit + _player.helmetAttibute.EquiHit + GameManager.instance.playerSkill.MZ * 0.05f) && ignoreHit == false)
            {
                UIManager.instance.attackInfoTMP.text += "\r\n<color=#748BC8>" + pKData.pkName + "</color> 闪开了 你 的攻击\r\n\r\n";
                return;
            }
            else
            {
                attackRetOBJ.SetActive(true);

            }

            /////暴击伤害
            float isnotAmor = 0f;

            ///怪物防御力计算
            float myAmor = pKData.amor;

            // The debuff state from earlier hits lowers armour by PF * 0.5 percent. Example:
            // armour 200 and PF 20 give myAmor 180 and isnotAmor 20.
            if (debuffPF)
            {
                myAmor -= (myAmor * (GameManager.instance.playerSkill.PF * 0.5F / 100));
                // isnotAmor holds the armour removed by the debuff and the ignore-defence roll. It
                // is subtracted from the target's armour below.
                isnotAmor = pKData.amor - myAmor;
            }



            // Ignore-defence halves the remaining armour and adds that half to isnotAmor.
            // Continuing the example, myAmor becomes 90 and isnotAmor 110, so 90 armour counts.
            if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_忽视防御 + GameManager.instance.player.helmetAttibute.SX访问器_忽视防御 + GameManager.instance.player.handAttibute.SX访问器_忽视防御 + GameManager.instance.player.eyeAttibute.SX访问器_忽视防御)
            {
                myAmor = myAmor / 2;
                isnotAmor += myAmor;
            }


            //伤害计算
            int takeDamage = Mathf.CeilToInt(_player.Damage - _player.Damage * ((pKData.amor - isnotAmor) / (100f + (pKData.amor - isnotAmor))));

            // Base hit is Damage * 100 / (100 + effective armour), rounded up: Damage 100 against
            // 90 gives 53. A crit adds takeDamage * (0.5 + bonus). Example: 30% gear bonus and 10%
            // resistance give 53 * 0.7, about 37.1.
            float cirtDamage = 0f;
            ///暴击概率
            if (UnityEngine.Random.Range(0, 100) < _player.Cirt)
            {

                // The resistance is divided by 100, so the 69% cap is 0.69.
                float remTakeCirtDamage = pKData.remTakeCirtDamage / 100f;
                if (remTakeCirtDamage > 0.69f) remTakeCirtDamage = 0.69f;


                float cirtBonus = ((_player.weaponAttribute.SX访问器_暴击伤害加成 + _player.helmetAttibute.SX访问器_暴击伤害加成 + _player.handAttibute.SX访问器_暴击伤害加成 + _player.eyeAttibute.SX访问器_暴击伤害加成 + GameManager.instance.playerSkill.DL * 0.2f) / 100 - remTakeCirtDamage);


                cirtDamage = takeDamage * (0.5f + cirtBonus);
            }

            // Both branches give the same sum: base hit plus the crit part, which is 0 without a
            // crit.
            float hjdamage = cirtDamage + takeDamage;
            if (cirtDamage > 0f)
            {
                hjdamage = takeDamage + cirtDamage;
            }
            else
            {
                hjdamage = takeDamage;
            }

            // The counter drops on every landed hit before the new PF roll. A success resets it to
            // 3 and adds the icon only once. In duels the debuff changes only the local armour
            // figure, never pKData.amor.
            if (debuffPFRonud > 0)
            {
                debuffPFRonud--;
            }

            if ((Random.Range(0f, 100f) < GameManager.instance.playerSkill.PF * 0.25f + 10f) && GameManager.instance.playerSkill.PF > 0)
            {
                debuffPFRonud = 3;
                if (!debuffPF)
                {
                    GameObject PFOBJ = Instantiate(buffOBJ[0], transform.position, Quaternion.identity);
                    PFOBJ.transform.SetParent(transform);
                }

                debuffPF = true;
            }
            if (debuffPF && debuffPFRonud <= 0)
            {
                debuffPF = false;
                debuffPFRonud = 0;

                GameObject destryOBJ = transform.Find("破防图标(Clone)").gameObject;
                if (destryOBJ != null)
                {
                    Destroy(destryOBJ);
                }
            }
            print(myAmor.ToString() + "=" + pKData.amor.ToString());



            int addLMChance = 0;
            float remtakenoneFan2 = 0f;
            // An active guard costs 5 MP per hit taken and switches off at 0 MP, though this hit
            // still gets its 15 extra reduction points and 10 extra LM chance. While it stays up,
            // the player takes 10% of opponent armour, truncated, as reflected damage.
            if (pKData.dunFan)
            {
                pKData.mp -= 5;
                if (pKData.mp <= 0)
                {
                    pKData.mp = 0;
                    pKData.dunFan = false;
                    UIManager.instance.attackInfoTMP.text += "\r\n"+ pKData.pkName +" <color=#FF0028>已关闭 [防御] 因为MP不足</color>\r\n";
                    transform.Find("Square (1)/wuqi").GetComponent<SpriteRenderer>().color = Color.white;
                }


                remtakenoneFan2 = 15;
                addLMChance = 10;
                if (pKData.dunFan)
                {
                    UIManager.instance.ShowText(_player.transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, ((int)(pKData.amor * 0.1f)).ToString(), Color.red, 0f);

                    UIManager.instance.attackInfoTMP.text += "你 被盾牌反伤<color=#BF7113>" + ((int)(pKData.amor * 0.1f)).ToString() + "</color>伤害\r\n";
                    _player.HP -= ((int)(pKData.amor * 0.1f));
                    if (_player.HP <= 0)
                    {
                        _player.PKDie();
                    }
                }
            }


            // Reduction is remTakeDamage, capped at 69, plus the guard's 15, taken as a rounded-up
            // percent. Example: 90 damage at 20 + 15 loses 32 and leaves 58. Results at 0 or below
            // become 1.
            float removetakenonesow = pKData.remTakeDamage; //减免稿伤

            if (removetakenonesow > 69f)
            {
                removetakenonesow = 69f;
            }
            int takenonesow = Mathf.CeilToInt((removetakenonesow + remtakenoneFan2) / 100f * hjdamage);
            hjdamage -= takenonesow;
            if (hjdamage <= 0f)
            {
                hjdamage = 1f;
            }



            ///增加伤害
            int addtakenone = Mathf.CeilToInt((_player.weaponAttribute.SX访问器_最终伤害加成 + _player.helmetAttibute.SX访问器_最终伤害加成 + _player.handAttibute.SX访问器_最终伤害加成 + _player.eyeAttibute.SX访问器_最终伤害加成) / 100f * hjdamage);



            // addtakenone adds the summed final-damage bonus on the reduced value: 20% of 58
            // rounds up to 12. LM fires only when the opponent is at or below 7.5% of hpMax (75 of
            // 1000). It voids the hit, returns 2 to 6 times the damage to the player and exits.
            if (pKData.skillLM > 0 && Random.Range(0f, 100f) < pKData.skillLM * 0.5f + addLMChance && pKData.hp <= Mathf.CeilToInt(pKData.hpMax * 0.075f))
            {
                int bijiao = UnityEngine.Random.Range(2, 7);
                UIManager.instance.attackInfoTMP.text += pKData.pkName + " 发动[鲁莽]免疫了 你 的 " + (int)hjdamage + " 伤害,并且反击造成了" + bijiao.ToString() + "倍伤害[共<color=#BF7113>" + (int)(hjdamage * bijiao) + "</color>]\r\n";
                _player.HP -= (int)(hjdamage * bijiao);
                UIManager.instance.ShowText(_player.transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, ((int)(hjdamage * bijiao)).ToString(), Color.red, 0f);
                UIManager.instance.ShowText(transform, new Vector3(-0.99f, 0.6f), 0.2f, 1.1f, "<鲁莽>".ToString(), Color.green, 0f);


                return;
            }



            // The landed total is subtracted directly from pKData.hp. The shield check at the top
            // is the only other guard in front of it.
            pKData.hp -= hjdamage + addtakenone;
            float playerHPMax = _player.HPMax;
            int healSelf = 0;
            // Lifesteal chance is the summed gear value. The heal is 1% to 3% of the truncated max
            // HP, rounded up: HPMax 1000 heals 10 to 30.
            if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_吸血 + GameManager.instance.player.helmetAttibute.SX访问器_吸血 + GameManager.instance.player.handAttibute.SX访问器_吸血 + GameManager.instance.player.eyeAttibute.SX访问器_吸血)
            {
                healSelf = Mathf.CeilToInt(UnityEngine.Random.Range((int)playerHPMax * 0.01f, (int)playerHPMax * 0.03f));
                _player.HP += healSelf;
                UIManager.instance.ShowText(_player.transform, new Vector3(-1f, 0f), 0.2f, 1f, "+" + healSelf.ToString(), new Color(0.3147975f, 0.8018868f, 0.2382965f, 1), 0f);

            }
            // The player's own guard (DunFanBool) blocks both the base +1 MP and the HL * 0.5
            // percent bonus point.
            if (!_player.DunFanBool)
            {
                GameManager.instance.player.MP += 1f;
            }

            if (!_player.DunFanBool && GameManager.instance.playerSkill.HL * 0.5f > Random.Range(0f, 100f))
            {
                GameManager.instance.player.MP += 1f;
            }

            GameManager.instance.player.PlayAudio(0);

            animator.Play("Player_takeDamage");
            // Red numbers mark a crit, white a normal hit. Both show the final total including
            // addtakenone.
            if (cirtDamage != 0)
            {
                UIManager.instance.ShowText(transform, new Vector3(-0.99f, -0.2f), 0.2f, 1.1f, ((int)(hjdamage + addtakenone)).ToString(), Color.red, 0f);

            }
            else
            {
                UIManager.instance.ShowText(transform, new Vector3(-0.99f, -0.2f), 0.2f, 1.1f, ((int)(hjdamage + addtakenone)).ToString(), Color.white, 0f);
            }

            // The log line lists base, crit, final bonus and the opponent's reduction, and adds
            // the lifesteal amount only when a heal happened.
            if (healSelf > 0)
            {
                UIManager.instance.attackInfoTMP.text += "\r\n你对 <color=#748BC8>" + pKData.pkName + "</color> 造成" + ((int)(hjdamage + addtakenone)).ToString() + " 伤害\r\n(普攻" + takeDamage +",暴击<color=#BC352F>"+ (int)cirtDamage + "</color>,最终伤害<color=#BF7113>"+ addtakenone + "</color>)<color=#748BC8>" + pKData.pkName + "</color>减少了受到的<color=#3897B0>" + takenonesow + "</color>伤害,吸血[<color=#5CC06C>" + healSelf + "</color>]\r\n";
            }
            else
            {
                UIManager.instance.attackInfoTMP.text += "\r\n你对 <color=#748BC8>" + pKData.pkName + "</color> 造成" + ((int)(hjdamage + addtakenone)).ToString() + " 伤害\r\n(普攻" + takeDamage + ",暴击<color=#BC352F>" + (int)cirtDamage + "</color>,最终伤害<color=#BF7113>" + addtakenone + "</color>)<color=#748BC8>" + pKData.pkName + "</color>减少了受到的<color=#3897B0>" + takenonesow + "</color>伤害\r\n";

            }


            if (pKData.hp <= 0f)
            {
                PKDIE();
            }


        }
        else
        {


            // No HP subtraction happens in this branch. It still resolves dodge, armour, crit, the
            // debuff, lifesteal and MP, and shows the result with the "dcr" animation.
            if (mansterIndx == -1)
            {

                //重置累计攻击
                if (HP == mansterData.maxHP)
                {
                    // Same counter rule as elsewhere: reset at full health, then count this
                    // attack.
                    _player.attackOnlyMansterCount = 0;
                }
                _player.attackOnlyMansterCount++;



                _player.animator.Play("Player_Attack");
                //攻击MGR界面

                UIManager.instance.AttackInfoTMPRePiont();


                bool ignoreHit = false;
                // Same ignore-dodge roll as the duel path, using the player's summed gear values.
                if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_忽视闪避 + GameManager.instance.player.helmetAttibute.SX访问器_忽视闪避 + GameManager.instance.player.handAttibute.SX访问器_忽视闪避 + GameManager.instance.player.eyeAttibute.SX访问器_忽视闪避)
                {
                    ignoreHit = true;
                }

                //闪避
                if (UnityEngine.Random.Range(0, 100) < mansterData.miss - (_player.eyeAttibute.EquiHit + _player.weaponAttribute.EquiHit + _player.handAttibute.EquiHit + _player.helmetAttibute.EquiHit + GameManager.instance.playerSkill.MZ * 0.05f) && ignoreHit == false)
                {
                    // Writes the dodge value and the hit total to the console before reporting the
                    // dodge.
                    UnityEngine.Debug.Log(mansterData.miss.ToString() + " - " + (_player.eyeAttibute.EquiHit + _player.weaponAttribute.EquiHit + _player.handAttibute.EquiHit + _player.helmetAttibute.EquiHit + GameManager.instance.playerSkill.MZ * 0.05f).ToString());
                    UIManager.instance.attackInfoTMP.text += masterName + " 闪开了 你 的攻击!\r\n\r\n";
                    return;
                }
                else
                {
                    attackRetOBJ.SetActive(true);

                }
                //暴击伤害
                int cirtINT1 = 0;

                int cirtINT = 0;

                float isnotAmor = 0f;
                //防御计算
                if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_忽视防御 + GameManager.instance.player.helmetAttibute.SX访问器_忽视防御 + GameManager.instance.player.handAttibute.SX访问器_忽视防御 + GameManager.instance.player.eyeAttibute.SX访问器_忽视防御)
                {
                    // Ignore-defence removes half of the armour. Example: Damage 100 against 100
                    // armour leaves 50 effective armour, so muldamage is 67.
                    isnotAmor = mansterData.amor / 2;
                }
                int muldamage = Mathf.CeilToInt(_player.Damage - _player.Damage * ((mansterData.amor - isnotAmor) / (100f + (mansterData.amor - isnotAmor))));


                // Crit chance above 100 carries over as extra crit bonus percent. Example: Cirt
                // 120 with 30% gear bonus gives bonus 0.5, so cirtINT is 67 and the shown cirtINT1
                // is 33.
                if (UnityEngine.Random.Range(0f, 100f) < _player.Cirt)
                {
                    float overCirt = _player.Cirt - 100f;
                    if (overCirt < 0)
                    {
                        overCirt = 0;
                    }

                    float cirtBonus = (_player.weaponAttribute.SX访问器_暴击伤害加成 + _player.helmetAttibute.SX访问器_暴击伤害加成 + _player.handAttibute.SX访问器_暴击伤害加成 + _player.eyeAttibute.SX访问器_暴击伤害加成 + GameManager.instance.playerSkill.DL * 0.2f + overCirt) / 100f;

                    cirtINT = (int)(muldamage * (0.5f + cirtBonus));
                    cirtINT1 += (int)(muldamage * cirtBonus);
                }

                if (debuffPFRonud > 0)
                {
                    debuffPFRonud--;
                }

                if ((Random.Range(0f, 100f) < GameManager.instance.playerSkill.PF * 0.25f + 10f) && GameManager.instance.playerSkill.PF > 0)
                {
                    debuffPFRonud = 3;
                    if (!debuffPF)
                    {
                        GameObject PFOBJ = Instantiate(buffOBJ[0], new Vector3(transform.position.x, transform.position.y + 0.5f, 0f), Quaternion.identity);
                        PFOBJ.transform.SetParent(transform);

                        // Outside duels the debuff really lowers mansterData.amor and saves the
                        // old value for the restore below. Because muldamage was already computed,
                        // the lower armour applies from the next hit.
                        debuffAomr = mansterData.amor;

                        mansterData.amor -= (mansterData.amor * (GameManager.instance.playerSkill.PF * 0.5F / 100));

                    }

                    debuffPF = true;
                }
                if (debuffPF && debuffPFRonud <= 0)
                {
                    debuffPF = false;
                    mansterData.amor = debuffAomr;
                    debuffPFRonud = 0;
                    GameObject destryOBJ = transform.Find("破防图标(Clone)").gameObject;
                    if (destryOBJ != null)
                    {
                        Destroy(destryOBJ);
                    }
                }

                //伤害计算
                int hjdamage = 0;
                // Integer total of base plus crit, floored at 1 before the final bonus is added.
                if (cirtINT > 0)
                {
                    hjdamage = muldamage + cirtINT;

                }
                else
                {
                    hjdamage = muldamage;


                }
                if (hjdamage <= 0)
                {
                    hjdamage = 1;
                }




                int HJaddDam = Mathf.CeilToInt((_player.weaponAttribute.SX访问器_最终伤害加成 + _player.helmetAttibute.SX访问器_最终伤害加成 + _player.handAttibute.SX访问器_最终伤害加成 + _player.eyeAttibute.SX访问器_最终伤害加成) / 100f * hjdamage);

                // Mode 9 asks the server for the boss health after this hit. A parse or call
                // failure returns before any effects are shown.
                if (GameMode == 9)
                {
                    try
                    {
                        HP = float.Parse(Key.instance.SeverRetInfo("Boss|" + (hjdamage + HJaddDam), true));
                    }
                    catch
                    {
                        return;
                    }
                }

                //吸血效果
                float playerHPMax = _player.HPMax;
                // Lifesteal and MP gain here follow the duel rules, except the player's guard flag
                // is not checked.
                int healSelf = 0;
                if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_吸血 + GameManager.instance.player.helmetAttibute.SX访问器_吸血 + GameManager.instance.player.handAttibute.SX访问器_吸血 + GameManager.instance.player.eyeAttibute.SX访问器_吸血)
                {
                    healSelf = Mathf.CeilToInt(UnityEngine.Random.Range((int)playerHPMax * 0.01f, (int)playerHPMax * 0.03f));
                    GameManager.instance.player.HP += healSelf;
                    UIManager.instance.ShowText(_player.transform, new Vector3(-1f, 0f), 0.2f, 1f, "+" + healSelf.ToString(), new Color(0.3147975f, 0.8018868f, 0.2382965f, 1), 0f);

                }

                ///战斗回蓝
                GameManager.instance.player.MP += 1f;

                if (GameManager.instance.playerSkill.HL * 0.5f > Random.Range(0f, 100f))
                {
                    GameManager.instance.player.MP += 1f;
                }




                GameManager.instance.player.PlayAudio(0);//受击音效
                animator.Play("dcr");
                //受击效果
                if (cirtINT != 0)
                {
                    UIManager.instance.ShowText(this.transform, new Vector3(0.99f, -0.2f), 0.2f, 1.1f, (hjdamage + HJaddDam).ToString(), Color.red, 0f);
                }
                else
                {
                    UIManager.instance.ShowText(this.transform, new Vector3(0.99f, -0.2f), 0.2f, 1.1f, (hjdamage + HJaddDam).ToString(), Color.white, 0f);
                }

                UIManager.instance.ShowUIInfoText("你", masterName, hjdamage + HJaddDam, muldamage, 0, cirtINT, cirtINT1, healSelf, isnotAmor, ignoreHit, "已增加", HJaddDam, "[最终伤害+", debuffPF);//攻击提示框



            }

            else
            {
                if (GameMode != 999)
                {
                    if (_damage == 0)
                    {
                        //重置累计攻击
                        if (HP == mansterData.maxHP)
                        {
                            _player.attackOnlyMansterCount = 0;
                        }
                        _player.attackOnlyMansterCount++;

                        // Mode 2 bosses react to every attack. Variant 1 gains 5 damage and loses
                        // 10 armour, down to a floor of 1. Variant 3 gains 0.1 miss up to 66;
                        // above layer 100 it also gains 25 damage and loses 0.1 speedMax, down to
                        // 1.
                        if (GameMode == 2)
                        {
                            if (GameManager.instance.SLMZTBOSSLayer == 1)
                            {
                                mansterData.damage += 5;
                                mansterData.amor -= 10;
                                if (mansterData.amor < 1)
                                {
                                    mansterData.amor = 1;
                                }
                            }
                            else if(GameManager.instance.SLMZTBOSSLayer == 3)
                            {
                                mansterData.miss += 0.1f;
                                if (mansterData.miss > 66)
                                {
                                    mansterData.miss = 66;
                                }
                                if (GameManager.instance.SLMZTLayer > 100)
                                {
                                    mansterData.damage += 25;
                                    mansterData.speedMax -= 0.1f;
                                    if(mansterData.speedMax <= 1f)
                                    {
                                        mansterData.speedMax = 1f;
                                    }
                                }
                            }
                        }

                        // Faces the player before attacking, using the same x-scale flip as the
                        // skill path.
                        if (transform.position.x > _player.transform.position.x)
                        {
                            transform.localScale = new Vector3(1, 1, 1);
                        }
                        else
                        {
                            transform.localScale = new Vector3(-1, 1, 1);
                        }




                        _player.animator.Play("Player_Attack");
                        //攻击MGR界面

                        UIManager.instance.AttackInfoTMPRePiont();


                        bool ignoreHit = false;
                        // Ignore-dodge roll; it is summed over the four equipment slots, as in the
                        // other branches.
                        if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_忽视闪避 + GameManager.instance.player.helmetAttibute.SX访问器_忽视闪避 + GameManager.instance.player.handAttibute.SX访问器_忽视闪避 + GameManager.instance.player.eyeAttibute.SX访问器_忽视闪避)
                        {
                            ignoreHit = true;
                        }


                        //闪避
                        if (UnityEngine.Random.Range(0, 100) < mansterData.miss - (_player.eyeAttibute.EquiHit + _player.weaponAttribute.EquiHit + _player.handAttibute.EquiHit + _player.helmetAttibute.EquiHit + GameManager.instance.playerSkill.MZ * 0.05f) && ignoreHit == false)
                        {
                            UnityEngine.Debug.Log(mansterData.miss.ToString() + " - " + (_player.eyeAttibute.EquiHit + _player.weaponAttribute.EquiHit + _player.handAttibute.EquiHit + _player.helmetAttibute.EquiHit + GameManager.instance.playerSkill.MZ * 0.05f).ToString());
                            // A dodged attack feeds intMZ and ends the call without damage, debuff
                            // changes or MP gain.
                            GameManager.instance.playerSkill.intMZ++;
                            UIManager.instance.attackInfoTMP.text += masterName + " 闪开了 你 的攻击!\r\n\r\n";
                            return;
                        }
                        else
                        {
                            attackRetOBJ.SetActive(true);

                        }
                        //暴击伤害
                        int cirtINT1 = 0;

                        int cirtINT = 0;

                        float isnotAmor = 0f;
                        //防御计算
                        if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_忽视防御 + GameManager.instance.player.helmetAttibute.SX访问器_忽视防御 + GameManager.instance.player.handAttibute.SX访问器_忽视防御 + GameManager.instance.player.eyeAttibute.SX访问器_忽视防御)
                        {
                            // Half of the current armour is ignored on success. Any armour already
                            // lowered by the debuff is the value halved here.
                            isnotAmor = mansterData.amor / 2;
                        }
                        int muldamage = Mathf.CeilToInt(_player.Damage - _player.Damage * ((mansterData.amor - isnotAmor) / (100f + (mansterData.amor - isnotAmor))));



                        if (UnityEngine.Random.Range(0f, 100f) < _player.Cirt)
                        {
                            // Crits feed intDL before the bonus is worked out.
                            GameManager.instance.playerSkill.intDL++;

                            float overCirt = _player.Cirt - 100f;
                            if (overCirt < 0)
                            {
                                overCirt = 0;
                            }

                            float cirtBonus = (_player.weaponAttribute.SX访问器_暴击伤害加成 + _player.helmetAttibute.SX访问器_暴击伤害加成 + _player.handAttibute.SX访问器_暴击伤害加成 + _player.eyeAttibute.SX访问器_暴击伤害加成 + GameManager.instance.playerSkill.DL * 0.2f + overCirt) / 100f;

                            cirtINT = (int)(muldamage * (0.5f + cirtBonus));
                            cirtINT1 += (int)(muldamage * cirtBonus);
                        }

                        if (debuffPFRonud > 0)
                        {
                            debuffPFRonud--;
                        }

                        // Same armour-break rule as the -1 branch: three hits, applied to
                        // mansterData.amor and restored from debuffAomr when it expires.
                        if ((Random.Range(0f, 100f) < GameManager.instance.playerSkill.PF * 0.25f + 10f) && GameManager.instance.playerSkill.PF > 0)
                        {
                            debuffPFRonud = 3;
                            if (!debuffPF)
                            {
                                GameObject PFOBJ = Instantiate(buffOBJ[0], transform.position, Quaternion.identity);
                                PFOBJ.transform.SetParent(transform);

                                debuffAomr = mansterData.amor;

                                mansterData.amor -= (mansterData.amor * (GameManager.instance.playerSkill.PF * 0.5F/100));

                            }

                            debuffPF = true;
                        }
                        if (debuffPF && debuffPFRonud <= 0)
                        {
                            debuffPF = false;
                            mansterData.amor = debuffAomr;
                            debuffPFRonud = 0;
                            GameObject destryOBJ = transform.Find("破防图标(Clone)").gameObject;
                            if (destryOBJ != null)
                            {
                                Destroy(destryOBJ);
                            }
                        }

                        //伤害计算
                        int hjdamage = 0;
                        // Base plus crit, floored at 1, before the final damage bonus.
                        if (cirtINT > 0)
                        {
                            hjdamage = muldamage + cirtINT;

                        }
                        else
                        {
                            hjdamage = muldamage;


                        }
                        if (hjdamage <= 0)
                        {
                            hjdamage = 1;
                        }




                        int HJaddDam = Mathf.CeilToInt((_player.weaponAttribute.SX访问器_最终伤害加成 + _player.helmetAttibute.SX访问器_最终伤害加成 + _player.handAttibute.SX访问器_最终伤害加成 + _player.eyeAttibute.SX访问器_最终伤害加成) / 100f * hjdamage);

                        // In mode 9, HP is replaced by the number parsed from
                        // Key.instance.SeverRetInfo's reply. The subtraction below is then applied
                        // to that value.
                        if (GameMode == 9)
                        {
                            try
                            {
                                HP = float.Parse(Key.instance.SeverRetInfo("Boss|" + (hjdamage + HJaddDam), true));
                            }
                            catch
                            {
                                return;
                            }
                        }

                        // Goes through the HP setter, so the health bar refreshes.
                        HP -= hjdamage + HJaddDam;

                        // Fires when a 0 to 100 roll exceeds MSL_AddAttack, so 30 triggers about
                        // 70% of the time. Damage grows by 1% of missing HP: maxHP 1000 at 600 HP
                        // adds 4.
                        if (mansterSkill.MSL_AddAttack != 0f)
                        {
                            if (mansterSkill.MSL_AddAttack < Random.Range(0f, 100f))
                            {
                                mansterData.damage += (mansterData.maxHP - HP) * 0.01f;
                            }

                        }

                        // A single hit at least as large as max health feeds intNY.
                        if (hjdamage + HJaddDam >= mansterData.maxHP)
                        {
                            GameManager.instance.playerSkill.intNY++;
                        }

                        //吸血效果
                        float playerHPMax = _player.HPMax;
                        int healSelf = 0;
                        if (UnityEngine.Random.Range(0f, 100f) < GameManager.instance.player.weaponAttribute.SX访问器_吸血 + GameManager.instance.player.helmetAttibute.SX访问器_吸血 + GameManager.instance.player.handAttibute.SX访问器_吸血 + GameManager.instance.player.eyeAttibute.SX访问器_吸血)
                        {
                            healSelf = Mathf.CeilToInt(UnityEngine.Random.Range((int)playerHPMax * 0.01f, (int)playerHPMax * 0.03f));
                            GameManager.instance.player.HP += healSelf;
                            UIManager.instance.ShowText(_player.transform, new Vector3(-1f, 0f), 0.2f, 1f, "+" + healSelf.ToString(), new Color(0.3147975f, 0.8018868f, 0.2382965f, 1), 0f);

                        }

                        ///战斗回蓝
                        if (!_player.DunFanBool)
                        {
                            GameManager.instance.player.MP += 1f;
                        }

                        if (!_player.DunFanBool && GameManager.instance.playerSkill.HL * 0.5f > Random.Range(0f, 100f))
                        {
                            GameManager.instance.player.MP += 1f;
                        }




                        GameManager.instance.player.PlayAudio(0);//受击音效
                        animator.Play("takeDamage");
                        //受击效果
                        if (cirtINT != 0)
                        {
                            // Red text marks a crit, white a normal hit; the number is the full
                            // total with the final bonus.
                            UIManager.instance.ShowText(this.transform, new Vector3(0.66f, -0.2f), 0.2f, 1.1f, (hjdamage + HJaddDam).ToString(), Color.red, 0f);
                        }
                        else
                        {
                            UIManager.instance.ShowText(this.transform, new Vector3(0.66f, -0.2f), 0.2f, 1.1f, (hjdamage + HJaddDam).ToString(), Color.white, 0f);
                        }

                        UIManager.instance.ShowUIInfoText("你", masterName, hjdamage + HJaddDam, muldamage, 0, cirtINT, cirtINT1, healSelf, isnotAmor, ignoreHit, "已增加", HJaddDam, "[最终伤害+", debuffPF);//攻击提示框



                    }
                    else
                    {
                        // Direct damage skips dodge, armour, crit and counters. It still goes
                        // through the HP setter and reaches the death, combo and regeneration
                        // checks below.
                        GameManager.instance.player.PlayAudio(0);//受击音效
                        UIManager.instance.ShowText(this.transform, new Vector3(0.66f, -0.2f), 0.2f, 1.1f, _damage.ToString(), Color.red, 0f);
                        HP -= _damage;
                    }

                    // Death is checked before the combo and regeneration steps. A kill at or below
                    // 8% of the player's max HP (40 of 500) feeds intCS. The Destroy in Die waits
                    // for the end of the frame, so the following lines still run.
                    if (HP <= 0f)
                    {
                        if (_player.HP <= _player.HPMax * 0.08f)
                        {
                            GameManager.instance.playerSkill.intCS++;
                        }

                        Die();
                    }

                    // Counts landed calls; every second one feeds intXJ and restarts the count.
                    lianji++;

                    if (lianji >= 2)
                    {
                        lianji = 0;
                        GameManager.instance.playerSkill.intXJ++;
                    }

                    // With MSL_AddHP percent chance, heals 10% of missing health, truncated.
                    // Example: maxHP 1000 at 400 HP heals 60.
                    if (Random.Range(0f, 100f) < mansterSkill.MSL_AddHP && mansterSkill.MSL_AddHP > 0)
                    {
                        int ThisAddHP = (int)((mansterData.maxHP - HP) * 0.1f);
                        HP += ThisAddHP;

                        UIManager.instance.ShowText(transform, new Vector3(0.75f, -1.5f), 0f, 1.1f, "回复+" + ThisAddHP.ToString(), Color.green, 0f);
                    }
                }
            }




        }
    }


}
