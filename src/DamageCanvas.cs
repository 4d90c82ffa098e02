/*
 * Shows a text label that travels along an arc from _thisPos to _thisPos plus _Dis and then hides
 * itself. Show starts the coroutine. Each fixed-update step slerps around a center set _h below
 * the midpoint, advancing the fraction by deltaTime times _speed from _startTime until it reaches
 * 0.99.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DamageCanvas : MonoBehaviour
{
    public TMP_Text textOBJ;

    public void Show(Vector3 _thisPos, Vector3 _Dis, float _h, float _speed,string _text, Color _color,float _startTime = 0)
    {
        StartCoroutine(ShowIE( _thisPos,  _Dis,  _h,  _speed, _text,  _color, _startTime));
    }

   IEnumerator ShowIE(Vector3 _thisPos, Vector3 _Dis, float _h, float _speed, string _text, Color _color ,float _startTime = 0)
    {
        textOBJ.text = _text;
        textOBJ.color = _color;
        while (_startTime < 0.99f)
        {
            // Example: a start of (0,0,0), _Dis of (2,0,0) and _h of 1 give a center of (1,-1,0).
            Vector3 m_Pos = (_thisPos + (_Dis + _thisPos)) / 2;
            m_Pos -= new Vector3(0, _h, 0);
            // The start vector is read from the current position on each pass, so the arc begins
            // wherever the object sits when Show is called, and each step bends from where the
            // last one ended.
            Vector3 m_StartRelCenter
                = transform.position - m_Pos;
            Vector3 m_EndRelCenter
                = _Dis + _thisPos - m_Pos;

            transform.position
                = Vector3.Slerp(m_StartRelCenter, m_EndRelCenter, _startTime += Time.deltaTime *_speed);

            transform.position += m_Pos;
            yield return  new WaitForFixedUpdate();
        }
        // A _startTime of 0.99 or more skips the loop and hides the label at once.
        gameObject.SetActive(false);
    }
}
