/*
 * Shows the enhancement state of one equipped slot. XuanZeWUQI stores the chosen slot in
 * GameManager.XJindex and reveals the sacrifice button; ShowWUQI copies that slot's sprite and
 * attribute text and appends its S and SSR sacrifice counts out of their caps.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 献祭强化查看信息: 选中的部位 (XJindex) 和它的献祭次数
/// </summary>
public class Panel_info_XJQH : MonoBehaviour
{
    public Image wqImage;
    public TMP_Text wqTMP;

    //选部位按钮: 0 武器 1 护甲 2 戒指 3 眼镜, 选了才显示献祭按钮
    public void XuanZeWUQI(int _index)
    {
        // ShowWUQI does not read XJindex; its slot comes only from its argument.
        GameManager.instance.XJindex = _index;
        UIManager.instance.XJbuttonOBJ.SetActive(true);
    }

    public void ShowWUQI(int _index)
    {
        EquiAttribute _equi;
        TMP_Text _tmp;
        // An index outside 0 to 3 returns before the image or text is touched.
        if (_index == 0)
        {
            _equi = GameManager.instance.player.weaponAttribute;
            _tmp = UIManager.instance.武器TMP;
        }
        else if (_index == 1)
        {
            _equi = GameManager.instance.player.helmetAttibute;
            _tmp = UIManager.instance.护甲TMP;
        }
        else if (_index == 2)
        {
            _equi = GameManager.instance.player.handAttibute;
            _tmp = UIManager.instance.假发TMP;
        }
        else if (_index == 3)
        {
            _equi = GameManager.instance.player.eyeAttibute;
            _tmp = UIManager.instance.眼镜TMP;
        }
        else
        {
            return;
        }
        wqImage.sprite = _equi.equiSprite;
        // 上限同 UseXianJiQH: S 99 次, SSR 10 次
        wqTMP.text = _tmp.text + $"\r\nS献祭 <color=#E0965A>{_equi.SSQH}</color>/99  SSR献祭 <color=#DE466A>{_equi.SSSRQH}</color>/10";
    }
}
