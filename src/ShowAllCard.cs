/*
 * Comparison panel for one equipment card. InEqui writes the card item's stats beside the player's
 * equipped item of the same kind, ExChange swaps the two, and ExChangeBag moves the card's item
 * into the bag and takes its value off the LianCard gold total. InEqui must run before either
 * action because it sets nowEquiAttribute, which both treat as the card's item. The kind field, 0
 * to 3, picks the weapon, helmet, hand or eye slot throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShowAllCard : MonoBehaviour
{
    public TMP_Text getTMP;
    public Image getImage;
    public TMP_Text nowTMP;
    public Image nowImage;
    public Sprite nullImage;
    /// <summary>
    /// Card item captured by InEqui; tmpEquiAttribute only holds it during a swap.
    /// </summary>
    public EquiAttribute nowEquiAttribute;
    public EquiAttribute tmpEquiAttribute;
    public Crad crad;
    public LianCard lian;
    void Start()
    {

    }
    public void InEqui()
    {
        nowEquiAttribute = crad.cradEqui;
        getTMP.text = "";
        getImage.sprite = crad.cradEqui.equiSprite;
        // Assigns rather than appends; the text was cleared just above, so nothing is lost.
        if (crad.cradEqui.SX访问器_强化次数 > 0)
        {
            getTMP.text = "强化(<color=#FF1493>" + crad.cradEqui.SX访问器_强化次数 + "</color>) \r\n";
        }
        // Quality 1 to 6 maps to D, C, B, A, S and SSR, each coloured and followed by the level;
        // any other value adds no quality line.
        if (crad.cradEqui.SX访问器_装备品质 == 1)
        {
            getTMP.text += "<color=" + crad.cradEqui.SX访问器_装备颜色 + ">品质D[" + crad.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (crad.cradEqui.SX访问器_装备品质 == 2)
        {
            getTMP.text += "<color=" + crad.cradEqui.SX访问器_装备颜色 + ">品质C[" + crad.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (crad.cradEqui.SX访问器_装备品质 == 3)
        {
            getTMP.text += "<color=" + crad.cradEqui.SX访问器_装备颜色 + ">品质B[" + crad.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (crad.cradEqui.SX访问器_装备品质 == 4)
        {
            getTMP.text += "<color=" + crad.cradEqui.SX访问器_装备颜色 + ">品质A[" + crad.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (crad.cradEqui.SX访问器_装备品质 == 5)
        {
            getTMP.text += "<color=" + crad.cradEqui.SX访问器_装备颜色 + ">品质S[" + crad.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (crad.cradEqui.SX访问器_装备品质 == 6)
        {
            getTMP.text += "<color=" + crad.cradEqui.SX访问器_装备颜色 + ">品质SSR[" + crad.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        // Stats below 0.05 are skipped so near-zero values do not print as 0.0; HP uses whole
        // numbers, the rest one decimal.
        if (crad.cradEqui.EquiDamage >= 0.05f)
        {
            getTMP.text += "攻击 +" + crad.cradEqui.EquiDamage.ToString("f1") + "\r\n";
        }
        if (crad.cradEqui.EquiHp >= 0.05f)
        {
            getTMP.text += "生命 +" + crad.cradEqui.EquiHp.ToString("0") + "\r\n";
        }
        if (crad.cradEqui.EquiAmor >= 0.05f)
        {
            getTMP.text += "防御 +" + crad.cradEqui.EquiAmor.ToString("f1") + "\r\n";
        }
        if (crad.cradEqui.EquiCirt >= 0.05f)
        {
            getTMP.text += "暴击 +" + crad.cradEqui.EquiCirt.ToString("f1") + "\r\n";
        }
        if (crad.cradEqui.EquiMiss >= 0.05f)
        {
            getTMP.text += "闪避 +" + crad.cradEqui.EquiMiss.ToString("f1") + "\r\n";
        }
        if (crad.cradEqui.EquiSpeedMax >= 0.05f)
        {
            getTMP.text += "速度 +" + crad.cradEqui.EquiSpeedMax.ToString("f1") + "\r\n";
        }
        // A negative speed gets its own line; speed between 0 and 0.05 prints nothing.
        if (crad.cradEqui.EquiSpeedMax < 0f)
        {
            getTMP.text += "速   " + crad.cradEqui.EquiSpeedMax.ToString("f1") + "\r\n";
        }
        if (crad.cradEqui.EquiHit > 0)
        {
            getTMP.text += "命中 " + crad.cradEqui.EquiHit.ToString("f1") + "\r\n";
        }
        getTMP.text += crad.cradEqui.SX访问器_文本;
        // The right-hand side copies the UI text already built for the equipped slot; a kind
        // outside 0 to 3 leaves it as it was.
        if (crad.cradEqui.SX访问器_装备种类 == 0)
        {
            nowImage.sprite = GameManager.instance.player.weaponAttribute.equiSprite;
            nowTMP.text = UIManager.instance.武器TMP.text;
        }
        else if (crad.cradEqui.SX访问器_装备种类 == 1)
        {
            nowImage.sprite = GameManager.instance.player.helmetAttibute.equiSprite;
            nowTMP.text = UIManager.instance.护甲TMP.text;
        }
        else if (crad.cradEqui.SX访问器_装备种类 == 2)
        {
            nowImage.sprite = GameManager.instance.player.handAttibute.equiSprite;
            nowTMP.text = UIManager.instance.假发TMP.text;
        }
        else if (crad.cradEqui.SX访问器_装备种类 == 3)
        {
            nowImage.sprite = GameManager.instance.player.eyeAttibute.equiSprite;
            nowTMP.text = UIManager.instance.眼镜TMP.text;
        }
    }
    /// <summary>
    /// Resets the panel to empty and hides it; the getImage sprite is left as it was.
    /// </summary>
    public void ClassEqui()
    {
        gameObject.SetActive(false);
        getTMP.text = "";
        nowImage.sprite = nullImage;
        nowTMP.text = "";
    }
    public void ExChangeBag()
    {
        // A full bag shows the warning, opens the bag UI and changes nothing.
        if (Bag.instance.bagCount >= Bag.instance.bagCountMax)
        {
            UIManager.instance.PickItem("裤兜已满! 请清理裤兜!", Color.yellow);

            UIManager.instance.attackInfoTMP.text += "\r\n\r\n裤兜已满! 请清理裤兜!";
            UIManager.instance.ShowBagUI();
            return;
        }
        else
        {
            Bag.instance.LianCardInsItem(nowEquiAttribute);
            // Charges 3 plus 3 per SX访问器_强化次数, floored at zero: 2 upgrades cost 9, so 20 becomes
            // 11 and 5 becomes 0. This must run before the count is reset below.
            if (lian.sumGoldCount - (3f + crad.cradEqui.SX访问器_强化次数 * 3f) >= 0f)
            {
                lian.sumGoldCount -= (int)(3f + crad.cradEqui.SX访问器_强化次数 * 3f);
            }
            else
            {
                lian.sumGoldCount = 0;
            }
            crad.cradEqui.SX访问器_售卖价格 = 0;
            crad.cradEqui.SX访问器_强化次数 = 0;
            lian.SumGold();
            lian.sellTmp.text = "[长按] 全部出售" + "\r\n" + "+ " + lian.sumGoldCount + " G";
            // Hides the card and clears the panel, which also deactivates it.
            crad.gameObject.SetActive(false);
            ClassEqui();
        }
    }
    public void ExChange()
    {
        // Keeps the card's item, then the player's slot item takes its place on the card.
        tmpEquiAttribute = nowEquiAttribute;
        if (crad.cradEqui.SX访问器_装备种类 == 0)
        {
            nowEquiAttribute = GameManager.instance.player.weaponAttribute;
            GameManager.instance.player.weaponAttribute = tmpEquiAttribute;
            crad.cradEqui = nowEquiAttribute;
            // Refreshed before InEqui so the slot text it copies already shows the newly equipped
            // item.
            UIManager.instance.UpdatePlayerEquiInfo();
            InEqui();

            crad.UpdateCard();
            // Only the weapon swap sets ExEqui.
            GameManager.instance.player.ExEqui = 1;
        }
        else if (crad.cradEqui.SX访问器_装备种类 == 1)
        {
            nowEquiAttribute = GameManager.instance.player.helmetAttibute;
            GameManager.instance.player.helmetAttibute = tmpEquiAttribute;
            crad.cradEqui = nowEquiAttribute;
            UIManager.instance.UpdatePlayerEquiInfo();
            InEqui();

            crad.UpdateCard();
        }
        else if (crad.cradEqui.SX访问器_装备种类 == 2)
        {
            nowEquiAttribute = GameManager.instance.player.handAttibute;
            GameManager.instance.player.handAttibute = tmpEquiAttribute;
            crad.cradEqui = nowEquiAttribute;
            UIManager.instance.UpdatePlayerEquiInfo();
            InEqui();

            crad.UpdateCard();
        }
        else if (crad.cradEqui.SX访问器_装备种类 == 3)
        {
            nowEquiAttribute = GameManager.instance.player.eyeAttibute;
            GameManager.instance.player.eyeAttibute = tmpEquiAttribute;
            crad.cradEqui = nowEquiAttribute;
            UIManager.instance.UpdatePlayerEquiInfo();
            InEqui();
            crad.UpdateCard();
        }
        // Recomputed after the branch, whichever kind was swapped.
        lian.SumGold();
    }
}
