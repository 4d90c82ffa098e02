using UnityEngine;

/// <summary>
/// 史莱姆塔 预制体和当前塔房间
/// </summary>
public class BIGMAPshilaimu : MonoBehaviour
{
    public static BIGMAPshilaimu instance;
    public GameObject SLMGT;//塔房间
    public GameObject SLM;//史莱姆
    public GameObject BSSLM;//史莱姆BOSS
    public GameObject SLMbox;//塔箱子
    public Transform SLMGTtran;//当前塔房间
    /// <summary>
    /// AllBox.OpenAllBox takes one from this per open and shows what remains.
    /// </summary>
    public int boxCount;//塔箱子剩余开启次数

    void Awake()
    {
        instance = this;
    }
}
