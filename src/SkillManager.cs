/*
 * Declares the two skill enums used elsewhere. Both list 无 first, so it is each enum's default
 * value; Start and Update are empty.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public enum SkillENUM
    {
        无,
        重击,
        刺击,
        射击,
        火球,
        回复
    }
    public enum PESkillENUM
    {
        无,
        初级吸血,
        中级吸血,
        高级吸血,
        初级急速,
        中级急速,
        高级急速,
        初级防御,
        中级防御,
        高级防御,
        初级闪避,
        中级闪避,
        高级闪避,
        初级血量,
        中级血量,
        高级血量,
        初级暴击,
        中级暴击,
        高级暴击,
        初级回蓝,
        中级回蓝,
        高级回蓝,
    }
}
