using UnityEngine;
using UnityEngine.UI;
public class ClossTextShow : MonoBehaviour
{
 

    public void ClossText()
    {
        // Needs a Toggle on this same object and reads its current state.
        Toggle toggle = GetComponent<Toggle>();

        GameManager.instance.isShowText = toggle.isOn;
    }
}
