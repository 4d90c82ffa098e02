/// <summary>
/// 移动方向 触发=使用按钮
/// </summary>
public enum MOVEDIC
{
    触发 = 0,
    左,
    右,
    上下,
}
