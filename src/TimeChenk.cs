/*
 * Holds a text reference and two float fields. Start is empty and no other method runs, so the
 * component has no effect at runtime.
 */
using UnityEngine;

public class TimeChenk : MonoBehaviour
{
    public TMPro.TMP_Text tMP_Text;

    float tmp,tmp2;
    void Start()
    {
        
    }
   
}
