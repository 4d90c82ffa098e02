/*
 * Shows and hides UI panels by moving each one off-screen and deactivating it, or moving it back
 * to x 0 and activating it. It also switches this object's own height between two fixed values.
 * Start caches this object's RectTransform, so ChangeSize_AttakcInfo only works after Start has
 * run. Opening the CJ panel first calls CStart on every entry in both counter arrays.
 */
using UnityEngine;

public class UIinfoSize : MonoBehaviour
{
    public RectTransform SkillInfo;
    public RectTransform CJInfo;


    private RectTransform rectTransform;
    public RectTransform Muen;

    public MansterJSCount[] mansterJSCounts;
    public MansterJSCount[] mansterBossJSCounts;
    public GameObject[] objects;

    void Start()
    {
        
        rectTransform = GetComponent<RectTransform>();
    }

    public void ChangeSize_AttakcInfo()
    {
        // The heights are compared exactly, so any height other than 153 or 695.53 matches neither
        // branch and the size stays as it is.
        if (rectTransform.sizeDelta.y == 153)
        {
            rectTransform.sizeDelta = new Vector2(1080, 695.53f);
        }
        else if (rectTransform.sizeDelta.y == 695.53f)
        {
            rectTransform.sizeDelta = new Vector2(1080, 153);
        }
        
    }

    public void changeSize_SkillFalse()
    {
        SkillInfo.anchoredPosition = new Vector2(-2222f, SkillInfo.anchoredPosition.y);
        SkillInfo.gameObject.SetActive(false);
    }

    public void changeSize_SkillTrue()
    {
        SkillInfo.anchoredPosition = new Vector2(0f, SkillInfo.anchoredPosition.y);
        SkillInfo.gameObject.SetActive(true);
    }

    public void CJchangeSize_SkillTrue()
    {
        for (int i = 0; i < mansterJSCounts.Length; i++)
        {
            mansterJSCounts[i].CStart();
        }
        for (int i = 0; i < mansterBossJSCounts.Length; i++)
        {
            mansterBossJSCounts[i].CStart();
        }

        CJInfo.anchoredPosition = new Vector2(0f, CJInfo.anchoredPosition.y);
        CJInfo.gameObject.SetActive(true);
        // The objects array needs at least three entries: entries 0 and 1 are hidden and entry 2
        // is shown.
        objects[0].SetActive(false);
        objects[1].SetActive(false);
        objects[2].SetActive(true);
    }

    public void CJchangeSize_SkillFalse()
    {
        CJInfo.anchoredPosition = new Vector2(-2222f, CJInfo.anchoredPosition.y);
        CJInfo.gameObject.SetActive(false);
    }

    public void changeSize_Muen()
    {
        // Only an x of exactly 0 counts as open, so any other x, such as -4000, opens the menu.
        if (Muen.anchoredPosition.x == 0)
        {
            Muen.anchoredPosition = new Vector2(-4000f, Muen.anchoredPosition.y);
            Muen.gameObject.SetActive(false);
        }
        else
        {
            Muen.anchoredPosition = new Vector2(0f, Muen.anchoredPosition.y);
            Muen.gameObject.SetActive(true);
        }
    }

    
}
