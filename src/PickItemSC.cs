/*
 * Handles a collectible when a Player-tagged collider enters its trigger. By item kind it adds
 * gold or potions to the player, removes its position from the matching saved-point list in
 * MapManager, shows a coloured pickup message and raises playerSkill counters. It then plays sound
 * 1 and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickItemSC : MonoBehaviour
{

  /// <summary>
  /// Public, so Unity serializes it and each placed item's setting picks the branch below.
  /// </summary>
  public ItemENUM itemENUM;
  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.CompareTag("Player"))
    {
      //是金币的话
      if (itemENUM == ItemENUM.金币)
      {
        // The int overload returns 0 to 99, so XY acts as a percent chance: with XY 30, rolls 0 to
        // 29 are lucky.
        int luckRoll = Random.Range(0, 100);
        if (luckRoll < GameManager.instance.playerSkill.XY)
        {
          // A positive scletgerorr sets the coin value, scletgerorr+1 when lucky and scletgerorr
          // otherwise; a zero or negative value gives 2 or 1.
          if (GameManager.instance.player.scletgerorr > 0)
          {
            GameManager.instance.player.Gold += (GameManager.instance.player.scletgerorr + 1);
          }
          else
          {
            GameManager.instance.player.Gold += 2f;
          }
          //扔掉存档内这个点
          MapManager.instance.saveGoldPiont.Remove(transform.position);
          //UI提示
          UIManager.instance.PickItem("金币 + " + (GameManager.instance.player.scletgerorr > 0 ? GameManager.instance.player.scletgerorr + 1 : 2) + " (幸运)", new Color(255f / 255f, 215f / 255f, 0f / 255f, 1));
        }
        else
        {
          if (GameManager.instance.player.scletgerorr > 0)
          {
            GameManager.instance.player.Gold += (GameManager.instance.player.scletgerorr);
          }
          else
          {
            GameManager.instance.player.Gold += 1f;
          }
          //扔掉存档内这个点
          MapManager.instance.saveGoldPiont.Remove(transform.position);
          //UI提示
          UIManager.instance.PickItem("金币 + " + (GameManager.instance.player.scletgerorr > 0 ? GameManager.instance.player.scletgerorr : 1), new Color(255f / 255f, 215f / 255f, 0f / 255f, 1));
        }

        // Counts every single coin, lucky or not; a pile adds 5 instead.
        GameManager.instance.playerSkill.intXY += 1;
        //是红药水
      }
      else if (itemENUM == ItemENUM.红瓶)
      {
        //玩家物品相应增加
        GameManager.instance.player.HPItem += 1f;
        //扔掉存档内这个点
        MapManager.instance.saveHPItemPiont.Remove(transform.position);
        // Raises intYG on each red potion picked while holding 10 or more, not just once.
        if (GameManager.instance.player.HPItem >= 10f)
        {
          GameManager.instance.playerSkill.intYG += 1;
        }
        //UI提示
        UIManager.instance.PickItem("红药水 + 1", new Color(2200f / 255f, 20f / 255f, 60f / 255f, 1));
      }
      //是蓝药水
      else if (itemENUM == ItemENUM.蓝瓶)
      {
        //玩家物品相应增加
        GameManager.instance.player.MPItem += 1f;
        //扔掉存档内这个点
        MapManager.instance.saveMPItemPiont.Remove(transform.position);

        if (GameManager.instance.player.MPItem >= 10f)
        {
          GameManager.instance.playerSkill.intHL += 1;
        }
        //UI提示
        UIManager.instance.PickItem("蓝药水 + 1", new Color(30f / 255f, 144f / 255f, 255f / 255f, 1));
      }
      //是红蓝药水
      else if (itemENUM == ItemENUM.红蓝瓶)
      {
        //玩家物品相应增加
        GameManager.instance.player.HPItem += 1f;
        GameManager.instance.player.MPItem += 1f;
        //扔掉存档内这个点
        MapManager.instance.saveHMPItemPiont.Remove(transform.position);

        // Both stocks must be at 10 or more for the combined potion to raise both counters.
        if (GameManager.instance.player.HPItem >= 10f && GameManager.instance.player.MPItem >= 10f)
        {
          GameManager.instance.playerSkill.intYG += 1;
          GameManager.instance.playerSkill.intHL += 1;
        }
        //UI提示
        UIManager.instance.PickItem("红 蓝药水 + 1", new Color(255f / 255f, 140f / 255f, 0f / 255f, 1));
      }
      // 金币堆
      else if (itemENUM == ItemENUM.金币堆)
      {
        // The max is exclusive, so an ordinary pile gives 5 to 10.
        int pileGold = Random.Range(5, 11);
        if (GameManager.instance.IsSLMT)
        {

          // The range scales with SLMZTLayer: layer 10 gives 29 to 72. Layers 67 to 100 and layers
          // above 100 replace it with higher bands.
          pileGold = Random.Range(9 + GameManager.instance.SLMZTLayer * 2, 23 + GameManager.instance.SLMZTLayer * 5);
          if (GameManager.instance.SLMZTLayer > 66 && GameManager.instance.SLMZTLayer < 101)
          {
            // Layer 80 gives 260 to 799.
            pileGold = Random.Range(100 + GameManager.instance.SLMZTLayer * 2, 400 + GameManager.instance.SLMZTLayer * 5);
          }
          else if (GameManager.instance.SLMZTLayer > 100)
          {
            pileGold = Random.Range(600 + GameManager.instance.SLMZTLayer * 2, 4000 + GameManager.instance.SLMZTLayer * 5);
          }
        }
        //玩家物品相应增加
        GameManager.instance.player.Gold += pileGold;
        //扔掉存档内这个点
        MapManager.instance.saveGoldPiont.Remove(transform.position);
        //UI提示
        UIManager.instance.PickItem("金币加 + " + pileGold.ToString(), new Color(255f / 255f, 140f / 255f, 0f / 255f, 1));
        GameManager.instance.playerSkill.intXY += 5;

      }
      // Only reached for the player, so other colliders leave the item in place.
      GameManager.instance.player.PlayAudio(1);
      Destroy(gameObject);
    }
  }


  public enum ItemENUM
  {
    金币,
    蓝瓶,
    红瓶,
    红蓝瓶,
    金币堆,
  }


}
