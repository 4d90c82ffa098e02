/*
 * Drives the skill button for the equipped weapon kind, read from SX访问器_装备武器种类 on GameManager's
 * player. About once a second, Update rewrites the shared skill description text and this button's
 * label with the skill name, MP cost and a value range computed from the player's current stats.
 * UesSkill spends MP and carries out the skill for that same kind. It is rate-limited by
 * tmieTmpButton, which Update advances and UesSkill resets. Kinds 0, 1 and 2 need a current
 * MansterInfo, while kinds 3 and 4 work without one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkillButton : MonoBehaviour
{
    public TMP_Text textTMP;
    /// <summary>
    /// Accumulates frame time so the texts are rebuilt roughly once per second rather than every
    /// frame.
    /// </summary>
    float timeTmp;

    /// <summary>
    /// Seconds since the last skill use that reached the reset at the end of UesSkill; UesSkill
    /// does nothing until this exceeds 0.35.
    /// </summary>
    float tmieTmpButton;
    private void Update()
    {
        tmieTmpButton += Time.deltaTime;
        timeTmp += Time.deltaTime;
        // The timer restarts at 0 rather than subtracting 1, so any fraction past one second is
        // dropped.
        if(timeTmp > 1f)
        {
            timeTmp = 0;
            if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 0)
            {
                // Kind 0 shows a range from 1 up to the player's Damage, truncated to int.
                UIManager.instance.技能说明TMP.text =  $"[拳击]\r\n捏紧了你砂锅般大的拳头,狠狠的朝敌人脸上挥去\r\n造成真实伤害 <color=#95E061>1</color>~<color=#95E061>{(int)GameManager.instance.player.Damage}</color>";
                textTMP.text = "拳击\r\n20MP\r\n<size=28>(长按说明)</size>";
            }
            else if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 1)
            {
                // Kind 1 low end: for example, Damage 10, EquiDamage 40 and quality 5 give (50 ×
                // 0.5 × 0.85) = 21.25, truncated to 21, so the text shows 21~40.
                UIManager.instance.技能说明TMP.text = $"[跳劈]\r\n身体翻滚360°利用惯性将剑劈向敌人\r\n造成真实伤害 <color=#95E061>{(int)((GameManager.instance.player.Damage + GameManager.instance.player.weaponAttribute.EquiDamage) * (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 / 10f) * 0.85f)}</color>~<color=#95E061>{(int)GameManager.instance.player.weaponAttribute.EquiDamage}</color>";
                textTMP.text = "跳劈\r\n25MP\r\n<size=28>(长按说明)</size>";
            }
            else if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 3)
            {
                // Same range as the heal in UesSkill, floored at 20 like it, e.g. EquiDamage 50,
                // quality 6 shows 20~56.
                int low = (int)(GameManager.instance.player.weaponAttribute.EquiDamage / 2.5f);
                int high = (int)(GameManager.instance.player.weaponAttribute.EquiDamage + GameManager.instance.player.weaponAttribute.SX访问器_装备品质);
                if (low < 20)
                    low = 20;
                if (high < 20)
                    high = 20;
                UIManager.instance.技能说明TMP.text = $"[魔盾]\r\n回复自身生命值 <color=#95E061>{low}</color>~<color=#95E061>{high}</color> 并增加一层魔盾\r\n魔盾可抵挡一次任意伤害的攻击 可叠加至9层\r\n在进出塔丶进出地牢丶切换武器时 魔盾会消失\r\n抵挡<炎爆剑击>时会消耗所有层数";
                textTMP.text = "魔盾\r\n20MP\r\n<size=28>(长按说明)</size>";
            }
            else if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 2)
            {
                // Kind 2 rounds up per arrow: for example, EquiDamage 100, Damage 20 and quality 5
                // give ceil(120 × 0.5 × 0.09) = ceil(5.4) = 6 as the low end, and ceil(9) = 9 as
                // the high end. The arrow count is SpeedMax rounded up.
                int low = Mathf.CeilToInt((GameManager.instance.player.weaponAttribute.EquiDamage + GameManager.instance.player.Damage) * (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 / 10f) * 0.09f);
                int high = Mathf.CeilToInt((GameManager.instance.player.weaponAttribute.EquiDamage) * 0.09f);
                UIManager.instance.技能说明TMP.text = $"[滞空连射]\r\n跃至高空,发射出数只箭矢对敌人齐射,百发百中不可闪避\r\n每根箭矢造成真实伤害 <color=#95E061>{low}</color>~<color=#95E061>{high}</color>  箭矢数量<color=#95E061>{Mathf.CeilToInt(GameManager.instance.player.SpeedMax)}</color>";
                textTMP.text = "滞空连射\r\n15MP\r\n<size=28>(长按说明)</size>";
            }
            else if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 4)
            {
                // The reflected amount is ceil(Amor × 0.1), so Amor 23 shows 3. The label below
                // reports the current DunFanBool state instead of a fixed name.
                UIManager.instance.技能说明TMP.text = $"[防御]\r\n开启后受到伤害降低15% 血量降低至7.5% 鲁莽概率提升10% 每次受到攻击MP-5 且攻击敌方时无法回复MP\r\n受到攻击时反弹自身防御10%[<color=#95E061> {Mathf.CeilToInt(GameManager.instance.player.Amor * 0.1f)} </color>]的伤害";
                if (GameManager.instance.player.DunFanBool)
                {
                    textTMP.text = "防御[开]\r\n5MP\r\n<size=28>(长按说明)</size>";
                }
                else
                {
                    textTMP.text = "防御[关]\r\n5MP\r\n<size=28>(长按说明)</size>";
                }
            }
        }
    }

    /// <summary>
    /// Forwards the flag unchanged to UIManager.ShowSkillInfoUI.
    /// </summary>
    public void ShowSkillInfo(bool _bool)
    {
        UIManager.instance.ShowSkillInfoUI(_bool);
    }

    /// <summary>
    /// Each branch checks MP with "MP - cost &gt;= 0", so MP exactly equal to the cost is enough.
    /// When MP is short, the branch shows the shortage text and returns before the cooldown reset,
    /// so the player can retry at once.
    /// </summary>
    public void UesSkill()
    {
        if (tmieTmpButton > 0.35f)
        {
            // For kinds 0, 1 and 2 with no MansterInfo, none of the inner branches run, yet
            // control still reaches the cooldown reset at the end.
            if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 != 3 && GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 != 4 && GameManager.instance.MansterInfo != null)
            {
                if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 1)
                {
                    if (GameManager.instance.player.MP - 25 >= 0)
                    {
                        UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, $"-25MP", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                        // Kinds 1 and 2 only play an animation and switch gameRound to skillRound
                        // here; no damage call is made in this method for them.
                        GameManager.instance.gameRound = GameRounds.skillRound;
                        GameManager.instance.player.animator.Play("Player_SkillSowd");



                        //试炼之地 or 除本地图外
                        if (GameManager.instance.MansterInfo.mansterIndx != -1)
                        {
                            GameManager.instance.playerSkill.intML += 1;
                        }

                    }
                    else
                    {
                        UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, "MP不足", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                        return;
                    }
                    // Reached only on the affordable path, because the else branch returns first;
                    // the MP is deducted after the animation has started.
                    GameManager.instance.player.MP -= 25;
                }
                else if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 2)
                {
                    if (GameManager.instance.player.MP - 15 >= 0)
                    {
                        UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, $"-15MP", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                        GameManager.instance.player.animator.Play("Player_SkillBow");
                        GameManager.instance.gameRound = GameRounds.skillRound;
                        //试炼之地 or 除本地图外
                        if (GameManager.instance.MansterInfo == null || GameManager.instance.MansterInfo.mansterIndx != -1)
                        {
                            GameManager.instance.playerSkill.intML += 1;
                        }

                    }
                    else
                    {
                        UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, "MP不足", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                        return;
                    }
                    GameManager.instance.player.MP -= 15;
                }
                else if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 0)
                {
                    if (GameManager.instance.player.MP - 20 >= 0)
                    {
                        UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, $"-20MP", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                    }
                    else
                    {
                        UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, "MP不足", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                        return;
                    }
                    // Kind 0 deducts MP and applies damage immediately through TakeDamageSkill,
                    // with no animation and no gameRound change.
                    GameManager.instance.player.MP -= 20;
                    GameManager.instance.MansterInfo.TakeDamageSkill();
                }
            }
            else if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 3)
            {
                // The magic shield needs no monster, so it can be used outside combat.
                if (GameManager.instance.player.MP - 20 >= 0)
                {
                    UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, $"-20MP", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0);
                }
                else
                {
                    UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, "MP不足", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0);
                    return;
                }
                GameManager.instance.player.PlayAudio(0);
                GameManager.instance.player.MP -= 20;
                // Takes a float roll between EquiDamage / 2.5 and EquiDamage + quality, truncated
                // to int, then raised to at least 20. For example, EquiDamage 30 and quality 4
                // roll within 12~34, and any result below 20 becomes 20.
                int 回血 = (int)Random.Range(GameManager.instance.player.weaponAttribute.EquiDamage / 2.5f, (GameManager.instance.player.weaponAttribute.EquiDamage + GameManager.instance.player.weaponAttribute.SX访问器_装备品质));
                if (回血 < 20)
                    回血 = 20;
                GameManager.instance.player.HP += 回血;
                // Shield layers stop increasing at 9; a use at 9 layers still costs MP and heals.
                if (GameManager.instance.player.MfdCounts < 9)
                {
                    GameManager.instance.player.MfdCounts += 1;
                }
                GameManager.instance.player.animator.Play("Player_SkillAttack");
                // Appends to the running combat log rather than replacing it.
                UIManager.instance.attackInfoTMP.text += $"你 使用技能 [魔盾]\r\n随机回复了{回血}生命值 并增加一层魔盾\r\n\r\n";
                UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(-1,0), 0.2f, 1, $"+{回血}", new Color(0.3147975f, 0.8018868f, 0.2382965f, 1), 0);
                //试炼之地 or 除本地图外
                if (GameManager.instance.MansterInfo == null || GameManager.instance.MansterInfo.mansterIndx != -1)
                {
                    GameManager.instance.playerSkill.intML += 1;
                }
            }
            else if (GameManager.instance.player.weaponAttribute.SX访问器_装备武器种类 == 4)
            {
                print(GameManager.instance.MansterInfo);
                // Switching on costs 5 MP, and switching off is free. When the stance is off and
                // MP is below 5, the last branch shows the shortage text and returns without
                // resetting the cooldown.
                if (!GameManager.instance.player.DunFanBool && GameManager.instance.player.MP - 5 >= 0)
                {
                    UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, $"-5MP 开启[防御]", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                    GameManager.instance.player.animator.Play("Player_SkillAttack");

                    UIManager.instance.attackInfoTMP.text += $"开启[防御]受到伤害降低15% 受到攻击时反弹自身防御10%的伤害 血量降低至7.5% 鲁莽概率提升10% 受到攻击MP-5 且攻击时无法回复MP\r\n\r\n";
                    GameManager.instance.player.DunFanBool = true;
                    GameManager.instance.player.MP -= 5;
                }
                else if (GameManager.instance.player.DunFanBool)
                {
                    UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, $"关闭[防御]", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                    GameManager.instance.player.DunFanBool = false;
                    UIManager.instance.attackInfoTMP.text += $"\r\n<color=#FF0028>你已关闭 [防御]</color>\r\n";
                }
                else
                {
                    UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1, "MP不足", new Color(0.3361072f, 0.5371353f, 0.7830189f, 1), 0.0f);
                    return;
                }
            }
            // Any use that did not return early restarts the 0.35-second gate.
            tmieTmpButton = 0;
        }
    }
}
