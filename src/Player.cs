/*
 * Drives the player character: it keeps saved base stats and derives effective HP, damage, armor,
 * crit, dodge and speed on every read from those bases, the four equipped EquiAttribute slots and
 * the skill levels in GameManager.instance.playerSkill. Movement goes one tile at a time through
 * raycasts and the Move coroutine. Interaction takes two steps: OnTriggerStay2D records what the
 * player stands on in playerTriggerTagENUM and boxDes, and a later PlayerMove call with MOVEDIC.触发
 * acts on that record. TakeDamage and TakeDamageSkill resolve hits from ordinary monsters and from
 * PK opponents (GameMode 999). Awake publishes this component as GameManager.instance.player so
 * other code can reach it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Cinemachine;
using System.Security.Cryptography;

/// <summary>
/// Needs an Animator on the same object, because Start fetches it. All four EquiAttribute slots
/// must be assigned before the HP, damage, armor, crit, dodge or speed getters run, since each of
/// those getters reads every slot.
/// </summary>
public class Player : MonoBehaviour
{
    /// <summary>
    /// Key drawn again on every Gold write. The whole-number amount is stored XORed with it, and
    /// the getter XORs with the same key. So the gold field alone does not show the amount, and
    /// gold must be read and written through Gold.
    /// </summary>
    private int curFK;

    /// <summary>
    /// 角色名称-就是玩家自定义的恶搞名字
    /// </summary>
    public string playerName;

    /// <summary>
    /// 角色名称-就是玩家自定义的恶搞名字 访问器
    /// </summary>
    public string PlayerName
    {
        set
        {
            // Splits on '=' and shows only the text before the first '=' on the name label, while
            // playerName keeps the full string: "abc=123" displays "abc". Split returns at least
            // one element, so names[0] exists even without '='. A null value fails before the
            // label changes.
            playerName = value;
            string[] names = playerName.Split('=');
            UIManager.instance.playerNameTMP.text = names[0];
        }
        get
        {
            return playerName;
        }
    }

    #region 角色属性 可保存 [带访问器]

    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本
    //若修改以下内容 记得修改保存加载脚本

    [SerializeField]
    [Header("基础属性")]
    private float hp;//巴琪

    /// <summary>
    /// 巴琪 Hp
    /// </summary>
    public float HP
    {
        get { return hp; }
        set
        {
            // Clamps into [0, HPMax], and HPMax is recomputed from base, gear and skills on each
            // write. With HPMax 180, a write of 250 stores 180 and a write of -5 stores 0. Code
            // that assigns the hp field directly, as DunFanTrue does, skips this clamp.
            hp = value;
            if (hp > HPMax)
            {
                hp = HPMax;
            }
            if (hp < 0)
            {
                hp = 0;
            }
        }
    }

    /// <summary>
    /// 魔法值 MaxMP
    /// </summary>
    [SerializeField]
    private float mpMax;

    /// <summary>
    /// 魔法值 MaxMP
    /// </summary>
    public float MPMax
    {
        set { mpMax = value; }
        // Base MP plus half a point per ML skill level plus a flat 0.5, computed on each read:
        // mpMax 10 with ML 4 gives 10 + 2 + 0.5 = 12.5.
        get { return mpMax + GameManager.instance.playerSkill.ML * 0.5f + 0.5f; }
    }

    /// <summary>
    /// 魔法值 MP
    /// </summary>
    [SerializeField]
    private float mp;

    /// <summary>
    /// 魔法值 MP
    /// </summary>
    public float MP
    {
        set
        {
            int Def = 0;
            mp = value + Def;

            // The upper clamp uses MPMax truncated to an integer. With MPMax 12.5, writing 20
            // stores 12, yet writing 12.3 keeps 12.3 because it is not above 12.5. Negative writes
            // store 0, which TakeDamage relies on when it subtracts 5 MP per shielded hit and then
            // tests for zero.
            if (mp > MPMax)
            {
                mp = (int)MPMax;
            }
            if (mp < 0)
            {
                mp = 0;
            }
        }
        get
        {
           return mp;
        }
    }

    /// <summary>
    /// 初始 最大血量
    /// </summary>
    [SerializeField]
    private float jc_hpMax;

    /// <summary>
    /// 最大血量 HPMax
    /// </summary>
    public float HPMax
    {
        get
        {
            // Every bonus scales from the base plus flat gear HP (JC_hpMax + Equi). The ND skill
            // adds ND/300 of it, the gear HP-bonus percentages add their sum as a percent, and the
            // all-attribute percentages add theirs. Example with base 100, gear 50, ND 30, a 10%
            // HP bonus and no all-attribute bonus: 100 + 15 + 50 + 15 = 180.
            float NaiD = (JC_hpMax + weaponAttribute.EquiHp + helmetAttibute.EquiHp + handAttibute.EquiHp + eyeAttibute.EquiHp) * (GameManager.instance.playerSkill.ND / 3f / 100f);
            float Equi = weaponAttribute.EquiHp + helmetAttibute.EquiHp + handAttibute.EquiHp + eyeAttibute.EquiHp;
            float Equibi = (weaponAttribute.SX访问器_血量加成 + helmetAttibute.SX访问器_血量加成 + handAttibute.SX访问器_血量加成 + eyeAttibute.SX访问器_血量加成) / 100.0f * (JC_hpMax + Equi);
            float EquiAllPlus = (JC_hpMax + Equi) * ((weaponAttribute.SX访问器_全属性 + helmetAttibute.SX访问器_全属性 + handAttibute.SX访问器_全属性 + eyeAttibute.SX访问器_全属性) / 100f);
            return JC_hpMax + NaiD + Equi + Equibi + EquiAllPlus;
        }
    }

    /// <summary>
    /// 初始 伤害
    /// </summary>
    [SerializeField]
    private float jc_damage;

    /// <summary>
    /// 伤害 Damage
    /// </summary>
    public float Damage
    {
        get
        {
            // Flat damage from the weapon, helmet, hand and eye slots is summed first. The
            // attack-bonus percentages, the NY skill at 0.5% per level and the all-attribute
            // percentages each scale base plus that flat sum.
            float Equi = weaponAttribute.EquiDamage + helmetAttibute.EquiDamage + handAttibute.EquiDamage + eyeAttibute.EquiDamage;
            float Equibi = (weaponAttribute.SX访问器_攻击加成 + helmetAttibute.SX访问器_攻击加成 + handAttibute.SX访问器_攻击加成 + eyeAttibute.SX访问器_攻击加成) / 100.0f * (JC_damage + Equi);
            // Example with base 20, flat gear 10 and NY 20: LiLiang = 30 × 0.1 = 3. With no
            // percentage gear the result is 20 + 10 + 3 = 33.
            float LiLiang = (JC_damage + Equi) * (GameManager.instance.playerSkill.NY * 0.5f / 100f);//力量
            float EquiAllPlus = (JC_damage + Equi) * ((weaponAttribute.SX访问器_全属性 + helmetAttibute.SX访问器_全属性 + handAttibute.SX访问器_全属性 + eyeAttibute.SX访问器_全属性) / 100f);
            if (DunFanBool)
            {
                return JC_damage + Equibi + Equi + LiLiang + EquiAllPlus;
            }
            else
            {
                return JC_damage + Equibi + Equi + LiLiang + EquiAllPlus;
            }
        }
    }

    /// <summary>
    /// 初始 护甲
    /// </summary>
    [SerializeField]
    private float jc_amor;

    /// <summary>
    /// 护甲 Amor
    /// </summary>
    public float Amor
    {
        get
        {
            // Armor follows the HP formula, with the ND skill at ND/500 instead of ND/300. Example
            // with base 40, gear 10 and ND 25: NaiDa = 50 × 0.05 = 2.5. With no percentage gear
            // the total is 52.5.
            float Equi = weaponAttribute.EquiAmor + helmetAttibute.EquiAmor + handAttibute.EquiAmor + eyeAttibute.EquiAmor;
            float NaiDa = (JC_amor + Equi) * (GameManager.instance.playerSkill.ND / 5f / 100f);
            float Equibi = (weaponAttribute.SX访问器_防御加成 + helmetAttibute.SX访问器_防御加成 + handAttibute.SX访问器_防御加成 + eyeAttibute.SX访问器_防御加成) / 100.0f * (JC_amor + Equi);
            float EquiAllPlus = (JC_amor + Equi) * ((weaponAttribute.SX访问器_全属性 + helmetAttibute.SX访问器_全属性 + handAttibute.SX访问器_全属性 + eyeAttibute.SX访问器_全属性) / 100f);
            if (DunFanBool)
            {
                return JC_amor + NaiDa + Equibi + Equi + EquiAllPlus;
            }
            else
            {
                return JC_amor + NaiDa + Equibi + Equi + EquiAllPlus;
            }
        }
    }

    /// <summary>
    /// 初始 暴击
    /// </summary>
    [SerializeField]
    private float jc_cirt;

    /// <summary>
    /// 暴击 Cirt
    /// </summary>
    public float Cirt
    {
        get
        {

            float Equi = weaponAttribute.EquiCirt + helmetAttibute.EquiCirt + handAttibute.EquiCirt + eyeAttibute.EquiCirt;
            //技能属性预测；
            float Skilladd = GameManager.instance.playerSkill.PF / 10f;
            // PF/10 is added as flat crit that no percentage scales. The crit-rate and
            // all-attribute percentages scale only base plus flat gear crit. Example with base 5,
            // gear 3, PF 20 and a 50% crit bonus: 5 + 2 + 4 + 3 = 14.
            float Equibi = (weaponAttribute.SX访问器_暴击率增加 + helmetAttibute.SX访问器_暴击率增加 + handAttibute.SX访问器_暴击率增加 + eyeAttibute.SX访问器_暴击率增加) / 100.0f * (JC_cirt + Equi);
            float EquiAllPlus = (JC_cirt + Equi) * ((weaponAttribute.SX访问器_全属性 + helmetAttibute.SX访问器_全属性 + handAttibute.SX访问器_全属性 + eyeAttibute.SX访问器_全属性) / 100f);
            return JC_cirt + Skilladd + Equibi + Equi + EquiAllPlus;
        }
    }

    /// <summary>
    /// 初始 闪避
    /// </summary>
    [SerializeField]
    private float jc_miss;

    /// <summary>
    /// 闪避 Miss
    /// </summary>
    public float Miss
    {
        get
        {

            // Dodge is base plus flat gear, scaled by the dodge-bonus and all-attribute
            // percentages, then capped at 66 with no lower bound. TakeDamage compares an integer
            // roll in 0-99 with it, so the cap leaves an ordinary monster at least a 34% chance to
            // land a hit.
            float Equi = weaponAttribute.EquiMiss + helmetAttibute.EquiMiss + handAttibute.EquiMiss + eyeAttibute.EquiMiss;
            float Equibi = (weaponAttribute.SX访问器_闪避加成 + helmetAttibute.SX访问器_闪避加成 + handAttibute.SX访问器_闪避加成 + eyeAttibute.SX访问器_闪避加成) / 100.0f * (Equi + JC_miss);
            float EquiAllPlus = (Equi + JC_miss) * ((weaponAttribute.SX访问器_全属性 + helmetAttibute.SX访问器_全属性 + handAttibute.SX访问器_全属性 + eyeAttibute.SX访问器_全属性) / 100f);
            float miss =  JC_miss + Equibi + Equi + EquiAllPlus;
            if(miss > 66)
            {
                miss = 66;
            }
            return miss;
        }
    }

    /// <summary>
    /// 初始 速度上限
    /// </summary>
    [SerializeField]
    private float jc_speedMax;

    /// <summary>
    /// 速度 SpeedMax
    /// </summary>
    public float SpeedMax
    {
        // Writes the same base field as JC_speedMax, while the getter returns the derived value.
        // So reading SpeedMax and writing it back folds the skill and gear parts into the base.
        set { jc_speedMax = value; }
        get
        {
            // The XJ skill gives 0.02 per level plus 0.02. This amount is included in EquiAllPlus and also
            // added again on the return line.
            float jineng = GameManager.instance.playerSkill.XJ * 0.02f + 0.02f;
            // EquiAllPlus is the all-attribute percentage applied to the whole speed sum, including the
            // skill part.
            float EquiAllPlus = (JC_speedMax + jineng + weaponAttribute.EquiSpeedMax + helmetAttibute.EquiSpeedMax + handAttibute.EquiSpeedMax + eyeAttibute.EquiSpeedMax + weaponAttribute.SX访问器_速度增加 + helmetAttibute.SX访问器_速度增加 + handAttibute.SX访问器_速度增加 + eyeAttibute.SX访问器_速度增加) * ((weaponAttribute.SX访问器_全属性 + helmetAttibute.SX访问器_全属性 + handAttibute.SX访问器_全属性 + eyeAttibute.SX访问器_全属性) / 100f);
            // Gear 速度增加 amounts are added as flat speed, not as percentages. Example with base 1,
            // XJ 4 (jineng 0.1), flat gear 0.2 and no all-attribute bonus: the result is 1.3.
            // CallSkillBow rounds this up to 2 arrows.
            return JC_speedMax + weaponAttribute.EquiSpeedMax + helmetAttibute.EquiSpeedMax + handAttibute.EquiSpeedMax + eyeAttibute.EquiSpeedMax + weaponAttribute.SX访问器_速度增加 + helmetAttibute.SX访问器_速度增加 + handAttibute.SX访问器_速度增加 + eyeAttibute.SX访问器_速度增加 + EquiAllPlus + jineng;
        }
    }

    /// <summary>
    /// 最大Exp
    /// </summary>
    [SerializeField]
    private float maxExp;

    /// <summary>
    /// 最大Exp MaxExp
    /// </summary>
    public float MaxEXP
    {
        // Experience needed for the next level. UPLevel raises it in steps that grow with its
        // size.
        set { maxExp = value; }
        get { return maxExp; }
    }

    /// <summary>
    /// Exp
    /// </summary>
    [SerializeField]
    private float exp;//EXP

    /// <summary>
    /// Exp EXP
    /// </summary>
    public float EXP
    {
        set
        {
            // Every write runs UPLevel at once, so a level-up happens at the moment experience is
            // assigned, not on a later frame.
            exp = value;
            UPLevel();
        }
        get { return exp; }
    }

    /// <summary>
    /// 等级
    /// </summary>
    [SerializeField]
    private float level;//等级

    /// <summary>
    /// 等级 Level
    /// </summary>
    public float Level
    {
        set { level = value; }
        get { return level; }
    }

    /// <summary>
    /// 金币
    /// </summary>
    [SerializeField]
    private float gold;//goldhp

    /// <summary>
    /// 金币 Gold
    /// </summary>
    public float Gold
    {
        set
        {
            // A fresh key in 0-65534 is drawn on each write, since integer Random.Range excludes
            // its upper bound. The truncated amount is stored XORed with that key. Writing 37.9
            // stores 37 ^ key, and the getter returns 37.
            curFK = Random.Range(0, 65535);
            gold = (int)value ^ curFK;

            if (gold < 0)
            {
                gold = 0;
            }
        }
        get
        {
            return (int)gold ^ curFK;
        }
    }

    /// <summary>
    /// 血瓶
    /// </summary>
    [SerializeField]
    private float hpItem;

    public float HPItem
    {
        set
        {
            // Stock is capped at 10 potions. Any write above 10 stores 10 and adds exactly 1 gold,
            // however large the overflow: 9 + 3 stores 10, gives 1 gold, and the rest is dropped.
            // The gold goes through the Gold setter, which draws a new key.
            hpItem = value;
            if (hpItem > 10)
            {
                Gold += 1;
                hpItem = 10;
                UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0f, 0.5f), 0.2f, 1f, "数量上限,转换金币+1", new Color(1f, 0.8431373f, 0f, 1f));
            }
        }
        get { return hpItem; }
    }

    /// <summary>
    /// 蓝瓶
    /// </summary>
    [SerializeField]
    private float mpItem;

    public float MPItem
    {
        set
        {
            // Same cap of 10 and one-gold conversion as HPItem, applied to the blue potion stock.
            mpItem = value;
            if (mpItem > 10)
            {
                Gold += 1;
                mpItem = 10;
                UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0f, 0.5f), 0.2f, 1f, "数量上限,转换金币+1", new Color(1f, 0.8431373f, 0f, 1f));
            }
        }
        get { return mpItem; }
    }

    /// <summary>
    /// 当前速度
    /// </summary>
    [SerializeField]
    private float speed;

    /// <summary>
    /// 当前速度 Speed
    /// </summary>
    public float Speed
    {
        set { speed = value; }
        get { return speed; }
    }

    /// <summary>
    /// 属性点
    /// </summary>
    [SerializeField]
    private int shuxindian;//属性点

    /// <summary>
    /// 属性点 ShuXinDian
    /// </summary>
    public int ShuXinDian
    {
        set
        {
            // Shows the level-up button while attribute points remain above zero and hides it at
            // zero or below. UPLevel adds points through this setter, so the button appears with
            // each level gained.
            shuxindian = value;
            if (shuxindian <= 0)
            {
                UIManager.instance.upLevelButton.SetActive(false);
            }
            else
            {
                UIManager.instance.upLevelButton.SetActive(true);
            }
        }
        get { return shuxindian; }
    }

    /// <summary>
    /// 初始 最大血量 JC_hpMax
    /// </summary>
    public float JC_hpMax
    {
        // The JC_ accessors get and set only the raw base values. HPMax, Damage, Amor, Cirt, Miss
        // and SpeedMax add gear and skill bonuses on read, so writing a derived value into one of
        // these counts those bonuses twice.
        set
        {
            jc_hpMax = value;
        }
        get
        {
            return jc_hpMax;
        }

    }

    /// <summary>
    /// 初始 伤害 JC_damage
    /// </summary>
    public float JC_damage
    {
        set
        {
            jc_damage = value;
        }
        get
        {
            return jc_damage;
        }

    }

    /// <summary>
    /// 初始 护甲 JC_amor
    /// </summary>
    public float JC_amor
    {
        set
        {
            jc_amor = value;
        }
        get
        {
            return jc_amor;
        }

    }

    /// <summary>
    /// 初始 暴击 JC_cirt
    /// </summary>
    public float JC_cirt
    {
        set
        {
            jc_cirt = value;
        }
        get
        {
            return jc_cirt;
        }

    }

    /// <summary>
    /// 初始 闪避 JC_miss
    /// </summary>
    public float JC_miss
    {
        set
        {
            jc_miss = value;
        }
        get
        {
            return jc_miss;
        }

    }

    /// <summary>
    /// 初始 速度上限 JC_speedMax
    /// </summary>
    public float JC_speedMax
    {
        set
        {
            jc_speedMax = value;
        }
        get
        {
            return jc_speedMax;
        }

    }

    public float tmpSpeed;
    public float tmpDamage;

    /// <summary>
    /// 盾防状态
    /// </summary>
    public bool dunFanBool;

    public bool DunFanBool
    {
        set
        {
            // Setting the flag runs DunFanTrue even when the value does not change. Turning shield
            // mode on again therefore cuts HP to 7.5% of HPMax again and recomputes the reflected
            // damage from current armor.
            dunFanBool = value;
            DunFanTrue(dunFanBool);
        }
        get
        {
            return dunFanBool;
        }
    }
    /// <summary>
    /// Damage reflected to an attacker while shield mode is on. DunFanTrue sets it to ceil(10% of
    /// Amor) when enabling and to 0 when disabling, and TakeDamage reads it after each shielded
    /// hit.
    /// </summary>
    public float dunFanDamage;

    #endregion

    #region 副防

    //副本用
    public Sprite NullSprite;
    public int scleteerorr;
    public int scletgerorr;
    #endregion

    #region 法球

    /// <summary>
    /// Arrow prefab that CallSkillBow instantiates once per arrow.
    /// </summary>
    public GameObject shotOBJ;
    /// <summary>
    /// Z rotation of the arrow being spawned; CallSkillBow overwrites it for each arrow.
    /// </summary>
    public float shotOBJRot;
    /// <summary>
    /// Running total of arrow damage for the latest CallSkillBow cast, reset to 0 at its start.
    /// </summary>
    public float shotDamage;
    /// <summary>
    /// MP saved as a whole number when a left step puts the player between x -16 and -15. It is
    /// written back into MP when a right step in the hall lands in the same band.
    /// </summary>
    public int tmpMP;

    //召唤的法球装备
    private int exEqui;

    public int ExEqui
    {
        set
        {
            // Changing the summoned equipment turns shield mode off through DunFanBool, which
            // restores the button colors and zeroes reflected damage. It also clears the
            // magic-shield layers through MfdCounts.
            exEqui = value;
            DunFanBool = false;
            MfdCounts = 0;
        }
        get
        {
            return exEqui;
        }
    }

    /// <summary>
    /// 魔法盾层数
    /// </summary>
    public int mfdCounts;

    public int MfdCounts
    {
        set
        {
            // Every write redraws the shield visuals through MoFaDunCount. TakeDamage lowers the
            // count by one per absorbed hit. Entering a dungeon, entering or leaving the slime
            // tower, or changing ExEqui sets it to 0.
            mfdCounts = value;
            MoFaDunCount(mfdCounts);
        }
        get
        {
            return mfdCounts;
        }
    }

    /// <summary>
    /// One object per shield layer; MoFaDunCount shows the first mfdCounts of them and hides the
    /// rest.
    /// </summary>
    public GameObject[] mfdOBJ;

    /// <summary>
    /// 魔法盾层数
    /// </summary>
    public GameObject mfd;

    /// <summary>
    /// 魔法盾层数
    /// </summary>
    public void MoFaDunCount(int _mfdcounts)
    {
        // At zero or below, the whole shield object is hidden and the per-layer objects keep
        // whatever state they had. Above zero, layers with an index below mfdCounts are shown and
        // the rest hidden. Two layers with three objects shows indices 0 and 1 and hides 2; counts
        // above the array length show them all.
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
            if (i < mfdCounts)
            {
                mfdOBJ[i].SetActive(true);
            }
            else
            {
                mfdOBJ[i].SetActive(false);
            }
        }
    }


#endregion

    #region  PK部分
    /// <summary>
    /// Hits left before the armor-break debuff ends. TakeDamage lowers it by one per PK hit and
    /// resets it to 3 when the debuff is applied or refreshed.
    /// </summary>
    private int debuffPFRonud = 0;
    /// <summary>
    /// =true临时 =false 设计中
    /// </summary>
    private bool debuffPF;
    //DebuffPF
    private float debuffAomr;
    /// <summary>
    /// Backing field for IsPKDie. It is public, so writing it directly skips the setter's animation
    /// and UI changes.
    /// </summary>
    public bool isPKDie;
    #endregion

    /// <summary>
    /// 死亡状态
    /// </summary>
    private bool isPlayerDie;

    /// <summary>
    /// 死亡状态
    /// </summary>
    public bool IsPlayerDie
    {
        set
        {
            // On death, movePanel stops receiving raycasts so movement input is ignored, then the
            // death animation plays and the death UI opens. Clearing the flag only restores input;
            // FuHuo plays the idle animation itself before clearing it.
            isPlayerDie = value;
            if (isPlayerDie)
            {
                UIManager.instance.movePanel.blocksRaycasts = false;
                this.animator.Play("Player_Die");
                UIManager.instance.ShowPlayerDieUI();
            }
            else
            {
                UIManager.instance.movePanel.blocksRaycasts = true;
            }
        }
        get
        {
            return isPlayerDie;
        }
    }
    /// <summary>
    /// PK死亡状态
    /// </summary>
    public bool IsPKDie
    {
        set
        {
            // Same input lock as IsPlayerDie, but it opens the PK defeat UI. Clearing it also
            // returns the animator to the idle animation.
            isPKDie = value;
            if (isPKDie)
            {
                UIManager.instance.movePanel.blocksRaycasts = false;
                this.animator.Play("Player_Die");
                UIManager.instance.ShowPKDIEUI(true);
            }
            else
            {
                this.animator.Play("Player_Idel");
                UIManager.instance.movePanel.blocksRaycasts = true;
            }
        }
        get
        {
            return isPKDie;
        }
    }

    /// <summary>
    /// 角色的装备数据 Roler !
    /// </summary>
    [Space(16)]
    public EquiAttribute weaponAttribute;

    /// <summary>
    /// 角色的装备数据 Roler !
    /// </summary>
    [Space(16)]
    public EquiAttribute helmetAttibute;

    /// <summary>
    /// 角色的装备数据 Roler !
    /// </summary>
    [Space(16)]
    public EquiAttribute handAttibute;

    /// <summary>
    /// 角色的装备数据 Roler:EyeSprite 预测
    /// </summary>
    [Space(16)]
    public EquiAttribute eyeAttibute;

    /// <summary>
    /// 角色的背包数据 Roler !
    /// </summary>
    [Space(16)]
    public List<EquiAttribute> bag;

    #region 角色 Roler

    /// <summary>
    /// Weapon display object; Update sets its local position and sorting order every frame from the
    /// equipped weapon kind.
    /// </summary>
    public GameObject WUQIOBJ;
    /// <summary>
    /// 地图遮罩 LayerMask !
    /// </summary>
    [Space(16)]
    public LayerMask layerMask;//地图遮罩

    /// <summary>
    /// 门遮罩 LayerMask !
    /// </summary>
    [Space(16)]
    public LayerMask doorMask;//门遮罩

    /// <summary>
    /// 怪物遮罩 LayerMask !
    /// </summary>
    [Space(16)]
    public LayerMask mansterMask;//怪物遮罩

    /// <summary>
    /// 遮挡遮罩 LayerMask !
    /// </summary>
    [Space(16)]
    public LayerMask ZDmask;

    /// <summary>
    /// 攻击动画
    /// </summary>
    public GameObject attackRetOBJ;
    /// <summary>
    /// 武器石粉
    /// </summary>
    public SpriteRenderer wpSprite;
    /// <summary>
    /// 盔甲的SPr
    /// </summary>
    public SpriteRenderer hmSprite;
    /// <summary>
    /// 左右挡的Sprite;Table:HandSprite
    /// </summary>
    public SpriteRenderer handSprite;
    /// <summary>
    /// 眼睛的Sprite;Table:EyeSprite
    /// </summary>
    public SpriteRenderer eyeSprite;

    /// <summary>
    /// 玩家自身Transform Roler
    /// </summary>
    private Transform thisTran;

    /// <summary>
    /// 玩家动画组件 Animator
    /// </summary>
    public Animator animator;

    /// <summary>
    /// 影子图层自身组件
    /// </summary>
    public CWSpriter CW;
    #endregion
    /// <summary>
    /// 人物朝向方式
    /// </summary>
    public int movelr = 0;//人物朝向

    /// <summary>
    /// 左挡的Obj
    /// </summary>
    public GameObject ZDl;
    /// <summary>
    /// 右挡Obj
    /// </summary>
    public GameObject ZDr;
    /// <summary>
    /// 左2拦
    /// </summary>
    public GameObject ZDl1;
    /// <summary>
    /// 右2挡
    /// </summary>
    public GameObject ZDr1;

    #region 角色触发器相关

    /// <summary>
    /// 音效数组
    /// </summary>
    public AudioClip[] audioClips;//音效数组

    /// <summary>
    /// Source that PlayAudio plays through. Each call swaps its clip, so a new sound cuts off the
    /// one still playing.
    /// </summary>
    public AudioSource audioSource;//音源组件

    /// <summary>
    /// 触发物 遮罩UI枚举TriggerTags
    /// </summary>
    public enum PlayerTriggerTagENUM
    {
        /// <summary>
        /// 空 marks that no interaction is pending. OnTriggerStay2D sets the other values while the
        /// player overlaps a tagged trigger, and PlayerMove with MOVEDIC.触发 acts on them.
        /// OnTriggerExit2D, or some finished actions, set 空 again.
        /// </summary>
        空 = 0,
        箱子 = 1,
        宝箱 = 2,
        NPC = 3,
        门 = 4,
        楼梯 = 5,
        地牢 = 6,
        摇摇乐 = 7,
        强化 = 8,
        洗词条 = 9,
        回血 = 10,
        史莱姆塔 = 11,
        出史莱姆塔 = 12,
        排行榜 = 13,
        塔箱子 = 14,
        玩家挑战 = 15,
        出PK场 = 16,
    }

    /// <summary>
    /// 触发物 遮罩UI枚举TriggerTags
    /// </summary>
    public PlayerTriggerTagENUM playerTriggerTagENUM = PlayerTriggerTagENUM.空;

    /// <summary>
    /// 对话盒子 TriggerBoxDec
    /// </summary>
    public GameObject boxDes = null;

    #endregion


    #region 特殊

    /// <summary>
    /// 开始游戏时候的玩家坐标
    /// </summary>
    public int gameRestIndex;

    /// <summary>
    /// 只受到玩家伤害怪物的怪物计数
    /// </summary>
    public int attackOnlyMansterCount;

    /// <summary>
    /// Fallback tile that ResetPlayerPiont moves the player to when a dungeon position is out of
    /// bounds or off an odd row.
    /// </summary>
    public Vector2 playerRestPiont;

    /// <summary>
    /// Object that CamerSet hides in the hall and shows on dungeon floors.
    /// </summary>
    public GameObject SZD;
    /// <summary>
    /// Virtual camera whose framing CamerSet adjusts; it must carry a CinemachineFramingTransposer
    /// component.
    /// </summary>
    public CinemachineVirtualCamera cnimaxun;

    public Sprite libSpriteWP;
    public Sprite libSpriteHL;
    #endregion
    private void Awake()
    {
        // Registers this component before any Start runs, so GameManager.instance must already be
        // set when this Awake executes. The transform is cached for the many position reads in
        // movement code.
        GameManager.instance.player = this;
        thisTran = transform;
    }

    // Use this for initialization
    void Start()
    {
        // queriesStartInColliders is a global Physics2D setting, so it applies to every 2D query
        // in the game. With it off, casts from the player's center ignore the player's own
        // collider, so the 0.9 and 1.9 unit casts report only neighboring colliders. The Animator
        // fetched here replaces any Inspector value, and QHReset runs two seconds later.
        Physics2D.queriesStartInColliders = false;
        animator = GetComponent<Animator>();
        lastPiont = (Vector2)thisTran.position;
        Invoke("QHReset", 2f);
    }

    /// <summary>
    /// Tile recorded around each step: before horizontal steps and floor changes, and after
    /// vertical door steps.
    /// </summary>
    public Vector2 lastPiont = new Vector2(1f, 1f);
    /// <summary>
    /// Updates the monster info panel. It casts 1.9 units in the facing direction, so the panel
    /// reports a monster up to about two tiles away. PlayerMove's 0.9-unit cast treats only an
    /// adjacent monster as a target.
    /// </summary>
    private void ChenkManster()
    {
        RaycastHit2D hitLeft = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.left, 1.9f, mansterMask);
        RaycastHit2D hitRight = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.right, 1.9f, mansterMask);
        // localScale.x of 1 means the facing a right move sets; any other scale uses the left
        // cast. The Manster component is fetched only when the hit collider's instance ID differs
        // from the cached one. A miss or an untagged hit clears the cache to ID 0 and hides the
        // panel.
        if (thisTran.localScale.x == 1)
        {
            if (hitRight.collider != null && hitRight.collider.CompareTag("manster"))
            {
                if (GameManager.instance.mansterInsInfoID != hitRight.collider.GetInstanceID())
                {
                    GameManager.instance.MansterInfo = hitRight.collider.GetComponent<Manster>();
                    GameManager.instance.mansterInsInfoID = hitRight.collider.GetInstanceID();
                }
                UIManager.instance.MansterInfoTMPShow(true);
            }
            else
            {
                GameManager.instance.MansterInfo = null;
                GameManager.instance.mansterInsInfoID = 0;
                UIManager.instance.MansterInfoTMPShow(false);
            }
        }
        else
        {
            if (hitLeft.collider != null && hitLeft.collider.CompareTag("manster"))
            {
                if (GameManager.instance.mansterInsInfoID != hitLeft.collider.GetInstanceID())
                {
                    GameManager.instance.MansterInfo = hitLeft.collider.GetComponent<Manster>();
                    GameManager.instance.mansterInsInfoID = hitLeft.collider.GetInstanceID();
                }
                UIManager.instance.MansterInfoTMPShow(true);

            }
            else
            {
                GameManager.instance.MansterInfo = null;
                GameManager.instance.mansterInsInfoID = 0;
                UIManager.instance.MansterInfoTMPShow(false);
            }
        }
    }

    /// <summary>
    /// 角色移动方法 MOVEDIC
    /// </summary>
    public void PlayerMove(MOVEDIC _moveDic)
    {
        //左移
        if (_moveDic == MOVEDIC.左)
        {
            // On the last floor with no monsters left, a press made from beyond x = 5 returns the
            // player to tile (1, 1) and skips the step. This does not apply inside the slime
            // tower.
            if (GameManager.instance.nowLevelMapLayer == GameManager.instance.nowLevelMapMaxLayer && GameManager.instance.nowLevelMapMansterCount == 0 && thisTran.position.x > 5f && GameManager.instance.IsSLMT == false)
            {
                thisTran.position = new Vector3(1f, 1f);
                return;
            }
            // Both casts reach 0.9 units, just short of the next tile. A monster hit wins over
            // ground, and with neither the player is against a wall.
            RaycastHit2D hitGround = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.left, 0.9f, layerMask);
            RaycastHit2D hitManster = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.left, 0.9f, mansterMask);
            // Facing changes before the checks, so a blocked press still turns the player left.
            thisTran.localScale = new Vector3(-1f, 1f, 1f);
            if (hitManster.collider != null)//如果怪物触发
            {
                if (hitManster.collider.CompareTag("manster"))
                {
                    // GameManager.instance.manster is the bump target, separate from MansterInfo,
                    // which ChenkManster sets. The component is fetched only when the ID changes.
                    // GameRoundChang then runs and the player does not move.
                    if (GameManager.instance.mansterInsID != hitManster.collider.GetInstanceID())
                    {
                        GameManager.instance.manster = hitManster.collider.GetComponent<Manster>();
                        GameManager.instance.mansterInsID = hitManster.collider.GetInstanceID();
                    }
                    GameManager.instance.GameRoundChang();
                }

            }
            else if (hitGround.collider != null)
            {
                // Only colliders tagged ground allow the step. lastPiont records the start tile,
                // and CW.SSSSretset runs before the run animation and the one-tile Move coroutine.
                if (hitGround.collider.CompareTag("ground"))
                {
                    lastPiont = (Vector2)thisTran.position;
                    CW.SSSSretset();
                    animator.Play("Player_Run");//开始走
                    StartCoroutine(Move(-1));
                }
            }
            else//撞墙
            {
                // With nothing ahead, the position is checked against the tower row and map bounds
                // and snapped back if it is out of place.
                TaResetPiont();
                ResetPlayerPiont();
            }
            // Runs after Move has started. If a step began, the panel uses the new facing and a
            // position already 0.16 units into that step.
            ChenkManster();
            // In the hall (layer -1, y below -199), a second Move(-1) is started. If the ground
            // branch already began a step, ButtonSC.Move is now false, so this second Move skips
            // every branch and only saves positions. If no ground was found, this call is the one
            // that walks the player. The camera is then re-framed.
            if (GameManager.instance.nowLevelMapLayer == -1 && thisTran.position.y < -199f && thisTran.position.x > -16f)//在大厅
            {
                lastPiont = (Vector2)thisTran.position;
                CW.SSSSretset();
                animator.Play("Player_Run");//开始走
                StartCoroutine(Move(-1));
                CamerSet();
            }
            // Landing between x -16 and -15 on a left step saves the current MP as a whole number
            // and opens the ShowDaoCaoRenUI panel. The right-move block restores the MP and closes
            // the panel.
            if (thisTran.position.x < -15f && thisTran.position.x > -16f)
            {
                tmpMP = (int)MP;
                UIManager.instance.ShowDaoCaoRenUI(true);
            }
        }
        //右移
        if (_moveDic == MOVEDIC.右)
        {
            // Mirrors the left move. Facing is set to scale 1, which ChenkManster and CallSkillBow
            // test for.
            if (GameManager.instance.nowLevelMapLayer == GameManager.instance.nowLevelMapMaxLayer && GameManager.instance.nowLevelMapMansterCount == 0 && thisTran.position.x > 5f && GameManager.instance.IsSLMT == false)
            {
                thisTran.position = new Vector3(1f, 1f);
                return;
            }
            RaycastHit2D hitGround = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.right, 0.9f, layerMask);
            RaycastHit2D hitManster = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.right, 0.9f, mansterMask);
            thisTran.localScale = new Vector3(1f, 1f, 1f);
            if (hitManster.collider != null)
            {
                if (hitManster.collider.CompareTag("manster"))
                {
                    if (GameManager.instance.mansterInsID != hitManster.collider.GetInstanceID())
                    {
                        GameManager.instance.manster = hitManster.collider.GetComponent<Manster>();
                        GameManager.instance.mansterInsID = hitManster.collider.GetInstanceID();
                    }
                    GameManager.instance.GameRoundChang();
                }
            }
            else if (hitGround.collider != null)
            {
                if (hitGround.collider.CompareTag("ground"))
                {
                    lastPiont = (Vector2)thisTran.position;
                    CW.SSSSretset();
                    animator.Play("Player_Run");//开始走
                    StartCoroutine(Move(1));
                }
            }
            else//撞墙
            {
                TaResetPiont();
                ResetPlayerPiont();
            }
            ChenkManster();
            // On the right, the hall branch walks while x < 89, matching the x > -16 limit on the
            // left.
            if (GameManager.instance.nowLevelMapLayer == -1 && thisTran.position.y < -199f && thisTran.position.x < 89f)//在大厅
            {
                lastPiont = (Vector2)thisTran.position;
                CW.SSSSretset();
                animator.Play("Player_Run");//开始走
                StartCoroutine(Move(1));
                CamerSet();
            }
            //大厅左边带草或者人
            if (thisTran.position.x > -16f && thisTran.position.x < -15f && thisTran.position.y < -199f)
            {
                // Replaces current MP with the whole-number value saved on the way in, clamped by
                // the MP setter to the current MPMax.
                MP = tmpMP;
                UIManager.instance.ShowDaoCaoRenUI(false);
            }
        }

        //移动到点 ON SpriteRenderer触发
        if (_moveDic == MOVEDIC.触发)
        {


            #region 下一层

            // Dungeon entrance. boxDes must still hold the trigger set by OnTriggerStay2D, because
            // its GameLevel supplies gameLevel. Shield layers are cleared and movement input is
            // blocked; this branch does not re-enable input. The floor counter starts at 0, and
            // InsMap(true) builds the map before the shadow, lastPiont and camera follow the new
            // position.
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.地牢)
            {
                MfdCounts = 0;
                UIManager.instance.movePanel.blocksRaycasts = false;
                playerTriggerTagENUM = PlayerTriggerTagENUM.空;

                GameManager.instance.nowLevelMapLayer = 0;
                GameManager.instance.gameLevel = boxDes.GetComponent<GameLevel>().level;
                GameManager.instance.ChenDate();
                MapManager.instance.InsMap(true);
                GameManager.instance.resetCountAD = 2;
                GameManager.instance.resetCountGold = 1;
                CW.transform.position = thisTran.position;
                UIManager.instance.ShowDaoCaoRenUI(false);
                lastPiont = (Vector2)thisTran.position;

                CamerSet();
                return;
            }
            #endregion
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.史莱姆塔)
            {
                // Slime tower entrance. All four wall blockers are parked away. IsSLMT makes
                // TaResetPiont apply and ResetPlayerPiont skip. The player is placed at (15, 1),
                // and that position is also saved in MapManager.
                ZheDangLR(9);
                GameManager.instance.IsSLMT = true;
                UIManager.instance.movePanel.blocksRaycasts = false;
                UIManager.instance.ShowDaoCaoRenUI(false);
                MfdCounts = 0;
                UIManager.instance.mainCanvas.animator.Play("UIanimPanel");
                thisTran.position = new Vector3(15f, 1f);
                MapManager.instance.savePlayerPiont = (Vector2)thisTran.position;
                // The tower root is instantiated at the origin, and each slime, box and item
                // spawned below is parented to it. Destroying the root therefore removes them
                // together.
                GameObject gameSLZT = Instantiate(BIGMAPshilaimu.instance.SLMGT, new Vector3(0f, 0f, 0f), Quaternion.identity);
                BIGMAPshilaimu.instance.SLMGTtran = gameSLZT.transform;
                #region 初始史莱姆造怪
                // Five slimes stand at x = 13, 12, 11, 10 and 9 (13 - i). The first four use the
                // SLM prefab with one fixed skill each: MSL_NotArmor 50, MSL_NotMiss 50,
                // MSL_NotSkill 50 and MSL_AddHP 25. The fifth, at x = 9, uses the BSSLM prefab
                // with one randomly chosen skill.
                for (int i = 0; i < 5; i++)
                {

                    if (i == 4)
                    {
                        GameObject manster = Instantiate(BIGMAPshilaimu.instance.BSSLM, new Vector3(13 - i, 1f, 0f), Quaternion.identity);
                        manster.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                        // Random.Range(0, 4) picks 0-3, one value per skill, and the skill value
                        // grows with SLMZTLayer. At layer 30 the choices give MSL_NotArmor 56,
                        // MSL_NotMiss 56, MSL_NotSkill 31 or MSL_AddHP 28.
                        int indx = Random.Range(0, 4);
                        if (indx == 0)
                        {
                            manster.GetComponent<Manster>().mansterSkill.MSL_NotArmor = 50 + GameManager.instance.SLMZTLayer / 5;
                        }
                        else if (indx == 1)
                        {
                            manster.GetComponent<Manster>().mansterSkill.MSL_NotMiss = 50 + GameManager.instance.SLMZTLayer / 5;
                        }
                        else if (indx == 2)
                        {
                            manster.GetComponent<Manster>().mansterSkill.MSL_NotSkill = 25 + GameManager.instance.SLMZTLayer / 5;
                        }
                        else if (indx == 3)
                        {
                            manster.GetComponent<Manster>().mansterSkill.MSL_AddHP = 25 + GameManager.instance.SLMZTLayer / 10;
                        }
                    }
                    else
                    {
                        GameObject manster = Instantiate(BIGMAPshilaimu.instance.SLM, new Vector3(13 - i, 1f, 0f), Quaternion.identity);
                        manster.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                        if (i == 0)
                        {
                            manster.GetComponent<Manster>().mansterSkill.MSL_NotArmor = 50f;
                        }
                        else if (i == 1)
                        {
                            manster.GetComponent<Manster>().mansterSkill.MSL_NotMiss = 50f;
                        }
                        else if (i == 2)
                        {
                            manster.GetComponent<Manster>().mansterSkill.MSL_NotSkill = 50f;
                        }
                        else if (i == 3)
                        {
                            manster.GetComponent<Manster>().mansterSkill.MSL_AddHP = 25f;
                        }
                    }
                }
                // A new tower box is spawned only when boxCount has run out, and boxCount is then
                // set to 3-9, since integer Random.Range excludes 10. Otherwise 3-9 more are added
                // to the existing count without spawning another box.
                if (BIGMAPshilaimu.instance.boxCount <= 0)
                {
                    GameObject npcbox = Instantiate(BIGMAPshilaimu.instance.SLMbox, new Vector3(7f, 1f, 0f), Quaternion.identity);
                    npcbox.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                    BIGMAPshilaimu.instance.boxCount = Random.Range(3, 10);
                }
                else
                {
                    BIGMAPshilaimu.instance.boxCount += Random.Range(3, 10);
                }
                // MapManager.items[4] is placed at x = 8 under the tower root.
                GameObject botm = Instantiate(MapManager.instance.items[4], new Vector3(8f, 1f, 0f), Quaternion.identity);
                botm.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                //晋升史莱姆之塔
                UIManager.instance.ShowLiftTipsUI("史莱姆之塔", "第 " + GameManager.instance.SLMZTLayer.ToString() + " 层");
                #endregion
                GameManager.instance.resetCountAD = 2;
                GameManager.instance.resetCountGold = 1;
                CW.transform.position = thisTran.position;
                lastPiont = (Vector2)thisTran.position;
                UIManager.instance.movePanel.blocksRaycasts = true;
                // Movement input is released here. The entry is reported through
                // Key.instance.ShuJuKuSend with "slmtIn" before the camera is re-framed.
                Key.instance.ShuJuKuSend("slmtIn", false);
                CamerSet();
                return;
            }
            // Leaving the tower empties the box counter. The player returns to the hall at (-12,
            // -200) with layer -1 and max layer 0, and the first object found with tag SLMZTOBJ is
            // destroyed. "slmtOut" is reported after the camera update.
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.出史莱姆塔)
            {
                GameManager.instance.IsSLMT = false;
                MfdCounts = 0;
                BIGMAPshilaimu.instance.boxCount = 0;
                GameManager.instance.gameLevel = 0;
                UIManager.instance.mainCanvas.animator.Play("UIanimPanel");
                GameManager.instance.player.transform.position = new Vector3(-12f, -200f, 0f);
                GameManager.instance.nowLevelMapLayer = -1;
                GameManager.instance.nowLevelMapMaxLayer = 0;
                GameManager.instance.gameLevel = 0;
                Destroy(GameObject.FindGameObjectWithTag("SLMZTOBJ"));
                CW.transform.position = thisTran.position;
                lastPiont = (Vector2)thisTran.position;

                CamerSet();
                Key.instance.ShuJuKuSend("slmtOut", false);
                return;
            }


            // The stations below open their UI and return, leaving playerTriggerTagENUM set.
            // Pressing again while still on the trigger opens the UI again.
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.摇摇乐)
            {
                GameManager.instance.lianCard.SatrComeb();
                return;
            }
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.强化)
            {
                UIManager.instance.ShowQHorXCT();
                return;
            }

            if (playerTriggerTagENUM == PlayerTriggerTagENUM.洗词条)
            {
                UIManager.instance.ShowPBUI();
                return;
            }

            if (playerTriggerTagENUM == PlayerTriggerTagENUM.回血)
            {
                UIManager.instance.ShowBuyHPItemUI();
                return;
            }
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.排行榜)
            {
                UIManager.instance.ShowPHBUI();
                return;
            }
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.玩家挑战)
            {
                UIManager.instance.ShowPKUI(true);
                return;
            }
            // This branch has no return. After CRTC moves the player to the hall, the tag still
            // reads 出PK场, so none of the later tag checks match and the door raycasts below run
            // from the new position.
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.出PK场)
            {
                CRTC();
            }
            // Opening a chest clears the tag, removes the chest's position from
            // MapManager.saveBoxPiont and destroys the chest object.
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.宝箱)
            {
                OpenBox();
                playerTriggerTagENUM = PlayerTriggerTagENUM.空;
                MapManager.instance.saveBoxPiont.Remove((Vector2)boxDes.transform.position);
                Destroy(boxDes);
                return;
            }
            // An equipment crate calls RandomEqui with its default arguments, is destroyed, and
            // opens the Box2 result UI.
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.箱子)
            {
                GameManager.instance.equiGet.RandomEqui();
                playerTriggerTagENUM = PlayerTriggerTagENUM.空;
                Destroy(boxDes);
                UIManager.instance.ShowBox2UI();
                return;
            }
            // A tower box opens only while boxCount is above 0. It is destroyed once boxCount
            // reads 0 after AllBox.OpenAllBox. The tag is cleared either way, and OnTriggerStay2D
            // sets it again on the next physics step while the player still overlaps the box.
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.塔箱子)
            {
                if (BIGMAPshilaimu.instance.boxCount > 0)
                {
                    AllBox.instance.OpenAllBox();
                    if (BIGMAPshilaimu.instance.boxCount <= 0)
                    {
                        Destroy(boxDes);
                    }
                }
                playerTriggerTagENUM = PlayerTriggerTagENUM.空;
                return;
            }
            #region 楼梯
            // BoolMoveCol starts first and locks Move for 0.65 s. The four wall blockers are sent
            // far off, clip 2 plays and InsMap(true) builds the next floor. movePanel is blocked
            // again right after BoolMoveCol blocks it, and BoolMoveCol re-enables it when its wait
            // ends.
            if (playerTriggerTagENUM == PlayerTriggerTagENUM.楼梯)
            {
                StartCoroutine(BoolMoveCol());

                ZDl.transform.position = new Vector2(-5000f, 5000f);
                ZDr.transform.position = new Vector2(-5000f, 5000f);
                ZDl1.transform.position = new Vector2(-5000f, 5000f);
                ZDr1.transform.position = new Vector2(-5000f, 5000f);
                UIManager.instance.movePanel.blocksRaycasts = false;
                GameManager.instance.player.PlayAudio(2);
                MapManager.instance.InsMap(true);
                CW.transform.position = thisTran.position;
                return;
            }
            #endregion

            #region 门
            // Reached only when no branch above returned, for example with 空. A door tagged door
            // within 0.9 units above takes priority over one below. The step covers two units,
            // which keeps the player on the odd rows that ResetPlayerPiont enforces.
            RaycastHit2D hitUp = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.up, 0.9f, doorMask);//上
            RaycastHit2D hitDown = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.down, 0.9f, doorMask);//下
            if (hitUp.collider != null)
            {
                if (hitUp.collider.CompareTag("door"))
                {

                    lastPiont = (Vector2)thisTran.position;
                    CW.SSSSretset();
                    animator.Play("Player_Run");//开始走
                    StartCoroutine(Move(2));
                }
            }
            else if (hitDown.collider != null)
            {
                if (hitDown.collider.CompareTag("door"))
                {
                    lastPiont = (Vector2)thisTran.position;
                    CW.SSSSretset();
                    animator.Play("Player_Run");//开始走
                    StartCoroutine(Move(-2));
                }
            }
            #endregion


        }



    }


    /// <summary>
    /// Leaves the PK arena. It resets PK data through GameManager, moves the player to the hall at
    /// (-1, -200) and destroys the first object tagged PKCOBJ and each PK opponent. It then
    /// re-enables SetButton, jiangliButton, BagButton, HPButton and MPButton and removes the
    /// armor-break debuff.
    /// </summary>
    public void CRTC()
    {
        GameManager.instance.RestPKData();
        UIManager.instance.mainCanvas.animator.Play("UIanimPanel");
        this.transform.position = new Vector3(-1f, -200f, 0f);
        Destroy(GameObject.FindGameObjectWithTag("PKCOBJ"));
        // Only active objects tagged manster are returned, and of these only those with GameMode
        // 999 are destroyed; ordinary monsters stay.
        GameObject[] mansters = GameObject.FindGameObjectsWithTag("manster");
        for (int i = 0; i < mansters.Length; i++)
        {
            if (mansters[i].GetComponent<Manster>().GameMode == 999)
            {
                Destroy(mansters[i]);
            }
        }
        GameManager.instance.IsPKC = false;
        UIManager.instance.SetButton.interactable = true;
        UIManager.instance.jiangliButton.interactable = true;
        UIManager.instance.BagButton.interactable = true;
        UIManager.instance.HPButton.interactable = true;
        UIManager.instance.MPButton.interactable = true;
        // The icon is found by its instantiated clone name, so the prefab spawned in TakeDamage
        // must keep the name 破防图标 for this lookup to find it.
        if (this.debuffPF)
        {
            GameObject dbuffObj = this.transform.Find("破防图标(Clone)").gameObject;
            this.debuffPF = false;
            this.debuffPFRonud = 0;
            if (dbuffObj != null)
            {
                Destroy(dbuffObj);
            }
        }
    }
    /// <summary>
    /// While _movebool is true, Move exits at once. BoolMoveCol holds it for 0.65 s during a floor
    /// change, together with blocking movePanel.
    /// </summary>
    private bool _movebool;
    IEnumerator BoolMoveCol()
    {
        UIManager.instance.movePanel.blocksRaycasts = false;
        _movebool = true;
        yield return new WaitForSeconds(0.65f);
        _movebool = false;
        UIManager.instance.movePanel.blocksRaycasts = true;

    }
    /// <summary>
    /// Time budget for one step, in seconds. Move refuses to start while it is below 1, and it
    /// drops below 1 during a step, so a Move started meanwhile exits. A step breaks off if it
    /// falls below 0 and is reset to 1 afterwards. A one-tile step takes 7 fixed steps at 0.16
    /// units each, about 0.14 s at the default 0.02 s fixed step.
    /// </summary>
    private float tmpMoveTime = 1f;
    /// <summary>
    /// 开启协程移动
    /// </summary>
    IEnumerator Move(int _movelr = 0)
    {
        // Exits without moving or saving while a floor change holds _movebool or another step is
        // still running.
        if (_movebool || tmpMoveTime < 1f)
        {
            yield break;
        }
        // ButtonSC.Move works as a shared lock: it is cleared while a step animates and set again
        // afterwards. A Move that finds it false skips every branch and only saves positions at
        // the end.
        if (_movelr == 1 && ButtonSC.Move)
        {
            ButtonSC.Move = false;
            // (int) truncates toward zero, so from x = 3.0 the target is 4. Positions are
            // therefore expected to sit on whole numbers between steps.
            Vector3 post = new Vector3((int)thisTran.position.x + 1, (int)thisTran.position.y);
            // MoveTowards advances 0.16 units per fixed step and lands exactly on the target,
            // which ends the loop. The time budget cuts the step short if it runs longer than a
            // second.
            while (thisTran.position != post)
            {
                thisTran.position = Vector2.MoveTowards(thisTran.position, post, 0.16f);
                yield return new WaitForFixedUpdate();
                tmpMoveTime -=  Time.deltaTime;
                if (tmpMoveTime < 0f)
                {
                    break;
                }
            }
            _movelr = 0;
            tmpMoveTime = 1f;
            ButtonSC.Move = true;
        }
        else if (_movelr == -1 && ButtonSC.Move)
        {
            ButtonSC.Move = false;
            Vector3 post = new Vector3((int)thisTran.position.x - 1, (int)thisTran.position.y);
            while (thisTran.position != post)
            {
                thisTran.position = Vector2.MoveTowards(thisTran.position, post, 0.16f);
                yield return new WaitForFixedUpdate();
                tmpMoveTime -= Time.deltaTime;
                if (tmpMoveTime < 0f)
                {
                    break;
                }
            }
            _movelr = 0;
            tmpMoveTime = 1f;
            ButtonSC.Move = true;
        }
        else if (_movelr == 2 && ButtonSC.Move)
        {
            ButtonSC.Move = false;
            // Before climbing, ZheDangLR(1) places wall blockers on the row two units above. After
            // arriving, lastPiont is set to the new tile, the monster panel is refreshed, and
            // ZheDangLR(3) parks the other blocker pair.
            ZheDangLR(1);
            Vector3 post = new Vector3((int)thisTran.position.x, (int)thisTran.position.y + 2);
            while (thisTran.position != post)
            {
                thisTran.position = Vector2.MoveTowards(thisTran.position, post, 0.16f);
                yield return new WaitForFixedUpdate();
                tmpMoveTime -= Time.deltaTime;
                if (tmpMoveTime < 0f)
                {
                    break;
                }
            }
            lastPiont = (Vector2)thisTran.position;
            ChenkManster();
            ZheDangLR(3);
            _movelr = 0;
            tmpMoveTime = 1f;
            ButtonSC.Move = true;
        }
        else if (_movelr == -2 && ButtonSC.Move)
        {
            ButtonSC.Move = false;
            ZheDangLR(2);

            Vector3 post = new Vector3((int)thisTran.position.x, (int)thisTran.position.y - 2);
            while (thisTran.position != post)
            {
                thisTran.position = Vector2.MoveTowards(thisTran.position, post, 0.16f);
                yield return new WaitForFixedUpdate();
                tmpMoveTime -= Time.deltaTime;
                if (tmpMoveTime < 0f)
                {
                    break;
                }
            }
            lastPiont = (Vector2)thisTran.position;
            ChenkManster();
            ZheDangLR(3);
            _movelr = 0;
            tmpMoveTime = 1f;
            ButtonSC.Move = true;
        }
        // Every Move that passes the first guard ends here. It saves the player position and the
        // positions of MapManager.saveZDOBJ, clearing the old list first.
        MapManager.instance.savePlayerPiont = (Vector2)thisTran.position;
        MapManager.instance.saveZDOBJPiont .Clear();
        for (int i = 0; i < MapManager.instance.saveZDOBJ.Length; i++)
        {
            MapManager.instance.saveZDOBJPiont .Add((Vector2)MapManager.instance.saveZDOBJ[i].transform.position);
        }
    }
    /// <summary>
    /// Inside the tower the walkable row is y = 1, so any position outside the band 0.5-1.5 snaps
    /// back to the tower start (15, 1). Outside the tower this does nothing.
    /// </summary>
    public void TaResetPiont()
    {
        if (GameManager.instance.IsSLMT)
        {
            if (transform.position.y < 0.5f || transform.position.y > 1.5f)
            {
                transform.position = new Vector3(15f, 1f);
            }
        }
    }
    /// <summary>
    /// 重置玩家位置
    /// </summary>
    public void ResetPlayerPiont()
    {
        // Does nothing before a map has been built (insSize.x is 0) or inside the tower.
        if (MapManager.instance.insSize.x == 0 || GameManager.instance.IsSLMT)
        {
            return;
        }
        if (GameManager.instance.nowLevelMapLayer == GameManager.instance.nowLevelMapMaxLayer)
        {
            // On the last floor the player is sent to (1, 1) when above y = 3, when left of x = 4
            // and above y = 1, or when beyond x = 5 after all monsters are gone.
            if (thisTran.position.y > 3f || (thisTran.position.x < 4 && 1f < thisTran.position.y) || (GameManager.instance.nowLevelMapMansterCount == 0 && thisTran.position.x > 5f))
            {
                thisTran.position = new Vector3(1f, 1f);
            }
        }
        // The bounds and row checks below apply only to floors between the hall and the last
        // floor.
        if (GameManager.instance.nowLevelMapLayer == -1 || GameManager.instance.nowLevelMapLayer == GameManager.instance.nowLevelMapMaxLayer)
        {
            return;
        }
        // Bounds keep the player at least 0.9 from the low edges and 1.9 from the high ones; with
        // insSize.x 20, x must stay within 0.9-18.1. Out of bounds, the player goes to
        // playerRestPiont, ZheDangLR(3) parks the pair not placed last, and ZheDangLR(0) places
        // blockers on the current row.
        if (thisTran.position.x > MapManager.instance.insSize.x - 1.9f ||
            thisTran.position.x < 0.9f ||
            thisTran.position.y > MapManager.instance.insSize.y - 1.9f ||
            thisTran.position.y < 0.9f)
        {
            thisTran.position = playerRestPiont;
            ZheDangLR(3);
            ZheDangLR(0);
        }
        // Walkable rows sit at odd y. When no step is animating (ButtonSC.Move is true), y = 2
        // gives 2 % 2 = 0 and is sent to playerRestPiont, while y = 3 passes.
        if (thisTran.position.y % 2f != 1f && ButtonSC.Move)
        {
            thisTran.position = playerRestPiont;
        }

    }

    /// <summary>
    /// 开箱
    /// </summary>
    public void OpenBox()
    {

        // A roll below chance gives gold or potions; otherwise the chest gives equipment. chance
        // is 10%, or 0.5% when NanD is 1.
        float roll = Random.Range(0.0f, 100.0f);
        float chance = 10.0f;
        if (GameManager.instance.NanD == 1)
        {
            chance = 0.500000f;
        }

        if (roll < chance)
        {
            ///随机获得
            if (Random.Range(0f, 100f) < 69f)
            {

                // Integer Random.Range excludes its upper bound, so on gameLevel 2 the gold is
                // 11-66. It is added through Gold, which draws a new key.
                int indxMoney = Random.Range(5 + GameManager.instance.gameLevel * 3, 55 + GameManager.instance.gameLevel * 6);
                this.Gold += indxMoney;
                UIManager.instance.PickItem("金币 + " + (indxMoney).ToString(), new Color(1f, 0.8431373f, 0f, 1f));
                UIManager.instance.ShowLiftTipsUI("开启宝箱", "获得 金币+" + indxMoney.ToString());
            }
            else
            {
                // Gives 1-3 potions. A 0-99 roll above 49 picks red (HPItem), otherwise blue
                // (MPItem), and their setters cap stock at 10.
                int indxPOT = Random.Range(1, 4);
                if (Random.Range(0, 100) > 49)
                {
                    this.HPItem += indxPOT;
                    UIManager.instance.PickItem("红药水 + " + (indxPOT).ToString(), new Color(8.627451f, 0.078431375f, 0.23529412f, 1f));
                    UIManager.instance.ShowLiftTipsUI("开启宝箱", "获得 红药水+" + indxPOT.ToString());
                }
                else
                {
                    this.MPItem += indxPOT;
                    UIManager.instance.PickItem("蓝药水 + " + (indxPOT).ToString(), new Color(0.11764706f, 0.5647059f, 1f, 1f));
                    UIManager.instance.ShowLiftTipsUI("开启宝箱", "获得 蓝药水+" + indxPOT.ToString());
                }
            }
        }
        else
        {
            int gameLevel = GameManager.instance.gameLevel;
            // Random.Range(0, 0) returns its minimum, 0, when both bounds match, so this block
            // runs on each equipment roll.
            if (Random.Range(0, 0) == 0)
            {
                // ei is a type index 0-3. qi stays 4 unless ei is 0, when it becomes 0-3. ama/bam
                // bound the level and c/d bound the quality, and both pairs go to integer
                // Random.Range, so the upper values are exclusive. gameLevel values outside 0-29
                // keep these defaults.
                int ei = Random.Range(0, 4);
                int qi = 4;
                int ama = 0;
                int bam = 8;
                int c = 1;
                int d = 6;

                // Each gameLevel block picks a rare or a common quality band. On level 0, a 10%
                // roll sets d to 6 (5% of the time) or to 3, so quality is 1-5 or 1-2. Otherwise d
                // is 2, so quality is 1 every time.
                if (gameLevel == 0)
                {
                    if (Random.Range(0f, 100f) < 10)
                    {
                        c = 1;
                        d = 2;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 3;
                        }
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 1;
                        d = 2;
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 1)
                {
                    if (Random.Range(0f, 100f) < 12)
                    {
                        c = 1;
                        d = 2;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 3;
                        }
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 1;
                        d = 2;
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 2)
                {
                    if (Random.Range(0f, 100f) < 14)
                    {
                        c = 1;
                        d = 2;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 3;
                        }
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 1;
                        d = 2;
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 3)
                {
                    if (Random.Range(0f, 100f) < 16)
                    {
                        c = 1;
                        d = 2;
                        if (Random.Range(0f, 100f) < 6f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 3;
                        }
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 1;
                        d = 2;
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 4)
                {
                    if (Random.Range(0f, 100f) < 18)
                    {
                        c = 1;
                        d = 2;
                        if (Random.Range(0f, 100f) < 6f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 3;
                        }
                        ama = 4;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 1;
                        d = 2;
                        ama = 4;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 5)
                {
                    if (Random.Range(0f, 100f) < 20)
                    {
                        c = 2;
                        d = 2;
                        if (Random.Range(0f, 100f) < 6f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 3;
                        }
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 2;
                        d = 2;
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 6)
                {
                    // From level 6 the bands widen. A 15% roll gives quality 2-5 (d 6, 10% of the
                    // time) or 2-3 (d 4), and the common case gives quality 2.
                    if (Random.Range(0f, 100f) < 15)
                    {
                        c = 2;
                        d = 3;
                        if (Random.Range(0f, 100f) < 10f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 4;
                        }
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 2;
                        d = 3;
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 7)
                {
                    if (Random.Range(0f, 100f) < 16)
                    {
                        c = 2;
                        d = 3;
                        if (Random.Range(0f, 100f) < 10f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 4;
                        }
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 2;
                        d = 3;
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 8)
                {
                    if (Random.Range(0f, 100f) < 18)
                    {
                        c = 2;
                        d = 3;
                        if (Random.Range(0f, 100f) < 10f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 4;
                        }
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 2;
                        d = 3;
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 9)
                {
                    if (Random.Range(0f, 100f) < 20)
                    {
                        c = 2;
                        d = 3;
                        if (Random.Range(0f, 100f) < 10f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 4;
                        }
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 2;
                        d = 3;
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 10)
                {
                    // Levels 10 and 11 use c 2 and d 4. Rare rolls reach quality 2-5 (d 6) or 2-4
                    // (d 5); common rolls give 2-3.
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 2;
                        d = 4;
                        if (Random.Range(0f, 100f) < 10f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 5;
                        }
                        ama = 4;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 2;
                        d = 4;
                        ama = 4;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 11)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 2;
                        d = 4;
                        if (Random.Range(0f, 100f) < 10f)
                        {
                            d = 6;
                        }
                        else
                        {
                            d = 5;
                        }
                        ama = 5;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 2;
                        d = 4;
                        ama = 5;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 12)
                {
                    // At level 12 the rare band has c 3 and d either 6 (10% of the time) or 5,
                    // giving quality 3-5 or 3-4. Common rolls also give 3-4.
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 3;
                        d = 5;
                        if (Random.Range(0f, 100f) < 10f)
                        {
                            d = 6;
                        }
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 3;
                        d = 5;
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 13)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 3;
                        d = 6;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            // Random.Range(5, 6) can only return 5, so without the 5% roll d is 5
                            // and quality is 3-4.
                            d = Random.Range(5, 6);
                        }
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 3;
                        d = 5;
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 14)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 3;
                        d = 6;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = Random.Range(5, 6);
                        }
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 3;
                        d = 5;
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 15)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 3;
                        d = 6;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = Random.Range(5, 6);
                        }
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 3;
                        d = 5;
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 16)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 3;
                        d = 6;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = Random.Range(5, 6);
                        }
                        ama = 4;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 3;
                        d = 5;
                        ama = 4;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 17)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 4;
                        d = 6;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = Random.Range(5, 6);
                        }
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 4;
                        d = 5;
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 18)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 4;
                        d = 6;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = Random.Range(5, 6);
                        }
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 4;
                        d = 5;
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 19)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 4;
                        d = 6;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = Random.Range(5, 6);
                        }
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 4;
                        d = 5;
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 20)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 4;
                        d = 6;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = Random.Range(5, 6);
                        }
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 4;
                        d = 5;
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 21)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 4;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        // From level 21 the rare branch sets c to 4, so this c >= 5 test is false
                        // and ama takes its else value.
                        if (c >= 5)
                        {
                            ama = 0;
                        }
                        else
                            ama = 4;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 4;
                        d = 5;
                        ama = 4;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 22)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 4;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        if (c >= 5)
                        {
                            ama = 0;
                        }
                        else
                            ama = 5;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 4;
                        d = 5;
                        ama = 5;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 23)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 4;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        if (c >= 5)
                        {
                            ama = 0;
                        }
                        else
                            ama = 5;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 4;
                        d = 5;
                        ama = 5;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 24)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 4;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        if (c >= 5)
                        {
                            ama = 0;
                        }
                        else
                            ama = 6;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 4;
                        d = 5;
                        ama = 6;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 25)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        // From level 25 quality starts at 5. d of 7 (5% of rare rolls) gives
                        // quality 5-6; otherwise quality is 5. ama restarts at 0 and rises with
                        // the level.
                        c = 5;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        ama = 0;
                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 5;
                        d = 5;
                        ama = 0;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 26)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 5;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 5;
                        d = 5;
                        ama = 1;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 27)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 5;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 5;
                        d = 5;
                        ama = 2;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 28)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 5;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 5;
                        d = 5;
                        ama = 3;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }
                else if (gameLevel == 29)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        c = 5;
                        if (Random.Range(0f, 100f) < 5f)
                        {
                            d = 7;
                        }
                        else
                        {
                            d = 5;
                        }
                        ama = 5;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 11;
                        }
                    }
                    else
                    {
                        c = 5;
                        d = 5;
                        ama = 5;

                        if (ei == 0)
                        {
                            qi = Random.Range(0, 4);
                        }
                        else if (ei == 1)
                        {
                            bam = 7;
                        }
                    }
                }

                // The final level cap is set here and replaces any cap chosen above. Type 0 gets
                // bam 8 (10%) or 6, type 1 gets 11 (10%) or 7, and types 2 and 3 keep 8. Type 0 on
                // level 3 with the 6 cap therefore draws a level of 3-5.
                if (ei == 0)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        bam = 8;
                    }
                    else
                    {
                        bam = 6;
                    }
                }
                else if (ei == 1)
                {
                    if (Random.Range(0f, 100f) < 10f)
                    {
                        bam = 11;
                    }
                    else
                    {
                        bam = 7;
                    }
                }
                // Logs the chosen ranges to the Unity console.
                print(" QEmax=" + d + " QEmin=" + c + " Levelmin=" + ama + " Levelmax=" + bam + " 类型=" + ei + " 武器类型=" + qi);
                // Draws quality from c to d - 1 and level from ama to bam - 1, then passes them to
                // RandomEqui with ei and qi.
                GameManager.instance.equiGet.RandomEqui(true, Random.Range(c, d), Random.Range(ama, bam), ei, qi);

            }
            UIManager.instance.ShowLiftTipsUI("开启宝箱", "获得 [装备]");
            UIManager.instance.ShowBox2UI();
        }
    }

    /// <summary>
    /// 开启摇摇乐
    /// </summary>
    public void YYBox()
    {
        // A pull costs 25 gold and adds one to GameManager.instance.YYLcount. The log line then
        // shows 100 minus that count.
        if (Gold - 25 < 0)
        {
            UIManager.instance.PickItem("需要 25 金币", new Color(1f, 0.8431373f, 0f, 1f));
            return;
        }
        Gold -= 25;
        GameManager.instance.YYLcount++;
        UIManager.instance.attackInfoTMP.text += "\r\n摇摇乐 还差 " + (100 - GameManager.instance.YYLcount).ToString() + " 次出现保底";
        UIManager.instance.ShowText(this.transform, new Vector3(0f, -1.2f), 0.2f, 1f, "金币 -25", new Color(1f, 0.8431373f, 0f, 1f));
        // The 0-100 roll decides the outcome: below 5 gives nothing, 5-15 gives gold or potions,
        // and 15 or more gives equipment. A roll of 12 reaches the middle tier, which pays 5-29
        // gold 69% of the time and potions otherwise.
        float roll = Random.Range(0.0f, 100.0f);
        if (roll < 5)
        {
            if (Random.Range(0, 100) < 50)
            {
                UIManager.instance.ShowLiftTipsUI("摇摇乐", "倒霉,啥也没有!");
            }
            else
            {
                UIManager.instance.ShowLiftTipsUI("摇摇乐", "摇了个寂寞");
            }
            return;
        }
        else if (roll < 15)
        {

            ///随机获得
            if (Random.Range(0f, 100f) < 69f)
            {

                int indxMoney = Random.Range(5, 30);
                this.Gold += indxMoney;
                UIManager.instance.PickItem("金币 + " + (indxMoney).ToString(), new Color(1f, 0.8431373f, 0f, 1f));
                UIManager.instance.ShowLiftTipsUI("摇摇乐", "获得 金币+" + indxMoney.ToString());
            }
            else
            {
                int indxPOT = Random.Range(1, 4);
                if (Random.Range(0, 100) > 49)
                {
                    this.HPItem += indxPOT;
                    UIManager.instance.PickItem("红药水 + " + (indxPOT).ToString(), new Color(8.627451f, 0.078431375f, 0.23529412f, 1f));
                    UIManager.instance.ShowLiftTipsUI("摇摇乐", "获得 红药水+" + indxPOT.ToString());
                }
                else
                {
                    this.MPItem += indxPOT;
                    UIManager.instance.PickItem("蓝药水 + " + (indxPOT).ToString(), new Color(0.11764706f, 0.5647059f, 1f, 1f));
                    UIManager.instance.ShowLiftTipsUI("摇摇乐", "获得 蓝药水+" + indxPOT.ToString());
                }
            }

        }
        else
        {
            // The remaining 85% of pulls give equipment through RandomEqui with default arguments.
            GameManager.instance.equiGet.RandomEqui();
            UIManager.instance.ShowLiftTipsUI("摇摇乐", "获得 [装备]");
            UIManager.instance.ShowBox2UI();
        }
    }

    /// <summary>
    /// AddHP 加血（跳过广告付钱版）
    /// </summary>
    public void AddHP()
    {
        // Refuses before charging when HP is already full or gold is short. Otherwise it sets HP
        // to HPMax, whatever amount was missing.
        if (HP >= HPMax)
        {
            UIManager.instance.PickItem("你不需要这个", new Color(1f, 0.8431373f, 0f, 1f));
            return;
        }

        if (Gold - 10 < 0)
        {
            UIManager.instance.PickItem("需要 10 金币", new Color(1f, 0.8431373f, 0f, 1f));
            return;
        }
        Gold -= 10;
        UIManager.instance.PickItem("生命++", new Color(0.3918275f, 0.8113208f, 0.2793699f, 1f));
        UIManager.instance.ShowText(this.transform, new Vector3(0f, -1.2f), 0.2f, 1f, "金币 -10", new Color(1f, 0.8431373f, 0f, 1f));
        HP = HPMax;
    }

    /// <summary>
    /// 区域触发检测 Collider2D TriggerCheck !
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        // Runs on each physics step while the player overlaps a trigger, so the tag, boxDes and
        // button text are rewritten continuously. With two triggers overlapped, whichever callback
        // runs last in a step decides what the interact button does.
        if (other.CompareTag("MapLevel"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.地牢;
            boxDes = other.gameObject;
            // GameLevel.level is zero-based and the button shows it plus one, so level 0 reads 关卡
            // 1.
            UIManager.instance.UseButtonTMP.text = "关卡 " + (boxDes.GetComponent<GameLevel>().level + 1).ToString();
        }
        else if (other.CompareTag("SLMZT"))
        {
            // The tower entrance also calls ZheDangLR(3) on every physics step the player stays on
            // it.
            ZheDangLR(3);
            playerTriggerTagENUM = PlayerTriggerTagENUM.史莱姆塔;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "史莱姆高塔";
        }
        else if (other.CompareTag("YYL"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.摇摇乐;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "点按十连\r\n\r\n长按自动十连";
        }
        else if (other.CompareTag("QH"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.强化;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "装备加强";
        }
        else if (other.CompareTag("XCT"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.洗词条;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "PB中心";
        }
        else if (other.CompareTag("HP"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.回血;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "恢复/药品";
        }
        else if (other.CompareTag("Box"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.宝箱;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "宝箱";
        }
        else if (other.CompareTag("xiangzi"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.箱子;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "装备箱";
        }
        else if (other.CompareTag("boxTa"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.塔箱子;
            boxDes =other.gameObject;
            UIManager.instance.UseButtonTMP.text = "装备箱";
        }
        else if (other.CompareTag("PHB"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.排行榜;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "查看排行榜";
        }
        else if (other.CompareTag("PKCRK"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.玩家挑战;
            boxDes = other.gameObject;
            UIManager.instance.UseButtonTMP.text = "玩家挑战";
        }
        else if (other.CompareTag("stairs"))
        {
            // Stairs pick their action from Stairs.nameLT and do not set boxDes, so boxDes may
            // still point at the last other trigger.
            if (other.GetComponent<Stairs>().nameLT == NameLT.出史莱姆塔)
            {
                playerTriggerTagENUM = PlayerTriggerTagENUM.出史莱姆塔;
                UIManager.instance.UseButtonTMP.text = "出去";
            }
            else if (other.GetComponent<Stairs>().nameLT == NameLT.出PK场)
            {
                playerTriggerTagENUM = PlayerTriggerTagENUM.出PK场;
                UIManager.instance.UseButtonTMP.text = "出去";
            }
            else
            {
                playerTriggerTagENUM = PlayerTriggerTagENUM.楼梯;
                UIManager.instance.UseButtonTMP.text = "下一层";
            }
        }
    }
    /// <summary>
    /// Clears the pending action when the player leaves a trigger. Leaving stairs keeps boxDes.
    /// Leaving the leaderboard trigger also calls ShowPHBUI when the leaderboard panel sits at x 0.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("MapLevel"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        else if (other.CompareTag("SLMZT"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        else if (other.CompareTag("YYL"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        else if (other.CompareTag("QH"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        else if (other.CompareTag("XCT"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        else if (other.CompareTag("HP"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        else if (other.CompareTag("PHB"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
            if(UIManager.instance.排行榜UI.anchoredPosition.x == 0)
            {
                UIManager.instance.ShowPHBUI();
            }
        }
        else if (other.CompareTag("PKCRK"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        else if (other.CompareTag("Box"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        if (other.CompareTag("xiangzi"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        if (other.CompareTag("boxTa"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            boxDes = null;
            UIManager.instance.UseButtonTMP.text = "";
        }
        if (other.CompareTag("stairs"))
        {
            playerTriggerTagENUM = PlayerTriggerTagENUM.空;
            UIManager.instance.UseButtonTMP.text = "";
        }
    }

    #region PK相关

    public void TakeDamageSkill()
    {
        // Applies a PK opponent's skill to the player, using GameManager.instance.MansterInfo, the
        // monster ChenkManster last found ahead; it must not be null. The damage depends on the
        // weapon class wqzl.
        Manster manster = GameManager.instance.MansterInfo;
        float damage = 0.0f;
        if (manster.pKData.wqzl == 1)
        {
            // Class 1 rolls between weapon damage and 85% of (damage + weapon damage) scaled by
            // ZBpz/10. With damage 40, weapon 20 and ZBpz 5, the max is 25.5, truncated to 25, so
            // the roll is 20-24.
            float maxDamage = (manster.pKData.damage + manster.pKData.wqDamage) * (manster.pKData.ZBpz / 10f) * 0.85f;
            damage = Random.Range((int)manster.pKData.wqDamage, (int)maxDamage);
        }
        else if (manster.pKData.wqzl == 0)
        {
            // Class 0 rolls 1 to damage - 1. Other classes leave damage at 0.
            damage = Random.Range(1, (int)manster.pKData.damage);
        }
        GameManager.instance.player.PlayAudio(0);

        // Classes 3 and 4 deal nothing here. Any other class applies the rolled damage, which for
        // class 2 is 0. The round passes back to attackRound in every case.
        if (manster.pKData.wqzl != 3 && manster.pKData.wqzl != 4)
        {
            animator.Play("Player_takeDamage");
            UIManager.instance.ShowText(transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, damage.ToString(), Color.white);
            UIManager.instance.attackInfoTMP.text += manster.pKData.pkName + " 迅速的对 你  造成了 " + damage.ToString() + "点伤害\r\n并且 你 来不及反应\r\n\r\n";
            this.HP -= damage;
            if (HP <= 0)
            {
                PKDie();
            }
        }
        GameManager.instance.gameRound = GameRounds.attackRound;
    }

    /// <summary>
    /// PK输
    /// </summary>
    public void PKDie()
    {
        // Sets the PK defeat state, then reports "pklost|<player name>|<opponent name>" through
        // Key.instance.SeverJCCXZ. It also logs the score loss and clears any armor-break debuff
        // and its icon.
        IsPKDie = true;
        Key.instance.SeverJCCXZ("pklost|" + GameManager.instance.player.PlayerName + "|" + GameManager.instance.pKData.pkName,false);
        UIManager.instance.attackInfoTMP.text += "\r\n\r\n你在挑战中被 <color=#748BC8>" + GameManager.instance.pKData.pkName + "</color> 打的动弹不得 积分-1\r\n\r\n";
        if (this.debuffPF)
        {
            this.debuffPF = false;
            this.debuffPFRonud = 0;
            GameObject dbuffObj = this.transform.Find("破防图标(Clone)").gameObject;
            if (dbuffObj != null)
            {
                Destroy(dbuffObj);
            }
        }

    }

    #endregion

    #region 角色会话相关

    /// <summary>
    /// 区域触发检测 Manster AttackCheck !
    /// </summary>
    public void TakeDamage(Manster _manster)
    {
        // GameMode 999 marks a PK opponent whose stats come from pKData; any other mode uses
        // mansterData and mansterSkill. The second block tests the opposite condition, so each
        // call runs exactly one of the two.
        if (_manster.GameMode == 999)
        {
            _manster.animator.Play("Player_Attack");

            // An active magic shield absorbs the whole hit and loses one layer, before any dodge
            // or damage roll.
            if (MfdCounts > 0)
            {
                //安装法球触发魔盾
                attackRetOBJ.SetActive(true);
                UIManager.instance.ShowText(transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, "抵挡", Color.green);
                MfdCounts--;
                if (MfdCounts > 0)
                {
                    UIManager.instance.attackInfoTMP.text += "你的魔盾为你抵挡了一次伤害 层数-1\r\n\r\n";
                }
                else
                {
                    UIManager.instance.attackInfoTMP.text += "你的魔盾为你抵挡了一次伤害 层数消耗完毕\r\n\r\n";
                }
                return;
            }
            // The opponent's hit streak restarts when the player is at full HP, so a hit on a
            // full-health player counts as 1.
            if (HP == HPMax)
            {
                _manster.pKData.attackOnlyPlayerCount = 0;
            }

            _manster.pKData.attackOnlyPlayerCount++;
            UIManager.instance.AttackInfoTMPRePiont();

            // The opponent's noMiss chance makes the hit unavoidable. Otherwise an integer roll
            // 0-99 below Miss minus the opponent's hit value is a dodge. With Miss 30 and hit 10,
            // rolls 0-19 dodge, a 20% chance.
            bool noMiss = false;
            if (Random.Range(0f, 100f) < _manster.pKData.noMiss)
            {
                noMiss = true;//必中
            }
            if (Random.Range(0, 100) <
                Miss - _manster.pKData.hit && !noMiss)
            {
                UIManager.instance.attackInfoTMP.text += "你闪开了 " + _manster.pKData.pkName + " 的攻击\r\n\r\n";
                return;
            }
            //未防御
            attackRetOBJ.SetActive(true);

            float cirtDamage = 0.0f;
            float isnotAmor = 0.0f;
            // Armor-break removes skillPZ/2 percent of armor; skillPZ 40 takes 20% away. isnotAmor
            // holds the removed part.
            float defAmor = Amor;
            if (debuffPF)
            {
                defAmor -= defAmor * ((_manster.pKData.skillPZ * 0.5f) / 100f);
                isnotAmor = Amor - defAmor;
            }

            // This crit roll halves the remaining armor and adds that half to the ignored part. It
            // only weakens armor; the crit bonus comes from a second, independent roll below.
            if (Random.Range(0f, 100f) < _manster.pKData.cirt)
            {
                //暴击
                defAmor = defAmor / 2;
                isnotAmor += defAmor;
            }
            // The formula is damage × 100 / (100 + effective armor), rounded up. Damage 100
            // against armor 50 gives 66.7, so 67. When the crit roll has halved armor to 25, it
            // gives 80.
            int normalAttck = Mathf.CeilToInt(_manster.pKData.damage - ((_manster.pKData.damage) * ((Amor - isnotAmor) / (100f + (Amor - isnotAmor)))));

            if (Random.Range(0, 100) < _manster.pKData.cirt)
            {
                // The player's crit resistance is the sum of gear plus HLP × 0.2, divided by 100,
                // so the 69% limit is 0.69.
                float cirtJianshang = (weaponAttribute.SX访问器_受暴击伤害 + helmetAttibute.SX访问器_受暴击伤害 + handAttibute.SX访问器_受暴击伤害 + eyeAttibute.SX访问器_受暴击伤害 + GameManager.instance.playerSkill.HLP * 0.2f) / 100f;
                if (cirtJianshang > 0.69f)
                {
                    cirtJianshang = 0.69f;
                }
                //怪物暴击因子
                float cirtFactor = _manster.pKData.addcirtDamage / 100.0f - cirtJianshang;
                // The crit bonus is normalAttck × (0.5 + addcirtDamage/100 - resistance). For
                // example, 67 with addcirtDamage 50 and resistance 0.2 gives 67 × 0.8 = 53.6. A
                // resistance above 0.5 plus addcirtDamage/100 makes the bonus negative.
                cirtDamage = normalAttck * (0.5f + cirtFactor);
            }

            float damage;
            // Only a positive crit bonus is added; a zero or negative bonus leaves the hit at
            // normalAttck.
            if (cirtDamage > 0)
            {
                damage = normalAttck + cirtDamage;
            }
            else
            {
                damage = normalAttck;
            }
            // The counter drops on each hit before a new application can reset it to 3. A debuff
            // applied on hit 1 lowers armor on hits 2, 3 and 4, and it is removed at the end of
            // hit 4 unless refreshed.
            if (debuffPFRonud > 0)
            {
                debuffPFRonud--;
            }
            // The application chance is skillPZ × 0.25 + 10 percent, only when skillPZ is above 0;
            // skillPZ 40 gives 20%. The icon prefab buffOBJ[0] is spawned as a child only when the
            // debuff was not already active, so a refresh keeps a single icon.
            if (Random.Range(0f, 100f) < _manster.pKData.skillPZ * 0.25f + 10f && _manster.pKData.skillPZ > 0)
            {
                debuffPFRonud = 3;
                if (!this.debuffPF)
                {
                    GameObject DBUFF = Instantiate(_manster.buffOBJ[0], this.transform.position, Quaternion.identity);
                    DBUFF.transform.SetParent(this.transform);
                }
                this.debuffPF = true;
            }
            if (debuffPF && debuffPFRonud <= 0)
            {
                this.debuffPF = false;
                this.debuffPFRonud = 0;
                GameObject dbuffObj = this.transform.Find("破防图标(Clone)").gameObject;
                if (dbuffObj != null)
                {
                    Destroy(dbuffObj);
                }
            }

            int lumangBonus = 0;
            float dunJianshang = 0f;
            // Shield mode costs 5 MP per hit taken. If that empties MP, the shield switches off,
            // but this hit still gets the 15% reduction and the lumangBonus of 10. Only the
            // reflected damage needs the shield to still be on.
            if (DunFanBool)
            {
                this.MP -= 5;
                if (this.MP <= 0)
                {
                    MP = 0;
                    DunFanBool = false;
                    UIManager.instance.attackInfoTMP.text += "\r\n你 <color=#FF0028>已关闭 [防御] 因为MP不足</color>\r\n";
                }
                dunJianshang = 15f;
                lumangBonus = 10;
                // Reflection lowers the opponent's pKData.hp by dunFanDamage and calls PKDIE at
                // zero or below, and this hit is still resolved afterwards.
                if (DunFanBool)
                {
                    _manster.pKData.hp -= (int)dunFanDamage;
                    if (_manster.pKData.hp <= 0)
                    {
                        _manster.PKDIE();
                    }
                    UIManager.instance.ShowText(_manster.transform, new Vector3(-0.99f, -0.2f), 0.2f, 1.1f, ((int)dunFanDamage).ToString(), Color.red);
                    UIManager.instance.attackInfoTMP.text += _manster.pKData.pkName + " 被盾牌反伤<color=#BF7113>" + dunFanDamage.ToString() + "</color>伤害\r\n";
                }
            }
            // Gear damage reduction is capped at 69, so with the shield's 15 the cut can reach
            // 84%. Damage 80 with 20% gear reduction and the shield loses ceil(28) = 28, leaving
            // 52. A result of 0 or less becomes 1.
            float jianshang = (weaponAttribute.SX访问器_减伤加成 + helmetAttibute.SX访问器_减伤加成 + handAttibute.SX访问器_减伤加成 + eyeAttibute.SX访问器_减伤加成);
            if (jianshang > 69.0f)
            {
                jianshang = 69.0f;
            }
            //减伤计算
            int Jianshanghm = Mathf.CeilToInt((jianshang + dunJianshang) / 100.0f * damage);
            damage -= Jianshanghm;
            if (damage <= 0)
            {
                damage = 1;
            }
            //怪物转职造成伤害-区分暴击框
            int mansterZZDam = Mathf.CeilToInt((_manster.pKData.zzDamage) / 100f * damage);
            // The 鲁莽 check needs CS above 0, a roll under CS × 0.5 + lumangBonus, and HP at most
            // ceil(7.5% of HPMax). When it passes, the hit is cancelled and 2-6 times its damage
            // goes back to the opponent. HPMax 200 makes the HP threshold 15, and CS 20 with the
            // shield on gives a 20% chance.
            if (GameManager.instance.playerSkill.CS > 0 && Random.Range(0f, 100f) < GameManager.instance.playerSkill.CS * 0.5f + lumangBonus && HP <= Mathf.CeilToInt(HPMax * 0.075f))
            {
                int multiple = Random.Range(2, 7);
                UIManager.instance.attackInfoTMP.text += "你 发动[鲁莽]免疫了 " + _manster.pKData.pkName + " 的 " + ((int)damage).ToString() + " 伤害,并且反击造成了" + (multiple).ToString() + "倍伤害[共<color=#BF7113>" + ((int)(damage * multiple)).ToString() + "</color>]\r\n";
                GameManager.instance.player.PlayAudio(0);
                UIManager.instance.ShowText(_manster.transform, new Vector3(-0.77f, -0.6f), 0.3f, 1.1f, (damage * multiple).ToString(), Color.red);
                UIManager.instance.ShowText(transform, new Vector3(-0.99f, 0.6f), 0.2f, 1.1f, ("<鲁莽>").ToString(), Color.green);
                _manster.pKData.hp -= damage * multiple;
                if (_manster.pKData.hp <= 0)
                {
                    _manster.PKDIE();
                }
                return;
            }

            // The player takes the reduced damage plus mansterZZDam, which is zzDamage percent of
            // it rounded up. 52 with zzDamage 10 adds ceil(5.2) = 6, for 58.
            this.HP -= damage + mansterZZDam;//受到伤害

            int mansterHpMax = (int)_manster.pKData.hpMax;

            int xaBlood = 0;
            // With chance xixue the opponent heals a random 1-3% of its max HP, rounded up.
            if (Random.Range(0, 100f) < _manster.pKData.xixue)
            {
                xaBlood = Mathf.CeilToInt(Random.Range(mansterHpMax * 0.01f, mansterHpMax * 0.03f));
                _manster.pKData.hp += xaBlood;
                UIManager.instance.ShowText(_manster.transform, new Vector3(-1f, 0f), 0.2f, 1.0f, "+" + xaBlood.ToString(), new Color(0.3147975f, 0.8018868f, 0.2382965f, 1f));
            }
            // An opponent not in its own shield mode gains 1 MP per hit, plus 1 more with chance
            // skillHL.
            if (!_manster.pKData.dunFan)
            {
                _manster.pKData.mp += 1;
            }

            if (!_manster.pKData.dunFan && _manster.pKData.skillHL > Random.Range(0.0f, 100.0f))
            {
                _manster.pKData.mp += 1;
            }
            GameManager.instance.player.PlayAudio(0);
            animator.Play("Player_takeDamage");

            // The number floats in red whenever cirtDamage is nonzero. The log line splits the
            // total into its normal, crit and zzDamage parts, plus the reduction and any
            // lifesteal.
            if (cirtDamage != 0)
            {
                UIManager.instance.ShowText(transform, new Vector3(-0.99f, -0.2f), 0.2f, 1.1f, ((int)(damage + mansterZZDam)).ToString(), Color.red);
            }
            else
            {
                UIManager.instance.ShowText(transform, new Vector3(-0.99f, -0.2f), 0.2f, 1.1f, ((int)(damage + mansterZZDam)).ToString(), Color.white);
            }

            if (xaBlood > 0)
            {
                UIManager.instance.attackInfoTMP.text += "\r\n<color=#748BC8>" + _manster.pKData.pkName + "</color> 对 你 造成" + ((int)(damage + mansterZZDam)).ToString() + " 伤害\r\n(普攻" + (normalAttck).ToString() + ",暴击<color=#BC352F>" + (int)cirtDamage + "</color>,最终伤害<color=#BF7113>" + mansterZZDam + "</color>)你减少了受到的<color=#3897B0>" + Jianshanghm + "</color>伤害,吸血[<color=#5CC06C>" + xaBlood + "</color>]\r\n";
            }
            else
            {
                UIManager.instance.attackInfoTMP.text += "\r\n<color=#748BC8>" + _manster.pKData.pkName + "</color> 对 你 造成" + ((int)(damage + mansterZZDam)).ToString() + " 伤害\r\n(普攻" + (normalAttck).ToString() + ",暴击<color=#BC352F>" + (int)cirtDamage + "</color>,最终伤害<color=#BF7113>" + mansterZZDam + "</color>)你减少了受到的<color=#3897B0>" + Jianshanghm + "</color>伤害\r\n";
            }
            // The HP setter clamps at 0, so this test catches every lethal hit.
            if (HP <= 0)
            {
                PKDie();
            }

        }
        if (_manster.GameMode != 999)
        {
            // With chance MSL_SowdSkill an ordinary monster uses a special strike that leaves the
            // player at 1 HP instead of dealing normal damage. A magic shield absorbs it by losing
            // every layer. Otherwise the shown number is HP - 1 (80 HP shows 79), and a player
            // already at 1 HP or less dies.
            if (_manster.mansterSkill.MSL_SowdSkill > Random.Range(0f, 100f))
            {
                UIManager.instance.ShowText(_manster.transform, new Vector3(0.75f, -1.5f), 0.0f, 1.1f, "<炎爆剑击>", Color.green);
                _manster.animator.Play("YBJL");
                if (MfdCounts > 0)
                {
                    //安装法球触发魔盾
                    UIManager.instance.ShowText(transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, "抵挡", Color.green);
                    MfdCounts = 0;
                    UIManager.instance.attackInfoTMP.text += "抵挡了<炎爆剑击> 消耗所有魔盾层数\r\n\r\n";
                }
                else
                {
                    UIManager.instance.attackInfoTMP.text += _manster.masterName + " 对你使用 [炎爆剑击] 你被打的奄奄一息 口吐鲜血\r\n\r\n";
                    UIManager.instance.ShowText(transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, ((int)(HP - 1)).ToString(), Color.red);
                    if (HP <= 1)
                    {
                        Die();
                    }
                    else
                    {
                        HP = 1;
                    }
                    PlayAudio(0);
                }
            }
            else
            {
                _manster.animator.Play("attack");


                // Without the special strike, a magic shield absorbs the hit and loses one layer,
                // as in the PK branch.
                if (MfdCounts > 0)
                {
                    //安装法球触发魔盾
                    attackRetOBJ.SetActive(true);
                    UIManager.instance.ShowText(transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, "抵挡", Color.green);

                    MfdCounts--;
                    if (MfdCounts > 0)
                    {
                        UIManager.instance.attackInfoTMP.text += "你的魔盾为你抵挡了一次伤害 层数-1\r\n\r\n";
                    }
                    else
                    {
                        UIManager.instance.attackInfoTMP.text += "你的魔盾为你抵挡了一次伤害 层数消耗完毕\r\n\r\n";
                    }
                    return;
                }
                UIManager.instance.AttackInfoTMPRePiont();

                // Dodge here compares the roll with Miss alone, with no hit value subtracted.
                // MSL_NotMiss is the chance to make the hit unavoidable.
                bool noMiss = false;
                if (Random.Range(0f, 100f) < _manster.mansterSkill.MSL_NotMiss)
                {
                    noMiss = true;//必中
                }
                if (Random.Range(0, 100) < Miss && !noMiss)
                {
                    UIManager.instance.attackInfoTMP.text += "你 闪开了 " + _manster.masterName + " 的攻击!\r\n\r\n";
                    return;
                }
                attackRetOBJ.SetActive(true);

                int cirtDamage = 0;
                int cirtJianshanghm = 0;
                float isnotAmor = 0.0f;
                // With chance MSL_NotArmor, half the armor is ignored for both the normal and the
                // crit part.
                if (Random.Range(0f, 100f) < _manster.mansterSkill.MSL_NotArmor)
                {
                    isnotAmor = Amor / 2.0f;
                }
                // A crit adds half the base damage, reduced by armor and then by crit resistance.
                // Resistance is capped at 69 percentage points and taken as a percent of the crit
                // part. Damage 100, armor 50 and resistance 20 give ceil(33.3) = 34, minus
                // ceil(6.8) = 7, so 27. A crit also increments playerSkill.intHLP.
                if (Random.Range(0, 100) < _manster.mansterData.cirt)
                {
                    float damageA = _manster.mansterData.damage * 0.5f;
                    GameManager.instance.playerSkill.intHLP++;
                    cirtDamage = Mathf.CeilToInt((damageA) - ((damageA) * ((Amor - isnotAmor) / (100f + (Amor - isnotAmor)))));
                    float cirtJianshang = (weaponAttribute.SX访问器_受暴击伤害 + helmetAttibute.SX访问器_受暴击伤害 + handAttibute.SX访问器_受暴击伤害 + eyeAttibute.SX访问器_受暴击伤害 + GameManager.instance.playerSkill.HLP * 0.2f);
                    if (cirtJianshang > 69.0f)
                    {
                        cirtJianshang = 69.0f;
                    }
                    cirtJianshanghm = Mathf.CeilToInt((cirtJianshang) / 100.0f * cirtDamage);
                    cirtDamage -= cirtJianshanghm;
                }
                // The normal part uses the same armor formula as the PK branch: 100 against armor
                // 50 gives 67, so a hit with the crit above totals 67 + 27 = 94.
                int normalAttck = Mathf.CeilToInt((_manster.mansterData.damage) - ((_manster.mansterData.damage) * ((Amor - isnotAmor) / (100f + (Amor - isnotAmor)))));

                int damage = normalAttck + cirtDamage;
                float jianshang = (weaponAttribute.SX访问器_减伤加成 + helmetAttibute.SX访问器_减伤加成 + handAttibute.SX访问器_减伤加成 + eyeAttibute.SX访问器_减伤加成);

                int lumangBonus = 0;
                float dunJianshang = 0f;
                // Shield cost and switch-off work as in the PK branch. Reflection goes to
                // GameManager.instance.manster, the monster cached on the last bump. It increments
                // playerSkill.intML when MansterInfo is set and its mansterIndx is not -1.
                if (DunFanBool)
                {
                    this.MP -= 5;
                    if (this.MP <= 0)
                    {
                        MP = 0;
                        DunFanBool = false;
                        UIManager.instance.attackInfoTMP.text += "\r\n<color=#FF0028>已关闭 [防御] 因为MP不足</color>\r\n";
                    }

                    dunJianshang = 15f;
                    lumangBonus = 10;
                    if (DunFanBool)
                    {
                        GameManager.instance.manster.TakeDamage(this, (int)dunFanDamage);
                        UIManager.instance.attackInfoTMP.text += _manster.masterName + "被盾牌反伤" + (dunFanDamage).ToString() + "伤害\r\n";
                        if (GameManager.instance.MansterInfo != null && GameManager.instance.MansterInfo.mansterIndx != -1)
                        {
                            GameManager.instance.playerSkill.intML++;
                        }
                    }
                }
                if (jianshang > 69.0f)
                {
                    jianshang = 69.0f;
                }
                //减伤计算
                int Jianshanghm = Mathf.CeilToInt((jianshang + dunJianshang) / 100.0f * normalAttck);
                // The reduction is taken from the normal part only: 20% of 67 is ceil(13.4) = 14,
                // so 94 becomes 80. A total of 0 or less becomes 1.
                damage -= Jianshanghm;

                if (damage <= 0)
                {
                    damage = 1;
                }
                // Same 鲁莽 check as the PK branch, with the multiplied damage dealt through
                // GameManager.instance.manster.TakeDamage.
                if (GameManager.instance.playerSkill.CS > 0 && Random.Range(0f, 100f) < GameManager.instance.playerSkill.CS * 0.5f + lumangBonus && HP <= Mathf.CeilToInt(HPMax * 0.075f))
                {
                    int multiple = Random.Range(2, 7);
                    UIManager.instance.attackInfoTMP.text += "你 发动[鲁莽]免疫了 " + _manster.masterName + " 的 " + (damage).ToString() + " 伤害,并且反击造成了" + (multiple).ToString() + "倍伤害[共" + (damage * multiple).ToString() + "]\r\n";
                    GameManager.instance.manster.TakeDamage(this, damage * multiple);
                    return;
                }
                // Each hit that lands increments playerSkill.intND. ShowUIInfoText receives every
                // part of the calculation for the battle log.
                this.HP -= damage;
                GameManager.instance.playerSkill.intND++;
                PlayAudio(0);
                if (cirtDamage != 0)
                {
                    UIManager.instance.ShowText(transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, damage.ToString(), Color.red);
                }
                else
                {
                    UIManager.instance.ShowText(transform, new Vector3(-0.66f, -0.2f), 0.2f, 1.1f, damage.ToString(), Color.white);
                }
                UIManager.instance.ShowUIInfoText(_manster.masterName, "你", damage, normalAttck, Jianshanghm, cirtDamage, cirtJianshanghm, 0, isnotAmor, noMiss, "已减少", 0, "");
                // The attacker's lianji counter is reset after a hit lands. The dodge and shield
                // paths return before reaching this line.
                _manster.lianji = 0;
                if (HP <= 0)
                {
                    Die();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 技能.滞空连射-手动释放技能
    /// </summary>
    public void CallSkillBow()
    {
        // Fires ceil(SpeedMax) arrows, so SpeedMax 2.3 fires 3. Angles alternate around 55
        // degrees: i 0 gives 55, i 1 gives 70, i 2 gives 25, i 3 gives 100 and i 4 gives -5.
        int arrowCount = Mathf.CeilToInt(SpeedMax);
        UIManager.instance.attackInfoTMP.text += "\r\n\r\n你使用滞空连射,对敌方造成伤害:";
        shotDamage = 0f;
        for (int i = 0; i < arrowCount; i++)
        {
            GameObject ins = null;
            shotOBJRot = 55 + (i * 15);
            if (i % 2 == 0)
            {
                shotOBJRot = 55 - (i * 15);
            }
            // With localScale.x of 1, the arrow spawns one unit left of the player at the positive
            // angle; otherwise it spawns one unit right with the angle mirrored. Arrows spawn 0.75
            // above the player's position.
            if (this.transform.localScale.x == 1.0f)
            {
                //左边
                ins = GameObject.Instantiate(shotOBJ, new Vector2(this.transform.position.x - 1f, this.transform.position.y + 0.75f), Quaternion.Euler(0, 0, shotOBJRot));
            }
            else
            {
                ins = GameObject.Instantiate(shotOBJ, new Vector2(this.transform.position.x + 1f, this.transform.position.y + 0.75f), Quaternion.Euler(0, 0, -shotOBJRot));
            }
            // Each arrow's damage is read right after Instantiate and appended with a dash between
            // arrows but not after the last. shotDamage sums these values for the total line.
            if (arrowCount - i == 1)
            {
                UIManager.instance.attackInfoTMP.text += ins.GetComponent<ShotOBJ>().damage.ToString();
            }
            else
            {
                UIManager.instance.attackInfoTMP.text += ins.GetComponent<ShotOBJ>().damage.ToString() + "-";
            }
            shotDamage += ins.GetComponent<ShotOBJ>().damage;
        }
        UIManager.instance.attackInfoTMP.text += "\r\n技能总伤害 [" + shotDamage.ToString() + "]\r\n\r\n";
    }

    #region 角色数据相关

    /// <summary>
    /// 解除限制
    /// </summary>
    public void ResetMoveBack()
    {
        // Gives movement input back and sets the round to attackRound.
        UIManager.instance.movePanel.blocksRaycasts = true;
        GameManager.instance.gameRound = GameRounds.attackRound;
    }
    public void CallMstTakeSkillDamage()
    {
        // Forwards to the monster held in MansterInfo, which must be set.
        GameManager.instance.MansterInfo.TakeDamageSkill();
    }
    /// <summary>
    /// 人物死亡
    /// </summary>
    private void Die()
    {
        // Dying inside the slime tower costs 10% of gold, truncated, so 255 gold loses 25.
        if (GameManager.instance. IsSLMT)
        {
            Gold -= (int)(Gold * 0.1f);
        }
        IsPlayerDie = true;
    }

    /// <summary>
    /// 进行复活
    /// </summary>
    /// <param name="_mode"></param>
    public void FuHuo(int _mode)
    {
        // Mode 0 revives in place with full HP. Any other mode also tears down the current map,
        // removes all experience and 10% of gold, and returns the player to the hall at (-5, -200)
        // on layer -1.
        if (_mode == 0)
        {
            HP = HPMax;
            this.animator.Play("Player_Idel");
            IsPlayerDie = false;
            return;
        }
        HP = HPMax;
        this.animator.Play("Player_Idel");
        MapManager.instance.DesMap(false);
        //降低金币经验
        float exp = EXP;
        // The gold loss is truncated before subtracting, so 137 gold loses 13 and keeps 124.
        // Subtracting EXP from itself leaves 0, and the UPLevel call in the EXP setter then does
        // nothing while maxExp is above 0.
        float gold = (int)(Gold * 0.1f);
        EXP -= exp;
        Gold -= gold;
        GameManager.instance.gameLevel = 0;
        UIManager.instance.attackInfoTMP.text += "你失去了 <color=#F17F7C>" + exp.ToString() + "经验 " + gold.ToString() + "金币</color>\r\n\r\n";
        GameManager.instance.nowLevelMapLayer = -1;
        GameManager.instance.nowLevelMapMaxLayer = 0;
        GameManager.instance.player.transform.position = new Vector3(-5f, -200f, 0f);
        IsPlayerDie = false;
    }

    /// <summary>
    /// 角色升级
    /// </summary>
    private void UPLevel()
    {
        // Runs from the EXP setter. Excess experience is dropped because EXP resets to 0, so one
        // write raises the level by one.
        if (exp >= maxExp)
        {
            EXP = 0;
            // The next requirement grows by 10 below 100, by 20 below 500, by 30 below 3500 and by
            // 50 above that. A requirement of 100 is not below 100, so it becomes 120.
            if (MaxEXP < 100)
            {
                MaxEXP += 10;
            }
            else if (MaxEXP < 500)
            {
                MaxEXP += 20;
            }
            else if (MaxEXP < 3500)
            {
                MaxEXP += 30;
            }
            else
            {
                MaxEXP += 50;
            }

            Level += 1;
            // A level-up heals 20% of HPMax, truncated and clamped by the HP setter. It adds one
            // attribute point, which shows the level-up button, and reports "CSJ" through
            // ShuJuKuSend.
            HP += (int)(HPMax * 0.2f);
            ShuXinDian += 1;
            UIManager.instance.ShowText(this.transform, new Vector3(0f, -1.2f), 0.2f, 1f, "升级!!!", new Color(0.8584906f, 0.4494927f, 0.6884797f, 1f));
            UIManager.instance.sxDianText.text = ShuXinDian.ToString();
            Key.instance.ShuJuKuSend("CSJ", false);
        }
    }



    #endregion

    #region 角色控制相关


    /// <summary>
    /// 人物朝向左右挡
    /// </summary>
    public void ZheDangLR(int _mode)
    {
        // Places the wall blocker objects ZDl/ZDr or ZDl1/ZDr1 next to colliders tagged wallZD.
        // Modes 1 and 2 cast 999 units left and right from two units above or below, the row a
        // door step lands on. movelr picks which pair to place and then flips, so consecutive
        // vertical steps alternate pairs.
        if (_mode == 1)//左挡
        {
            RaycastHit2D hitLeft = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 2f), Vector2.left, 999, ZDmask);
            RaycastHit2D hitRight = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 2f), Vector2.right, 999, ZDmask);
            if (movelr == 0)
            {
                if (hitLeft.collider != null && hitLeft.collider.CompareTag("wallZD"))
                {
                    // Each blocker goes half a unit outside the wall it hit, on that wall's row.
                    ZDl.transform.position = new Vector2(hitLeft.collider.transform.position.x - 0.5f, hitLeft.collider.transform.position.y);
                }

                if (hitRight.collider != null && hitRight.collider.CompareTag("wallZD"))
                {
                    ZDr.transform.position = new Vector2(hitRight.collider.transform.position.x + 0.5f, hitRight.collider.transform.position.y);
                }
                movelr = 1;
            }
            else
            {
                if (hitLeft.collider != null && hitLeft.collider.CompareTag("wallZD"))
                {
                    ZDl1.transform.position = new Vector2(hitLeft.collider.transform.position.x - 0.5f, hitLeft.collider.transform.position.y);
                }
                if (hitRight.collider != null && hitRight.collider.CompareTag("wallZD"))
                {
                    ZDr1.transform.position = new Vector2(hitRight.collider.transform.position.x + 0.5f, hitRight.collider.transform.position.y);
                }
                movelr = 0;
            }

        }
        else if (_mode == 2)//右挡
        {
            RaycastHit2D hitLeft = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 2f), Vector2.left, 999, ZDmask);
            RaycastHit2D hitRight = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 2f), Vector2.right, 999, ZDmask);
            if (movelr == 0)
            {
                if (hitLeft.collider != null && hitLeft.collider.CompareTag("wallZD"))
                {
                    ZDl.transform.position = new Vector2(hitLeft.collider.transform.position.x - 0.5f, hitLeft.collider.transform.position.y);
                }

                if (hitRight.collider != null && hitRight.collider.CompareTag("wallZD"))
                {
                    ZDr.transform.position = new Vector2(hitRight.collider.transform.position.x + 0.5f, hitRight.collider.transform.position.y);
                }
                movelr = 1;
            }
            else
            {
                if (hitLeft.collider != null && hitLeft.collider.CompareTag("wallZD"))
                {
                    ZDl1.transform.position = new Vector2(hitLeft.collider.transform.position.x - 0.5f, hitLeft.collider.transform.position.y);
                }

                if (hitRight.collider != null && hitRight.collider.CompareTag("wallZD"))
                {
                    ZDr1.transform.position = new Vector2(hitRight.collider.transform.position.x + 0.5f, hitRight.collider.transform.position.y);
                }
                movelr = 0;
            }

        }
        else if (_mode == 3)//设置自己
        {
            // Mode 3 parks the pair that was not placed last. After mode 1 with movelr 0 has
            // placed ZDl/ZDr and set movelr to 1, mode 3 moves ZDl1/ZDr1 to x ±5000.
            if (movelr == 1)
            {
                ZDl1.transform.position = new Vector2(-5000f, 0f);
                ZDr1.transform.position = new Vector2(5000f, 0f);
            }
            else
            {
                ZDl.transform.position = new Vector2(-5000f, 0f);
                ZDr.transform.position = new Vector2(5000f, 0f);
            }

        }
        else if (_mode == 9)//设置自己
        {
            // Mode 9 parks all four blockers.
            ZDl1.transform.position = new Vector2(-5000f, 0f);
            ZDr1.transform.position = new Vector2(5000f, 0f);
            ZDl.transform.position = new Vector2(-5000f, 0f);
            ZDr.transform.position = new Vector2(5000f, 0f);
        }
        else
        {
            // Any other mode, such as the 0 that ResetPlayerPiont passes, casts along the current
            // row, places ZDl/ZDr and flips movelr.
            RaycastHit2D hitLeft = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.left, 999, ZDmask);
            RaycastHit2D hitRight = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.right, 999, ZDmask);
            if (hitLeft.collider != null && hitLeft.collider.CompareTag("wallZD"))
            {
                ZDl.transform.position = new Vector2(hitLeft.collider.transform.position.x - 0.5f, hitLeft.collider.transform.position.y);
            }

            if (hitRight.collider != null && hitRight.collider.CompareTag("wallZD"))
            {
                ZDr.transform.position = new Vector2(hitRight.collider.transform.position.x + 0.5f, hitRight.collider.transform.position.y);
            }
            if (movelr == 0)
            {
                movelr = 1;
            }
            else
            {
                movelr = 0;
            }

        }

    }

    #endregion

    #region 角色音效相关

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayAudio(int _indx)
    {
        // _indx must be within audioClips. Index 0 plays on hits and index 2 on stairs.
        audioSource.clip = audioClips[_indx];
        audioSource.Play();
    }

    #endregion

    #region 角色属性变化


    /// <summary>
    /// 进入游戏重置武器属性 Roler Attr !
    /// </summary>
    public void QHReset()
    {

        // Runs once, two seconds after Start, guarded by gameRestIndex. It zeroes the weapon and
        // helmet stats, recomputes them from quality and level, then replays the saved enhancement
        // count, so the count ends where it started. The hand and eye slots are left unchanged.
        if (gameRestIndex > 0)
        {
            return;
        }
        gameRestIndex = 1;
        weaponAttribute.EquiDamage = 0f;
        weaponAttribute.EquiAmor = 0f;
        weaponAttribute.EquiCirt = 0f;
        weaponAttribute.EquiHp = 0f;
        weaponAttribute.EquiMiss = 0f;
        weaponAttribute.EquiSpeedMax = 0f;
        helmetAttibute.EquiDamage = 0f;
        helmetAttibute.EquiAmor = 0f;
        helmetAttibute.EquiCirt = 0f;
        helmetAttibute.EquiHp = 0f;
        helmetAttibute.EquiMiss = 0f;
        helmetAttibute.EquiSpeedMax = 0f;

        // The counts are saved before being zeroed; the loops below increment them back one
        // enhancement at a time.
        int qhcountsWP = (int)weaponAttribute.SX访问器_强化次数;
        int qhcountsHM = (int)helmetAttibute.SX访问器_强化次数;
        helmetAttibute.SX访问器_强化次数 = 0;
        weaponAttribute.SX访问器_强化次数 = 0;
        if (weaponAttribute.SX访问器_装备武器种类 == 1)//剑
        {
            // With quality q, level L and a random addDC between q and L + q, let B = addDC + (q ×
            // L + 1) × q. A sword (kind 1) gets damage addDC + (q × L + 1) × q × 0.5q and crit 5%
            // of B. With q 2, L 3 and addDC 4, that gives 4 + 14 = 18 damage and 0.9 crit.
            float addDC = (UnityEngine.Random.Range(weaponAttribute.SX访问器_装备品质, weaponAttribute.SX访问器_装备等级 + weaponAttribute.SX访问器_装备品质));//钢剑
            weaponAttribute.EquiDamage = addDC + (weaponAttribute.SX访问器_装备品质 * weaponAttribute.SX访问器_装备等级 + 1) * weaponAttribute.SX访问器_装备品质 * (0.5f * weaponAttribute.SX访问器_装备品质);
            weaponAttribute.EquiCirt = ((addDC + (weaponAttribute.SX访问器_装备品质 * weaponAttribute.SX访问器_装备等级 + 1) * weaponAttribute.SX访问器_装备品质)) * 0.05f;
        }
        else if (weaponAttribute.SX访问器_装备武器种类 == 3)//斧
        {
            float addDC = (UnityEngine.Random.Range(weaponAttribute.SX访问器_装备品质, weaponAttribute.SX访问器_装备等级 + weaponAttribute.SX访问器_装备品质));
            // An axe (kind 3) gets damage B × 0.395q, dodge 2% of B and HP B × 0.2q.
            weaponAttribute.EquiDamage = ((addDC + (weaponAttribute.SX访问器_装备品质 * weaponAttribute.SX访问器_装备等级 + 1) * weaponAttribute.SX访问器_装备品质)) * (0.79f * (0.5f * (weaponAttribute.SX访问器_装备品质)));
            weaponAttribute.EquiMiss = ((addDC + (weaponAttribute.SX访问器_装备品质 * weaponAttribute.SX访问器_装备等级 + 1) * weaponAttribute.SX访问器_装备品质)) * 0.02f;
            weaponAttribute.EquiHp = (addDC + (weaponAttribute.SX访问器_装备品质 * weaponAttribute.SX访问器_装备等级 + 1) * weaponAttribute.SX访问器_装备品质) * (0.2f * weaponAttribute.SX访问器_装备品质);
        }
        else if (weaponAttribute.SX访问器_装备武器种类 == 2)//弓
        {
            float addDC = (UnityEngine.Random.Range(weaponAttribute.SX访问器_装备品质, weaponAttribute.SX访问器_装备等级 + weaponAttribute.SX访问器_装备品质));
            // A bow (kind 2) gets damage B × 0.387q, crit 5% of B and speed 1% of B. Other weapon
            // kinds keep the zeroed stats.
            weaponAttribute.EquiDamage = ((addDC + (weaponAttribute.SX访问器_装备品质 * weaponAttribute.SX访问器_装备等级 + 1) * weaponAttribute.SX访问器_装备品质)) * (0.86f * (0.45f * (weaponAttribute.SX访问器_装备品质)));
            weaponAttribute.EquiCirt = ((addDC + (weaponAttribute.SX访问器_装备品质 * weaponAttribute.SX访问器_装备等级 + 1) * weaponAttribute.SX访问器_装备品质)) * 0.05f;
            weaponAttribute.EquiSpeedMax = ((addDC + (weaponAttribute.SX访问器_装备品质 * weaponAttribute.SX访问器_装备等级 + 1) * weaponAttribute.SX访问器_装备品质)) * 0.01f;
        }

        // A helmet (kind 0) gets HP of 1.5B, raised by 22.3% per quality point, plus armor B ×
        // 0.1q, speed 0.35% of B and dodge 5% of B.
        if (helmetAttibute.SX访问器_装备武器种类 == 0)//头盔
        {
            float addDC = (UnityEngine.Random.Range(helmetAttibute.SX访问器_装备品质, helmetAttibute.SX访问器_装备等级 + helmetAttibute.SX访问器_装备品质));
            helmetAttibute.EquiHp = (addDC + (helmetAttibute.SX访问器_装备品质 * helmetAttibute.SX访问器_装备等级 + 1) * helmetAttibute.SX访问器_装备品质) * 1.5f;
            helmetAttibute.EquiHp += helmetAttibute.EquiHp * (helmetAttibute.SX访问器_装备品质 * 0.223f);
            helmetAttibute.EquiAmor = ((addDC + (helmetAttibute.SX访问器_装备品质 * helmetAttibute.SX访问器_装备等级 + 1) * helmetAttibute.SX访问器_装备品质)) * (0.1f * helmetAttibute.SX访问器_装备品质);
            helmetAttibute.EquiSpeedMax = ((addDC + (helmetAttibute.SX访问器_装备品质 * helmetAttibute.SX访问器_装备等级 + 1) * helmetAttibute.SX访问器_装备品质)) * 0.0035f;
            helmetAttibute.EquiMiss = ((addDC + (helmetAttibute.SX访问器_装备品质 * helmetAttibute.SX访问器_装备等级 + 1) * helmetAttibute.SX访问器_装备品质)) * 0.05f;
        }

        for (int a = 0; a < qhcountsWP; a++)//武器
        {
            if (weaponAttribute.SX访问器_装备武器种类 == 1)//剑
            {
                // Each replayed sword enhancement multiplies damage and crit by 1 + rate. The rate
                // is 0.01 + q × 0.0027 up to quality 3 and 0.01 + (q - 2) × 0.003 above. Quality 2
                // gives 1.54% per step, so 5 steps raise damage by about 7.9%.
                if (weaponAttribute.SX访问器_装备品质 > 3)
                {
                    weaponAttribute.EquiDamage += weaponAttribute.EquiDamage * (0.01f + (weaponAttribute.SX访问器_装备品质 - 2) * 0.003f);
                    weaponAttribute.EquiCirt += weaponAttribute.EquiCirt * (0.01f + (weaponAttribute.SX访问器_装备品质 - 2) * 0.003f);
                }
                else
                {
                    weaponAttribute.EquiDamage += weaponAttribute.EquiDamage * (0.01f + weaponAttribute.SX访问器_装备品质 * 0.0027f);
                    weaponAttribute.EquiCirt += weaponAttribute.EquiCirt * (0.01f + weaponAttribute.SX访问器_装备品质 * 0.0027f);
                }
            }
            else if (weaponAttribute.SX访问器_装备武器种类 == 2)//弓
            {

                // Bows scale damage, crit and speed using 0.0025 per quality point up to quality 3
                // and 0.0027 per (q - 2) above.
                if (weaponAttribute.SX访问器_装备品质 > 3)
                {
                    weaponAttribute.EquiDamage += weaponAttribute.EquiDamage * (0.01f + (weaponAttribute.SX访问器_装备品质 - 2) * 0.0027f);
                    weaponAttribute.EquiCirt += weaponAttribute.EquiCirt * (0.01f + (weaponAttribute.SX访问器_装备品质 - 2) * 0.0027f);
                    weaponAttribute.EquiSpeedMax += weaponAttribute.EquiSpeedMax * (0.01f + (weaponAttribute.SX访问器_装备品质 - 2) * 0.0027f);
                }
                else
                {
                    weaponAttribute.EquiDamage += weaponAttribute.EquiDamage * (0.01f + weaponAttribute.SX访问器_装备品质 * 0.0025f);
                    weaponAttribute.EquiCirt += weaponAttribute.EquiCirt * (0.01f + weaponAttribute.SX访问器_装备品质 * 0.0025f);
                    weaponAttribute.EquiSpeedMax += weaponAttribute.EquiSpeedMax * (0.01f + weaponAttribute.SX访问器_装备品质 * 0.0025f);
                }

            }
            else if (weaponAttribute.SX访问器_装备武器种类 == 3)//斧
            {
                // Axes scale damage, HP and dodge using 0.002 per quality point up to quality 3
                // and 0.0023 per (q - 2) above.
                if (weaponAttribute.SX访问器_装备品质 > 3)
                {
                    weaponAttribute.EquiDamage += weaponAttribute.EquiDamage * (0.01f + (weaponAttribute.SX访问器_装备品质 - 2) * 0.0023f);
                    weaponAttribute.EquiHp += weaponAttribute.EquiHp * (0.01f + (weaponAttribute.SX访问器_装备品质 - 2) * 0.0023f);
                    weaponAttribute.EquiMiss += weaponAttribute.EquiMiss * (0.01f + (weaponAttribute.SX访问器_装备品质 - 2) * 0.0023f);
                }
                else
                {
                    weaponAttribute.EquiDamage += weaponAttribute.EquiDamage * (0.01f + weaponAttribute.SX访问器_装备品质 * 0.002f);
                    weaponAttribute.EquiHp += weaponAttribute.EquiHp * (0.01f + weaponAttribute.SX访问器_装备品质 * 0.002f);
                    weaponAttribute.EquiMiss += weaponAttribute.EquiMiss * (0.01f + weaponAttribute.SX访问器_装备品质 * 0.002f);
                }
            }
            weaponAttribute.SX访问器_强化次数++;
        }

        // Helmet enhancements raise armor, HP, dodge and speed at 0.002 per point, counted from q
        // up to quality 3 and from q - 2 above.
        for (int a = 0; a < qhcountsHM; a++)//防具
        {
            if (helmetAttibute.SX访问器_装备品质 > 3)
            {
                helmetAttibute.EquiAmor += helmetAttibute.EquiAmor * (0.01f + (helmetAttibute.SX访问器_装备品质 - 2) * 0.002f);
                helmetAttibute.EquiHp += helmetAttibute.EquiHp * (0.01f + (helmetAttibute.SX访问器_装备品质 - 2) * 0.002f);
                helmetAttibute.EquiMiss += helmetAttibute.EquiMiss * (0.01f + (helmetAttibute.SX访问器_装备品质 - 2) * 0.002f);
                helmetAttibute.EquiSpeedMax += helmetAttibute.EquiSpeedMax * (0.01f + (helmetAttibute.SX访问器_装备品质 - 2) * 0.002f);
            }
            else
            {
                helmetAttibute.EquiAmor += helmetAttibute.EquiAmor * (0.01f + helmetAttibute.SX访问器_装备品质 * 0.002f);
                helmetAttibute.EquiHp += helmetAttibute.EquiHp * (0.01f + helmetAttibute.SX访问器_装备品质 * 0.002f);
                helmetAttibute.EquiMiss += helmetAttibute.EquiMiss * (0.01f + helmetAttibute.SX访问器_装备品质 * 0.002f);
                helmetAttibute.EquiSpeedMax += helmetAttibute.EquiSpeedMax * (0.01f + helmetAttibute.SX访问器_装备品质 * 0.002f);
            }
            helmetAttibute.SX访问器_强化次数++;
        }
    }
    #endregion

    #region 图鉴设置


    /// <summary>
    /// 解锁图鉴信息
    /// </summary>
    public void LibTrue(int _indx)
    {
    }
    /// <summary>
    /// 更新ui图鉴
    /// </summary>
    public void UpdateEqui()
    {
        // Copies each slot's equiSprite onto its renderer; it is needed after equipment changes so
        // the character's look matches the slots.
        wpSprite.sprite = weaponAttribute.equiSprite;
        hmSprite.sprite = helmetAttibute.equiSprite;
        handSprite.sprite = handAttibute.equiSprite;
        eyeSprite.sprite = eyeAttibute.equiSprite;
    }
    #endregion

    #region 盾牌辅助方法


    /// <summary>
    /// 盾防状态设置
    /// </summary>
    public void DunFanTrue(bool _bool)
    {
        if (_bool)
        {
            // Turning the shield on lowers hp to floor(7.5% of HPMax) when HP is at or above that:
            // HPMax 200 gives 15, so 120 HP drops to 15. It writes the hp field directly.
            // Reflected damage becomes ceil(10% of Amor), so armor 37 gives 4.
            if (hp >= HPMax * 0.075f)
            {
                hp = Mathf.FloorToInt(HPMax * 0.075f);
            }
            dunFanDamage = Mathf.CeilToInt(Amor * 0.1f);
            UIManager.instance.技能按钮Image.color = new Color(0.09055714f, 0.5188679f, 0.1541504f, 1f);
            UIManager.instance.技能按钮背景Image.color = new Color(0.09055714f, 0.5188679f, 0.1541504f, 1f);
            wpSprite.color = Color.red;
        }
        else
        {
            // Turning the shield off zeroes reflection and restores the skill button colors and
            // the white weapon tint.
            dunFanDamage = 0f;
            UIManager.instance.技能按钮Image.color = new Color(0.3608491f, 0.4000809f, 0.5f, 1f);
            UIManager.instance.技能按钮背景Image.color = new Color(0.3608491f, 0.4000809f, 0.5f, 1f);
            wpSprite.color = Color.white;
        }
    }
    #endregion

    #region 镜头设置

    /// <summary>
    /// 根据玩家所在位置调整镜头 _mode=0 自动 _mode=1 切换远近
    /// </summary>
    public void CamerSet(int _mode = 0)
    {
        // The virtual camera must carry a CinemachineFramingTransposer. The hall is layer -1 below
        // y -199.
        CinemachineFramingTransposer framing = cnimaxun.GetCinemachineComponent<CinemachineFramingTransposer>();
        bool inHall = GameManager.instance.nowLevelMapLayer == -1 && thisTran.position.y < -199f;
        if (_mode == 0)
        {
            if (inHall)
            {
                SZD.gameObject.SetActive(false);
            }
            // Mode 0: in the hall at x -8 or less, the camera pulls back to distance 12 with
            // screen Y -0.4. On a dungeon floor only SZD is shown and framing stays as it is.
            // Elsewhere the camera uses distance 10 and screen Y -0.5.
            if (inHall && thisTran.position.x <= -8f)
            {
                framing.m_CameraDistance = 12f;
                framing.m_ScreenY = -0.4f;
            }
            else if (GameManager.instance.nowLevelMapLayer != -1 && thisTran.position.y > -199f)
            {
                SZD.gameObject.SetActive(true);
            }
            else
            {
                framing.m_CameraDistance = 10f;
                framing.m_ScreenY = -0.5f;
            }
        }
        else if (_mode == 1)
        {
            // Mode 1 toggles zoom. From either far setting (10 or 12) it moves in to 5.5;
            // otherwise it returns to the far setting for the current spot. The exact comparison
            // works because this method sets distance only to these literals.
            if (framing.m_CameraDistance == 10f || framing.m_CameraDistance == 12f)
            {
                framing.m_ScreenY = -0.35f;
                framing.m_CameraDistance = 5.5f;
            }
            else if (inHall && thisTran.position.x <= -8f)
            {
                framing.m_CameraDistance = 12f;
                framing.m_ScreenY = -0.4f;
            }
            else
            {
                framing.m_ScreenY = -0.5f;
                framing.m_CameraDistance = 10f;
            }
        }
    }
    #endregion

    #region 装备属性重置

    /// <summary>
    /// 按品质和等级重算武器属性
    /// </summary>
    public void RestPlayerItem(EquiAttribute _equi)
    {
        // Handles only items with equipment kind 0 and weapon kind 0; other items are left
        // untouched.
        if (_equi.SX访问器_装备种类 == 0 && _equi.SX访问器_装备武器种类 == 0)
        {
            if (_equi.SX访问器_装备品质 != 6)
            {
                float[] baseValues = new float[] { 8f, 17f, 26f, 35f, 44f };
                // Quality must be 1-6, and qualities 1-5 index baseValues. total = (q + 1) × L +
                // base, so quality 3 at level 10 gives 4 × 10 + 26 = 66. Random.Range(1f, 1f)
                // returns 1, so damage equals total. Crit is 7.2%-8.8% of it, 4.75-5.81 here.
                float total = (_equi.SX访问器_装备品质 - 1 + 2) * _equi.SX访问器_装备等级 + baseValues[_equi.SX访问器_装备品质 - 1];
                _equi.EquiDamage = total * Random.Range(1f, 1f);
                _equi.EquiCirt = total * Random.Range(0.072f, 0.088f);
            }
            else
            {
                // Quality 6 uses fixed values at any level.
                _equi.EquiDamage = 140f;
                _equi.EquiCirt = 11.2f;
            }
        }
    }
    #endregion

    #region 图标更新

    private void Update()
    {
        // Weapon kind 4 is drawn at local (1, 1, 1), with sorting order -189 when S_wg is above 0
        // and 189 otherwise. Every other kind stays at -189. GetComponent runs on each frame.
        if (weaponAttribute.SX访问器_装备武器种类 == 4)
        {
            WUQIOBJ.transform.localPosition = new Vector3(1f, 1f, 1f);
            if (weaponAttribute.S_wg > 0)
            {
                WUQIOBJ.GetComponent<SpriteRenderer>().sortingOrder = -189;
            }
            else
            {
                WUQIOBJ.GetComponent<SpriteRenderer>().sortingOrder = 189;

            }
        }
        else
        {
            WUQIOBJ.GetComponent<SpriteRenderer>().sortingOrder = -189;
        }
        // Held A and D call PlayerMove on every frame. Move's guards let only one step run at a
        // time, so holding a key walks tile by tile.
        if (Input.GetKey(KeyCode.A))
        {
            PlayerMove(MOVEDIC.左);
        }
        if (Input.GetKey(KeyCode.D))
        {
            PlayerMove(MOVEDIC.右);
        }
        if (Input.GetKey(KeyCode.S))
        {
            PlayerMove(MOVEDIC.上下);
        }
    }
    #endregion
}
