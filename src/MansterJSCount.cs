/*
 * Writes one kill-count line as "kills/target" into jsTMP, reading index indx of GameManager's
 * per-stage arrays, or of the Boss arrays when isBoss is set; the text changes only when CStart is
 * called.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// 击杀统计的一行: 第 indx 关的怪物 (或 Boss) 击杀数 / 目标
/// </summary>
public class MansterJSCount : MonoBehaviour
{
    public int indx;
    public bool isBoss;
    public TMP_Text jsTMP;

    public void CStart()
    {
        if (isBoss)
        {
            jsTMP.text = GameManager.instance.mansterBOSSJS[indx].ToString() + "/" + GameManager.instance.mansterBOSSJSMax[indx].ToString();
        }
        else
        {
            jsTMP.text = GameManager.instance.mansterJS[indx].ToString() + "/" + GameManager.instance.mansterJSMax[indx].ToString();
        }
    }
}
