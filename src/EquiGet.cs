/*
 * Rolls a random piece of equipment when a chest is opened, shows it beside the piece the player
 * already wears, and then either equips it or turns it into gold. RandomEqui drives one roll. It
 * zeroes every stat field and calls RandomEquiGetAttribute, which picks quality with RandomGL,
 * draws the slot, picks the level with RandomDJ, and derives base stats, colour and prices.
 * ShowAttributToUI then writes the header and base lines, and RandomEquiGetAddAttribute appends
 * random bonus lines. All steps share this component's public fields as their working state, so
 * they must run in that order and only one rolled item exists at a time. UpdatePlayerEquiAtt
 * copies that state into the player's matching equipment record, and SellItem pays gold for it
 * instead.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Cinemachine;

/// <summary>
/// One roller is shared through GameManager.instance.equiGet. Each call to RandomEqui overwrites
/// the public fields below, so they always describe the latest roll, and UpdatePlayerEquiAtt or
/// SellItem act on whichever roll is current.
/// </summary>
public class EquiGet : MonoBehaviour
{
	/// <summary>
	/// Set by RandomGL, the dungeon-layer overrides, the YYLcount pity roll or a forced value, and
	/// the code handles values 1 to 6. Quality 6 switches every slot to fixed stats instead of the
	/// level formula, so the five-entry base tables, indexed as equiQuality - 1, are only read for
	/// 1 to 5.
	/// </summary>
	[Header("武器种类1-5越高品质越好")]
	public int equiQuality;
	/// <summary>
	/// Drawn as 0 to 3 in RandomEquiGetAttribute: 0 weapon, 1 helmet, 2 the slot backed by
	/// handSprite and handAttibute, 3 glasses. It selects the sprite array, the stat formula and
	/// the player record shown and replaced, and bonus values are halved when it is greater than 1.
	/// </summary>
	[Header("武器属性0-4,0武器1头盔2头发3眼镜")]
	public int equiSpecies;
	/// <summary>
	/// Written only while deriving stats: 1 sword, 3 scepter, 2 bow, 4 shield, and 0 for every
	/// non-weapon slot. It is copied unchanged to the equipped record.
	/// </summary>
	[Header("武器种类,0无,1剑,2弓,3杖")]
	public int equiWpSpecies;
	/// <summary>
	/// Always taken from one of the sprite arrays below at index equiLevel, so the level must be a
	/// valid index into the array for the chosen slot and weapon type.
	/// </summary>
	[Header("武器图片")]
	public Sprite equiSprite;
	/// <summary>
	/// Hex colour for the TextMeshPro rich-text tags around the quality header and every bonus
	/// line. It is chosen from equiQuality and left as it was if quality falls outside 1 to 6.
	/// </summary>
	public string colorStr;
	/// <summary>
	/// Chosen by RandomDJ as a sprite index, then forced to 11 for a quality-6 helmet and 8 for any
	/// other quality-6 item. It feeds the base-stat and bonus formulas and the sale price.
	/// </summary>
	[Header("武器属性等级")]
	public int equiLevel;
	/// <summary>
	/// Base stats of the rolled item. Each is zeroed at the start of RandomEqui, and then only the
	/// ones that matter for the slot and weapon type are set. The rest stay 0 and ShowAttributToUI
	/// hides them.
	/// </summary>
	[Header("武器属性")]
	public float equiHp;
	public float equiDamage;
	public float equiAmor;
	public float equiCirt;
	public float equiMiss;
	public float equiSpeedMax;
	public float equiHit;
	/// <summary>
	/// Bonus totals built with += by RandomEquiGetAddAttribute, so a bonus kind drawn twice on one
	/// item adds up. RandomEqui zeroes them first so the previous roll never carries over.
	/// </summary>
	[Header("武器附加属性")]
	public float equiAddHp;
	public float equiAddDamage;
	public float equiAddAmor;
	public float equiAddCirt;
	public float equiAddMiss;
	public float equiAddSpeedMax;
	public float equiAddRemDamage;
	public float equiAddEndDamage;
	public float equiAddCirtDamage;
	public float equiAddRemCirtDamage;
	public float equiAllAtt;
	public float equiNotArmor;
	public float equiNotMiss;
	public float equiAddDrinkHp;
	/// <summary>
	/// Sprite sets indexed by equiLevel. RandomDJ bounds a weapon's level by the sword array's
	/// length only, so the scepter, bow and shield arrays need at least as many entries. Helmets
	/// need at least 12 entries and the other sets at least 9 to hold the quality-6 levels.
	/// </summary>
	[Header("武器头盔图片跟等级")]
	public Sprite[] weaponSwordSprite;
	public Sprite[] weaponScepterSprite;
	public Sprite[] weaponBowSprite;
	public Sprite[] dunSprite;
	public Sprite[] helmetSprite;
	public Sprite[] handSprite;
	public Sprite[] eyeSprite;
	public Sprite[] S_wg;
	/// <summary>
	/// nowImage and nowTMP show the piece currently worn in the rolled slot. getImage and getTMP
	/// show the new roll, for a side-by-side comparison.
	/// </summary>
	public Image nowImage;
	public Image getImage;
	public TMP_Text nowTMP;
	public TMP_Text getTMP;
	/// <summary>
	/// Copy of the bonus lines only, without the quality header or base stats. UpdatePlayerEquiAtt
	/// stores it as the equipped item's text.
	/// </summary>
	public string getTMPDDD;
	/// <summary>
	/// ZBgold shows the gold returned for the worn piece if the new one is equipped. CSgold shows
	/// the gold for selling the new one.
	/// </summary>
	public TMP_Text ZBgold;
	public TMP_Text CSgold;
	/// <summary>
	/// Sale value of the rolled item, level + quality × 2. For example, level 5 and quality 3 give
	/// 11.
	/// </summary>
	public int sellGlod;
	/// <summary>
	/// Number of bonus lines the item received, one less than the loop bound in
	/// RandomEquiGetAddAttribute.
	/// </summary>
	public int ctCount;
	/// <summary>
	/// Registers this component as GameManager's shared equipment roller. An existing registration
	/// is kept, so the first instance to start wins and later ones stay unregistered.
	/// </summary>
	private void Start()
	{
		//获取装备脚本
		if (GameManager.instance.equiGet == null)
		{
			GameManager.instance.equiGet = this;
		}		
	}
	/// <summary>
	/// Entry point for one chest roll. With _bool true, __qe, __leve, __leixing and _wuleixing
	/// supply quality, level, slot and weapon type instead of the rolled values. A _ctCount above 4
	/// fixes how many bonus lines appear. The left panel is then filled from the player's current
	/// record for the same slot, and a pickup tip is shown.
	/// </summary>
	public void RandomEqui(bool _bool = false ,int __qe =0 ,int __leve =0 ,int __leixing =0 ,int _wuleixing=0,int _ctCount=0)
	{
		//清除数据
		nowTMP.text = "";
		getTMP.text = "";
		// Every stat must be reset. The base-stat code sets only the fields its slot uses, and the
		// bonus loop adds onto whatever values are already present.
		equiHp = 0f;
		equiDamage = 0f; ;
		equiAmor = 0;
		equiCirt = 0f;
		equiMiss = 0f;
		equiSpeedMax = 0;
		equiHit = 0;
		equiAddHp = 0;
		equiAddDamage = 0f;
		equiAddAmor = 0f;
		equiAddCirt = 0f;
		equiAddMiss = 0f;
		equiAddSpeedMax = 0;
		equiAddRemDamage = 0;
		equiAddEndDamage = 0;
		equiAddCirtDamage = 0;
		equiAddRemCirtDamage = 0;
		equiAddDrinkHp = 0;
		equiAllAtt = 0;
		equiNotArmor = 0;
		equiNotMiss = 0;

		
		//生成装备属性
		if (_bool)
		{
			RandomEquiGetAttribute(true,__qe,__leve,__leixing,_wuleixing);
		}
		else
		{
			RandomEquiGetAttribute();
		}
		// Order matters here: the header and base lines must be in getTMP before the bonus loop
		// appends its coloured lines to the same text.
		ShowAttributToUI();
		RandomEquiGetAddAttribute(_ctCount);
		// Only slots 0 to 3 fill the comparison panel. The worn piece's text is copied from
		// UIManager's existing per-slot text rather than rebuilt here.
		if (equiSpecies == 0)
		{
			// Reads the worn weapon from player.weaponAttribute. The pickup tip appears for forced
			// rolls as well as random ones.
			nowImage.sprite = GameManager.instance.player.weaponAttribute.equiSprite;
			nowTMP.text = UIManager.instance.武器TMP.text;
			UIManager.instance.ShowLiftTipsUI("打开了箱子", "获得 [武器]!");
		}
		else if (equiSpecies == 1)
		{
			nowImage.sprite = GameManager .instance .player.helmetAttibute.equiSprite;
			nowTMP.text = UIManager.instance.护甲TMP.text;
			UIManager.instance.ShowLiftTipsUI("打开了箱子", "获得 [防具]!");
		}
		else if (equiSpecies == 2)
		{
			nowImage.sprite = GameManager.instance.player.handAttibute.equiSprite;
			nowTMP.text = UIManager.instance.假发TMP.text;	
			UIManager.instance.ShowLiftTipsUI("打开了箱子", "获得 [假发]!");
		}
		else if (equiSpecies == 3)
		{
			nowImage.sprite = GameManager.instance.player.eyeAttibute.equiSprite;
			nowTMP.text = UIManager.instance.眼镜TMP.text;
			UIManager.instance.ShowLiftTipsUI("打开了箱子", "获得 [眼镜]!");
		}		
	}
	/// <summary>
	/// Appends the quality header and the non-zero base stats to getTMP without clearing it, so
	/// RandomEqui clears it first. Quality 1 to 6 maps to labels D, C, B, A, S and SSR, with the
	/// level in brackets. Any other quality writes no header.
	/// </summary>
	public void ShowAttributToUI()
	{
		getImage.sprite = equiSprite;
		if (equiQuality == 1)
		{
			getTMP.text += "<color="+colorStr+">品质D[" + equiLevel.ToString() + "]</color> \r\n";
		}
		else if (equiQuality == 2)
		{
			getTMP.text += "<color=" + colorStr + ">品质C[" + equiLevel.ToString() + "]</color> \r\n";
		}
		else if (equiQuality == 3)
		{
			getTMP.text += "<color=" + colorStr + ">品质B[" + equiLevel.ToString() + "]</color> \r\n";
		}
		else if (equiQuality == 4)
		{
			getTMP.text += "<color=" + colorStr + ">品质A[" + equiLevel.ToString() + "]</color> \r\n";
		}
		else if (equiQuality == 5)
		{
			getTMP.text += "<color=" + colorStr + ">品质S[" + equiLevel.ToString() + "]</color> \r\n";
		}
		else if (equiQuality == 6)
		{
			getTMP.text += "<color=" + colorStr + ">品质SSR[" + equiLevel.ToString() + "]</color> \r\n";
		}
		// Values under 0.05 would print as 0.0 with the one-decimal format, so they are hidden. A
		// damage of 37.84 prints as 37.8.
		if (equiDamage >= 0.05f)
		{
			getTMP.text += "攻击 +" + equiDamage.ToString("f1") + "\r\n";
		}
		// HP uses the whole-number format, so 62.37 shows as 62.
		if (equiHp >= 0.05f)
		{
			getTMP.text += "生命 +" + equiHp.ToString("0")+ "\r\n";
		}
		if (equiAmor >= 0.05f)
		{
			getTMP.text += "防御 +" + equiAmor.ToString("f1") + "\r\n";
		}
		if (equiCirt >= 0.05f)
		{
			getTMP.text += "暴击 +" + equiCirt.ToString("f1") + "\r\n";
		}
		if (equiMiss >= 0.05f)
		{
			getTMP.text += "闪避 +" + equiMiss.ToString("f1") + "\r\n";
		}
		if (equiSpeedMax >= 0.05f)
		{
			getTMP.text += "速度 +" + equiSpeedMax.ToString("f1") + "\r\n";
		}
		// Negative speed gets its own line without a plus sign, because the formatted number
		// already carries the minus.
		if (equiSpeedMax < 0f)
		{
			getTMP.text += "速   " + equiSpeedMax.ToString("f1") + "\r\n";
		}
		// Only the glasses branch of RandomEquiGetAttribute sets equiHit, so this line appears
		// only for that slot.
		if (equiHit > 0f)
		{
			getTMP.text += "命中 +" + equiHit.ToString("f1") + "\r\n";
		}
	}
	/// <summary>
	/// 生成装备品质
	/// </summary>
	public void RandomGL()
	{
		// One roll from 0 to 100 is checked against rising thresholds. The lowest band allows the
		// widest quality range, so only a small roll reaches the top qualities. Unity's integer
		// Range excludes its upper bound: Range(1, 6) yields 1 to 5, and Range(1, 1) returns 1.
		// Higher gameLevel tiers raise the floor to 2 and widen the bands. The dungeon-layer
		// blocks after the tiers replace the result when IsSLMT is true.
		float roll = UnityEngine.Random.Range(0f, 100f);
		if (GameManager.instance.gameLevel<= 3)
		{
			// The bands are nested. Each threshold is tested only after the smaller ones failed,
			// so a band's share is the gap between its threshold and the previous one, not the
			// whole threshold.
			if (roll < 0.05f + GameManager.instance.gameLevel /5)
			{
				equiQuality = UnityEngine.Random.Range(1, 6);
			}
			else if (roll < 3f + GameManager.instance.gameLevel/4)
			{
				equiQuality = UnityEngine.Random.Range(1, 5);
			}
			else if (roll < 7f+ GameManager.instance.gameLevel/3)
			{
				equiQuality = UnityEngine.Random.Range(1, 4);
			}
			else if (roll < 22f+ GameManager.instance.gameLevel /3)
			{
				equiQuality = UnityEngine.Random.Range(1, 3);
			}
			else
			{
				// Range(1, 1) returns its minimum, so any roll past every threshold gives quality
				// 1.
				equiQuality= UnityEngine.Random.Range(1, 1);
			}
		}
		else if (GameManager.instance.gameLevel == 4)
		{
			// Same structure for gameLevel 4, with wider middle bands than the tier below.
			if (roll < 0.01f + GameManager.instance.gameLevel / 5)
			{
				equiQuality = UnityEngine.Random.Range(1, 6);
			}
			else if (roll < 5f + GameManager.instance.gameLevel / 4)
			{
				equiQuality = UnityEngine.Random.Range(1, 5);
			}
			else if (roll < 11f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(1, 4);
			}
			else if (roll < 24f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(1, 3);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(1, 1);
			}
		}
		else if (GameManager.instance.gameLevel > 4 && GameManager.instance.gameLevel < 6)
		{
			// From gameLevel 5 the floor is 2. Range(2, 2) in the last branch yields 2, so quality
			// 1 no longer drops here.
			if (roll < 0.1f + GameManager.instance.gameLevel/5)
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			else if (roll < 6f + GameManager.instance.gameLevel / 4)
			{
				equiQuality = UnityEngine.Random.Range(2, 5);
			}
			else if (roll < 13f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 4);
			}
			else if (roll < 26f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 2);
			}
		}
		else if (GameManager.instance.gameLevel >= 6 && GameManager.instance.gameLevel < 8)
		{
			// The gameLevel 6 and 7 tier divides by 5.5 in the first band, and its other bands
			// start 1 to 2 points higher than the tier before.
			if (roll < 0.10f + GameManager.instance.gameLevel/5.5)
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			else if (roll < 7f + GameManager.instance.gameLevel / 4)
			{
				equiQuality = UnityEngine.Random.Range(2, 5);
			}
			else if (roll < 14f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 4);
			}
			else if (roll < 28f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 2);
			}
		}
		else if (GameManager.instance.gameLevel >= 8 && GameManager.instance.gameLevel < 10)
		{
			// From gameLevel 8, a roll below gameLevel / 10 (0.8 at level 8) earns a second,
			// independent roll. At most 0.05 on that roll opens Range(2, 7), which can return 6.
			// At level 8 that chance is 0.008 × 0.0005, about 0.0004%.
			if (roll < GameManager.instance.gameLevel /10f)
			{
				if (UnityEngine.Random.Range(0f, 100f) <= 0.05f)
				{
					equiQuality = UnityEngine.Random.Range(2, 7);
				}
				else
				{
					equiQuality = UnityEngine.Random.Range(2, 6);
				}
			}
			else if (roll < 0.12f + GameManager.instance.gameLevel / 5.5)
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			else if (roll < 8f + GameManager.instance.gameLevel / 4)
			{
				equiQuality = UnityEngine.Random.Range(2, 5);
			}
			else if (roll < 15f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 4);
			}
			else if (roll < 29f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 2);
			}
		}
		else if (GameManager.instance.gameLevel >= 10 && GameManager.instance.gameLevel < 13)
		{
			// Same two-roll gate for gameLevel 10 to 12, with 0.07 on the second roll and a first
			// gate of roll < 1.0 at level 10. The final branch uses Range(2, 3), so the weakest
			// result here is 2.
			if (roll < GameManager.instance.gameLevel / 10f)
			{
				if (UnityEngine.Random.Range(0f, 100f) <= 0.07f)
				{
					equiQuality = UnityEngine.Random.Range(2, 7);
				}
				else
				{
					equiQuality = UnityEngine.Random.Range(2, 6);
				}
			}
			else if (roll < 0.15f + GameManager.instance.gameLevel / 6)
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			else if (roll < 9f + GameManager.instance.gameLevel / 4)
			{
				equiQuality = UnityEngine.Random.Range(2, 5);
			}
			else if (roll < 16f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 4);
			}
			else if (roll < 31f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
		}
		else if (GameManager.instance.gameLevel >= 13 && GameManager.instance.gameLevel < 15)
		{
			if (UnityEngine.Random.Range(0f, 100f) <= 0.09f)
			{
				equiQuality = UnityEngine.Random.Range(2, 7);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			// Bands for gameLevel 13 and 14. Every branch of this chain assigns a quality, the
			// lowest being 2 from Range(2, 3).
			if (roll < 0.17f + GameManager.instance.gameLevel / 6)
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			else if (roll < 11f + GameManager.instance.gameLevel / 4)
			{
				equiQuality = UnityEngine.Random.Range(2, 5);
			}
			else if (roll < 17f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 4);
			}
			else if (roll < 33f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
		}
		else if (GameManager.instance.gameLevel >= 15)
		{
			if (UnityEngine.Random.Range(0f, 100f) <= 0.1f)
			{
				equiQuality = UnityEngine.Random.Range(2, 7);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			// Bands for gameLevel 15 and up, with thresholds 2 to 3 points above the tier before.
			if (roll < 0.2f + GameManager.instance.gameLevel / 6)
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			else if (roll < 13f + GameManager.instance.gameLevel / 4)
			{
				equiQuality = UnityEngine.Random.Range(2, 5);
			}
			else if (roll < 20f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 4);
			}
			else if (roll < 35f + GameManager.instance.gameLevel / 3)
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 3);
			}
		}
		// Dungeon override: while IsSLMT is true, SLMZTLayer replaces the level-tier result with a
		// higher floor. Each else-if draws a fresh roll. In layers 10 to 24 the middle band's
		// chance is 0.99 × 0.03, about 2.97%, and the remaining 96% or so give quality 2 or 3.
		if (GameManager.instance.IsSLMT ==true&& GameManager.instance.SLMZTLayer>=10 && GameManager.instance.SLMZTLayer < 25)
		{
			if (UnityEngine.Random.Range(0f, 100f) < 1f)
			{
				equiQuality = UnityEngine.Random.Range(2, 6);
			}
			else if (UnityEngine.Random.Range(0f, 100f) < 3f)
			{
				equiQuality = UnityEngine.Random.Range(2, 5);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(2, 4);
			}
		}
		else if(GameManager.instance.IsSLMT == true && GameManager.instance.SLMZTLayer >= 25 && GameManager.instance.SLMZTLayer < 66)
		{
			// Layers 25 to 65 lift the floor to 3. A 1.2% roll gives 3 to 5, with a further 0.5%
			// chance of 3 to 6. Otherwise a fresh 6% roll gives 3 or 4, and the rest give 3.
			if (UnityEngine.Random.Range(0f, 100f) < 1.2f)
			{
				equiQuality = UnityEngine.Random.Range(3, 6);
				if (UnityEngine.Random.Range(0f, 100f) < 0.5f)
				{
					equiQuality = UnityEngine.Random.Range(3, 7);
				}
			}
			else if (UnityEngine.Random.Range(0f, 100f) < 6f)
			{
				equiQuality = UnityEngine.Random.Range(3, 5);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(3, 4);
			}
		}
		else if (GameManager.instance.IsSLMT == true && GameManager.instance.SLMZTLayer >= 66 && GameManager.instance.SLMZTLayer < 123)
		{
			// Layers 66 to 122 lift the floor to 4. A 2.5% roll gives 4 or 5, with a further 2%
			// chance of 4 to 6. Both later branches yield 4, since Range(4, 5) and Range(4, 4) can
			// only return 4.
			if (UnityEngine.Random.Range(0f, 100f) < 2.5f)
			{
				equiQuality = UnityEngine.Random.Range(4, 6);
				if (UnityEngine.Random.Range(0f, 100f) < 2f)
				{
					equiQuality = UnityEngine.Random.Range(4, 7);
				}
			}
			else if (UnityEngine.Random.Range(0f, 100f) < 9f)
			{
				equiQuality = UnityEngine.Random.Range(4, 5);
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(4, 4);
			}
		}
		else if (GameManager.instance.IsSLMT == true && GameManager.instance.SLMZTLayer >= 123)
		{
			// From layer 123 the quality is 5 unless two 3% rolls both pass, which gives Range(5,
			// 7), that is 5 or 6. The combined chance of that path is 0.09%.
			if (UnityEngine.Random.Range(0f, 100f) < 3f)
			{
				equiQuality = UnityEngine.Random.Range(5, 5);
				if (UnityEngine.Random.Range(0f, 100f) < 3f)
				{
					equiQuality = UnityEngine.Random.Range(5, 7);
				}
			}
			else
			{
				equiQuality = UnityEngine.Random.Range(5, 5);
			}
		}
	}
	/// <summary>
	/// 生成装备等级
	/// </summary>
	public void RandomDJ()
	{
		// Picks equiLevel as an index into the current slot's sprite array, so equiSpecies must
		// already be set, and a slot outside 0 to 3 leaves the level unchanged. Each tier has four
		// bands: the top band draws near the end of the array, and lower bands cut more off the
		// top. For gameLevel 2 the thresholds are 6, 12 and 22, so 6% of rolls reach the top band.
		// With a 10-entry sword array that band is Range(2, 9), giving 2 to 8, while the bottom
		// band is Range(0, 5), giving 0 to 4.
		if (GameManager.instance.gameLevel < 3)
		{
			if (equiSpecies == 0)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 4f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, weaponSwordSprite.Length - 1);
				}
				else if (roll < 10 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, weaponSwordSprite.Length - 3);
				}
				else if (roll < 20 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, weaponSwordSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, weaponSwordSprite.Length - 5);
				}
			}
			else if (equiSpecies == 1)
			{
				// Helmet bands cut more from the top. With a 12-entry array the third band is
				// Range(0, 7), giving 0 to 6, and the bottom band is Range(0, 5), giving 0 to 4.
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 4f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, helmetSprite.Length - 1);
				}
				else if (roll < 10 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, helmetSprite.Length - 3);
				}
				else if (roll < 20 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, helmetSprite.Length - 5);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, helmetSprite.Length - 7);
				}
			}
			else if (equiSpecies == 2)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 4f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, handSprite.Length - 1);
				}
				else if (roll < 10 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, handSprite.Length - 3);
				}
				else if (roll < 20 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 5);
				}
			}
			else if (equiSpecies == 3)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 4f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, eyeSprite.Length - 1);
				}
				else if (roll < 10 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, eyeSprite.Length - 3);
				}
				else if (roll < 20 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 5);
				}
			}
		}
		else if(GameManager.instance.gameLevel >= 3 && GameManager.instance.gameLevel < 6)
		{
			// From gameLevel 3, the weapon and helmet bands start one step higher (3, 2, 1, 0),
			// while hand and glasses keep 2, 1, 0, 0. At gameLevel 4 the thresholds are 8, 16 and
			// 26.
			if (equiSpecies == 0)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 4f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, weaponSwordSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, weaponSwordSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, weaponSwordSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, weaponSwordSprite.Length - 5);
				}
			}
			else if (equiSpecies == 1)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 4f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, helmetSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, helmetSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, helmetSprite.Length - 5);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, helmetSprite.Length - 7);
				}
			}
			else if (equiSpecies == 2)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 4f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, handSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, handSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 5);
				}
			}
			else if (equiSpecies == 3)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 4f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, eyeSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, eyeSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 5);
				}
			}
		}		
		else if (GameManager.instance.gameLevel >= 6 && GameManager.instance.gameLevel < 9)
		{
			// For gameLevel 6 to 8 the top threshold grows to 5 + gameLevel. At gameLevel 6 the
			// thresholds are 11, 20 and 30.
			if (equiSpecies == 0)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 5f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, weaponSwordSprite.Length - 1);
				}
				else if (roll < 14 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, weaponSwordSprite.Length - 3);
				}
				else if (roll < 24 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, weaponSwordSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, weaponSwordSprite.Length - 5);
				}
			}
			else if (equiSpecies == 1)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 5f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, helmetSprite.Length - 1);
				}
				else if (roll < 14 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, helmetSprite.Length - 3);
				}
				else if (roll < 24 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, helmetSprite.Length - 5);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, helmetSprite.Length - 7);
				}
			}
			else if (equiSpecies == 2)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 5f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, handSprite.Length - 1);
				}
				else if (roll < 14 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, handSprite.Length - 3);
				}
				else if (roll < 24 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 5);
				}
			}
			else if (equiSpecies == 3)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 5f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, eyeSprite.Length - 1);
				}
				else if (roll < 14 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, eyeSprite.Length - 3);
				}
				else if (roll < 24 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 5);
				}
			}
		}
		else if (GameManager.instance.gameLevel >= 9 && GameManager.instance.gameLevel < 12)
		{
			// For gameLevel 9 to 11, weapon bands start at 2, 1, 0, 0 again. Helmets and glasses
			// use 16 and 26 plus gameLevel for the middle thresholds, and hand uses 10 and 20. At
			// gameLevel 10 the top band opens below 15.5.
			if (equiSpecies == 0)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 5.5f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, weaponSwordSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, weaponSwordSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, weaponSwordSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, weaponSwordSprite.Length - 5);
				}
			}
			else if (equiSpecies == 1)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 5.5f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, helmetSprite.Length - 1);
				}
				else if (roll < 16 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, helmetSprite.Length - 3);
				}
				else if (roll < 26 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, helmetSprite.Length - 5);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, helmetSprite.Length - 7);
				}
			}
			else if (equiSpecies == 2)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 5.5f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, handSprite.Length - 1);
				}
				else if (roll < 10 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, handSprite.Length - 3);
				}
				else if (roll < 20 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 5);
				}
			}
			else if (equiSpecies == 3)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 5.5f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, eyeSprite.Length - 1);
				}
				else if (roll < 16 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, eyeSprite.Length - 3);
				}
				else if (roll < 26 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 5);
				}
			}
		}
		else if (GameManager.instance.gameLevel >= 12 && GameManager.instance.gameLevel < 15)
		{
			// For gameLevel 12 to 14 the top threshold is 6 + gameLevel, an 18% chance at level
			// 12. Helmets widen their middle thresholds to 18 and 28 plus gameLevel.
			if (equiSpecies == 0)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 6f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, weaponSwordSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, weaponSwordSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, weaponSwordSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, weaponSwordSprite.Length - 5);
				}
			}
			else if (equiSpecies == 1)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 6f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, helmetSprite.Length - 1);
				}
				else if (roll < 18 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, helmetSprite.Length - 3);
				}
				else if (roll < 28 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, helmetSprite.Length - 5);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, helmetSprite.Length - 7);
				}
			}
			else if (equiSpecies == 2)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 6f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, handSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, handSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 5);
				}
			}
			else if (equiSpecies == 3)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 6f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, eyeSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, eyeSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 5);
				}
			}
		}
		else if (GameManager.instance.gameLevel >= 15)
		{

			// For gameLevel 15 and up the top threshold is 6.6 + gameLevel, which is 21.6 at level
			// 15. The weapon's second band, below 12 + 15 = 27, then covers only 5.4 points.
			if (equiSpecies == 0)
			{
				float roll= UnityEngine.Random.Range(0f, 100f);
				if (roll < 6.6f+GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, weaponSwordSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, weaponSwordSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, weaponSwordSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, weaponSwordSprite.Length - 5);
				}
			}
			else if (equiSpecies == 1)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 6.6f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(3, helmetSprite.Length - 1);
				}
				else if (roll < 20 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, helmetSprite.Length - 3);
				}
				else if (roll < 30 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, helmetSprite.Length - 5);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, helmetSprite.Length - 7);
				}
			}
			else if (equiSpecies == 2)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 6.6f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, handSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, handSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, handSprite.Length - 5);
				}
			}
			else if (equiSpecies == 3)
			{
				float roll = UnityEngine.Random.Range(0f, 100f);
				if (roll < 6.6f + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(2, eyeSprite.Length - 1);
				}
				else if (roll < 12 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(1, eyeSprite.Length - 3);
				}
				else if (roll < 22 + GameManager.instance.gameLevel)
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 4);
				}
				else
				{
					equiLevel = UnityEngine.Random.Range(0, eyeSprite.Length - 5);
				}
			}
		}
	}
	/// <summary>
	/// 生成装备属性
	/// </summary>
	public void RandomEquiGetAttribute(bool _bool=false,int _qe=0,int _leve=0,int _leixing=0,int __wuleixing=0)
	{		
		// Order is required: RandomGL sets quality, the slot is drawn next, and RandomDJ reads the
		// slot to choose the right sprite array for the level.
		RandomGL();
		equiSpecies = UnityEngine.Random.Range(0, 4);
		RandomDJ();
		// With _bool true, the caller's values replace the rolled quality, slot, level and weapon
		// type unchecked. The caller must pass a quality of 1 to 6 and a level that is a valid
		// index for the slot's sprite array.
		int wuleixing = 0;
		if (_bool)
		{
			equiQuality = _qe;
			equiSpecies = _leixing;
			equiLevel = _leve;
			wuleixing = __wuleixing;
		}
		// Quality 6 pins the level to a fixed sprite index, 11 for helmets and 8 for anything
		// else. It then reports the drop through Key.instance.ShuJuKuSend with the key HDJP.
		if (equiQuality == 6)
		{		
			if (equiSpecies == 1)
			{
				equiLevel = 11;
			}
			else
			{
				equiLevel = 8;
			}
			Key.instance.ShuJuKuSend("HDJP", false, 0);
		}
		
		// Pity rule: once GameManager.instance.YYLcount reaches 100, the quality is replaced by at
		// least 4, and the counter goes back to 0 on both branches. A 2.5% roll gives 4 or 5, with
		// a further 1% chance of up to 6. Otherwise 13% give 4 or 5 and the rest give exactly 4.
		if(GameManager.instance.YYLcount >= 100)
		{
			if (UnityEngine.Random.Range(0f,100f)<2.5)
			{
				equiQuality = UnityEngine.Random.Range(4, 6);
				if (UnityEngine.Random.Range(0f, 100f) < 1f)
				{
					equiQuality = UnityEngine.Random.Range(4, 7);
				}
				GameManager.instance.YYLcount = 0;
			}
			else
			{
				if (UnityEngine.Random.Range(0f, 100f) < 13f)
				{
					equiQuality = UnityEngine.Random.Range(4, 6);
				}
				else
				{
					equiQuality = 4;
				}
				GameManager.instance.YYLcount = 0;
			}
		}

		//上述为生成装备品质部分
		if (equiQuality == 1)
		{
			colorStr = "#A9A9A9";
		}
		else if (equiQuality == 2)
		{
			colorStr = "#95E061";
		}
		else if (equiQuality == 3)
		{
			colorStr = "#61BDE0";
		}
		else if (equiQuality == 4)
		{
			colorStr = "#E061D1";
		}
		else if (equiQuality == 5)
		{
			colorStr = "#E0965A";
		}
		else if (equiQuality == 6)
		{
			colorStr = "#DE466A";
		}
		//之下为在品质基础上计算装备属性数据
		if (equiSpecies == 0)
		{
			// Weapon type is 0 to 3. A forced roll takes wuleixing instead, which must also be 0
			// to 3, or no sprite or stats are set.
			int weaponType = UnityEngine.Random.Range(0, 4);
			if(_bool)
			{
				weaponType = wuleixing;
			}
			if(weaponType==0) //老虎的剑
			{
				if (equiQuality != 6)
				{
					equiSprite = weaponSwordSprite[equiLevel];
					float sd = equiLevel;
					float[] sd1 = { 8, 17, 26, 35, 44 };
					// Sword: from a base of 42, damage lands between 37.8 and 46.2 and crit
					// between about 3.02 and 3.70.
					float sd2 = (equiQuality - 1 + 2) * sd + sd1[equiQuality - 1];
					equiDamage = sd2 * UnityEngine.Random.Range(0.9f, 1.1f);
					equiCirt = sd2 * UnityEngine.Random.Range(0.072f, 0.088f);
					equiWpSpecies = 1;
				}
				else
				{
					// Quality 6 skips the formula and uses fixed values.
					equiSprite = weaponSwordSprite[equiLevel];
					equiDamage = 140;
					equiCirt = 11;
					equiWpSpecies = 1;
				}
			}
			else if(weaponType==1)//魔法棒
			{
				if (equiQuality != 6)
				{
					equiSprite = weaponScepterSprite[equiLevel];
					int nd = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality);
					float mfb = equiLevel;
					float[] mfb1 = { 8, 17, 26, 35, 44 };
					// Scepter trades damage for defence and dodge. From a base of 42: damage 28.1
					// to 30.7, defence 6.09 to 6.51, dodge 1.60 to 1.76.
					float mfb2 = (equiQuality - 1 + 2) * mfb + mfb1[equiQuality - 1];
					equiDamage = mfb2 * UnityEngine.Random.Range(0.67f, 0.73f);
					equiAmor = mfb2 * UnityEngine.Random.Range(0.145f, 0.155f);
					equiMiss = mfb2 * UnityEngine.Random.Range(0.038f, 0.042f);
					equiWpSpecies = 3;
				}
				else
				{
					equiSprite = weaponScepterSprite[equiLevel];
					equiDamage = 98;
					equiAmor = 20;
					equiMiss = 5.6f;
					equiWpSpecies = 3;
				}
			}
			else if(weaponType==2)//弓
			{
				if (equiQuality != 6)
				{
					equiSprite = weaponBowSprite[equiLevel];
					float bow = equiLevel;
					float[] bow1 = { 8, 17, 26, 35, 44 };
					// Bow speed comes from the crit just rolled, not from the base. A base of 42
					// gives crit 2.1 to 2.52 and speed about 0.19 to 0.28.
					float bow2 = (equiQuality - 1 + 2) * bow + bow1[equiQuality - 1];
					equiDamage = bow2 * UnityEngine.Random.Range(0.72f, 0.88f);
					equiCirt = bow2 * UnityEngine.Random.Range(0.05f, 0.06f);
					equiSpeedMax = equiCirt * UnityEngine.Random.Range(0.09f, 0.11f);
					equiWpSpecies = 2;
				}
				else
				{
					equiSprite = weaponBowSprite[equiLevel];
					equiDamage = 112;
					equiCirt = 6.5f;
					equiSpeedMax = 0.8f;
					equiWpSpecies = 2;
				}
			}
			else if (weaponType == 3)//盾盔
			{
				// Type 3 is the shield, recorded as weapon kind 4.
				if (equiQuality != 6)
				{
					equiSprite = dunSprite[equiLevel];
					float dun = equiLevel;
					float[] dun1 = { 8, 17, 26, 35, 44 };
					// From a base of 42 the shield rolls damage 23.9 to 26.5, HP 62.2 to 63.4 and
					// defence 5.88 to 6.72.
					float dun2 = (equiQuality - 1 + 2) * dun + dun1[equiQuality - 1];
					equiDamage = dun2 * UnityEngine.Random.Range(0.57f, 0.63f);
					equiHp = dun2 * UnityEngine.Random.Range(1.48f, 1.51f);
					equiAmor = dun2 * UnityEngine.Random.Range(0.14f, 0.16f);
					equiWpSpecies = 4;
				}
				else
				{
					equiSprite = dunSprite[equiLevel];
					equiDamage = 84;
					equiHp = 210;
					equiAmor = 24;
					equiWpSpecies = 4;
				}
			}
		}
		else if (equiSpecies == 1)//头盔
		{
			// Helmets carry no weapon type, so equiWpSpecies is set to 0.
			if (equiQuality != 6)
			{
				equiSprite = helmetSprite[equiLevel];
				float ar = equiLevel;
				float[] ar1 = { 8, 17, 26, 35, 44 };
				// The helmet spreads its base over defence, dodge, HP and speed. A base of 42
				// gives HP 100.8 to 109.2 and speed 0.134 to 0.160.
				float ar2 = (equiQuality - 1 + 2) * ar + ar1[equiQuality - 1];
				equiAmor = ar2 * UnityEngine.Random.Range(0.0745f, 0.0755f);
				equiMiss = ar2 * UnityEngine.Random.Range(0.016f, 0.018f);
				equiHp = ar2 * UnityEngine.Random.Range(2.4f, 2.6f);
				equiSpeedMax = ar2 * UnityEngine.Random.Range(0.0032f, 0.0038f);
				equiWpSpecies = 0;
			}
			else
			{
				equiSprite = helmetSprite[equiLevel];
				equiAmor = 12;
				equiMiss = 3.4f;
				equiHp = 400;
				equiSpeedMax = 0.6f;
				equiWpSpecies = 0;
			}
		}
		else if (equiSpecies == 2)//头发
		{
			// The sprite is picked before the quality check, so quality 6 uses the pinned level 8
			// as its index. Crit from a base of 42 is 1.64 to 1.72.
			equiSprite = handSprite[equiLevel];
			if (equiQuality != 6)
			{
				float ac = equiLevel;
				float[] ac1 = { 8, 17, 26, 35, 44 };
				float ac2 = (equiQuality - 1 + 2) * ac + ac1[equiQuality - 1];
				equiCirt = ac2 * UnityEngine.Random.Range(0.039f, 0.041f);
			}
			else
			{
				equiCirt = 4.5f;
			}
			equiWpSpecies = 0;
		}
		else if (equiSpecies == 3)//眼镜
		{
			// Glasses are the only slot that sets hit. A base of 42 gives 1.64 to 1.72, and
			// quality 6 gives a fixed 4.5.
			equiSprite = eyeSprite[equiLevel];
			if (equiQuality != 6)
			{
				float glass = equiLevel;
				float[] glass1 = { 8, 17, 26, 35, 44 };
				float glass2 = (equiQuality - 1 + 2) * glass + glass1[equiQuality - 1];
				equiHit = glass2 * UnityEngine.Random.Range(0.039f, 0.041f);
			}
			else
			{
				equiHit = 4.5f;
			}
			equiWpSpecies = 0;			
		}
		// Sale price and its label use the same level + quality × 2 sum that SellItem pays out.
		sellGlod = equiLevel + equiQuality * 2;
		// The label recomputes the sum instead of reading sellGlod, so the two must be changed
		// together.
		CSgold.text = "出售\r\n金币+" + (equiLevel + equiQuality * 2).ToString();
		// ZBgold shows what the piece worn in the same slot would return: its level + quality × 2
		// + enhancement count × 3, with the last term truncated to an int. Level 6, quality 2 and
		// 2 enhancements give 6 + 4 + 6 = 16.
		if(equiSpecies==0)
		{
			ZBgold.text = "长按装备\r\n金币+" + (GameManager.instance.player.weaponAttribute.SX访问器_装备等级 + (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 * 2) + ((int)(GameManager.instance.player.weaponAttribute.SX访问器_强化次数 * 3))).ToString();
		}
		else if (equiSpecies == 1)
		{
			ZBgold.text = "长按装备\r\n金币+" + (GameManager.instance.player.helmetAttibute.SX访问器_装备等级 + (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 * 2) + ((int)(GameManager.instance.player.helmetAttibute.SX访问器_强化次数 * 3))).ToString();
		}
		else if (equiSpecies == 2)
		{
			ZBgold.text = "长按装备\r\n金币+" + (GameManager.instance.player.handAttibute.SX访问器_装备等级 + (GameManager.instance.player.handAttibute.SX访问器_装备品质 * 2) + ((int)(GameManager.instance.player.handAttibute.SX访问器_强化次数 * 3))).ToString();
		}
		else if (equiSpecies == 3)
		{
			ZBgold.text = "长按装备\r\n金币+" + (GameManager.instance.player.eyeAttibute.SX访问器_装备等级 + (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 * 2) + ((int)(GameManager.instance.player.eyeAttibute.SX访问器_强化次数 * 3))).ToString();
		}
	}
	/// <summary>
	/// Rolls the bonus lines and appends each one to both getTMP and getTMPDDD, wrapped in the
	/// item's colour. The loop runs a − 1 times: quality 1 gives none, 2 gives 1–2, 3 gives 1–3, 4
	/// gives 3–4, 5 gives 4–8 and 6 gives 6–9, because Unity's integer Range excludes its upper
	/// bound.
	/// </summary>
	public void RandomEquiGetAddAttribute(int _ctCount = 0)
	{
		// Reset here, unlike getTMP, which RandomEqui clears before the header is written.
		getTMPDDD = "";
		int a = 1;
		if(equiQuality==2)
		{
			a= UnityEngine.Random.Range(2, 4);
		}
		else if (equiQuality == 3)
		{
			a = UnityEngine.Random.Range(2, 5);
		}
		else if (equiQuality == 4)
		{
			a = UnityEngine.Random.Range(4, 6);
		}
		else if (equiQuality == 5)
		{
			a = UnityEngine.Random.Range(5, 10);
		}
		else if (equiQuality == 6)
		{
			a = UnityEngine.Random.Range(7, 11);
		}
		ctCount = a-1;
		// A _ctCount above 4 overrides the rolled count with _ctCount − 1 lines, so 6 yields 5.
		// Values of 4 or less, including RandomEqui's default 0, keep the rolled count.
		if (_ctCount >4)
		{
			ctCount = _ctCount - 1;
			a = _ctCount;
		}
		// Starting at 1 and stopping before a gives a − 1 lines, and each line opens its own
		// colour tag.
		for (int i = 1; i < a; i++)
		{
			if(i==1)
			{
				getTMP.text += "\r\n<color=" + colorStr + ">";
				getTMPDDD += "\r\n<color=" + colorStr + ">";
			}
			else
			{
				getTMP.text += "\r\n<color=" + colorStr + ">";
				getTMPDDD += "\r\n<color=" + colorStr + ">";
			}
			// Each line draws its kind independently, so duplicates can happen and simply add up.
			// About 6.5% of lines get kind 13 or 14, 10.4% get 10 to 12, and 83.1% get 1 to 9.
			float roll = UnityEngine.Random.Range(0, 100f);
			int kind = 0;
			if (roll < 6.5f)
			{
				kind= UnityEngine.Random.Range(13, 15); //给特殊词条的权重
			}
			else if (roll < 16.9f)
			{
				kind = UnityEngine.Random.Range(10, 13); //给战斗向词条的权重
			}
			else 
			{
				kind = UnityEngine.Random.Range(1, 10);//给防战向词条的权重
			}
			if (kind==1)
			{
				// Bonus value for most kinds: an inner Range(q, q + ⌊q × level / 2.5⌋) widens an
				// outer Range(q, level + q + inner). For quality 3 and level 5 the inner draw is 3
				// to 8, so the value reaches at most 15 before the cap of 19. The integer overload
				// returns whole numbers.
				float hp = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiQuality * equiLevel / 2.5f)));
				if(hp>19)
				{
					hp = 19;
				}
				// Slots 2 and 3 get half value, and the halving comes after the cap, so their
				// ceiling is 9.5.
				if (equiSpecies>1)
				{
					hp = hp / 2;
				}
				equiAddHp += hp;
				// ToString without a format prints a halved value as 7.5 and a whole one as 7.
				getTMP.text += "生命     +" + hp.ToString() + "%";
				getTMPDDD += "生命     +" + hp.ToString() + "%";
			}
			else if (kind == 2)
			{
				float att = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiQuality * equiLevel / 2.5f)));
				if(att>19)
				{
					att = 19;
				}
				if (equiSpecies > 1)
				{
					att = att / 2;
				}
				equiAddDamage += att;
				getTMP.text += "攻击     +" + att.ToString() + "%";
				getTMPDDD += "攻击     +" + att.ToString() + "%";
			}
			else if (kind == 3)
			{
				float amor = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiQuality * equiLevel / 2.5f)));
				if(amor> 19f)
				{
					amor = 19f;
				}
				if (equiSpecies > 1)
				{
					amor = amor / 2;
				}
				equiAddAmor += amor;
				getTMP.text += "防御     +" + amor.ToString() + "%";
				getTMPDDD += "防御     +" + amor.ToString() + "%";
			}
			else if (kind == 4)
			{
				float cirt = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiQuality * equiLevel / 2.5f)));
				if(cirt>19f)
				{
					cirt = 19f;
				}
				if (equiSpecies > 1)
				{
					cirt = cirt / 2;
				}
				equiAddCirt += cirt;
				getTMP.text += "暴击率   +" + cirt.ToString() + "%";
				getTMPDDD += "暴击率   +" + cirt.ToString() + "%";
			}
			else if (kind == 5)
			{
				// Dodge uses level / 2.5 without the quality factor for its inner bound, so the
				// inner draw is narrower. Quality 3 and level 5 give Range(3, 5), that is 3 or 4.
				float miss = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiLevel / 2.5f)));
				if(miss >19f)
				{
					miss = 19f;
				}
				if (equiSpecies > 1)
				{
					miss = miss / 2;
				}
				equiAddMiss += miss;
				getTMP.text += "闪避     +" + miss.ToString()+ "%";
				getTMPDDD += "闪避   +" + miss.ToString() + "%";
			}
			else if (kind == 6)
			{
				float cirt = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiQuality * equiLevel / 2.5f)));
				if (cirt > 19f)
				{
					cirt = 19f;
				}
				if (equiSpecies > 1)
				{
					cirt = cirt / 2;
				}
				equiAddCirtDamage += cirt;
				getTMP.text += "暴击伤害 +" + cirt.ToString() + "%";
				getTMPDDD += "暴击伤害 +" + cirt.ToString() + "%";
			}
			else if (kind == 7)
			{
				// Like dodge, kinds 7 to 11 use the narrower level / 2.5 inner bound.
				float cirt = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiLevel / 2.5f)));
				if(cirt>19f)
				{
					cirt = 19f;
				}
				if (equiSpecies > 1)
				{
					cirt = cirt / 2;
				}
				equiAddRemCirtDamage += cirt;
				getTMP.text += "受到暴伤 -" + cirt.ToString() + "%";
				getTMPDDD += "受到暴伤 -" + cirt.ToString() + "%";
			}
			else if (kind == 8)
			{
				float rm = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiLevel / 2.5f)));
				if (rm > 19f)
				{
					rm = 19f;
				}
				if (equiSpecies > 1)
				{
					rm = rm / 2;
				}
				equiNotArmor += rm;
				getTMP.text += rm.ToString() + "% 无视50%防";
				getTMPDDD += rm.ToString() + "% 无视50%防";
			}
			else if (kind == 9)
			{
				float rm = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiLevel / 2.5f)));
				if(rm>19f)
				{
					rm = 19f;
				}
				if (equiSpecies > 1)
				{
					rm = rm / 2;
				}
				equiNotMiss += rm;
				getTMP.text += rm.ToString() + "% 无视闪避";
				getTMPDDD += rm.ToString() + "% 无视闪避";
			}
			else if (kind == 10)
			{
				float rm = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiLevel / 2.5f)));
				if (rm > 19f)
				{
					rm = 19f;
				}
				if (equiSpecies > 1)
				{
					rm = rm / 2;
				}
				equiAddDrinkHp += rm;
				getTMP.text += rm.ToString() + "%吸取1-3%HP";
				getTMPDDD += rm.ToString() + "%吸取1-3%HP";
			}
			else if (kind == 11)
			{
				float rm = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiLevel / 2.5f)));
				if (rm > 19f)
				{
					rm = 19f;
				}
				if (equiSpecies > 1)
				{
					rm = rm / 2;
				}
				equiAddRemDamage += rm;
				getTMP.text += "受到伤害 -" + rm.ToString()+ "%";
				getTMPDDD += "受到伤害 -" + rm.ToString() + "%";
			}
			else if (kind == 12)
			{
				float rm = UnityEngine.Random.Range(equiQuality, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + (int)(equiQuality * equiLevel / 2.5f)));
				if (rm > 19f)
				{
					rm = 19f;
				}
				if (equiSpecies > 1)
				{
					rm = rm / 2;
				}
				equiAddEndDamage += rm;
				getTMP.text += "最终伤害 +" + rm.ToString() + "%";
				getTMPDDD += "最终伤害 +" + rm.ToString() + "%";
			}
			else if (kind == 13)
			{
				// Speed uses the float overload of Range, divides by 12 and caps at 1, or 0.5
				// after halving. Quality 3 and level 5 give an inner 3 to 5 and an outer value up
				// to 13, about 1.08 before the cap.
				float rm = (UnityEngine.Random.Range(equiQuality +0f, equiLevel + equiQuality + UnityEngine.Random.Range(equiQuality, equiQuality + equiLevel / 2.5f))) /12;
				if (rm > 1f)
				{
					rm = 1;
				}
				if (equiSpecies > 1)
				{
					rm = rm / 2;
				}
				equiAddSpeedMax += rm;
				getTMP.text += "速度     +" + rm.ToString("f1");
				getTMPDDD += "速度     +" + rm.ToString("f1");
			}
			else if (kind == 14)
			{
				// All-stats bonus: quality 6 draws 5 to 7 and other qualities draw from quality −
				// 1 to 6. The result is clamped to 4..7, so quality 1 lands exactly on 4 about two
				// times in three. Slots 2 and 3 then halve it to 2..3.5.
				float rm = 0;
				if (equiQuality ==6)
				{
					rm = UnityEngine.Random.Range(5f, 7f);
				}
				else
				{
					rm = UnityEngine.Random.Range(equiQuality-1, 6f);
				}
				if(rm<4)
				{
					rm = 4f;
				}
				if (rm >7)
				{
					rm = 7f;
				}
				if (equiSpecies > 1)
				{
					rm = rm / 2;
				}
				equiAllAtt += rm;
				getTMP.text += "全属性  +" + rm.ToString("f1") + "%";
				getTMPDDD += "全属性  +" + rm.ToString("f1") + "%";
			}
			// Each line closes its own colour tag, so every bonus line stays self-contained in
			// both texts.
			getTMP.text += "</color>";
			getTMPDDD += "</color>";
		}
	}
	/// <summary>
	/// 更新人物攻防暴闪灵击速度
	/// </summary>
	public void UpdatePlayerEquiAtt(bool _diy=false, EquiAttribute _EquiAttribute=null)
	{
		// Equips the rolled item. With _diy false, the target is the player's record for
		// equiSpecies, and the worn piece's stored sale price plus enhancement count × 3 is paid
		// out first. With _diy true, the caller's record is overwritten with no payout, so
		// _EquiAttribute must not be null then.
		if (_diy == false)
		{
			if (equiSpecies == 0)
			{
				_EquiAttribute = GameManager.instance.player.weaponAttribute;
				// The old record's price and enhancement count must be read before the copy below
				// overwrites them and resets the count to 0.
				int sellInt = _EquiAttribute.SX访问器_售卖价格 + (int)(_EquiAttribute.SX访问器_强化次数 * 3);
				GameManager.instance.player.Gold += sellInt;
				//刷新数据
				_EquiAttribute.equiSprite = equiSprite;
				//属性刷新
				_EquiAttribute.SX访问器_装备品质 = equiQuality;
				_EquiAttribute.SX访问器_装备种类 = equiSpecies;
				_EquiAttribute.SX访问器_装备等级 = equiLevel;
				_EquiAttribute.SX访问器_装备颜色 = colorStr;
				//属性刷新
				_EquiAttribute.EquiHp = equiHp;
				_EquiAttribute.EquiDamage = equiDamage;
				_EquiAttribute.EquiAmor = equiAmor;
				_EquiAttribute.EquiCirt = equiCirt;
				_EquiAttribute.EquiMiss = equiMiss;
				_EquiAttribute.EquiSpeedMax = equiSpeedMax;
				//附加属性刷新
				_EquiAttribute.SX访问器_攻击加成 = equiAddDamage;
				_EquiAttribute.SX访问器_最终伤害加成 = equiAddEndDamage;
				_EquiAttribute.SX访问器_暴击率增加 = equiAddCirt;
				_EquiAttribute.SX访问器_暴击伤害加成 = equiAddCirtDamage;
				_EquiAttribute.SX访问器_速度增加 = equiAddSpeedMax;
				_EquiAttribute.SX访问器_防御加成 = equiAddAmor;
				_EquiAttribute.SX访问器_减伤加成 = equiAddRemDamage;
				_EquiAttribute.SX访问器_血量加成 = equiAddHp;
				_EquiAttribute.SX访问器_受暴击伤害 = equiAddRemCirtDamage;
				_EquiAttribute.SX访问器_闪避加成 = equiAddMiss;
				_EquiAttribute.SX访问器_吸血 = equiAddDrinkHp;
				_EquiAttribute.SX访问器_全属性 = equiAllAtt;
				_EquiAttribute.SX访问器_忽视防御 = equiNotArmor;
				_EquiAttribute.SX访问器_忽视闪避 = equiNotMiss;
				// The enhancement count restarts at 0 for the new item, and S_wg is reset with it.
				_EquiAttribute.SX访问器_强化次数 = 0;
				_EquiAttribute.SX访问器_装备武器种类 = equiWpSpecies;
				// Only the bonus text is stored. The header and base lines are rebuilt elsewhere.
				_EquiAttribute.SX访问器_文本 = getTMPDDD;
				_EquiAttribute.SX访问器_售卖价格= sellGlod;
				_EquiAttribute.SX访问器_词条数量 = ctCount;
				// The QHEqui fields start as copies of the new item's base stats.
				_EquiAttribute.QHEquiAmor = equiAmor;
				_EquiAttribute.QHEquiCirt = equiCirt;
				_EquiAttribute.QHEquiDamage = equiDamage;
				_EquiAttribute.QHEquiHp = equiHp;
				_EquiAttribute.QHEquiMiss = equiMiss;
				_EquiAttribute.QHEquiSpeedMax= equiSpeedMax;
				_EquiAttribute.S_wg = 0;
			}
			else if (equiSpecies == 1)
			{
				// The helmet, hand and glasses branches repeat the weapon branch against their own
				// records, and also copy equiHit into EquiHit and QHEquiHit.
				_EquiAttribute = GameManager.instance.player.helmetAttibute;
				int sellInt = _EquiAttribute.SX访问器_售卖价格 + (int)(_EquiAttribute.SX访问器_强化次数 * 3);
				GameManager.instance.player.Gold += sellInt;
				//刷新数据
				_EquiAttribute.equiSprite = equiSprite;
				//属性刷新
				_EquiAttribute.SX访问器_装备品质 = equiQuality;
				_EquiAttribute.SX访问器_装备种类 = equiSpecies;
				_EquiAttribute.SX访问器_装备等级 = equiLevel;
				_EquiAttribute.SX访问器_装备颜色 = colorStr;
				//属性刷新
				_EquiAttribute.EquiHp = equiHp;
				_EquiAttribute.EquiDamage = equiDamage;
				_EquiAttribute.EquiAmor = equiAmor;
				_EquiAttribute.EquiCirt = equiCirt;
				_EquiAttribute.EquiMiss = equiMiss;
				_EquiAttribute.EquiSpeedMax = equiSpeedMax;
				//附加属性刷新
				_EquiAttribute.SX访问器_攻击加成 = equiAddDamage;
				_EquiAttribute.SX访问器_最终伤害加成 = equiAddEndDamage;
				_EquiAttribute.SX访问器_暴击率增加 = equiAddCirt;
				_EquiAttribute.SX访问器_暴击伤害加成 = equiAddCirtDamage;
				_EquiAttribute.SX访问器_速度增加 = equiAddSpeedMax;
				_EquiAttribute.SX访问器_防御加成 = equiAddAmor;
				_EquiAttribute.SX访问器_减伤加成 = equiAddRemDamage;
				_EquiAttribute.SX访问器_血量加成 = equiAddHp;
				_EquiAttribute.SX访问器_受暴击伤害 = equiAddRemCirtDamage;
				_EquiAttribute.SX访问器_闪避加成 = equiAddMiss;
				_EquiAttribute.SX访问器_吸血 = equiAddDrinkHp;
				_EquiAttribute.SX访问器_全属性 = equiAllAtt;
				_EquiAttribute.SX访问器_忽视防御 = equiNotArmor;
				_EquiAttribute.SX访问器_忽视闪避 = equiNotMiss;
				_EquiAttribute.SX访问器_强化次数 = 0;
				_EquiAttribute.SX访问器_装备武器种类 = equiWpSpecies;
				_EquiAttribute.SX访问器_文本 = getTMPDDD;
				_EquiAttribute.SX访问器_售卖价格 = sellGlod;
				_EquiAttribute.SX访问器_词条数量 = ctCount;
				_EquiAttribute.QHEquiAmor = equiAmor;
				_EquiAttribute.QHEquiCirt = equiCirt;
				_EquiAttribute.QHEquiDamage = equiDamage;
				_EquiAttribute.QHEquiHp = equiHp;
				_EquiAttribute.QHEquiMiss = equiMiss;
				_EquiAttribute.QHEquiSpeedMax = equiSpeedMax;
				_EquiAttribute.EquiHit = equiHit;
				_EquiAttribute.QHEquiHit = equiHit;
				_EquiAttribute.S_wg = 0;
			}
			else if (equiSpecies == 2)
			{
				_EquiAttribute = GameManager.instance.player.handAttibute;
				int sellInt = _EquiAttribute.SX访问器_售卖价格 + (int)(_EquiAttribute.SX访问器_强化次数 * 3);
				GameManager.instance.player.Gold += sellInt;
				//刷新数据
				_EquiAttribute.equiSprite = equiSprite;
				//属性刷新
				_EquiAttribute.SX访问器_装备品质 = equiQuality;
				_EquiAttribute.SX访问器_装备种类 = equiSpecies;
				_EquiAttribute.SX访问器_装备等级 = equiLevel;
				_EquiAttribute.SX访问器_装备颜色 = colorStr;
				//属性刷新
				_EquiAttribute.EquiHp = equiHp;
				_EquiAttribute.EquiDamage = equiDamage;
				_EquiAttribute.EquiAmor = equiAmor;
				_EquiAttribute.EquiCirt = equiCirt;
				_EquiAttribute.EquiMiss = equiMiss;
				_EquiAttribute.EquiSpeedMax = equiSpeedMax;
				//附加属性刷新
				_EquiAttribute.SX访问器_攻击加成 = equiAddDamage;
				_EquiAttribute.SX访问器_最终伤害加成 = equiAddEndDamage;
				_EquiAttribute.SX访问器_暴击率增加 = equiAddCirt;
				_EquiAttribute.SX访问器_暴击伤害加成 = equiAddCirtDamage;
				_EquiAttribute.SX访问器_速度增加 = equiAddSpeedMax;
				_EquiAttribute.SX访问器_防御加成 = equiAddAmor;
				_EquiAttribute.SX访问器_减伤加成 = equiAddRemDamage;
				_EquiAttribute.SX访问器_血量加成 = equiAddHp;
				_EquiAttribute.SX访问器_受暴击伤害 = equiAddRemCirtDamage;
				_EquiAttribute.SX访问器_闪避加成 = equiAddMiss;
				_EquiAttribute.SX访问器_吸血 = equiAddDrinkHp;
				_EquiAttribute.SX访问器_全属性 = equiAllAtt;
				_EquiAttribute.SX访问器_忽视防御 = equiNotArmor;
				_EquiAttribute.SX访问器_忽视闪避 = equiNotMiss;
				_EquiAttribute.SX访问器_强化次数 = 0;
				_EquiAttribute.SX访问器_装备武器种类 = equiWpSpecies;
				_EquiAttribute.SX访问器_文本 = getTMPDDD;
				_EquiAttribute.SX访问器_售卖价格 = sellGlod;
				_EquiAttribute.SX访问器_词条数量 = ctCount;
				_EquiAttribute.QHEquiAmor = equiAmor;
				_EquiAttribute.QHEquiCirt = equiCirt;
				_EquiAttribute.QHEquiDamage = equiDamage;
				_EquiAttribute.QHEquiHp = equiHp;
				_EquiAttribute.QHEquiMiss = equiMiss;
				_EquiAttribute.QHEquiSpeedMax = equiSpeedMax;
				_EquiAttribute.EquiHit = equiHit;
				_EquiAttribute.QHEquiHit = equiHit;
				_EquiAttribute.S_wg = 0;
			}
			else if (equiSpecies == 3)
			{
				_EquiAttribute = GameManager.instance.player.eyeAttibute;
				int sellInt = _EquiAttribute.SX访问器_售卖价格 + (int)(_EquiAttribute.SX访问器_强化次数 * 3);
				GameManager.instance.player.Gold += sellInt;
				//刷新数据
				_EquiAttribute.equiSprite = equiSprite;
				//属性刷新
				_EquiAttribute.SX访问器_装备品质 = equiQuality;
				_EquiAttribute.SX访问器_装备种类 = equiSpecies;
				_EquiAttribute.SX访问器_装备等级 = equiLevel;
				_EquiAttribute.SX访问器_装备颜色 = colorStr;
				//属性刷新
				_EquiAttribute.EquiHp = equiHp;
				_EquiAttribute.EquiDamage = equiDamage;
				_EquiAttribute.EquiAmor = equiAmor;
				_EquiAttribute.EquiCirt = equiCirt;
				_EquiAttribute.EquiMiss = equiMiss;
				_EquiAttribute.EquiSpeedMax = equiSpeedMax;
				//附加属性刷新
				_EquiAttribute.SX访问器_攻击加成 = equiAddDamage;
				_EquiAttribute.SX访问器_最终伤害加成 = equiAddEndDamage;
				_EquiAttribute.SX访问器_暴击率增加 = equiAddCirt;
				_EquiAttribute.SX访问器_暴击伤害加成 = equiAddCirtDamage;
				_EquiAttribute.SX访问器_速度增加 = equiAddSpeedMax;
				_EquiAttribute.SX访问器_防御加成 = equiAddAmor;
				_EquiAttribute.SX访问器_减伤加成 = equiAddRemDamage;
				_EquiAttribute.SX访问器_血量加成 = equiAddHp;
				_EquiAttribute.SX访问器_受暴击伤害 = equiAddRemCirtDamage;
				_EquiAttribute.SX访问器_闪避加成 = equiAddMiss;
				_EquiAttribute.SX访问器_吸血 = equiAddDrinkHp;
				_EquiAttribute.SX访问器_全属性 = equiAllAtt;
				_EquiAttribute.SX访问器_忽视防御 = equiNotArmor;
				_EquiAttribute.SX访问器_忽视闪避 = equiNotMiss;
				_EquiAttribute.SX访问器_强化次数 = 0;
				_EquiAttribute.SX访问器_装备武器种类 = equiWpSpecies;
				_EquiAttribute.SX访问器_文本 = getTMPDDD;
				_EquiAttribute.SX访问器_售卖价格 = sellGlod;
				_EquiAttribute.SX访问器_词条数量 = ctCount;
				_EquiAttribute.QHEquiAmor = equiAmor;
				_EquiAttribute.QHEquiCirt = equiCirt;
				_EquiAttribute.QHEquiDamage = equiDamage;
				_EquiAttribute.QHEquiHp = equiHp;
				_EquiAttribute.QHEquiMiss = equiMiss;
				_EquiAttribute.QHEquiSpeedMax = equiSpeedMax;
				_EquiAttribute.EquiHit = equiHit;
				_EquiAttribute.QHEquiHit = equiHit;
				_EquiAttribute.S_wg = 0;
			}
		}
		else
		{
			// Caller-supplied record: all four slot branches write the same fields, including hit.
			// A slot outside 0 to 3 leaves the record untouched.
			if (equiSpecies == 0)
			{
				//刷新数据
				_EquiAttribute.equiSprite = equiSprite;
				//属性刷新
				_EquiAttribute.SX访问器_装备品质 = equiQuality;
				_EquiAttribute.SX访问器_装备种类 = equiSpecies;
				_EquiAttribute.SX访问器_装备等级 = equiLevel;
				_EquiAttribute.SX访问器_装备颜色 = colorStr;
				//属性刷新
				_EquiAttribute.EquiHp = equiHp;
				_EquiAttribute.EquiDamage = equiDamage;
				_EquiAttribute.EquiAmor = equiAmor;
				_EquiAttribute.EquiCirt = equiCirt;
				_EquiAttribute.EquiMiss = equiMiss;
				_EquiAttribute.EquiSpeedMax = equiSpeedMax;
				//附加属性刷新
				_EquiAttribute.SX访问器_攻击加成 = equiAddDamage;
				_EquiAttribute.SX访问器_最终伤害加成 = equiAddEndDamage;
				_EquiAttribute.SX访问器_暴击率增加 = equiAddCirt;
				_EquiAttribute.SX访问器_暴击伤害加成 = equiAddCirtDamage;
				_EquiAttribute.SX访问器_速度增加 = equiAddSpeedMax;
				_EquiAttribute.SX访问器_防御加成 = equiAddAmor;
				_EquiAttribute.SX访问器_减伤加成 = equiAddRemDamage;
				_EquiAttribute.SX访问器_血量加成 = equiAddHp;
				_EquiAttribute.SX访问器_受暴击伤害 = equiAddRemCirtDamage;
				_EquiAttribute.SX访问器_闪避加成 = equiAddMiss;
				_EquiAttribute.SX访问器_吸血 = equiAddDrinkHp;
				_EquiAttribute.SX访问器_全属性 = equiAllAtt;
				_EquiAttribute.SX访问器_忽视防御 = equiNotArmor;
				_EquiAttribute.SX访问器_忽视闪避 = equiNotMiss;
				_EquiAttribute.SX访问器_强化次数 = 0;
				_EquiAttribute.SX访问器_装备武器种类 = equiWpSpecies;
				_EquiAttribute.SX访问器_文本 = getTMPDDD;
				_EquiAttribute.SX访问器_售卖价格 = sellGlod;
				_EquiAttribute.SX访问器_词条数量 = ctCount;
				_EquiAttribute.QHEquiAmor = equiAmor;
				_EquiAttribute.QHEquiCirt = equiCirt;
				_EquiAttribute.QHEquiDamage = equiDamage;
				_EquiAttribute.QHEquiHp = equiHp;
				_EquiAttribute.QHEquiMiss = equiMiss;
				_EquiAttribute.QHEquiSpeedMax = equiSpeedMax;
				_EquiAttribute.EquiHit = equiHit;
				_EquiAttribute.QHEquiHit = equiHit;
				_EquiAttribute.S_wg = 0;
			}
			else if (equiSpecies == 1)
			{
				//刷新数据
				_EquiAttribute.equiSprite = equiSprite;
				//属性刷新
				_EquiAttribute.SX访问器_装备品质 = equiQuality;
				_EquiAttribute.SX访问器_装备种类 = equiSpecies;
				_EquiAttribute.SX访问器_装备等级 = equiLevel;
				_EquiAttribute.SX访问器_装备颜色 = colorStr;
				//属性刷新
				_EquiAttribute.EquiHp = equiHp;
				_EquiAttribute.EquiDamage = equiDamage;
				_EquiAttribute.EquiAmor = equiAmor;
				_EquiAttribute.EquiCirt = equiCirt;
				_EquiAttribute.EquiMiss = equiMiss;
				_EquiAttribute.EquiSpeedMax = equiSpeedMax;
				//附加属性刷新
				_EquiAttribute.SX访问器_攻击加成 = equiAddDamage;
				_EquiAttribute.SX访问器_最终伤害加成 = equiAddEndDamage;
				_EquiAttribute.SX访问器_暴击率增加 = equiAddCirt;
				_EquiAttribute.SX访问器_暴击伤害加成 = equiAddCirtDamage;
				_EquiAttribute.SX访问器_速度增加 = equiAddSpeedMax;
				_EquiAttribute.SX访问器_防御加成 = equiAddAmor;
				_EquiAttribute.SX访问器_减伤加成 = equiAddRemDamage;
				_EquiAttribute.SX访问器_血量加成 = equiAddHp;
				_EquiAttribute.SX访问器_受暴击伤害 = equiAddRemCirtDamage;
				_EquiAttribute.SX访问器_闪避加成 = equiAddMiss;
				_EquiAttribute.SX访问器_吸血 = equiAddDrinkHp;
				_EquiAttribute.SX访问器_全属性 = equiAllAtt;
				_EquiAttribute.SX访问器_忽视防御 = equiNotArmor;
				_EquiAttribute.SX访问器_忽视闪避 = equiNotMiss;
				_EquiAttribute.SX访问器_强化次数 = 0;
				_EquiAttribute.SX访问器_装备武器种类 = equiWpSpecies;
				_EquiAttribute.SX访问器_文本 = getTMPDDD;
				_EquiAttribute.SX访问器_售卖价格 = sellGlod;
				_EquiAttribute.SX访问器_词条数量 = ctCount;
				_EquiAttribute.QHEquiAmor = equiAmor;
				_EquiAttribute.QHEquiCirt = equiCirt;
				_EquiAttribute.QHEquiDamage = equiDamage;
				_EquiAttribute.QHEquiHp = equiHp;
				_EquiAttribute.QHEquiMiss = equiMiss;
				_EquiAttribute.QHEquiSpeedMax = equiSpeedMax;
				_EquiAttribute.EquiHit = equiHit;
				_EquiAttribute.QHEquiHit = equiHit;
				_EquiAttribute.S_wg = 0;
			}
			else if (equiSpecies == 2)
			{
				//刷新数据
				_EquiAttribute.equiSprite = equiSprite;
				//属性刷新
				_EquiAttribute.SX访问器_装备品质 = equiQuality;
				_EquiAttribute.SX访问器_装备种类 = equiSpecies;
				_EquiAttribute.SX访问器_装备等级 = equiLevel;
				_EquiAttribute.SX访问器_装备颜色 = colorStr;
				//属性刷新
				_EquiAttribute.EquiHp = equiHp;
				_EquiAttribute.EquiDamage = equiDamage;
				_EquiAttribute.EquiAmor = equiAmor;
				_EquiAttribute.EquiCirt = equiCirt;
				_EquiAttribute.EquiMiss = equiMiss;
				_EquiAttribute.EquiSpeedMax = equiSpeedMax;
				//附加属性刷新
				_EquiAttribute.SX访问器_攻击加成 = equiAddDamage;
				_EquiAttribute.SX访问器_最终伤害加成 = equiAddEndDamage;
				_EquiAttribute.SX访问器_暴击率增加 = equiAddCirt;
				_EquiAttribute.SX访问器_暴击伤害加成 = equiAddCirtDamage;
				_EquiAttribute.SX访问器_速度增加 = equiAddSpeedMax;
				_EquiAttribute.SX访问器_防御加成 = equiAddAmor;
				_EquiAttribute.SX访问器_减伤加成 = equiAddRemDamage;
				_EquiAttribute.SX访问器_血量加成 = equiAddHp;
				_EquiAttribute.SX访问器_受暴击伤害 = equiAddRemCirtDamage;
				_EquiAttribute.SX访问器_闪避加成 = equiAddMiss;
				_EquiAttribute.SX访问器_吸血 = equiAddDrinkHp;
				_EquiAttribute.SX访问器_全属性 = equiAllAtt;
				_EquiAttribute.SX访问器_忽视防御 = equiNotArmor;
				_EquiAttribute.SX访问器_忽视闪避 = equiNotMiss;
				_EquiAttribute.SX访问器_强化次数 = 0;
				_EquiAttribute.SX访问器_装备武器种类 = equiWpSpecies;
				_EquiAttribute.SX访问器_文本 = getTMPDDD;
				_EquiAttribute.SX访问器_售卖价格 = sellGlod;
				_EquiAttribute.SX访问器_词条数量 = ctCount;
				_EquiAttribute.QHEquiAmor = equiAmor;
				_EquiAttribute.QHEquiCirt = equiCirt;
				_EquiAttribute.QHEquiDamage = equiDamage;
				_EquiAttribute.QHEquiHp = equiHp;
				_EquiAttribute.QHEquiMiss = equiMiss;
				_EquiAttribute.QHEquiSpeedMax = equiSpeedMax;
				_EquiAttribute.EquiHit = equiHit;
				_EquiAttribute.QHEquiHit = equiHit;
				_EquiAttribute.S_wg = 0;
			}
			else if (equiSpecies == 3)
			{
				//刷新数据
				_EquiAttribute.equiSprite = equiSprite;
				//属性刷新
				_EquiAttribute.SX访问器_装备品质 = equiQuality;
				_EquiAttribute.SX访问器_装备种类 = equiSpecies;
				_EquiAttribute.SX访问器_装备等级 = equiLevel;
				_EquiAttribute.SX访问器_装备颜色 = colorStr;
				//属性刷新
				_EquiAttribute.EquiHp = equiHp;
				_EquiAttribute.EquiDamage = equiDamage;
				_EquiAttribute.EquiAmor = equiAmor;
				_EquiAttribute.EquiCirt = equiCirt;
				_EquiAttribute.EquiMiss = equiMiss;
				_EquiAttribute.EquiSpeedMax = equiSpeedMax;
				//附加属性刷新
				_EquiAttribute.SX访问器_攻击加成 = equiAddDamage;
				_EquiAttribute.SX访问器_最终伤害加成 = equiAddEndDamage;
				_EquiAttribute.SX访问器_暴击率增加 = equiAddCirt;
				_EquiAttribute.SX访问器_暴击伤害加成 = equiAddCirtDamage;
				_EquiAttribute.SX访问器_速度增加 = equiAddSpeedMax;
				_EquiAttribute.SX访问器_防御加成 = equiAddAmor;
				_EquiAttribute.SX访问器_减伤加成 = equiAddRemDamage;
				_EquiAttribute.SX访问器_血量加成 = equiAddHp;
				_EquiAttribute.SX访问器_受暴击伤害 = equiAddRemCirtDamage;
				_EquiAttribute.SX访问器_闪避加成 = equiAddMiss;
				_EquiAttribute.SX访问器_吸血 = equiAddDrinkHp;
				_EquiAttribute.SX访问器_全属性 = equiAllAtt;
				_EquiAttribute.SX访问器_忽视防御 = equiNotArmor;
				_EquiAttribute.SX访问器_忽视闪避 = equiNotMiss;
				_EquiAttribute.SX访问器_强化次数 = 0;
				_EquiAttribute.SX访问器_装备武器种类 = equiWpSpecies;
				_EquiAttribute.SX访问器_文本 = getTMPDDD;
				_EquiAttribute.SX访问器_售卖价格 = sellGlod;
				_EquiAttribute.SX访问器_词条数量 = ctCount;
				_EquiAttribute.QHEquiAmor = equiAmor;
				_EquiAttribute.QHEquiCirt = equiCirt;
				_EquiAttribute.QHEquiDamage = equiDamage;
				_EquiAttribute.QHEquiHp = equiHp;
				_EquiAttribute.QHEquiMiss = equiMiss;
				_EquiAttribute.QHEquiSpeedMax = equiSpeedMax;
				_EquiAttribute.EquiHit = equiHit;
				_EquiAttribute.QHEquiHit = equiHit;
				_EquiAttribute.S_wg = 0;

			}
		}

	}
	/// <summary>
	/// Pays the same level + quality × 2 as sellGlod. Nothing is cleared, so the rolled state stays
	/// in the fields until the next RandomEqui.
	/// </summary>
	public void SellItem()
	{
		GameManager.instance.player.Gold += equiLevel + equiQuality * 2;
	}
	void Update()
	{
		Input.GetKeyDown(KeyCode.Q);
	}
}
