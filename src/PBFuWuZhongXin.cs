/*
 * Drives a two-choice guessing panel backed by Key.instance server calls. ZDShowFalse runs
 * ShowDlay, which fills a progress image and asks the server for the current round. It then sets
 * the choice buttons, the two choice markers, the reward button and the status text from the
 * returned state code before showing ZD. LSelcesJC and RSelcesJC send the left or right choice,
 * LQJL claims the reward, and DHJP trades with the server for a random equipment item. Every
 * request is a pipe-separated string that includes the player's name.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PBFuWuZhongXin : MonoBehaviour
{
    public GameObject ZD;
    public GameObject dlay;
    public Image image;
    public TMP_Text Atmp, Btmp, UPtmp;
    public Button Abutton, Bbutton;
    public Button getJLButton;
    public TMP_Text AxuanzeTMP, BxuanzeTMP, getJLTMP;
    public TMP_Text xuanzeTiShi;
    private void Start()
    {
    }
    public void ZDShowFalse()
    {
        StartCoroutine(ShowDlay());
    }
    public void ZDFalse(bool _bool)
    {
        ZD.gameObject.SetActive(_bool);
    }
    /// <summary>
    /// Fills image over about two seconds: 0.5 per second is added once per physics step, where
    /// Time.deltaTime returns the fixed step.
    /// </summary>
    IEnumerator ShowDlay()
    {
        image.fillAmount = 0;
        float f_speed = 0.5f;
        dlay.gameObject.SetActive(true);
        while (image.fillAmount < 1)
        {
            yield return new WaitForFixedUpdate();
            image.fillAmount += f_speed * Time.deltaTime;
        }

        // The reply is split on '|': fields 0 to 2 fill the three texts, field 3 is a state code,
        // and field 4 is a number read only when the code is 0. Fewer than five fields counts as a
        // network failure, and ZD stays hidden.
        string[] vs = Key.instance.SeverJCC("JCC1|" + GameManager.instance.player.PlayerName, true).Split('|');
        if (vs.Length < 5)
        {
            dlay.gameObject.SetActive(false);
            UIManager.instance.attackInfoTMP.text += "\r\n\r\n网络请求失败";
            yield break;
        }
        UPtmp.text = vs[0];
        Atmp.text = vs[1];
        Btmp.text = vs[2];
        xuanzeTiShi.text = "";
        print(vs[3] + " AAAAAA " + vs[4]);
        // Code 0 with a nonzero number opens both choices; code 0 with 0 keeps them locked and
        // shows a red notice.
        if (vs[3] == "0" && int.Parse(vs[4]) != 0)
        {
            Abutton.interactable = true;
            Bbutton.interactable = true;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(false);
            BxuanzeTMP.gameObject.SetActive(false);
            getJLTMP.text = "";
        }
        else if (vs[3] == "0" && int.Parse(vs[4]) == 0)
        {
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(false);
            BxuanzeTMP.gameObject.SetActive(false);
            getJLTMP.color = Color.red;
            getJLTMP.text = "竞猜时间已过,下次再来吧";
        }
        else if (vs[3] == "1")
        {
            // Codes 1 and 2 show the marker for the side already chosen, with both buttons locked.
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(true);
            BxuanzeTMP.gameObject.SetActive(false);
            getJLTMP.text = "";
        }
        else if (vs[3] == "2")
        {
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(false);
            BxuanzeTMP.gameObject.SetActive(true);
            getJLTMP.text = "";
        }
        else if (vs[3] == "11")
        {
            // Codes 11 and 22 add the reward button with green text.
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(true);
            AxuanzeTMP.gameObject.SetActive(true);
            BxuanzeTMP.gameObject.SetActive(false);
            getJLTMP.color = Color.green;
            getJLTMP.text = "你选对啦\r\n10PB + 233金币";
        }
        else if (vs[3] == "22")
        {
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(true);
            AxuanzeTMP.gameObject.SetActive(false);
            BxuanzeTMP.gameObject.SetActive(true);
            getJLTMP.color = Color.green;
            getJLTMP.text = "你选对啦\r\n10PB + 233金币";
        }
        else if (vs[3] == "119")
        {
            // Codes 119 and 229 show the chosen side with red text and no reward button.
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(true);
            BxuanzeTMP.gameObject.SetActive(false);
            getJLTMP.color = Color.red;
            getJLTMP.text = "你选错啦\r\n没得奖励T.T明天再来吧";
        }
        else if (vs[3] == "229")
        {
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(false);
            BxuanzeTMP.gameObject.SetActive(true);
            getJLTMP.color = Color.red;
            getJLTMP.text = "你选错啦\r\n没得奖励T.T明天再来吧";
        }
        else if (vs[3] == "4")
        {
            // Code 4 hides both markers and the reward button.
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(false);
            BxuanzeTMP.gameObject.SetActive(false);
            getJLTMP.text = "";
        }
        // Reached for every code, including ones no branch matches; those leave the widgets as an
        // earlier call set them.
        this.ZD.gameObject.SetActive(true);
        dlay.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sends choice 1. On success it locks both buttons and shows marker A, the same layout as
    /// state code 1; on failure only the red retry text changes, so the buttons stay usable.
    /// </summary>
    public void LSelcesJC()
    {
        if (Key.instance.SeverJCCXZ("JCCXZ1|" + GameManager.instance.player.PlayerName + "|1", true))
        {
            xuanzeTiShi.color = Color.green;
            xuanzeTiShi.text = "竞猜成功";
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(true);
            BxuanzeTMP.gameObject.SetActive(false);
            getJLTMP.text = "";
        }
        else
        {
            //点击重试
            xuanzeTiShi.color = Color.red;
            xuanzeTiShi.text = "竞猜失败,PB不足,或网络问题,请重试";
        }

    }
    /// <summary>
    /// Mirror of LSelcesJC for choice 2 and marker B.
    /// </summary>
    public void RSelcesJC()
    {
        if (Key.instance.SeverJCCXZ("JCCXZ1|" + GameManager.instance.player.PlayerName + "|2", true))
        {
            xuanzeTiShi.color = Color.green;
            xuanzeTiShi.text = "竞猜成功";
            Abutton.interactable = false;
            Bbutton.interactable = false;
            getJLButton.gameObject.SetActive(false);
            AxuanzeTMP.gameObject.SetActive(false);
            BxuanzeTMP.gameObject.SetActive(true);
            getJLTMP.text = "";
        }
        else
        {
            xuanzeTiShi.color = Color.red;
            xuanzeTiShi.text = "竞猜失败,PB不足,或网络问题,请重试";
        }
    }
    /// <summary>
    /// Claims the reward through SeverJCCXZ; on success this method adds only the 233 gold to the
    /// player, then hides ZD.
    /// </summary>
    public void LQJL()
    {
        if (Key.instance.SeverJCCXZ("JCCLJ1|" + GameManager.instance.player.PlayerName, true))
        {
            UIManager.instance.attackInfoTMP.text += "\r\n\r\n领取成功 10PB + 233金币";
            GameManager.instance.player.Gold += 233;
            ZDFalse(false);
        }
        else
        {
            UIManager.instance.attackInfoTMP.text += "\r\n\r\n领取失败,请检查网络或者重新尝试领取";
        }
    }

    /// <summary>
    /// On server success, leixing is rolled from 0 to 3. With 0, one time in four, RandomEqui gets
    /// 0 as its fourth argument and a random 0 to 3 as its fifth; otherwise leixing is the fourth
    /// and 4 the fifth. The last argument is 6 or 7 either way, and ShowBox2UI(0) follows.
    /// </summary>
    public void DHJP()
    {
        if (Key.instance.SeverNewName("DHSSR|" + GameManager.instance.player.PlayerName + "|-5555", true))
        {
            int leixing = UnityEngine.Random.Range(0, 4);
            int intss2 = UnityEngine.Random.Range(0, 5);
            if (leixing == 0)
            {
                GameManager.instance.equiGet.RandomEqui(true, 6, 0, 0, UnityEngine.Random.Range(0, 4), UnityEngine.Random.Range(6, 8));
            }
            else
            {
                GameManager.instance.equiGet.RandomEqui(true, 6, 0, leixing, 4, UnityEngine.Random.Range(6, 8));
            }
            UIManager.instance.ShowBox2UI(0);
            UIManager.instance.attackInfoTMP.text += "\r\n\r\n兑换了一个随机SSR";
        }
        else
        {
            UIManager.instance.attackInfoTMP.text += "\r\n\r\nPB不足,不能兑换SSR";
        }
    }
}
