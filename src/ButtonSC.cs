/*
 * Turns presses on an on-screen button into player moves or a trigger action. For every direction
 * except 触发, a press moves the player at once, limited by tempTime and oneMinMoveCount, and
 * holding past Ping repeats the move every moveSpeedJianGe seconds. For the 触发 button, a hold past
 * Ping while the player's tag is 摇摇乐 opens the auto card combine once. Otherwise the trigger move
 * fires on release, but only if that hold did not already open the combine.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonSC : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler,
                                    IPointerEnterHandler
{
    public MOVEDIC mOVEDIC;
    public float Ping;
    bool IsLongDown;
    float LastTime;

    public float moveSpeedJianGe;
    public float moveSpeedJianGeTemp;
    public float oneMinMoveCount;
    public float tempTime;

    bool liachouBool;

    public static bool Move = true;

    // Start is called before the first frame update
    void Start()
    {
        // Taps only register where the image's alpha is at least 0.5, so transparent parts of the
        // sprite do not catch the pointer.
        GetComponent<Image>().alphaHitTestMinimumThreshold=0.5f;
    }
    private Image image;

    // Update is called once per frame
    void Update()
    {
        if (IsLongDown)
        {
            LastTime += Time.deltaTime;
            if (LastTime > Ping)
            {
                if (mOVEDIC == MOVEDIC.触发 &&GameManager.instance.player.playerTriggerTagENUM == Player.PlayerTriggerTagENUM.摇摇乐)
                {
                    IsLongDown = false;
                    liachouBool = true;

               

                    GameManager.instance.lianCard.ShowAutoCardCombe();

                }
                else
                {
                    // This countdown is not reset on press or release. If it is already at or
                    // below zero, the first repeat of a new hold comes as soon as Ping is passed.
                    moveSpeedJianGeTemp -= Time.deltaTime;

                    if (moveSpeedJianGeTemp <= 0)
                    {
                        // While the move panel takes no raycasts, the countdown stays at or below
                        // zero. A move then fires on the first frame the panel accepts input
                        // again.
                        if (!UIManager.instance.movePanel.blocksRaycasts)
                        {                          
                            return;
                        }
                        GameManager.instance.player.PlayerMove(mOVEDIC);
                        moveSpeedJianGeTemp = moveSpeedJianGe;
                    }
                }
           

            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        IsLongDown = true;


        if( tempTime <= Time.time && mOVEDIC != MOVEDIC.触发)
        {
            GameManager.instance.player.PlayerMove(mOVEDIC);
            // Example: with oneMinMoveCount 4, the next tap move is allowed 0.25 seconds later.
            // With 0, the float division gives infinity, so no later tap move passes the check.
            tempTime = Time.time + 1 / oneMinMoveCount;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsLongDown = false;
        LastTime = 0;

        // IsLongDown was just cleared, so this test depends only on the button being 触发 and on
        // liachouBool not having been set by a long hold during this press.
        if(mOVEDIC == MOVEDIC.触发 && (!liachouBool)&&IsLongDown == false)
        {
            GameManager.instance.player.PlayerMove(mOVEDIC);
        }
     
        liachouBool = false;

    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

}
