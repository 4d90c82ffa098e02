/*
 * Fills a ranking panel from the shared static phbstr text. Each board is a block of ten
 * CRLF-separated "name,count" rows, picked by a row offset and shown as a name column and a count
 * column. The record view instead shows the part of phbstr after the first '-' and hides b1 and
 * b2. phbstr must be assigned before any button method runs.
 */
using UnityEngine;
using TMPro;

public class PHB : MonoBehaviour
{
  public static string phbstr;
  public string namePHB;
  public string coutPHB;
  public TMP_Text nemetmp;
  public TMP_Text couttmp;
  public TMP_Text teitou;
  public TMP_Text tiaozhanjilu;
  public TMP_Text b1;
  public TMP_Text b2;
  public GameObject panl;
  public void PHBleve()
    {
    FYPHB("等级排行榜 单位:级数", 0);
    }
  public void PHBnowta() 
    {
    FYPHB("今日爬塔排行榜 单位:层数", 10);
    }
  public void PHBoldta() 
    {
    FYPHB("历史最高爬塔排行榜 单位:层数", 20);
    }
  public void PHBkill() 
    {
    FYPHB("杀怪排行榜 单位:杀怪数量(仅限地牢小怪)", 30);
    }
  public void PHBTZ() 
  {
    FYPHB("挑战排行榜 单位:积分", 40);
    }
  public void PHBTZJL()
    {
    teitou.text = "最近10条战报";
    nemetmp.text = "";
    couttmp.text = "";
    namePHB = "";
    coutPHB = "";
    b1.gameObject.SetActive(false);
    b2.gameObject.SetActive(false);
    tiaozhanjilu.text = phbstr.Split('-')[1];
    panl.SetActive(true);
    }
    private void FYPHB(string _btTEXT, int _addint)
  {
    nemetmp.text = "";
    couttmp.text = "";
    namePHB = "";
    coutPHB = "";
    tiaozhanjilu.text = "";
    teitou.text = _btTEXT;
    b1.gameObject.SetActive(true);
    b2.gameObject.SetActive(true);
    string[] sshuju = phbstr.Split(new string[] { "\r\n" },System.StringSplitOptions.None);
    for (int i = 0; i < 10; i++)
    {
      string[] row = sshuju[i + _addint].Split(',');
      // The tenth row gets no trailing CRLF, so both columns end on the same line.
      if (i < 9)
      {
        namePHB = namePHB + row[0] + "\r\n";
        coutPHB = coutPHB + row[1] + "\r\n";
      }
      else
      {
        namePHB += row[0];
        coutPHB += row[1];
      }
    }
    nemetmp.text = namePHB;
    couttmp.text = coutPHB;
    panl.SetActive(true);
  }
}
