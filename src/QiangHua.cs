/*
 * Spends the player's gold on upgrade attempts for four equipment slots reached through
 * GameManager.instance.player, and reports the results through UIManager. QHwp, QHhlm, QHhand and
 * QHeye share one recipe: refuse at counter 99, charge a cost that grows with the counter, then
 * roll against a fail chance. On success they add a quality-scaled share of the QH base stats and
 * raise the counter; on failure they sometimes undo one step. TestQHHH drives QHhlm in a loop,
 * while TestQH compounds stats directly with no gold, rolls or counter changes.
 */
using UnityEngine;

public class QiangHua : MonoBehaviour
{
    /// <summary>
    /// Base share per successful step: xishu / 100 is 0.025, and quality / 1000 is added to it, so
    /// quality 3 gives 0.028 of the QH base value per success.
    /// </summary>
    private float xishu = 2.5f;

    /// <summary>
    /// Number of compounding rounds TestQH applies.
    /// </summary>
    public int coutsQH;
    /// <summary>
    /// TestQH branch selector: 1 picks weaponAttribute, and any other value picks helmetAttibute.
    /// </summary>
    public int _indx;

    /// <summary>
    /// Editor-only helper: pays and rolls until the helmet reaches level 99; it stops sooner once
    /// an upgrade can't be paid.
    /// </summary>
    [ContextMenu("zz")]
    public void TestQHHH()
    {
        while (GameManager.instance.player.helmetAttibute.SX访问器_强化次数 < 99)
        {
            float gold = GameManager.instance.player.Gold;
            QHhlm();
            // An unchanged balance is the loop's only sign that QHhlm declined to charge. Every
            // paid attempt costs at least 25, so equal gold means the call returned early.
            if (GameManager.instance.player.Gold == gold) break;
        }


    }

