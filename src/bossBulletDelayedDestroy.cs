using System.Collections;
using UnityEngine;

//part of enemyBoss, Bullet type and destroys itself after 1second
public class bossBulletDelayedDestroy : MonoBehaviour
{
    private Animator anim;
    /// <summary>
    /// Read once when the bullet spawns, so changing normalAttackDamage later only affects bullets
    /// fired afterwards.
    /// </summary>
    private float bulletDamage;
    [SerializeField]
    public float enemyBulletSpeed = 1f, enemyBulletDelayDestroy = 1f;
    //for playerBullets, script is called bulletDelayedDesytroy

    private void Awake()
    {
        //called before the first frame update
        bulletDamage = FindObjectOfType<enemyBoss>().normalAttackDamage;
    }
    private void Start()
    {
        // call initial values, variable set
        anim = GetComponent<Animator>();
        // The coroutine stops when the bullet is destroyed. With the default one-second lifetime,
        // the 0.55 s animation sequence finishes first.
        StartCoroutine(bulletFired());
        //boss bullet will be destroyed after enemyBulletDelayDestroy seconds
        Destroy(gameObject, enemyBulletDelayDestroy);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            collision.gameObject.GetComponent<Player>().playerGetHit(bulletDamage);
            Destroy(gameObject);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            Destroy(gameObject);
        }
    }

    IEnumerator bulletFired()
    {
        // isFired is true from 0.05 s to 0.55 s after spawn.
        yield return new WaitForSeconds(.05f);
        //waits for the animation event to appear.
        anim.SetBool("isFired", true);

        yield return new WaitForSeconds(.5f);
        //resets the animation anim.setbool isFired. to false.
        anim.SetBool("isFired", false);
    }

}
