/*
 * Runs the player-versus-player panel in two steps. PiPei asks the server for an opponent, copies
 * the opponent's uploaded stats into the shared GameManager.pKData and resets its battle state.
 * StartPK then builds the arena, spawns the opponent on that same pKData and moves the player into
 * place. A new challenge therefore needs a successful PiPei first, since StartPK uses whatever
 * pKData holds.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

/// <summary>
/// 玩家挑战面板 匹配 挑战
/// </summary>
public class PKDATARED : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the last panel awoken.
    /// </summary>
    public static PKDATARED instance;
    public TMP_Text jifenTmp;//积分
    public TMP_Text infoCount;//剩余挑战次数
    public TMP_Text infoTmp;//对手信息

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 匹配按钮 服务器回复 "对手名字|对手积分|对手上传的PKSJ数据(31个字段)"
    /// </summary>
    public void PiPei()
    {
        string[] strArr = Key.instance.ShuJuKuSend("PKPP|" + GameManager.instance.player.PlayerName, true).Split('|');
        // An empty reply splits into one part and shows the no-opponent message; at least 31 comma
        // fields are required, and any beyond the 31st are ignored.
        if (strArr.Length < 3 || strArr[2].Split(',').Length < 31)
        {
            infoTmp.text = "没有匹配到对手";
            return;
        }
        string[] sj = strArr[2].Split(',');
        PKData pKData = GameManager.instance.pKData;
        // A field that does not parse throws, so fields assigned before it keep their new values
        // and the PK UI is not shown.
        pKData.jifen = int.Parse(strArr[1]);
        pKData.pkName = sj[0];
        // The invariant culture keeps '.' as the decimal mark on any device locale; the sender has
        // to write '.' because ',' separates the fields.
        pKData.hpMax = float.Parse(sj[1], CultureInfo.InvariantCulture);
        pKData.mpMax = float.Parse(sj[2], CultureInfo.InvariantCulture);
        pKData.damage = float.Parse(sj[3], CultureInfo.InvariantCulture);
        pKData.amor = float.Parse(sj[4], CultureInfo.InvariantCulture);
        pKData.cirt = float.Parse(sj[5], CultureInfo.InvariantCulture);
        pKData.miss = float.Parse(sj[6], CultureInfo.InvariantCulture);
        pKData.speedMax = float.Parse(sj[7], CultureInfo.InvariantCulture);
        pKData.level = float.Parse(sj[8], CultureInfo.InvariantCulture);
        pKData.hit = float.Parse(sj[9], CultureInfo.InvariantCulture);
        pKData.skillLM = float.Parse(sj[10], CultureInfo.InvariantCulture);//鲁莽
        pKData.skillPZ = float.Parse(sj[11], CultureInfo.InvariantCulture);//破防
        pKData.skillHL = float.Parse(sj[12], CultureInfo.InvariantCulture);//回蓝
        pKData.noMiss = float.Parse(sj[13], CultureInfo.InvariantCulture);
        pKData.noArmor = float.Parse(sj[14], CultureInfo.InvariantCulture);
        pKData.xixue = float.Parse(sj[15], CultureInfo.InvariantCulture);
        pKData.remTakeDamage = float.Parse(sj[16], CultureInfo.InvariantCulture);
        pKData.addcirtDamage = float.Parse(sj[17], CultureInfo.InvariantCulture);
        pKData.remTakeCirtDamage = float.Parse(sj[18], CultureInfo.InvariantCulture);
        pKData.zzDamage = float.Parse(sj[19], CultureInfo.InvariantCulture);
        pKData.ZBpz = int.Parse(sj[20]);
        pKData.ZBpz1 = int.Parse(sj[21]);
        pKData.ZBpz2 = int.Parse(sj[22]);
        pKData.ZBpz3 = int.Parse(sj[23]);
        pKData.ZBdj = int.Parse(sj[24]);
        pKData.ZBdj1 = int.Parse(sj[25]);
        pKData.ZBdj2 = int.Parse(sj[26]);
        pKData.ZBdj3 = int.Parse(sj[27]);
        pKData.wqDamage = float.Parse(sj[28], CultureInfo.InvariantCulture);
        pKData.wqzl = int.Parse(sj[29]);
        pKData.wg = int.Parse(sj[30]);
        // Battle state is reset so nothing from an earlier match carries over: full HP and MP,
        // speed 0, counters zeroed and dunFan cleared.
        pKData.hp = pKData.hpMax;
        pKData.mp = pKData.mpMax;
        pKData.speed = 0;
        pKData.mfdCounts = 0;
        pKData.dunFan = false;
        pKData.attackOnlyPlayerCount = 0;
        UIManager.instance.ShowPKUI(true);
    }

    /// <summary>
    /// 挑战按钮 StartPK(true) 读档继续挑战 StartPK(false)
    /// </summary>
    public void StartPK(bool _new)
    {
        // Only a new challenge calls ShowPKUI(false); resuming from a save skips it.
        if (_new)
        {
            UIManager.instance.ShowPKUI(false);
        }
        // IsPKC marks the match as running; ShotOBJTwo destroys its arrows as soon as it is false.
        GameManager.instance.IsPKC = true;
        UIManager.instance.mainCanvas.animator.Play("UIanimPanel");
        Instantiate(MapManager.instance.PKCOBJ, new Vector3(0f, 0f, 0f), Quaternion.identity);
        // 对手和面板共用同一份pKData
        GameObject pkPlayer = Instantiate(MapManager.instance.PKplayerOBJ, new Vector3(10f, 1f, 0f), Quaternion.identity);
        pkPlayer.GetComponent<Manster>().pKData = GameManager.instance.pKData;
        Player player = GameManager.instance.player;
        // The player stands at x 15 and the opponent at x 10, both at y 1; the save point,
        // lastPiont and CW are moved to that same spot.
        player.transform.position = new Vector3(15f, 1f, 0f);
        MapManager.instance.savePlayerPiont = (Vector2)player.transform.position;
        player.lastPiont = (Vector2)player.transform.position;
        player.CW.transform.position = player.transform.position;
        player.ZheDangLR(9);
        // The settings, reward, bag, HP and MP buttons stay disabled for the match.
        UIManager.instance.SetButton.interactable = false;
        UIManager.instance.jiangliButton.interactable = false;
        UIManager.instance.BagButton.interactable = false;
        UIManager.instance.HPButton.interactable = false;
        UIManager.instance.MPButton.interactable = false;
        UIManager.instance.movePanel.blocksRaycasts = true;
        player.CamerSet();
    }
}
