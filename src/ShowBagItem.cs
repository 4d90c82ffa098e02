/*
 * Comparison panel for an item in the bag. InEqui writes the bag item's stats, including its SSQH
 * and SSSRQH counts, beside the player's equipped item of the same kind, and ExChange swaps the
 * two. The swap also keeps player.bag in step by removing the item being equipped and adding the
 * one taken off. As in the card panel, InEqui must have run first, since ExChange treats
 * nowEquiAttribute as the bag item; kind 0 to 3 chooses weapon, helmet, hand or eye.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShowBagItem : MonoBehaviour
{
    public TMP_Text getTMP;
    public Image getImage;
    public TMP_Text nowTMP;
    public Image nowImage;
    public Sprite nullImage;
    public EquiAttribute nowEquiAttribute;
    public EquiAttribute tmpEquiAttribute;
    /// <summary>
    /// Bag slot whose cradEqui is shown and swapped.
    /// </summary>
    public BagItems bagItem;

    void Start()
    {

    }
    public void InEqui()
    {
        // Stores the bag item as the one ExChange will equip; getTMP is rebuilt from scratch on
        // each call.
        nowEquiAttribute = bagItem.cradEqui;
        getTMP.text = "";
        getImage.sprite = bagItem.cradEqui.equiSprite;
        if (bagItem.cradEqui.SX访问器_强化次数 > 0)
        {
            getTMP.text = "强化(<color=#FF1493>" + bagItem.cradEqui.SX访问器_强化次数 + "</color>) \r\n";
        }
        // SSQH and SSSRQH each add a bracketed coloured count on the same line, and one line break
        // follows if either is above zero: SSQH 2 and SSSRQH 0 give "(2)" then a newline.
        if (bagItem.cradEqui.SSQH > 0)
        {
            getTMP.text += "(<color=#E0965A>" + bagItem.cradEqui.SSQH + "</color>)";
        }
        if (bagItem.cradEqui.SSSRQH > 0)
        {
            getTMP.text += "(<color=#DE466A>" + bagItem.cradEqui.SSSRQH + "</color>)";
        }
        if (bagItem.cradEqui.SSSRQH > 0 || bagItem.cradEqui.SSQH > 0)
        {
            getTMP.text += " \r\n";
        }


        // Quality 1 to 6 becomes D, C, B, A, S or SSR with the level; other values add nothing.
        if (bagItem.cradEqui.SX访问器_装备品质 == 1)
        {
            getTMP.text += "<color=" + bagItem.cradEqui.SX访问器_装备颜色 + ">品质D[" + bagItem.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (bagItem.cradEqui.SX访问器_装备品质 == 2)
        {
            getTMP.text += "<color=" + bagItem.cradEqui.SX访问器_装备颜色 + ">品质C[" + bagItem.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (bagItem.cradEqui.SX访问器_装备品质 == 3)
        {
            getTMP.text += "<color=" + bagItem.cradEqui.SX访问器_装备颜色 + ">品质B[" + bagItem.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (bagItem.cradEqui.SX访问器_装备品质 == 4)
        {
            getTMP.text += "<color=" + bagItem.cradEqui.SX访问器_装备颜色 + ">品质A[" + bagItem.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (bagItem.cradEqui.SX访问器_装备品质 == 5)
        {
            getTMP.text += "<color=" + bagItem.cradEqui.SX访问器_装备颜色 + ">品质S[" + bagItem.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }
        else if (bagItem.cradEqui.SX访问器_装备品质 == 6)
        {
            getTMP.text += "<color=" + bagItem.cradEqui.SX访问器_装备颜色 + ">品质SSR[" + bagItem.cradEqui.SX访问器_装备等级 + "]</color> \r\n";
        }


        // Stats under 0.05 are left out; unlike the card panel there is no line for a negative
        // speed.
        if (bagItem.cradEqui.EquiDamage >= 0.05f)
        {
            getTMP.text += "攻击 +" + bagItem.cradEqui.EquiDamage.ToString("f1") + "\r\n";
        }
        if (bagItem.cradEqui.EquiHp >= 0.05f)
        {
            getTMP.text += "生命 +" + bagItem.cradEqui.EquiHp.ToString("0") + "\r\n";
        }
        if (bagItem.cradEqui.EquiAmor >= 0.05f)
        {
            getTMP.text += "防御 +" + bagItem.cradEqui.EquiAmor.ToString("f1") + "\r\n";
        }
        if (bagItem.cradEqui.EquiCirt >= 0.05f)
        {
            getTMP.text += "暴击 +" + bagItem.cradEqui.EquiCirt.ToString("f1") + "\r\n";
        }
        if (bagItem.cradEqui.EquiMiss >= 0.05f)
        {
            getTMP.text += "闪避 +" + bagItem.cradEqui.EquiMiss.ToString("f1") + "\r\n";
        }
        if (bagItem.cradEqui.EquiSpeedMax >= 0.05f)
        {
            getTMP.text += "速度 +" + bagItem.cradEqui.EquiSpeedMax.ToString("f1") + "\r\n";
        }
        if (bagItem.cradEqui.EquiHit > 0)
        {
            getTMP.text += "命中 " + bagItem.cradEqui.EquiHit.ToString("f1") + "\r\n";
        }
        getTMP.text += bagItem.cradEqui.SX访问器_文本;
        // Copies the UI text of the equipped slot of this kind; kinds outside 0 to 3 leave the
        // right side unchanged.
        if (bagItem.cradEqui.SX访问器_装备种类 == 0)
        {
            nowImage.sprite = GameManager.instance.player.weaponAttribute.equiSprite;
            nowTMP.text = UIManager.instance.武器TMP.text;
        }
        else if (bagItem.cradEqui.SX访问器_装备种类 == 1)
        {
            nowImage.sprite = GameManager.instance.player.helmetAttibute.equiSprite;
            nowTMP.text = UIManager.instance.护甲TMP.text;
        }
        else if (bagItem.cradEqui.SX访问器_装备种类 == 2)
        {
            nowImage.sprite = GameManager.instance.player.handAttibute.equiSprite;
            nowTMP.text = UIManager.instance.假发TMP.text;
        }
        else if (bagItem.cradEqui.SX访问器_装备种类 == 3)
        {
            nowImage.sprite = GameManager.instance.player.eyeAttibute.equiSprite;
            nowTMP.text = UIManager.instance.眼镜TMP.text;
        }
    }
    /// <summary>
    /// Empties and hides the panel, leaving getImage untouched.
    /// </summary>
    public void ClassEqui()
    {
        gameObject.SetActive(false);
        getTMP.text = "";
        nowImage.sprite = nullImage;
        nowTMP.text = "";
    }
    /// <summary>
    /// With a kind outside 0 to 3 nothing is swapped and the bag is untouched.
    /// </summary>
    public void ExChange()
    {
        tmpEquiAttribute = nowEquiAttribute;
        if (bagItem.cradEqui.SX访问器_装备种类 == 0)
        {

            // Removal must use bagItem.cradEqui before it is reassigned two lines down;
            // List.Remove drops the first equal entry and does nothing if none is found.
            GameManager.instance.player.bag.Remove(bagItem.cradEqui);
            nowEquiAttribute = GameManager.instance.player.weaponAttribute;
            GameManager.instance.player.weaponAttribute = tmpEquiAttribute;
            bagItem.cradEqui = nowEquiAttribute;
            // Updated before InEqui so the copied slot text shows the new item.
            UIManager.instance.UpdatePlayerEquiInfo();
            InEqui();

            bagItem.UpdateCard();
            // The item taken off goes to the end of the list, so bag order changes after each
            // swap.
            GameManager.instance.player.bag.Add(bagItem.cradEqui);
            // ExEqui is set only for the weapon, as in the card panel.
            GameManager.instance.player.ExEqui = 1;
        }
        else if (bagItem.cradEqui.SX访问器_装备种类 == 1)
        {
            // Same order for each slot: remove from the bag, swap with the slot, refresh, redraw,
            // then re-add.
            GameManager.instance.player.bag.Remove(bagItem.cradEqui);
            nowEquiAttribute = GameManager.instance.player.helmetAttibute;
            GameManager.instance.player.helmetAttibute = tmpEquiAttribute;
            bagItem.cradEqui = nowEquiAttribute;
            UIManager.instance.UpdatePlayerEquiInfo();
            InEqui();

            bagItem.UpdateCard();
            GameManager.instance.player.bag.Add(bagItem.cradEqui);
        }
        else if (bagItem.cradEqui.SX访问器_装备种类 == 2)
        {
            GameManager.instance.player.bag.Remove(bagItem.cradEqui);
            nowEquiAttribute = GameManager.instance.player.handAttibute;
            GameManager.instance.player.handAttibute = tmpEquiAttribute;
            bagItem.cradEqui = nowEquiAttribute;
            UIManager.instance.UpdatePlayerEquiInfo();
            InEqui();
            bagItem.UpdateCard();
            GameManager.instance.player.bag.Add(bagItem.cradEqui);
        }
        else if (bagItem.cradEqui.SX访问器_装备种类 == 3)
        {
            GameManager.instance.player.bag.Remove(bagItem.cradEqui);
            nowEquiAttribute = GameManager.instance.player.eyeAttibute;
            GameManager.instance.player.eyeAttibute = tmpEquiAttribute;
            bagItem.cradEqui = nowEquiAttribute;
            UIManager.instance.UpdatePlayerEquiInfo();
            InEqui();

            bagItem.UpdateCard();
            GameManager.instance.player.bag.Add(bagItem.cradEqui);
        }
    }
}
