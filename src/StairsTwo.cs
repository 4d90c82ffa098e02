/*
 * On any collider entering its trigger, runs a coroutine that builds the next slime tower floor.
 * It blocks input on movePanel, hides the door and waits 0.5 s. It then plays the UI transition,
 * moves the player to (15, 1) and spawns four slimes and a boss under SLMGTtran. Box and item
 * placement, the floor tip and re-enabling input after another 0.5 s follow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StairsTwo : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        StartCoroutine(Next());
    }

    IEnumerator Next()
    {
        UIManager.instance.movePanel.blocksRaycasts = false;
        BIGMAPshilaimu.instance.SLMGTtran.GetComponent<SLMZTDoor>().door.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        UIManager.instance.mainCanvas.animator.Play("UIanimPanel");
        GameManager.instance.player.transform.position = new Vector3(15, 1, 0);
        // Monsters are placed at x = 13 - i: slimes at 13, 12, 11 and 10, each with one fixed
        // skill value by position, and the boss at 9.
        for (int i = 0; i < 5; i++)
        {
            if (i == 4)
            {
                GameObject boss = Instantiate(BIGMAPshilaimu.instance.BSSLM, new Vector3(13 - i, 1, 0), Quaternion.identity);
                boss.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                // The int overload of Random.Range excludes its upper bound, giving 0–3, one per
                // skill branch. SLMZTLayer uses integer division, so layer 27 gives 50 + 5 = 55
                // for the first three traits, or 25 + 2 = 27 for MSL_AddHP.
                int rd = Random.Range(0, 4);
                if(rd == 0)
                {
                    boss.GetComponent<Manster>().mansterSkill.MSL_NotArmor = 50 + GameManager.instance.SLMZTLayer / 5;
                }
                else if (rd == 1)
                {
                    boss.GetComponent<Manster>().mansterSkill.MSL_NotMiss = 50 + GameManager.instance.SLMZTLayer/ 5;
                }
                else if (rd == 2)
                {
                    boss.GetComponent<Manster>().mansterSkill.MSL_NotSkill = 25 + GameManager.instance.SLMZTLayer / 5;
                }
                else if (rd == 3)
                {
                    boss.GetComponent<Manster>().mansterSkill.MSL_AddHP = 25 + GameManager.instance.SLMZTLayer / 10;
                }
            }
            else
            {
                GameObject slime = Instantiate(BIGMAPshilaimu.instance.SLM, new Vector3(13 - i, 1, 0), Quaternion.identity);
                slime.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
                if (i == 0)
                {
                    slime.GetComponent<Manster>().mansterSkill.MSL_NotArmor = 50;
                }
                else if (i == 1)
                {
                    slime.GetComponent<Manster>().mansterSkill.MSL_NotMiss = 50;
                }
                else if (i == 2)
                {
                    slime.GetComponent<Manster>().mansterSkill.MSL_NotSkill = 50;
                }
                else if (i == 3)
                {
                    slime.GetComponent<Manster>().mansterSkill.MSL_AddHP = 25;
                }
            }
        }
        // A box is spawned here only while the counter is zero or below, after which the counter
        // is set to 3–9. Otherwise this method only raises it by another 3–9.
        if (BIGMAPshilaimu.instance.boxCount <= 0)
        {
            GameObject box = Instantiate(BIGMAPshilaimu.instance.SLMbox, new Vector3(7, 1, 0), Quaternion.identity);
            box.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
            BIGMAPshilaimu.instance.boxCount = Random.Range(3, 10);
        }
        else
        {
            BIGMAPshilaimu.instance.boxCount += Random.Range(3, 10);
        }
        // Spawns the item prefab at index 4 of MapManager.items, parented to the same transform as
        // the monsters.
        GameObject goldPile = Instantiate(MapManager.instance.items[4], new Vector3(8, 1, 0), Quaternion.identity);
        goldPile.transform.SetParent(BIGMAPshilaimu.instance.SLMGTtran);
        UIManager.instance.ShowLiftTipsUI("史莱姆之塔", $"第 {GameManager.instance.SLMZTLayer} 层");
        // Input stays blocked for this second delay, so the player cannot move during the
        // transition.
        yield return new WaitForSeconds(0.5f);
        UIManager.instance.movePanel.blocksRaycasts = true;
    }
}
