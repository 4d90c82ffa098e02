using UnityEngine;
using UnityEngine.UI;

public class ButtonTF : MonoBehaviour
{
   public CanvasGroup canvasGroup;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While IsSLMT is set, the button is dimmed to 30% and takes no touches. This is checked
        // every frame.
        if (GameManager.instance.IsSLMT)
        {
            canvasGroup.alpha = 0.3f;
            canvasGroup.blocksRaycasts = false;
        }
        else
        {
            canvasGroup.alpha = 1f;
            canvasGroup.blocksRaycasts = true;
        }
        
    }
}
