/*
 * Keeps the game's progress in a file under the app's persistent data folder and rebuilds the
 * scene from it at startup. Saving copies fields from GameManager, MapManager, PlayerSkill, Player
 * and the Bag singleton into the SaveDate object. That object is turned into JSON with JsonUtility
 * and the string is written through BinaryFormatter; loading reverses both layers into the same
 * SaveDate object and copies it back out. Start fills the GameManager, Player and MapManager
 * references before LoadGame uses them, then Update autosaves about once a second and writes a
 * separate backup file after 10800 seconds of accumulated play time. Loading falls back to that
 * backup when the main file cannot be read, then starts the PK fight or rebuilds the tower or the
 * dungeon floor. Several one-time adjustments are gated by PlayerPrefs keys that are set to 1 once
 * they have run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class Save :MonoBehaviour
{
    /// <summary>
    /// Seconds until the next autosave; the starting 2 delays the first save after loading, and
    /// Update resets it to 1 after each save.
    /// </summary>
    float autoSaveGameTime = 2;
    /// <summary>
    /// Snapshot that both directions go through: SaveDateSave fills it from live objects before
    /// writing, LoadGame overwrites it from the file and SaveDateLoad copies it back. A field that
    /// a later save does not touch keeps its last value here.
    /// </summary>
    public SaveDate saveDate = new SaveDate();
    public int isGameNeedUpdate;
    public Player player;
    public MapManager mapManager;
    public GameManager gameManager;
    public PlayerSkill playerSkill;
    public UIManager uIManager;
    public PlayerNameS playerNameS;
    /// <summary>
    /// Receives a line with the count of ground points each time SaveDateLoad runs.
    /// </summary>
    public Text textDebug;


    /// <summary>
    /// Refreshes the snapshot and writes the main save file. The file holds one
    /// BinaryFormatter-serialized string whose content is the JSON of SaveDate, so LoadGame must
    /// deserialize a string and then parse it.
    /// </summary>
    public void SaveGame()
    {
        SaveDateSave();
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create replaces any existing file, so the previous main save is gone as soon as
        // this runs.
        FileStream file = File.Create(Application.persistentDataPath + "/TelnoliaGame.Telnolia");
        string saveToJson = JsonUtility.ToJson(saveDate);
        bf.Serialize(file, saveToJson);
        file.Close();
    }
    /// <summary>
    /// Uses the same two-layer format as SaveGame but writes the backup file that LoadGame reads
    /// when the main file fails; Update calls it right after SaveGame, so the snapshot is taken
    /// twice in that frame.
    /// </summary>
    public void SaveGameBK() { 
    SaveDateSave();
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/TelnoliaGameBK.Telnolia");
        string saveToJson = JsonUtility.ToJson(saveDate);
        bf.Serialize(file, saveToJson);
        file.Close();
    }
    /// <summary>
    /// Copies live game state into saveDate field by field. SaveDateLoad is its mirror, so a value
    /// to be persisted needs a field in SaveDate, a line here and a matching line there.
    /// </summary>
    public void SaveDateSave()
    {
        saveDate.isJQ = gameManager.isJQ;
        //地图
        //地图 第几大关
        saveDate.totalGameLevel = gameManager.TotalGameLevel;
        //地图 大关卡数
        saveDate.gameLevel = gameManager.gameLevel;
        //地图 当前游戏层数
        saveDate.nowLeveMapLayer = gameManager.nowLevelMapLayer;
        //地图 当前最大层数
        saveDate.nowLeveMapMaxLayer = gameManager.nowLevelMapMaxLayer;
        //地图 地图怪物数量
        saveDate.nowLevelMapMansterCount = gameManager.nowLevelMapMansterCount;

        saveDate.resetCountAD = gameManager.resetCountAD;
        saveDate.resetCountGold = gameManager.resetCountGold;
        saveDate.liB = gameManager.liB;
        saveDate.SLMZTLayer = gameManager.SLMZTLayer;
        saveDate.SLMZTBOSSLayer = gameManager.SLMZTBOSSLayer;
        saveDate.isSLMT = gameManager.IsSLMT;
        saveDate.YYLcount = gameManager.YYLcount;
        saveDate.SLMZTLayerOld = gameManager.SLMZTLayerOld;
        saveDate.resetSLMTLayerTime = gameManager.resetSLMTLayerTime;
        saveDate.isNewPlayer = gameManager.IsNewPlayer;
        saveDate.mansterJS = gameManager.mansterJS;
        saveDate.mansterJSMax = gameManager.mansterJSMax;
        saveDate.mansterBOSSJS = gameManager.mansterBOSSJS;
        saveDate.mansterBOSSJSMax = gameManager.mansterBOSSJSMax;
        saveDate.ZBksh = gameManager.ZBksh;
        saveDate.isShowText = gameManager.isShowText;
        saveDate.ChenHao = gameManager.ChenHao;
        saveDate.nand =
            gameManager.NanD;
        saveDate.fzh = gameManager.Fzh;
        saveDate.bkSave = gameManager.bkSave;
        // Any exception while reading the PK data is swallowed and saveDate.pKData keeps what it
        // held before, so the rest of the snapshot is still taken.
        try
        {saveDate.pKData =
            gameManager.pKData; 
        }
        catch
        {

        }
        saveDate.isPKC = gameManager.IsPKC;



        //地图 出生点
        saveDate.savePlayerPonit = mapManager.savePlayerPiont;
        //地图 传送门
        saveDate.saveStairsPoint = mapManager.saveStairsPiont;
        //地图 Boss位置
        saveDate.saveBossPoint = mapManager.saveBossPoint;
        //地图 地板计数
        saveDate.groundPoint = mapManager.groundPiont;
        //地图 无效
        saveDate.wallFalse = mapManager.wallFalse;
        //地图 无效点
        saveDate.listNullPoint = mapManager.listNullPoint;
        //地图 墙壁坐标
        saveDate.saveWallPoint = mapManager.saveWallPonit;
        //地图 地板坐标
        saveDate.saveGroundPoint = mapManager.saveGroundPiont;
        //地图 背景坐标
        saveDate.saveZDPoint = mapManager.saveZDPiont;
        //地图 门坐标
        saveDate.saveDoorPoint = mapManager.saveDoorPiont;
        //地图 HP药坐标
        saveDate.saveHPItemPoint = mapManager.saveHPItemPiont;
        //地图 MP药坐标
        saveDate.saveMPItemPoint = mapManager.saveMPItemPiont;
        //地图 HMP药坐标
        saveDate.saveHMPItemPoint = mapManager.saveHMPItemPiont;
        //地图 宝箱坐标
        saveDate.saveBoxPoint = mapManager.saveBoxPiont;
        //地图 金钱坐标
        saveDate.saveGoldPoint = mapManager.saveGoldPiont;
        //地图 怪物坐标
        saveDate.saveMansterPoint = mapManager.saveMansterPiont;
        //地图 怪物标志
        saveDate.saveZDOBJPoint = mapManager.saveZDOBJPiont;
        //地图 怪物ID
        saveDate.saveMansterIndx = mapManager.saveMansterIndx;
        //地图 地图大小
        saveDate.mapSize = mapManager.insSize;

        //技能
        saveDate.ND = playerSkill.ND;
        saveDate.PF = playerSkill.PF;
        saveDate.HL = playerSkill.HL;
        saveDate.XY = playerSkill.XY;
        saveDate.WL = playerSkill.WL;
        saveDate.YG = playerSkill.YG;
        saveDate.HLP = playerSkill.HLP;
        saveDate.CS = playerSkill.CS;
        saveDate.DL = playerSkill.DL;
        saveDate.NY = playerSkill.NY;
        saveDate.MZ = playerSkill.MZ;
        saveDate.ML = playerSkill.ML;
        saveDate.XJ = playerSkill.XJ;
        saveDate.intND = playerSkill.intND;
        saveDate.intPF = playerSkill.intPF;
        saveDate.intHL = playerSkill.intHL;
        saveDate.intXY = playerSkill.intXY;
        saveDate.intWL = playerSkill.intWL;
        saveDate.intYG = playerSkill.intYG;
        saveDate.intHLP = playerSkill.intHLP;
        saveDate.intCS = playerSkill.intCS;
        saveDate.intDL = playerSkill.intDL;
        saveDate.intNY = playerSkill.intNY;
        saveDate.intMZ = playerSkill.intMZ;
        saveDate.intML = playerSkill.intML;
        saveDate.intXJ = playerSkill.intXJ;
        saveDate.int耐打BT = playerSkill.int耐打BT;
        saveDate.int破防BT = playerSkill.int破防BT;
        saveDate.int回蓝BT = playerSkill.int回蓝BT;
        saveDate.int幸运BT = playerSkill.int幸运BT;
        saveDate.int亡灵BT = playerSkill.int亡灵BT;
        saveDate.int重生BT = playerSkill.int重生BT;
        saveDate.int药罐BT = playerSkill.int药罐BT;
        saveDate.int厚脸皮BT = playerSkill.int厚脸皮BT;
        saveDate.int打脸BT = playerSkill.int打脸BT;
        saveDate.int碾压BT = playerSkill.int碾压BT;
        saveDate.int瞄准BT = playerSkill.int瞄准BT;
        saveDate.int魔力BT = playerSkill.int魔力BT;
        saveDate.int迅捷BT = playerSkill.int迅捷BT;
        saveDate.isBDSkillStart = playerSkill.isBDSkillStart;

        //人物
        saveDate.scleteerorr = player.scleteerorr;
        saveDate.scletgerorr = player.scletgerorr;
        saveDate.playerName = player.PlayerName;
        saveDate.isPlayerDie = player.IsPlayerDie;
        saveDate.isPKDie = player.IsPKDie;
        saveDate.hp = player.HP;
        // MP is only captured while the player stands right of x = -16; at x = -20, say,
        // saveDate.mp keeps the value from the previous save or from the last load.
        if (player.transform.position.x > -16)
        {
            saveDate.mp = player.MP;
        }
        saveDate.jc_hpMax = player.JC_hpMax;
        saveDate.jc_damage = player.JC_damage;
        saveDate.jc_amor = player.JC_amor;
        saveDate.jc_cirt = player.JC_cirt;
        saveDate.jc_miss = player.JC_miss;
        saveDate.speed = player.Speed;
        saveDate.jc_speedMax = player.JC_speedMax;
        saveDate.exp = player.EXP;
        saveDate.maxEXP = player.MaxEXP;
        saveDate.level = player.Level;
        saveDate.gold = player.Gold;
        saveDate.hpItem = player.HPItem;
        saveDate.mpItem = player.MPItem;
        saveDate.weaponAttribute = player.weaponAttribute;
        saveDate.helmetAttibute = player.helmetAttibute;
        saveDate.handAttibute = player.handAttibute;
        saveDate.eyeAttibute = player.eyeAttibute;
        // The weapon and helmet sprites are also stored separately, in addition to the full
        // attribute objects above.
        saveDate.wpSprite = player.weaponAttribute.equiSprite;
        saveDate.hmSprite = player.helmetAttibute.equiSprite;
        saveDate.moveLR = player.movelr;
        saveDate.boxDes = player.boxDes;
        saveDate.gameRestIndex = player.gameRestIndex;
        saveDate.bag = player.bag;
        // The bag capacity is read from the Bag singleton rather than from the player.
        saveDate.BagCoutMax = Bag.instance.bagCountMax;
        saveDate.mfdcount = player.MfdCounts;
        saveDate.shuxingdian = player.ShuXinDian;
    }
    /// <summary>
    /// Copies saveDate back into the live objects, raising or skipping a few values that a save can
    /// leave at zero or empty. It then picks equipment sprites from the restored levels and runs
    /// one-time data changes keyed by PlayerPrefs. LoadGame calls it only after saveDate has been
    /// filled from a file.
    /// </summary>
    public void SaveDateLoad()
    {
        //地图
        #region MyRegion
        gameManager.isJQ = saveDate.isJQ;
        //地图 第几大关
        gameManager.TotalGameLevel = saveDate.totalGameLevel;
        //地图 大关卡数
        gameManager.gameLevel = saveDate.gameLevel;
        //地图 当前游戏层数
        gameManager.nowLevelMapLayer = saveDate.nowLeveMapLayer;
        //地图 当前最大层数
        gameManager.nowLevelMapMaxLayer = saveDate.nowLeveMapMaxLayer;
        //地图 地图怪物数量
        gameManager.nowLevelMapMansterCount = saveDate.nowLevelMapMansterCount;
        gameManager.resetCountGold = saveDate.resetCountGold;
        gameManager.resetCountAD = saveDate.resetCountAD;
        gameManager.liB = saveDate.liB;
        gameManager.SLMZTLayer = saveDate.SLMZTLayer;
        // A saved tower layer of 0 is raised to 1, so the tower is never restored at layer 0.
        if (saveDate.SLMZTLayer == 0)
        {
            gameManager.SLMZTLayer = 1;
        }
        gameManager.SLMZTBOSSLayer = saveDate.SLMZTBOSSLayer;
        gameManager.IsSLMT = saveDate.isSLMT;
        gameManager.YYLcount = saveDate.YYLcount;
        gameManager.SLMZTLayerOld = saveDate.SLMZTLayerOld;
        gameManager.resetSLMTLayerTime = saveDate.resetSLMTLayerTime;
        gameManager.IsNewPlayer = saveDate.isNewPlayer;
        // The kill-count arrays are taken only when the saved array has more than one entry; with
        // 0 or 1 entries the GameManager keeps its own arrays and maxima.
        if (saveDate.mansterJS.Length>1)
        {
            gameManager.mansterJS = saveDate.mansterJS;
            gameManager.mansterJSMax = saveDate.mansterJSMax;
            
        }
        if (saveDate.mansterBOSSJS.Length > 1)
        {
            gameManager.mansterBOSSJS = saveDate.mansterBOSSJS;
            gameManager.mansterBOSSJSMax = saveDate.mansterBOSSJSMax;
         
        }
        gameManager.ZBksh = saveDate.ZBksh;
        gameManager.isShowText = saveDate.isShowText;
        // An empty saved title array leaves the GameManager's array as it is.
        if (saveDate.ChenHao.Length != 0)
        {
            gameManager.ChenHao = saveDate.ChenHao;
        }
        gameManager.NanD = saveDate.nand;
        gameManager.Fzh = saveDate.fzh;
        gameManager.bkSave = saveDate.bkSave;
        // A failure while assigning the PK data is ignored so the remaining fields still load.
        try
        {
            gameManager.pKData = saveDate.pKData;
        }
        catch
        {

        }
        gameManager.IsPKC = saveDate.isPKC;

        //地图 出生点
        mapManager.savePlayerPiont = saveDate.savePlayerPonit;
        //地图 传送门
        mapManager.saveStairsPiont = saveDate.saveStairsPoint;
        //地图 Boss位置
        mapManager.saveBossPoint = saveDate.saveBossPoint;
        //地图 地板计数
        mapManager.groundPiont = saveDate.groundPoint;
        //地图 无效
        mapManager.wallFalse = saveDate.wallFalse;
        //地图 无效点
        mapManager.listNullPoint = saveDate.listNullPoint;
        //地图 墙壁坐标
        mapManager.saveWallPonit = saveDate.saveWallPoint;
        //地图 地板坐标
        mapManager.saveGroundPiont = saveDate.saveGroundPoint;
        //地图 背景坐标
        mapManager.saveZDPiont = saveDate.saveZDPoint;
        //地图 门坐标
        mapManager.saveDoorPiont = saveDate.saveDoorPoint;
        //地图 HP药坐标
        mapManager.saveHPItemPiont = saveDate.saveHPItemPoint;
        //地图 MP药坐标
        mapManager.saveMPItemPiont = saveDate.saveMPItemPoint;
        //地图 HMP药坐标
        mapManager.saveHMPItemPiont = saveDate.saveHMPItemPoint;
        //地图 宝箱坐标
        mapManager.saveBoxPiont = saveDate.saveBoxPoint;
        //地图 金钱坐标
        mapManager.saveGoldPiont = saveDate.saveGoldPoint;
        //地图 怪物坐标
        mapManager.saveMansterPiont = saveDate.saveMansterPoint;
        //地图 怪物标志
        mapManager.saveZDOBJPiont = saveDate.saveZDOBJPoint;
        //地图 怪物ID
        mapManager.saveMansterIndx = saveDate.saveMansterIndx;
        //地图 地图大小
        mapManager.insSize = saveDate.mapSize;
        // Debug trace of how many ground points came back from the save.
        textDebug.text += "\r\nmap 读取完毕 - " + saveDate.groundPoint.Count;
        //技能
        playerSkill.ND = saveDate.ND;
        playerSkill.PF = saveDate.PF;
        playerSkill.HL = saveDate.HL;
        playerSkill.XY = saveDate.XY;
        playerSkill.WL = saveDate.WL;
        playerSkill.YG = saveDate.YG;
        playerSkill.HLP = saveDate.HLP;
        playerSkill.CS = saveDate.CS;
        playerSkill.DL = saveDate.DL;
        playerSkill.NY = saveDate.NY;
        playerSkill.MZ = saveDate.MZ;
        playerSkill.ML = saveDate.ML;
        playerSkill.XJ = saveDate.XJ;
        playerSkill.intND = saveDate.intND;
        playerSkill.intPF = saveDate.intPF;
        playerSkill.intHL = saveDate.intHL;
        playerSkill.intXY = saveDate.intXY;
        playerSkill.intWL = saveDate.intWL;
        playerSkill.intYG = saveDate.intYG;
        playerSkill.intHLP = saveDate.intHLP;
        playerSkill.intCS = saveDate.intCS;
        playerSkill.intDL = saveDate.intDL;
        playerSkill.intNY = saveDate.intNY;
        playerSkill.intMZ = saveDate.intMZ;
        playerSkill.intML = saveDate.intML;
        playerSkill.intXJ = saveDate.intXJ;
        playerSkill.int耐打BT = saveDate.int耐打BT;
        playerSkill.int破防BT = saveDate.int破防BT;
        playerSkill.int回蓝BT = saveDate.int回蓝BT;
        playerSkill.int幸运BT = saveDate.int幸运BT;
        playerSkill.int亡灵BT = saveDate.int亡灵BT;
        playerSkill.int重生BT = saveDate.int重生BT;
        playerSkill.int药罐BT = saveDate.int药罐BT;
        playerSkill.int厚脸皮BT = saveDate.int厚脸皮BT;
        playerSkill.int打脸BT = saveDate.int打脸BT;
        playerSkill.int碾压BT = saveDate.int碾压BT;
        playerSkill.int瞄准BT = saveDate.int瞄准BT;
        playerSkill.int魔力BT = saveDate.int魔力BT;
        playerSkill.int迅捷BT = saveDate.int迅捷BT;
        playerSkill.isBDSkillStart = saveDate.isBDSkillStart;
        // Runs after all skill flags and levels above are restored, so it works from the loaded
        // values.
        playerSkill.StartSkillBT();
        //人物
        #endregion
        player.weaponAttribute = saveDate.weaponAttribute;
        player.helmetAttibute = saveDate.helmetAttibute;
        player.handAttibute = saveDate.handAttibute;
        player.eyeAttibute = saveDate.eyeAttibute;

        // Each weapon kind 1 to 4 has its own sprite array indexed by equipment level; e.g. kind 2
        // at level 3 takes weaponBowSprite[3]. Any other kind, including 0, leaves the weapon with
        // no sprite.
        if (saveDate.weaponAttribute.SX访问器_装备武器种类 == 1)
        {
            player.weaponAttribute.equiSprite = gameManager.equiGet.weaponSwordSprite[saveDate.weaponAttribute.SX访问器_装备等级];
        }
        else if (saveDate.weaponAttribute.SX访问器_装备武器种类 == 2)
        {
            player.weaponAttribute.equiSprite = gameManager.equiGet.weaponBowSprite[saveDate.weaponAttribute.SX访问器_装备等级];
        }
        else if (saveDate.weaponAttribute.SX访问器_装备武器种类 == 3)
        {
            player.weaponAttribute.equiSprite = gameManager.equiGet.weaponScepterSprite[saveDate.weaponAttribute.SX访问器_装备等级];
        }
        else if (saveDate.weaponAttribute.SX访问器_装备武器种类 == 4)
        {
            player.weaponAttribute.equiSprite = gameManager.equiGet.dunSprite[saveDate.weaponAttribute.SX访问器_装备等级];
        }
        else
        {
            player.weaponAttribute.equiSprite = null;
        }

        
        // Helmet, hand and eye have one sprite array each, indexed by the saved equipment level
        // alone.
        player.helmetAttibute.equiSprite = gameManager.equiGet.helmetSprite[saveDate.helmetAttibute.SX访问器_装备等级];
        player.handAttibute.equiSprite = gameManager.equiGet.handSprite[saveDate.handAttibute.SX访问器_装备等级];
        player.eyeAttibute.equiSprite = gameManager.equiGet.eyeSprite[saveDate.eyeAttibute.SX访问器_装备等级];

        // A positive S_wg value replaces the kind-based weapon sprite with the S_wg array entry at
        // that index.
        if (saveDate.weaponAttribute.S_wg > 0)
        {
            player.weaponAttribute.equiSprite = gameManager.equiGet.S_wg[saveDate.weaponAttribute.S_wg];
        }
        
        player.scleteerorr = saveDate.scleteerorr;
        player.scletgerorr = saveDate.scletgerorr;
        player.PlayerName = saveDate.playerName;
        player.IsPlayerDie = saveDate.isPlayerDie;
        player.JC_hpMax = saveDate.jc_hpMax;
        player.JC_damage = saveDate.jc_damage;
        player.JC_amor = saveDate.jc_amor;
        player.JC_cirt = saveDate.jc_cirt;
        player.JC_miss = saveDate.jc_miss;
        player.JC_speedMax = saveDate.jc_speedMax;
        player.Speed = saveDate.speed;
        player.MP = saveDate.mp;
        player.HP = saveDate.hp;
        player.MaxEXP = saveDate.maxEXP;
        player.EXP = saveDate.exp;
        player.Level = saveDate.level;
        player.HPItem = saveDate.hpItem;
        player.MPItem = saveDate.mpItem;
        player.movelr = saveDate.moveLR;
        player.boxDes = saveDate.boxDes;
        // These quality checks run after every sprite choice above, so an item with quality 0 or
        // below shows NullSprite whatever its kind, level or S_wg.
        if (player.weaponAttribute.SX访问器_装备品质 <= 0)
        {
            player.weaponAttribute.equiSprite = gameManager.player.NullSprite;
        }
        if (player.helmetAttibute.SX访问器_装备品质 <= 0)
        {
            player.helmetAttibute.equiSprite = gameManager.player.NullSprite;
        }
        if (player.handAttibute.SX访问器_装备品质 <= 0)
        {
            player.handAttibute.equiSprite = gameManager.player.NullSprite;
        }
        if (player.eyeAttibute.SX访问器_装备品质 <= 0)
        {
            player.eyeAttibute.equiSprite = gameManager.player.NullSprite;
        }
        player.gameRestIndex = saveDate.gameRestIndex;
        player.Gold = saveDate.gold;
        player.bag = saveDate.bag;
        // Runs once PlayerName has been restored from the save.
        playerNameS.ErrorNameChek();
        // The bag never loads with fewer than 20 slots: a saved 0 or 15 becomes 20, while 35 stays
        // 35.
        if (saveDate.BagCoutMax >= 20)
        {
            Bag.instance.bagCountMax = saveDate.BagCoutMax;
        }
        else
        {
            Bag.instance.bagCountMax = 20;
        }
        //武器 
        if (PlayerPrefs.GetInt("czSkill") <= 0)
        {
            string swxText = player.weaponAttribute.SX访问器_文本.Replace("攻击时", "").Replace("概率", "").Replace("1%-3%MaxHP", "1-3%HP").Replace("全属性 ", "全属性");
            player.weaponAttribute.SX访问器_文本 = swxText;
            string hwText = player.helmetAttibute.SX访问器_文本.Replace("攻击时", "").Replace("概率", "").Replace("1%-3%MaxHP", "1-3%HP").Replace("全属性 ", "全属性");
            player.helmetAttibute.SX访问器_文本 = hwText;
            for (int i = 0; i < player.bag.Count; i++)
            {
                string bagText = player.bag[i].SX访问器_文本.Replace("攻击时", "").Replace("概率", "").Replace("1%-3%MaxHP", "1-3%HP").Replace("全属性 ", "全属性");
                player.bag[i].SX访问器_文本 = bagText;
            }
            PlayerPrefs.SetInt("czSkill", 1);
        }
        // One-time reset that sets every ZBksh entry to 1, overriding the values just loaded from
        // the save, and clears FSTR on the player's ZBSHOW component.
        if (PlayerPrefs.GetInt("zhuangbeichongzhi") <= 0)
        {
            for (int i = 0; i < gameManager.ZBksh.Length; i++)
            {
                gameManager.ZBksh[i] = 1;
            }
            player.GetComponent<ZBSHOW>().FSTR = false;
            PlayerPrefs.SetInt("zhuangbeichongzhi", 1);
        }
        player.MfdCounts = saveDate.mfdcount;
        player.ShuXinDian = saveDate.shuxingdian;
        player.IsPKDie = saveDate.isPKDie;
    }
    /// <summary>
    /// Reads the main save file into saveDate, or the backup if that read throws, and applies it
    /// with SaveDateLoad. It then starts the PK fight or rebuilds the tower or the dungeon floor.
    /// With no main file it returns at once and the scene keeps its starting state.
    /// </summary>
    public void LoadGame()
    {
        if (!File.Exists(Application.persistentDataPath + "/TelnoliaGame.Telnolia"))
        {
            return;
        }
        BinaryFormatter bf = new BinaryFormatter();
        // The binder throws for every type it is asked to resolve, so deserialization only
        // succeeds for a stream that needs no type lookup, such as the single string SaveGame
        // writes; anything else ends in the catch below.
        bf.Binder = new StringOnlyBinder();
        if (File.Exists(Application.persistentDataPath + "/TelnoliaGame.Telnolia"))
        {
            try
            {
                using (FileStream file = File.Open(Application.persistentDataPath + "/TelnoliaGame.Telnolia", FileMode.Open))
                {
                    // FromJsonOverwrite fills the existing SaveDate instead of creating a new one,
                    // so fields missing from the JSON keep their current values.
                    JsonUtility.FromJsonOverwrite((string)bf.Deserialize(file), this.saveDate);
                }
            }
            catch (System.Exception)
            {
                // A save cut off or broken (e.g. by a crash during the autosave) is read from the
                // backup; without one nothing is loaded, as for a new player.
                if (!File.Exists(Application.persistentDataPath + "/TelnoliaGameBK.Telnolia"))
                {
                    return;
                }
                using (FileStream file = File.Open(Application.persistentDataPath + "/TelnoliaGameBK.Telnolia", FileMode.Open))
                {
                    JsonUtility.FromJsonOverwrite((string)bf.Deserialize(file), this.saveDate);
                }
            }
        }
        // Reached after either the main or the backup file was read.
        SaveDateLoad();
        // One-time tower reset gated by the czgtt key; it runs after SaveDateLoad, so it overrides
        // the loaded layers.
        if (PlayerPrefs.GetInt("czgtt") != 1)
        {
            gameManager.SLMZTLayer = 1;
            gameManager.SLMZTLayerOld = 1;
            gameManager.SLMZTBOSSLayer = 1;
            PlayerPrefs.SetInt("czgtt", 1);
        }
        // A saved PK fight is resumed only when its data shows level 10 or more and at least 1 HP,
        // and then the map is not rebuilt. Otherwise loading continues with the tower or the
        // dungeon.
        if (gameManager.IsPKC)
        {
            if (gameManager.pKData.level >= 10 && gameManager.pKData.hp >= 1)
            {

                PKDATARED.instance.StartPK(false);
                return;
            }
        }
        // Tower branch: input on the move panel is blocked while the tower is built and the player
        // is put at (15, 1). The tower root is created at the origin so the monsters, box and item
        // below can be parented to it.
        if (gameManager.IsSLMT)
        {
            GameManager.instance.IsSLMT = true;
            UIManager.instance.movePanel.blocksRaycasts = false;
            UIManager.instance.mainCanvas.animator.Play("UIanimPanel");
            player.transform.position = new Vector3(15, 1, 0);
            GameObject slmgt = Instantiate(BIGMAPshilaimu.instance.SLMGT, new Vector3(0,0,0), Quaternion.identity);
            BIGMAPshilaimu.instance.SLMGTtran = slmgt.transform;
            // Five monsters are placed right to left at x = 13, 12, 11, 10 and 9; the first four
            // get one fixed skill each and the fifth is the boss.
            for (int i = 0; i < 5; i++)
            {
                if (i == 4)
                {
                    GameObject bs = Instantiate(BIGMAPshilaimu.instance.BSSLM, new Vector3(13-i,1,0), Quaternion.identity);
                    bs.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                    // Integer Random.Range excludes its upper bound, so bsr is 0 to 3 and the boss
                    // gets one of four skills scaled by tower layer with integer division. At
                    // layer 37 that is 57 for the first two, 32 for the third and 28 for the HP
                    // skill.
                    int bsr=Random.Range(0, 4);
                    if (bsr == 0)
                    {
                        bs.GetComponent<Manster>().mansterSkill.MSL_NotArmor = 50 + GameManager.instance.SLMZTLayer / 5;
                    }
                    else if (bsr == 1)
                    {
                        bs.GetComponent<Manster>().mansterSkill.MSL_NotMiss = 50 + GameManager.instance.SLMZTLayer / 5;
                    }
                    else if (bsr == 2)
                    {
                        bs.GetComponent<Manster>().mansterSkill.MSL_NotSkill = 25 + GameManager.instance.SLMZTLayer / 5;
                    }
                    else if (bsr == 3)
                    {
                        bs.GetComponent<Manster>().mansterSkill.MSL_AddHP = 25 + GameManager.instance.SLMZTLayer /10;
                    }
                }
                else
                {
                    GameObject slms = Instantiate(BIGMAPshilaimu.instance.SLM, new Vector3(13 - i, 1, 0), Quaternion.identity);
                    slms.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                    // Normal tower monsters get fixed values that do not depend on the layer.
                    if (i == 0)
                    {
                        slms.GetComponent<Manster>().mansterSkill.MSL_NotArmor = 50;
                    }
                    else if (i == 1)
                    {
                        slms.GetComponent<Manster>().mansterSkill.MSL_NotMiss = 50;
                    }
                    else if (i == 2)
                    {
                        slms.GetComponent<Manster>().mansterSkill.MSL_NotSkill = 50;
                    }
                    else if (i == 3)
                    {
                        slms.GetComponent<Manster>().mansterSkill.MSL_AddHP = 25;
                    }
                }
            }
            // A box is spawned only when the counter is 0 or below, and the counter is then set to
            // 3 to 9. Otherwise no box appears and 3 to 9 is added to the counter.
            if (BIGMAPshilaimu.instance.boxCount <= 0)
            {
                GameObject bx = Instantiate(BIGMAPshilaimu.instance.SLMbox, new Vector3(7, 1, 0), Quaternion.identity);
                bx.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                BIGMAPshilaimu.instance.boxCount = Random.Range(3,10);
            }
            else
            {
                BIGMAPshilaimu.instance.boxCount+=Random.Range(3, 10);
            }
            
            // items[4] is placed at x = 8, between the box at 7 and the monsters that start at 9.
            GameObject qz= Instantiate(MapManager.instance.items[4], new Vector3(8, 1, 0), Quaternion.identity);
            qz.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
            UIManager.instance.movePanel.blocksRaycasts = true;


            // Returning here skips the dungeon rebuild below.
            return;
        }
        else
        {
            // A layer of -1 means no dungeon floor is restored: the level index becomes 0 and the
            // player is moved to (-1, -200), far below the map.
            if (gameManager.nowLevelMapLayer == -1)
            {
                GameManager.instance.gameLevel = 0;
                player.transform.position = new Vector3(-1, -200, 0);
                return;
            }
            // The stairs are parked at (-5, -1) and moved to their saved point after the floor is
            // rebuilt.
            mapManager.stairs.transform.position = new Vector3(-5, -1, 0);
            // Tagged objects are collected before anything new is instantiated, so the loops below
            // remove only what the scene held before loading; Destroy takes effect at the end of
            // the frame.
            GameObject[] oldGround = GameObject.FindGameObjectsWithTag("ground");
            GameObject[] oldWall = GameObject.FindGameObjectsWithTag("wall");
            GameObject[] oldDoor = GameObject.FindGameObjectsWithTag("door");
            GameObject[] oldManster = GameObject.FindGameObjectsWithTag("manster");
            GameObject[] oldWallZD = GameObject.FindGameObjectsWithTag("wallZD");

            // Only one object tagged Box is removed here.
            Destroy(GameObject.FindGameObjectWithTag("Box"));

            for (int i = 0; i < oldWall.Length; i++)
            {
                Destroy(oldWall[i].gameObject);
            }
            for (int i = 0; i < oldGround.Length; i++)
            {
                Destroy(oldGround[i].gameObject);
            }
            for (int i = 0; i < oldDoor.Length; i++)
            {
                Destroy(oldDoor[i].gameObject);
            }
            // Monsters with GameMode 9 or mansterIndx -1 are kept; all other tagged monsters are
            // removed.
            for (int i = 0; i < oldManster.Length; i++)
            {
                if (oldManster[i].GetComponent<Manster>().GameMode != 9)
                {
                    if (oldManster[i].GetComponent<Manster>().mansterIndx != -1)
                    {
                        Destroy(oldManster[i].gameObject);
                    }
                }

            }
            for (int i = 0; i < oldWallZD.Length; i++)
            {
                Destroy(oldWallZD[i].gameObject);
            }


            // Walls use the prefab for the current gameLevel. If an instantiation throws, the map
            // is generated anew through InsMap(false); the catch sits inside the loop, so InsMap
            // runs once for each point that fails.
            for (int i = 0; i < mapManager.saveWallPonit.Count; i++)
            {
                try
                {
                    GameObject.Instantiate(mapManager.wall[gameManager.gameLevel], mapManager.saveWallPonit[i], Quaternion.identity);

                }
                catch
                {
                    MapManager.instance.InsMap(false);
                    print("地图读档出错,重新加载");
                }
            }
            for (int i = 0; i < mapManager.saveGroundPiont.Count; i++)
            {
                // Ground tiles get a rotation from RandomRot, so their rotation is not taken from
                // the save.
                GameObject.Instantiate(mapManager.ground[gameManager.gameLevel], mapManager.saveGroundPiont[i], Quaternion.Euler(0, 0, mapManager.RandomRot()));
            }
            for (int i = 0; i < mapManager.saveDoorPiont.Count; i++)
            {
                GameObject.Instantiate(mapManager.door[gameManager.gameLevel], mapManager.saveDoorPiont[i], Quaternion.identity);
            }
            for (int i = 0; i < mapManager.saveZDPiont.Count; i++)
            {
                GameObject.Instantiate(mapManager.wallZD, mapManager.saveZDPiont[i], Quaternion.identity);
            }

            player.transform.position = mapManager.savePlayerPiont;
            // The saved positions are applied only when exactly four were stored, and entry i of
            // the saveZDOBJ array takes point i.
            if (mapManager.saveZDOBJPiont.Count == 4)
            {
                for (int i = 0; i < mapManager.saveZDOBJ.Length; i++)
                {
                    mapManager.saveZDOBJ[i].transform.position = mapManager.saveZDOBJPiont[i];
                }
            }

            mapManager.stairs.transform.position = mapManager.saveStairsPiont;






            // Each saved point list spawns the items prefab at a fixed index, 0 for gold through 3
            // for the HMP points, so the prefab order in items must follow that order.
            for (int i = 0; i < mapManager.saveGoldPiont.Count; i++)
            {
                GameObject.Instantiate(mapManager.items[0], mapManager.saveGoldPiont[i], Quaternion.identity);
            }
            for (int i = 0; i < mapManager.saveHPItemPiont.Count; i++)
            {
                GameObject.Instantiate(mapManager.items[1], mapManager.saveHPItemPiont[i], Quaternion.identity);
            }
            for (int i = 0; i < mapManager.saveMPItemPiont.Count; i++)
            {
                GameObject.Instantiate(mapManager.items[2], mapManager.saveMPItemPiont[i], Quaternion.identity);
            }
            for (int i = 0; i < mapManager.saveHMPItemPiont.Count; i++)
            {
                GameObject.Instantiate(mapManager.items[3], mapManager.saveHMPItemPiont[i], Quaternion.identity);
            }
            for (int i = 0; i < mapManager.saveBoxPiont.Count; i++)
            {
                GameObject.Instantiate(mapManager.box, mapManager.saveBoxPiont[i], Quaternion.identity);
            }
            // Monster points and indices are parallel lists: saveMansterIndx[i] picks the prefab
            // from saveInsManster for saveMansterPiont[i], so both lists need the same length and
            // order.
            for (int i = 0; i < mapManager.saveMansterPiont.Count; i++)
            {
                GameObject.Instantiate(mapManager.saveInsManster[mapManager.saveMansterIndx[i]], mapManager.saveMansterPiont[i], Quaternion.identity);
            }
            for (int i = 0; i < mapManager.saveBossPoint.Count; i++)
            {
                // Bosses use the prefab for the current gameLevel.
                GameObject.Instantiate(mapManager.boss[GameManager.instance.gameLevel], mapManager.saveBossPoint[i], Quaternion.identity);
            }


            // The end-check object is placed at (-1, -1), and input is unblocked once the floor is
            // complete.
            GameObject.Instantiate(mapManager.chekenEndOBJ, new Vector3(-1, -1, 0), Quaternion.identity);
            UIManager.instance.movePanel.blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Sets the GameManager, Player and MapManager references that LoadGame needs; the other
    /// references must already be assigned on the component. The PlayerPrefs-gated resets run after
    /// loading, so they override loaded values, but the tower branch of LoadGame has already used
    /// the old layer for the boss.
    /// </summary>
    private void Start()
    {
        gameManager = GameManager.instance;
        player = gameManager.player;
        mapManager = MapManager.instance;
        LoadGame();
        // The stat reset waits 2.5 seconds through Invoke before XD runs.
        if (PlayerPrefs.GetInt("XiDianChongZhi3") <= 0)
        {
            Invoke("XD", 2.5f);
        }
        if (PlayerPrefs.GetInt("chongzhitazuigao") <= 0)
        {
            gameManager.SLMZTLayerOld = 1;
            PlayerPrefs.SetInt("chongzhitazuigao", 1);
        }
        // This key is separate from the one above: the first resets only the highest tower layer,
        // this one also resets the current and boss layers.
        if (PlayerPrefs.GetInt("chongzhitazuigao2") <= 0)
        {
            gameManager.SLMZTLayerOld = 1;
            gameManager.SLMZTLayer = 1;
            gameManager.SLMZTBOSSLayer = 1;
            PlayerPrefs.SetInt("chongzhitazuigao2", 1);
        }
    }

    /// <summary>
    /// Counts down to the next autosave and adds frame time to bkSave. Because bkSave is stored in
    /// the save, the backup interval keeps counting across sessions. After the first save at about
    /// 2 seconds, the main file is written about once a second.
    /// </summary>
    private void Update()
    {
        autoSaveGameTime -= Time.deltaTime;
        gameManager.bkSave += Time.deltaTime;
        if (autoSaveGameTime <0)
        {
            autoSaveGameTime = 1;
            SaveGame();
            // Past 10800 seconds the backup is written and the counter reset. The backup's own
            // snapshot still holds the value above 10800, so a game restored from the backup
            // writes a new backup on its first autosave.
            if (gameManager.bkSave > 10800)
            {
                SaveGameBK();
                gameManager.bkSave = 0;
            }

        }
        
    }
    /// <summary>
    /// Resets base stats and gives back one attribute point per level, so level 12 gets 12 points,
    /// then opens the level-up UI. At level 0 it returns without setting the key, so the reset is
    /// tried again on a later start.
    /// </summary>
    private void XD()
    {
        if (PlayerPrefs.GetInt("XiDianChongZhi3") <= 0)
        {
            if (player.Level == 0)
            {
                return;
            }
            player.JC_amor = 1;
            player.JC_damage = 2;
            player.JC_hpMax = 100;
            player.ShuXinDian = (int)player.Level;
            uIManager.sxDianText.text = player.ShuXinDian.ToString();
            uIManager.ShowUpLevelUI(true);
            PlayerPrefs.SetInt("XiDianChongZhi3", 1);
        }
    }

    /// <summary>
    /// Binder used by LoadGame to refuse every type lookup in the save stream.
    /// </summary>
    private sealed class StringOnlyBinder : System.Runtime.Serialization.SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            throw new System.Runtime.Serialization.SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
