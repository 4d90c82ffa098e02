/*
 * Loads monster and boss stat tables from two CSV text assets under Resources when Start runs, and
 * appends them to the public lists. Monster rows may pack several variants into one row with '|'
 * separators. These rows are first flattened into one comma string per variant in mansterDataAll,
 * and each string is then parsed into an MstData. Boss rows are parsed directly into MstBossData,
 * one per line.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One parsed monster variant; hp and maxHP are loaded from the same column, so each monster starts
/// at full health.
/// </summary>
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

/// <summary>
/// Same fields as MstData, filled from the boss table.
/// </summary>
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
        // Resources.Load returns null when no asset of that name exists, and the .text reads below
        // would then throw.
        TextAsset txtData = Resources.Load<TextAsset>("MansterData");
        TextAsset txtDataBoss = Resources.Load<TextAsset>("MansterBossData");


        // Rows split on newline only; a Windows carriage return reaches the parser, and blank
        // lines (a trailing newline) are skipped.
        string[] lines = txtData.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // Row 0 is the header and is skipped.
            if (i != 0 && lines[i].Trim() != "")
            {
                string[] items = lines[i].Split(',');

                // Four slots, one per variant: variant k of every column goes to slot k, so a cell
                // with more than four '|' parts would index past the array.
                string[] OneMan = new string[] { "", "", "", "" };
                for (int j = 0; j < items.Length; j++)
                {
                    string[] variants = items[j].Split('|');
                    // Column 1 is never copied, so every later column lands one index lower in the
                    // flattened string.
                    if (j != 1)
                    {
                        for (int k = 0; k < variants.Length; k++)
                        {
                            // Column 0 starts each variant string, and later columns append ','
                            // plus their part. For example, the columns "7|8", a name and
                            // "100|200" give "7,100" and "8,200". Column 0 therefore needs as many
                            // variants as any other column, or a slot starts with a bare comma.
                            if (j == 0)
                            {
                                OneMan[k] += variants[k];
                            }
                            else
                            {
                                OneMan[k] += "," + variants[k];
                            }
                        }
                    }
                }
                for (int j = 0; j < OneMan.Length; j++)
                {
                    // Slots that a row with fewer variants left empty are not added.
                    if (OneMan[j] != "") mansterDataAll.Add(OneMan[j]);
                }
            }
        }
        // Because column 1 was dropped, items[1] here is the file's third column, used for both hp
        // and maxHP.
        for (int x = 0; x < mansterDataAll.Count; x++)
        {
            MstData data = new MstData();
            string[] items = mansterDataAll[x].Split(',');
            // Numbers are written with '.' decimals whatever the device's locale.
            data.mansterIndx = int.Parse(items[0]);
            data.hp = float.Parse(items[1], CultureInfo.InvariantCulture);
            data.maxHP = float.Parse(items[1], CultureInfo.InvariantCulture);
            data.damage = float.Parse(items[2], CultureInfo.InvariantCulture);
            data.amor = float.Parse(items[3], CultureInfo.InvariantCulture);
            data.cirt = float.Parse(items[4], CultureInfo.InvariantCulture);
            data.miss = float.Parse(items[5], CultureInfo.InvariantCulture);
            data.speed = float.Parse(items[6], CultureInfo.InvariantCulture);
            data.speedMax = float.Parse(items[7], CultureInfo.InvariantCulture);
            data.outExp = float.Parse(items[8], CultureInfo.InvariantCulture);
            data.outBox = float.Parse(items[9], CultureInfo.InvariantCulture);
            data.outItemProb = float.Parse(items[10], CultureInfo.InvariantCulture);
            // Appending keeps any entries already in the list, such as ones set in the Inspector,
            // ahead of the loaded rows.
            mansterDatas.Add(data);
        }



        // Boss rows take no '|' variants. Column 1 is skipped by reading hp from items[2], so
        // every index here is one above the matching monster index.
        string[] bossLines = txtDataBoss.text.Split('\n');
        for (int i = 0; i < bossLines.Length; i++)
        {
            if (i >= 1 && bossLines[i].Trim() != "")
            {
                string[] items = bossLines[i].Split(',');
                MstBossData data = new MstBossData();
                data.mansterIndx = int.Parse(items[0]);
                data.hp = float.Parse(items[2], CultureInfo.InvariantCulture);
                data.maxHP = float.Parse(items[2], CultureInfo.InvariantCulture);
                data.damage = float.Parse(items[3], CultureInfo.InvariantCulture);
                data.amor = float.Parse(items[4], CultureInfo.InvariantCulture);
                data.cirt = float.Parse(items[5], CultureInfo.InvariantCulture);
                data.miss = float.Parse(items[6], CultureInfo.InvariantCulture);
                data.speed = float.Parse(items[7], CultureInfo.InvariantCulture);
                data.speedMax = float.Parse(items[8], CultureInfo.InvariantCulture);
                data.outExp = float.Parse(items[9], CultureInfo.InvariantCulture);
                data.outBox = float.Parse(items[10], CultureInfo.InvariantCulture);
                data.outItemProb = float.Parse(items[11], CultureInfo.InvariantCulture);
                mansterBossDatas.Add(data);
            }
        }
    }
}
