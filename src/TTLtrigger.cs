/*
 * Shows a named tip when any collider enters this trigger, choosing the title and text by the wEE
 * value set on the component, and clears it on exit. Each exit branch makes the same call with an
 * empty title and text, so every listed value clears the same way. A value not covered by the
 * checks shows nothing.
 */
using UnityEngine;

public class TTLtrigger : MonoBehaviour
{
    public WEE wEE;
    /// <summary>
    /// Each member has exactly one matching tip in OnTriggerEnter2D; a new member needs branches in
    /// both handlers or it produces no tip.
    /// </summary>
    public enum WEE
    {
        YYL,
        QH,
        HX,
        XCT,
        PHB,
        PKCRK
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(this.wEE == WEE.YYL)
        {
            UIManager.instance.ShowReTipsUI("摇摇乐", $"十连抽233G");
        }else if(this.wEE == WEE.QH)
        {
            UIManager.instance.ShowReTipsUI("强化/洗练", $"这里可以加强装备");
        }
        else if(this.wEE == WEE.HX)
        {
            UIManager.instance.ShowReTipsUI("恢复/药品", $"恢复生命值或购买药品");
        }
        else if(this.wEE == WEE.XCT)
        {
            UIManager.instance.ShowReTipsUI("PB中心", $"使用PB服务");
        }
        else if (this.wEE == WEE.PHB)
        {
            UIManager.instance.ShowReTipsUI("排行榜", $"每个整点更新排行榜");
        }
        else if (this.wEE == WEE.PKCRK)
        {
            UIManager.instance.ShowReTipsUI("玩家挑战", $"挑战其它玩家的数据");
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (this.wEE == WEE.YYL)
        {
            UIManager.instance.ShowReTipsUI("", $"");
        }
        else if (this.wEE == WEE.QH)
        {
            UIManager.instance.ShowReTipsUI("", $"");
        }
        else if (this.wEE == WEE.HX)
        {
            UIManager.instance.ShowReTipsUI("", $"");
        }
        else if (this.wEE == WEE.XCT)
        {
            UIManager.instance.ShowReTipsUI("", $"");
        }
        else if (this.wEE == WEE.PHB)
        {
            UIManager.instance.ShowReTipsUI("", $"");
        }
        else if (this.wEE == WEE.PKCRK)
        {
            UIManager.instance.ShowReTipsUI("", $"");
        }
    }
}
