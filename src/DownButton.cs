/*
 * Turns a press held longer than Ping seconds into one call to lian.RestThis(); Update adds up
 * frame time while the press is held, and releasing resets the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DownButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    public enum LX { 长按出售全部卡组 }
    public LX lX;
    /// <summary>
    /// Hold threshold in seconds; at 0, the first Update after the press fires, because any
    /// positive frame time exceeds it.
    /// </summary>
    public float Ping = 0f;
    bool IsLongDown = false;
    float LastTime = 0f;
    public LianCard lian;
    bool conlsBool;
    Image image;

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
                if (lX == LX.长按出售全部卡组 && IsLongDown)
                {
                    IsLongDown = false;
                    SellAllCard();
                }
            }
        }
    }
    public void SellAllCard()
    {
        LastTime = 0f;
        IsLongDown = false;
        lian.RestThis();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        IsLongDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsLongDown = false;
        LastTime = 0f;
    }

    /// <summary>
    /// Leaving the button does not cancel a hold.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }
}
