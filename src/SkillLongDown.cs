/*
 * Turns presses on a skill slot into AddPlayerSkill(index) calls. A release before Ping seconds
 * counts as a tap and calls it once. Holding past Ping calls it every frame until release, and
 * that release adds no extra call because LastTime is no longer below Ping. Enter and exit do
 * nothing, so dragging off the button does not stop the repeat.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SkillLongDown : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler,IPointerEnterHandler
{
    public float Ping;
    bool IsLongDown;
    float LastTime;
    public int index;
    void Start()
    {
        
    }

    void Update()
    {
        if (IsLongDown)
        {
            LastTime += Time.deltaTime;
            if (LastTime > Ping)
            {
                GameManager.instance.playerSkill.AddPlayerSkill(index);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsLongDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (LastTime < Ping)
        {
            GameManager.instance.playerSkill.AddPlayerSkill(index);
        }
        IsLongDown = false;
        LastTime = 0;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }
}
