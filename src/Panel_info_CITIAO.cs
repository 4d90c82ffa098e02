using UnityEngine;

/// <summary>
/// 词条洗练信息面板 (UIManager.panel_Info_XCData)
/// </summary>
public class Panel_info_CITIAO : MonoBehaviour
{
}
