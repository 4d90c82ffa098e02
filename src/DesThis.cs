/*
 * On enable, turns the object to a random angle about z unless onEnableBool is off. FalseThis
 * either hides the object or destroys it, depending on desMode.
 */
using UnityEngine;
public class DesThis : MonoBehaviour
{
    public DesMode desMode;
    public enum DesMode
    {
        删除 = 0, 
        隐藏 = 1,
    }

    public bool onEnableBool = true;
    private void OnEnable()
    {
        if (!onEnableBool)
        {
            return;
        }
        // The integer Random.Range gives whole degrees from 0 to 359.
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
    }

    public void FalseThis()
    {
        if (desMode == DesMode.隐藏)
        {
            gameObject.SetActive(false);
        }
        else if (desMode == DesMode.删除)
        {
            // Destroying removes the object for good, while hiding lets a later enable spin it
            // again.
            Destroy(gameObject);
        }
    }
}
