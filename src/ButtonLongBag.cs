/*
 * Sells the linked bag item when this UI element is held: pointer down starts the hold, Update
 * adds frame time while it lasts, and once the total passes Ping, bag.SellThis runs once.
 * Releasing before then clears the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonLongBag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IPointerExitHandler,
                                    IPointerEnterHandler
{
    public float Ping;
    bool IsLongDown;
    float LastTime;
    public BagItems bag;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (IsLongDown)
        {
            LastTime += Time.deltaTime;
            if (LastTime > Ping)
            {
                bag.SellThis();
                // Clearing the flag and timer here means one hold sells at most once, and a fresh
                // press is needed to sell again.
                IsLongDown = false;
                LastTime = 0;
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        IsLongDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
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
