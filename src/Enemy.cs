/*
 * Drives one enemy ship. At spawn it scales health, damage, rewards and speed first by the map
 * choice in playerStats and then by the player's difficulty. Each physics step it either drifts
 * forward or steers toward a position reported by a child enemyScout, while a looping coroutine
 * fires bullets or missiles whenever the scout says to shoot. Damage from enemyGetHit drains
 * health through decreasingHpBar, which pays gold and experience once and then hands off to
 * enemyDeath. Coming within 1.5 units of the player damages the player and destroys the enemy
 * without rewards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    [SerializeField] private GameObject bullet;
    [SerializeField] private GameObject missile;
    [SerializeField] private float bulletSpeed = 10f;
    [SerializeField] private float missileSpeed = 15f;
    /// <summary>
    /// Muzzle offset in the enemy's local space; it is rotated by the enemy's rotation before being
    /// added to its position, so shots follow the ship's heading.
    /// </summary>
    public Vector2 enemyShootPoint;
    [SerializeField] private float enemyFullHP = 10f;
    [SerializeField] private Image healthBar;
    [SerializeField] private GameObject shootEffect;

    private float enemyHP;
    [SerializeField]
    private float speed = 1f;
    [SerializeField]
    private float goldDrop = 10f;
    [SerializeField]
    private float expDrop = 10f;
    [SerializeField]
    public float normalAttackDamage = 10f;
    [SerializeField]
    public float missileAttackDamage = 20f;
    [SerializeField]
    private float attackSpeed = 0.5f;
    /// <summary>
    /// Start multiplies these with the player's difficulty: damage scales by difficulty times
    /// atkStrength, and full health by difficulty times hpStrength.
    /// </summary>
    private float atkStrength = 1f;
    private float hpStrength = 1.5f;
    
    private AudioSource audioSource;

    private GameObject player;
    private Rigidbody2D rb;

    private Vector2 targetPosition;
    private bool TargetMarked;
    public float distance;
    /// <summary>
    /// 0 while alive, set to 1 by decreasingHpBar after the kill so rewards are paid only once.
    /// </summary>
    public int enemyDead = 0;
    [SerializeField]
    private bool isElite;
    [SerializeField]
    private GameObject jet;
    private Animator anim;
    [SerializeField]
    private GameObject hpBarDisabled;
    private Collider2D col;
    /// <summary>
    /// Cleared by enemyDeath; FixedUpdate and the attack coroutine both check it, so a dying enemy
    /// stops moving and firing.
    /// </summary>
    private bool canMove = true;
    /// <summary>
    /// Counts proximity hits on the player; Update only acts while it is 0, so contact damage lands
    /// once.
    /// </summary>
    private int playerCollision;
    private SpriteRenderer spr;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = FindObjectOfType<Kamera>().GetComponent<AudioSource>();
        // mapDifficulty must run before the difficulty lines below so both factors stack. Example:
        // base health 10 with BackgroundChoice 2 becomes 30, and with difficulty 2 and hpStrength
        // 1.5 it ends at 90.
        mapDifficulty();
        spr = GetComponent<SpriteRenderer>();
        shootEffect.SetActive(false);
        col = GetComponent<BoxCollider2D>();
        anim = GetComponent<Animator>();
        jet.SetActive(false);

        checkForElite();
        player = GameObject.Find("Player");
        enemyFullHP *= FindObjectOfType<Player>().GetComponent<Player>().difficulty * hpStrength;
        normalAttackDamage *= FindObjectOfType<Player>().GetComponent<Player>().difficulty * atkStrength;
        missileAttackDamage *= FindObjectOfType<Player>().GetComponent<Player>().difficulty * atkStrength;
        expDrop = expDrop * FindObjectOfType<Player>().GetComponent<Player>().difficulty;
        // Gold gets an extra 0.7 factor: base 10 at choice 2 becomes 20, then 20 × 2 × 0.7 = 28 at
        // difficulty 2.
        goldDrop = goldDrop * FindObjectOfType<Player>().GetComponent<Player>().difficulty * .7f;
        rb = GetComponent<Rigidbody2D>();
        // Current health starts full only after every multiplier has been applied.
        enemyHP = enemyFullHP;
        StartCoroutine(timeBetweenAttacks());
        // Caps the enemy's lifetime at 120 seconds whether or not it dies.
        delayedDestroy();
    }

    // Update is called once per frame
    void Update()
    {
        if(player != null)
        {distance = Vector3.Distance(player.transform.position, transform.position);
            // Contact within 1.5 units hurts the player for a fixed 10 and calls enemyDeath
            // directly, so enemyKill's gold and experience are not granted.
            if(distance < 1.5f && enemyDead == 0 && playerCollision == 0)
            {
                FindObjectOfType<Player>().playerGetHit(10f);
                playerCollision++;
                enemyDeath();
            }}

        // The child enemyScout is queried every frame; targetPosition is copied only while a
        // target is marked, and the previous value is kept otherwise.
        TargetMarked = GetComponentInChildren<enemyScout>().targetMarked;
        if(TargetMarked){
            targetPosition = GetComponentInChildren<enemyScout>().targetPosition;
        }
    }
    private void FixedUpdate()
    {
        if (canMove)
        {
            updateMovement();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Bullet"))
        {
            playSound(FindObjectOfType<Kamera>().getEnemyHitSound);
        }
        if (collision.gameObject.CompareTag("Missile"))
        {
            playSound(FindObjectOfType<Kamera>().getEnemyHitSound);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A trigger tagged Destroyer removes the enemy at once, skipping death effects and
        // rewards.
        if (collision.tag == "Destroyer")
        {
            Destroy(gameObject);
        }
    }

    private void delayedDestroy()
    {
            Destroy(gameObject, 120);
    }
    private void enemyBulletShoot()
    {
        GameObject bullet1 = Instantiate(bullet);
        // Spawn point is enemyShootPoint rotated into world space and added to the enemy position;
        // velocity runs along the negated right vector, the way the enemy faces.
        bullet1.transform.position = transform.position + ((transform.rotation) * enemyShootPoint);
        bullet1.transform.rotation = transform.rotation;
        Rigidbody2D rb1 = bullet1.GetComponent<Rigidbody2D>();
        rb1.velocity = (transform.right*-1 * bulletSpeed);
    }
    private void enemyMissileShoot()
    {
        GameObject missile1 = Instantiate(missile);
        missile1.transform.position = transform.position + ((transform.rotation) * enemyShootPoint);
        missile1.transform.rotation = transform.rotation;
        Rigidbody2D rb1 = missile1.GetComponent<Rigidbody2D>();
        rb1.velocity = (transform.right*-1 * missileSpeed);
    }
    public IEnumerator timeBetweenAttacks()
    {
        while (true)
        {
            // While the scout reports no shooting, the loop waits a single frame and checks again.
            if (GetComponentInChildren<enemyScout>().startShooting)
            {
                // Two random divisors vary the timing: with attackSpeed 0.5 the pre-shot wait is
                // 0.25 down to about 0.17 seconds, and the post-shot wait 0.5 down to 0.2 seconds.
                float randomness = Random.Range(1f, 2.5f);
                float randomness2 = Random.Range(2f, 3f);
                yield return new WaitForSeconds(attackSpeed/randomness2);
                // About four shots in five are bullets and the rest missiles; canMove blocks
                // firing once the enemy is dying.
                if (Random.value > 0.2f)
                {
                    if (canMove)
                    {
                        StartCoroutine(shootEffectCoroutine());
                        enemyBulletShoot();
                    }
                }
                else
                {
                    if (canMove)
                    {
                        StartCoroutine(shootEffectCoroutine());
                        enemyMissileShoot();
                    }
                }
                yield return new WaitForSeconds(attackSpeed/randomness);
            }
            yield return null;
        }
    }

    public void enemyGetHit(float value)
    {
        // StartCoroutine runs decreasingHpBar synchronously up to its first yield, which only
        // comes after a kill, so enemyHP is already lowered here and a killing hit gets no flash.
        StartCoroutine(decreasingHpBar(value));
        if(enemyHP>0)
        {
            StartCoroutine(getVisualHit());
        }
    }

    private void updateMovement()
    {
        if (!TargetMarked)
        {
            // Unmarked: Translate by half of speed per second along the negated right vector,
            // scaled by frame time.
            transform.Translate(transform.right * -1 * Time.deltaTime * .5f * speed);
        }
        else if (TargetMarked)
        { 
            Vector3 direction = (Vector3)targetPosition - transform.position;
            Vector3 targetVelocity = direction.normalized * speed * 1f;
            // Marked: velocity eases toward the target direction at speed, closing a fraction
            // equal to the frame time each step, and the ship turns so its negated right vector
            // points at the target.
            rb.velocity = Vector3.Lerp(rb.velocity,targetVelocity, Time.deltaTime);
            transform.right = direction*-1;
        }
    }

    private void checkForElite()
    {
        if (isElite)
        {
            jet.SetActive(true);
        }
    }

    private void enemyKill()
    {
        if (GameObject.Find("Player") != null)
        {
            FindObjectOfType<Player>().GetComponent<Player>().getGold((int)goldDrop);
            FindObjectOfType<Player>().GetComponent<Player>().playerGetExp((int)expDrop);
        }
        enemyDeath();
    }
    private void enemyDeath()
    {
        playSound(FindObjectOfType<Kamera>().getDestroySound);
        // Toggling turns the collider off for a live enemy, so no further hits register during the
        // death animation.
        col.enabled = !col.enabled;
        // Publishes this enemy's normal attack damage to the static Kamera.enemyDamage.
        Kamera.enemyDamage = normalAttackDamage;
        hpBarDisabled.SetActive(false);
        canMove = false;
        if (isElite)
        {
            anim.enabled = false;
            jet.SetActive(false);
        }
        anim.SetBool("isDestroyed", true);
        // Destruction is delayed by the length of the Animator's current base-layer state.
        Destroy(gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
    }
    IEnumerator shootEffectCoroutine()
    {
        shootEffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        shootEffect.SetActive(false);
    }

    IEnumerator getVisualHit()
    {
        Color newColor;
        // Tints the sprite with the parsed color for 0.1 seconds, then restores white.
        ColorUtility.TryParseHtmlString("#D67A7A", out newColor);
        spr.color = newColor;
        yield return new WaitForSeconds(0.1f);
        spr.color = Color.white;
    }

    private void mapDifficulty()
    {

        // Choice 0 keeps base values; 1, 2 and 3 scale health by 2, 3 and 4, rewards by 1.5, 2 and
        // 2.5, and damage and speed by 1.2, 1.3 and 1.5. Any other value also leaves stats
        // unchanged.
        if (playerStats.BackgroundChoice == 0)
        {
            return;
        }
        if (playerStats.BackgroundChoice == 1)
        {
            enemyFullHP = enemyFullHP * 2;
            goldDrop = goldDrop * 1.5f;
            expDrop = expDrop * 1.5f;
            normalAttackDamage = normalAttackDamage * 1.2f;
            missileAttackDamage = missileAttackDamage * 1.2f;
            speed = speed * 1.2f;
        }
        else if (playerStats.BackgroundChoice == 2)
        {
            enemyFullHP = enemyFullHP * 3;
            goldDrop = goldDrop * 2;
            expDrop = expDrop * 2;
            normalAttackDamage = normalAttackDamage * 1.3f;
            missileAttackDamage = missileAttackDamage * 1.3f;
            speed = speed * 1.3f;
        }
        else if (playerStats.BackgroundChoice == 3)
        {
            enemyFullHP = enemyFullHP * 4;
            goldDrop = goldDrop * 2.5f;
            expDrop = expDrop * 2.5f;
            normalAttackDamage = normalAttackDamage * 1.5f;
            missileAttackDamage = missileAttackDamage * 1.5f;
            speed = speed * 1.5f;
        }
    }

    IEnumerator decreasingHpBar(float value)
    {
        // Target health after the hit; a result between 0 and 5 is raised to 5. Example: 12 health
        // taking 9 gives 3, clamped to 5, so the enemy survives with 5.
        float hit = enemyHP - value;
        if(hit < 5 && hit > 0)
        {
            hit = 5;
        }
        // Health drops in steps of 1 and the bar fraction is updated each step; nothing yields
        // before the kill, so the whole drain happens in the frame of the hit.
        while (enemyHP > hit)
        {
            enemyHP--;
            healthBar.fillAmount = enemyHP / enemyFullHP;
            // The enemyDead check makes enemyKill run once even if more steps follow below 0.
            if(enemyHP <= 0 && enemyDead == 0)
            {
                enemyHP = 0;
                enemyKill();
                enemyDead = 1;
                yield return null;
            }
        }
    }

    private void playSound(AudioClip clip)
    {
        // soundEffect 0 plays the clip at half volume through the Kamera object's AudioSource; any
        // other value stays silent.
        if (playerStats.soundEffect == 0)
        {
            audioSource.PlayOneShot(clip, 0.5f);
        }
        else
        {
            return;
        }
    }
}
