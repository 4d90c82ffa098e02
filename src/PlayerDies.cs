/*
 * Runs the death screen: a gold revive via FuHuo(0) and a full reset via FuHuo(1), both changing
 * counters on GameManager.instance. Each frame, Update shows those counters and greys out the gold
 * or ad button group once its count reaches zero.
 */
using TMPro;
using UnityEngine;

public class PlayerDies : MonoBehaviour
{
    public TMP_Text ADST;
    public TMP_Text GLODST;
    public CanvasGroup ADRST;
    public CanvasGroup GLODRST;

    public void ResurrectionInSituG()
    {
        // Gold 99 gives -1 and is refused with a floating message above the player; 100 gives 0
        // and is allowed.
        if (GameManager.instance.player.Gold - 100 < 0)
        {
            UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f, 0), 0.2f, 1f, "需要 100 金币", new Color32(255, 215, 0, 255), 0);
            return;
        }
        GameManager.instance.player.Gold -= 100;
           UIManager.instance.attackInfoTMP.text += "你失去了 <color=#F17F7C> 100金币</color> 用于复活\r\n\r\n";
        GameManager.instance.player.FuHuo(0);
        // This method does not check resetCountGold; only Update disabling GLODRST at zero stops
        // further use.
        GameManager.instance.resetCountGold--;
        UIManager.instance.ShowPlayerDieUI();
    }
    public void Resurrection()
    {
        GameManager.instance.IsSLMT = false;
        BIGMAPshilaimu.instance.boxCount = 0;
        GameManager.instance.player.FuHuo(1);
        UIManager.instance.ShowPlayerDieUI();
        // The reset restores one gold revive and two ad revives, and zeroes NanD and boxCount.
        GameManager.instance.resetCountGold = 1;
        GameManager.instance.resetCountAD = 2;
        GameManager.instance.NanD = 0;
    }
    void Update()
    {
        ADST.text = "剩余次数 " + GameManager.instance.resetCountAD.ToString();
        GLODST.text = "剩余次数 " + GameManager.instance.resetCountGold.ToString();

        if (GameManager.instance.resetCountGold > 0)
        {
            GLODRST.alpha = 1f;
            GLODRST.blocksRaycasts = true;
            GLODRST.interactable = true;
        }
        else
            {
            // At zero the group is dimmed, and turning off raycasts and interactable also stops
            // clicks.
            GLODRST.alpha = 0.5f;
            GLODRST.blocksRaycasts = false;
            GLODRST.interactable = false;
        }
        if (GameManager.instance.resetCountAD > 0)
        {
            ADRST.alpha = 1f;
            ADRST.blocksRaycasts = true;
            ADRST.interactable = true;
        }
        else
        {
            ADRST.alpha = 0.5f;
            ADRST.blocksRaycasts = false;
            ADRST.interactable = false;
        }



    }
}
