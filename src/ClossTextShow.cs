/*
 * Copies this toggle's on state into the game manager's isShowText flag whenever ClossText is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;
public class ClossTextShow : MonoBehaviour
{
 

    public void ClossText()
    {
        GameManager.instance.isShowText = GetComponent<Toggle>().isOn;
    }
}
