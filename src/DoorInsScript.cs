/*
 * Places doors between ground rows of a generated map by moving its own transform across a grid
 * and probing with 2D raycasts. The same pass also collects the ground positions used for the
 * player spawn, the stairs, monsters and items. All bookkeeping lives in MapManager.instance lists
 * such as allPiont, playerPiont and listNullPoint; the scan fills them and each later step
 * consumes points by removing them. The order is scan, spawn, removal of cells next to doors,
 * stairs, blank filling, door check, monsters, then items, and each step relies on the ones before
 * it. Start runs the whole pass once, and the object destroys itself at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorInsScript : MonoBehaviour {
    /// <summary>
    /// Grid size copied from MapManager in Start; x bounds the column sweep and y bounds the row
    /// sweep and the top-row checks.
    /// </summary>
    Vector2 insSize;
    /// <summary>
    /// Door candidates in the current unbroken stretch of a row; emptied each time a door is placed
    /// from them.
    /// </summary>
    public List<Vector2> insDoorPiont;
    /// <summary>
    /// Cells directly below and above each placed door, removed later from the spawn and ground
    /// pools so nothing is placed on a door's cell.
    /// </summary>
    public List<Vector2> tempDoorPoint;
    /// <summary>
    /// Mask for the one-cell ground probes above and below the scanner.
    /// </summary>
    public LayerMask layerMask;
    /// <summary>
    /// Mask for the two-cell probe that detects a door already sitting below.
    /// </summary>
    public LayerMask doorMask;
    /// <summary>
    /// Doors placed in the current row only; cleared at the start of every row.
    /// </summary>
    public List<GameObject> desDoors;
    /// <summary>
    /// Positions of all surviving doors, used by the stairs-side checks and the final door check,
    /// then saved.
    /// </summary>
    public List<Vector2> allDoorsPiont;
	// Use this for initialization
	void Start () {
        // Global 2D physics setting: a ray that starts inside a collider does not report that
        // collider, and this holds for every later 2D query in the scene.
        Physics2D.queriesStartInColliders = false;
        insSize = MapManager.instance.insSize;
        // Generation runs right away, so insSize has to be set on the line before.
        RayChenkin();
	}
    void Ray() {

    }
    /// <summary>
    /// Sweeps the grid cell by cell, placing doors and collecting ground points, then spends those
    /// points on the player, stairs, filler walls, monsters and items; InsMap(false) is called when
    /// a door row is missing or too few doors exist.
    /// </summary>
    public void RayChenkin() {
        bool playerPiontBool = false;
        int boxCount = 0;
        // Only even rows from 2 upward are scanned because odd rows are skipped below; with
        // insSize.y = 9 the rows are 2, 4, 6 and 8.
        for (int y = 2; y < insSize.y; y++) {
            int rayChanged = 0;
            // This clear runs before the odd-row skip, so every scanned row starts with no doors
            // of its own.
            desDoors.Clear();
            if (y % 2 == 1) continue;
            for (int x = 0; x < insSize.x; x++) {   
                // The scanner moves itself, and every ray below starts at this cell.
                transform.position = new Vector3(x, y, 0);
                // Lengths of 0.9 reach only the adjacent cell, while the 1.9 door probe reaches
                // two cells down.
                RaycastHit2D rayUpPlayer = Physics2D.Raycast(transform.position, Vector2.up, 0.9f, layerMask);
                RaycastHit2D rayDownPlayer = Physics2D.Raycast(transform.position, Vector2.down, 0.9f, layerMask);
                RaycastHit2D rayDownDoor = Physics2D.Raycast(transform.position, Vector2.down, 1.9f, doorMask);
                // A cell is a door candidate when ground lies directly above and below it and no
                // door lies within two cells beneath it.
                if (rayUpPlayer.collider != null && rayDownPlayer.collider != null && rayDownDoor.collider == null && rayUpPlayer.collider.CompareTag("ground") && rayDownPlayer.collider.CompareTag("ground")) {
                    insDoorPiont.Add(new Vector2(transform.position.x, transform.position.y));
                }
                // A missing collider above or below ends the stretch, and one random candidate
                // from that stretch becomes a door. For example, candidates at x = 3, 4, 5
                // followed by a gap at x = 6 give one door at x = 3, 4 or 5.
                if (Physics2D.Raycast(transform.position, Vector2.down, 0.9f, layerMask).collider == null || rayUpPlayer.collider == null) {
                    if (insDoorPiont.Count > 0) {
                        GameObject desDoor = Instantiate(MapManager.instance.door[GameManager.instance.gameLevel], insDoorPiont[Random.Range(0, insDoorPiont.Count)], Quaternion.identity);
                        desDoors.Add(desDoor);
                        // Door positions are recorded here so that the stairs checks and the final
                        // per-row check can find them.
                        allDoorsPiont.Add(desDoor.transform.position);
                        tempDoorPoint.Add(new Vector2(desDoor.transform.position.x, desDoor.transform.position.y - 1));//向下找门检查下门
                        tempDoorPoint.Add(new Vector2(desDoor.transform.position.x, desDoor.transform.position.y + 1));//向上找门检查下门
                        desDoor.transform.SetParent(MapManager.instance.transform);
                        // Clearing here keeps candidates from one stretch out of the next.
                        insDoorPiont.Clear();
                    }
                }
                // Counts consecutive cells with something directly below. Row insSize.y - 3 is
                // excluded, and any miss resets the count to zero.
                if (rayDownPlayer.collider != null && transform.position.y != insSize.y - 3) {
                    rayChanged++;
                    // Once the run reaches insSize.x - 4 cells and the row holds two or more
                    // doors, the row is thinned. With insSize.x = 12, that happens after 8
                    // consecutive cells.
                    if (rayChanged >= insSize.x - 4 && desDoors.Count > 1) {
                        // The loop bound is the starting door count, but the inner check stops
                        // removal at one door, so exactly one door survives.
                        for (int j = desDoors.Count, i = 0; i < j; i++) {
                            if (desDoors.Count > 1) {
                                int ram = Random.Range(0, desDoors.Count);
                                tempDoorPoint.Remove(new Vector2(desDoors[ram].transform.position.x, desDoors[ram].transform.position.y - 1));
                                tempDoorPoint.Remove(new Vector2(desDoors[ram].transform.position.x, desDoors[ram].transform.position.y + 1));
                                // Destroy takes effect after the current frame, so the door's
                                // transform is still readable on the next two lines.
                                Destroy(desDoors[ram]);
                                allDoorsPiont.Remove(desDoors[ram].transform.position);
                                desDoors.Remove(desDoors[ram]);
                            }
                        }
                        // With a 50% roll and at most one box per call, a box is placed one cell
                        // up at the row end opposite the surviving door. With insSize.x = 10 and
                        // the door at x = 7, the box goes to (0, y + 1); a door at exactly x = 5
                        // gets no box.
                        if (Random.value > 0.5f && boxCount < 1) {
                            if (desDoors[0].transform.position.x > insSize.x / 2) {

                                GameObject box = Instantiate(MapManager.instance.box, new Vector2(0, transform.position.y + 1), Quaternion.identity);
                                MapManager.instance.saveBoxPiont.Add(box.transform.position);
                                boxCount++;
                            } else if (desDoors[0].transform.position.x < insSize.x / 2) {
                                GameObject box2 = Instantiate(MapManager.instance.box, new Vector2(insSize.x - 1, transform.position.y + 1), Quaternion.identity);
                                MapManager.instance.saveBoxPiont.Add(box2.transform.position);
                                boxCount++;
                            }
                        }
                    }
                } else {
                    rayChanged = 0;
                }

                // The ground tile's own position goes into allPiont, the shared pool for spawn,
                // stairs, monsters and items.
                if (rayDownPlayer.collider != null && rayDownPlayer.collider.CompareTag("ground")) {
                    MapManager.instance.allPiont.Add(rayDownPlayer.collider.transform.position);
                    // In row 2 the first ground cell becomes a player candidate and sets the flag;
                    // in row insSize.y - 1 the first ground cell is added only while the flag is
                    // set, and then the flag is cleared.
                    if (y == 2 && !playerPiontBool) {
                        MapManager.instance.playerPiont.Add(MapManager.instance.allPiont[MapManager.instance.allPiont.Count - 1]);
                        playerPiontBool = true;
                    } else if (insSize.y - 1 == y & playerPiontBool) {
                        MapManager.instance.playerPiont.Add(MapManager.instance.allPiont[MapManager.instance.allPiont.Count - 1]);
                        playerPiontBool = false;
                    }
                }
                // At the last column of row 2 and of row insSize.y - 1, the latest allPiont entry
                // is added. That entry is the last ground recorded, not necessarily this cell's.
                if (transform.position == new Vector3(MapManager.instance.insSize.x - 1, 2, 0)) {
                    MapManager.instance.playerPiont.Add(MapManager.instance.allPiont[MapManager.instance.allPiont.Count - 1]);
                } else if (transform.position == new Vector3(MapManager.instance.insSize.x - 1, MapManager.instance.insSize.y - 1, 0)) {
                    MapManager.instance.playerPiont.Add(MapManager.instance.allPiont[MapManager.instance.allPiont.Count - 1]);
                }
            }
        }

        //------------------生成玩家出生点----------
        Vector2 repoint = MapManager.instance.playerPiont[UnityEngine.Random.Range(0, MapManager.instance.playerPiont.Count)];
        // The chosen point serves both as the start position and as the respawn point.
        GameManager.instance.player.transform.position = repoint;
        GameManager.instance.player.playerRestPiont = repoint;
        // Removing the point from both pools keeps the stairs and monsters off it; List.Remove
        // drops only the first equal entry.
        MapManager.instance.allPiont.Remove(repoint);
        MapManager.instance.playerPiont.Remove(repoint);

        // Cells touching doors are taken out of the ground pool and the player-candidate pool.
        for (int i = 0; i < tempDoorPoint.Count; i++) {
            MapManager.instance.allPiont.Remove(tempDoorPoint[i]);   //移除覆盖门位置
            for (int j = 0; j < MapManager.instance.playerPiont.Count; j++) {
                if (tempDoorPoint[i] == MapManager.instance.playerPiont[j]) {
                    MapManager.instance.playerPiont.Remove(tempDoorPoint[i]);
                }
            }
        }
        // The player's start position is saved after the spawn point has been chosen.
        MapManager.instance.savePlayerPiont = GameManager.instance.player.transform.position;
        // The stairs are placed only while the stairs object sits at x == -5; otherwise their
        // current position is kept.
        if (MapManager.instance.stairs.transform.position.x == -5) {
            if (MapManager.instance.playerPiont.Count > 0) {
                List<Vector2> posRept = new List<Vector2>();
                posRept.Clear();
                // Stairs candidates must lie on a different row from the player and in the
                // opposite half. With insSize.x = 10, a player at x = 8 gives 8 - 5 > 0, so
                // candidates need x < 5. A player at exactly x = 5 takes the else branch and needs
                // x > 5, and points at x = 5 never qualify.
                for (int i = 0; i < MapManager.instance.playerPiont.Count; i++) {
                    if (GameManager.instance.player.transform.position.y != MapManager.instance.playerPiont[i].y) {
                        if (GameManager.instance.player.transform.position.x - MapManager.instance.insSize.x / 2 > 0) {
                            if (MapManager.instance.playerPiont[i].x - MapManager.instance.insSize.x / 2 < 0) {
                                posRept.Add(MapManager.instance.playerPiont[i]);
                            }
                        } else {
                            if (MapManager.instance.playerPiont[i].x - MapManager.instance.insSize.x / 2 > 0) {
                                posRept.Add(MapManager.instance.playerPiont[i]);
                            }
                        }
                    }
                }
                if (posRept.Count > 0) {
                    Vector2 stairsRetPos = posRept[Random.Range(0, posRept.Count)];
                    MapManager.instance.stairs.transform.position = stairsRetPos;
                    MapManager.instance.saveStairsPiont = stairsRetPos;
                    // The stairs cell leaves both pools so monsters and items cannot land on it.
                    MapManager.instance.allPiont.Remove(stairsRetPos);
                    MapManager.instance.playerPiont.Remove(stairsRetPos);
                    // Set when the cell two columns toward the centre is still free ground, or
                    // when a door sits one column toward the centre next to the stairs; either
                    // case skips the extra ground tile.
                    bool retBool = false;
                    // Stairs on row 1 in the left half: with the stairs at (1,1), allPiont is
                    // checked for (3,1) and the doors for (2,2); if neither is found, a groundLast
                    // tile goes to (3,1).
                    if (MapManager.instance.stairs.transform.position.y == 1) {
                        if (MapManager.instance.stairs.transform.position.x < insSize.x / 2) {

                            //判断点是否是门已经是两边的门
                            for (int i = 0; i < MapManager.instance.allPiont.Count; i++) {
                                if (MapManager.instance.allPiont[i] == new Vector2(MapManager.instance.stairs.transform.position.x + 2, 1)) {
                                    retBool = true;
                                    break;
                                }
                            }
                            if (!retBool) {
                                for (int i = 0; i < allDoorsPiont.Count; i++) {
                                    if (allDoorsPiont[i] == new Vector2(MapManager.instance.stairs.transform.position.x + 1, 2)) {
                                        retBool = true;
                                        break;
                                    }
                                }
                                if (!retBool) {
                                    GameObject ground = Instantiate(MapManager.instance.groundLast[GameManager.instance.gameLevel], new Vector3(MapManager.instance.stairs.transform.position.x + 2, MapManager.instance.stairs.transform.position.y, 0), Quaternion.identity);
                                    MapManager.instance.saveGroundPiont.Add(new Vector2(ground.transform.position.x, ground.transform.position.y));
                                    ground.transform.SetParent(MapManager.instance.transform);
                                    // Removing the tile's cell from listNullPoint keeps the blank
                                    // filler below from covering it.
                                    MapManager.instance.listNullPoint.Remove(ground.transform.position);
                                }
                            }
                        } else {
                            // This is the right-half mirror, checking two columns to the left for
                            // ground and one column left, one row up for a door.
                            for (int i = 0; i < MapManager.instance.allPiont.Count; i++) {
                                if (MapManager.instance.allPiont[i] == new Vector2(MapManager.instance.stairs.transform.position.x - 2, 1)) {
                                    retBool = true;
                                    break;
                                }
                            }
                            if (!retBool) {
                                for (int i = 0; i < allDoorsPiont.Count; i++) {
                                    if (allDoorsPiont[i] == new Vector2(MapManager.instance.stairs.transform.position.x - 1, 2)) {
                                        retBool = true;
                                        break;
                                    }
                                }
                                if (!retBool) {
                                    GameObject ground = Instantiate(MapManager.instance.groundLast[GameManager.instance.gameLevel], new Vector3(MapManager.instance.stairs.transform.position.x - 2, MapManager.instance.stairs.transform.position.y, 0), Quaternion.identity);
                                    MapManager.instance.saveGroundPiont.Add(new Vector2(ground.transform.position.x, ground.transform.position.y));
                                    ground.transform.SetParent(MapManager.instance.transform);
                                    MapManager.instance.listNullPoint.Remove(ground.transform.position);
                                }
                            }
                        }
                    } else if (MapManager.instance.stairs.transform.position.y == insSize.y - 2) {
                        if (MapManager.instance.stairs.transform.position.x < insSize.x / 2) {
                            for (int i = 0; i < MapManager.instance.allPiont.Count; i++) {
                                if (MapManager.instance.allPiont[i] == new Vector2(MapManager.instance.stairs.transform.position.x + 2, insSize.y - 2)) {
                                    retBool = true;
                                    break;
                                }
                            }
                            if (!retBool) {
                                for (int i = 0; i < allDoorsPiont.Count; i++) {
                                    if (allDoorsPiont[i] == new Vector2(MapManager.instance.stairs.transform.position.x + 1, MapManager.instance.stairs.transform.position.y - 1)) {
                                        retBool = true;
                                        break;
                                    }
                                }
                                if (!retBool) {
                                    GameObject ground = Instantiate(MapManager.instance.groundLast[GameManager.instance.gameLevel], new Vector3(MapManager.instance.stairs.transform.position.x + 2, MapManager.instance.stairs.transform.position.y, 0), Quaternion.identity);
                                    MapManager.instance.saveGroundPiont.Add(new Vector2(ground.transform.position.x, ground.transform.position.y));
                                    ground.transform.SetParent(MapManager.instance.transform);
                                    MapManager.instance.listNullPoint.Remove(ground.transform.position);
                                }
                            }
                        } else {
                            for (int i = 0; i < MapManager.instance.allPiont.Count; i++) {
                                if (MapManager.instance.allPiont[i] == new Vector2(MapManager.instance.stairs.transform.position.x - 2, insSize.y - 2)) {
                                    retBool = true;
                                    break;
                                }
                            }
                            if (!retBool) {
                                for (int i = 0; i < allDoorsPiont.Count; i++) {
                                    if (allDoorsPiont[i] == new Vector2(MapManager.instance.stairs.transform.position.x - 1, MapManager.instance.stairs.transform.position.y - 1)) {
                                        retBool = true;
                                        break;
                                    }
                                }
                                if (!retBool) {
                                    GameObject ground = Instantiate(MapManager.instance.groundLast[GameManager.instance.gameLevel], new Vector3(MapManager.instance.stairs.transform.position.x - 2, MapManager.instance.stairs.transform.position.y, 0), Quaternion.identity);
                                    MapManager.instance.saveGroundPiont.Add(new Vector2(ground.transform.position.x, ground.transform.position.y));
                                    ground.transform.SetParent(MapManager.instance.transform);
                                    MapManager.instance.listNullPoint.Remove(ground.transform.position);
                                }
                            }
                        }
                    }
                } else {
                    // With no cross-half candidate, the stairs take any remaining ground point,
                    // and playerPiont is left untouched.
                    Vector2 stairsRetPos = MapManager.instance.allPiont[UnityEngine.Random.Range(0, MapManager.instance.allPiont.Count)];
                    MapManager.instance.stairs.transform.position = stairsRetPos;
                    MapManager.instance.saveStairsPiont = stairsRetPos;
                    MapManager.instance.allPiont.Remove(stairsRetPos);
                }
            } else {
                // Same fallback when no player candidates remain after the spawn and door
                // removals.
                Vector2 stairsRetPos = MapManager.instance.allPiont[UnityEngine.Random.Range(0, MapManager.instance.allPiont.Count)];

                MapManager.instance.stairs.transform.position = stairsRetPos;
                MapManager.instance.saveStairsPiont = stairsRetPos;
                MapManager.instance.allPiont.Remove(stairsRetPos);
            }

        }
        //-------------补齐空白
        for (int i = 0; i < MapManager.instance.listNullPoint.Count; i++) {
            // Every position still listed as blank gets a wallZD filler; this runs after the
            // groundLast tiles have removed their cells from the list.
            GameObject pingmubg = Instantiate(MapManager.instance.wallZD, MapManager.instance.listNullPoint[i], Quaternion.identity);
            pingmubg.transform.SetParent(MapManager.instance.transform);
        }
        //-------------------下面的代码是通过当点经过门时 如果这扇门没有连接起来所做的处理，原理是每两行之间必有一扇门 这样就可以连接上 如果没有连接上的话 就代表游戏中有当前块无法到达的点
        for (int k = 1; k < MapManager.instance.yCount - 2; k++) {
            if (k % 2 == 0) {
                bool canPass = false;
                for (int m = 0; m < allDoorsPiont.Count; m++) {
                    if (allDoorsPiont[m].y == k) {
                        canPass = true;
                    }
                }
                if (!canPass) {
                    MapManager.instance.InsMap(false);
                }
            }
        }
        // A door total below cousDoor - 1 also triggers InsMap(false); with cousDoor = 5, three
        // doors or fewer trigger it.
        if (allDoorsPiont.Count < MapManager.instance.cousDoor - 1) {
            MapManager.instance.InsMap(false);
        }

        // Monsters run before items, and both draw from the remaining allPiont, so monsters get
        // the first pick of points.
        InsManster();
        InsItem();
        // The leftover blanks and all door positions are appended to the save lists.
        MapManager.instance.saveZDPiont.AddRange(MapManager.instance.listNullPoint);
        MapManager.instance.saveDoorPiont.AddRange(allDoorsPiont);
        GameManager.instance.player.ZheDangLR(0);
        // Created at (-1, -1), outside the scanned grid, which starts at 0.
        GameObject chekens = Instantiate(MapManager.instance.chekenEndOBJ, new Vector3(-1, -1, 0), Quaternion.identity);

        // The scanner removes itself; as with any Destroy, this takes effect after the current
        // frame.
        Destroy(this.gameObject);
    }


    /// <summary>
    /// Each pass has a 60% chance to place one monster on a random remaining ground point and
    /// remove that point.
    /// </summary>
    void InsManster() {
        // The loop runs the starting count of times and removes at most one point per pass, so the
        // list is never empty when a point is picked.
        for (int i = MapManager.instance.allPiont.Count, j = 0; j < i; j++) {
            //随机怪物的预制体做个判断
            int prfIndx = Random.Range(0, GameManager.instance.nowLevelMapLayer);
            // Prefab index: with 5 prefabs and layer 3, the roll is 0–2; at layer 7 it re-rolls in
            // 1–4; beyond half the maximum layer it is always 2–4, overriding both.
            if (prfIndx >= MapManager.instance.mansterPrf[GameManager.instance.gameLevel].levelMasterPrf.Length) {
                prfIndx = Random.Range(1, MapManager.instance.mansterPrf[GameManager.instance.gameLevel].levelMasterPrf.Length);
            }
            if (GameManager.instance.nowLevelMapLayer > Mathf.CeilToInt(GameManager.instance.nowLevelMapMaxLayer / 2)) {
                prfIndx = Random.Range(2, MapManager.instance.mansterPrf[GameManager.instance.gameLevel].levelMasterPrf.Length);
            }
            if (Random.value < 0.6f) {
                int rInt = Random.Range(0, MapManager.instance.allPiont.Count);
                GameObject manster = Instantiate(MapManager.instance.mansterPrf[GameManager.instance.gameLevel].levelMasterPrf[prfIndx], MapManager.instance.allPiont[rInt], Quaternion.identity);
                // Every monster prefab needs a Manster component, or this line throws.
                MapManager.instance.saveMansterIndx.Add(manster.GetComponent<Manster>().mansterIndx);
                MapManager.instance.saveMansterPiont.Add(manster.transform.position);
                manster.transform.SetParent(MapManager.instance.transform);
                MapManager.instance.allPiont.Remove(MapManager.instance.allPiont[rInt]);
                GameManager.instance.nowLevelMapMansterCount++;
            }

        }
    }

    /// <summary>
    /// Rolls once per remaining ground point: 0.5% item 3, 0.5% item 1 or 2, 29% item 4 or item 0,
    /// and nothing otherwise.
    /// </summary>
    void InsItem() {
        for (int i = MapManager.instance.allPiont.Count, j = 0; j < i; j++) {
            float random = Random.Range(0f, 100f);
            if (random < 0.5f) {
                int rInt = Random.Range(0, MapManager.instance.allPiont.Count);
                GameObject hm = Instantiate(MapManager.instance.items[3], MapManager.instance.allPiont[rInt], Quaternion.identity);
                hm.transform.SetParent(MapManager.instance.transform);
                MapManager.instance.allPiont.Remove(MapManager.instance.allPiont[rInt]);
                MapManager.instance.saveHMPItemPiont.Add(hm.transform.position);
            } else if (random < 1f) {
                int rInt1 = Random.Range(0, MapManager.instance.allPiont.Count);

                // The integer Range excludes its maximum, so r is 1 or 2.
                int r = Random.Range(1, 3);
                GameObject hhmp = Instantiate(MapManager.instance.items[r], MapManager.instance.allPiont[rInt1], Quaternion.identity);
                hhmp.transform.SetParent(MapManager.instance.transform);
                MapManager.instance.allPiont.Remove(MapManager.instance.allPiont[rInt1]);
                if (r == 1) {
                    MapManager.instance.saveHPItemPiont.Add(hhmp.transform.position);
                } else {
                    MapManager.instance.saveMPItemPiont.Add(hhmp.transform.position);
                }
            } else if (random < 30f) {
                // Item 4 takes 1 + 0.5 × gameLevel percent of this band, so 2% at gameLevel 2; the
                // rest get item 0. Both are saved as gold points.
                if (Random.Range(0f, 100f) < 1 + (GameManager.instance.gameLevel) * 0.5f) {
                    int rInt = Random.Range(0, MapManager.instance.allPiont.Count);
                    GameObject shuju = Instantiate(MapManager.instance.items[4], MapManager.instance.allPiont[rInt], Quaternion.identity);
                    shuju.transform.SetParent(MapManager.instance.transform);
                    MapManager.instance.allPiont.Remove(MapManager.instance.allPiont[rInt]);
                    MapManager.instance.saveGoldPiont.Add(shuju.transform.position);
                } else {
                    int rInt = Random.Range(0, MapManager.instance.allPiont.Count);
                    GameObject qb = Instantiate(MapManager.instance.items[0], MapManager.instance.allPiont[rInt], Quaternion.identity);
                    qb.transform.SetParent(MapManager.instance.transform);
                    MapManager.instance.allPiont.Remove(MapManager.instance.allPiont[rInt]);
                    MapManager.instance.saveGoldPiont.Add(qb.transform.position);
                }
            }
        }
        // The move panel starts blocking pointer raycasts again only after every item is placed.
        UIManager.instance.movePanel.blocksRaycasts = true;
    }
}
