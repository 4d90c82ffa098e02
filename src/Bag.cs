/*
 * Keeps one BagItems cell under content for each equipment in player.bag. Update compares the list
 * reference every frame and rebuilds all cells when the bag object is replaced, while card-draw
 * additions and capacity purchases update the cells and count text in place.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// 背包: player.bag 里每件装备是 content 下的一个 BagItems 格子。
/// </summary>
public class Bag : MonoBehaviour
{
    public static Bag instance;

    public int bagCount;
    // 读档时不足 20 会被抬到 20, 新游戏也从 20 开始
    public int bagCountMax = 20;
    public TMP_Text BagCoutTMP;
    public TMP_Text PBBagCoutTMP;
    public GameObject nowPanel;//点开的装备面板 (ShowBagItem)

    public GameObject bagItemPrf;//格子预制体
    public Transform content;//格子的父物体
    List<EquiAttribute> nowBag;//格子对应的列表

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // 读档会换掉 player.bag, 换了就重建格子
        if (nowBag != GameManager.instance.player.bag)
        {
            InsAllItem();
        }
    }

    void InsAllItem()
    {
        nowBag = GameManager.instance.player.bag;
        // Destroy is deferred to the end of the frame, so childCount and the GetChild indexes stay
        // stable through this loop.
        for (int i = 0; i < content.childCount; i++)
        {
            Destroy(content.GetChild(i).gameObject);
        }
        for (int i = 0; i < nowBag.Count; i++)
        {
            InsItem(nowBag[i]);
        }
        bagCount = nowBag.Count;
        BagCoutTMP.text = bagCount.ToString() + "/" + bagCountMax.ToString();
    }

    void InsItem(EquiAttribute _equi)
    {
        BagItems bagItem = Instantiate(bagItemPrf, content).GetComponent<BagItems>();
        bagItem.cradEqui = _equi;
        bagItem.UpdateCard();
    }

    /// <summary>
    /// 摇摇乐的卡放进背包。卡上的装备下次抽卡会被改写, 所以放进去的是一份拷贝。
    /// </summary>
    public void LianCardInsItem(EquiAttribute _equi)
    {
        EquiAttribute _bagEqui = new EquiAttribute();
        // The JSON round trip copies the card's serialized fields into a new object, so later
        // draws that change the card leave the bag entry alone; the sprite is assigned separately.
        JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(_equi), _bagEqui);
        _bagEqui.equiSprite = _equi.equiSprite;
        GameManager.instance.player.bag.Add(_bagEqui);
        InsItem(_bagEqui);
        // Incremented rather than recounted, which matches nowBag.Count because the entry was
        // added to the same player.bag list.
        bagCount++;
        BagCoutTMP.text = bagCount.ToString() + "/" + bagCountMax.ToString();
    }

    /// <summary>
    /// PB服务中心: 背包上限+1, 价格同 UIManager.ShowPBUI
    /// </summary>
    public void BuyBagCount()
    {
        // Example: with bagCountMax 20 the cost is (20 - 15) × 10 = 50, sent as
        // "BagCount|name|-50"; after success the max is 21 and the text shows the next cost, 60.
        int _count = (bagCountMax - 15) * 10;
        if (Key.instance.SeverNewName($"BagCount|{GameManager.instance.player.PlayerName}|-{_count}", true))
        {
            bagCountMax++;
            BagCoutTMP.text = bagCount.ToString() + "/" + bagCountMax.ToString();
            PBBagCoutTMP.text = $"购买背包上限+1\r\n消耗{(bagCountMax - 15) * 10}";
        }
        else
        {
            UIManager.instance.attackInfoTMP.text += "\r\n\r\n PB 不足\r\n";
        }
    }
}
