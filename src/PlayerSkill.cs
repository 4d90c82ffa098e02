/*
 * Tracks thirteen upgradable skills for the player, each with a level, a progress counter toward
 * the next level and a remaining-click budget, and shows them as skill cards and upgrade buttons.
 * A button press goes to AddPlayerSkill, which takes gold from GameManager's player, spends one
 * budget click and adds one progress point. The progress setter then runs SaveSkill, which raises
 * the level once progress reaches that skill's threshold, and the level setter redraws through
 * UpdateSkillText. UpdateSkillText ends by calling UpdateButtonTmp, so button labels and the
 * level-90 lockout are rewritten after every change. All per-skill arrays share one index order, 0
 * to 12.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkill : MonoBehaviour
{
    //界面
    public TMP_Text[] skillTmps;
    /// <summary>
    /// Upgrade button labels, in the same index order as skillTmps; UpdateButtonTmp rewrites all of
    /// them on every redraw.
    /// </summary>
    public TMP_Text[] buttonTmp;
    /// <summary>
    /// Upgrade buttons, same index order; UpdateButtonTmp makes one non-interactable once its skill
    /// reaches level 90, and nothing here turns it back on.
    /// </summary>
    public Button[] buttons;
    /// <summary>
    /// Skill card objects, same index order; UpdateSkillText activates a card once its level is
    /// above 0 and never deactivates it.
    /// </summary>
    public GameObject[] gameObjects;
    /// <summary>
    /// Container whose height UpdateSkillText sets to 184 units per visible card.
    /// </summary>
    public RectTransform panel;
    //以下数值的几个属性值
    [SerializeField] private int 耐打;
    [SerializeField] private int 破防;
    [SerializeField] private int 回蓝;
    [SerializeField] private int 幸运;
    [SerializeField] private int 亡灵;
    [SerializeField] private int 重生;
    [SerializeField] private int 药罐;
    [SerializeField] private int 厚脸皮;
    [SerializeField] private int 打脸;
    [SerializeField] private int 碾压;
    [SerializeField] private int 瞄准;
    [SerializeField] private int 魔力;
    [SerializeField] private int 迅捷;
    /// <summary>
    /// Progress toward each skill's next level. SaveSkill sets it back to 0 on level-up, so any
    /// progress above the threshold is discarded.
    /// </summary>
    [SerializeField] private int int耐打;
    [SerializeField] private int int破防;
    [SerializeField] private int int回蓝;
    [SerializeField] private int int幸运;
    [SerializeField] private int int亡灵;
    [SerializeField]private int int重生;
    [SerializeField] private int int药罐;
    [SerializeField] private int int厚脸皮;
    [SerializeField] private int int打脸;
    [SerializeField] private int int碾压;
    [SerializeField] private int int瞄准;
    [SerializeField] private int int魔力;
    [SerializeField] private int int迅捷;
    /// <summary>
    /// Clicks AddPlayerSkill may still spend per skill; each is set to half the current level's
    /// threshold on level-up or by StartSkillBT, and each paid click lowers it by one.
    /// </summary>
    public int int耐打BT;
    public int int破防BT;
    public int int回蓝BT;
    public int int幸运BT;
    public int int亡灵BT;
    public int int重生BT;
    public int int药罐BT;
    public int int厚脸皮BT;
    public int int打脸BT;
    public int int碾压BT;
    public int int瞄准BT;
    public int int魔力BT;
    public int int迅捷BT;
    /// <summary>
    /// One-shot gate for StartSkillBT, which clears it after recomputing the click budgets.
    /// </summary>
    public bool isBDSkillStart=false;
    //以下数值属性设置获取
    public int ND { get => 耐打; set { 耐打 = value; UpdateSkillText(); } }
    public int PF { get => 破防; set { 破防 = value; UpdateSkillText(); } }
    public int HL { get => 回蓝; set { 回蓝 = value; UpdateSkillText(); } }
    public int XY { get => 幸运; set { 幸运 = value; UpdateSkillText(); } }
    public int WL { get => 亡灵; set { 亡灵 = value; UpdateSkillText(); } }
    public int CS { get => 重生; set { 重生 = value; UpdateSkillText(); } }
    public int YG { get => 药罐; set { 药罐 = value; UpdateSkillText(); } }
    public int HLP { get => 厚脸皮; set { 厚脸皮 = value; UpdateSkillText(); } }
    public int DL { get => 打脸; set { 打脸 = value; UpdateSkillText(); } }
    public int NY { get => 碾压; set { 碾压 = value; UpdateSkillText(); } }
    public int MZ { get => 瞄准; set { 瞄准 = value; UpdateSkillText(); } }
    public int ML { get => 魔力; set { 魔力 = value; UpdateSkillText(); } }
    public int XJ { get => 迅捷; set { 迅捷 = value; UpdateSkillText(); } }
    /// <summary>
    /// Progress setters run SaveSkill, which checks all thirteen skills for a level-up, not only
    /// the one that changed.
    /// </summary>
    public int intND { get => int耐打; set { int耐打 = value; SaveSkill(); } }
    public int intPF { get => int破防; set { int破防 = value; SaveSkill(); } }
    public int intHL { get => int回蓝; set { int回蓝 = value; SaveSkill(); } }
    public int intXY { get => int幸运; set { int幸运 = value; SaveSkill(); } }
    public int intWL { get => int亡灵; set { int亡灵 = value; SaveSkill(); } }
    public int intCS { get => int重生; set { int重生 = value; SaveSkill(); } }
    public int intYG { get => int药罐; set { int药罐 = value; SaveSkill(); } }
    public int intHLP { get => int厚脸皮; set { int厚脸皮 = value; SaveSkill(); } }
    public int intDL { get => int打脸; set { int打脸 = value; SaveSkill(); } }
    public int intNY { get => int碾压; set { int碾压 = value; SaveSkill(); } }
    public int intMZ { get => int瞄准; set { int瞄准 = value; SaveSkill(); } }
    public int intML { get => int魔力; set { int魔力 = value; SaveSkill(); } }
    public int intXJ { get => int迅捷; set { int迅捷 = value; SaveSkill(); } }

    //方法区
    private void Start()
    {
        // Registers this component with the game manager so other code can reach it.
        GameManager.instance.playerSkill = this;
        //为完成初始化时显示技能数据;
        Invoke("UpdateSkillText", 0.5f);
    }
    //保存玩家拥有的技能数据
    private void SaveSkill()
    {
        // Each block levels a skill up when its progress reaches (level + 1) × step and the level
        // is below 99. The steps are 100 for 亡灵, 耐打, 碾压, 瞄准 and 魔力, 50 for 破防 and 幸运, 10 for 回蓝,
        // 重生, 药罐 and 厚脸皮, 40 for 打脸 and 160 for 迅捷. A block fires at most once per call, so one
        // call raises a skill by one level at most. For example, WL = 0 with progress 100 becomes
        // WL = 1, progress 0, budget 100.
        if (int亡灵 >= (WL+1)*100 &&WL<99)
        {
            // Writes the backing field rather than intWL, because the property setter would call
            // SaveSkill again from inside itself.
            int亡灵 = 0;
            WL += 1;
            // The new budget is half the new threshold: at WL = 1 the threshold is 200, so the
            // budget is 100.
            int亡灵BT=(WL+1)*100/2;
            // Always shows the 5G price, but the UpdateSkillText call that follows runs
            // UpdateButtonTmp, which rewrites this label with the price for the level.
            buttonTmp[0].text = "点/长按加进度\r\n(剩余" + int亡灵BT.ToString() + ")\r\n5G";
        }
        if (int耐打 >= (ND + 1) * 100&&ND<99)
        {
            int耐打 = 0;
            ND += 1;
            int耐打BT = (ND + 1) * 100 / 2;
            buttonTmp[1].text = "点/长按加进度\r\n(剩余" + int耐打BT.ToString()+")\r\n5G";
        }
        if (int碾压 >= (NY + 1) * 100 && NY < 99)
        {
            int碾压 = 0;
            NY += 1;
            int碾压BT = (NY + 1) * 100 / 2;
            buttonTmp[2].text = "点/长按加进度\r\n(剩余" + int碾压BT.ToString() + ")\r\n5G";
        }
        // 破防 uses a step of 50: at PF = 2 the threshold is 150, and after levelling to 3 the
        // budget is 4 × 50 / 2 = 100.
        if (int破防 >= (PF + 1) * 50 && PF < 99)
        {
            int破防 = 0;
            PF += 1;
            int破防BT = (PF + 1) * 50 / 2;
            buttonTmp[3].text = "点/长按加进度\r\n(剩余" + int破防BT.ToString() + ")\r\n5G";
        }
        // 回蓝 uses a step of 10: at HL = 0 the threshold is 10 and the budget after reaching level
        // 1 is 10.
        if (int回蓝 >= (HL + 1) * 10&&HL<99)
        {
            int回蓝 = 0;
            HL += 1;
            int回蓝BT = (HL + 1) * 10 / 2;
            buttonTmp[4].text = "点/长按加进度\r\n(剩余" + int回蓝BT.ToString() + ")\r\n5G";
        }
        if (int幸运 >= (XY + 1) * 50 && XY < 99)
        {
            int幸运 = 0;
            XY += 1;
            int幸运BT = (XY + 1) * 50 / 2;
            buttonTmp[5].text = "点/长按加进度\r\n(剩余" + int幸运BT.ToString() + ")\r\n5G";
        }
        if (int重生 >= (CS + 1) * 10 && CS < 99)
        {
            int重生 = 0;
            CS += 1;
            int重生BT = (CS + 1) * 10 / 2;
            buttonTmp[6].text = "点/长按加进度\r\n(剩余" + int重生BT.ToString() + ")\r\n5G";
        }
        if (int药罐>= (YG + 1) * 10 && YG< 99)
        {
            int药罐 = 0;
            YG += 1;
            int药罐BT = (YG + 1) * 10 / 2;
            buttonTmp[7].text = "点/长按加进度\r\n(剩余"+int药罐BT.ToString()+")\r\n5G";
        }
        if (int厚脸皮>= (HLP + 1) *10 &&HLP<99)
        {
            int厚脸皮 = 0;
            HLP += 1;
            int厚脸皮BT = (HLP + 1) * 10 / 2;
            buttonTmp[8].text = "点/长按加进度\r\n(剩余" + int厚脸皮BT.ToString() + ")\r\n5G";
        }
        // 打脸 uses a step of 40: at DL = 1 the threshold is 80 and the next budget is 60.
        if (int打脸 >= (DL + 1) * 40&&DL<99)
        {
            int打脸 = 0;
            DL += 1;
            int打脸BT = (DL + 1) * 40 / 2;
            buttonTmp[9].text = "点/长按加进度\r\n(剩余" + int打脸BT.ToString() + ")\r\n5G";
        }
        if (int瞄准 >= (MZ + 1) * 100&&MZ<99)
        {
            int瞄准 = 0;
            MZ += 1;
            int瞄准BT = (MZ + 1) * 100 / 2;
            buttonTmp[10].text = "点/长按加进度\r\n(剩余" + int瞄准BT.ToString() + ")\r\n5G";
        }
        if (int魔力>= (ML + 1) * 100&&ML<99)
        {
            int魔力 = 0;
            ML += 1;
            int魔力BT = (ML + 1) * 100 / 2;
            buttonTmp[11].text = "点/长按加进度\r\n(剩余" + int魔力BT.ToString() + ")\r\n5G";
        }
        // 迅捷 has the largest step, 160: at XJ = 0 the threshold is 160, and levelling to 1 sets
        // the budget to 160.
        if (int迅捷 >= (XJ + 1) * 160&&XJ<99)
        {
            int迅捷 = 0;
            XJ += 1;
            int迅捷BT = (XJ + 1) * 160 / 2;
            buttonTmp[12].text = "点/长按加进度\r\n(剩余" + int迅捷BT.ToString() + ")\r\n5G";
        }
        // Redraws once more so cards reflect every level-up from this pass.
        UpdateSkillText();
    }
    //开始读取次数加载技能
    public void StartSkillBT()
    {
        // Does nothing unless the gate flag is set, so repeated calls leave the budgets alone.
        if (!isBDSkillStart)
        {
            return;
        }
        //玩家所持次数
        int亡灵BT = (WL + 1) * 100 / 2;
        int耐打BT = (ND + 1) * 100 / 2;
        int碾压BT = (NY + 1) * 100 / 2;
        int破防BT = (PF + 1) * 50 / 2;
        int回蓝BT = (HL + 1) * 10 / 2;
        int幸运BT = (XY + 1) * 50 / 2;
        int重生BT = (CS + 1) * 10 / 2;
        int药罐BT = (YG + 1) * 10 / 2;
        int厚脸皮BT = (HLP + 1) * 10 / 2;
        int打脸BT = (DL + 1) * 40 / 2;
        int瞄准BT = (MZ + 1) * 100 / 2;
        int魔力BT = (ML + 1) * 100 / 2;
        int迅捷BT = (XJ + 1) * 160 / 2;
        // Clears the gate so the budgets are not reset again until the flag is set once more.
        isBDSkillStart = false;
    }
    //更新按钮文本
    public void UpdateButtonTmp()
    {
        // First pass sets each label from the remaining budget and the price for the level: 5G up
        // to level 50 and 10G from level 51. These are the same tiers AddPlayerSkill charges.
        if (WL <= 50)
        {
            buttonTmp[0].text = "点/长按加进度\r\n(剩余" + int亡灵BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[0].text = "点/长按加进度\r\n(剩余" + int亡灵BT.ToString() + ")\r\n10G";
        }
        if (ND <= 50)
        {
            buttonTmp[1].text = "点/长按加进度\r\n(剩余" + int耐打BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[1].text = "点/长按加进度\r\n(剩余" + int耐打BT.ToString() + ")\r\n10G";
        }
        if (NY <= 50)
        {
            buttonTmp[2].text = "点/长按加进度\r\n(剩余" + int碾压BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[2].text = "点/长按加进度\r\n(剩余" + int碾压BT.ToString() + ")\r\n10G";
        }
        if (PF <= 50)
        {
            buttonTmp[3].text = "点/长按加进度\r\n(剩余" + int破防BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[3].text = "点/长按加进度\r\n(剩余" + int破防BT.ToString() + ")\r\n10G";
        }
        if (HL <= 50)
        {
            buttonTmp[4].text = "点/长按加进度\r\n(剩余" + int回蓝BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[4].text = "点/长按加进度\r\n(剩余" + int回蓝BT.ToString() + ")\r\n10G";
        }
        if (XY <= 50)
        {
            buttonTmp[5].text = "点/长按加进度\r\n(剩余" + int幸运BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[5].text = "点/长按加进度\r\n(剩余" + int幸运BT.ToString() + ")\r\n10G";
        }
        if (CS <= 50)
        {
            buttonTmp[6].text = "点/长按加进度\r\n(剩余" + int重生BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[6].text = "点/长按加进度\r\n(剩余" + int重生BT.ToString() + ")\r\n10G";
        }
        if (YG <= 50)
        {
            buttonTmp[7].text = "点/长按加进度\r\n(剩余" + int药罐BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[7].text = "点/长按加进度\r\n(剩余" + int药罐BT.ToString() + ")\r\n10G";
        }
        if (HLP <= 50)
        {
            buttonTmp[8].text = "点/长按加进度\r\n(剩余" + int厚脸皮BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[8].text = "点/长按加进度\r\n(剩余" + int厚脸皮BT.ToString() + ")\r\n10G";
        }
        if (DL <= 50)
        {
            buttonTmp[9].text = "点/长按加进度\r\n(剩余" + int打脸BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[9].text = "点/长按加进度\r\n(剩余" + int打脸BT.ToString() + ")\r\n10G";
        }
        if (MZ <= 50)
        {
            buttonTmp[10].text = "点/长按加进度\r\n(剩余" + int瞄准BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[10].text = "点/长按加进度\r\n(剩余" + int瞄准BT.ToString() + ")\r\n10G";
        }
        if (ML <= 50)
        {
            buttonTmp[11].text = "点/长按加进度\r\n(剩余" + int魔力BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[11].text = "点/长按加进度\r\n(剩余" + int魔力BT.ToString() + ")\r\n10G";
        }
        if (XJ <= 50)
        {
            buttonTmp[12].text = "点/长按加进度\r\n(剩余" + int迅捷BT.ToString() + ")\r\n5G";
        }
        else
        {
            buttonTmp[12].text = "点/长按加进度\r\n(剩余" + int迅捷BT.ToString() + ")\r\n10G";
        }
        // Second pass runs after the price pass, so at level 90 or above its text replaces the
        // price label and the button is disabled.
        if (WL>=90)
        {
            buttons[0].interactable = false;
            buttonTmp[0].text = "90级以上无法增加进度";
        }
        if (ND >= 90)
        {
            buttons[1].interactable = false;
            buttonTmp[1].text = "90级以上无法增加进度";
        }
        if (NY >= 90)
        {
            buttons[2].interactable = false;
            buttonTmp[2].text = "90级以上无法增加进度";
        }
        if (PF >= 90)
        {
            buttons[3].interactable = false;
            buttonTmp[3].text = "90级以上无法增加进度";
        }
        if (HL >= 90)
        {
            buttons[4].interactable = false;
            buttonTmp[4].text = "90级以上无法增加进度";
        }
        if (XY >= 90)
        {
            buttons[5].interactable = false;
            buttonTmp[5].text = "90级以上无法增加进度";
        }
        if (CS >= 90)
        {
            buttons[6].interactable = false;
            buttonTmp[6].text = "90级以上无法增加进度";
        }
        if (YG >= 90)
        {
            buttons[7].interactable = false;
            buttonTmp[7].text = "90级以上无法增加进度";
        }
        if (HLP >= 90)
        {
            buttons[8].interactable = false;
            buttonTmp[8].text = "90级以上无法增加进度";
        }
        if (DL >= 90)
        {
            buttons[9].interactable = false;
            buttonTmp[9].text = "90级以上无法增加进度";
        }
        if (MZ >= 90)
        {
            buttons[10].interactable = false;
            buttonTmp[10].text = "90级以上无法增加进度";
        }
        if (ML >= 90)
        {
            buttons[11].interactable = false;
            buttonTmp[11].text = "90级以上无法增加进度";
        }
        if (XJ >= 90)
        {
            buttons[12].interactable = false;
            buttonTmp[12].text = "90级以上无法增加进度";
        }
    }
    //增加玩家拥有的技能
    public void AddPlayerSkill(int _modeIndex)
    {
        // Each branch needs its own index, at least one budget click left and at least 5 gold. A
        // failed check falls through to the next else-if, so an index outside 0 to 12, or an empty
        // budget, spends nothing and only redraws.
        if (_modeIndex == 0 && int亡灵BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            // Returning here also skips the closing UpdateSkillText call.
            if (WL>=90)
            {
                return;
            }
            if (WL<=50)
            {
                // Sets the label before the budget is lowered. The label is rewritten anyway by
                // the redraws that the intWL increment and the final call trigger.
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int亡灵BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
                int亡灵BT -= 1;
                // Going through the property runs SaveSkill, which may level the skill up and
                // reset both progress and budget before this method returns.
                intWL += 1;

            }
            else
            {
                // Above level 50 the price is 10, so the 5-gold entry check is not enough. This
                // return leaves gold and progress unchanged and skips the redraw.
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int亡灵BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
                int亡灵BT -= 1;
                intWL+= 1;
            }
        }
        else if (_modeIndex == 1 && int耐打BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (ND >= 90)
            {
                return;
            }
            if (ND <= 50)
            {
                // The budget is lowered before the progress increment, so a level-up inside
                // SaveSkill can overwrite it with the new level's full budget.
                int耐打BT -= 1;
                intND += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int耐打BT.ToString()+")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int耐打BT -= 1;
                intND += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int耐打BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 2 && int碾压BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (NY >= 90)
            {
                return;
            }
            if (NY <= 50)
            {
                int碾压BT -= 1;
                intNY += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int碾压BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int碾压BT -= 1;
                intNY += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int碾压BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 3 && int破防BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (PF >= 90)
            {
                return;
            }
            if (PF <= 50)
            {
                int破防BT -= 1;
                intPF += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int破防BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int破防BT -= 1;
                intPF += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int破防BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 4 && int回蓝BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (HL >= 90)
            {
                return;
            }
            if (HL <= 50)
            {
                int回蓝BT -= 1;
                intHL += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int回蓝BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int回蓝BT -= 1;
                intHL += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int回蓝BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 5 && int幸运BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (XY >= 90)
            {
                return;
            }
            if (XY <= 50)
            {
                int幸运BT -= 1;
                intXY += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int幸运BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int幸运BT -= 1;
                intXY += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int幸运BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 6 && int重生BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (CS >= 90)
            {
                return;
            }
            if (CS <= 50)
            {
                int重生BT -= 1;
                intCS += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int重生BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int重生BT -= 1;
                intCS += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int重生BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 7 && int药罐BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (YG >= 90)
            {
                return;
            }
            if (YG <= 50)
            {
                int药罐BT -= 1;
                intYG += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int药罐BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int药罐BT -= 1;
                intYG += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int药罐BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 8 && int厚脸皮BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (HLP >= 90)
            {
                return;
            }
            if (HLP <= 50)
            {
                int厚脸皮BT -= 1;
                intHLP += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int厚脸皮BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int厚脸皮BT -= 1;
                intHLP += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int厚脸皮BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 9 && int打脸BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (DL >= 90)
            {
                return;
            }
            if (DL <= 50)
            {
                int打脸BT -= 1;
                intDL += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int打脸BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int打脸BT -= 1;
                intDL += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int打脸BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 10 && int瞄准BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (MZ >= 90)
            {
                return;
            }
            if (MZ <= 50)
            {
                int瞄准BT -= 1;
                intMZ += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int瞄准BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int瞄准BT -= 1;
                intMZ += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int瞄准BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 11 && int魔力BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (ML >= 90)
            {
                return;
            }
            if (ML <= 50)
            {
                int魔力BT -= 1;
                intML += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int魔力BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int魔力BT -= 1;
                intML += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int魔力BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }
        else if (_modeIndex == 12 && int迅捷BT - 1 >= 0 && GameManager.instance.player.Gold - 5 >= 0)
        {
            if (XJ >= 90)
            {
                return;
            }
            if (XJ <= 50)
            {
                int迅捷BT -= 1;
                intXJ += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int迅捷BT.ToString() + ")\r\n5G";
                GameManager.instance.player.Gold -= 5;
            }
            else
            {
                if (GameManager.instance.player.Gold - 10 < 0)
                {
                    return;
                }
                int迅捷BT -= 1;
                intXJ += 1;
                buttonTmp[_modeIndex].text = "点/长按加进度\r\n(剩余" + int迅捷BT.ToString() + ")\r\n10G";
                GameManager.instance.player.Gold -= 10;
            }
        }

        // Final redraw after any purchase, or after a press that matched no branch.
        UpdateSkillText();

    }
    //修改玩家当前技能状态
    private void UpdateSkillText()
    {
        // Counts the visible cards to size the panel.
        int cardCount = 0;
        // Clears the summary line, which is rebuilt below from every skill whose level is above 0.
        UIManager.instance.playerSkillTMP.text = "";
        // Checks the backing field and formats through the WL property; both give the same level.
        if (亡灵 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "究极残忍史莱姆杀手(等级" + WL.ToString("00") + ")  ";
            // The card shows level, progress/threshold and the effect percentage. For example, WL
            // = 5 with progress 40 shows level 05, [40/600] and 5%.
            skillTmps[0].text = "究极残忍史莱姆杀手 (等级" + WL.ToString("00") + ")  [" + intWL.ToString() + "/" + ((WL + 1) * 100).ToString() + "]\r\n\r\n击杀史莱姆时 <color=#00f00f>" + WL.ToString() + "% </color>概率额外增加1-3经验值";
            gameObjects[0].SetActive(true);
            cardCount++;
        }
        if (耐打 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "坚韧(等级" + ND.ToString("00") + ")  ";
            // ND = 30 shows health +10.0% (30 / 3) and defense +6.0% (30 / 5).
            skillTmps[1].text ="坚韧 (等级" + ND.ToString("00") + ")  [" + intND.ToString() + "/" + ((ND + 1) * 100).ToString() + "]\r\n\r\n血量+<color=#00f00f>" + (ND/3f).ToString("f1") + "%</color>丶防御 + <color=#00f00f>" + (ND/5f).ToString("f1") + "%</color>";
            gameObjects[1].SetActive(true);
            cardCount++;
        }
        if (碾压 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "碾压(等级" + NY.ToString("00") + ")  ";
            // NY = 7 shows attack +3.5% (7 / 2).
            skillTmps[2].text = "碾压 (等级" + NY.ToString("00") + ")  [" + intNY.ToString() + "/" + ((NY + 1) * 100).ToString() + "]\r\n\r\n攻击 + <color=#00f00f>" + (NY/2f).ToString("f1") + "%</color> 弱小的怪物已不是你一合之敌!\r\n\r\n";
            gameObjects[2].SetActive(true);
            cardCount++;
        }
        if (破防 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "破绽(等级" + PF.ToString("00") + ")  ";
            // PF = 10 shows crit chance +1.0, a 12.5% chance (10 × 0.25 + 10) to lower defense by
            // 5.0%.
            skillTmps[3].text = "破绽 (等级" + PF.ToString("00") + ")  [" + intPF.ToString() + "/" + ((PF + 1) * 50).ToString() + "]\r\n\r\n暴击概率增加 + <color=#00f00f>" + (PF * 0.1f).ToString("f1") + "</color> 攻击时<color=#00f00f>" + (PF * 0.25f + 10f).ToString("f1") + "%</color>概率减少敌方防御<color=#00f00f>" + (PF * 0.5f).ToString("f1") + "%</color>";
            gameObjects[3].SetActive(true);
            cardCount++;
        }
        if (回蓝 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "回蓝(等级" + HL.ToString("00") + ")  ";
            // HL = 4 shows a 2.0% chance (4 × 0.5).
            skillTmps[4].text = "回蓝 (等级" + HL.ToString("00") + ")  [" + intHL.ToString() + "/" + ((HL + 1) * 10).ToString() + "]\r\n\r\n攻击时 <color=#00f00f>" + (HL*0.5f).ToString("f1") + "%</color> 概率多加1回蓝";
            gameObjects[4].SetActive(true);
            cardCount++;
        }
        if (幸运 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "幸运(等级" + XY.ToString("00") + ")  ";
            skillTmps[5].text = "幸运 (等级" + XY.ToString("00") + ")  [" + intXY.ToString() + "/" + ((XY + 1) * 50).ToString() + "]\r\n\r\n拾取金币 <color=#00f00f>" + XY.ToString() + "%</color> 概率多加1金币";
            gameObjects[5].SetActive(true);
            cardCount++;
        }
        if (重生 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "鲁莽(等级" + CS.ToString("00") + ")  ";
            // CS = 6 shows a 3.0% chance (6 × 0.5); the 7.5% health line and the 2-6× values are
            // fixed text.
            skillTmps[6].text = "鲁莽 (等级" + CS.ToString("00") + ")  [" + intCS.ToString() + "/" + ((CS+1)*10).ToString() + "]\r\n\r\n生命低于7.5%时<color=#00f00f>" + (CS*0.5f).ToString("f1") + "%</color> 概率免疫本次伤害并反伤2-6倍伤害";
            gameObjects[6].SetActive(true);
            cardCount++;
        }
        if (药罐 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "药罐(等级" + YG.ToString("00") + ")  ";
            skillTmps[7].text = "药罐 (等级" + YG.ToString("00") + ")  [" + intYG.ToString() + "/" + ((YG + 1) * 10).ToString() + "]\r\n\r\n药瓶回复量已<color=#00f00f>+" + YG.ToString() + "%</color>";
            gameObjects[7].SetActive(true);
            cardCount++;
        }
        if (厚脸皮 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "厚脸(等级" + HLP.ToString("00") + ")  ";
            // HLP = 15 shows crit damage taken reduced by 3.0% (15 × 0.2).
            skillTmps[8].text = "厚脸皮(等级" + HLP.ToString("00") + ")  [" + intHLP.ToString() + "/" + ((HLP + 1) * 10).ToString() + "]\r\n\r\n你发现用脸硬接伤害时会特别疼痛，于是对脸皮进行了针对性锻炼受到爆伤减少<color=#00f00f>+" + (HLP*0.2f).ToString("f1") + "%</color>";
            gameObjects[8].SetActive(true);
            cardCount++;
        }
        if (打脸 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "打脸(等级" + DL.ToString("00") + ")  ";
            skillTmps[9].text = "打脸(等级" + DL.ToString("00") + ")  [" + intDL.ToString() + "/" + ((DL + 1) * 40).ToString() + "]\r\n\r\n当你发现对怪物面部造成伤害会增加快感之后，就一发不可收拾了爆伤增加<color=#00f00f>+" +(DL*0.2f).ToString("f1") + "%</color>";
            gameObjects[9].SetActive(true);
            cardCount++;
        }
        if (瞄准 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "瞄准(等级" + MZ.ToString("00") + ")  ";
            // Uses two decimals because the step is small: MZ = 3 shows +0.15.
            skillTmps[10].text = "瞄准(等级" + MZ.ToString("00") + ")  [" + intMZ.ToString() + "/" + ((MZ + 1) * 100).ToString() + "]\r\n\r\n挥空了的感觉使你感到挫败感,你对自己的精准度有了更高的要求 命中<color=#00f00f>+" + (MZ * 0.05f).ToString("f2") + "</color>";
            gameObjects[10].SetActive(true);
            cardCount++;
        }
        if (魔力 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "魔力(等级" + ML.ToString("00") + ")  ";
            // Adds a base of 0.5, so ML = 3 shows +2.0.
            skillTmps[11].text = "魔力(等级" + ML.ToString("00") + ")  [" + intML.ToString() + "/" + ((ML + 1) * 100).ToString() + "]\r\n\r\n娴熟的使用技能,增加了魔力上限 <color=#00f00f>+" + (ML * 0.5f + 0.5f).ToString("f1") + "</color>";
            gameObjects[11].SetActive(true);
            cardCount++;
        }
        if (迅捷 > 0)
        {
            UIManager.instance.playerSkillTMP.text += "迅捷(等级" + XJ.ToString("00") + ")  ";
            // One-decimal formatting rounds the value: XJ = 4 gives 0.10, shown as 0.1.
            skillTmps[12].text = "迅捷(等级" + XJ.ToString("00") + ")  [" + intXJ.ToString() + "/" + ((XJ + 1) * 160).ToString() + "]\r\n\r\n频繁的连击使你掌握了一些秘诀,速度 <color=#00f00f>+" + (XJ * 0.02f + 0.02f).ToString("f1") + "</color>";
            gameObjects[12].SetActive(true);
            cardCount++;
        }
        // Height grows by 184 per active card and width is set to 0, so three cards give 552.
        panel.sizeDelta = new Vector2(0f, cardCount * 184);
        //技能进度状态
        UpdateButtonTmp();
    }

    private void Update()
    {
    }
}