    /// <summary>
    /// Upgrades weaponAttribute. The stats touched depend on SX访问器_装备武器种类 (kinds 1 to 4); any other
    /// kind still costs gold and can move the counter without changing stats.
    /// </summary>
    public void QHwp()
    {
        Player tepm = GameManager.instance.player;
        // At 99 or above the attempt is refused before any gold is taken.
        if (tepm.weaponAttribute.SX访问器_强化次数 >= 99)
        {
            UIManager.instance.attackInfoTMP.text += "无法强化 <color=#7CF182>强化次数达到上限</color>" + "\r\n\r\n";
            return;
        }
        // Surcharge tiers by counter: 0 below 80, 25 from 80 to 89, and 40 from 90. The cost is 25
        // + counter + surcharge, so counter 85 costs 25 + 85 + 25 = 135, and the step at 80 means
        // counter 79 costs 104 while 80 costs 130.
        int surcharge = 0;
        if (tepm.weaponAttribute.SX访问器_强化次数 >= 90)
        {
            surcharge = 40;
        }
        else if (tepm.weaponAttribute.SX访问器_强化次数 >= 80)
        {
            surcharge = 25;
        }
        else
        {
            surcharge = 0;
        }

        // Gold is charged only if the balance would stay at zero or above. Otherwise the required
        // amount floats over the player and nothing else changes.
        if (GameManager.instance.player.Gold - (25 + tepm.weaponAttribute.SX访问器_强化次数 + surcharge) < 0)
        {
            UIManager.instance.ShowText(tepm.transform, new Vector3(0, 0.5f), 0.2f, 1f, "需要 " + (25 + tepm.weaponAttribute.SX访问器_强化次数 + surcharge).ToString() + " 金币",
                new Color(1, 215 / 255f, 0, 1), 0f);
            return;
        }
        else
        {
            // The cost is recomputed from the unchanged counter, so the deducted and displayed
            // amounts equal the checked one.
            GameManager.instance.player.Gold -= 25 + tepm.weaponAttribute.SX访问器_强化次数 + surcharge;
            UIManager.instance.ShowText(tepm.transform, new Vector3(0, 0.5f), 0.2f, 1f, "金币 -" + (25 + tepm.weaponAttribute.SX访问器_强化次数 + surcharge).ToString(),
                new Color(1, 215 / 255f, 0, 1), 0f);
        }

        // failChance is a percentage: the sum of counter, quality and equipment level. For
        // example, 40 + 4 + 20 = 64 leaves success only on a roll above 64, about 36%. The 92.3
        // cap keeps roughly 7.7% success however high the sum gets.
        float failChance = tepm.weaponAttribute.SX访问器_强化次数 + tepm.weaponAttribute.SX访问器_装备品质
            + tepm.weaponAttribute.SX访问器_装备等级;
        if (failChance > 92.3f)
        {
            failChance = 92.3f;
        }

        // Random.Range(0, 100f) yields a float from 0 to 100, and the attempt succeeds only when
        // it exceeds failChance.
        if (Random.Range(0, 100f) > failChance)
        {
            // Each kind adds QH base × (0.025 + quality / 1000) to its stats. Kind 1 raises
            // EquiDamage and EquiCirt, and kind 2 raises those plus EquiSpeedMax. Kind 3 raises
            // EquiDamage, EquiAmor and EquiMiss, and kind 4 raises EquiDamage, EquiHp and
            // EquiAmor.
            if (tepm.weaponAttribute.SX访问器_装备武器种类 == 1)
            {
                tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.QHEquiDamage * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                tepm.weaponAttribute.EquiCirt += tepm.weaponAttribute.QHEquiCirt * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
            }
            else if (tepm.weaponAttribute.SX访问器_装备武器种类 == 2)
            {
                tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.QHEquiDamage * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                tepm.weaponAttribute.EquiCirt += tepm.weaponAttribute.QHEquiCirt * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                tepm.weaponAttribute.EquiSpeedMax += tepm.weaponAttribute.QHEquiSpeedMax * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
            }
            else if (tepm.weaponAttribute.SX访问器_装备武器种类 == 3)
            {
                tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.QHEquiDamage * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                tepm.weaponAttribute.EquiAmor += tepm.weaponAttribute.QHEquiAmor * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                tepm.weaponAttribute.EquiMiss += tepm.weaponAttribute.QHEquiMiss * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
            }
            else if (tepm.weaponAttribute.SX访问器_装备武器种类 == 4)
            {
                tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.QHEquiDamage * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                tepm.weaponAttribute.EquiHp += tepm.weaponAttribute.QHEquiHp * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                tepm.weaponAttribute.EquiAmor += tepm.weaponAttribute.QHEquiAmor * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
            }
            UIManager.instance.attackInfoTMP.text += "装备 <color=#7CF182>强化成功</color>" + "\r\n\r\n";
            // The counter rises after the stats, so the next cost and the next failChance are each
            // one higher.
            tepm.weaponAttribute.SX访问器_强化次数++;
        }
        else
        {
            // A failed roll has a 4% chance of a downgrade, and only when the counter is above 10,
            // so the counter never falls below 10 this way. The subtracted amounts use the same
            // formula and unchanged quality, so they undo exactly one success for that kind.
            if (Random.Range(0, 100f) < 4 && tepm.weaponAttribute.SX访问器_强化次数 > 10)
            {
                if (tepm.weaponAttribute.SX访问器_装备武器种类 == 1)
                {
                    tepm.weaponAttribute.EquiDamage -= tepm.weaponAttribute.QHEquiDamage * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                    tepm.weaponAttribute.EquiCirt -= tepm.weaponAttribute.QHEquiCirt * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                }
                else if (tepm.weaponAttribute.SX访问器_装备武器种类 == 2)
                {
                    tepm.weaponAttribute.EquiDamage -= tepm.weaponAttribute.QHEquiDamage * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                    tepm.weaponAttribute.EquiCirt -= tepm.weaponAttribute.QHEquiCirt * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                    tepm.weaponAttribute.EquiSpeedMax -= tepm.weaponAttribute.QHEquiSpeedMax * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                }
                else if (tepm.weaponAttribute.SX访问器_装备武器种类 == 3)
                {
                    tepm.weaponAttribute.EquiDamage -= tepm.weaponAttribute.QHEquiDamage * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                    tepm.weaponAttribute.EquiMiss -= tepm.weaponAttribute.QHEquiMiss * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                    tepm.weaponAttribute.EquiAmor -= tepm.weaponAttribute.QHEquiAmor * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                }
                else if (tepm.weaponAttribute.SX访问器_装备武器种类 == 4)
                {
                    tepm.weaponAttribute.EquiDamage -= tepm.weaponAttribute.QHEquiDamage * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                    tepm.weaponAttribute.EquiHp -= tepm.weaponAttribute.QHEquiHp * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                    tepm.weaponAttribute.EquiAmor -= tepm.weaponAttribute.QHEquiAmor * ((xishu / 100 + tepm.weaponAttribute.SX访问器_装备品质 / 1000f));
                }
                UIManager.instance.attackInfoTMP.text += "装备 <color=#F17F7C>强化失败 你的装备强化-1</color>" + "\r\n\r\n";
                tepm.weaponAttribute.SX访问器_强化次数--;
            }
            else
            {
                // Otherwise the gold is spent and nothing else changes.
                UIManager.instance.attackInfoTMP.text += "装备 <color=#F17F7C>强化失败</color>" + "\r\n\r\n";
            }
        }
    }
    /// <summary>
    /// Same recipe for helmetAttibute, where a success raises EquiAmor, EquiHp, EquiMiss and
    /// EquiSpeedMax together.
    /// </summary>
    public void QHhlm()
    {
        Player tepm = GameManager.instance.player;
        if (tepm.helmetAttibute.SX访问器_强化次数 >= 99)
        {
            UIManager.instance.attackInfoTMP.text += "无法强化 <color=#7CF182>强化次数达到上限</color>" + "\r\n\r\n";
            return;
        }
        int surcharge = 0;
        // From 90 the surcharge is 40, so counter 95 costs 25 + 95 + 40 = 160 gold.
        if (tepm.helmetAttibute.SX访问器_强化次数 >= 90)
        {
            surcharge = 40;
        }
        else if (tepm.helmetAttibute.SX访问器_强化次数 >= 80)
        {
            surcharge = 25;
        }
        else
        {
            surcharge = 0;
        }

        if (GameManager.instance.player.Gold - (25 + tepm.helmetAttibute.SX访问器_强化次数 + surcharge) < 0)
        {
            UIManager.instance.ShowText(tepm.transform, new Vector3(0, 0.5f), 0.2f, 1f, "需要 " + (25 + tepm.helmetAttibute.SX访问器_强化次数 + surcharge).ToString() + " 金币",
                new Color(1, 215 / 255f, 0, 1), 0f);
            return;
        }
        else
        {
            GameManager.instance.player.Gold -= 25 + tepm.helmetAttibute.SX访问器_强化次数 + surcharge;
            UIManager.instance.ShowText(tepm.transform, new Vector3(0, 0.5f), 0.2f, 1f, "金币 -" + (25 + tepm.helmetAttibute.SX访问器_强化次数 + surcharge).ToString(),
                new Color(1, 215 / 255f, 0, 1), 0f);
        }

        // Example: counter 60, quality 5 and level 30 sum to 95, which the cap lowers to 92.3.
        float failChance = tepm.helmetAttibute.SX访问器_强化次数 + tepm.helmetAttibute.SX访问器_装备品质
            + tepm.helmetAttibute.SX访问器_装备等级;
        if (failChance > 92.3f)
        {
            failChance = 92.3f;
        }
        if (Random.Range(0, 100f) > failChance)
        {
            // Quality 5 gives a factor of 0.025 + 0.005 = 0.03, so a QHEquiHp of 200 adds 6 to
            // EquiHp per success.
            tepm.helmetAttibute.EquiAmor += tepm.helmetAttibute.QHEquiAmor * ((xishu / 100 + tepm.helmetAttibute.SX访问器_装备品质 / 1000f));
            tepm.helmetAttibute.EquiHp += tepm.helmetAttibute.QHEquiHp * ((xishu / 100 + tepm.helmetAttibute.SX访问器_装备品质 / 1000f));
            tepm.helmetAttibute.EquiMiss += tepm.helmetAttibute.QHEquiMiss * ((xishu / 100 + tepm.helmetAttibute.SX访问器_装备品质 / 1000f));
            tepm.helmetAttibute.EquiSpeedMax += tepm.helmetAttibute.QHEquiSpeedMax * ((xishu / 100 + tepm.helmetAttibute.SX访问器_装备品质 / 1000f));
            UIManager.instance.attackInfoTMP.text += "装备 <color=#7CF182>强化成功</color>" + "\r\n\r\n";
            tepm.helmetAttibute.SX访问器_强化次数++;
        }
        else
        {
            if (Random.Range(0, 100f) < 4 && tepm.helmetAttibute.SX访问器_强化次数 > 10)
            {
                // Here the counter drops before the stats are reduced. The order has no effect on
                // the amounts, because the reduction depends on quality, not on the counter.
                tepm.helmetAttibute.SX访问器_强化次数--;
                UIManager.instance.attackInfoTMP.text += "装备 <color=#F17F7C>强化失败 你的装备强化-1</color>" + "\r\n\r\n";
                tepm.helmetAttibute.EquiAmor -= tepm.helmetAttibute.QHEquiAmor * ((xishu / 100 + tepm.helmetAttibute.SX访问器_装备品质 / 1000f));
                tepm.helmetAttibute.EquiHp -= tepm.helmetAttibute.QHEquiHp * ((xishu / 100 + tepm.helmetAttibute.SX访问器_装备品质 / 1000f));
                tepm.helmetAttibute.EquiMiss -= tepm.helmetAttibute.QHEquiMiss * ((xishu / 100 + tepm.helmetAttibute.SX访问器_装备品质 / 1000f));
                tepm.helmetAttibute.EquiSpeedMax -= tepm.helmetAttibute.QHEquiSpeedMax * ((xishu / 100 + tepm.helmetAttibute.SX访问器_装备品质 / 1000f));

            }
            else
            {
                UIManager.instance.attackInfoTMP.text += "装备 <color=#F17F7C>强化失败</color>" + "\r\n\r\n";
            }

        }
    }
    /// <summary>
    /// Same recipe for handAttibute, where a success adds only to EquiCirt.
    /// </summary>
    public void QHhand()
    {
        Player tepm = GameManager.instance.player;
        if (tepm.handAttibute.SX访问器_强化次数 >= 99)
        {
            UIManager.instance.attackInfoTMP.text += "无法强化 <color=#7CF182>强化次数达到上限</color>" + "\r\n\r\n";
            return;
        }
        int surcharge = 0;
        if (tepm.handAttibute.SX访问器_强化次数 >= 90)
        {
            surcharge = 40;
        }
        else if (tepm.handAttibute.SX访问器_强化次数 >= 80)
        {
            surcharge = 25;
        }
        else
        {
            surcharge = 0;
        }

        if (GameManager.instance.player.Gold - (25 + tepm.handAttibute.SX访问器_强化次数 + surcharge) < 0)
        {
            UIManager.instance.ShowText(tepm.transform, new Vector3(0, 0.5f), 0.2f, 1f, "需要 " + (25 + tepm.handAttibute.SX访问器_强化次数 + surcharge).ToString() + " 金币",
                new Color(1, 215 / 255f, 0, 1), 0f);
            return;
        }
        else
        {
            GameManager.instance.player.Gold -= 25 + tepm.handAttibute.SX访问器_强化次数 + surcharge;
            UIManager.instance.ShowText(tepm.transform, new Vector3(0, 0.5f), 0.2f, 1f, "金币 -" + (25 + tepm.handAttibute.SX访问器_强化次数 + surcharge).ToString(),
                new Color(1, 215 / 255f, 0, 1), 0f);
        }

        // The counter, quality and level of handAttibute alone set this slot's odds, independent
        // of the other slots.
        float failChance = tepm.handAttibute.SX访问器_强化次数 + tepm.handAttibute.SX访问器_装备品质
            + tepm.handAttibute.SX访问器_装备等级;
        if (failChance > 92.3f)
        {
            failChance = 92.3f;
        }
        if (Random.Range(0, 100f) > failChance)
        {
            tepm.handAttibute.EquiCirt += tepm.handAttibute.QHEquiCirt * ((xishu / 100 + tepm.handAttibute.SX访问器_装备品质 / 1000f));
            UIManager.instance.attackInfoTMP.text += "装备 <color=#7CF182>强化成功</color>" + "\r\n\r\n";
            tepm.handAttibute.SX访问器_强化次数++;
        }
        else
        {
            // A downgrade needs the counter above 10, so 11 is the lowest counter that can fall,
            // ending at 10.
            if (Random.Range(0, 100f) < 4 && tepm.handAttibute.SX访问器_强化次数 > 10)
            {
                tepm.handAttibute.SX访问器_强化次数--;
                UIManager.instance.attackInfoTMP.text += "装备 <color=#F17F7C>强化失败 你的装备强化-1</color>" + "\r\n\r\n";
                tepm.handAttibute.EquiCirt -= tepm.handAttibute.QHEquiCirt * ((xishu / 100 + tepm.handAttibute.SX访问器_装备品质 / 1000f));
            }
            else
            {
                UIManager.instance.attackInfoTMP.text += "装备 <color=#F17F7C>强化失败</color>" + "\r\n\r\n";
            }

        }
    }

