/*
 * Runs a paid ten-card draw panel that costs 233 gold per draw, either once from SatrComeb or
 * repeatedly from StartAuto. Each draw rolls equipment on every card in crad, slides the cards
 * from the right into view through MoveCrad, and totals their sale value with SumGold. The auto
 * loop keeps drawing until a card reaches the quality and level picked in the dropdown, or gold
 * runs out. Rolls that miss the target are sold at once. RestThis slides everything back off
 * screen and pays out the stored sumGoldCount through SellAllEqui.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LianCard : MonoBehaviour
{


    /// <summary>
    /// Cards rolled and animated together on each draw. Every card must carry a RectTransform and a
    /// cradEqui.
    /// </summary>
    public Crad[] crad;
    /// <summary>
    /// Distance moved per fixed step in MoveCrad. It must be positive, or the cards never reach
    /// their target and the move loop never ends.
    /// </summary>
    public float cradMoveSpeed;
    public bool onOff = false;
    float tmpTIme;

    /// <summary>
    /// Sale value of the current roll, computed by SumGold and paid by SellAllEqui.
    /// </summary>
    public int sumGoldCount = 0;

    public TMP_Text sellTmp;
    public Button sellButton;
    public GameObject lianButton;

    public TMP_Dropdown dropdown;
    public Button stratAutoButton;


    /// <summary>
    /// Cleared by the stop button or by the loop itself; AutoSatrtCardCombe checks it once per
    /// pass.
    /// </summary>
    bool isAuto = true;
    Coroutine autoCoroutine;
    /// <summary>
    /// Minimum card quality that ends the auto loop; set by StartAuto.
    /// </summary>
    int qe;
    int leve;

    // Start is called before the first frame update
    void Start()
    {
         
    }

    public void SatrComeb()
    {
        
        // The draw only happens when at least 233 gold would remain non-negative after paying.
        if(GameManager.instance.player.Gold - 233 >= 0)
        {
            lianButton.SetActive(false);
            GameManager.instance.player.Gold -= 233;
            this.gameObject.SetActive(true);
            for (int i = 0; i < crad.Length; i++)
            {
                crad[i].gameObject.SetActive(true);
            }
            StartCoroutine(SatrtCardCombe());
        }
        else
        {

            UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1.0f,
                                    "金币不够233", new Color(1, 0.843137254901961f, 0, 1));

            return;
        }
        

        // The panel is slid to x = 0 only when onOff is false. SatrtCardCombe clears onOff when
        // its draw finishes.
        if (onOff == false)
        {
            RectTransform thisTransform = this.GetComponent<RectTransform>();

            thisTransform.anchoredPosition = new Vector2(0, thisTransform.anchoredPosition.y);
            onOff = true;
        }
        
        
    }

    IEnumerator SatrtCardCombe()
    {
        UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, -1.2f), 0.2f, 1.0f,
                    "十连抽金币 -233", new Color(1, 0.843137254901961f, 0, 1));

        for (int i = 0;i < crad.Length; i++)
        {
            // Each card drawn here adds one to YYLcount, so a ten-card draw adds ten; the auto
            // loop does not count its draws.
            GameManager.instance.YYLcount++;
            crad[i].RandomEqui();


            RectTransform cardRect = crad[i].GetComponent<RectTransform>();

            StartCoroutine(MoveCrad(cardRect, new Vector2(270, cardRect.anchoredPosition.y)));

            yield return new WaitForSeconds(0.1f);

        }
        onOff = false;
        UIManager.instance.attackInfoTMP.text = UIManager.instance.attackInfoTMP.text +
            "\r\n摇摇乐 还差 "  + (100 - GameManager.instance.YYLcount).ToString() + " 次出现保底";
        SumGold();
      

        sellButton.gameObject.SetActive(true);
    }


    

    IEnumerator MoveCrad(RectTransform _rectTransform, Vector2 _teget)
    {

        // An exact comparison works because Vector2.MoveTowards returns the target itself once it
        // is within one step.
        while (!_rectTransform.anchoredPosition.x.Equals(_teget.x))
        {

            _rectTransform.anchoredPosition =
                Vector2.MoveTowards(_rectTransform.anchoredPosition, _teget, cradMoveSpeed);
            yield return new WaitForFixedUpdate();

        }
    }


    public void StartAuto()
    {


        // The button's label doubles as the running flag: while it reads the stop text, a press
        // stops the loop instead of starting one.
        if(stratAutoButton.GetComponentInChildren<TMP_Text>().text != "点击停止" && GameManager.instance.player.Gold - 233 >= 0)
        {
            qe = 0;
            leve = 0;
            // Dropdown values 0–7 become the level threshold with quality 5, and anything higher
            // means level 8 with quality 6. For example, value 3 stops on a card of quality ≥ 5
            // and level ≥ 3.
            if(dropdown.value <= 7)
            {
                leve = dropdown.value;
                qe = 5;
            }
            else
            {
                leve = 8;
                qe = 6;
            }


            stratAutoButton.GetComponentInChildren<TMP_Text>().text = "点击停止";

            sellButton.gameObject.SetActive(false);

            // A loop stopped in the middle of its pass would go on with the new one: it is
            // ended first.
            if (autoCoroutine != null) StopCoroutine(autoCoroutine);
            autoCoroutine = StartCoroutine(AutoSatrtCardCombe());
        }
        else if(stratAutoButton.GetComponentInChildren<TMP_Text>().text == "点击停止")
        {
            // Only clears the flag, so the loop finishes its current pass before ending.
            isAuto = false;

            stratAutoButton.GetComponentInChildren<TMP_Text>().text = "点击开始自动连抽";

            sellButton.gameObject.SetActive(true);
        }
        else if(GameManager.instance.player.Gold - 233 < 0)
        {
            UIManager.instance.ShowText(GameManager.instance.player.transform, new Vector3(0, 0.5f), 0.2f, 1.0f,
                                    "金币不足233", new Color(1, 0.843137254901961f, 0, 1));
        }

    }

    public void ShowAutoCardCombe()
    {
        lianButton.SetActive(true);

        this.gameObject.SetActive(true);

        sellButton.gameObject.SetActive(true);

        // Clears any stored value so opening the panel pays nothing on close.
        sumGoldCount = 0;
        sellTmp.text = "[长按]关闭退出\r\n";

        RectTransform thisTransform = this.GetComponent<RectTransform>();

        thisTransform.anchoredPosition = new Vector2(0, thisTransform.anchoredPosition.y);

    }

    IEnumerator AutoSatrtCardCombe()
    {
        isAuto = true;

        while (isAuto)
        {


            if (GameManager.instance.player.Gold - 233 >= 0)
            {
                GameManager.instance.player.Gold -= 233;
                // Cards are reactivated each pass because RestThis or earlier draws may have
                // hidden them.
                this.gameObject.SetActive(true);


                for (int j = 0; j <crad.Length; j++)
                {

                  crad[j].gameObject.SetActive(true);

                }



                for (int i = 0; i < crad.Length; i++)
                {
                  

                    crad[i].RandomEqui(); //生成装备
                    RectTransform cardRect = crad[i].GetComponent<RectTransform>();

                    StartCoroutine(MoveCrad(cardRect, new Vector2(270, cardRect.anchoredPosition.y)));

                    yield return new WaitForSeconds(0.01f);
                }
                SumGold();//结算出售价格

                


                bool noneMet =true ; //没有达到条件
                for(int i = 0;i < crad.Length;i++)
                {
                    
                    // One matching card is enough; the loop stops and keeps this roll and its
                    // sumGoldCount for the sell button.
                    if (crad[i].cradEqui.SX访问器_装备品质 >= qe && crad[i].cradEqui.SX访问器_装备等级 >= leve)
                    {
                        isAuto = false;

                        sellButton.gameObject.SetActive(true);

                        stratAutoButton.GetComponentInChildren<TMP_Text>().text = "点击开始自动连抽";
                        noneMet = false;

                        break;

                    }

                }
                if (noneMet)
                {
                    // With no card meeting the target, the roll is sold at once by refunding the
                    // computed sale value, so the cards are never kept and the sell button pays
                    // nothing more for them.
                    GameManager.instance.player.Gold += sumGoldCount;
                    sumGoldCount = 0;
                    sellTmp.text = "[长按]关闭退出\r\n";
                }
                  
            }
            else
            {

                // Stops on insufficient gold without drawing; the 233 is checked before each pass.
                isAuto = false;

                UIManager.instance.attackInfoTMP.text += "\r\n\r\n金币不够233,已停止自动摇摇乐";

                sellButton.gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(0.01f);
        }
        

    }




    public void RestThis()
    {
        sellButton.gameObject.SetActive(false);

        for (int i = 0; i < crad.Length; i++)
        {

  
            RectTransform cardRect = crad[i].GetComponent<RectTransform>();
            crad[i].bd.SetActive(false);
            // x = 907 is the off-screen start from which MoveCrad slides cards to x = 270.
            cardRect.anchoredPosition = new Vector2(907, cardRect.anchoredPosition.y);

        }

        RectTransform thisRectTransform = this.GetComponent<RectTransform>();

        thisRectTransform.anchoredPosition = new Vector2(1882, thisRectTransform.anchoredPosition.y);


        //清空生成好的装备
        SellAllEqui();
      

    }

    /// <summary>
    /// 计算出售价格
    /// </summary>
    public void SumGold()
    {

        sumGoldCount = 0;

        for (int i = 0; i < crad.Length; i++)
        {

            // Each card adds its sale price plus three per enhancement, cast to int.
            sumGoldCount += (int)(crad[i].cradEqui.SX访问器_售卖价格 + crad[i].cradEqui.SX访问器_强化次数 * 3);

        }

        // Integer division truncates, e.g. a total of 301 pays 100. Ten cards of price 30 with two
        // enhancements each give 360 / 3 = 120.
        sumGoldCount = sumGoldCount / 3;

        sellTmp.text = "[长按]全部出售(并关闭)\r\n+ " + sumGoldCount.ToString() + " G";

    }

    void SellAllEqui()
    {
        // Does not reset sumGoldCount; that is left to SumGold, the auto refund or
        // ShowAutoCardCombe.
        GameManager.instance.player.Gold += sumGoldCount;
        this.gameObject.SetActive(false);

    }
    

}
