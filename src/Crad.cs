/*
 * Rolls a random piece of equipment for a card and shows it. RandomEqui turns on bd once YYLcount
 * reaches 100, then RandomEquiS picks a rarity band and a category and passes the rolled ranges to
 * equiGet.RandomEqui. Next, equiGet.UpdatePlayerEquiAtt is applied with cradEqui, and UpdateCard
 * paints the sprite, color and grade text from cradEqui. ShowEqui opens the shared ShowAllCard
 * panel for this card.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Crad : MonoBehaviour
{
    public TMP_Text cradTextS;
    public Image cradSprite;

    public Image cradColor;
    public GameObject bd;

    public EquiAttribute cradEqui;
    public EquiGet equiGet;
    public GameObject showTextObj;
    public ShowAllCard showAllCard;
    void Start()
    {
    }

    /// <summary>
    /// This runs from the component's context menu in the editor. Each of the 10000 passes runs the
    /// full RandomEqui, so it also applies equipment and redraws the card every time.
    /// </summary>
    [ContextMenu("SSR")]
    public void SSRTEST()
    {
        for (int i = 0; i < 10000; i++)
        {
            RandomEqui();
        }

        print("100次模拟抽卡完毕");
    }


    public void ShowEqui()
    {
        showAllCard.gameObject.SetActive(true);
        // The panel is given this card before InEqui runs, so that call can reach it.
        showAllCard.crad = this;
        showAllCard.InEqui();
    }

    public void RandomEqui()
    {
        // Nothing shown here turns bd off, so once YYLcount reaches 100 it stays visible on this
        // card.
        if (GameManager.instance.YYLcount >= 100)
        {
            bd.SetActive(true);
        }

         RandomEquiS();

        // This runs after the roll, so the update works from the newly drawn equipment in
        // cradEqui.
        equiGet.UpdatePlayerEquiAtt(true, cradEqui);

        UpdateCard();
    }

    public void RandomEquiS()
    {
        // sczb picks the band: below 1.5 is 1.5%, up to 3.5 is 2%, up to 15 is 11.5%, and the rest
        // is 85%. leixing is 0–3. The value 1, one draw in four, takes the weapon branch with fixed
        // arguments 1 and 4.
        float sczb = Random.Range(0f, 100f);
        int leixing = Random.Range(0, 4);
        // Outside the weapon branch, the drawn leixing (0, 2 or 3) is passed as the fourth
        // argument and a random 0 to 3 as the fifth. The weapon branch fixes these at 1 and 4.
        if (leixing != 1)
        {
            if (sczb < 1.5)
            {
                // Only 0.2% of this band, about 0.003% of all draws in this category, reaches the
                // widest ranges. The integer Random.Range excludes its top, so the second argument
                // is 2 to 6 and the third is 0 to 7.
                if (Random.Range(0f, 100f) < 0.2f)
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 7), UnityEngine.Random.Range(0, 8), leixing, UnityEngine.Random.Range(0, 4), 0);
                }
                else
                {
                    // The rest of the band gets a second argument of 2 to 5 and a third of 1 to 4.
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(1, 5), leixing, UnityEngine.Random.Range(0, 4), 0);
                }

            }//超级稀有的
            else if (sczb < 3.5)
            {

                // Within the 2% band, 9% of draws reach the nested roll, and 4.5% of those (about
                // 0.008% of all draws) get a third argument of 2 to 7. The rest of that 9% get 0
                // to 5.
                if (Random.Range(0f, 100f) < 9f)
                {
                    if (Random.Range(0f, 100f) < 4.5f)
                    {
                        equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(2, 8), leixing, UnityEngine.Random.Range(0, 4), 0);

                    }
                    else
                    {
                        equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(0, 6), leixing, UnityEngine.Random.Range(0, 4), 0);

                    }

                }
                else
                {
                    // The other 91% of this band get 2 to 4 for both ranged arguments.
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 5), UnityEngine.Random.Range(2, 5), leixing, UnityEngine.Random.Range(0, 4), 0);

                }
            }
            else if (sczb < 15f)
            {
                // In the 11.5% band, a quarter of draws get a third argument of 0 to 7 and the
                // rest 0 to 4. The second argument is 1 to 4 either way.
                if (Random.Range(0f, 100f) < 25f)
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(1, 5), UnityEngine.Random.Range(0, 8), leixing, UnityEngine.Random.Range(0, 4), 0);
                }
                else
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(1, 5), UnityEngine.Random.Range(0, 5), leixing, UnityEngine.Random.Range(0, 4), 0);
                }
            }
            else
            {
                // In the 85% band, 30% of draws get a second argument of 1 to 3 and a third of 0
                // to 7. Example: sczb 50 with a follow-up roll of 10 lands here, with the second
                // argument drawn from 1, 2 or 3.
                if (Random.Range(0f, 100f) < 30f)
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(1, 4), UnityEngine.Random.Range(0, 8), leixing, UnityEngine.Random.Range(0, 4), 0);
                }
                else
                {
                    // The remaining 70% get a second argument of only 1 or 2 and a third of 0 to
                    // 4.
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(0, 5), leixing, UnityEngine.Random.Range(0, 4), 0);
                }
            }
        }
        else
        {
            //武器ssr
            if (sczb < 1.5)
            {
                // Weapon draws widen the third argument. Here it runs from 1 up to 10, against 0
                // to 7 in the other category.
                if (Random.Range(0f, 100f) < 0.2f)
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 7), UnityEngine.Random.Range(1, 11), 1, 4, 0);
                }
                else
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(1, 7), 1, 4, 0);

                }
            }//超级稀有的
            else if (sczb < 3.5)
            {

                // Both nested rolls use 11%, so about 1.2% of this band gets a third argument of 2
                // to 10.
                if (Random.Range(0f, 100f) < 11f)
                {
                    if (Random.Range(0f, 100f) < 11f)
                    {
                        equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(2, 11), 1, 4, 0);
                    }
                    else
                    {
                        equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(0, 8), 1, 4, 0);
                    }
                }
                else
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(2, 5), UnityEngine.Random.Range(2, 6), 1, 4, 0);
                }
            }
            else if (sczb < 15f)
            {
                if (Random.Range(0f, 100f) < 25f)
                {
                    // Weapon third arguments top out at 10 or 6, where the other category stops at
                    // 7 or 4.
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(1, 5), UnityEngine.Random.Range(0, 11), 1, 4, 0);
                }
                else
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(1, 5), UnityEngine.Random.Range(0, 7), 1, 4, 0);
                }
            }
            else
            {
                if (Random.Range(0f, 100f) < 30f)
                {
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(1, 4), UnityEngine.Random.Range(0, 11), 1, 4, 0);
                }
                else
                {                  
                    equiGet.RandomEqui(true, UnityEngine.Random.Range(1, 3), UnityEngine.Random.Range(0, 7), 1, 4, 0);
                }
            }
        }
    }

  

    public void UpdateCard()
    {
        ColorUtility.TryParseHtmlString(cradEqui.SX访问器_装备颜色, out Color _color);
        cradSprite.sprite = cradEqui.equiSprite;
        cradTextS.color = _color;
        cradColor.color = _color;
        // Grades 1 to 6 map to D, C, B, A, S and SSR. Each text shows the level in brackets, then
        // the entry count, and any other grade leaves the old text in place. Example: grade 4,
        // level 12, 3 entries gives 品质A[12]  词条3.
        if (cradEqui.SX访问器_装备品质 == 1)
        {
            cradTextS.text = "品质D[" + cradEqui.SX访问器_装备等级.ToString() + "]  词条" + cradEqui.SX访问器_词条数量.ToString();

        }
        else if (cradEqui.SX访问器_装备品质 == 2)
        {
            cradTextS.text = "品质C[" + cradEqui.SX访问器_装备等级.ToString() + "]  词条" + cradEqui.SX访问器_词条数量.ToString();

        }
        else if (cradEqui.SX访问器_装备品质 == 3)
        {
            cradTextS.text = "品质B[" + cradEqui.SX访问器_装备等级.ToString() + "]  词条" + cradEqui.SX访问器_词条数量.ToString();

        }
        else if (cradEqui.SX访问器_装备品质 == 4)
        {
            cradTextS.text = "品质A[" + cradEqui.SX访问器_装备等级.ToString() + "]  词条" + cradEqui.SX访问器_词条数量.ToString();

        }
        else if (cradEqui.SX访问器_装备品质 == 5)
        {
            cradTextS.text = "品质S[" + cradEqui.SX访问器_装备等级.ToString() + "]  词条" + cradEqui.SX访问器_词条数量.ToString();

        }
        else if (cradEqui.SX访问器_装备品质 == 6)
        {
            cradTextS.text = "品质SSR[" + cradEqui.SX访问器_装备等级.ToString() + "]  词条" + cradEqui.SX访问器_词条数量.ToString();
            // Only grade 6 also writes a console message.
            print("ssr");
        }
    }


}
