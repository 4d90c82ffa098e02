/*
 * Fires the opponent's arrow in a challenge. Its damage is taken from the shared pKData once, when
 * it is spawned. It is pushed out once along its up direction, hovers for a random moment, then
 * homes in on the player until it hits or the match ends.
 */
using UnityEngine;

/// <summary>
/// 挑战对手的滞空连射 箭射向玩家
/// </summary>
public class ShotOBJTwo : MonoBehaviour
{
    public float moveSpeed;
    public float dalytime;
    public float stotime;
    public float damage;
    Player player;
    Rigidbody2D rig;

    void Awake()
    {
        // 伤害按对手的武器伤害 攻击 武器品质 计算 同ShotOBJ
        PKData pKData = GameManager.instance.pKData;
        // Example: wqDamage 100, damage 50 and ZBpz 10 give Random.Range(100, 150); a roll of 120
        // times 0.09 is 10.8, which rounds up to 11.
        damage = Mathf.CeilToInt(Random.Range(pKData.wqDamage, (pKData.wqDamage + pKData.damage) * pKData.ZBpz / 10f) * 0.09f);
        player = GameManager.instance.player;
    }
    void Start()
    {
        stotime = Random.Range(0.2f, 0.6f);
        rig = GetComponent<Rigidbody2D>();
        rig.AddForce(transform.up * moveSpeed, ForceMode2D.Impulse);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !Over())
        {
            player.HP -= damage;
            UIManager.instance.ShowText(player.transform,
                new Vector3(Random.Range(-0.88f, 0f), Random.Range(-0.5f, 0.5f)), Random.Range(0.1f, 0.25f), Random.Range(0.7f, 1.2f),
                damage.ToString(), Color.white, 0f);
            player.animator.Play("Player_takeDamage");
            // 多支箭同时打死只算一次输
            if (player.HP <= 0 && !player.IsPKDie)
            {
                player.PKDie();
            }
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// 挑战已结束: 对手或玩家倒下 或玩家离场
    /// </summary>
    bool Over()
    {
        return !GameManager.instance.IsPKC || player.IsPKDie;
    }
    void Update()
    {
        // Checked before moving, so leftover arrows vanish once IsPKC is cleared or the player has
        // lost.
        if (Over())
        {
            Destroy(gameObject);
            return;
        }
        dalytime += Time.deltaTime;
        if (dalytime > stotime)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, moveSpeed * 3 * Time.deltaTime);
        }
    }
}
