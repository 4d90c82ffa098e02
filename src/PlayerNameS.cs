/*
 * Keeps PlayerName in valid "name=id" form: Start flags IsNewPlayer for a malformed name, Update
 * holds the panel open while the flag is set, and OKName clears the flag only after a name is
 * accepted.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// 起名: 新玩家和付费改名 (IsNewPlayer) 都走这里。
/// PlayerName 是 "名字=编号", 名字显示在名字标签上, 编号让同名玩家在服务器上不重复, 改名时保留。
/// </summary>
public class PlayerNameS : MonoBehaviour
{
    public GameObject namePanel;//起名面板
    public TMP_InputField nameInput;

    void Start()
    {
        // 没有存档时 Save 不会调用检查, 这里先查一次
        ErrorNameChek();
    }

    void Update()
    {
        // The panel is reopened every frame while the flag is set, so it cannot stay closed until
        // OKName succeeds.
        if (GameManager.instance.IsNewPlayer && !namePanel.activeSelf)
        {
            namePanel.SetActive(true);
        }
    }

    /// <summary>
    /// 读档后检查名字: 不是 "名字=编号" 或含有命令分隔符的名字要重新起名
    /// </summary>
    public void ErrorNameChek()
    {
        string[] names = GameManager.instance.player.PlayerName.Split('=');
        // "Tom=123" passes; "Tom" (one part), "Tom=" (empty id) and "A=B=C" (three parts) all set
        // the flag.
        if (names.Length != 2 || ErrorName(names[0]) || names[1] == "")
        {
            GameManager.instance.IsNewPlayer = true;
        }
    }

    // 服务器命令用 '|' 分隔, PK 数据用 ',', 排行榜用 '-' 和换行, 编号用 '='
    bool ErrorName(string _name)
    {
        return _name == "" || _name.IndexOfAny(new char[] { '|', ',', '-', '=', '\r', '\n' }) >= 0;
    }

    //确定按钮
    public void OKName()
    {
        string _name = nameInput.text.Trim();
        if (ErrorName(_name))
        {
            UIManager.instance.PickItem("名字不能为空, 不能有 | , - =", Color.yellow);
            return;
        }
        string oldName = GameManager.instance.player.PlayerName;
        string[] names = oldName.Split('=');
        if (names.Length == 2 && !ErrorName(names[0]) && names[1] != "")
        {
            // 改名: 服务器把旧名字的 PB 和数据转到新名字
            string newName = _name + "=" + names[1];
            // A refused rename returns before anything changes, so PlayerName and IsNewPlayer stay
            // as they were.
            if (!Key.instance.SeverNewName($"GaiMing|{oldName}|{newName}", true))
            {
                UIManager.instance.PickItem("改名失败", Color.yellow);
                return;
            }
            GameManager.instance.player.PlayerName = newName;
        }
        else
        {
            // A malformed or missing old name gets a new id from the current tick count: "Tom"
            // becomes "Tom=" followed by that count.
            GameManager.instance.player.PlayerName = _name + "=" + System.DateTime.Now.Ticks.ToString();
        }
        GameManager.instance.IsNewPlayer = false;
        namePanel.SetActive(false);
    }
}
