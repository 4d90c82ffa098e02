/*
 * Drives an equipment reroll panel for four player slots: the weapon, helmet, hand and eye
 * attributes on GameManager.instance.player. updataXCTUI copies each slot's text and sprite from
 * UIManager and labels each slot's button with a cost chosen by the slot's SX访问器_装备品质. XCTBUTTON
 * takes a slot index, checks quality and Gold, deducts the cost and passes that slot's
 * EquiAttribute to XTCFUN. XTCFUN zeroes every bonus field, rolls a fresh set of random lines into
 * those fields and into a colored text, then refreshes UIManager and this panel. The cost table
 * appears twice, in the button captions and in the charge, so the two must be changed together.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class XCT : MonoBehaviour
{
	/// <summary>
	/// Slot texts for this panel, in the order weapon, helmet, hand, eye; updataXCTUI fills each
	/// from the matching UIManager text.
	/// </summary>
	public TMP_Text wpTMP;

	public TMP_Text hmTMP;

	public TMP_Text hdTMP;

	public TMP_Text eyeTMP;

	/// <summary>
	/// Button captions, set to either "无法洗练" or "洗练" plus a gold cost taken from the slot's
	/// quality.
	/// </summary>
	public TMP_Text btWP;

	public TMP_Text btHM;

	public TMP_Text bthd;

	public TMP_Text bteye;

	/// <summary>
	/// Slot images, given the sprites of UIManager's matching ...Sprite2 images.
	/// </summary>
	public Image wpSP;

	public Image hmSP;

	public Image hdSP;

	public Image eyeSP;

	/// <summary>
	/// Mirrors the four slots from UIManager, then relabels the four buttons. Quality below 2 shows
	/// "无法洗练"; qualities 2, 3, 4, 5 and 6 show costs of 233, 500, 1000, 2333 and 5000 G. A quality
	/// above 6 matches no branch, so that button keeps its previous caption.
	/// </summary>
	public void updataXCTUI()
	{
		// Texts and sprites are read from UIManager at the moment of the call, so this panel shows
		// whatever UIManager holds then.
		wpTMP.text = UIManager.instance.武器TMP.text;
		hmTMP.text = UIManager.instance.护甲TMP.text;
		hdTMP.text = UIManager.instance.假发TMP.text;
		eyeTMP.text = UIManager.instance.眼镜TMP.text;
		wpSP.sprite = UIManager.instance.武器Sprite2.sprite;
		hmSP.sprite = UIManager.instance.护甲Sprite2.sprite;
		hdSP.sprite = UIManager.instance.假发Sprite2.sprite;
		eyeSP.sprite = UIManager.instance.眼镜Sprite2.sprite;
		// Example: a weapon of quality 4 gets "洗练" with "1000G" on a second line, since \r\n
		// splits the caption in two.
		if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 < 2)
		{
			btWP.text = "无法洗练";
		}
		else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 2)
		{
			btWP.text = "洗练\r\n233G";
		}
		else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 3)
		{
			btWP.text = "洗练\r\n500G";
		}
		else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 4)
		{
			btWP.text = "洗练\r\n1000G";
		}
		else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 5)
		{
			btWP.text = "洗练\r\n2333G";
		}
		else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 6)
		{
			btWP.text = "洗练\r\n5000G";
		}
		// Same quality-to-cost table as the weapon button, applied to helmetAttibute.
		if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 < 2)
		{
			btHM.text = "无法洗练";
		}
		else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 2)
		{
			btHM.text = "洗练\r\n233G";
		}
		else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 3)
		{
			btHM.text = "洗练\r\n500G";
		}
		else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 4)
		{
			btHM.text = "洗练\r\n1000G";
		}
		else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 5)
		{
			btHM.text = "洗练\r\n2333G";
		}
		else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 6)
		{
			btHM.text = "洗练\r\n5000G";
		}
		// Same table again for handAttibute.
		if (GameManager.instance.player.handAttibute.SX访问器_装备品质 < 2)
		{
			bthd.text = "无法洗练";
		}
		else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 2)
		{
			bthd.text = "洗练\r\n233G";
		}
		else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 3)
		{
			bthd.text = "洗练\r\n500G";
		}
		else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 4)
		{
			bthd.text = "洗练\r\n1000G";
		}
		else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 5)
		{
			bthd.text = "洗练\r\n2333G";
		}
		else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 6)
		{
			bthd.text = "洗练\r\n5000G";
		}
		// Same table again for eyeAttibute.
		if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 < 2)
		{
			bteye.text = "无法洗练";
		}
		else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 2)
		{
			bteye.text = "洗练\r\n233G";
		}
		else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 3)
		{
			bteye.text = "洗练\r\n500G";
		}
		else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 4)
		{
			bteye.text = "洗练\r\n1000G";
		}
		else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 5)
		{
			bteye.text = "洗练\r\n2333G";
		}
		else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 6)
		{
			bteye.text = "洗练\r\n5000G";
		}
	}

	/// <summary>
	/// Button handler. _mode picks the slot: 0 weapon, 1 helmet, 2 hand, 3 eye. Quality below 2
	/// shows a message and stops. Otherwise the cost from the quality table is charged only when
	/// Gold covers it, and then the message, the deduction and the reroll run in that order. With
	/// too little gold only a message shows and the item is left as it was. Quality above 6 falls
	/// through every branch with no message and no charge.
	/// </summary>
	public void XCTBUTTON(int _mode)
	{
		if (_mode == 0)
		{
			if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 < 2)
			{
				// All messages use the same RGB color (1, 0.843, 0) and go through
				// UIManager.instance.PickItem.
				UIManager.instance.PickItem("辣鸡装备不能洗练", new Color(1f, 0.84313726f, 0f, 1f));
				return;
			}
			if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 2)
			{
				// Gold - 233 >= 0 is the same test as Gold >= 233, so an exact balance is
				// accepted: with 233 gold the charge runs and Gold ends at 0.
				if (GameManager.instance.player.Gold - 233f >= 0f)
				{
					UIManager.instance.PickItem("金币 -233", new Color(1f, 0.84313726f, 0f, 1f));
					// The charge comes before the reroll, and XTCFUN returns nothing, so the gold
					// is spent whatever lines the roll produces.
					GameManager.instance.player.Gold -= 233f;
					XTCFUN(GameManager.instance.player.weaponAttribute);
				}
				else
				{
					UIManager.instance.PickItem("需要233金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 3)
			{
				if (GameManager.instance.player.Gold - 500f >= 0f)
				{
					UIManager.instance.PickItem("金币 -500", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 500f;
					XTCFUN(GameManager.instance.player.weaponAttribute);
				}
				else
				{
					UIManager.instance.PickItem("需要500金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 4)
			{
				if (GameManager.instance.player.Gold - 1000f >= 0f)
				{
					UIManager.instance.PickItem("金币 -1000", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 1000f;
					XTCFUN(GameManager.instance.player.weaponAttribute);
				}
				else
				{
					UIManager.instance.PickItem("需要1000金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 5)
			{
				if (GameManager.instance.player.Gold - 2333f >= 0f)
				{
					UIManager.instance.PickItem("金币 -2333", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 2333f;
					XTCFUN(GameManager.instance.player.weaponAttribute);
				}
				else
				{
					UIManager.instance.PickItem("需要2333金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.weaponAttribute.SX访问器_装备品质 == 6)
			{
				if (GameManager.instance.player.Gold - 5000f >= 0f)
				{
					UIManager.instance.PickItem("金币 -5000", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 5000f;
					XTCFUN(GameManager.instance.player.weaponAttribute);
				}
				else
				{
					UIManager.instance.PickItem("需要5000金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
		}
		else if (_mode == 1)
		{
			// Same flow as mode 0, on helmetAttibute.
			if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 < 2)
			{
				UIManager.instance.PickItem("辣鸡装备不能洗练", new Color(1f, 0.84313726f, 0f, 1f));
				return;
			}
			if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 2)
			{
				if (GameManager.instance.player.Gold - 233f >= 0f)
				{
					UIManager.instance.PickItem("金币 -233", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 233f;
					XTCFUN(GameManager.instance.player.helmetAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要233金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 3)
			{
				if (GameManager.instance.player.Gold - 500f >= 0f)
				{
					UIManager.instance.PickItem("金币 -500", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 500f;
					XTCFUN(GameManager.instance.player.helmetAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要500金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 4)
			{
				if (GameManager.instance.player.Gold - 1000f >= 0f)
				{
					UIManager.instance.PickItem("金币 -1000", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 1000f;
					XTCFUN(GameManager.instance.player.helmetAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要1000金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 5)
			{
				if (GameManager.instance.player.Gold - 2333f >= 0f)
				{
					UIManager.instance.PickItem("金币 -2333", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 2333f;
					XTCFUN(GameManager.instance.player.helmetAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要2333金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.helmetAttibute.SX访问器_装备品质 == 6)
			{
				if (GameManager.instance.player.Gold - 5000f >= 0f)
				{
					UIManager.instance.PickItem("金币 -5000", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 5000f;
					XTCFUN(GameManager.instance.player.helmetAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要5000金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
		}
		else if (_mode == 2)
		{
			// Same flow as mode 0, on handAttibute.
			if (GameManager.instance.player.handAttibute.SX访问器_装备品质 < 2)
			{
				UIManager.instance.PickItem("辣鸡装备不能洗练", new Color(1f, 0.84313726f, 0f, 1f));
				return;
			}
			if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 2)
			{
				if (GameManager.instance.player.Gold - 233f >= 0f)
				{
					UIManager.instance.PickItem("金币 -233", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 233f;
					XTCFUN(GameManager.instance.player.handAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要233金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 3)
			{
				if (GameManager.instance.player.Gold - 500f >= 0f)
				{
					UIManager.instance.PickItem("金币 -500", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 500f;
					XTCFUN(GameManager.instance.player.handAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要500金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 4)
			{
				if (GameManager.instance.player.Gold - 1000f >= 0f)
				{
					UIManager.instance.PickItem("金币 -1000", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 1000f;
					XTCFUN(GameManager.instance.player.handAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要1000金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 5)
			{
				if (GameManager.instance.player.Gold - 2333f >= 0f)
				{
					UIManager.instance.PickItem("金币 -2333", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 2333f;
					XTCFUN(GameManager.instance.player.handAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要2333金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.handAttibute.SX访问器_装备品质 == 6)
			{
				if (GameManager.instance.player.Gold - 5000f >= 0f)
				{
					UIManager.instance.PickItem("金币 -5000", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 5000f;
					XTCFUN(GameManager.instance.player.handAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要5000金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
		}
		else
		{
			// 3 is the last accepted mode; any other value, including a negative one, does
			// nothing.
			if (_mode != 3)
			{
				return;
			}
			// Same flow as mode 0, on eyeAttibute.
			if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 < 2)
			{
				UIManager.instance.PickItem("辣鸡装备不能洗练", new Color(1f, 0.84313726f, 0f, 1f));
				return;
			}
			if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 2)
			{
				if (GameManager.instance.player.Gold - 233f >= 0f)
				{
					UIManager.instance.PickItem("金币 -233", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 233f;
					XTCFUN(GameManager.instance.player.eyeAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要233金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 3)
			{
				if (GameManager.instance.player.Gold - 500f >= 0f)
				{
					UIManager.instance.PickItem("金币 -500", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 500f;
					XTCFUN(GameManager.instance.player.eyeAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要500金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 4)
			{
				if (GameManager.instance.player.Gold - 1000f >= 0f)
				{
					UIManager.instance.PickItem("金币 -1000", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 1000f;
					XTCFUN(GameManager.instance.player.eyeAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要1000金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 5)
			{
				if (GameManager.instance.player.Gold - 2333f >= 0f)
				{
					UIManager.instance.PickItem("金币 -2333", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 2333f;
					XTCFUN(GameManager.instance.player.eyeAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要2333金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
			else if (GameManager.instance.player.eyeAttibute.SX访问器_装备品质 == 6)
			{
				if (GameManager.instance.player.Gold - 5000f >= 0f)
				{
					UIManager.instance.PickItem("金币 -5000", new Color(1f, 0.84313726f, 0f, 1f));
					GameManager.instance.player.Gold -= 5000f;
					XTCFUN(GameManager.instance.player.eyeAttibute);
				}
				else
				{
					UIManager.instance.PickItem("需要5000金币", new Color(1f, 0.84313726f, 0f, 1f));
				}
			}
		}
	}

	/// <summary>
	/// Rerolls one item in place. Every bonus field is cleared first because each rolled line adds
	/// to its field with +=; without the reset, the values from the old lines would stay on the
	/// item. The number of lines depends on quality. Each line's kind is drawn on its own, so a
	/// kind can repeat, and then its values add up. The finished text replaces SX访问器_文本.
	/// </summary>
	public void XTCFUN(EquiAttribute _equiAttribute)
	{
		_equiAttribute.SX访问器_减伤加成 = 0f;
		_equiAttribute.SX访问器_受暴击伤害 = 0f;
		_equiAttribute.SX访问器_吸血 = 0f;
		_equiAttribute.SX访问器_攻击加成 = 0f;
		_equiAttribute.SX访问器_暴击伤害加成 = 0f;
		_equiAttribute.SX访问器_暴击率增加 = 0f;
		_equiAttribute.SX访问器_最终伤害加成 = 0f;
		_equiAttribute.SX访问器_血量加成 = 0f;
		_equiAttribute.SX访问器_速度增加 = 0f;
		_equiAttribute.SX访问器_闪避加成 = 0f;
		_equiAttribute.SX访问器_防御加成 = 0f;
		_equiAttribute.SX访问器_全属性 = 0f;
		_equiAttribute.SX访问器_忽视防御 = 0f;
		_equiAttribute.SX访问器_忽视闪避 = 0f;
		// If the quality is outside 2..6, lineEnd stays 0. The line count then becomes -1 and the loop
		// adds no lines.
		int lineEnd = 0;
		// Range(int, int) excludes its max. For quality 2, a 13% roll makes lineEnd 2 or 3, which
		// gives 1 or 2 lines; otherwise lineEnd is exactly 2, which gives 1 line.
		if (_equiAttribute.SX访问器_装备品质 == 2)
		{
			// This 13% chance of the wider range is the same for every quality.
			if (UnityEngine.Random.Range(0f, 100f) < 13f)
			{
				lineEnd = UnityEngine.Random.Range(2, 4);
			}
			else
			{
				lineEnd = UnityEngine.Random.Range(2, 3);
			}
		}
		else if (_equiAttribute.SX访问器_装备品质 == 3)
		{
			// Quality 3: 1 to 3 lines on the 13% roll, otherwise 1 or 2.
			if (UnityEngine.Random.Range(0f, 100f) < 13f)
			{
				lineEnd = UnityEngine.Random.Range(2, 5);
			}
			else
			{
				lineEnd = UnityEngine.Random.Range(2, 4);
			}
		}
		else if (_equiAttribute.SX访问器_装备品质 == 4)
		{
			// Quality 4: lineEnd 3 to 5 gives 2 to 4 lines on the 13% roll, otherwise 2 or 3
			// lines.
			if (UnityEngine.Random.Range(0f, 100f) < 13f)
			{
				lineEnd = UnityEngine.Random.Range(3, 6);
			}
			else
			{
				lineEnd = UnityEngine.Random.Range(3, 5);
			}
		}
		else if (_equiAttribute.SX访问器_装备品质 == 5)
		{
			// Quality 5: 4 to 8 lines on the 13% roll, otherwise 4 to 6.
			if (UnityEngine.Random.Range(0f, 100f) < 13f)
			{
				lineEnd = UnityEngine.Random.Range(5, 10);
			}
			else
			{
				lineEnd = UnityEngine.Random.Range(5, 8);
			}
		}
		else if (_equiAttribute.SX访问器_装备品质 == 6)
		{
			// Quality 6: 7 to 9 lines on the 13% roll, otherwise 7 or 8.
			if (UnityEngine.Random.Range(0f, 100f) < 13f)
			{
				lineEnd = UnityEngine.Random.Range(8, 11);
			}
			else
			{
				lineEnd = UnityEngine.Random.Range(8, 10);
			}
		}
		// The line count is lineEnd - 1 because the loop starts at 1.
		_equiAttribute.SX访问器_词条数量 = lineEnd - 1;
		// Each line is prefixed with \r\n, so the finished text opens with a line break before its
		// first line.
		string text = "";
		for (int i = 1; i < lineEnd; i++)
		{
			if (i == 1)
			{
				text = text + "\r\n<color=" + _equiAttribute.SX访问器_装备颜色 + ">";
			}
			else
			{
				text = text + "\r\n<color=" + _equiAttribute.SX访问器_装备颜色 + ">";
			}
			int kind = 0;
			// One roll picks a band. Below 6.6 gives kind 13 or 14; 6.6 up to 15.5 gives 10, 11 or
			// 12; the rest gives 1 to 9. So about 6.6% of lines are speed or all-attribute, about
			// 8.9% are kinds 10 to 12, and about 84.5% are kinds 1 to 9.
			float kindRoll = UnityEngine.Random.Range(0f, 100f);
			if (kindRoll < 6.6f)
			{
				kind = UnityEngine.Random.Range(13, 15);
			}
			else if (kindRoll < 15.5f)
			{
				kind = UnityEngine.Random.Range(10, 13);
			}
			else
			{
				kind = UnityEngine.Random.Range(1, 10);
			}
			if (kind == 1)
			{
				// The draw runs from 品质 up to 等级 + 品质 plus a second random term whose upper bound
				// grows with 品质 * 等级 / 2.5. Example: quality 3 and level 10 give that inner bound
				// as 3 + 12 = 15. The result is capped at 19, then halved when 装备种类 is above 1, so
				// such items get at most 9.5 per line.
				float hp = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备品质 * _equiAttribute.SX访问器_装备等级 / 2.5f)));
				hp = ((hp <= 19f) ? hp : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					hp /= 2f;
				}
				// += lets a second line of the same kind stack on the first.
				_equiAttribute.SX访问器_血量加成 += hp;
				text = text + "生命     +" + hp + "%";
			}
			else if (kind == 2)
			{
				// Same formula and caps as the health line, added to SX访问器_攻击加成.
				float att = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备品质 * _equiAttribute.SX访问器_装备等级 / 2.5f)));
				att = ((att <= 19f) ? att : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					att /= 2f;
				}
				_equiAttribute.SX访问器_攻击加成 += att;
				text = text + "攻击     +" + att + "%";
			}
			else if (kind == 3)
			{
				// Same formula and caps, added to SX访问器_防御加成.
				float amor = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备品质 * _equiAttribute.SX访问器_装备等级 / 2.5f)));
				amor = ((amor <= 19f) ? amor : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					amor /= 2f;
				}
				_equiAttribute.SX访问器_防御加成 += amor;
				text = text + "防御     +" + amor + "%";
			}
			else if (kind == 4)
			{
				// Same formula and caps, added to SX访问器_暴击率增加.
				float cirt = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备品质 * _equiAttribute.SX访问器_装备等级 / 2.5f)));
				cirt = ((cirt <= 19f) ? cirt : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					cirt /= 2f;
				}
				_equiAttribute.SX访问器_暴击率增加 += cirt;
				text = text + "暴击率   +" + cirt + "%";
			}
			else if (kind == 5)
			{
				// Unlike kinds 1 to 4, 6 and 10, this inner bound uses 等级 / 2.5 without the 品质
				// factor, so it grows more slowly: quality 3 and level 10 give 3 + 4 = 7 instead
				// of 15.
				float miss = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备等级 / 2.5f)));
				miss = ((miss <= 19f) ? miss : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					miss /= 2f;
				}
				_equiAttribute.SX访问器_闪避加成 += miss;
				text = text + "闪避     +" + miss + "%";
			}
			else if (kind == 6)
			{
				// Crit damage uses the faster 品质 * 等级 bound, like kinds 1 to 4.
				float cirtDamage = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备品质 * _equiAttribute.SX访问器_装备等级 / 2.5f)));
				cirtDamage = ((cirtDamage <= 19f) ? cirtDamage : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					cirtDamage /= 2f;
				}
				_equiAttribute.SX访问器_暴击伤害加成 += cirtDamage;
				text = text + "暴击伤害 +" + cirtDamage + "%";
			}
			else if (kind == 7)
			{
				// Uses the slower 等级 / 2.5 bound, like the dodge line; the caption shows it with a
				// minus sign.
				float remCirtDamage = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备等级 / 2.5f)));
				remCirtDamage = ((remCirtDamage <= 19f) ? remCirtDamage : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					remCirtDamage /= 2f;
				}
				_equiAttribute.SX访问器_受暴击伤害 += remCirtDamage;
				text = text + "受到暴伤 -" + remCirtDamage + "%";
			}
			else if (kind == 8)
			{
				// Slower bound again. This caption puts the value before the label rather than
				// after it.
				float notArmor = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备等级 / 2.5f)));
				notArmor = ((notArmor <= 19f) ? notArmor : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					notArmor /= 2f;
				}
				_equiAttribute.SX访问器_忽视防御 += notArmor;
				text = text + notArmor + "% 无视50%防";
			}
			else if (kind == 9)
			{
				// Slower bound, with the value placed before the label.
				float notMiss = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备等级 / 2.5f)));
				notMiss = ((notMiss <= 19f) ? notMiss : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					notMiss /= 2f;
				}
				_equiAttribute.SX访问器_忽视闪避 += notMiss;
				text = text + notMiss + "% 无视闪避";
			}
			else if (kind == 10)
			{
				// Final damage uses the faster 品质 * 等级 bound, like kinds 1 to 4.
				float endDamage = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备品质 * _equiAttribute.SX访问器_装备等级 / 2.5f)));
				endDamage = ((endDamage <= 19f) ? endDamage : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					endDamage /= 2f;
				}
				_equiAttribute.SX访问器_最终伤害加成 += endDamage;
				text = text + "最终伤害 +" + endDamage + "%";
			}
			else if (kind == 11)
			{
				// Slower bound, with the value placed before the label.
				float drinkHp = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备等级 / 2.5f)));
				drinkHp = ((drinkHp <= 19f) ? drinkHp : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					drinkHp /= 2f;
				}
				_equiAttribute.SX访问器_吸血 += drinkHp;
				text = text + drinkHp + "%吸取1-3%HP";
			}
			else if (kind == 12)
			{
				// Slower bound, shown with a minus sign.
				float remDamage = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + (int)(_equiAttribute.SX访问器_装备等级 / 2.5f)));
				remDamage = ((remDamage <= 19f) ? remDamage : 19f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					remDamage /= 2f;
				}
				_equiAttribute.SX访问器_减伤加成 += remDamage;
				text = text + "受到伤害 -" + remDamage + "%";
			}
			else if (kind == 13)
			{
				// The float lower bound (品质 + 0f) selects the float overload of Range. The draw is
				// divided by 12 and capped at 1 before any halving. Example: a draw of 18 gives
				// 1.5, which is capped to 1, or to 0.5 on items whose 装备种类 is above 1. It is shown
				// with one decimal via "f1" and has no percent sign.
				float speed = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质 + 0f, _equiAttribute.SX访问器_装备等级 + _equiAttribute.SX访问器_装备品质 + UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质, _equiAttribute.SX访问器_装备品质 + _equiAttribute.SX访问器_装备等级 / 2.5f)) / 12f;
				speed = ((speed <= 1f) ? speed : 1f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					speed /= 2f;
				}
				_equiAttribute.SX访问器_速度增加 += speed;
				text = text + "速度     +" + speed.ToString("f1");
			}
			else if (kind == 14)
			{
				// All-attribute ignores level. Quality 6 draws from 5 to 7; other qualities draw
				// from 品质 - 1 to 6, and results below 4 are raised to 4. Example: quality 2 draws
				// from 1 to 6, so about three fifths of its draws land exactly on 4.
				float allAtt = 0f;
				if (_equiAttribute.SX访问器_装备品质 == 6)
				{
					allAtt = UnityEngine.Random.Range(5f, 7f);
				}
				else
				{
					allAtt = UnityEngine.Random.Range(_equiAttribute.SX访问器_装备品质 - 1, 6f);
				}
				allAtt = ((allAtt >= 4f) ? allAtt : 4f);
				allAtt = ((allAtt <= 7f) ? allAtt : 7f);
				if (_equiAttribute.SX访问器_装备种类 > 1)
				{
					allAtt /= 2f;
				}
				_equiAttribute.SX访问器_全属性 += allAtt;
				text = text + "全属性  +" + allAtt.ToString("f1") + "%";
			}
			// Each line is closed here, so every line carries its own color tag.
			text += "</color>";
		}
		// With zero lines the loop never runs, so the stored text is the empty string.
		_equiAttribute.SX访问器_文本 = text;
		// UIManager is refreshed before updataXCTUI, which copies UIManager's slot texts and
		// sprites, so the panel reads them after this refresh.
		UIManager.instance.UpdatePlayerEquiInfo();
		updataXCTUI();
	}
}
