/*
 * Plain serializable record of one save: game progress, the current map as position lists,
 * character counters and stats, equipment and bag. It has no behaviour; other code fills and reads
 * its public fields.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SaveDate
{
    /// <summary>
    /// Only these two fields have initialisers, so a new instance starts with both true. Every
    /// other field starts at its type default: 0, false, or null for the arrays, lists, strings and
    /// object references.
    /// </summary>
    public bool isNewPlayer = true;
    public bool isShowText = true;
    //游戏进度  ##########################################
    public int totalGameLevel;
    public int gameLevel;
    public int nowLeveMapMaxLayer;
    public int nowLeveMapLayer;
    public int nowLevelMapMansterCount;
    public bool isJQ;

    public int resetCountAD;
    public int resetCountGold;
    public int liB;

    public int SLMZTLayer;
    public int SLMZTBOSSLayer;
    public int SLMZTLayerOld;
    public bool isSLMT;
    public int YYLcount;
    public long resetSLMTLayerTime;

    public bool bs;
    /// <summary>
    /// These arrays are null until assigned, so code reading a fresh SaveDate must create them
    /// first.
    /// </summary>
    public int[] mansterJS;
    public int[] mansterJSMax;
    public int[] mansterBOSSJS;
    public int[] mansterBOSSJSMax;
    public int[] ZBksh;

    public PlayerChenHao[] ChenHao;

    public int nand;
    public int fzh;

    public float bkSave;

    public PKData pKData;
    public bool isPKC;
    //地图信息  ##########################################
    public List<GameObject> wallFalse;

    /// <summary>
    /// Map contents are stored as Vector2 positions, one list per kind, together with mapSize and
    /// the player and stairs points.
    /// </summary>
    public Vector2 savePlayerPonit;
    public Vector2 saveStairsPoint;
    public List<Vector2> saveBossPoint;
    public List<Vector2> groundPoint;
    public List<Vector2> listNullPoint;
    public List<Vector2> saveWallPoint;
    public List<Vector2> saveGroundPoint;
    public List<Vector2> saveZDPoint;
    public List<Vector2> saveDoorPoint;
    public List<Vector2> saveHPItemPoint;
    public List<Vector2> saveMPItemPoint;
    public List<Vector2> saveHMPItemPoint;
    public List<Vector2> saveBoxPoint;
    public List<Vector2> saveGoldPoint;
    public List<Vector2> saveMansterPoint;
    public List<Vector2> saveZDOBJPoint;

    public List<int> saveMansterIndx;

    public Vector2 mapSize;

    //人物信息
    //强化石  ##########################################
    public int ND;
    public int PF;
    public int HL;
    public int XY;
    public int WL;
    public int CS;
    public int YG;
    public int HLP;
    public int DL;
    public int NY;
    public int MZ;
    public int ML;
    public int XJ;

    public int intND;
    public int intPF;
    public int intHL;
    public int intXY;
    public int intWL;
    public int intCS;
    public int intYG;
    public int intHLP;
    public int intDL;
    public int intNY;
    public int intMZ;
    public int intML;
    public int intXJ;

    //爆点
    public int int耐打BT;
    public int int破防BT;
    public int int回蓝BT;
    public int int幸运BT;
    public int int亡灵BT;
    public int int重生BT;
    public int int药罐BT;
    public int int厚脸皮BT;
    public int int打脸BT;
    public int int碾压BT;
    public int int瞄准BT;
    public int int魔力BT;
    public int int迅捷BT;
    public bool isBDSkillStart;
    public string playerName;
    public bool isPlayerDie;
    public bool isPKDie;
    //属性
    public float hp;
    public float mp;
    public float jc_hpMax;
    public float jc_damage;
    public float jc_amor;
    public float jc_cirt;
    public float jc_miss;
    public float speed;
    public float jc_speedMax;

    public float exp;
    public float maxEXP;
    public float level;
    public float gold;
    public float hpItem;
    public float mpItem;

    /// <summary>
    /// Sprite and GameObject fields hold UnityEngine object references, not the image or object
    /// data itself.
    /// </summary>
    public Sprite wpSprite;
    public Sprite hmSprite;

    public int scleteerorr;
    public int scletgerorr;
    // 装备

    public EquiAttribute weaponAttribute;
    public EquiAttribute helmetAttibute;
    public EquiAttribute handAttibute;
    public EquiAttribute eyeAttibute;

    public int moveLR;

    public GameObject boxDes;
    //今日剩余游戏次数
    public int gameRestIndex;
    //包包
    public List<EquiAttribute> bag;
    public int BagCoutMax;
    public int mfdcount;
    public int shuxingdian;
}
