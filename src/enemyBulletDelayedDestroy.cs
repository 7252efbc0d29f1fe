/*
 * An enemy bullet that deals a damage value fixed at spawn when it touches the player. It then
 * removes itself on that hit, on touching Ground, or after enemyBulletDelayDestroy seconds. It
 * briefly sets the animator's isFired flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyBulletDelayedDestroy : MonoBehaviour
{
    private Animator anim;
    [SerializeField] public float enemyBulletSpeed = 1;
    [SerializeField] public float enemyBulletDelayDestroy = 1;

    private float bulletDamage;
    
    void Awake()
    {
        // Damage is read once, from the first Enemy found in the scene, so later changes to that
        // value do not affect bullets already in flight.
        bulletDamage = FindObjectOfType<Enemy>().normalAttackDamage;
    }

    void Start()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(bulletFired());
        Destroy(gameObject, enemyBulletDelayDestroy);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            collision.gameObject.GetComponent<Player>().playerGetHit(bulletDamage);
            Destroy(this.gameObject);
        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // if hit the obstacles, delete
        if (collision.gameObject.tag == "Ground")
        {
            //from wall, no need to play sound..
            Destroy(this.gameObject);
        }
    }

    IEnumerator bulletFired()
    {
        // The isFired flag turns on after 0.05 s and off 0.5 s later.
        yield return new WaitForSeconds(0.05f);
        anim.SetBool("isFired", true);
        yield return new WaitForSeconds(0.5f);       
        anim.SetBool("isFired", false);
    }
}
