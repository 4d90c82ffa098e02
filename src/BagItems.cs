/*
 * A bag cell drawn like a card. Tapping shows the ShowBagItem panel on this cell and records it as
 * the sacrifice target; selling pays gold, removes the equipment from player.bag, fixes the bag
 * count and destroys the cell.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 背包里的一格: 显示同卡牌 (Crad.UpdateCard), 点按查看 (ShowBagItem), 长按出售 (ButtonLongBag)
/// </summary>
public class BagItems : Crad
{
    //点按: 打开装备面板, 同时记下献祭要销毁的格子
    public new void ShowEqui()
    {
        UIManager.instance.showBagItem.gameObject.SetActive(true);
        UIManager.instance.showBagItem.bagItem = this;
        UIManager.instance.showBagItem.InEqui();
        UIManager.instance.xj_OBJ = gameObject;
    }

    //长按: S 和 SSR 先确认 (同 SellGetItem)
    public void SellThis()
    {
        // Quality above 4 passes SellOK to Sell确认 instead of selling at once.
        if (cradEqui.SX访问器_装备品质 > 4)
        {
            UIManager.instance.Sell确认(SellOK);
            return;
        }
        SellOK();
    }

    void SellOK()
    {
        // 售价同穿戴装备被替换时: 售卖价格 + 强化次数 × 3
        int sellInt = cradEqui.SX访问器_售卖价格 + (int)(cradEqui.SX访问器_强化次数 * 3);
        // Example: sell price 30 with 2 enhancements pays 30 + 6 = 36 gold.
        GameManager.instance.player.Gold += sellInt;
        UIManager.instance.PickItem("金币 + " + sellInt.ToString(), new Color(1f, 0.8431373f, 0f, 1f));
        GameManager.instance.player.bag.Remove(cradEqui);
        Bag.instance.bagCount--;
        Bag.instance.BagCoutTMP.text = Bag.instance.bagCount.ToString() + "/" + Bag.instance.bagCountMax.ToString();
        // When the open panel is showing this cell, ClassEqui runs on it before the cell is
        // destroyed.
        if (UIManager.instance.showBagItem.bagItem == this)
        {
            UIManager.instance.showBagItem.ClassEqui();
        }
        Destroy(gameObject);
    }
}
