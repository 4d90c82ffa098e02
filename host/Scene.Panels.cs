using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Where the editor lays out the handlers' buttons: each in the panel the scripts open for it and
// under the CanvasGroup they toggle for it, and each Button field the scripts name is its
// handler's button. The texts of a panel sit in it. Buttons whose panel the scripts don't show
// stay in Buttons.
public partial class Scene
{
    partial void AfterHandlers();

    /// <summary>The Button fields, set to their handlers' buttons before the placeholders fill.</summary>
    void ButtonFields()
    {
        var ui = Get<UIManager>();
        // The HUD's buttons, turned off for a PK fight (PKDATARED) and on again after it.
        ui.HPButton = HandlerButton("UseHPItem");
        ui.MPButton = HandlerButton("UseMPItem");
        ui.BagButton = HandlerButton("ShowBagUI");
        ui.jiangliButton = HandlerButton("ShowNeedGoldUI");
        ui.SetButton = HandlerButton("changeSize_Muen");
        ui.SkillButton = HandlerButton("UesSkill");
        ui.PKtiaozhanButton = HandlerButton("StartPK(true)");
        ui.PKpipeiButton = HandlerButton("PiPei");
        var pb = Get<PBFuWuZhongXin>();
        pb.Abutton = HandlerButton("LSelcesJC");
        pb.Bbutton = HandlerButton("RSelcesJC");
        pb.getJLButton = HandlerButton("LQJL");
        Get<LianCard>().stratAutoButton = HandlerButton("StartAuto");
    }

