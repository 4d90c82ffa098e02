/*
 * A tenth of a second after starting, turns the move panel's raycasts back on. On any map layer
 * but the last, it also moves the stairs to a random ground point unless they already sit on one.
 */
using UnityEngine;

public class CheKenEnd : MonoBehaviour
{
    bool onGround;
    void Start()
    {
        Invoke("Cheken", 0.1f);
    }

    void Cheken()
    {
        UIManager.instance.movePanel.blocksRaycasts = true;
        if (GameManager.instance.nowLevelMapLayer != GameManager.instance.nowLevelMapMaxLayer)
        {
            for (int i = 0; i < MapManager.instance.groundPiont.Count; i++)
            {
                // The check compares against each ground point with z fixed at 0, so stairs at any
                // other depth count as off the ground.
                if (MapManager.instance.stairs.transform.position == new Vector3(MapManager.instance.groundPiont[i].x, MapManager.instance.groundPiont[i].y, 0))
                {
                    onGround = true;
                }
            }

            if (!onGround)
            {
                // The integer Random.Range excludes its maximum, so the index stays inside the
                // list. With an empty list it returns 0, and the index lookup throws.
                MapManager.instance.stairs.transform.position = MapManager.instance.groundPiont[Random.Range(0, MapManager.instance.groundPiont.Count)];
            }
        }
    }

}
