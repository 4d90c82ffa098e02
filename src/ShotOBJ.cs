/*
 * Player projectile aimed at GameManager's current monster. Awake rolls its damage and caches that
 * monster, Start launches it, and Update steers it toward the monster after a random delay. The
 * trigger handler applies the damage to the cached monster, or to its pKData in mode 999, then
 * destroys the shot.
 */
using UnityEngine;

public class ShotOBJ : MonoBehaviour
{
    public float moveSpeed;
    public float dalytime;
    public float stotime;
    public float damage;
    Manster manster;
    Rigidbody2D rig;

    void Awake()
    {
        // Rolls between weapon damage and (weapon + player damage) × quality ÷ 10, scales by 0.09
        // and rounds up. Weapon 10, player 20 and quality 5 give a range of 10 to 15; a roll of 12
        // gives 1.08, so damage is 2.
        damage = Mathf.CeilToInt(Random.Range(GameManager.instance.player.weaponAttribute.EquiDamage,
           (GameManager.instance.player.weaponAttribute.EquiDamage + GameManager.instance.player.Damage) * GameManager.instance.player.weaponAttribute.SX访问器_装备品质 / 10f) * 0.09f);
        manster = GameManager.instance.MansterInfo;
    }
    void Start()
    {
        stotime = Random.Range(0.2f, 0.6f);
        rig = GetComponent<Rigidbody2D>();
        rig.AddForce(transform.up * moveSpeed, ForceMode2D.Impulse);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("manster"))
        {
            // Damage goes to the monster cached in Awake, not to the collider that was hit.
            if (manster.GameMode != 999)
            {
                manster.HP -= damage;
                UIManager.instance.ShowText(manster.transform,
               new Vector3(Random.Range(0f, 0.88f), Random.Range(-0.5f, 0.5f)), Random.Range(0.1f, 0.25f), Random.Range(0.7f, 1.2f),
               damage.ToString(), Color.white, 0f);
                if (manster.HP <= 0)
                {
                    manster.Die();
                }
                UIManager.instance.MansterInfoTMPShow(true);
                if (manster.mansterIndx != -1)
                {
                    manster.animator.Play("takeDamage");
                }
                else
                {
                    manster.animator.Play("dcr");
                }
                Destroy(gameObject);
            }
            else if (manster.GameMode == 999)
            {
                manster.pKData.hp -= damage;

                UIManager.instance.ShowText(manster.transform,
                    new Vector3(Random.Range(0f, 0.88f), Random.Range(-0.5f, 0.5f)), Random.Range(0.1f, 0.25f), Random.Range(0.7f, 1.2f),
                    damage.ToString(), Color.white, 0f);
                if (manster.pKData.hp <= 0)
                {
                    manster.PKDIE();
                }
                UIManager.instance.MansterInfoTMPShow(true);
                manster.animator.Play("takeDamage");
                Destroy(gameObject);
            }

        }
    }
    void Update()
    {
        dalytime += Time.deltaTime;
        if (dalytime > stotime)
        {
            // Unity's == also treats a destroyed Manster as null, so a shot that outlives its
            // target removes itself and hides the info text.
            if (manster == null)
            {
                UIManager.instance.MansterInfoTMPShow(false);
                Destroy(gameObject);
                return;
            }
            transform.position = Vector2.MoveTowards(transform.position, manster.transform.position, moveSpeed * 3 * Time.deltaTime);
        }
    }
}
