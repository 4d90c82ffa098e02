/*
 * Opening the slime tower chest spends one of boxCount's openings, rolls equipment through
 * EquiGet, shows the openings left, and calls ShowBox2UI when the found-item panel is away from x
 * = 0.
 */
using UnityEngine;

/// <summary>
/// 史莱姆塔 塔箱子
/// </summary>
public class AllBox : MonoBehaviour
{
    public static AllBox instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 开一次塔箱子 获得一件装备(塔层品质)
    /// </summary>
    public void OpenAllBox()
    {
        BIGMAPshilaimu.instance.boxCount--;
        GameManager.instance.equiGet.RandomEqui();
        UIManager.instance.PickItem("塔箱子 剩余 " + BIGMAPshilaimu.instance.boxCount.ToString() + " 次", Color.white);
        if (UIManager.instance.装备获取UI.anchoredPosition.x != 0)
        {
            UIManager.instance.ShowBox2UI();
        }
    }
}
