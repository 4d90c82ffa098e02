/*
 * The upper bar shows HP/HPMax, and the lower bar drains toward it at speed per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHPUI : MonoBehaviour
{
    public Image upHP;
    public Image dowmHP;
    public float speed;

    void Update()
    {
        upHP.fillAmount = GameManager.instance.player.HP / GameManager.instance.player.HPMax;
        if (dowmHP.fillAmount > upHP.fillAmount)
        {
            dowmHP.fillAmount -= Time.deltaTime * speed;
        }
        // Healing makes the lower bar snap up at once.
        if (dowmHP.fillAmount <= upHP.fillAmount)
        {
            dowmHP.fillAmount = upHP.fillAmount;
        }
    }
}
