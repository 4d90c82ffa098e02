using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 怪物血条: 怪物的子物体, 同一物体上的 Image 按 HP/maxHP 填充
/// </summary>
public class MansterHP : MonoBehaviour
{
    public void HPUI()
    {
        Manster manster = transform.parent.GetComponent<Manster>();
        GetComponent<Image>().fillAmount = manster.HP / manster.mansterData.maxHP;
    }
}
