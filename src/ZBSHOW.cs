using UnityEngine;

/// <summary>
/// 玩家身上的装备显示。FSTR: 是否已按 GameManager.ZBksh 刷新过, Save 的一次性装备重置把它设回 false。
/// </summary>
public class ZBSHOW : MonoBehaviour
{
    public bool FSTR;
}
