using UnityEngine;

/// <summary>
/// 史莱姆塔 下一层的门
/// </summary>
public class SLMZTDoor : MonoBehaviour
{
    public GameObject door;
}
