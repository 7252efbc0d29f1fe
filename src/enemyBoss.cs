/*
 * Runs one boss enemy: Start scales its HP, damage and rewards by map choice and player
 * difficulty, then starts an endless attack loop and a 120-second self-destroy. Each physics step
 * it drifts left or, once the child bossScout reports a mark, eases toward a point beside the
 * player. Attacks fire only while the scout's startShooting flag is set and canMove is true. Hits
 * go through enemyGetHit, which drains HP in steps of 5. Reaching zero pays rewards once, raises
 * the player's difficulty, clears the boss-fight flag on Kamera and plays the destroy animation
 * before removal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class enemyBoss : MonoBehaviour
{
    [SerializeField] private float bulletSpeed = 10;
    [SerializeField] private float missileSpeed = 15;
    [SerializeField] private GameObject bullet;
    [SerializeField] private GameObject missile;
    [SerializeField] private float enemyFullHP = 20;
    [SerializeField] private float speed = 1;
    [SerializeField] private float goldDrop = 30;
    [SerializeField] private float expDrop = 100;
    [SerializeField] public float normalAttackDamage = 10;
    [SerializeField] public float missileAttackDamage = 20;
    [SerializeField] private float attackSpeed = 0.5f;
    /// <summary>
    /// Local offset of the muzzle; it is rotated by the boss's rotation before use, so shots leave
    /// from the same spot on the sprite whatever way it faces.
    /// </summary>
    public Vector2 enemyShootPoint;
    [SerializeField] private Image healthBar;
    [SerializeField] private GameObject jet;
    [SerializeField] private bool canJet;
    private AudioSource audioSource;
    /// <summary>
    /// Set to 1 once the death path has run, so rewards and bossFightOver happen only once even if
    /// more hits arrive.
    /// </summary>
    public int bossDead = 0;
    private float enemyHP;
    private bool canMove = true;
    /// <summary>
    /// Copied from the child bossScout every frame; decides between drifting and closing in.
    /// </summary>
    private bool TargetMarked;
    private Animator anim;
    [SerializeField] private GameObject hpBarDisabled;
    private float difficulty = 1;
    private float atkStrength = 1.2f;
    private float hpStrength = 1.2f;
    [SerializeField] private GameObject shootEffect;
    private SpriteRenderer spr;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = FindObjectOfType<Kamera>().GetComponent<AudioSource>();
        // Map scaling runs before the difficulty scaling below and both multiply the same fields.
        // With BackgroundChoice 1 and difficulty 1, HP is 20 × 2 = 40, then 40 × 1 × 1.2 = 48.
        mapDifficulty();
        spr = GetComponent<SpriteRenderer>();
        // The muzzle flash starts hidden; shootEffectCoroutine shows it for 0.1 s per shot.
        shootEffect.SetActive(false);
        difficulty = FindObjectOfType<Player>().GetComponent<Player>().difficulty;
        anim = GetComponent<Animator>();
        checkForJet();
        enemyFullHP *= FindObjectOfType<Player>().GetComponent<Player>().difficulty * hpStrength;
        normalAttackDamage *= FindObjectOfType<Player>().GetComponent<Player>().difficulty * atkStrength;
        missileAttackDamage *= FindObjectOfType<Player>().GetComponent<Player>().difficulty * atkStrength;
        expDrop = expDrop * FindObjectOfType<Player>().GetComponent<Player>().difficulty;
        goldDrop = goldDrop * FindObjectOfType<Player>().GetComponent<Player>().difficulty * 1;
        // HP starts full only after all scaling, so the bar's fill ratio begins at 1.
        enemyHP = enemyFullHP;
        StartCoroutine(timeBetweenAttacks());
        // The boss is removed after 120 s even if it was never killed; in that case no rewards are
        // given.
        delayedDestroy();
    }

    // Update is called once per frame
    void Update()
    {
        TargetMarked = GetComponentInChildren<bossScout>().targetMarked;
    }

    private void FixedUpdate()
    {
        if (canMove)
        {
            updateMovement();
            updateRotation();
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            bossFight();
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (FindObjectOfType<Kamera>().isDead)
            {
                return;
            }
            // Ramming the player costs the player 10 HP and removes the boss without rewards or
            // bossFightOver.
            FindObjectOfType<Player>().playerGetHit(10);
            Destroy(this.gameObject);
        }
        if (collision.gameObject.tag == "Bullet")
        {
            // Bullet and missile contacts only play the hit sound here; HP changes only through
            // enemyGetHit.
            playSound(FindObjectOfType<Kamera>().getEnemyHitSound);
            if (FindObjectOfType<Kamera>().isDead)
            {
                return;
            }
        }
        if (collision.gameObject.tag == "Missile")
        {
            playSound(FindObjectOfType<Kamera>().getEnemyHitSound);
            if (FindObjectOfType<Kamera>().isDead)
            {
                return;
            }
        }
    }
    void delayedDestroy()
    {
        Destroy(gameObject, 120);
    }
    void enemyBulletShoot() //enemy shoot pos.
    {
        GameObject enemyBullet = Instantiate(bullet);
        enemyBullet.transform.position = transform.position + transform.rotation * enemyShootPoint;
        enemyBullet.transform.rotation = transform.rotation;
        Rigidbody2D rb = enemyBullet.GetComponent<Rigidbody2D>();
        // Shots travel along the boss's negative local x axis, the same way it drifts when
        // unmarked.
        rb.velocity = transform.right * -1 * bulletSpeed;
    }
    void enemyMissileShoot() //enemy shoot pos.
    {
        GameObject enemyMissile = Instantiate(missile);
        enemyMissile.transform.position = transform.position + transform.rotation * enemyShootPoint;
        enemyMissile.transform.rotation = transform.rotation;
        Rigidbody2D rb = enemyMissile.GetComponent<Rigidbody2D>();
        rb.velocity = transform.right * -1 * missileSpeed ;
    }

    public IEnumerator timeBetweenAttacks()
    {
        while (true)
        {
            // While the scout has not started shooting, the loop just waits a frame and checks
            // again.
            if (GetComponentInChildren<bossScout>().startShooting)
            {
                float randomValue = Random.Range(2f, 3.5f);
                float randomValue2 = Random.Range(2f, 4f);
                float shootMissiles = 0.2f;
                // The tiers are checked in rising order, so the highest one reached wins. At
                // difficulty 2.2 the second tier applies: 2.4–3.9, 2.4–4.4 and a missile chance of
                // 0.4.
                if (difficulty >= 1.5f)
                {
                    randomValue = Random.Range(2.2f, 3.7f);
                    randomValue2 = Random.Range(2.2f, 4.2f);
                    shootMissiles = 0.3f;
                }
                if (difficulty >= 2.0f)
                {
                    randomValue = Random.Range(2.4f, 3.9f);
                    randomValue2 = Random.Range(2.4f, 4.4f);
                    shootMissiles = 0.4f;
                }
                if (difficulty >= 2.5f)
                {
                    randomValue = Random.Range(2.5f, 4f);
                    randomValue2 = Random.Range(2.5f, 4.5f);
                    shootMissiles = 0.5f;
                }

                // The pause is attackSpeed divided by a random factor. With attackSpeed 0.5 and
                // randomValue2 between 2 and 4, it waits 0.125–0.25 s before firing.
                yield return new WaitForSeconds(attackSpeed / randomValue2);

                // A missile is fired when Random.value is at most shootMissiles, so about 20 % of
                // shots at base difficulty and 50 % at the top tier; all other shots are bullets.
                if (Random.value > shootMissiles)
                {
                    //Random.value returns a value from 0 ~ 1 (i.e: 0.15)
                    if (canMove)
                    {
                        StartCoroutine(shootEffectCoroutine());
                        enemyBulletShoot(); //enemy bullet shoot
                    }
                }
                else
                {
                    if (canMove)
                    {
                        StartCoroutine(shootEffectCoroutine());
                        enemyMissileShoot(); //enemy missile shoot
                    }
                }
                yield return new WaitForSeconds(attackSpeed / randomValue);
            }
            yield return null;
        }
    }

    public void enemyGetHit(float value)
    {
        // StartCoroutine runs decreasingHpBar up to its first yield at once, so enemyHP is already
        // lowered when it is checked on the next line.
        StartCoroutine(decreasingHpBar(value));
        // The red flash is skipped on the hit that kills the boss.
        if (enemyHP > 0)
        {
            StartCoroutine(getVisualHit());
        }
        
    }
    void updateMovement()
    {
        if (!TargetMarked)
        {
            // Unmarked, it slides left at half of speed units per second.
            transform.Translate(Vector3.right * -1 * Time.deltaTime * 0.5f * speed);
        }
        else if (TargetMarked)
        {
            if (FindObjectOfType<Kamera>().isDead)
            {
                return;
            }
            Vector3 targetPos = GameObject.Find("Player").transform.position;
            GameObject pos = GameObject.Find("Player");
            if (pos)
            {
                targetPos = pos.transform.position;
            }
            // Only the z difference of this vector survives; x and y are overwritten. The goal
            // point is therefore about 12 units to the right of the player and slightly above.
            Vector3 aimDir = (transform.position - targetPos);
            float distance = 12;
            aimDir.y = 0.5f;
            aimDir.x = 12;
            // Moving 5 % of the remaining gap per physics step gives an easing approach rather
            // than a jump.
            transform.position = Vector3.Lerp(transform.position, targetPos + aimDir.normalized * distance, 0.05f);
        }
    }
    void updateRotation()
    {
        if (FindObjectOfType<Kamera>().isDead)
        {
            return;
        }
        Vector3 targetPos = GameObject.Find("Player").transform.position;
        if (FindObjectOfType<Kamera>().isDead)
        {
            return;
        }
        Quaternion rotation = Quaternion.LookRotation(targetPos - transform.position);
        rotation.x = 0;
        rotation.y = 0;
        rotation.z -= 0.02f;

        // Turning is smoothed by Slerp at a rate of deltaTime × 15.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 15);

    }
    public void bossFight()
    {
        FindObjectOfType<Kamera>().GetComponent<Kamera>().bossFight = true;
        FindObjectOfType<Player>().onBossMeetPosition();
        // Entering the fight removes every object tagged Enemy so the boss is faced alone.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in enemies)
        {
            Destroy(go);
        }
    }

    public void bossFightOver()
    {
        // The raised difficulty is read by each boss's Start, so bosses spawned later pick higher
        // attack tiers and stats.
        FindObjectOfType<Player>().GetComponent<Player>().difficulty += 0.5f;
        FindObjectOfType<Player>().GetComponent<Player>().bossMeterUpdate();
        FindObjectOfType<Kamera>().bossFightWinMessage();
        FindObjectOfType<Player>().calculateBossFightDistanceAll();
        FindObjectOfType<Kamera>().GetComponent<Kamera>().bossFight = false;
    }

    private void checkForJet()
    {
        // Shrinks the jet child to 70 % when it is shown.
        Vector3 changedScale = new Vector3(0.7f, 0.7f);
        if (!canJet)
        {
            jet.SetActive(false);
        }
        else if (canJet)
        {
            jet.SetActive(true);
            jet.transform.localScale = changedScale;
        }
    }

    void enemyBossKill()
    {
        if (GameObject.Find("Player"))
        {
            // The casts cut off fractions, so a drop of 45.6 pays 45. Rewards are skipped when no
            // object named Player exists, but bossFightOver still runs.
            FindObjectOfType<Player>().GetComponent<Player>().getGold((int)goldDrop);
            FindObjectOfType<Player>().GetComponent<Player>().playerGetExp((int)expDrop);
        }
        bossFightOver();
        enemyBossDeath();
    }

    void enemyBossDeath()
    {
        playSound(FindObjectOfType<Kamera>().getDestroySound);
        // Colliders are switched off first so the dying boss takes no more hits or contacts.
        DisableAllColliders();
        Kamera.enemyDamage = normalAttackDamage;
        hpBarDisabled.SetActive(false);
        // Clearing canMove stops movement and also blocks firing in the attack loop.
        canMove = false;
        jet.SetActive(false);
        anim.SetBool("isDestroyed", true);
        StartCoroutine(destroyAfterAnimation());
    }

    private IEnumerator destroyAfterAnimation()
    {
        // The animator enters the destroyed state on its next update, so its length is read a frame
        // later.
        yield return null;
        Destroy(this.gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
    }
    private IEnumerator shootEffectCoroutine()
    {
        shootEffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        shootEffect.SetActive(false);
    }

    private IEnumerator getVisualHit()
    {
        Color effectColor;
        // The parsed color is used as a red tint; Color.white restores the sprite after 0.1 s.
        ColorUtility.TryParseHtmlString("#D67A7A", out effectColor);
        spr.color = effectColor;
        yield return new WaitForSeconds(0.1f);
        spr.color = Color.white;
    }

    private void mapDifficulty()
    {
        // Values other than 1 to 3 leave all stats at their base values.
        if (playerStats.BackgroundChoice == 0)
        {
            return;
        }
        else if(playerStats.BackgroundChoice == 1)
        {
            enemyFullHP *= 2;
            goldDrop *= 1.5f;
            expDrop *= 1.5f;
            normalAttackDamage *= 1.2f;
            missileAttackDamage *= 1.2f;
        }
        else if(playerStats.BackgroundChoice == 2)
        {
            enemyFullHP *= 3;
            goldDrop *= 2.0f;
            expDrop *= 2.0f;
            normalAttackDamage *= 1.3f;
            missileAttackDamage *= 1.3f;
        }
        else if(playerStats.BackgroundChoice == 3)
        {
            enemyFullHP *= 4;
            goldDrop *= 2.5f;
            expDrop *= 2.5f;
            normalAttackDamage *= 1.5f;
            missileAttackDamage *= 1.5f;
        }
    }

    IEnumerator decreasingHpBar(float value)
    {
        // HP falls in steps of 5 within a single frame until it passes the target. With enemyHP 20
        // and a hit of 7, the target is 13 and HP goes 20 → 15 → 10.
        float hit = enemyHP - value;
        while (enemyHP > hit)
        {
            enemyHP -= 5f;
            healthBar.fillAmount = enemyHP / enemyFullHP;
            // The bossDead check lets the kill branch run only once.
            if (enemyHP <= 0 && bossDead == 0) //enemy death
            {
                enemyHP = 0;
                FindObjectOfType<Kamera>().GetComponent<Kamera>().bossFight = false;
                enemyBossKill();
                bossDead = 1;
                yield return null;
            }
        }
    }

    void playSound(AudioClip clip)
    {
        // Sound plays only when the soundEffect setting is 0, and then at half volume.
        if (playerStats.soundEffect == 0)
        {
            audioSource.PlayOneShot(clip, 0.5f);
        }
        else
        {
            return;
        }
    }

    public void DisableAllColliders()
    {
        // Only colliders on this object are disabled, not those on children such as the scout.
        Collider2D[] colliders = gameObject.GetComponents<Collider2D>();
        foreach (Collider2D collider in colliders)
        {
            collider.enabled = false;
        }
    }
}
