/*
 * SSSSretset starts a coroutine that moves this object toward the player's lastPiont by 0.15 units
 * per fixed-update wait. Once more than a second of frame time has added up, it snaps the object
 * straight there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CWSpriter : MonoBehaviour
{ 
    void Start()
    {

    }

    public void SSSSretset()
    {
        StartCoroutine(CWMove());
    }
    IEnumerator CWMove()
    {
        float timeSC = 0;

        // The target is rebuilt with z at 0, and assigning the Vector2 result also writes z as 0.
        // The loop therefore ends when x and y reach the point.
        while (transform.position != new Vector3(GameManager.instance.player.lastPiont.x, GameManager.instance.player.lastPiont.y))
        {
            transform.position = Vector2.MoveTowards(transform.position, GameManager.instance.player.lastPiont, 0.15f);

            timeSC += Time.deltaTime;
            if (timeSC > 1)
            {
                // The snap makes the next loop check match, which ends the coroutine even if the
                // steps alone would take longer.
                transform.position = GameManager.instance.player.lastPiont;
            }

            yield return new WaitForFixedUpdate();
        }
    }
}
