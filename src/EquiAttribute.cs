/*
 * Holds one piece of equipment's data as a plain serializable class: base stats, affix bonuses,
 * enhancement values, quality, type and level codes, display strings, and a sale price. The fields
 * are private but marked for serialization, so Unity stores them and shows them in the inspector.
 * The paired properties pass values straight through without checks.
 */
using UnityEngine;

/// <summary>
/// Lets Unity save instances inside components or assets and show them as nested inspector entries.
/// </summary>
[System.Serializable]
public class EquiAttribute
{
    public Sprite equiSprite;
    //装备属性
    [SerializeField]
    int equiQuality;
    [SerializeField]
    int equiSpecies;
    [SerializeField]
    int equiLevel;
    [SerializeField]
    int equiWpSpecies;
    /// <summary>
    /// Shown in the inspector as multi-line text boxes that grow from 1 to 9 lines.
    /// </summary>
    [SerializeField, TextArea(1, 9)]
    string colorStr;
    [SerializeField, TextArea(1, 9)]
    string TEXT;
    [SerializeField]
    float equiHp;
    [SerializeField]
    float equiDamage;
    [SerializeField]
    float equiAmor;
    [SerializeField]
    float equiCirt;
    [SerializeField]
    float equiMiss;
    [SerializeField]
    float equiSpeedMax;
    [SerializeField]
    float equiHit;
    [SerializeField]
    float 攻击加成;
    [SerializeField]
    float 最终伤害加成;
    [SerializeField]
    float 暴击率增加;
    [SerializeField]
    float 暴击伤害加成;
    [SerializeField]
    float 速度增加;
    [SerializeField]
    float 全属性;
    [SerializeField]
    float 忽视防御;
    [SerializeField]
    float 忽视闪避;
    [SerializeField]
    float 防御加成;
    [SerializeField]
    float 减伤加成;
    [SerializeField]
    float 血量加成;
    [SerializeField]
    float 受暴击伤害;
    [SerializeField]
    float 闪避加成;
    [SerializeField]
    float 吸血;
    [SerializeField]
    float 强化次数;
    [SerializeField]
    float 售卖价格;
    [SerializeField]
    float 词条数量;
    //词条强化信息
    [SerializeField]
    float QHequiHp;
    /// <summary>
    /// Enhancement values are stored apart from the base stats, and nothing in this class adds the
    /// two together.
    /// </summary>
    [SerializeField]
    float QHequiDamage;
    [SerializeField]
    float QHequiAmor;
    [SerializeField]
    float QHequiCirt;
    [SerializeField]
    float QHequiMiss;
    [SerializeField]
    float QHequiSpeedMax;
    [SerializeField]
    float QHequiHit;
    [SerializeField]
    float SQH;
    [SerializeField]
    float SSRQH;
    /// <summary>
    /// Public field, serialized without an attribute and without a paired property.
    /// </summary>
    public int S_wg;
    //属性访问器
    public float EquiHp { get => equiHp; set => equiHp = value; }
    public float EquiDamage { get => equiDamage; set => equiDamage = value; }
    public float EquiAmor { get => equiAmor; set => equiAmor = value; }
    public float EquiCirt { get => equiCirt; set => equiCirt = value; }
    public float EquiMiss { get => equiMiss; set => equiMiss = value; }
    public float EquiSpeedMax { get => equiSpeedMax; set => equiSpeedMax = value; }
    public float EquiHit { get => equiHit; set => equiHit = value; }

    //词条属性访问器
    public float SX访问器_攻击加成 { get => 攻击加成; set => 攻击加成 = value; }
    public float SX访问器_最终伤害加成 { get => 最终伤害加成; set => 最终伤害加成 = value; }
    public float SX访问器_暴击率增加 { get => 暴击率增加; set => 暴击率增加 = value; }
    public float SX访问器_暴击伤害加成 { get => 暴击伤害加成; set => 暴击伤害加成 = value; }
    public float SX访问器_防御加成 { get => 防御加成; set => 防御加成 = value; }
    public float SX访问器_减伤加成 { get => 减伤加成; set => 减伤加成 = value; }
    public float SX访问器_血量加成 { get => 血量加成; set => 血量加成 = value; }
    public float SX访问器_受暴击伤害 { get => 受暴击伤害; set => 受暴击伤害 = value; }
    public float SX访问器_闪避加成 { get => 闪避加成; set => 闪避加成 = value; }
    public float SX访问器_吸血 { get => 吸血; set => 吸血 = value; }
    public float SX访问器_速度增加 { get => 速度增加; set => 速度增加 = value; }
    public float SX访问器_全属性 { get => 全属性; set => 全属性 = value; }
    public float SX访问器_忽视防御 { get => 忽视防御; set => 忽视防御 = value; }
    public float SX访问器_忽视闪避 { get => 忽视闪避; set => 忽视闪避 = value; }
    public float SX访问器_强化次数 { get => 强化次数; set => 强化次数 = value; }

    public int SX访问器_装备品质 { get => equiQuality; set => equiQuality = value; }
    public int SX访问器_装备种类 { get => equiSpecies; set => equiSpecies = value; }
    public int SX访问器_装备等级 { get => equiLevel; set => equiLevel = value; }
    /// <summary>
    /// Color and text strings are stored and returned exactly as set.
    /// </summary>
    public string SX访问器_装备颜色 { get => colorStr; set => colorStr = value; }
    public string SX访问器_文本 { get => TEXT; set => TEXT = value; }

    public int SX访问器_装备武器种类 { get => equiWpSpecies; set => equiWpSpecies = value; }
    /// <summary>
    /// The price is stored as a float but read through an int cast that truncates toward zero: a
    /// stored 12.9 reads as 12. The int setter widens back to float.
    /// </summary>
    public int SX访问器_售卖价格 { get => (int)售卖价格; set => 售卖价格 = value; }
    /// <summary>
    /// The affix count uses the same float storage and truncating read.
    /// </summary>
    public int SX访问器_词条数量 { get => (int)词条数量; set => 词条数量 = value; }
    public float QHEquiHp { get => QHequiHp; set => QHequiHp = value; }
    public float QHEquiDamage { get => QHequiDamage; set => QHequiDamage = value; }
    public float QHEquiAmor { get => QHequiAmor; set => QHequiAmor = value; }
    public float QHEquiCirt { get => QHequiCirt; set => QHequiCirt = value; }
    public float QHEquiMiss { get => QHequiMiss; set => QHequiMiss = value; }
    public float QHEquiSpeedMax { get => QHequiSpeedMax; set => QHequiSpeedMax = value; }
    public float QHEquiHit { get => QHequiHit; set => QHequiHit = value; }
    public float SSQH { get => SQH; set => SQH = value; }
    public float SSSRQH { get => SSRQH; set => SSRQH = value; }
}
