/*
 * Holds run progress and links that other scripts reach through instance, and resolves combat.
 * GameRoundChang turns each side's speed into actions for the round and alternates them, player
 * first, stopping when a side is down or a PK skill animation starts. Update keeps the hall's
 * level entrances matched to TotalGameLevel; ChenDate sets the layer count when a dungeon is
 * entered.
 */
using UnityEngine;

/// <summary>
/// 游戏管理: 进度数据 当前目标 战斗回合. instance 在 Awake 注册, 场景里要先于 Player 加入
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public Player player;
    public PlayerSkill playerSkill;
    public EquiGet equiGet;
    public LianCard lianCard;
    public RESDATA resData;
    //PK对手数据
    public PKData pKData = new PKData();

    //正在战斗的怪物
    public Manster manster;
    public int mansterInsID;
    //面前的怪物 信息面板
    public Manster MansterInfo;
    public int mansterInsInfoID;

    public GameRounds gameRound;

    //大厅的关卡入口 按 gameLevel
    public GameObject[] levelOBJ;

    //地图 第几大关
    public int gameLevel;
    public int TotalGameLevel;
    //地图 当前层数 -1=大厅
    public int nowLevelMapLayer = -1;
    public int nowLevelMapMaxLayer;
    public int nowLevelMapMansterCount;

    //史莱姆塔
    public bool IsSLMT;
    public int SLMZTLayer;
    public int SLMZTBOSSLayer;
    public int SLMZTLayerOld;
    public long resetSLMTLayerTime;

    public int YYLcount;
    public int resetCountAD;
    public int resetCountGold;
    public int liB;
    //难度
    public int NanD;
    public int Fzh;
    //献祭强化的装备位 -1=未选
    public int XJindex = -1;

    public bool IsPKC;
    public bool isJQ;
    public bool isShowText = true;
    public bool IsNewPlayer = true;

    public float bkSave;

    //击杀统计 每关一格
    public int[] mansterJS = new int[30];
    public int[] mansterJSMax = new int[30];
    public int[] mansterBOSSJS = new int[30];
    public int[] mansterBOSSJSMax = new int[30];
    public int[] ZBksh = new int[0];
    public PlayerChenHao[] ChenHao = new PlayerChenHao[0];

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 大厅的关卡入口 开到 TotalGameLevel, 其余关闭
    /// </summary>
    private void Update()
    {
        // SetActive runs only on a change; e.g. TotalGameLevel 2 keeps entries 0 to 2 on and 3
        // onward off.
        for (int i = 0; i < levelOBJ.Length; i++)
        {
            if (levelOBJ[i].activeSelf != i <= TotalGameLevel)
            {
                levelOBJ[i].SetActive(i <= TotalGameLevel);
            }
        }
    }

    /// <summary>
    /// 玩家撞到怪物: 一个战斗回合. 双方速度条每回合加 SpeedMax, 每满 1 出手一次 (玩家至少一次),
    /// 玩家先手 交替出手, 一方倒下即止. 技能动画中 (skillRound) 不进行
    /// </summary>
    public void GameRoundChang()
    {
        // Calls during a skill animation, after either death flag, or with no monster in combat
        // change nothing.
        if (gameRound == GameRounds.skillRound || player.IsPlayerDie || player.IsPKDie || manster == null)
        {
            return;
        }
        player.Speed += player.SpeedMax;
        // Example: SpeedMax 1.7 from 0 gives 1 action, keeping 0.7; next round 2.4 gives 2,
        // keeping 0.4. SpeedMax 0.6 still gives 1 action, leaving 0.
        int playerCount = Mathf.Max(1, (int)player.Speed);
        player.Speed = Mathf.Max(0f, player.Speed - playerCount);

        int mansterCount = 0;
        // GameMode 999 marks a PK opponent, whose speed is in pKData; index -1 leaves mansterCount
        // at 0.
        if (manster.GameMode == 999)
        {
            manster.pKData.speed += manster.pKData.speedMax;
            mansterCount = (int)manster.pKData.speed;
            manster.pKData.speed -= mansterCount;
        }
        else if (manster.mansterIndx != -1)//稻草人不还手
        {
            manster.mansterData.speed += manster.mansterData.speedMax;
            mansterCount = (int)manster.mansterData.speed;
            manster.mansterData.speed -= mansterCount;
        }

        // Actions interleave by index: 2 player actions and 1 monster action run player, monster,
        // player.
        for (int i = 0; i < playerCount || i < mansterCount; i++)
        {
            if (i < playerCount)
            {
                manster.TakeDamage(player);
                if (MansterDie())
                {
                    return;
                }
            }
            if (i < mansterCount)
            {
                //PK对手 有MP先用技能 剑/弓 的技能动画结束时(ResetMoveBack)回到攻击回合
                if (manster.GameMode == 999 && manster.UseSkillPK())
                {
                    // Setting skillRound and returning drops the round's remaining actions, and
                    // the guard above blocks rounds until gameRound changes back.
                    if (manster.pKData.wqzl == 1 || manster.pKData.wqzl == 2)
                    {
                        gameRound = GameRounds.skillRound;
                        return;
                    }
                }
                else
                {
                    player.TakeDamage(manster);
                }
                if (player.IsPlayerDie || player.IsPKDie || MansterDie())
                {
                    return;
                }
            }
        }
    }

    bool MansterDie()
    {
        if (manster.GameMode == 999)
        {
            return manster.pKData.hp <= 0f;
        }
        return manster.HP <= 0f;
    }

    /// <summary>
    /// 进入地牢关卡 (gameLevel 已选): 层数 最后一层是Boss层
    /// </summary>
    public void ChenDate()
    {
        // Example: gameLevel 0 to 4 give 5 layers, gameLevel 7 gives 6.
        nowLevelMapMaxLayer = 5 + gameLevel / 5;
        nowLevelMapMansterCount = 0;
    }

    /// <summary>
    /// 清空PK对手数据
    /// </summary>
    public void RestPKData()
    {
        // A new object is assigned, so code holding the old PKData keeps its values.
        pKData = new PKData();
    }
}
