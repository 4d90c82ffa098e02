/// <summary>
/// 楼梯种类 LTLT=下一层
/// </summary>
public enum NameLT
{
    LTLT,
    出史莱姆塔,
    出PK场,
}
