using System.Collections;
using UnityEngine;

//part of Player, Bullet type and destroys itself after 1second
public class bulletDelayedDestroy : MonoBehaviour
{
    private Animator anim;
    /// <summary>
    /// Read once at spawn, so a later change to BulletDamage applies only to new bullets.
    /// </summary>
    private float bulletDamage;
    [SerializeField]
    public float delayedDestroy = 1f;
    //for enemyBullets, script is called bossBulletDelayDestroy

    private void Awake()
    {
        //called before the first frame update
        bulletDamage = FindObjectOfType<Player>().GetComponent<bulletsStooting>().BulletDamage;
    }

    private void Start()
    {
        // call initial values, variable set
        anim = GetComponent<Animator>();
        StartCoroutine(bulletFired());
        Destroy(gameObject, delayedDestroy);
    }
    /// <summary>
    /// This fires only for non-trigger colliders on both sides, unlike boss projectiles, which hit
    /// the player through triggers.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //bullet destroyed when it touches another enemy
        if (collision.gameObject.tag == "Enemy")
        {
            // Anything tagged Enemy must carry an Enemy component.
            collision.gameObject.GetComponent<Enemy>().enemyGetHit(bulletDamage);
            //refer to enemy script
            Destroy(gameObject);
        }
        else if (collision.gameObject.tag == "EnemyBoss")
        {
            collision.gameObject.GetComponent<enemyBoss>().enemyGetHit(bulletDamage);
            //refer to enemy script
            Destroy(gameObject);
        }
        else if (collision.gameObject.tag == "Ground")
        {
            // Other tags leave the bullet alive until delayedDestroy expires.
            Destroy(gameObject);
        }
    }

    IEnumerator bulletFired()
    {
        yield return new WaitForSeconds(.05f);
        //waits for the animation event to appear.
        anim.SetBool("isFired", true);

        yield return new WaitForSeconds(.5f);
        //resets the animation anim.setbool isFired. to false.
        anim.SetBool("isFired", false);
    }

}
