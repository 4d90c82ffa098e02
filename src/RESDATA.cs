using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MstData
{
    public int mansterIndx;
    public float hp;//血量
    public float maxHP;//最大血量
    public float damage;//伤害
    public float amor;//护甲
    public float cirt;//暴击
    public float miss;//闪避
    public float speed;//速度
    public float speedMax;//追踪速度
    public float outExp;//目标死亡掉落经验
    public float outBox;//目标死亡掉落宝箱
    public float outItemProb;//目标死亡掉落物品概率

    public MansterSkillData mansterSkill; //技能
}

[System.Serializable]
public class MstBossData
{
    public int mansterIndx;
    public float hp;//血量
    public float maxHP;//最大血量
    public float damage;//伤害
    public float amor;//护甲
    public float cirt;//暴击
    public float miss;//闪避
    public float speed;//速度
    public float speedMax;//追踪速度
    public float outExp;//目标死亡掉落经验
    public float outBox;//目标死亡掉落宝箱
    public float outItemProb;//目标死亡掉落物品概率

    public MansterSkillData mansterSkill; //技能
}

public class RESDATA : MonoBehaviour
{
    //存储怪物的数据 从csv
    public List<MstData> mansterDatas;
    //存储怪物的数据 从csv
    public List<MstBossData> mansterBossDatas;
    public List<string> mansterDataAll;


    private void Awake()
    {

    }
    void Start()
    {
        // Both text assets must exist in Resources or the .text access throws.
        TextAsset txtData = Resources.Load<TextAsset>("MansterData");
        TextAsset txtDataBoss = Resources.Load<TextAsset>("MansterBossData");


        // Rows split on newline only; a trailing empty line or a Windows carriage return reaches
        // the parser.
        string[] lines = txtData.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // Row 0 is the header and is skipped.
            if (i != 0)
            {
                // Each cell holds up to four variants separated by '|'; column 1 is dropped, and
                // variant k of all columns joins into record k.
                string[] items = lines[i].Split(',');

                // Exactly four variants per row; a cell with more than four '|' parts throws out
                // of range.
                string[] OneMan = new string[] { "", "", "", "" };
                for (int j = 0; j < items.Length; j++)
                {
                    string[] itemss = items[j].Split('|');
                    if (j != 1)
                    {
                        for (int k = 0; k < itemss.Length; k++)
                        {
                            if (j == 0)
                            {
                                OneMan[k] += itemss[k];
                            }
                            else
                            {
                                // Column 0 opens each record without a leading comma, giving the
                                // index, hp, damage order parsed below.
                                OneMan[k] += "," + itemss[k];
                            }
                        }
                    }
                }
                for (int j = 0; j < OneMan.Length; j++)
                {
                    // All four slots are added even if a row had fewer variants, leaving partial
                    // records.
                    mansterDataAll.Add(OneMan[j]);
                }
            }
        }
        for (int x = 0; x < mansterDataAll.Count; x++)
        {
            MstData data = new MstData();
            string[] items = mansterDataAll[x].Split(',');
            // Parse uses the current culture, so comma-decimal locales may misread values.
            data.mansterIndx = int.Parse(items[0]);
            data.hp = float.Parse(items[1]);
            // Hp starts full, equal to max hp.
            data.maxHP = float.Parse(items[1]);
            data.damage = float.Parse(items[2]);
            data.amor = float.Parse(items[3]);
            data.cirt = float.Parse(items[4]);
            data.miss = float.Parse(items[5]);
            data.speed = float.Parse(items[6]);
            data.speedMax = float.Parse(items[7]);
            data.outExp = float.Parse(items[8]);
            data.outBox = float.Parse(items[9]);
            data.outItemProb = float.Parse(items[10]);
            mansterDatas.Add(data);
        }



        string[] lines1 = txtDataBoss.text.Split('\n');
        for (int i = 0; i < lines1.Length; i++)
        {
            // Boss rows skip the header and column 1, taking stats from column 2 on.
            if (i >= 1)
            {
                string[] items = lines1[i].Split(',');
                MstBossData data = new MstBossData();
                data.mansterIndx = int.Parse(items[0]);
                data.hp = float.Parse(items[2]);
                data.maxHP = float.Parse(items[2]);
                data.damage = float.Parse(items[3]);
                data.amor = float.Parse(items[4]);
                data.cirt = float.Parse(items[5]);
                data.miss = float.Parse(items[6]);
                data.speed = float.Parse(items[7]);
                data.speedMax = float.Parse(items[8]);
                data.outExp = float.Parse(items[9]);
                data.outBox = float.Parse(items[10]);
                data.outItemProb = float.Parse(items[11]);
                mansterBossDatas.Add(data);
            }
        }
    }
}