    partial void AfterHandlers()
    {
        var ui = Get<UIManager>();
        PanelButtons(ui.PKUI, "StartPK(true)", "PiPei");

        // The card and bag item views, the sale confirmations, the sacrifice panel.
        PanelButtons(Get<ShowAllCard>(), "ExChange", "ExChangeBag", "ClassEqui");
        PanelButtons(Get<ShowBagItem>(), "ShowBagItem.ExChange", "ShowBagItem.ClassEqui");
        PanelButtons(ui.确认出售装备UI, "YesOrNoCall(true)", "YesOrNoCall(false)");
        PanelButtons(ui.确认出售装备UI2, "SellOKCallBackButton(true)", "SellOKCallBackButton(false)");
        PanelButtons(ui.献祭强化UI, "XuanZeWUQI(0)", "XuanZeWUQI(1)", "XuanZeWUQI(2)", "XuanZeWUQI(3)", "UseXianJiQH");
        // The sacrifice button shows once a slot is chosen (XuanZeWUQI).
        ui.XJbuttonOBJ = ui.献祭强化UI.Find("UseXianJiQH").gameObject;
        ui.XJbuttonOBJ.SetActive(false);
        // The found item: use or sell it.
        PanelButtons(ui.装备获取UI, "UseGetItem(true)", "UseGetItem(false)", "SellGetItem(true)", "SellGetItem(false)");

        // Death: the gold and ad revives, each in the group PlayerDies closes at a count of 0.
        var dies = Get<PlayerDies>();
        PanelButtons(ui.playerDieUI, "Resurrection");
        Group(ui.playerDieUI, dies.GLODRST, dies.GLODST, "ResurrectionInSituG");
        Group(ui.playerDieUI, dies.ADRST, dies.ADST, "ShowVideoFH");

        // The equipment panel: the gear texts, the enhance buttons (shown for graded gear only) and
        // the upload button, each in its group.
        Texts(ui.武器详情UI, ui.武器TMP, ui.护甲TMP, ui.假发TMP, ui.眼镜TMP, ui.武器Sprite, ui.护甲Sprite, ui.假发Sprite, ui.眼镜Sprite);
        Group(ui.武器详情UI, ui.QHbuttonWP, ui.QHWPTMP, "QHwp");
        Group(ui.武器详情UI, ui.QHbuttonHLM, ui.QHHLMTMP, "QHhlm");
        Group(ui.武器详情UI, ui.QHbuttonHAND, ui.QHHANDTMP, "QHhand");
        Group(ui.武器详情UI, ui.QHbuttonEYE, ui.QHEYETMP, "QHeye");
        foreach (var g in new[] { ui.QHbuttonWP, ui.QHbuttonHLM, ui.QHbuttonHAND, ui.QHbuttonEYE }) { g.interactable = g.blocksRaycasts = false; g.alpha = 0; }
        Group(ui.武器详情UI, ui.UPDATAPlayer, null, "UPPlayerData");

        // The hall's zone panels: potions and healing; the PB centre with the quiz; the level-up box.
        PanelButtons(ui.购买血瓶UI, "Buy1HPItem", "Buy5HPItem", "Buy5MPItem", "AddHP");
        PanelButtons(ui.PB服务中心UI, "XiDian", "NewName", "BuyBagCount", "DHJP", "ZDShowFalse");
        var pb = Get<PBFuWuZhongXin>();
        pb.ZD.transform.SetParent(ui.PB服务中心UI);
        PanelButtons(pb.ZD.transform, "LSelcesJC", "RSelcesJC", "LQJL", "ZDFalse(true)", "ZDFalse(false)");
        Texts(pb.ZD.transform, pb.Atmp, pb.Btmp, pb.UPtmp, pb.AxuanzeTMP, pb.BxuanzeTMP, pb.getJLTMP, pb.xuanzeTiShi);
        PanelButtons(ui.upLevelKK, "AddShuXin(0)", "AddShuXin(1)", "AddShuXin(2)", "AddShuXin(3)", "ShowUpLevelUI(false)");
        Texts(ui.upLevelKK, ui.sxDianText);
        PanelButtons(ui.upLevelButton.transform, "ShowUpLevelUI2");
        // The reward panel: watch an ad for gold and PB (the reward closes it).
        PanelButtons(ui.needGoldUI, "ShowVideo");

        // The card draw's auto button with its label, in the auto-draw group; the passive skill
        // rows' own buttons.
        var lian = Get<LianCard>();
        PanelButtons(lian.lianButton.transform, "StartAuto");
        Label("stratAutoButtonTMP", lian.stratAutoButton.transform, "点击开始自动连抽");
        for (int i = 0; i < 4; i++) PanelButtons(Get<PlayerSkill>().gameObjects[i].transform, "AddPlayerSkill(" + i + ")");

        // The spin button is dimmed and blocked in the slime tower (ButtonTF).
        var spin = buttons.transform.Find("YYBox").gameObject;
        spin.AddComponent<ButtonTF>().canvasGroup = spin.AddComponent<CanvasGroup>();

        // The menu (volume, floating texts), the passive skills and the kill counts.
        var info = Get<UIinfoSize>();
        Texts(info.Muen, Get<YinLiang>().slider, canvas.transform.Find("ClossTextShow"));
        Get<PlayerSkill>().transform.SetParent(info.SkillInfo);
        foreach (var r in info.mansterJSCounts.Concat(info.mansterBossJSCounts)) r.transform.SetParent(info.CJInfo);
    }

    Button HandlerButton(string name) { return buttons.transform.Find(name).GetComponent<Button>(); }

    /// <summary>Moves the handlers' buttons into the panel.</summary>
    void PanelButtons(Component panel, params string[] names)
    {
        foreach (var n in names) buttons.transform.Find(n).SetParent(panel.transform);
    }

    /// <summary>A CanvasGroup in its panel, holding its text and its handler's button.</summary>
    void Group(Component panel, CanvasGroup group, Component text, string handler)
    {
        group.transform.SetParent(panel.transform);
        if (text != null) text.transform.SetParent(group.transform);
        PanelButtons(group, handler);
    }

    /// <summary>Moves the texts (or other objects) into the panel.</summary>
    static void Texts(Component panel, params Component[] texts)
    {
        foreach (var t in texts) t.transform.SetParent(panel.transform);
    }
}
