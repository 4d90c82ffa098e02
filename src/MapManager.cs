/*
 * Builds and removes the tile grid for each map layer and records where every piece was placed.
 * InsMap first calls DesMap, which destroys the previous layer's tagged objects and empties the
 * position lists. It then does one of three things: builds the fixed boss room, resets the run
 * back to the start, or generates a random maze. In the maze, odd rows become ground strips
 * between wall rows, and random walls are dropped into the strips only where they keep clear of
 * the walls in the row above. OUTPB sends one of several randomly chosen server requests when the
 * player enters its trigger.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物技能重置表
/// </summary>
[System.Serializable]
public class MansterSkillData
{
    /// <summary>
    /// Plain data with no logic; the attribute above lets Unity serialize these fields.
    /// </summary>
    public float MSL_NotArmor; public float MSL_NotMiss; public float MSL_NotSkill;
    public float MSL_AddHP; public float MSL_AddAttack; //多次动画1.增加怪物生命2.增加怪物攻击力3.怪物随机增加无敌状态
    public float MSL_SowdSkill;
}

/// <summary>
/// Serializable so Unity can store and edit these plain fields; there are no methods, so other code
/// reads and writes the fields directly.
/// </summary>
[System.Serializable]
public class PKData
{
    public string pkName;
    public float wqDamage;
    public float hp,mp,hpMax,mpMax,damage,amor,cirt,miss,speed,speedMax,level,hit;
    public float skillLM,skillPZ,skillHL;
    public float noArmor, noMiss, xixue;//穿透 无视回避 吸血
    public float remTakeDamage, addcirtDamage, remTakeCirtDamage, zzDamage;//无视部分伤害 暴击增伤 无视部分暴击伤害 最终伤害增加
    public int attackOnlyPlayerCount, mfdCounts;//只能被玩家攻击次数 免费的次数
    public bool dunFan;//是否启用盾反
    public int ZBpz,ZBpz1,ZBpz2,ZBpz3; public int ZBdj,ZBdj1,ZBdj2,ZBdj3;
    public int wqzl;
    public int jifen, wg;//积分 误杀
    public float shotOBJRot, shotDamage;
}

public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Counted during InsMap: one per ground-row rollover and one per accepted random wall that is
    /// not near either end of its row; DesMap sets it back to 0.
    /// </summary>
    public int cousDoor;
    public static MapManager instance;
    /// <summary>
    /// Width and height in cells of the last random grid, written by InsMap.
    /// </summary>
    public Vector2 insSize;
    public int xCount, yCount;
    /// <summary>
    /// Each Vector2 is a (min, max) pair passed to the int Random.Range after casting, so the max
    /// itself is never rolled.
    /// </summary>
    [Header("更改下方地图随机初始大小第一关")]
    public Vector2 xSize;
    public Vector2 ySize;
    /// <summary>
    /// These arrays are indexed by GameManager.instance.gameLevel, so wall, ground, door and boss
    /// need an entry for every level that reaches this code.
    /// </summary>
    [Header("更改下方地图关卡图片预制体")]
    public GameObject[] wall;
    public GameObject[] ground;
    public GameObject[] groundLast;
    public GameObject[] door;
    public GameObject box;
    public GameObject box2;
    public GameObject[] items;
    public GameObject wallZD;
    public GameObject[] boss;
    public List<Vector2> saveBossPoint;
    public MansterObj[] mansterPrf;
    [Space(13f)]
    [Header("-----------------")]
    public GameObject stairs;
    public GameObject doorCheken;
    public GameObject chekenEndOBJ;
    [Space(13f)]
    [Header("-----------------")]
    public List<Vector2> groundPiont;
    /// <summary>
    /// list1 collects walls dropped into the current ground row, and list2 holds the previous row's
    /// walls.
    /// </summary>
    public List<Vector2> list1;
    public List<Vector2> list2;
    public List<Vector2> allPiont;
    public List<Vector2> playerPiont;
    /// <summary>
    /// Cells that are not ground: the end cells of ground rows and every wall or forced wall placed
    /// inside a row.
    /// </summary>
    public List<Vector2> listNullPoint;
    public List<GameObject> wallFalse;
    public Vector2 savePlayerPiont;
    public Vector2 saveStairsPiont;
    public List<Vector2> saveWallPonit;
    public List<Vector2> saveGroundPiont;
    public List<Vector2> saveZDPiont;
    public List<Vector2> saveDoorPiont;
    public List<Vector2> saveHPItemPiont;
    public List<Vector2> saveMPItemPiont;
    public List<Vector2> saveHMPItemPiont;
    public List<Vector2> saveBoxPiont;
    public List<Vector2> saveGoldPiont;
    public List<Vector2> saveMansterPiont;
    public List<Vector2> saveZDOBJPiont;
    public List<int> saveMansterIndx;
    public GameObject[] saveInsManster;
    public GameObject[] saveZDOBJ;
    public GameObject PKCOBJ;
    public GameObject PKplayerOBJ;
    /// <summary>
    /// The most recently spawned ground tile; InsMap turns it back into a wall when a random wall
    /// lands at x 2.
    /// </summary>
    private GameObject tempDes;
    /// <summary>
    /// Keeps the first MapManager as instance; a later one destroys this component, not its
    /// GameObject, and stops.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(this);
            return;
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Resets per-layer state: moves the stairs and player away from the grid area, optionally
    /// advances the layer counter, destroys objects with the map tags and empties the position
    /// lists so InsMap starts from nothing.
    /// </summary>
    public void DesMap(bool _bools)
    {
        cousDoor = 0;
        stairs.transform.position = new Vector3(-5f, -1f, 0f);
        GameManager.instance.nowLevelMapMansterCount = 0;
        GameManager.instance.player.playerTriggerTagENUM = Player.PlayerTriggerTagENUM.空;
        // InsMap calls this first, so passing true here makes InsMap's layer checks see the next
        // layer number.
        if (_bools)
        {
            GameManager.instance.nowLevelMapLayer++;
        }
        if (UIManager.instance.mainCanvas != null)
        {
            UIManager.instance.mainCanvas.animator.Play("UIanimPanel");
        }
        GameManager.instance.player.transform.position = new Vector3(-2f, -2f, 0f);
        GameObject[] oldGround = GameObject.FindGameObjectsWithTag("ground");
        GameObject[] oldwall = GameObject.FindGameObjectsWithTag("wall");
        GameObject[] oldDoor = GameObject.FindGameObjectsWithTag("door");
        GameObject[] oldManster = GameObject.FindGameObjectsWithTag("manster");
        GameObject[] oldWallZD = GameObject.FindGameObjectsWithTag("wallZD");
        GameObject[] oldboxzt = GameObject.FindGameObjectsWithTag("xiangzi");
        // Only one Box-tagged object is looked up, so at most one is removed per call.
        Destroy(GameObject.FindGameObjectWithTag("Box"));
        for (int i = 0; i < oldwall.Length; i++)
        {
            Destroy(oldwall[i]);
        }
        for (int i = 0; i < oldGround.Length; i++)
        {
            Destroy(oldGround[i]);
        }
        for (int i = 0; i < oldDoor.Length; i++)
        {
            Destroy(oldDoor[i]);
        }
        for (int i = 0; i < oldManster.Length; i++)
        {
            // Monsters with GameMode 9 or mansterIndx -1 survive the layer change; all others are
            // destroyed.
            if (oldManster[i].GetComponent<Manster>().GameMode != 9 && oldManster[i].GetComponent<Manster>().mansterIndx != -1)
            {
                Destroy(oldManster[i]);
            }
        }
        for (int i = 0; i < oldWallZD.Length; i++)
        {
            Destroy(oldWallZD[i]);
        }
        for (int i = 0; i < oldboxzt.Length; i++)
        {
            Destroy(oldboxzt[i]);
        }
        // list2 is not cleared here; InsMap clears it at the first row rollover before reading it.
        groundPiont.Clear();
        list1.Clear();
        allPiont.Clear();
        playerPiont.Clear();
        listNullPoint.Clear();
        wallFalse.Clear();
        saveGroundPiont.Clear();
        saveZDPiont.Clear();
        saveDoorPiont.Clear();
        saveHPItemPiont.Clear();
        saveMPItemPiont.Clear();
        saveHMPItemPiont.Clear();
        saveGoldPiont.Clear();
        saveMansterPiont.Clear();
        saveMansterIndx.Clear();
        saveWallPonit.Clear();
        saveBoxPiont.Clear();
        saveZDOBJPiont.Clear();
        saveBossPoint.Clear();
        // Destroys the object behind BIGMAPshilaimu's SLMGTtran when it is set.
        if (!(BIGMAPshilaimu.instance.SLMGTtran == null))
        {
            Destroy(BIGMAPshilaimu.instance.SLMGTtran.gameObject);
        }
    }

    /// <summary>
    /// movePanel raycasts are blocked first; in this method only the boss and reset branches turn
    /// them back on.
    /// </summary>
    public void InsMap(bool _bool)
    {
        UIManager.instance.movePanel.blocksRaycasts = false;
        DesMap(_bool);
        GameManager.instance.player.ZheDangLR(0);
        GameManager.instance.player.ZheDangLR(3);
        // Checked after DesMap has run, so at layer 2 of max 3, InsMap(true) moves to layer 3 and
        // builds the boss room.
        if (GameManager.instance.nowLevelMapLayer == GameManager.instance.nowLevelMapMaxLayer)
        {
            InsBossMap();
            return;
        }

        // Past the last layer the run state is reset and the player is sent to y -200 below the
        // current level's levelOBJ; that x is read before gameLevel is set to 0, so this order
        // must stay.
        if (GameManager.instance.nowLevelMapLayer > GameManager.instance.nowLevelMapMaxLayer)
        {
            GameManager.instance.NanD = 0;
            GameManager.instance.player.MfdCounts = 0;
            GameManager.instance.nowLevelMapLayer = -1;
            GameManager.instance.nowLevelMapMaxLayer = 0;
            GameManager.instance.player.transform.position = new Vector3(GameManager.instance.levelOBJ[GameManager.instance.gameLevel].transform.position.x, -200f, 0f);
            GameManager.instance.gameLevel = 0;
            UIManager.instance.movePanel.blocksRaycasts = true;
            MapManager.instance.savePlayerPiont = GameManager.instance.player.transform.position;
            return;
        }
        // Width roll: for gameLevel 2 and xSize (10, 20) the int Random.Range gives 10 + 2/3 = 10
        // up to 21. From level 4 the upper end grows by a further 19, and the result is capped at
        // 50 below.
        if (GameManager.instance.gameLevel >= 4)
        {
            xCount = Random.Range((int)(xSize.x + GameManager.instance.gameLevel / 2), (int)xSize.y + GameManager.instance.gameLevel + 19);
        }
        else
        {
            xCount = Random.Range((int)(xSize.x + GameManager.instance.gameLevel / 3), (int)xSize.y + GameManager.instance.gameLevel);
        }



        yCount = Random.Range((int)ySize.x, (int)ySize.y);
        if (xCount > 50)
        {
            xCount = 50;
        }
        // Forces an odd height so rows alternate wall and ground. For example 8 becomes 7, giving
        // ground rows 1, 3 and 5 between wall rows 0, 2, 4 and 6.
        if (yCount % 2 != 1)
        {
            yCount--;
        }
        insSize = new Vector2(xCount, yCount);
        for (int i = 0; i < yCount; i++)
        {
            for (int j = 0; j < xCount; j++)
            {
                // Ground candidates are the odd rows without their first and last column; every
                // other cell gets a wall with a random vertical jitter of up to 0.08.
                if (i % 2 == 1 && xCount - 1 > j && j > 0 && yCount - 1 > i)//地面
                {
                    groundPiont.Add(new Vector2(j, i));
                }
                else//墙壁
                {
                    GameObject ws = Instantiate(wall[GameManager.instance.gameLevel], new Vector2(j, Random.Range(i - 0.08f, i + 0.08f)), Quaternion.Euler(0f, 0f, 0f));
                    ws.transform.SetParent(this.transform);
                    saveWallPonit.Add(ws.transform.position);
                }
                // The end cells of each ground row are walls and are also recorded in
                // listNullPoint.
                if (i % 2 == 1 && j == 0 || i % 2 == 1 && j == xCount - 1)//左右墙壁
                {
                    listNullPoint.Add(new Vector2(j, i));
                }
            }
        }
        // count measures cells since the last wall try, and starting at 2 delays the first one.
        // column is the position within the row, row is 1-based, farWalls counts previous-row
        // walls far enough away, and wallNextCell forces the following cell to be a wall.
        int count = 2;
        int column = 0;
        int row = 1;
        int farWalls = 0;
        bool wallNextCell = false;
        for (int i = 0; i < groundPiont.Count; i++)
        {
            count++;
            column++;
            // A row holds xCount - 2 cells, so the rollover fires on a row's last cell, which is
            // then handled as column 0 of the new row. list1 moves into list2 so the next row
            // checks against the walls just placed.
            if (column == xCount - 2)
            {
                cousDoor++;
                column = 0;
                row++;
                list2.Clear();
                for (int j = 0; j < list1.Count; j++)
                {
                    list2.Add(list1[j]);
                }
                list1.Clear();

            }
            // A wall is tried on about half the cells once count exceeds 5 or 6 (Random.Range(5,
            // 7) yields only those), so at least six cells after the previous try.
            if (Random.value > 0.5f && count > Random.Range(5, 7))
            {
                // In the first row a tried wall is always accepted.
                if (row == 1)
                {
                    list1.Add(groundPiont[i]);
                    listNullPoint.Add(groundPiont[i]);
                    Instantiate(wall[GameManager.instance.gameLevel], groundPiont[i], Quaternion.identity);
                    saveWallPonit.Add(groundPiont[i]);
                    // A wall at x = xCount - 3 also makes the row's last cell a wall through
                    // wallNextCell; otherwise that cell would be a one-cell pocket between this
                    // wall and the border wall.
                    if (groundPiont[i].x == xCount - 3)
                    {
                        wallNextCell = true;
                    }
                }
                // count restarts even when a later-row wall is rejected below.
                count = 0;
                if (row == 1)
                {
                    if (column >= xCount - 3)
                    {
                        continue;
                    }

                    cousDoor++;
                    continue;
                }
                else
                {
                    // Later rows accept the wall only if every previous-row wall is more than 2
                    // columns away; an empty list2 passes because 0 equals 0. Example: previous
                    // walls at x 4 and 9 with column 7 give distances 3 and 2, so farWalls is 1 of
                    // 2 and the wall is skipped.
                    for (int j = 0; j < list2.Count; j++)
                    {
                        if (Mathf.Abs(list2[j].x - column) > 2)
                        {
                            farWalls++;
                        }
                    }
                    if (farWalls == list2.Count)
                    {
                        farWalls = 0;
                        list1.Add(groundPiont[i]);
                        listNullPoint.Add(groundPiont[i]);
                        Instantiate(wall[GameManager.instance.gameLevel], groundPiont[i], Quaternion.identity);
                        saveWallPonit.Add(groundPiont[i]);
                        if (groundPiont[i].x == xCount - 3)
                        {
                            wallNextCell = true;
                        }
                        // A wall at x 2 also turns the tile to its left, the last ground tile
                        // spawned, into a wall and removes it from saveGroundPiont.
                        if (groundPiont[i].x == 2)
                        {
                            saveGroundPiont.Remove(tempDes.transform.position);
                            Instantiate(wall[GameManager.instance.gameLevel], tempDes.transform.position, Quaternion.identity);
                            saveWallPonit.Add(tempDes.transform.position);
                            listNullPoint.Add(tempDes.transform.position);
                            Destroy(tempDes);
                        }
                        // Walls within two cells of either end of the row do not add to cousDoor.
                        if (column >= xCount - 3 || column <= 2)
                        {
                            continue;
                        }

                        cousDoor++;
                        continue;
                    }
                    else
                    {
                        farWalls = 0;
                    }
                }
            }
            if (wallNextCell)
            {
                wallNextCell = false;
                listNullPoint.Add(groundPiont[i]);
                Instantiate(wall[GameManager.instance.gameLevel], groundPiont[i], Quaternion.identity);
                saveWallPonit.Add(groundPiont[i]);
                continue;
            }
            // Ground tiles get a random quarter-turn rotation and become the new tempDes.
            GameObject gr = Instantiate(ground[GameManager.instance.gameLevel], groundPiont[i], Quaternion.Euler(0f, 0f, RandomRot()));
            tempDes = gr;
            saveGroundPiont.Add(new Vector2(gr.transform.position.x, gr.transform.position.y));
            gr.transform.SetParent(this.transform);
        }

        // Strips every non-ground cell from groundPiont. The i-- re-checks the index that the
        // removal shifted a new item into, so groundPiont ends up holding exactly the cells that
        // got ground tiles.
        for (int i = 0; i < groundPiont.Count; i++)
        {
            for (int j = 0; j < listNullPoint.Count; j++)
            {
                if (listNullPoint[j] == groundPiont[i])
                {
                    groundPiont.Remove(listNullPoint[j]);
                    i--;
                    break;
                }
            }
        }
        // One doorCheken is spawned at the origin per random map.
        GameObject door = Instantiate(doorCheken, new Vector3(0, 0, 0), Quaternion.identity);
        door.transform.SetParent(this.transform);
    }


    /// <summary>
    /// Random.Range(1, 4) with int arguments returns 1, 2 or 3, so the result is 90, 180 or 270
    /// degrees with equal odds.
    /// </summary>
    public float RandomRot()
    {
        float rot = Random.Range(1, 4);
        if (rot == 1)
        {
            return 90f;
        }
        else if (rot == 2)
        {
            return 180f;
        }
        else if (rot == 3)
        {
            return 270f;
        }
        return 0;
    }

    /// <summary>
    /// Builds the fixed 9 by 5 boss room. Walls fill the border, all of row 2 and cells 1 to 3 of
    /// row 3. Row 1 is ground from x 1 to 7, with the boss at (4, 1) and the stairs at (7, 1), and
    /// row 3 has ground from x 4 to 7. The door at (5, 2) and the box at (3, 3) sit on cells that
    /// also got a wall, and the player starts at (1, 1).
    /// </summary>
    private void InsBossMap()
    {
        GameManager.instance.player.transform.position = new Vector3(1f, 1f, 0f);
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (j == 0 || j == 8 || i == 0 || i == 4 || i == 2 || j == 1 && i == 3 || j == 2 && i == 3 || j == 3 && i == 3)
                {
                    GameObject ws = Instantiate(wall[GameManager.instance.gameLevel], new Vector3(j, i, 0f), Quaternion.identity);
                    ws.transform.SetParent(this.transform);
                    saveWallPonit.Add(ws.transform.position);
                }
                if (i == 1 && j != 0)
                {
                    if (j != 8)
                    {
                        GameObject gr = Instantiate(ground[GameManager.instance.gameLevel], new Vector3(j, i, 0f), Quaternion.identity);
                        gr.transform.SetParent(this.transform);
                        saveGroundPiont.Add(gr.transform.position);
                    }
                    if (j == 4)
                    {
                        GameObject bx = Instantiate(boss[GameManager.instance.gameLevel], new Vector3(j, i, 0f), Quaternion.identity);
                        bx.transform.SetParent(this.transform);
                        saveBossPoint.Add(bx.transform.position);
                    }
                    if (j == 7)
                    {
                        stairs.transform.position = new Vector3(j, i, 0f);
                        saveStairsPiont = stairs.transform.position;
                    }
                }
                if (i == 2 && j == 5)
                {
                    GameObject dr = Instantiate(door[GameManager.instance.gameLevel], new Vector3(j, i, 0f), Quaternion.identity);
                    dr.transform.SetParent(this.transform);
                    saveDoorPiont.Add(dr.transform.position);
                }
                if ((i == 3 && j > 3 && j != 8))
                {
                    GameObject gr = Instantiate(ground[GameManager.instance.gameLevel], new Vector3(j, i, 0f), Quaternion.identity);
                    gr.transform.SetParent(this.transform);
                    saveGroundPiont.Add(gr.transform.position);
                    if (j == 4)
                    {
                        GameObject bx = Instantiate(box, new Vector3(j - 1, i, 0f), Quaternion.identity);
                        bx.transform.SetParent(this.transform);
                        saveBoxPiont.Add(bx.transform.position);
                        continue;
                    }
                }
            }
        }
        // Re-enables the move panel that InsMap blocked.
        UIManager.instance.movePanel.blocksRaycasts = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Space rebuilds the map one layer further, the same as InsMap(true); M sets
        // resetCountGold to 1.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            InsMap(true);
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            GameManager.instance.resetCountGold = 1;
        }
    }
}

/// <summary>
/// Wrapper holding one prefab array, so mansterPrf can act as an array of arrays, which Unity's
/// serializer does not store directly.
/// </summary>
[System.Serializable]
public class MansterObj
{
    public GameObject[] levelMasterPrf;
}

/// <summary>
/// On contact with the Player tag, sends one of three server requests picked at random, with the
/// set depending on gameLevel.
/// </summary>
public class OUTPB : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            int ints = 1;
            // Below gameLevel 29, a 35% roll makes ints 1 to 3, otherwise 1 or 2 because the int
            // upper bound is exclusive. So 3 comes up about 0.35 / 3 ≈ 11.7% of the time, and 1
            // and 2 about 44% each.
            if (GameManager.instance.gameLevel < 29)
            {
                if (UnityEngine.Random.Range(0, 100.0f) < 35)
                {
                    ints = UnityEngine.Random.Range(1, 4);
                }
                else
                {
                    ints = UnityEngine.Random.Range(1, 3);
                }
                if (ints == 1)
                {
                    Key.instance.SeverPPB("CPB2|" + GameManager.instance.player.PlayerName + "|1", this.gameObject, true);
                }
                else if (ints == 2)
                {
                    Key.instance.SeverPPB2("CPB2|" + GameManager.instance.player.PlayerName + "|2", this.gameObject, true);
                }
                else if (ints == 3)
                {
                    Key.instance.SeverPPB3("CPB2|" + GameManager.instance.player.PlayerName + "|3", this.gameObject, true);
                }
            }
            else
            {
                // From gameLevel 29 the same roll chooses between the requests ending in 3, 4 and
                // 5, with the same odds.
                if (UnityEngine.Random.Range(0, 100.0f) < 35)
                {
                    ints = UnityEngine.Random.Range(1, 4);
                }
                else
                {
                    ints = UnityEngine.Random.Range(1, 3);
                }
                if (ints == 1)
                {
                    Key.instance.SeverPPB3("CPB2|" + GameManager.instance.player.PlayerName + "|3", this.gameObject, true);
                }
                else if (ints == 2)
                {
                    Key.instance.SeverPPB4("CPB2|" + GameManager.instance.player.PlayerName + "|4", this.gameObject, true);
                }
                else if (ints == 3)
                {
                    Key.instance.SeverPPB5("CPB2|" + GameManager.instance.player.PlayerName + "|5", this.gameObject, true);
                }
            }
        }
    }
}
