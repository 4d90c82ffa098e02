/*
 * Runs the game's HUD and pop-up panels from a single Unity MonoBehaviour that other scripts reach
 * through a static instance. Every frame, Update rebuilds the status texts, the four equipment
 * slot descriptions and the upgrade price previews from the player cached in Start, then calls
 * player.UpdateEqui. Most public methods are button handlers that open or close a panel by moving
 * its RectTransform's anchored x between 0 and a far off-screen value and toggling its GameObject,
 * so that x value also serves as the panel's open flag. Shop, rename, respec, sacrifice and PK
 * actions spend gold locally or act on the values returned by Key.instance calls. Confirmation
 * dialogs use two pieces of stored state, yesOrNoMode and the sellOKEvent delegate.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// The inspector fields below are panel roots, labels and buttons wired in the scene. Methods read
/// and write them directly, so a field left unassigned fails only when the method that uses it
/// runs.
/// </summary>
public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Only the first component to run Awake assigns this. Any later instance removes itself, so
    /// all callers share one manager.
    /// </summary>
    public static UIManager instance;
    /// <summary>
    /// Cached from GameManager in Start. Update and almost every handler read it, so none of them
    /// can run before Start.
    /// </summary>
    private Player player;

    [Header("信件桶")]
    public Panel_info_XJQH panel_Info_XJQH;//献祭强化查看信息
    public UIinfoSize uIinfoSize;
    [Header("[CanvasGroup]")]
    public CanvasGroup movePanel;//显示隐藏
    /// <summary>
    /// Only its animator is used here. It plays the monster panel's show and hide states in
    /// MansterInfoTMPShow.
    /// </summary>
    public CanvasReg mainCanvas;
    [Header("[小组件]")]
    public ShowBagItem showBagItem;
    /// <summary>
    /// Set to the item being sacrificed just before it is removed from the player's bag at the end
    /// of UseXianJiQH.
    /// </summary>
    public EquiAttribute equi;
    /// <summary>
    /// Destroyed at the end of every sacrifice that gets past the quality, payment and cap checks.
    /// </summary>
    public GameObject xj_OBJ;
    public GameObject upLevelButton;
    public GameObject fzhOBJ;
    [Header("[TMP_Text信息面板]")]
    public TMP_Text attackInfoTMP;
    public TMP_Text playerInfoTMP;
    public TMP_Text playerInfoPlusTMP;
    public TMP_Text playerInfoTMPspeed;
    public TMP_Text playerHPMPInfoTMP;
    public TMP_Text mansterInfoTMP;
    public TMP_Text mansterSkillTMP;
    public TMP_Text mansterInfoTMPName;
    public TMP_Text playerSkillTMP;
    public TMP_Text sxDianText;
    public TMP_Text playerNameTMP;
    public TMP_Text levelTMP;
    public TMP_Text goldTMP;
    public TMP_Text mansterCountTMP;
    public TMP_Text mapLayerTMP;
    [Header("[AI]")]
    public Image 技能按钮Image;
    public Image 技能按钮背景Image;
    [Header("[头]")]
    public TMP_Text hpItemTMP;
    public TMP_Text mpItemTMP;
    public TMP_Text hpItemInfoTMP;
    public TMP_Text mpItemInfoTMP;
    [Header("[装备详情UI]")]
    public TMP_Text 武器TMP, 护甲TMP, 假发TMP, 眼镜TMP; //装备信息TMP
    /// <summary>
    /// This row and the next receive the same sprite for each slot, so the slot picture appears in
    /// two places on screen.
    /// </summary>
    public Image 武器Sprite, 护甲Sprite, 假发Sprite, 眼镜Sprite; //装备头像Imag
    public Image 武器Sprite2, 护甲Sprite2, 假发Sprite2, 眼镜Sprite2; //装备头像Image
    [Header("[词条洗练]")]
    public Panel_info_CITIAO panel_Info_XCData;
    [Header("信息提示UI")]
    public TMP_Text 提示小框框头部TMP;//信息提示UI
    public TMP_Text 提示小框框底部TMP;//信息提示UI
    public TMP_Text Y提示小框框头部TMP;//信息提示UI
    public TMP_Text Y提示小框框底部TMP;//信息提示UI
    public TMP_Text 技能说明TMP;//技能说明UI
    public TMP_Text 难度选择TMP;//难度描述
    /// <summary>
    /// Hidden while its anchored x is below -540. ShowLiftTipsUI_IE animates it only from that
    /// state.
    /// </summary>
    public RectTransform 提示小框框本体;
    /// <summary>
    /// Toggled between x 118 (shown) and x 590 by ShowReTipsUI.
    /// </summary>
    public RectTransform Y提示小框框本体;
    public RectTransform 技能说明本体;
    [Header("信息提示UI")]
    public TMP_Text PB数量UI;
    public TMP_Text PB数量UI2;
    [Header("[UI]")]
    public RectTransform 装备获取UI;
    public RectTransform 武器详情UI;
    public RectTransform 词条洗练UI;
    public RectTransform 强化或洗词条面板UI;
    public RectTransform PB服务中心UI;
    public RectTransform playerInofPlusUI;
    public RectTransform 刷塔倍数UI;
    public RectTransform 购买血瓶UI;
    public RectTransform 稻草人UI;
    public RectTransform 献祭强化UI;
    public RectTransform 难度选择UI;
    public RectTransform 塔箱子UI;
    public RectTransform PKUI;
    public RectTransform PKDIEUI;
    public RectTransform 确认出售装备UI;
    public RectTransform 确认出售装备UI2;
    public RectTransform 背包UI;
    public RectTransform 排行榜UI;
    public RectTransform 排行榜UI2;
    public RectTransform 排行榜读取UI;
    public Image 排行榜读取;
    public RectTransform needGoldUI;
    public RectTransform playerDieUI;
    public GameObject XJbuttonOBJ;
    /// <summary>
    /// Slides from x 1422 to x 270 when the level-up panel opens, and snaps back to 1422 when it
    /// closes.
    /// </summary>
    public RectTransform upLevelKK;
    /// <summary>
    /// These four groups are the per-slot upgrade buttons. ShowPlayerItemInfoUI enables each one
    /// only when that slot holds an item of quality above 0, and hides all four when the detail
    /// panel closes.
    /// </summary>
    public CanvasGroup QHbuttonWP;
    public CanvasGroup QHbuttonHLM;
    public CanvasGroup QHbuttonHAND;
    public CanvasGroup QHbuttonEYE;
    /// <summary>
    /// The stat-upload button. UPPlayerData hides it, and ShowPlayerItemInfoUI shows it again only
    /// once upTime reaches 3.
    /// </summary>
    public CanvasGroup UPDATAPlayer;
    public TMP_Text UseButtonTMP;
    /// <summary>
    /// Price and success-rate labels, rewritten every frame at the end of UpdatePlayerEquiInfo.
    /// </summary>
    public TMP_Text QHWPTMP, QHHLMTMP, QHHANDTMP, QHEYETMP;
    [Header("[Button]")]
    public Button PKtiaozhanButton;
    public Button PKpipeiButton;
    public Button SetButton, jiangliButton, BagButton, SkillButton, MPButton, HPButton;
    /// <summary>
    /// Countdown shared by every ShowLiftTipsUI call. A new call resets it to 2.6 and so lengthens
    /// a tip that is already showing.
    /// </summary>
    private float time;//通用计时器
    /// <summary>
    /// Increased and then set back to 0 within the same Update, so it holds 0 between frames.
    /// </summary>
    private float updateEquiTime;
    public int 献祭强化价格;
    /// <summary>
    /// Which action the generic confirm dialog will run: 1 equips the pending item, 2 sells it, and
    /// 0 means nothing is pending. YesOrNoCall resets it after either answer.
    /// </summary>
    private int yesOrNoMode = 0;
    /// <summary>
    /// Seconds since the last upload. Update adds frame time and drops it back to 4 once it passes
    /// 5, so it stays small but still passes the 3-second gate in ShowPlayerItemInfoUI.
    /// </summary>
    private float upTime;
    public delegate void SellOKEvent();
    /// <summary>
    /// The callback that the sell confirmation runs. Sell确认 stores it, SellOKCallBackButton(true)
    /// invokes it, and SellOKTips(false) clears it.
    /// </summary>
    public SellOKEvent sellOKEvent;
    /// <summary>
    /// Destroy(this) removes only this component. The GameObject and any other components on it
    /// stay.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // GameManager.instance.player must already exist when Start runs, or every later frame
        // fails when Update reads player.
        player = GameManager.instance.player;


    }

    /// <summary>
    /// Empties the log once its rect height passes 3333 units. It always resets the anchored
    /// position to the origin, which scrolls the log back to its start.
    /// </summary>
    public void AttackInfoTMPRePiont()
    {
        if (attackInfoTMP.rectTransform.sizeDelta.y > 3333)
        {
            attackInfoTMP.text = "";
        }
        attackInfoTMP.rectTransform.anchoredPosition = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Appends one attack entry: a header line with the total damage, then a breakdown in
    /// parentheses. Each optional part is added only when its value is non-zero or its flag is set.
    /// For example, _endDamage 120, _damageLast 100, _remEndDamage 20 and _cirtDamageLast 0 give
    /// "…造成了共 120 伤害", then "(普攻80已减少20)".
    /// </summary>
    public void ShowUIInfoText(string _attackName,//攻击名称
    string _tekeDamageName,//吃到伤害索引
    int _endDamage = 0,//受到的伤害
    int _damageLast = 0,//普通攻击伤害最后值
    int _remEndDamage = 0,//移除普通攻击后伤害
    int _cirtDamageLast = 0,//暴击伤害最后值
    int _remCirtDamage = 0,//移除暴击后伤害
    int _addHP = 0,//加血
    float _notArmor = 0,//无视防御(不需移除)
    bool _notMiss = false,//无视闪避(不需移除)
    string _string = "已减少",//最终伤害文本连接
    int _stringUseNumber = 0,//文本连接的数值，0为空
    string _stringUse = "", //文本连接添加文本
    bool _boolPF = false)//特效破防 
    {
        // The normal-hit figure is shown net of the removed part, so 100 with 20 removed prints
        // 80. The removed amount follows it only when non-zero.
        attackInfoTMP.text += $"{_attackName} 对 {_tekeDamageName} 造成了共 {_endDamage} 伤害\r\n(普攻{_damageLast - _remEndDamage}";
        if (_remEndDamage != 0)
        {
            // Uses _string as the joining word for both removed amounts. The default joining word
            // applies unless the caller passes another one.
            attackInfoTMP.text += $"{_string}<color=#DAA520>{_remEndDamage}</color>";
        }
        if (_cirtDamageLast != 0)
        {
            attackInfoTMP.text += $", 暴击{_cirtDamageLast}";
        }
        if (_remCirtDamage != 0)
        {
            attackInfoTMP.text += $"{_string}<color=#DAA520>{_remCirtDamage}</color>";
        }
        if (_addHP != 0)
        {
            // Lifesteal is shown after the attacker's name, so the entry says who healed.
            attackInfoTMP.text += $", {_attackName}[吸血<color=#76EE00>{_addHP}</color>点]";
        }
        // _stringUseNumber is printed as the number itself. Zero suppresses the whole segment,
        // including _stringUse.
        if (_stringUseNumber != 0)
        {
            attackInfoTMP.text += $",{_stringUse}<color=#DAA520>{_stringUseNumber}</color>]";
        }
        if (_boolPF)
        {
            attackInfoTMP.text += "并[破防]";
        }
        if (_notArmor > 0)
        {
            // Armour-ignore is shown with one decimal, and only when it is positive.
            attackInfoTMP.text += $"[无视防御<color=#3F8AA4>{_notArmor.ToString("f1")}</color>]";
        }
        if (_notMiss)
        {
            attackInfoTMP.text += "[<color=#C1BF55>无视闪避</color>]";
        }
        // Closes the parenthesis opened on the first appended line and leaves a blank line before
        // the next entry.
        attackInfoTMP.text += ")\r\n\r\n";
    }

    /// <summary>
    /// HP and HPMax are rounded up with Mathf.Ceil, so 45.2 HP shows as 46 and a fraction of a
    /// point still shows as 1. MP is printed as it is, while MPMax, EXP and MaxEXP are cut to whole
    /// numbers by the int casts.
    /// </summary>
    public void UpdatePlayerInfoTMP()
    {
        playerInfoTMP.text = $"\r\n攻 {player.Damage.ToString("f1")}" +
        $"\r\n防 {player.Amor.ToString("f1")}" +
        $"\r\n暴 {player.Cirt.ToString("f1")}" +
        $"\r\n闪 {player.Miss.ToString("f1")}" +
        $"\r\n速 {player.Speed.ToString("f1")}";
        playerInfoTMPspeed.text = $"{player.SpeedMax.ToString("f1")}";
        playerHPMPInfoTMP.text = $"\r\n{Mathf.Ceil(player.HP)}\r\n{Mathf.Ceil(player.HPMax)}\r\n\r\n{player.MP}\r\n{(int)player.MPMax}\r\n\r\n{(int)player.EXP}\r\n{(int)player.MaxEXP}";
    }
    /// <summary>
    /// Update calls this every frame. Four blocks repeat the same pattern for the weapon, helmet,
    /// hand and eye slots: write a colour into the slot from its quality, clear and rebuild the
    /// slot text, then add up-to-date upgrade prices and success rates. The text order is upgrade
    /// count, sacrifice counts, a quality letter with item level, flat stats, then either the
    /// item's own text or a coloured list of percentage affixes.
    /// </summary>
    public void UpdatePlayerEquiInfo()
    {
        #region 武器部分
        // Qualities 1 to 6 each select a fixed hex colour and store it on the equipment itself, so
        // other code that reads the colour sees this value too. Any other quality keeps whatever
        // colour was stored before and gets no quality line below.
        if (player.weaponAttribute.SX访问器_装备品质 == 1)//判断品质颜色
        {
            player.weaponAttribute.SX访问器_装备颜色 = "#A9A9A9";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 2)
        {
            player.weaponAttribute.SX访问器_装备颜色 = "#95E061";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 3)
        {
            player.weaponAttribute.SX访问器_装备颜色 = "#61BDE0";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 4)
        {
            player.weaponAttribute.SX访问器_装备颜色 = "#E061D1";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 5)
        {
            player.weaponAttribute.SX访问器_装备颜色 = "#E0965A";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 6)
        {
            player.weaponAttribute.SX访问器_装备颜色 = "#DE466A";
        }
        // Cleared before appending, because this runs every frame and would otherwise grow the
        // text without limit.
        武器TMP.text = "";
        武器Sprite.sprite = player.weaponAttribute.equiSprite;
        武器Sprite2.sprite = player.weaponAttribute.equiSprite;
        // The upgrade count gets its own line, only once the item has been upgraded.
        if (player.weaponAttribute.SX访问器_强化次数 > 0)
        {
            武器TMP.text += $"强化(<color=#FF1493>{player.weaponAttribute.SX访问器_强化次数}</color>) \r\n";
        }
        if (player.weaponAttribute.SSQH > 0)
        {
            武器TMP.text += $"(<color=#E0965A>{player.weaponAttribute.SSQH}</color>)";
        }
        if (player.weaponAttribute.SSSRQH > 0)
        {
            武器TMP.text += $"(<color=#DE466A>{player.weaponAttribute.SSSRQH}</color>)";
        }
        if (player.weaponAttribute.SSSRQH > 0 || player.weaponAttribute.SSQH > 0)
        {
            武器TMP.text += " \r\n";
        }
        // Qualities 1 to 6 print the letters D, C, B, A, S and SSR, followed by the item level in
        // square brackets, for example "品质S[12]".
        if (player.weaponAttribute.SX访问器_装备品质 == 1)
        {
            武器TMP.text += $"<color={player.weaponAttribute.SX访问器_装备颜色}>品质D[{player.weaponAttribute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 2)
        {
            武器TMP.text += $"<color={player.weaponAttribute.SX访问器_装备颜色}>品质C[{player.weaponAttribute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 3)
        {
            武器TMP.text += $"<color={player.weaponAttribute.SX访问器_装备颜色}>品质B[{player.weaponAttribute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 4)
        {
            武器TMP.text += $"<color={player.weaponAttribute.SX访问器_装备颜色}>品质A[{player.weaponAttribute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 5)
        {
            武器TMP.text += $"<color={player.weaponAttribute.SX访问器_装备颜色}>品质S[{player.weaponAttribute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.weaponAttribute.SX访问器_装备品质 == 6)
        {
            武器TMP.text += $"<color={player.weaponAttribute.SX访问器_装备颜色}>品质SSR[{player.weaponAttribute.SX访问器_装备等级}]</color> \r\n";
        }
        // The 0.05 threshold hides flat bonuses that would print as 0.0 under the one-decimal
        // format.
        if (player.weaponAttribute.EquiDamage >= 0.05f)
        {
            武器TMP.text += $"攻击 +{player.weaponAttribute.EquiDamage.ToString("f1")}\r\n";
        }
        if (player.weaponAttribute.EquiHp >= 0.05f)
        {
            武器TMP.text += $"生命 +{player.weaponAttribute.EquiHp.ToString("f1")}\r\n";
        }
        if (player.weaponAttribute.EquiAmor >= 0.05f)
        {
            武器TMP.text += $"防御 +{player.weaponAttribute.EquiAmor.ToString("f1")}\r\n";
        }
        if (player.weaponAttribute.EquiCirt >= 0.05f)
        {
            武器TMP.text += $"暴击 +{player.weaponAttribute.EquiCirt.ToString("f1")}\r\n";
        }
        if (player.weaponAttribute.EquiMiss >= 0.05f)
        {
            武器TMP.text += $"闪避 +{player.weaponAttribute.EquiMiss.ToString("f1")}\r\n";
        }
        if (player.weaponAttribute.EquiSpeedMax >= 0.05f)
        {
            武器TMP.text += $"速度 +{player.weaponAttribute.EquiSpeedMax.ToString("f1")}\r\n";
        }
        // Only the weapon slot prints a negative speed, without a plus sign. The other slots skip
        // negative speed.
        if (player.weaponAttribute.EquiSpeedMax < 0)
        {
            武器TMP.text += $"速   {player.weaponAttribute.EquiSpeedMax.ToString("f1")}\r\n";
        }
        // Hit is shown for any positive value, unlike the 0.05 threshold used for the other flat
        // stats.
        if (player.weaponAttribute.EquiHit > 0)
        {
            武器TMP.text += $"命中 +{player.weaponAttribute.EquiHit.ToString("f1")}\r\n";
        }
        // A non-empty custom text replaces the whole affix list for this slot.
        if (player.weaponAttribute.SX访问器_文本 != "")
        {
            武器TMP.text += player.weaponAttribute.SX访问器_文本;
        }
        else
        {
            武器TMP.text += $"\r\n<color={player.weaponAttribute.SX访问器_装备颜色}>";
            if (player.weaponAttribute.SX访问器_血量加成 > 0.05f)
            {
                // Percentage affixes use default float formatting, not one decimal place. Speed is
                // the exception, because it is a flat value.
                武器TMP.text += $"生命      +{player.weaponAttribute.SX访问器_血量加成}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_攻击加成 > 0.05f)
            {
                武器TMP.text += $"攻击      +{player.weaponAttribute.SX访问器_攻击加成}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_防御加成 > 0.05f)
            {
                武器TMP.text += $"防御      +{player.weaponAttribute.SX访问器_防御加成}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_暴击率增加 > 0.05f)
            {
                武器TMP.text += $"暴击率    +{player.weaponAttribute.SX访问器_暴击率增加}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_闪避加成 > 0.05f)
            {
                武器TMP.text += $"闪避      +{player.weaponAttribute.SX访问器_闪避加成}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_速度增加 > 0.05f)
            {
                武器TMP.text += $"速度      +{player.weaponAttribute.SX访问器_速度增加.ToString("f1")}\r\n";
            }
            if (player.weaponAttribute.SX访问器_减伤加成 > 0.05f)
            {
                武器TMP.text += $"受到伤害  -{player.weaponAttribute.SX访问器_减伤加成}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_最终伤害加成 > 0.05f)
            {
                武器TMP.text += $"最终伤害  +{player.weaponAttribute.SX访问器_最终伤害加成}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_暴击伤害加成 > 0.05f)
            {
                武器TMP.text += $"暴击伤害  +{player.weaponAttribute.SX访问器_暴击伤害加成}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_受暴击伤害 > 0.05f)
            {
                武器TMP.text += $"受到暴伤  -{player.weaponAttribute.SX访问器_受暴击伤害}%\r\n";
            }
            if (player.weaponAttribute.SX访问器_吸血 > 0.05f)
            {
                武器TMP.text += $"{player.weaponAttribute.SX访问器_吸血}%吸取1%-3%HP\r\n";
            }
            武器TMP.text += "</color>";
        }
        #endregion
        #region 护甲部分
        // Same layout as the weapon block, except that a negative speed is not shown.
        if (player.helmetAttibute.SX访问器_装备品质 == 1)//判断品质颜色
        {
            player.helmetAttibute.SX访问器_装备颜色 = "#A9A9A9";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 2)
        {
            player.helmetAttibute.SX访问器_装备颜色 = "#95E061";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 3)
        {
            player.helmetAttibute.SX访问器_装备颜色 = "#61BDE0";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 4)
        {
            player.helmetAttibute.SX访问器_装备颜色 = "#E061D1";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 5)
        {
            player.helmetAttibute.SX访问器_装备颜色 = "#E0965A";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 6)
        {
            player.helmetAttibute.SX访问器_装备颜色 = "#DE466A";
        }
        护甲TMP.text = "";
        护甲Sprite.sprite = player.helmetAttibute.equiSprite;
        护甲Sprite2.sprite = player.helmetAttibute.equiSprite;
        if (player.helmetAttibute.SX访问器_强化次数 > 0)
        {
            护甲TMP.text += $"强化(<color=#FF1493>{player.helmetAttibute.SX访问器_强化次数}</color>) \r\n";
        }
        if (player.helmetAttibute.SSQH > 0)
        {
            护甲TMP.text += $"(<color=#E0965A>{player.helmetAttibute.SSQH}</color>)";
        }
        if (player.helmetAttibute.SSSRQH > 0)
        {
            护甲TMP.text += $"(<color=#DE466A>{player.helmetAttibute.SSSRQH}</color>)";
        }
        if (player.helmetAttibute.SSSRQH > 0 || player.helmetAttibute.SSQH > 0)
        {
            护甲TMP.text += " \r\n";
        }
        if (player.helmetAttibute.SX访问器_装备品质 == 1)
        {
            护甲TMP.text += $"<color={player.helmetAttibute.SX访问器_装备颜色}>品质D[{player.helmetAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 2)
        {
            护甲TMP.text += $"<color={player.helmetAttibute.SX访问器_装备颜色}>品质C[{player.helmetAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 3)
        {
            护甲TMP.text += $"<color={player.helmetAttibute.SX访问器_装备颜色}>品质B[{player.helmetAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 4)
        {
            护甲TMP.text += $"<color={player.helmetAttibute.SX访问器_装备颜色}>品质A[{player.helmetAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 5)
        {
            护甲TMP.text += $"<color={player.helmetAttibute.SX访问器_装备颜色}>品质S[{player.helmetAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.helmetAttibute.SX访问器_装备品质 == 6)
        {
            护甲TMP.text += $"<color={player.helmetAttibute.SX访问器_装备颜色}>品质SSR[{player.helmetAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        if (player.helmetAttibute.EquiDamage >= 0.05f)
        {
            护甲TMP.text += $"攻击 +{player.helmetAttibute.EquiDamage.ToString("f1")}\r\n";
        }
        if (player.helmetAttibute.EquiHp >= 0.05f)
        {
            护甲TMP.text += $"生命 +{player.helmetAttibute.EquiHp.ToString("f1")}\r\n";
        }
        if (player.helmetAttibute.EquiAmor >= 0.05f)
        {
            护甲TMP.text += $"防御 +{player.helmetAttibute.EquiAmor.ToString("f1")}\r\n";
        }
        if (player.helmetAttibute.EquiCirt >= 0.05f)
        {
            护甲TMP.text += $"暴击 +{player.helmetAttibute.EquiCirt.ToString("f1")}\r\n";
        }
        if (player.helmetAttibute.EquiMiss >= 0.05f)
        {
            护甲TMP.text += $"闪避 +{player.helmetAttibute.EquiMiss.ToString("f1")}\r\n";
        }
        if (player.helmetAttibute.EquiSpeedMax >= 0.05f)
        {
            护甲TMP.text += $"速度 +{player.helmetAttibute.EquiSpeedMax.ToString("f1")}\r\n";
        }
        if (player.helmetAttibute.EquiHit > 0)
        {
            护甲TMP.text += $"命中 +{player.helmetAttibute.EquiHit.ToString("f1")}\r\n";
        }
        if (player.helmetAttibute.SX访问器_文本 != "")
        {
            护甲TMP.text += player.helmetAttibute.SX访问器_文本;
        }
        else
        {
            护甲TMP.text += $"\r\n<color={player.helmetAttibute.SX访问器_装备颜色}>";
            if (player.helmetAttibute.SX访问器_血量加成 > 0.05f)
            {
                护甲TMP.text += $"生命      +{player.helmetAttibute.SX访问器_血量加成}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_攻击加成 > 0.05f)
            {
                护甲TMP.text += $"攻击      +{player.helmetAttibute.SX访问器_攻击加成}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_防御加成 > 0.05f)
            {
                护甲TMP.text += $"防御      +{player.helmetAttibute.SX访问器_防御加成}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_暴击率增加 > 0.05f)
            {
                护甲TMP.text += $"暴击率    +{player.helmetAttibute.SX访问器_暴击率增加}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_闪避加成 > 0.05f)
            {
                护甲TMP.text += $"闪避      +{player.helmetAttibute.SX访问器_闪避加成}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_速度增加 > 0.05f)
            {
                护甲TMP.text += $"速度      +{player.helmetAttibute.SX访问器_速度增加.ToString("f1")}\r\n";
            }
            if (player.helmetAttibute.SX访问器_减伤加成 > 0.05f)
            {
                护甲TMP.text += $"受到伤害  -{player.helmetAttibute.SX访问器_减伤加成}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_最终伤害加成 > 0.05f)
            {
                护甲TMP.text += $"最终伤害  +{player.helmetAttibute.SX访问器_最终伤害加成}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_暴击伤害加成 > 0.05f)
            {
                护甲TMP.text += $"暴击伤害  +{player.helmetAttibute.SX访问器_暴击伤害加成}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_受暴击伤害 > 0.05f)
            {
                护甲TMP.text += $"受到暴伤  -{player.helmetAttibute.SX访问器_受暴击伤害}%\r\n";
            }
            if (player.helmetAttibute.SX访问器_吸血 > 0.05f)
            {
                护甲TMP.text += $"{player.helmetAttibute.SX访问器_吸血}%吸取1%-3%HP\r\n";
            }
            护甲TMP.text += "</color>";
        }
        #endregion
        #region 戒指部分
        // Hand slot, built the same way as the helmet block.
        if (player.handAttibute.SX访问器_装备品质 == 1)//判断品质颜色
        {
            player.handAttibute.SX访问器_装备颜色 = "#A9A9A9";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 2)
        {
            player.handAttibute.SX访问器_装备颜色 = "#95E061";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 3)
        {
            player.handAttibute.SX访问器_装备颜色 = "#61BDE0";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 4)
        {
            player.handAttibute.SX访问器_装备颜色 = "#E061D1";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 5)
        {
            player.handAttibute.SX访问器_装备颜色 = "#E0965A";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 6)
        {
            player.handAttibute.SX访问器_装备颜色 = "#DE466A";
        }
        假发TMP.text = "";
        假发Sprite.sprite = player.handAttibute.equiSprite;
        假发Sprite2.sprite = player.handAttibute.equiSprite;
        if (player.handAttibute.SX访问器_强化次数 > 0)
        {
            假发TMP.text += $"强化(<color=#FF1493>{player.handAttibute.SX访问器_强化次数}</color>) \r\n";
        }
        if (player.handAttibute.SSQH > 0)
        {
            假发TMP.text += $"(<color=#E0965A>{player.handAttibute.SSQH}</color>)";
        }
        if (player.handAttibute.SSSRQH > 0)
        {
            假发TMP.text += $"(<color=#DE466A>{player.handAttibute.SSSRQH}</color>)";
        }
        if (player.handAttibute.SSSRQH > 0 || player.handAttibute.SSQH > 0)
        {
            假发TMP.text += " \r\n";
        }
        if (player.handAttibute.SX访问器_装备品质 == 1)
        {
            假发TMP.text += $"<color={player.handAttibute.SX访问器_装备颜色}>品质D[{player.handAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 2)
        {
            假发TMP.text += $"<color={player.handAttibute.SX访问器_装备颜色}>品质C[{player.handAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 3)
        {
            假发TMP.text += $"<color={player.handAttibute.SX访问器_装备颜色}>品质B[{player.handAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 4)
        {
            假发TMP.text += $"<color={player.handAttibute.SX访问器_装备颜色}>品质A[{player.handAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 5)
        {
            假发TMP.text += $"<color={player.handAttibute.SX访问器_装备颜色}>品质S[{player.handAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.handAttibute.SX访问器_装备品质 == 6)
        {
            假发TMP.text += $"<color={player.handAttibute.SX访问器_装备颜色}>品质SSR[{player.handAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        if (player.handAttibute.EquiDamage >= 0.05f)
        {
            假发TMP.text += $"攻击 +{player.handAttibute.EquiDamage.ToString("f1")}\r\n";
        }
        if (player.handAttibute.EquiHp >= 0.05f)
        {
            假发TMP.text += $"生命 +{player.handAttibute.EquiHp.ToString("f1")}\r\n";
        }
        if (player.handAttibute.EquiAmor >= 0.05f)
        {
            假发TMP.text += $"防御 +{player.handAttibute.EquiAmor.ToString("f1")}\r\n";
        }
        if (player.handAttibute.EquiCirt >= 0.05f)
        {
            假发TMP.text += $"暴击 +{player.handAttibute.EquiCirt.ToString("f1")}\r\n";
        }
        if (player.handAttibute.EquiMiss >= 0.05f)
        {
            假发TMP.text += $"闪避 +{player.handAttibute.EquiMiss.ToString("f1")}\r\n";
        }
        if (player.handAttibute.EquiSpeedMax >= 0.05f)
        {
            假发TMP.text += $"速度 +{player.handAttibute.EquiSpeedMax.ToString("f1")}\r\n";
        }
        if (player.handAttibute.EquiHit > 0)
        {
            假发TMP.text += $"命中 +{player.handAttibute.EquiHit.ToString("f1")}\r\n";
        }
        if (player.handAttibute.SX访问器_文本 != "")
        {
            假发TMP.text += player.handAttibute.SX访问器_文本;
        }
        else
        {
            假发TMP.text += $"\r\n<color={player.handAttibute.SX访问器_装备颜色}>";
            if (player.handAttibute.SX访问器_血量加成 > 0.05f)
            {
                假发TMP.text += $"生命      +{player.handAttibute.SX访问器_血量加成}%\r\n";
            }
            if (player.handAttibute.SX访问器_攻击加成 > 0.05f)
            {
                假发TMP.text += $"攻击      +{player.handAttibute.SX访问器_攻击加成}%\r\n";
            }
            if (player.handAttibute.SX访问器_防御加成 > 0.05f)
            {
                假发TMP.text += $"防御      +{player.handAttibute.SX访问器_防御加成}%\r\n";
            }
            if (player.handAttibute.SX访问器_暴击率增加 > 0.05f)
            {
                假发TMP.text += $"暴击率    +{player.handAttibute.SX访问器_暴击率增加}%\r\n";
            }
            if (player.handAttibute.SX访问器_闪避加成 > 0.05f)
            {
                假发TMP.text += $"闪避      +{player.handAttibute.SX访问器_闪避加成}%\r\n";
            }
            if (player.handAttibute.SX访问器_速度增加 > 0.05f)
            {
                假发TMP.text += $"速度      +{player.handAttibute.SX访问器_速度增加.ToString("f1")}\r\n";
            }
            if (player.handAttibute.SX访问器_减伤加成 > 0.05f)
            {
                假发TMP.text += $"受到伤害  -{player.handAttibute.SX访问器_减伤加成}%\r\n";
            }
            if (player.handAttibute.SX访问器_最终伤害加成 > 0.05f)
            {
                假发TMP.text += $"最终伤害  +{player.handAttibute.SX访问器_最终伤害加成}%\r\n";
            }
            if (player.handAttibute.SX访问器_暴击伤害加成 > 0.05f)
            {
                假发TMP.text += $"暴击伤害  +{player.handAttibute.SX访问器_暴击伤害加成}%\r\n";
            }
            if (player.handAttibute.SX访问器_受暴击伤害 > 0.05f)
            {
                假发TMP.text += $"受到暴伤  -{player.handAttibute.SX访问器_受暴击伤害}%\r\n";
            }
            if (player.handAttibute.SX访问器_吸血 > 0.05f)
            {
                假发TMP.text += $"{player.handAttibute.SX访问器_吸血}%概率吸取1%-3%HP\r\n";
            }
            假发TMP.text += "</color>";
        }
        #endregion
        #region 眼镜部分

        // Eye slot, built the same way as the helmet block.
        if (player.eyeAttibute.SX访问器_装备品质 == 1)//判断品质颜色
        {
            player.eyeAttibute.SX访问器_装备颜色 = "#A9A9A9";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 2)
        {
            player.eyeAttibute.SX访问器_装备颜色 = "#95E061";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 3)
        {
            player.eyeAttibute.SX访问器_装备颜色 = "#61BDE0";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 4)
        {
            player.eyeAttibute.SX访问器_装备颜色 = "#E061D1";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 5)
        {
            player.eyeAttibute.SX访问器_装备颜色 = "#E0965A";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 6)
        {
            player.eyeAttibute.SX访问器_装备颜色 = "#DE466A";
        }
        眼镜TMP.text = "";
        眼镜Sprite.sprite = player.eyeAttibute.equiSprite;
        眼镜Sprite2.sprite = player.eyeAttibute.equiSprite;
        if (player.eyeAttibute.SX访问器_强化次数 > 0)
        {
            眼镜TMP.text += $"强化(<color=#FF1493>{player.eyeAttibute.SX访问器_强化次数}</color>) \r\n";
        }
        if (player.eyeAttibute.SSQH > 0)
        {
            眼镜TMP.text += $"(<color=#E0965A>{player.eyeAttibute.SSQH}</color>)";
        }
        if (player.eyeAttibute.SSSRQH > 0)
        {
            眼镜TMP.text += $"(<color=#DE466A>{player.eyeAttibute.SSSRQH}</color>)";
        }
        if (player.eyeAttibute.SSSRQH > 0 || player.eyeAttibute.SSQH > 0)
        {
            眼镜TMP.text += " \r\n";
        }
        if (player.eyeAttibute.SX访问器_装备品质 == 1)
        {
            眼镜TMP.text += $"<color={player.eyeAttibute.SX访问器_装备颜色}>品质D[{player.eyeAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 2)
        {
            眼镜TMP.text += $"<color={player.eyeAttibute.SX访问器_装备颜色}>品质C[{player.eyeAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 3)
        {
            眼镜TMP.text += $"<color={player.eyeAttibute.SX访问器_装备颜色}>品质B[{player.eyeAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 4)
        {
            眼镜TMP.text += $"<color={player.eyeAttibute.SX访问器_装备颜色}>品质A[{player.eyeAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 5)
        {
            眼镜TMP.text += $"<color={player.eyeAttibute.SX访问器_装备颜色}>品质S[{player.eyeAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        else if (player.eyeAttibute.SX访问器_装备品质 == 6)
        {
            眼镜TMP.text += $"<color={player.eyeAttibute.SX访问器_装备颜色}>品质SSR[{player.eyeAttibute.SX访问器_装备等级}]</color> \r\n";
        }
        if (player.eyeAttibute.EquiDamage >= 0.05f)
        {
            眼镜TMP.text += $"攻击 +{player.eyeAttibute.EquiDamage.ToString("f1")}\r\n";
        }
        if (player.eyeAttibute.EquiHp >= 0.05f)
        {
            眼镜TMP.text += $"生命 +{player.eyeAttibute.EquiHp.ToString("f1")}\r\n";
        }
        if (player.eyeAttibute.EquiAmor >= 0.05f)
        {
            眼镜TMP.text += $"防御 +{player.eyeAttibute.EquiAmor.ToString("f1")}\r\n";
        }
        if (player.eyeAttibute.EquiCirt >= 0.05f)
        {
            眼镜TMP.text += $"暴击 +{player.eyeAttibute.EquiCirt.ToString("f1")}\r\n";
        }
        if (player.eyeAttibute.EquiMiss >= 0.05f)
        {
            眼镜TMP.text += $"闪避 +{player.eyeAttibute.EquiMiss.ToString("f1")}\r\n";
        }
        if (player.eyeAttibute.EquiSpeedMax >= 0.05f)
        {
            眼镜TMP.text += $"速度  +{player.eyeAttibute.EquiSpeedMax.ToString("f1")}\r\n";
        }
        if (player.eyeAttibute.EquiHit > 0)
        {
            眼镜TMP.text += $"命中 +{player.eyeAttibute.EquiHit.ToString("f1")}\r\n";
        }
        if (player.eyeAttibute.SX访问器_文本 != "")
        {
            眼镜TMP.text += player.eyeAttibute.SX访问器_文本;
        }
        else
        {
            眼镜TMP.text += $"\r\n<color={player.eyeAttibute.SX访问器_装备颜色}>";
            if (player.eyeAttibute.SX访问器_血量加成 > 0.05f)
            {
                眼镜TMP.text += $"生命      +{player.eyeAttibute.SX访问器_血量加成}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_攻击加成 > 0.05f)
            {
                眼镜TMP.text += $"攻击      +{player.eyeAttibute.SX访问器_攻击加成}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_防御加成 > 0.05f)
            {
                眼镜TMP.text += $"防御      +{player.eyeAttibute.SX访问器_防御加成}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_暴击率增加 > 0.05f)
            {
                眼镜TMP.text += $"暴击率    +{player.eyeAttibute.SX访问器_暴击率增加}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_闪避加成 > 0.05f)
            {
                眼镜TMP.text += $"闪避      +{player.eyeAttibute.SX访问器_闪避加成}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_速度增加 > 0.05f)
            {
                眼镜TMP.text += $"速度      +{player.eyeAttibute.SX访问器_速度增加.ToString("f1")}\r\n";
            }
            if (player.eyeAttibute.SX访问器_减伤加成 > 0.05f)
            {
                眼镜TMP.text += $"受到伤害  -{player.eyeAttibute.SX访问器_减伤加成}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_最终伤害加成 > 0.05f)
            {
                眼镜TMP.text += $"最终伤害  +{player.eyeAttibute.SX访问器_最终伤害加成}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_暴击伤害加成 > 0.05f)
            {
                眼镜TMP.text += $"暴击伤害  +{player.eyeAttibute.SX访问器_暴击伤害加成}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_受暴击伤害 > 0.05f)
            {
                眼镜TMP.text += $"受到暴伤  -{player.eyeAttibute.SX访问器_受暴击伤害}%\r\n";
            }
            if (player.eyeAttibute.SX访问器_吸血 > 0.05f)
            {
                眼镜TMP.text += $"{player.eyeAttibute.SX访问器_吸血}%概率吸取1%-3%HP\r\n";
            }
            眼镜TMP.text += "</color>";
        }
        #endregion
        #region 装备强化前置判断
        // Upgrade preview. Each slot's fail chance is upgrade count plus quality plus level, capped
        // at 90. The cap keeps the shown success rate at 10% or more.
        int helmetFailChance, weaponFailChance, handFailChance, eyeFailChance, weaponSurcharge, helmetSurcharge, handSurcharge, eyeSurcharge;
        int failChanceMax;
        failChanceMax = 90;//上限
        // The helmet is computed before the weapon. Each label below shows its own slot:
        // QHHLMTMP the helmet and QHWPTMP the weapon.
        helmetFailChance = (int)(player.helmetAttibute.SX访问器_强化次数 + player.helmetAttibute.SX访问器_装备品质 + player.helmetAttibute.SX访问器_装备等级);
        weaponFailChance = (int)(player.weaponAttribute.SX访问器_强化次数 + player.weaponAttribute.SX访问器_装备品质 + player.weaponAttribute.SX访问器_装备等级);
        handFailChance = (int)(player.handAttibute.SX访问器_强化次数 + player.handAttibute.SX访问器_装备品质 + player.handAttibute.SX访问器_装备等级);
        eyeFailChance = (int)(player.eyeAttibute.SX访问器_强化次数 + player.eyeAttibute.SX访问器_装备品质 + player.eyeAttibute.SX访问器_装备等级);

        // Worked example: helmet upgraded 20 times, quality 6, level 30 gives 56, shown as a 44%
        // success rate. With 70 upgrades the sum is 106, which is capped to 90 and shown as 10%.
        if (helmetFailChance > failChanceMax)
        {
            helmetFailChance = failChanceMax;
        }
        if(weaponFailChance > failChanceMax)
        {
            weaponFailChance = failChanceMax;
        }
        if(handFailChance > failChanceMax)
        {
            handFailChance = failChanceMax;
        }
        if(eyeFailChance > failChanceMax)
        {
            eyeFailChance = failChanceMax;
        }
        #endregion

        #region 强化前置计算判断裸武器成功概率
        // Surcharges start at 0 and rise in steps: 80 to 89 upgrades add 25 gold, and 90 or more
        // add 40.
        weaponSurcharge = 0;
        helmetSurcharge = 0;
        handSurcharge = 0;
        eyeSurcharge = 0;
        if(player.helmetAttibute.SX访问器_强化次数 >= 90)
        {
            helmetSurcharge = 40;
        }
        else if(player.helmetAttibute.SX访问器_强化次数 >= 80)
        {
            helmetSurcharge = 25;
        }

        if(player.weaponAttribute.SX访问器_强化次数 >= 90)
        {
            weaponSurcharge = 40;
        }
        else if(player.weaponAttribute.SX访问器_强化次数 >= 80)
        {
            weaponSurcharge = 25;
        }

        if(player.handAttibute.SX访问器_强化次数 >= 90)
        {
            handSurcharge = 40;
        }
        else if(player.handAttibute.SX访问器_强化次数 >= 80)
        {
            handSurcharge = 25;
        }

        if(player.eyeAttibute.SX访问器_强化次数 >= 90)
        {
            eyeSurcharge = 40;
        }
        else if(player.eyeAttibute.SX访问器_强化次数 >= 80)
        {
            eyeSurcharge = 25;
        }
        // Price is 25 plus the upgrade count plus the surcharge. For example, 85 upgrades cost 25
        // + 85 + 25 = 135 gold. These labels only display values; nothing in this method spends
        // gold.
        QHHLMTMP.text = $"强化{25 + player.helmetAttibute.SX访问器_强化次数 + helmetSurcharge}金币\r\n(成功率{100 - helmetFailChance}%)";
        QHWPTMP.text = $"强化{25 + player.weaponAttribute.SX访问器_强化次数 + weaponSurcharge}金币\r\n(成功率{100 - weaponFailChance}%)";
        QHHANDTMP.text = $"强化{25 + player.handAttibute.SX访问器_强化次数 + handSurcharge}金币\r\n(成功率{100 - handFailChance}%)";
        QHEYETMP.text = $"强化{25 + player.eyeAttibute.SX访问器_强化次数 + eyeSurcharge}金币\r\n(成功率{100 - eyeFailChance}%)";
        #endregion
    }
    /// <summary>
    /// Builds the detailed stat breakdown panel. For each stat it shows the player's current total,
    /// then the base (JC_ value plus the four slots' flat bonuses), then the affix share (summed
    /// slot percentages plus the all-stat affix, applied to the base), then the passive share from
    /// skill points. It reads values and writes only this text, and it runs when the panel opens,
    /// not every frame.
    /// </summary>
    public void PlayerInofPlus()
    {
        float luoZD_HPP, luoZD_DamageP, luoZD_AmorP, luoZD_JueXue_Int, luoZD_NianYi_Int, luoZD_SpeedMaxP;
        float luo_HP, luo_Damage, luo_Amor, luo_Cirt, luo_Miss, luo_SpeedMax, luoShuXing,
        equiQZSX, equiHPP, equiDamageP, equiAmorP, equiCirtP, equiMissP, equiSpeedP;
        float equiHit;
        float NotMiss_Self, NotArmor_Self, PCrit;
        // Passive percentages from skill points. For example, ND 30 gives HP +10% and armour +6%,
        // and NY 20 gives attack +10%.
        luoZD_HPP = GameManager.instance.playerSkill.ND / 3f;
        luoZD_DamageP = GameManager.instance.playerSkill.NY / 2f;
        luoZD_AmorP = GameManager.instance.playerSkill.ND / 5f;
        // PF becomes a flat crit passive, shown as is rather than as a percentage of base. For
        // example, PF 15 shows +1.5.
        luoZD_JueXue_Int = GameManager.instance.playerSkill.PF * 0.1f;
        // The miss passive is fixed at zero, so the miss line's passive part always shows 0.0.
        luoZD_NianYi_Int = 0f;
        // A flat speed passive of 0.02 per XJ point plus 0.02. For example, XJ 4 gives 0.10.
        luoZD_SpeedMaxP = GameManager.instance.playerSkill.XJ * 0.02f + 0.02f;
        // MZ adds 0.05 hit per point. The same formula is used for the uploaded record in
        // UPPlayerData.
        luoShuXing = GameManager.instance.playerSkill.MZ * 0.05f;

        // The base used by all the shares below: the player's own stat plus the flat bonus of each
        // of the four slots.
        luo_HP = player.JC_hpMax + player.weaponAttribute.EquiHp + player.helmetAttibute.EquiHp + player.handAttibute.EquiHp + player.eyeAttibute.EquiHp;
        luo_Damage = player.JC_damage + player.weaponAttribute.EquiDamage + player.helmetAttibute.EquiDamage + player.handAttibute.EquiDamage + player.eyeAttibute.EquiDamage;
        luo_Amor = player.JC_amor + player.weaponAttribute.EquiAmor + player.helmetAttibute.EquiAmor + player.handAttibute.EquiAmor + player.eyeAttibute.EquiAmor;
        luo_Cirt = player.JC_cirt + player.weaponAttribute.EquiCirt + player.helmetAttibute.EquiCirt + player.handAttibute.EquiCirt + player.eyeAttibute.EquiCirt;
        luo_Miss = player.JC_miss + player.weaponAttribute.EquiMiss + player.helmetAttibute.EquiMiss + player.handAttibute.EquiMiss + player.eyeAttibute.EquiMiss;
        luo_SpeedMax = player.JC_speedMax + player.weaponAttribute.EquiSpeedMax + player.helmetAttibute.EquiSpeedMax + player.handAttibute.EquiSpeedMax + player.eyeAttibute.EquiSpeedMax;

        // The all-stat affix is added to every percentage total below, so 5 all-stat and 10 HP%
        // give 15% of base HP.
        equiQZSX = player.weaponAttribute.SX访问器_全属性 + player.helmetAttibute.SX访问器_全属性 + player.handAttibute.SX访问器_全属性 + player.eyeAttibute.SX访问器_全属性;
        equiHPP = player.weaponAttribute.SX访问器_血量加成 + player.helmetAttibute.SX访问器_血量加成 + player.handAttibute.SX访问器_血量加成 + player.eyeAttibute.SX访问器_血量加成 + equiQZSX;
        equiDamageP = player.weaponAttribute.SX访问器_攻击加成 + player.helmetAttibute.SX访问器_攻击加成 + player.handAttibute.SX访问器_攻击加成 + player.eyeAttibute.SX访问器_攻击加成 + equiQZSX;
        equiAmorP = player.weaponAttribute.SX访问器_防御加成 + player.helmetAttibute.SX访问器_防御加成 + player.handAttibute.SX访问器_防御加成 + player.eyeAttibute.SX访问器_防御加成 + equiQZSX;
        equiCirtP = player.weaponAttribute.SX访问器_暴击率增加 + player.helmetAttibute.SX访问器_暴击率增加 + player.handAttibute.SX访问器_暴击率增加 + player.eyeAttibute.SX访问器_暴击率增加 + equiQZSX;
        equiMissP = player.weaponAttribute.SX访问器_闪避加成 + player.helmetAttibute.SX访问器_闪避加成 + player.handAttibute.SX访问器_闪避加成 + player.eyeAttibute.SX访问器_闪避加成 + equiQZSX;
        // Speed affixes are flat. The all-stat percentage here is applied to passive speed, base
        // speed and slot speed affixes combined. For example, all-stat 10 on a combined 5 speed
        // adds 0.5.
        equiSpeedP = player.weaponAttribute.SX访问器_速度增加 + player.helmetAttibute.SX访问器_速度增加 + player.handAttibute.SX访问器_速度增加 + player.eyeAttibute.SX访问器_速度增加 + equiQZSX / 100f * (luoZD_SpeedMaxP + luo_SpeedMax + player.weaponAttribute.SX访问器_速度增加+ player.helmetAttibute.SX访问器_速度增加+ player.handAttibute.SX访问器_速度增加+ player.eyeAttibute.SX访问器_速度增加);
        float damageReduceP = player.weaponAttribute.SX访问器_减伤加成 + player.helmetAttibute.SX访问器_减伤加成 + player.handAttibute.SX访问器_减伤加成 + player.eyeAttibute.SX访问器_减伤加成;

        float critDamageP = player.weaponAttribute.SX访问器_暴击伤害加成 + player.helmetAttibute.SX访问器_暴击伤害加成 + player.handAttibute.SX访问器_暴击伤害加成 + player.eyeAttibute.SX访问器_暴击伤害加成 + GameManager.instance.playerSkill.DL * 0.2f;
        equiHit = player.weaponAttribute.EquiHit + player.helmetAttibute.EquiHit + player.handAttibute.EquiHit + player.eyeAttibute.EquiHit;
        // Crit damage taken reduction includes 0.2 per HLP point.
        float takenCritReduceP = player.weaponAttribute.SX访问器_受暴击伤害 + player.helmetAttibute.SX访问器_受暴击伤害 + player.handAttibute.SX访问器_受暴击伤害 + player.eyeAttibute.SX访问器_受暴击伤害 + GameManager.instance.playerSkill.HLP * 0.2f;

        float finalDamageP = player.weaponAttribute.SX访问器_最终伤害加成 + player.helmetAttibute.SX访问器_最终伤害加成 + player.handAttibute.SX访问器_最终伤害加成 + player.eyeAttibute.SX访问器_最终伤害加成;
        NotArmor_Self = player.weaponAttribute.SX访问器_忽视防御 + player.helmetAttibute.SX访问器_忽视防御 + player.handAttibute.SX访问器_忽视防御 + player.eyeAttibute.SX访问器_忽视防御;
        NotMiss_Self = player.weaponAttribute.SX访问器_忽视闪避 + player.helmetAttibute.SX访问器_忽视闪避 + player.handAttibute.SX访问器_忽视闪避 + player.eyeAttibute.SX访问器_忽视闪避;
        float lifeAbsorptAdd = player.weaponAttribute.SX访问器_吸血 + player.helmetAttibute.SX访问器_吸血 + player.handAttibute.SX访问器_吸血 + player.eyeAttibute.SX访问器_吸血;//吸血增加
        // Crit rate above 100 turns into extra crit damage, and anything at or below 100 gives 0.
        // For example, Cirt 130 gives 30, so crit damage shows 150 + bonuses + 30.
        PCrit = player.Cirt - 100;

        if (PCrit <= 0)
        {
            PCrit = 0;
        }


        // The affix share is percent / 100 × base. For example, base HP 500 with 20% prints
        // +100.0. The passive share uses the ND-based percentage the same way.
        playerInfoPlusTMP.text = "生命 " + player.HPMax.ToString("f1")
            + " <color=#ABABAB>[基础</color>+" + luo_HP.ToString("f1")
            + "<color=#ABABAB>][词条</color><color=#C88067>+" + (equiHPP / 100 * luo_HP).ToString("f1")
            + "</color><color=#ABABAB>][被动</color><color=#6DC867>+" + (luoZD_HPP / 100 * luo_HP).ToString("f1")
            + "</color><color=#ABABAB>]</color>";

        playerInfoPlusTMP.text += "\r\n" + "攻击 " + player.Damage.ToString("f1")
            + " <color=#ABABAB>[基础</color>+" + luo_Damage.ToString("f1")
            + "<color=#ABABAB>][词条</color><color=#C88067>+" + (equiDamageP / 100 * luo_Damage).ToString("f1")
            + "</color><color=#ABABAB>][被动</color><color=#6DC867>+" + (luoZD_DamageP / 100 * luo_Damage).ToString("f1")
            + "</color><color=#ABABAB>]</color>";

        playerInfoPlusTMP.text += "\r\n" + "防御 " + player.Amor.ToString("f1")
            + " <color=#ABABAB>[基础</color>+" + luo_Amor.ToString("f1")
            + "<color=#ABABAB>][词条</color><color=#C88067>+" + (equiAmorP / 100 * luo_Amor).ToString("f1")
            + "</color><color=#ABABAB>][被动</color><color=#6DC867>+" + (luoZD_AmorP / 100 * luo_Amor).ToString("f1")
            + "</color><color=#ABABAB>]</color>";

        // The crit passive is shown as the flat PF value, not scaled by base crit like the other
        // lines.
        playerInfoPlusTMP.text += "\r\n" + "暴击 " + player.Cirt.ToString("f1")
            + " <color=#ABABAB>[基础</color>+" + luo_Cirt.ToString("f1")
            + "<color=#ABABAB>][词条</color><color=#C88067>+" + (equiCirtP / 100 * luo_Cirt).ToString("f1")
            + "</color><color=#ABABAB>][被动</color><color=#6DC867>+" + luoZD_JueXue_Int.ToString("f1")
            + "</color><color=#ABABAB>]</color>";

        playerInfoPlusTMP.text += "\r\n" + "闪避 " + player.Miss.ToString("f1")
            + " <color=#ABABAB>[基础</color>+" + luo_Miss.ToString("f1")
            + "<color=#ABABAB>][词条</color><color=#C88067>+" + (equiMissP / 100 * luo_Miss).ToString("f1")
            + "</color><color=#ABABAB>][被动</color><color=#6DC867>+" + (luoZD_NianYi_Int / 100 * luo_Miss).ToString("f1")
            + "</color><color=#ABABAB>]</color>";

        playerInfoPlusTMP.text += "\r\n" + "速度 " + player.SpeedMax.ToString("f1")
            + " <color=#ABABAB>[基础</color>+" + luo_SpeedMax.ToString("f1")
            + "<color=#ABABAB>][词条</color><color=#C88067>+" + equiSpeedP.ToString("f1")
            + "</color><color=#ABABAB>][被动</color><color=#6DC867>+" + (luoZD_SpeedMaxP).ToString("f1")
            + "</color><color=#ABABAB>]</color>";

        // Armour reduction is A / (A + 100). For example, armour 50 shows 33.3% and armour 100
        // shows 50.0%.
        playerInfoPlusTMP.text += $"\r\n\r\n<color=#ABABAB>当前防御值可减少受到的伤害[</color><color=#6DC867>{player.Amor / (player.Amor + 100) * 100:f1}%</color><color=#ABABAB>]</color>";

        // Flat equipment hit plus the MZ share is printed twice with two decimals: once as hit and
        // once as the evasion it removes from the enemy.
        playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>当前命中[</color><color=#6DC867>{equiHit + luoShuXing:f2}</color><color=#ABABAB>]</color> <color=#ABABAB>攻击时可直接减少敌方闪避[</color><color=#6DC867>{equiHit + luoShuXing:f2}</color><color=#ABABAB>]</color>";
        // The optional lines below appear only when their totals are positive.
        if (damageReduceP > 0)
        {
            playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>额外减伤加成(防御减伤计算后)[</color><color=#6DC867>{damageReduceP.ToString("f1")}%</color><color=#ABABAB>]</color>";
        }
        playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>暴击伤害[</color><color=#6DC867>{150f + critDamageP + PCrit:f1}%</color><color=#ABABAB>],其中溢出暴击率转化的暴击伤害[</color><color=#6DC867>{PCrit:f1}</color>]</color>";
        if (takenCritReduceP > 0)
        {
            playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>受到暴击伤害减少(暴击伤害计算后)[</color><color=#6DC867>{takenCritReduceP.ToString("f1")}%</color><color=#ABABAB>]</color>";
        }
        if (finalDamageP > 0)
        {
            playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>最终伤害增加(所有伤害计算后)[</color><color=#6DC867>{finalDamageP.ToString("f1")}%</color><color=#ABABAB>]</color>";
        }
        //攻击附加状态
        if (NotArmor_Self > 0)
        {
            playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>攻击时[</color><color=#6DC867>{NotArmor_Self.ToString("f1")}%</color><color=#ABABAB>]概率无视敌方50%防御</color>";
        }
        if (NotMiss_Self > 0)
        {
            playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>攻击时[</color><color=#6DC867>{NotMiss_Self.ToString("f1")}%</color><color=#ABABAB>]概率无视敌方闪避</color>";
        }
        if (lifeAbsorptAdd > 0f)
        {
            playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>攻击时[</color><color=#6DC867>{lifeAbsorptAdd.ToString("f1")}%</color><color=#ABABAB>]概率回复自身1%-3%最大生命值</color>";
        }
        // Shown only when CS is above zero. The chance is 0.5 per CS point, plus 20 points when
        // DunFanBool is set. For example, CS 10 shows 5.0%, or 25.0% with DunFanBool.
        if (GameManager.instance.playerSkill.CS > 0)
        {
            if (player.DunFanBool)
            {
                playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>当前生命低于或等于7.5%且被攻击时[</color><color=#6DC867>{GameManager.instance.playerSkill.CS * 0.5f + 20:f1}%</color><color=#ABABAB>]概率免疫本次伤害并反伤2-6倍伤害</color>";
            }
            else
            {
                playerInfoPlusTMP.text += $"\r\n<color=#ABABAB>当前生命低于或等于7.5%且被攻击时[</color><color=#6DC867>{GameManager.instance.playerSkill.CS * 0.5f:f1}%</color><color=#ABABAB>]概率免疫本次伤害并反伤2-6倍伤害</color>";
            }
        }
    }
    /// <summary>
    /// An anchored x other than 0 means the panel is closed. Opening moves it to 0, activates it
    /// and rebuilds the breakdown. Closing parks it at x -4000 and deactivates it.
    /// </summary>
    public void ShowPlayerInofPlusUI()
    {
        if (playerInofPlusUI.anchoredPosition.x != 0f)
        {
            playerInofPlusUI.anchoredPosition = new Vector2(0, playerInofPlusUI.anchoredPosition.y);
            playerInofPlusUI.gameObject.SetActive(true);
            PlayerInofPlus();
        }
        else
        {
            playerInofPlusUI.anchoredPosition = new Vector2(-4000, playerInofPlusUI.anchoredPosition.y);
            playerInofPlusUI.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Passing true with a current monster fills the monster panel and plays its show animation.
    /// Passing false, or having no monster, plays the hide animation instead.
    /// </summary>
    public void MansterInfoTMPShow(bool _isManster)
    {
        if (_isManster && GameManager.instance.MansterInfo != null)
        {
            // GameMode 999 marks a PK fight. Name and stats then come from the matched opponent in
            // pKData, and the skill area shows only the opponent's level.
            if (GameManager.instance.MansterInfo.GameMode == 999)
            {
                mansterInfoTMPName.text = GameManager.instance.pKData.pkName;
                mansterInfoTMP.text = $"生命 {GameManager.instance.pKData.hp.ToString("0")}" +
                $"\r\n攻击 {GameManager.instance.pKData.damage.ToString("f1")}" +
                $"\r\n防御 {GameManager.instance.pKData.amor.ToString("f1")}" +
                $"\r\n暴击 {GameManager.instance.pKData.cirt.ToString("f1")}" +
                $"\r\n闪避 {GameManager.instance.pKData.miss.ToString("f1")}" +
                $"\r\n速度 {GameManager.instance.pKData.speedMax.ToString("f1")}";
                mainCanvas.animator.Play("UIanimMansterPanel");

                mansterSkillTMP.text = "";
                mansterSkillTMP.text += $"等级[{GameManager.instance.pKData.level}]";
            }
            else
            {
                mansterInfoTMPName.text = GameManager.instance.MansterInfo.masterName;
                // Normal fights show the monster's current HP with no decimals and the rest of its
                // stats from mansterData with one decimal.
                mansterInfoTMP.text = $"生命 {GameManager.instance.MansterInfo.HP.ToString("0")}" +
                $"\r\n攻击 {GameManager.instance.MansterInfo.mansterData.damage.ToString("f1")}" +
                $"\r\n防御 {GameManager.instance.MansterInfo.mansterData.amor.ToString("f1")}" +
                $"\r\n暴击 {GameManager.instance.MansterInfo.mansterData.cirt.ToString("f1")}" +
                $"\r\n闪避 {GameManager.instance.MansterInfo.mansterData.miss.ToString("f1")}" +
                $"\r\n速度 {GameManager.instance.MansterInfo.mansterData.speedMax.ToString("f1")}";
                mainCanvas.animator.Play("UIanimMansterPanel");

                mansterSkillTMP.text = "";
                // A monster with none of these six skill values set leaves the skill text empty.
                // The panel has already been filled and animated, so returning here skips only the
                // skill tags.
                if (GameManager.instance.MansterInfo.mansterSkill.MSL_AddHP == 0 &&
                GameManager.instance.MansterInfo.mansterSkill.MSL_NotArmor == 0 &&
                GameManager.instance.MansterInfo.mansterSkill.MSL_NotMiss == 0 &&
                GameManager.instance.MansterInfo.mansterSkill.MSL_NotSkill == 0 &&
                GameManager.instance.MansterInfo.mansterSkill.MSL_SowdSkill == 0 &&
                GameManager.instance.MansterInfo.mansterSkill.MSL_AddAttack == 0)
                {
                    return;
                }
                // Each skill value above zero adds one bracketed tag on its own line.
                if (GameManager.instance.MansterInfo.mansterSkill.MSL_AddHP > 0)
                {
                    mansterSkillTMP.text += $"[回复]\r\n";
                }
                if (GameManager.instance.MansterInfo.mansterSkill.MSL_NotArmor > 0)
                {
                    mansterSkillTMP.text += $"[无视防御]\r\n";
                }
                if (GameManager.instance.MansterInfo.mansterSkill.MSL_NotMiss > 0)
                {
                    mansterSkillTMP.text += $"[无视闪避]\r\n";
                }
                if (GameManager.instance.MansterInfo.mansterSkill.MSL_NotSkill > 0)
                {
                    mansterSkillTMP.text += $"[技能闪避]\r\n";
                }
                if (GameManager.instance.MansterInfo.mansterSkill.MSL_AddAttack > 0)
                {
                    mansterSkillTMP.text += $"[攻击成长]\r\n";
                }
                if (GameManager.instance.MansterInfo.mansterSkill.MSL_SowdSkill > 0)
                {
                    mansterSkillTMP.text += $"[炎爆剑击]\r\n";
                }
            }

        }
        else
        {
            // Plays the hide state only when the show state is current on layer 0, so repeated
            // hide calls do not restart the hide animation.
            if (mainCanvas.animator.GetCurrentAnimatorStateInfo(0).IsName("UIanimMansterPanel"))
            {
                mainCanvas.animator.Play("UIanimMansterPanel0");
            }

        }
    }

    /// <summary>
    /// Floats the message above the player: offset 0.5 up, height 0.2, speed 1, with no start
    /// delay.
    /// </summary>
    public void PickItem(string _string, Color _color)
    {
        ShowText(player.transform, new Vector3(0, 0.5f), 0.2f, 1, _string, _color);
    }

    //时间流逝更新的UI
    private void UpdateOtherUI()
    {
        // Called from Update every frame, so these counters follow gold, level, floor and potion
        // counts without explicit refresh calls.
        levelTMP.text = "等级 " + player.Level;
        goldTMP.text = "金币 " + player.Gold;
        mansterCountTMP.text = "怪物 " + GameManager.instance.nowLevelMapMansterCount;
        mapLayerTMP.text = $"F {GameManager.instance.nowLevelMapLayer}/{GameManager.instance.nowLevelMapMaxLayer}";
        hpItemTMP.text = player.HPItem.ToString("0");
        mpItemTMP.text = player.MPItem.ToString("0");
        // Previews the HP potion as 20% of HPMax scaled by YG percent, cut to a whole number. For
        // example, HPMax 500 and YG 50 give 100 + 50 = 150.
        hpItemInfoTMP.text = $"+{((int)(player.HPMax * 0.2f + player.HPMax * 0.2f * (GameManager.instance.playerSkill.YG / 100f)))}HP";
        // Previews the MP potion as 20 plus YG percent of 20. For example, YG 50 gives 30.
        mpItemInfoTMP.text = $"+{(20 + (int)(20 * (GameManager.instance.playerSkill.YG / 100f)))}MP";
    }

    //使用药水
    public void UseHPItem()
    {
        // Does nothing when no potions are left or HP is already full. Heals 20% of HPMax scaled
        // by YG, rounded up. For example, HPMax 333 and YG 0 give 66.6, which rounds to 67, and HP
        // is then capped at HPMax.
        if (player.HPItem > 0 && player.HP < player.HPMax)
        {
            float hpAdd = player.HPMax;
            hpAdd *= 0.2f;
            hpAdd += hpAdd * (GameManager.instance.playerSkill.YG / 100f);
            player.HP += Mathf.CeilToInt(hpAdd);
            if (player.HP > player.HPMax)
            {
                player.HP = player.HPMax;
            }
            player.HPItem--;
            // Counts one use toward intYG on every potion actually consumed.
            GameManager.instance.playerSkill.intYG++;
        }
    }
    public void UseMPItem()
    {
        // Compares against HPMax's MP counterpart, MPMax, cut to a whole number. MP is then capped
        // at that value, so the fractional part of MPMax is never reached.
        if (player.MPItem > 0 && player.MP < (int)player.MPMax)
        {
            player.MP += 20 + (int)(20 * (GameManager.instance.playerSkill.YG / 100f));
            if (player.MP > (int)player.MPMax)
            {
                player.MP = (int)player.MPMax;
            }
            player.MPItem--;
            // An MP potion counts toward both intYG and intHL.
            GameManager.instance.playerSkill.intYG++;
            GameManager.instance.playerSkill.intHL++;
        }
    }
    /// <summary>
    /// Opens at fixed position (278.7, 1139) and parks at x 799 when closed. The y value is fixed
    /// rather than taken from the current position.
    /// </summary>
    public void ShowDaoCaoRenUI(bool _bool)
    {
        if (_bool)
        {
            稻草人UI.gameObject.SetActive(true);

            稻草人UI.anchoredPosition = new Vector2(278.7f, 1139f);
        }
        else
        {
            稻草人UI.gameObject.SetActive(false);
            稻草人UI.anchoredPosition = new Vector2(799f, 1139f);
        }
    }
    /// <summary>
    /// Same pattern as the scarecrow panel, but at y 1501.
    /// </summary>
    public void ShowShuaTaBeiShuUI(bool _bool)
    {
        if (_bool)
        {
            刷塔倍数UI.gameObject.SetActive(true);
            刷塔倍数UI.anchoredPosition = new Vector2(278.7f, 1501f);
        }
        else
        {
            刷塔倍数UI.gameObject.SetActive(false);
            刷塔倍数UI.anchoredPosition = new Vector2(799f, 1501f);
        }
    }
    /// <summary>
    /// Spawns pooled floating text at the target. When the target is mirrored (negative x scale),
    /// the x offset is flipped so the text stays on the side it faces. Nothing is spawned when
    /// isShowText is off.
    /// </summary>
    public void ShowText(Transform _trans, Vector3 _Dis, float _h, float _speed, string _text, Color _color, float _startTime = 0)
    {
        if (_trans.localScale.x < 0)
        {
            _Dis = new Vector3(-_Dis.x, _Dis.y, _Dis.z);
        }
        if (GameManager.instance.isShowText)
        {
            GameObject obj;
            obj = PoolManager.instance.SpawnFromPool("DamageText", _trans.position, Quaternion.identity, 0);
            // The start position is flattened to z 0 before being handed to the DamageCanvas.
            obj.GetComponent<DamageCanvas>().Show(new Vector3(_trans.position.x, _trans.position.y, 0), _Dis, _h, _speed, _text, _color, _startTime);
        }
    }
    /// <summary>
    /// Starts a new coroutine for every call. Because the countdown field is shared, a call while a
    /// tip is showing replaces the text and restarts the hold time instead of queuing a second tip.
    /// </summary>
    public void ShowLiftTipsUI(string _hendString, string _bottomString)
    {
        StartCoroutine(ShowLiftTipsUI_IE(_hendString, _bottomString));
    }

    IEnumerator ShowLiftTipsUI_IE(string _hendString, string _bottomString)
    {
        // The timer is reset before the visibility check, so a call made during the hold phase
        // extends the tip even though this coroutine then does nothing more.
        time = 2.6f;
        提示小框框头部TMP.text = _hendString;
        提示小框框底部TMP.text = _bottomString;
        // Animates only when the tip is hidden. Once it has reached -540, later coroutines skip
        // the whole block.
        if (提示小框框本体.anchoredPosition.x < -540f)
        {
            提示小框框本体.anchoredPosition = new Vector2(-1000, 提示小框框本体.anchoredPosition.y);
            while (提示小框框本体.anchoredPosition.x < -540f)
            {
                // Moves 36 units per fixed step from -1000 toward -540, so the slide-in takes
                // about 13 steps.
                提示小框框本体.anchoredPosition = Vector3.MoveTowards(提示小框框本体.anchoredPosition, new Vector3(-540f, 提示小框框本体.anchoredPosition.y), 0.6f * 60);
                yield return new WaitForFixedUpdate();
            }
            while (time > 0)
            {
                time -= Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            // The tip disappears by snapping back off-screen, with no slide-out.
            提示小框框本体.anchoredPosition = new Vector2(-1000, 提示小框框本体.anchoredPosition.y);
        }
    }

    //其它的十分提示UI
    public void ShowReTipsUI(string _hendString, string _bottomString)
    {
        // The texts are written on every call, even when the call hides the box.
        Y提示小框框头部TMP.text = _hendString;
        Y提示小框框底部TMP.text = _bottomString;
        // Exactly 118 means shown, and the call hides it. Any other x, including 590, shows it.
        if (Y提示小框框本体.anchoredPosition.x == 118f)
        {
            Y提示小框框本体.anchoredPosition = new Vector2(590f, Y提示小框框本体.anchoredPosition.y);
        }
        else
        {
            Y提示小框框本体.anchoredPosition = new Vector2(118f, Y提示小框框本体.anchoredPosition.y);
        }
    }
    /// <summary>
    /// When raycasts are blocked the panel is closed, so this call opens it, and the reverse. One
    /// button can therefore both open and close it.
    /// </summary>
    public void ShowUpLevelUI2()
    {
        ShowUpLevelUI(movePanel.blocksRaycasts);
    }
    //显示或关闭入场介绍UI
    public void ShowUpLevelUI(bool _bool)
    {
        // Opening unblocks movePanel's raycasts, which also records the open state, refreshes the
        // point count and slides the panel in. Closing restores the flag and snaps the panel out
        // without deactivating it.
        if (_bool)
        {
            movePanel.blocksRaycasts = false;
            sxDianText.text = GameManager.instance.player.ShuXinDian.ToString();
            StartCoroutine(ShowUpLevelUIIE(60f));
        }
        else
        {
            movePanel.blocksRaycasts = true;
            upLevelKK.anchoredPosition = new Vector2(1422f, upLevelKK.anchoredPosition.y);
        }
    }
    /// <summary>
    /// Moves _speed units per fixed step until x reaches 270. From 1422 at speed 60 that takes 20
    /// steps, and MoveTowards lands the last step exactly on 270.
    /// </summary>
    IEnumerator ShowUpLevelUIIE(float _speed)
    {
        upLevelKK.gameObject.SetActive(true);
        while (upLevelKK.anchoredPosition.x > 270f)
        {
            upLevelKK.anchoredPosition = Vector3.MoveTowards(upLevelKK.anchoredPosition, new Vector2(270f, upLevelKK.anchoredPosition.y), _speed);
            yield return new WaitForFixedUpdate();
        }
    }
    //显示需求金币UI
    public void ShowNeedGoldUI()
    {
        // Toggles between x 0 (open) and x -5000 (closed).
        if (needGoldUI.anchoredPosition.x != 0)
        {
            needGoldUI.gameObject.SetActive(true);
            needGoldUI.anchoredPosition = new Vector2(0, needGoldUI.anchoredPosition.y);
        }
        else
        {
            needGoldUI.anchoredPosition = new Vector2(-5000, needGoldUI.anchoredPosition.y);
            needGoldUI.gameObject.SetActive(false);
        }
    }
    //显示与关闭血瓶购买UI
    public void ShowBuyHPItemUI()
    {
        // Opening also sends a "ChaPB" request for the player's name. Its result is not used here.
        if (购买血瓶UI.anchoredPosition.x != 0)
        {
            购买血瓶UI.gameObject.SetActive(true);
            购买血瓶UI.anchoredPosition = new Vector2(0, 购买血瓶UI.anchoredPosition.y);
            Key.instance.SeverNewName("ChaPB|" + GameManager.instance.player.PlayerName, true);
        }
        else
        {
            购买血瓶UI.anchoredPosition = new Vector2(-5000, 购买血瓶UI.anchoredPosition.y);
            购买血瓶UI.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The full-stock check comes first, so a full stock reports that even when gold is short.
    /// Every outcome is shown both as floating text and in the log.
    /// </summary>
    public void Buy1HPItem()
    {
        if (player.HPItem >= 10)
        {
            PickItem("药品已满,无法购买", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\n药品已满,无法购买\r\n\r\n";
            return;
        }
        // Exactly 25 gold is enough, leaving 0.
        if (player.Gold - 25 >= 0)
        {
            player.Gold -= 25;
            player.HPItem += 1;
            PickItem("购买了药品 1个", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\n购买了药品 1个\r\n\r\n";
        }
        else
        {
            PickItem("金币不足", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\n金币不足\r\n\r\n";
        }
    }

    public void Buy5HPItem()
    {
        if (player.HPItem >= 10)
        {
            PickItem("红药水已满,无法购买", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\n红药水已满,无法购买\r\n\r\n";
            return;
        }
        // Five red potions cost 99 gold, checked and spent the same way as a single one.
        if (player.Gold >= 99)
        {
            player.Gold -= 99;
            player.HPItem += 5;
            PickItem("购买了红药水 5个", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\n购买了红药水 5个\r\n\r\n";
        }
        else
        {
            PickItem("金币不足", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\n金币不足\r\n\r\n";
        }
    }

    /// <summary>
    /// Spends no gold here. Whether five blue potions are added depends only on the boolean
    /// returned by the "MYS" request, and a false result is reported as not enough PB.
    /// </summary>
    public void Buy5MPItem()
    {
        if (player.MPItem >= 10)
        {
            PickItem("蓝药水已满,无法购买", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\n蓝药水已满,无法购买\r\n\r\n";
            return;
        }
        if (Key.instance.SeverNewName($"MYS|{GameManager.instance.player.PlayerName}", true))
        {
            player.MPItem += 5;
            PickItem("购买了蓝药水 5个", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\n购买了蓝药水 5个\r\n\r\n";
        }
        else
        {
            PickItem("PB不足", new Color(1f, 0.84313726f, 0f, 1f));
            attackInfoTMP.text += "\r\n\r\nPB不足\r\n\r\n";
        }
    }
    /// <summary>
    /// Opening hides the secondary board, shows the main one and starts the loading coroutine.
    /// Closing parks the main board at x -5000 and hides both boards.
    /// </summary>
    public void ShowPHBUI()
    {
        if (排行榜UI.anchoredPosition.x != 0)
        {
            排行榜UI2.gameObject.SetActive(false);
            排行榜UI.gameObject.SetActive(true);
            排行榜UI.anchoredPosition = new Vector2(0, 排行榜UI.anchoredPosition.y);
            StartCoroutine(ShowPHBDUQU());
        }
        else
        {
            排行榜UI.anchoredPosition = new Vector2(-5000, 排行榜UI.anchoredPosition.y);
            排行榜UI.gameObject.SetActive(false);
            排行榜UI2.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Fills the bar by 0.01 per fixed step, about 100 steps, before anything is requested. It then
    /// resets the bar so the next opening starts empty, hides the loader and stores the "phb"
    /// response in PHB.phbstr.
    /// </summary>
    IEnumerator ShowPHBDUQU()
    {
        排行榜读取UI.gameObject.SetActive(true);
        while (排行榜读取.fillAmount < 1f)
        {
            yield return new WaitForFixedUpdate();
            排行榜读取.fillAmount += 0.01f;
        }
        排行榜读取.fillAmount = 0f;
        排行榜读取UI.gameObject.SetActive(false);
        PHB.phbstr = Key.instance.ShuJuKuSend("phb", true, 0);
    }
    /// <summary>
    /// Toggles the death panel between x 0 and x -4000.
    /// </summary>
    public void ShowPlayerDieUI()
    {
        if (playerDieUI.anchoredPosition.x != 0)
        {
            playerDieUI.anchoredPosition = new Vector2(0, playerDieUI.anchoredPosition.y);
            playerDieUI.gameObject.SetActive(true);
        }
        else
        {
            playerDieUI.anchoredPosition = new Vector2(-4000, playerDieUI.anchoredPosition.y);
            playerDieUI.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Mode 0 toggles the item-drop panel. Mode 1 always closes it. Any other mode does nothing.
    /// </summary>
    public void ShowBox2UI(int mode = 0)
    {
        if (mode == 0)
        {
            if (装备获取UI.anchoredPosition.x == 0)
            {
                装备获取UI.anchoredPosition = new Vector2(5000, 装备获取UI.anchoredPosition.y);
                装备获取UI.gameObject.SetActive(false);
            }
            else
            {
                装备获取UI.anchoredPosition = new Vector2(0, 装备获取UI.anchoredPosition.y);
                装备获取UI.gameObject.SetActive(true);
            }
            return;
        }
        if (mode == 1)
        {
            装备获取UI.anchoredPosition = new Vector2(5000, 装备获取UI.anchoredPosition.y);
            装备获取UI.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// True places the tower chest panel at x 0 and activates it. False parks it at x 5000 and
    /// hides it.
    /// </summary>
    public void ShowTaBoxUI(bool _bool)
    {
        if (_bool == false)
        {
            塔箱子UI.anchoredPosition = new Vector2(5000, 装备获取UI.anchoredPosition.y);
            塔箱子UI.gameObject.SetActive(false);
        }
        else
        {
            塔箱子UI.anchoredPosition = new Vector2(0, 装备获取UI.anchoredPosition.y);
            塔箱子UI.gameObject.SetActive(true);
        }
    }
    //查看详细装备的ui
    public void ShowPlayerItemInfoUI(bool _bool = false)
    {
        // With true, the upload button is hidden first, and each slot's upgrade button appears
        // only when that slot holds an item. The toggle below still runs, so if the panel was
        // already open, it closes and these buttons are hidden again.
        if (_bool)
        {
            UPDATAPlayer.interactable = false;
            UPDATAPlayer.blocksRaycasts = false;
            UPDATAPlayer.alpha = 0;
            if (player.weaponAttribute.SX访问器_装备品质 > 0)
            {
                QHbuttonWP.interactable = true;
                QHbuttonWP.blocksRaycasts = true;
                QHbuttonWP.alpha = 1;
            }
            if (player.helmetAttibute.SX访问器_装备品质 > 0)
            {
                QHbuttonHLM.interactable = true;
                QHbuttonHLM.blocksRaycasts = true;
                QHbuttonHLM.alpha = 1;
            }
            if (player.handAttibute.SX访问器_装备品质 > 0)
            {

                QHbuttonHAND.interactable = true;
                QHbuttonHAND.blocksRaycasts = true;
                QHbuttonHAND.alpha = 1;
            }
            if (player.eyeAttibute.SX访问器_装备品质 > 0)
            {
                QHbuttonEYE.interactable = true;
                QHbuttonEYE.blocksRaycasts = true;
                QHbuttonEYE.alpha = 1;
            }

        }
        // x 0 means the detail panel is open, so this branch closes it. All four upgrade buttons
        // are hidden and the camera mode is set.
        if (武器详情UI.anchoredPosition.x == 0f)
        {
            武器详情UI.anchoredPosition = new Vector2(-5000, 装备获取UI.anchoredPosition.y);
            QHbuttonHLM.interactable = false;
            QHbuttonHLM.blocksRaycasts = false;
            QHbuttonHLM.alpha = 0;
            QHbuttonWP.interactable = false;
            QHbuttonWP.blocksRaycasts = false;
            QHbuttonWP.alpha = 0;
            QHbuttonHAND.interactable = false;
            QHbuttonHAND.blocksRaycasts = false;
            QHbuttonHAND.alpha = 0;
            QHbuttonEYE.interactable = false;
            QHbuttonEYE.blocksRaycasts = false;
            QHbuttonEYE.alpha = 0;
            武器详情UI.gameObject.SetActive(false);
            GameManager.instance.player.CamerSet(1);
            // The upload button returns only when at least 3 seconds have passed since the last
            // upload. Showing it resets upTime, so it reappears after 3 seconds only when the
            // button was used again.
            if (upTime >= 3)
            {
                UPDATAPlayer.interactable = true;
                UPDATAPlayer.blocksRaycasts = true;
                UPDATAPlayer.alpha = 1;
                upTime = 0f;
            }
            else
            {
                UPDATAPlayer.interactable = false;
                UPDATAPlayer.blocksRaycasts = false;
                UPDATAPlayer.alpha = 0;
            }

        }
        else
        {
            // Opening sets the same camera mode as closing.
            武器详情UI.anchoredPosition = new Vector2(0, 装备获取UI.anchoredPosition.y);
            武器详情UI.gameObject.SetActive(true);
            GameManager.instance.player.CamerSet(1);
        }
    }

    /// <summary>
    /// _int is the number of PK attempts left. With attempts left, a matched opponent (pKData.level
    /// above 0) enables only the challenge button, and no opponent enables only the match button.
    /// With none left, both buttons are disabled.
    /// </summary>
    public void PKbuttonUpdata(int _int = 0)
    {
        if (_int > 0)
        {
            if (GameManager.instance.pKData.level > 0)
            {
                PKtiaozhanButton.interactable = true;
                PKpipeiButton.interactable = false;
            }
            else
            {
                PKtiaozhanButton.interactable = false;
                PKpipeiButton.interactable = true;
            }
        }
        else
        {
            PKtiaozhanButton.interactable = false;
            PKpipeiButton.interactable = false;
        }

    }

    /// <summary>
    /// Opening requests the score string for this player. A reply with one field or none is treated
    /// as a network failure: the log is replaced rather than appended, and the panel stays closed.
    /// </summary>
    public void ShowPKUI(bool _bool)
    {
        if (_bool)
        {
            string[] strArr = Key.instance.GetPKJF($"GETPKJF|{GameManager.instance.player.PlayerName}", true).Split(',');
            print(strArr.Length);
            if (strArr.Length <= 1)
            {
                attackInfoTMP.text = "网络请求失败\r\n\r\n";
                return;
            }
            // Field 0 is the score and field 1 the remaining attempts. int.Parse throws if field 1
            // is not an integer, which stops the method before the panel opens.
            PKDATARED.instance.jifenTmp.text = $"你的积分: {strArr[0]}";
            PKDATARED.instance.infoCount.text = $"剩余挑战次数: {strArr[1]}";
            PKbuttonUpdata(int.Parse(strArr[1]));
            // A pKData level of 0 or less means no opponent is matched yet.
            if (GameManager.instance.pKData.level <= 0)
            {
                PKDATARED.instance.infoTmp.text = "请匹配对手";
            }
            else
            {
                PKDATARED.instance.infoTmp.text = "已经匹配到积分相近的对手\r\n[" + GameManager.instance.pKData.pkName + "] 积分<" + GameManager.instance.pKData.jifen + ">";
            }
            PKUI.gameObject.SetActive(true);
            PKUI.anchoredPosition = new Vector2(0, PKUI.anchoredPosition.y);
        }
        else
        {
            // Closing disables both PK buttons before hiding the panel at x 5999.
            PKbuttonUpdata(0);
            PKUI.gameObject.SetActive(false);
            PKUI.anchoredPosition = new Vector2(5999, PKUI.anchoredPosition.y);
        }
    }
    /// <summary>
    /// Closing the PK death panel also revives the player with 1 HP, clears IsPKDie, re-enables the
    /// listed menu and potion buttons and calls CRTC.
    /// </summary>
    public void ShowPKDIEUI(bool _bool)
    {
        if (_bool)
        {
            PKDIEUI.gameObject.SetActive(true);
            PKDIEUI.anchoredPosition = new Vector2(0, PKDIEUI.anchoredPosition.y);
        }
        else
        {
            PKDIEUI.gameObject.SetActive(false);
            PKDIEUI.anchoredPosition = new Vector2(-4000, PKDIEUI.anchoredPosition.y);
            GameManager.instance.player.HP = 1;
            GameManager.instance.player.IsPKDie = false;
            instance.SetButton.interactable = true;
            instance.jiangliButton.interactable = true;
            instance.BagButton.interactable = true;
            instance.HPButton.interactable = true;
            instance.MPButton.interactable = true;
            GameManager.instance.player.CRTC();
        }
    }
    /// <summary>
    /// Hides the upload button and restarts the upload timer first, so the button stays hidden for
    /// at least 3 seconds. It then gathers the player's stats and uploads them when the level and
    /// equipment checks below pass.
    /// </summary>
    public void UPPlayerData()
    {
        UPDATAPlayer.interactable = false;
        UPDATAPlayer.blocksRaycasts = false;
        UPDATAPlayer.alpha = 0;
        upTime = 0f;
        string[] playerName;
        float playerHpMax, playerMpMax, playerDamage, playerAmor, playerCirt, playerMiss, playerSpeedMax, playerLevel;
        int weaponQuality, helmetQuality, handQuality, eyeQuality;
        int weaponLevel, helmetLevel, handLevel, eyeLevel;
        int cs, pf, hL;
        float playerHit, ignorePlayerMiss, ignorePlayerArmor, bloodSuckingAttack,
        lowDemagePercentage, finalCritDamagePercentage, weaponEquiDamage, takenCritDamagePercentage, finalDamagePercentage;

        // Only the part of the name before the first '=' is written into the record.
        playerName = player.PlayerName.Split('=');
        playerHpMax = player.HPMax;
        playerMpMax = player.MPMax;
        playerDamage = player.Damage;
        playerAmor = player.Amor;
        playerCirt = player.Cirt;
        playerMiss = player.Miss;
        playerSpeedMax = player.SpeedMax;
        playerLevel = player.Level;

        // Hit uses the same formula as the breakdown panel: flat equipment hit plus 0.05 per MZ
        // point.
        playerHit = player.eyeAttibute.EquiHit + player.weaponAttribute.EquiHit + player.handAttibute.EquiHit + player.helmetAttibute.EquiHit + GameManager.instance.playerSkill.MZ * 0.05f;//装备无视闪避
        cs = GameManager.instance.playerSkill.CS;
        pf = GameManager.instance.playerSkill.PF;
        hL = GameManager.instance.playerSkill.HL;
        ignorePlayerMiss = GameManager.instance.player.weaponAttribute.SX访问器_忽视闪避 + GameManager.instance.player.helmetAttibute.SX访问器_忽视闪避 + GameManager.instance.player.handAttibute.SX访问器_忽视闪避 + GameManager.instance.player.eyeAttibute.SX访问器_忽视闪避;
        ignorePlayerArmor = GameManager.instance.player.weaponAttribute.SX访问器_忽视防御 + GameManager.instance.player.helmetAttibute.SX访问器_忽视防御 + GameManager.instance.player.handAttibute.SX访问器_忽视防御 + GameManager.instance.player.eyeAttibute.SX访问器_忽视防御;
        bloodSuckingAttack = GameManager.instance.player.weaponAttribute.SX访问器_吸血 + GameManager.instance.player.helmetAttibute.SX访问器_吸血 + GameManager.instance.player.handAttibute.SX访问器_吸血 + GameManager.instance.player.eyeAttibute.SX访问器_吸血;
        lowDemagePercentage = player.weaponAttribute.SX访问器_减伤加成 + player.helmetAttibute.SX访问器_减伤加成 + player.handAttibute.SX访问器_减伤加成 + player.eyeAttibute.SX访问器_减伤加成;
        finalCritDamagePercentage = player.weaponAttribute.SX访问器_暴击伤害加成 + player.helmetAttibute.SX访问器_暴击伤害加成 + player.handAttibute.SX访问器_暴击伤害加成 + player.eyeAttibute.SX访问器_暴击伤害加成 + GameManager.instance.playerSkill.DL * 0.2f;
        takenCritDamagePercentage = player.weaponAttribute.SX访问器_受暴击伤害 + player.helmetAttibute.SX访问器_受暴击伤害 + player.handAttibute.SX访问器_受暴击伤害 + player.eyeAttibute.SX访问器_受暴击伤害 + GameManager.instance.playerSkill.HLP * 0.2f;
        finalDamagePercentage = player.weaponAttribute.SX访问器_最终伤害加成 + player.helmetAttibute.SX访问器_最终伤害加成 + player.handAttibute.SX访问器_最终伤害加成 + player.eyeAttibute.SX访问器_最终伤害加成;
        weaponQuality = player.weaponAttribute.SX访问器_装备品质;
        helmetQuality = player.helmetAttibute.SX访问器_装备品质;
        handQuality = player.handAttibute.SX访问器_装备品质;
        eyeQuality = player.eyeAttibute.SX访问器_装备品质;
        weaponLevel = player.weaponAttribute.SX访问器_装备等级;
        helmetLevel = player.helmetAttibute.SX访问器_装备等级;
        handLevel = player.handAttibute.SX访问器_装备等级;
        eyeLevel = player.eyeAttibute.SX访问器_装备等级;
        weaponEquiDamage = player.weaponAttribute.EquiDamage;

        // Comma-separated in a fixed field order. The reader of this record depends on positions,
        // so fields must not be reordered or dropped. Floats are written with '.' decimals in
        // every locale.
        string PKShuJuStr = playerName[0] + "," +
        playerHpMax.ToString(CultureInfo.InvariantCulture) + "," +
        playerMpMax.ToString(CultureInfo.InvariantCulture) + "," +
        playerDamage.ToString(CultureInfo.InvariantCulture) + "," +
        playerAmor.ToString(CultureInfo.InvariantCulture) + "," +
        playerCirt.ToString(CultureInfo.InvariantCulture) + "," +
        playerMiss.ToString(CultureInfo.InvariantCulture) + "," +
        playerSpeedMax.ToString(CultureInfo.InvariantCulture) + "," +
        playerLevel.ToString(CultureInfo.InvariantCulture) + "," +
        playerHit.ToString(CultureInfo.InvariantCulture) + "," +
        cs + "," +
        pf + "," +
        hL + "," +
        ignorePlayerMiss.ToString(CultureInfo.InvariantCulture) + "," +
        ignorePlayerArmor.ToString(CultureInfo.InvariantCulture) + "," +
        bloodSuckingAttack.ToString(CultureInfo.InvariantCulture) + "," +
        lowDemagePercentage.ToString(CultureInfo.InvariantCulture) + "," +
        finalCritDamagePercentage.ToString(CultureInfo.InvariantCulture) + "," +
        takenCritDamagePercentage.ToString(CultureInfo.InvariantCulture) + "," +
        finalDamagePercentage.ToString(CultureInfo.InvariantCulture) + "," +
        weaponQuality + "," +
        helmetQuality + "," +
        handQuality + "," +
        eyeQuality + "," +
        weaponLevel + "," +
        helmetLevel + "," +
        handLevel + "," +
        eyeLevel + "," +
        weaponEquiDamage.ToString(CultureInfo.InvariantCulture) + "," +
        GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 + "," +
        GameManager.instance.player.weaponAttribute.S_wg;//武器系数，不要扣

        // Above these limits only a warning is logged. Whether the upload happens depends on the
        // next check alone.
        if (playerDamage > 99999 || playerHpMax > 200000)
        {
            attackInfoTMP.text += "\r\n你数据正常吗?啊?就上传?修改器??上传修改数据一经发现封禁处理\r\n";
        }
        // Level 10 or lower, or any empty slot (quality 0 or less), blocks the upload with a
        // message. Otherwise the record is sent with the PKSJ tag.
        if (playerLevel <= 10 || weaponQuality <= 0 || helmetQuality <= 0 || handQuality <= 0 || eyeQuality <= 0)
        {
            attackInfoTMP.text += "\r\n等级低于三十级 或 未满四件装备,战五渣无法上传数据(但是你可以挑战\r\n";
        }
        else
        {
            Key.instance.UpPlayerData($"PKSJ|{player.playerName}|{PKShuJuStr}", true);
        }
    }
    //词条洗练
    public void ShowPlayerXCTUI()
    {
        // Opening calls updataXCTUI on the panel before activating it, so the reroll screen shows
        // current affixes. Both branches set the same camera mode.
        if (词条洗练UI.anchoredPosition.x == 0f)
        {
            词条洗练UI.anchoredPosition = new Vector2(-5000, 词条洗练UI.anchoredPosition.y);
            词条洗练UI.gameObject.SetActive(false);
            GameManager.instance.player.CamerSet(1);
        }
        else
        {
            词条洗练UI.anchoredPosition = new Vector2(0f, 词条洗练UI.anchoredPosition.y);
           词条洗练UI.GetComponent<XCT>().updataXCTUI();
            词条洗练UI.gameObject.SetActive(true);
            GameManager.instance.player.CamerSet(1);
        }
    }

    public void ShowQHorXCT()
    {
        // Toggles the upgrade-or-reroll chooser between x 0 and x -5000.
        if (强化或洗词条面板UI.anchoredPosition.x == 0f)
        {
            强化或洗词条面板UI.anchoredPosition = new Vector2(-5000, 强化或洗词条面板UI.anchoredPosition.y);
            强化或洗词条面板UI.gameObject.SetActive(false);
        }
        else
        {
            强化或洗词条面板UI.anchoredPosition = new Vector2(0f, 强化或洗词条面板UI.anchoredPosition.y);
            强化或洗词条面板UI.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Opening sends a "ChaPB" request and writes the bag-expansion cost as (bagCountMax − 15) ×
    /// 10. For example, a maximum of 20 costs 50, and a maximum of 15 shows 0.
    /// </summary>
    public void ShowPBUI()
    {
        if (PB服务中心UI.anchoredPosition.x == 0f)
        {
            PB服务中心UI.anchoredPosition = new Vector2(-5000, PB服务中心UI.anchoredPosition.y);
            PB服务中心UI.gameObject.SetActive(false);
        }
        else
        {
            PB服务中心UI.anchoredPosition = new Vector2(0f, PB服务中心UI.anchoredPosition.y);
            Key.instance.SeverNewName("ChaPB|" + GameManager.instance.player.PlayerName, true);
            PB服务中心UI.gameObject.SetActive(true);
            int _count = (Bag.instance.bagCountMax - 15) * 10;
            Bag.instance.PBBagCoutTMP.text = $"购买背包上限+1\r\n消耗{_count}";
        }
    }

    /// <summary>
    /// Toggles the shared confirm dialog between x 0 and x -1223. Callers that mean to close it
    /// must call this only while it is open.
    /// </summary>
    public void YesOrNo()
    {
        if (确认出售装备UI.anchoredPosition.x != 0)
        {
            确认出售装备UI.gameObject.SetActive(true);
            确认出售装备UI.anchoredPosition = new Vector2(0f, 确认出售装备UI.anchoredPosition.y);
        }
        else
        {
            确认出售装备UI.anchoredPosition = new Vector2(-1223f, 确认出售装备UI.anchoredPosition.y);
            确认出售装备UI.gameObject.SetActive(false);
        }
    }
    //YesOrNo按钮的回调函数
    public void YesOrNoCall(bool _OnOrOff)
    {
        // On confirm, reruns the pending action with its confirm flag set so it skips the dialog.
        // The mode is cleared either way, and the dialog is toggled closed.
        if (_OnOrOff)
        {
            if (yesOrNoMode == 1)
            {
                UseGetItem(true);
            }
            else if (yesOrNoMode == 2)
            {
                SellGetItem(true);
            }
            yesOrNoMode = 0;
            YesOrNo();
        }
        else
        {
            yesOrNoMode = 0;
            YesOrNo();
        }
    }
    //服务器起名
    public void NewName()
    {
        // Only when the rename request returns true is the player flagged as new and the PB panel
        // toggled. With PB open, that closes it.
        if (Key.instance.SeverNewName($"GaiMing2|{GameManager.instance.player.PlayerName}|-100", true))
        {
            GameManager.instance.IsNewPlayer = true;
            ShowPBUI();
        }
    }
    public void XiDian()
    {
        // On success, resets the base stats to armour 1, damage 2 and HP 100 and refunds one point
        // per level (level 37 gives 37 points). It then opens the point panel and toggles the PB
        // panel.
        if (Key.instance.SeverNewName($"XiDian2|{GameManager.instance.player.PlayerName}|-100", true))
        {
            player.JC_amor = 1;
            player.JC_damage = 2;
            player.JC_hpMax = 100;
            player.ShuXinDian = (int)player.Level;
            sxDianText.text = player.ShuXinDian.ToString();
            ShowUpLevelUI(true);
            ShowPBUI();
        }
    }
    //加点 0攻击 1防御 2生命 (洗点还原的三项)
    public void AddShuXin(int _int)
    {
        // Does nothing when no points are left. Choice 0 adds 1 damage, 1 adds 1 armour, and any
        // other value adds 10 HP. One point is spent each time.
        if (player.ShuXinDian <= 0)
        {
            return;
        }
        if (_int == 0)
        {
            player.JC_damage += 1;
        }
        else if (_int == 1)
        {
            player.JC_amor += 1;
        }
        else
        {
            player.JC_hpMax += 10;
        }
        player.ShuXinDian -= 1;
        sxDianText.text = player.ShuXinDian.ToString();
    }
    /// <summary>
    /// equiSpecies 0 to 3 selects the weapon, helmet, hand or eye slot. If the item already there
    /// is above quality 4 (S or SSR), the dialog opens with mode 1 and the method stops.
    /// YesOrNoCall calls back with true to equip it anyway.
    /// </summary>
    public void UseGetItem(bool _queRenMode = false)
    {
        if (GameManager.instance.equiGet.equiSpecies == 0)
        {
            if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 > 4)
            {
                if (!_queRenMode)
                {
                    YesOrNo();
                    yesOrNoMode = 1;
                    return;
                }
            }
        }
        if (GameManager.instance.equiGet.equiSpecies == 1)
        {
            if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 > 4)
            {
                if (!_queRenMode)
                {
                    yesOrNoMode = 1;
                    YesOrNo();
                    return;
                }
            }
        }
        if (GameManager.instance.equiGet.equiSpecies == 2)
        {
            if (GameManager.instance.player.handAttibute.SX访问器_装备品质 > 4)
            {
                if (!_queRenMode)
                {
                    yesOrNoMode = 1;
                    YesOrNo();
                    return;
                }
            }
        }
        if (GameManager.instance.equiGet.equiSpecies == 3)
        {
            if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 > 4)
            {
                if (!_queRenMode)
                {
                    yesOrNoMode = 1;
                    YesOrNo();
                    return;
                }
            }
        }
        // Equips the pending item, then toggles the drop panel, which closes it when it is open.
        GameManager.instance.equiGet.UpdatePlayerEquiAtt();
        ShowBox2UI();
    }
    public void SellGetItem(bool _queRenMode = false)
    {
        // Checks the quality of the dropped item itself, not the equipped one, before asking for
        // confirmation with mode 2.
        if (GameManager.instance.equiGet.equiQuality > 4)
        {
            if (!_queRenMode)
            {
                yesOrNoMode = 2;
                YesOrNo();
                return;
            }
        }
        GameManager.instance.equiGet.SellItem();
        ShowBox2UI();
    }
    //通过装备按钮控制的出售按钮ui
    public void SellOKTips(bool _bool)
    {
        // Closing also clears the stored callback, so a later confirm cannot run a callback left
        // over from an earlier sale.
        if (_bool)
        {
            确认出售装备UI2.gameObject.SetActive(true);
            确认出售装备UI2.anchoredPosition = new Vector2(0f, 确认出售装备UI2.anchoredPosition.y);
        }
        else
        {
            确认出售装备UI2.anchoredPosition = new Vector2(-1223f, 确认出售装备UI2.anchoredPosition.y);
            确认出售装备UI2.gameObject.SetActive(false);
            sellOKEvent = null;
        }
    }
    //出售按钮的回调函数
    public void SellOKCallBack(SellOKEvent _sellOKEvent)
    {
        sellOKEvent = _sellOKEvent;
    }
    /// <summary>
    /// Confirm runs the stored callback and then closes the dialog. A callback must have been
    /// stored through Sell确认 first, because invoking a null delegate throws.
    /// </summary>
    public void SellOKCallBackButton(bool _bool)
    {
        if (_bool)
        {
            sellOKEvent();
            SellOKTips(false);
        }
        else
        {
            SellOKTips(false);
        }
    }
    /// <summary>
    /// Shows the dialog and stores the callback, pairing each sale with its own confirmation.
    /// </summary>
    public void Sell确认(SellOKEvent _sellOKEvent)
    {
        SellOKTips(true);
        SellOKCallBack(_sellOKEvent);
    }

    //献祭强化
    //点击背包启动按钮的状态
    public void XianJiQH()
    {
        // ShowBagUI always hides the sacrifice panel, so the panel is enabled again after the bag
        // toggles.
        ShowBagUI();
        献祭强化UI.gameObject.SetActive(true);
    }
    /// <summary>
    /// Only quality 5 (S) and 6 (SSR) items can be sacrificed. The PB request for the matching tier
    /// must return true before anything else happens. XJindex then picks the target slot, where the
    /// sacrifice either rolls for a small gain (S) or always grants one (SSR), within per-slot
    /// caps.
    /// </summary>
    public void UseXianJiQH()
    {
        int SXMode = -1, QULITYAtt = showBagItem.nowEquiAttribute.SX访问器_装备品质;
        if (QULITYAtt < 5)
        {
            attackInfoTMP.text += "\r\n\r\n 只有 S 或 SSR 才能被献祭\r\n";
            return;
        }
        else if (QULITYAtt == 5)
        {
            SXMode = 0;
            bool _bool = Key.instance.SeverNewName($"XJQHS|{GameManager.instance.player.PlayerName}|-10", true);
            if (_bool == false)
            {
                attackInfoTMP.text += "\r\n\r\n PB 不足\r\n";
                return;
            }
        }
        else if (QULITYAtt == 6)
        {
            SXMode = 1;
            bool _bool = Key.instance.SeverNewName($"XJQHSSR|{GameManager.instance.player.PlayerName}|-50", true);
            if (_bool == false)
            {
                attackInfoTMP.text += "\r\n\r\n PB 不足\r\n";
                return;
            }
        }
        equi = showBagItem.nowEquiAttribute;
        // The S success chance is 60% plus 2% per item level. For example, level 10 gives 80%, and
        // level 20 or higher reaches 100.
        int xjChange = 60 + showBagItem.nowEquiAttribute.SX访问器_装备等级 * 2;
        if (GameManager.instance.XJindex == 0)//武器
        {
            if (SXMode == 0)//S
            {
                // Up to 99 successful S sacrifices per slot. The counter rises only on success, so
                // failed rolls do not count toward the cap.
                if (player.weaponAttribute.SSQH >= 99)
                {
                    attackInfoTMP.text += "\r\n\r\n 达到献祭上限\r\n";
                    return;
                }
                if (UnityEngine.Random.Range(0f, 100f) < xjChange)
                {
                    // Weapon types 1 to 3 gain 0.5 attack and type 4 gains 1.5 HP. Any other type
                    // gains nothing, but the counter still rises.
                    if (player.weaponAttribute.SX访问器_装备武器种类 == 1)
                    {
                        attackInfoTMP.text += "\r\n\r\n 献祭成功 攻击+0.5\r\n";
                        player.weaponAttribute.EquiDamage += 0.5f;
                    }
                    else if (player.weaponAttribute.SX访问器_装备武器种类 == 2)
                    {
                        attackInfoTMP.text += "\r\n\r\n 献祭成功 攻击+0.5\r\n";
                        player.weaponAttribute.EquiDamage += 0.5f;
                    }
                    else if (player.weaponAttribute.SX访问器_装备武器种类 == 3)
                    {
                        attackInfoTMP.text += "\r\n\r\n 献祭成功 攻击+0.5\r\n";
                        player.weaponAttribute.EquiDamage += 0.5f;
                    }
                    else if (player.weaponAttribute.SX访问器_装备武器种类 == 4)
                    {
                        attackInfoTMP.text += "\r\n\r\n 献祭成功 生命+1.5\r\n";
                        player.weaponAttribute.EquiHp += 1.5f;
                    }
                    player.weaponAttribute.SSQH += 1;
                }
                else
                {
                    attackInfoTMP.text += $"\r\n\r\n 献祭失败了\r\n";
                }
            }
            else if (SXMode == 1)//SSR
            {
                // SSR sacrifices are limited to 10 per slot and need no roll. The gain depends on
                // weapon type: crit for type 1, speed for 2, evasion for 3 and armour for 4.
                if (player.weaponAttribute.SSSRQH >= 10)
                {
                    attackInfoTMP.text += "\r\n\r\n 达到献祭上限\r\n";
                    return;
                }
                if (player.weaponAttribute.SX访问器_装备武器种类 == 1)
                {
                    attackInfoTMP.text += "\r\n\r\n 献祭成功 暴击+1.5\r\n";
                    player.weaponAttribute.EquiCirt += 1.5f;
                }
                else if (player.weaponAttribute.SX访问器_装备武器种类 == 2)
                {
                    attackInfoTMP.text += "\r\n\r\n 献祭成功 速度+0.2\r\n";
                    player.weaponAttribute.EquiSpeedMax += 0.2f;
                }
                else if (player.weaponAttribute.SX访问器_装备武器种类 == 3)
                {
                    attackInfoTMP.text += "\r\n\r\n 献祭成功 闪避+0.2\r\n";
                    player.weaponAttribute.EquiMiss += 0.2f;
                }
                else if (player.weaponAttribute.SX访问器_装备武器种类 == 4)
                {
                    attackInfoTMP.text += "\r\n\r\n 献祭成功 防御+3\r\n";
                    player.weaponAttribute.EquiAmor += 3f;
                }
                player.weaponAttribute.SSSRQH += 1;
            }
            // Refreshes the info panel for the slot that just changed.
            panel_Info_XJQH.ShowWUQI(0);
        }
        else if (GameManager.instance.XJindex == 1)//护甲
        {
            if (SXMode == 0)//S
            {
                if (player.helmetAttibute.SSQH >= 99)
                {
                    attackInfoTMP.text += "\r\n\r\n 达到献祭上限\r\n";
                    return;
                }
                // Helmet, hand and eye S sacrifices all grant 1.5 HP on success.
                if (UnityEngine.Random.Range(0f, 100f) < xjChange)
                {
                    attackInfoTMP.text += "\r\n\r\n 献祭成功 生命+1.5\r\n";
                    player.helmetAttibute.EquiHp += 1.5f;
                    player.helmetAttibute.SSQH += 1;
                }
                else
                {
                    attackInfoTMP.text += $"\r\n\r\n 献祭失败了\r\n";
                }
            }
            else if (SXMode == 1)//SSR
            {
                if (player.helmetAttibute.SSSRQH >= 10)
                {
                    attackInfoTMP.text += "\r\n\r\n 达到献祭上限\r\n";
                    return;
                }
                attackInfoTMP.text += "\r\n\r\n 献祭成功 防御+3\r\n";
                player.helmetAttibute.EquiAmor += 3f;
                player.helmetAttibute.SSSRQH += 1;
            }
            panel_Info_XJQH.ShowWUQI(1);
        }
        else if (GameManager.instance.XJindex == 2)//戒指
        {
            if (SXMode == 0)//S
            {
                if (player.handAttibute.SSQH >= 99)
                {
                    attackInfoTMP.text += "\r\n\r\n 达到献祭上限\r\n";
                    return;
                }
                if (UnityEngine.Random.Range(0f, 100f) < xjChange)
                {
                    attackInfoTMP.text += "\r\n\r\n 献祭成功 生命+1.5\r\n";
                    player.handAttibute.EquiHp += 1.5f;
                    player.handAttibute.SSQH += 1;
                }
                else
                {
                    attackInfoTMP.text += $"\r\n\r\n 献祭失败了\r\n";
                }
            }
            else if (SXMode == 1)//SSR
            {
                if (player.handAttibute.SSSRQH >= 10)
                {
                    attackInfoTMP.text += "\r\n\r\n 达到献祭上限\r\n";
                    return;
                }
                // The hand slot is the only one whose SSR sacrifice grants attack instead of
                // armour.
                attackInfoTMP.text += "\r\n\r\n 献祭成功 攻击+5\r\n";
                player.handAttibute.EquiDamage += 5f;
                player.handAttibute.SSSRQH += 1;
            }
            panel_Info_XJQH.ShowWUQI(2);
        }
        else if (GameManager.instance.XJindex == 3)//眼镜
        {
            if (SXMode == 0)//S
            {
                if (player.eyeAttibute.SSQH >= 99)
                {
                    attackInfoTMP.text += "\r\n\r\n 达到献祭上限\r\n";
                    return;
                }
                if (UnityEngine.Random.Range(0f, 100f) < xjChange)
                {
                    attackInfoTMP.text += "\r\n\r\n 献祭成功 生命+1.5\r\n";
                    player.eyeAttibute.EquiHp += 1.5f;
                    player.eyeAttibute.SSQH += 1;
                }
                else
                {
                    attackInfoTMP.text += $"\r\n\r\n 献祭失败了\r\n";
                }
            }
            else if (SXMode == 1)//SSR
            {
                if (player.eyeAttibute.SSSRQH >= 10)
                {
                    attackInfoTMP.text += "\r\n\r\n 达到献祭上限\r\n";
                    return;
                }
                attackInfoTMP.text += "\r\n\r\n 献祭成功 防御+3\r\n";
                player.eyeAttibute.EquiAmor += 3f;
                player.eyeAttibute.SSSRQH += 1;
            }
            panel_Info_XJQH.ShowWUQI(3);
        }
        // The item is consumed whether the roll succeeded or failed. This point is skipped only by
        // the early returns for cap, quality or payment.
        player.bag.Remove(equi);
        showBagItem.ClassEqui();
        Bag.instance.bagCount--;
        // Refreshes the bag counter as "count/max" after the decrement.
        Bag.instance.BagCoutTMP.text = Bag.instance.bagCount.ToString() + "/" + Bag.instance.bagCountMax.ToString();
        Destroy(xj_OBJ);
    }




    //显示背包的ui
    public void ShowBagUI()
    {
        // x 0 means the bag is open. Both branches hide the sacrifice panel. Opening also hides
        // Bag's current sub-panel and refreshes the count text.
        if (背包UI.anchoredPosition.x == 0)
        {
            献祭强化UI.gameObject.SetActive(false);
            背包UI.anchoredPosition = new Vector2(3500, 背包UI.anchoredPosition.y);
            背包UI.gameObject.SetActive(false);
        }
        else
        {
            献祭强化UI.gameObject.SetActive(false);
            背包UI.anchoredPosition = new Vector2(0, 背包UI.anchoredPosition.y);
            背包UI.gameObject.SetActive(true);
            Bag.instance.nowPanel.SetActive(false);
            Bag.instance.BagCoutTMP.text = Bag.instance.bagCount.ToString() + "/" + Bag.instance.bagCountMax.ToString();
        }
    }
    public void ShowSkillInfoUI(bool _bool)
    {
        // Toggles the skill description between x 0 and x 3500 as well as activating or
        // deactivating it.
        if (_bool)
        {
            技能说明本体.anchoredPosition = new Vector2(0, 技能说明本体.anchoredPosition.y);
            技能说明本体.gameObject.SetActive(true);
        }
        else
        {
            技能说明本体.anchoredPosition = new Vector2(3500, 技能说明本体.anchoredPosition.y);
            技能说明本体.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Stores the difficulty index as passed, with no range check here.
    /// </summary>
    public void NanDuTiaoZheng(int _int)
    {
        GameManager.instance.NanD = _int;
    }
    /// <summary>
    /// Per-frame order: counters, main stats, then equipment texts, which also write quality
    /// colours onto the items, then the player's own equipment update. Finally, the upload timer is
    /// kept between 4 and 5 once it passes 5, and the sacrifice info panel is refreshed while a
    /// slot is selected (XJindex 0 or above).
    /// </summary>
    void Update()
    {
        UpdateOtherUI();
        UpdatePlayerInfoTMP();
        updateEquiTime += Time.deltaTime;

        UpdatePlayerEquiInfo();
        player.UpdateEqui();
        upTime += Time.deltaTime;
        if (upTime > 5f)
        {
            upTime = 4f;
        }
        updateEquiTime = 0f;
        if (GameManager.instance.XJindex > -1)
        {
            panel_Info_XJQH.ShowWUQI(GameManager.instance.XJindex);
        }
    }
}
