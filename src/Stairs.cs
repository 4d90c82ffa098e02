/*
 * Only when nameLT is LTLT, any non-Player collider staying in the trigger calls
 * MapManager.InsMap(false) on every physics step. This continues until a "ground"-tagged collider
 * is seen, and after that the flag stays false and no further calls happen.
 */
using UnityEngine;

public class Stairs : MonoBehaviour
{
    public NameLT nameLT;
    bool groundUntouched = true;
    void Awake()
    {
        
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(nameLT == NameLT.LTLT)
        if(groundUntouched)
        {
                if (other.CompareTag("ground"))
                {
                    // This check runs before the call below, so a ground collider never causes an
                    // InsMap call itself.
                    groundUntouched = false;
                }
                if (!other.CompareTag("Player"))
                {
                    if (groundUntouched)
                    {
                        MapManager.instance.InsMap(false);
                    }
                }
            }
    }
}
