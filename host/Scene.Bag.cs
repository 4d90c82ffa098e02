using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The bag and its entry prefab, the card draw's buttons, the card and bag item views, the
// sacrifice panel, the menu's tabs, the kill targets and the floating-text toggle.
public partial class Scene
{
    TMP_Text Label(string name, Transform parent, string text = "")
    {
        var t = UI(name, parent, typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();
        t.text = text;
        return t;
    }

    partial void BuildBag()
    {
        var ui = Get<UIManager>();
        var bag = Get<Bag>();

        // The bag panel: entries under content, the count; the PB centre's capacity offer.
        ui.背包UI = UI("背包UI", canvas.transform).GetComponent<RectTransform>();
        bag.content = UI("content", ui.背包UI).transform;
        bag.BagCoutTMP = Label("BagCoutTMP", ui.背包UI);
        ui.PB服务中心UI = ui.PB服务中心UI ?? UI("PB服务中心UI", canvas.transform).GetComponent<RectTransform>();
        bag.PBBagCoutTMP = Label("PBBagCoutTMP", ui.PB服务中心UI);

        // A bag entry: tap to view (ShowBagItem), hold to sell.
        var item = Engine.NewPrefab("BagItems", typeof(RectTransform), typeof(Image), typeof(Button));
        var bi = item.AddComponent<BagItems>();
        Fill(bi, item.transform);
        item.GetComponent<Button>().onClick.AddListener(bi.ShowEqui);
        var longBag = item.AddComponent<ButtonLongBag>();
        longBag.Ping = 1f;
        longBag.bag = bi;
        bag.bagItemPrf = item;

        // The bag item and card views, opened by tapping an entry or a card.
        var showBag = Get<ShowBagItem>();
        Fill(showBag, showBag.transform);
        showBag.gameObject.SetActive(false);
        bag.nowPanel = showBag.gameObject;
        var showCard = Get<ShowAllCard>();
        Fill(showCard, showCard.transform);
        showCard.gameObject.SetActive(false);

        // The card draw: cards start off to the right, the sell button (long press) shows after a
        // draw, the auto-draw group (target dropdown, start button) after a long press on Use.
        var lian = Get<LianCard>();
        lian.GetComponent<RectTransform>().anchoredPosition = new Vector2(1882, 0);
        lian.gameObject.SetActive(false);
        for (int i = 0; i < lian.crad.Length; i++)
        {
            lian.crad[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(907, 0);
            lian.crad[i].cradTextS.gameObject.name = "cradTextS" + i;
        }
        var sell = lian.transform.Find("长按出售全部卡组").gameObject;
        lian.sellButton = sell.AddComponent<Button>();
        lian.sellTmp = Label("sellTmp", sell.transform);
        sell.SetActive(false);
        lian.lianButton = UI("lianButton", lian.transform);
        lian.dropdown.transform.SetParent(lian.lianButton.transform);

        // The sacrifice panel (XianJiQH) with the slot view.
        ui.献祭强化UI = UI("献祭强化UI", canvas.transform).GetComponent<RectTransform>();
        var xj = Get<Panel_info_XJQH>();
        xj.transform.SetParent(ui.献祭强化UI);
        Fill(xj, xj.transform);
        ui.献祭强化UI.gameObject.SetActive(false);
        ui.确认出售装备UI2 = UI("确认出售装备UI2", canvas.transform).GetComponent<RectTransform>();
        ui.确认出售装备UI2.gameObject.SetActive(false);

        // The menu's three tabs; the kill targets per level.
        var info = Get<UIinfoSize>();
        info.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 153);
        info.objects = new GameObject[3];
        for (int i = 0; i < 3; i++) info.objects[i] = UI("objects" + i, info.transform);
        var gm = Get<GameManager>();
        for (int i = 0; i < 30; i++) { gm.mansterJSMax[i] = 1000; gm.mansterBOSSJSMax[i] = 100; }

        var show = canvas.transform.Find("ClossTextShow").GetComponent<ClossTextShow>();
        show.GetComponent<Toggle>().onValueChanged.AddListener(_ => show.ClossText());
    }
}
