using UnityEngine;

/// <summary>
/// 大厅的关卡入口 (tag MapLevel), level 从 0 开始
/// </summary>
public class GameLevel : MonoBehaviour
{
    public int level;
}
