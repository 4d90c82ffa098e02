using UnityEngine;

public class CanvasReg : MonoBehaviour
{
    public Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Animator set in the Inspector with the one on this object.
        animator = GetComponent<Animator>();
    }

}