    /// <summary>
    /// Same recipe for eyeAttibute, where only EquiHit changes.
    /// </summary>
    public void QHeye()
    {
        Player tepm = GameManager.instance.player;
        if (tepm.eyeAttibute.SX访问器_强化次数 >= 99)
        {
            UIManager.instance.attackInfoTMP.text += "无法强化 <color=#7CF182>强化次数达到上限</color>" + "\r\n\r\n";
            return;
        }
        int surcharge = 0;
        if (tepm.eyeAttibute.SX访问器_强化次数 >= 90)
        {
            surcharge = 40;
        }
        else if (tepm.eyeAttibute.SX访问器_强化次数 >= 80)
        {
            surcharge = 25;
        }
        else
        {
            surcharge = 0;
        }


        // Gold is compared after subtracting the cost, so a balance exactly equal to the cost is
        // accepted and leaves 0.
        if (GameManager.instance.player.Gold - (25 + tepm.eyeAttibute.SX访问器_强化次数 + surcharge) < 0)
        {
            UIManager.instance.ShowText(tepm.transform, new Vector3(0, 0.5f), 0.2f, 1f, "需要 " + (25 + tepm.eyeAttibute.SX访问器_强化次数 + surcharge).ToString() + " 金币",
                new Color(1, 215 / 255f, 0, 1), 0f);
            return;
        }
        else
        {
            GameManager.instance.player.Gold -= 25 + tepm.eyeAttibute.SX访问器_强化次数 + surcharge;
            UIManager.instance.ShowText(tepm.transform, new Vector3(0, 0.5f), 0.2f, 1f, "金币 -" + (25 + tepm.eyeAttibute.SX访问器_强化次数 + surcharge).ToString(),
                new Color(1, 215 / 255f, 0, 1), 0f);
        }

        float failChance = tepm.eyeAttibute.SX访问器_强化次数 + tepm.eyeAttibute.SX访问器_装备品质
            + tepm.eyeAttibute.SX访问器_装备等级;
        if (failChance > 92.3f)
        {
            failChance = 92.3f;
        }
        if (Random.Range(0, 100f) > failChance)
        {
            // With quality 0 the factor is just 0.025, so a QHEquiHit of 40 adds 1 per success.
            tepm.eyeAttibute.EquiHit += tepm.eyeAttibute.QHEquiHit * ((xishu / 100 + tepm.eyeAttibute.SX访问器_装备品质 / 1000f));
            UIManager.instance.attackInfoTMP.text += "装备 <color=#7CF182>强化成功</color>" + "\r\n\r\n";

            tepm.eyeAttibute.SX访问器_强化次数++;
        }
        else
        {
            // The downgrade removes the same QHEquiHit × factor that a success added, keeping
            // EquiHit in step with the counter.
            if (Random.Range(0, 100f) < 4 && tepm.eyeAttibute.SX访问器_强化次数 > 10)
            {
                tepm.eyeAttibute.SX访问器_强化次数--;
                UIManager.instance.attackInfoTMP.text += "装备 <color=#F17F7C>强化失败 你的装备强化-1</color>" + "\r\n\r\n";
                tepm.eyeAttibute.EquiHit -= tepm.eyeAttibute.QHEquiHit * ((xishu / 100 + tepm.eyeAttibute.SX访问器_装备品质 / 1000f));
            }
            else
            {
                UIManager.instance.attackInfoTMP.text += "装备 <color=#F17F7C>强化失败</color>" + "\r\n\r\n";
            }

        }
    }

