using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// 服务器客户端. Each call sends its command as one line over TCP and reads the one-line reply
/// (line breaks inside it come as the two characters \n). No server: the reply is empty.
/// </summary>
public class Key : MonoBehaviour
{
    public static Key instance;
    /// <summary>
    /// 服务器地址 "host:port"
    /// </summary>
    public string severIP = System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:7777";

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// PB的增减和查询 "CMD|name|n" / "ChaPB|name" / "MYS|name". Reply "1|余额" done, "0|余额" PB不足.
    /// The balance goes to the PB texts.
    /// </summary>
    public bool SeverNewName(string _str, bool _bool)
    {
        string[] vs = Send(_str).Split('|');
        if (vs.Length > 1)
        {
            UIManager.instance.PB数量UI.text = vs[1];
            UIManager.instance.PB数量UI2.text = vs[1];
        }
        return vs[0] == "1";
    }

    /// <summary>
    /// 竞猜下注 领奖 PK胜负, same reply as SeverNewName
    /// </summary>
    public bool SeverJCCXZ(string _str, bool _bool)
    {
        return SeverNewName(_str, _bool);
    }

    public string SeverJCC(string _str, bool _bool)
    {
        return Send(_str);
    }

    public string SeverRetInfo(string _str, bool _bool)
    {
        return Send(_str);
    }

    public string GetPKJF(string _str, bool _bool)
    {
        return Send(_str);
    }

    public string ShuJuKuSend(string _str, bool _bool, int _int = 0)
    {
        return Send(_str);
    }

    public void ShuJuKuSendSLMjc(string _str, bool _bool)
    {
        Send(_str);
    }

    /// <summary>
    /// 上传PK数据
    /// </summary>
    public void UpPlayerData(string _str, bool _bool)
    {
        if (Send(_str) == "1")
        {
            UIManager.instance.attackInfoTMP.text += "\r\n\r\n数据上传成功\r\n";
        }
        else
        {
            UIManager.instance.attackInfoTMP.text += "\r\n\r\n数据上传失败,网络问题\r\n";
        }
    }

    /// <summary>
    /// 捡到PB "CPB2|name|n": the drop is used up once the server has added the PB
    /// </summary>
    public void SeverPPB(string _str, GameObject _obj, bool _bool)
    {
        if (SeverNewName(_str, _bool))
        {
            UIManager.instance.PickItem("PB + " + _str.Split('|')[2], new Color(1f, 0.84313726f, 0f, 1f));
            Destroy(_obj);
        }
        else
        {
            UIManager.instance.PickItem("网络问题", Color.red);
        }
    }
    public void SeverPPB2(string _str, GameObject _obj, bool _bool)
    {
        SeverPPB(_str, _obj, _bool);
    }
    public void SeverPPB3(string _str, GameObject _obj, bool _bool)
    {
        SeverPPB(_str, _obj, _bool);
    }
    public void SeverPPB4(string _str, GameObject _obj, bool _bool)
    {
        SeverPPB(_str, _obj, _bool);
    }
    public void SeverPPB5(string _str, GameObject _obj, bool _bool)
    {
        SeverPPB(_str, _obj, _bool);
    }

    private string Send(string _str)
    {
        // 不带名字的命令 (CSJ HDJP slmtIn slmtOut slmtNext phb) 是玩家自己的:
        // add "|name|level|tower layer|tower best|kills" for the server and its leaderboards
        if (!_str.Contains("|"))
        {
            GameManager gm = GameManager.instance;
            _str += "|" + gm.player.PlayerName + "|" + gm.player.Level + "|" + gm.SLMZTLayer + "|" + gm.SLMZTLayerOld + "|" + gm.mansterJS.Sum();
        }
        try
        {
            string[] ip = severIP.Split(':');
            using (TcpClient client = new TcpClient(ip[0], int.Parse(ip[1])))
            {
                client.ReceiveTimeout = 5000;
                NetworkStream ns = client.GetStream();
                byte[] bytes = Encoding.UTF8.GetBytes(_str + "\n");
                ns.Write(bytes, 0, bytes.Length);
                string line = new StreamReader(ns, Encoding.UTF8).ReadLine();
                return line == null ? "" : line.Replace("\\n", "\r\n");
            }
        }
        catch (System.Exception)
        {
            return "";
        }
    }
}
