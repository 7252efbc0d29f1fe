/*
 * Homing missile that steers toward one enemy chosen at start, hits it once with the damage read
 * at spawn, and removes itself after an animation. Awake reads the damage and starts a timer,
 * Start picks the target, and FixedUpdate turns the body toward it at a constant speed. A hit on
 * an enemy, a boss or the ground, or the timer running out, freezes the body, plays the destroy
 * animation and schedules Destroy. The destroyed flag lets only the first of these take effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class missileDelayedDestroy : MonoBehaviour
{
    [SerializeField]
    private int missileType;
    [SerializeField]
    public float missileSpeed = 50f;
    [SerializeField]
    public float missilesDelayedDestroy = 0.8f;
    [SerializeField]
    public AudioClip missileDestroySound;

    private float missileDamage;
    private bool soundPlayed = false;

    private AudioSource audioSource;

    public Transform target;
    private Rigidbody2D rb;
    private Animator anim;
    public float delay;
    private bool destroyed = false;

    void Awake()
    {
        missileDamage = FindObjectOfType<Player>().GetComponent<bulletsStooting>().MissileDamage;
        StartCoroutine(waitToDestroy());
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        destroyed = false;
        anim = GetComponent<Animator>();

        // The target is chosen once: any Enemy comes before any EnemyBoss, and with neither
        // present the missile never steers and keeps its launch velocity.
        if (GameObject.FindWithTag("Enemy") != null)
        {
            target = GameObject.FindGameObjectWithTag("Enemy").transform;
        }
        else if (GameObject.FindWithTag("EnemyBoss") != null)
        {
            target = GameObject.FindGameObjectWithTag("EnemyBoss").transform;
        }
        else
        {
            target = null;
        }

        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (!destroyed)
        {
            if (target != null)
            {
                Vector2 direction = (Vector2)target.position - rb.position;
                direction.Normalize();

                // The z of the cross product tells which side the target is on. Example: heading
                // along (1, 0) with the target along (0, 1), z is -1, so angular velocity becomes
                // +200 degrees per second and the missile turns counterclockwise toward it. Speed
                // stays missileSpeed along the new heading.
                float rotateVector = Vector3.Cross(direction, transform.right).z;
                rb.angularVelocity = -rotateVector * 200;
                rb.velocity = transform.right * missileSpeed;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Each destroying branch sets destroyed before freezing, which stops FixedUpdate steering and
    /// keeps the timed coroutine and later contacts from destroying or hitting a second time.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (destroyed)
        {
            return;
        }
        if (collision.gameObject.tag == "Enemy")
        {
            // playSound runs before destroyed is set, because it skips playing once destroyed is
            // true.
            playSound(missileDestroySound);
            destroyed = true;
            StopCoroutine(waitToDestroy());
            collision.gameObject.GetComponent<Enemy>().enemyGetHit(missileDamage);
            rb.freezeRotation = true;
            rb.velocity = Vector2.zero;
            anim.SetBool("isDestroyed", true);
            // Destroy waits for the current animator state's length plus delay, so the destroy
            // animation can play first.
            Destroy(gameObject, (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + delay));
        }
        else if (collision.gameObject.tag == "EnemyBoss")
        {
            playSound(missileDestroySound);
            destroyed = true;
            StopCoroutine(waitToDestroy());
            collision.gameObject.GetComponent<enemyBoss>().enemyGetHit(missileDamage);
            rb.freezeRotation = true;
            rb.velocity = Vector2.zero;
            anim.SetBool("isDestroyed", true);
            Destroy(gameObject, (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + delay));
        }
        else if (collision.gameObject.tag == "Ground")
        {
            playSound(missileDestroySound);
            destroyed = true;
            StopCoroutine(waitToDestroy());
            rb.freezeRotation = true;
            rb.velocity = Vector2.zero;
            anim.SetBool("isDestroyed", true);
            Destroy(gameObject, (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + delay));
        }
        else
        {
            return;
        }
    }

    IEnumerator waitToDestroy()
    {
        yield return new WaitForSeconds(missilesDelayedDestroy);
        // A hit sets destroyed first, so a timer that ends later does nothing; the timeout path
        // itself plays no sound.
        if (!destroyed)
        {
            rb.freezeRotation = true;
            rb.velocity = Vector2.zero;
            destroyed = true;
            anim.SetBool("isDestroyed", true);
            Destroy(this.gameObject, (this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + delay));
        }
        else
        {
            yield return null;
        }
    }

    void playSound(AudioClip clip)
    {
        if (playerStats.soundEffect == 0)
        {
            // soundPlayed limits each missile to a single destroy sound.
            if (!destroyed && !soundPlayed)
            {
                audioSource.PlayOneShot(clip, 0.5f);
                soundPlayed = true;
            }           
        }
        else
        {
            return;
        }
    }
}