    /// <summary>
    /// Editor helper that skips gold, rolls and the counter, and multiplies current stats by (1 +
    /// rate) coutsQH times. rate is 0.01 + quality × 0.002 up to quality 3, and 0.01 + (quality −
    /// 2) × 0.002 above it. For example, quality 2 and quality 4 both give 0.014, and ten rounds at
    /// 0.014 scale a stat by about 1.149.
    /// </summary>
    [ContextMenu("testQH")]
    public void TestQH()
    {
        Player tepm = GameManager.instance.player;

        //1武器 2防具
        if (_indx == 1)
        {
            // Each round multiplies the already grown value, so gains compound rather than add,
            // and a stat at 0 stays 0.
            for (int i = 0; i < coutsQH; i++)
            {
                // Kind 3 here scales EquiDamage, EquiHp and EquiMiss. Kinds other than 1 to 3
                // change nothing, though the loop still runs coutsQH times.
                if (tepm.weaponAttribute.SX访问器_装备武器种类 == 1)
                {
                    if (tepm.weaponAttribute.SX访问器_装备品质 > 3)
                    {
                        tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.EquiDamage * (0.01f + (tepm.weaponAttribute.SX访问器_装备品质 - 2) * 0.002f);
                        tepm.weaponAttribute.EquiCirt += tepm.weaponAttribute.EquiCirt * (0.01f + (tepm.weaponAttribute.SX访问器_装备品质 - 2) * 0.002f);
                    }
                    else
                    {
                        tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.EquiDamage * (0.01f + tepm.weaponAttribute.SX访问器_装备品质 * 0.002f);
                        tepm.weaponAttribute.EquiCirt += tepm.weaponAttribute.EquiCirt * (0.01f + tepm.weaponAttribute.SX访问器_装备品质 * 0.002f);
                    }
                }
                else if (tepm.weaponAttribute.SX访问器_装备武器种类 == 2)
                {
                    if (tepm.weaponAttribute.SX访问器_装备品质 > 3)
                    {
                        tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.EquiDamage * (0.01f + (tepm.weaponAttribute.SX访问器_装备品质 - 2) * 0.002f);
                        tepm.weaponAttribute.EquiCirt += tepm.weaponAttribute.EquiCirt * (0.01f + (tepm.weaponAttribute.SX访问器_装备品质 - 2) * 0.002f);
                        tepm.weaponAttribute.EquiSpeedMax += tepm.weaponAttribute.EquiSpeedMax * (0.01f + (tepm.weaponAttribute.SX访问器_装备品质 - 2) * 0.002f);
                    }
                    else
                    {
                        tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.EquiDamage * (0.01f + tepm.weaponAttribute.SX访问器_装备品质 * 0.002f);
                        tepm.weaponAttribute.EquiCirt += tepm.weaponAttribute.EquiCirt * (0.01f + tepm.weaponAttribute.SX访问器_装备品质 * 0.002f);
                        tepm.weaponAttribute.EquiSpeedMax += tepm.weaponAttribute.EquiSpeedMax * (0.01f + tepm.weaponAttribute.SX访问器_装备品质 * 0.002f);
                    }
                }
                else if (tepm.weaponAttribute.SX访问器_装备武器种类 == 3)
                {
                    if (tepm.weaponAttribute.SX访问器_装备品质 > 3)
                    {
                        tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.EquiDamage * (0.01f + (tepm.weaponAttribute.SX访问器_装备品质 - 2) * 0.002f);
                        tepm.weaponAttribute.EquiHp += tepm.weaponAttribute.EquiHp * (0.01f + (tepm.weaponAttribute.SX访问器_装备品质 - 2) * 0.002f);
                        tepm.weaponAttribute.EquiMiss += tepm.weaponAttribute.EquiMiss * (0.01f + (tepm.weaponAttribute.SX访问器_装备品质 - 2) * 0.002f);
                    }
                    else
                    {
                        tepm.weaponAttribute.EquiDamage += tepm.weaponAttribute.EquiDamage * (0.01f + tepm.weaponAttribute.SX访问器_装备品质 * 0.002f);
                        tepm.weaponAttribute.EquiHp += tepm.weaponAttribute.EquiHp * (0.01f + tepm.weaponAttribute.SX访问器_装备品质 * 0.002f);
                        tepm.weaponAttribute.EquiMiss += tepm.weaponAttribute.EquiMiss * (0.01f + tepm.weaponAttribute.SX访问器_装备品质 * 0.002f);
                    }
                }

            }
        }
        else
        {
            // Any _indx other than 1 scales the four helmetAttibute stats with the same rate rule.
            for (int i = 0; i < coutsQH; i++)
            {
                if (tepm.helmetAttibute.SX访问器_装备品质 > 3)
                {
                    tepm.helmetAttibute.EquiAmor += tepm.helmetAttibute.EquiAmor * (0.01f + (tepm.helmetAttibute.SX访问器_装备品质 - 2) * 0.002f);
                    tepm.helmetAttibute.EquiHp += tepm.helmetAttibute.EquiHp * (0.01f + (tepm.helmetAttibute.SX访问器_装备品质 - 2) * 0.002f);
                    tepm.helmetAttibute.EquiMiss += tepm.helmetAttibute.EquiMiss * (0.01f + (tepm.helmetAttibute.SX访问器_装备品质 - 2) * 0.002f);
                    tepm.helmetAttibute.EquiSpeedMax += tepm.helmetAttibute.EquiSpeedMax * (0.01f + (tepm.helmetAttibute.SX访问器_装备品质 - 2) * 0.002f);
                }
                else
                {
                    tepm.helmetAttibute.EquiAmor += tepm.helmetAttibute.EquiAmor * (0.01f + tepm.helmetAttibute.SX访问器_装备品质 * 0.002f);
                    tepm.helmetAttibute.EquiHp += tepm.helmetAttibute.EquiHp * (0.01f + tepm.helmetAttibute.SX访问器_装备品质 * 0.002f);
                    tepm.helmetAttibute.EquiMiss += tepm.helmetAttibute.EquiMiss * (0.01f + tepm.helmetAttibute.SX访问器_装备品质 * 0.002f);
                    tepm.helmetAttibute.EquiSpeedMax += tepm.helmetAttibute.EquiSpeedMax * (0.01f + tepm.helmetAttibute.SX访问器_装备品质 * 0.002f);
                }
            }
        }

    }
}
