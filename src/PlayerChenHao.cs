/// <summary>
/// 称号, 只随存档保存 (GameManager.ChenHao)
/// </summary>
[System.Serializable]
public class PlayerChenHao
{
}
