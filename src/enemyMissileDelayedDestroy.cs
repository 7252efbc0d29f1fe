/*
 * An enemy missile whose damage is read once, from the first Enemy in the scene. It hits the
 * player through a trigger and is destroyed on touching the player or Ground, playing a sound and
 * spawning destroyEffect at its position. If neither happens, it simply disappears after
 * enemyMissileDelayDestroy seconds, with no sound or effect.
 */
using UnityEngine;

public class enemyMissileDelayedDestroy : MonoBehaviour
{
    private float missileDamage;
    [SerializeField] private GameObject destroyEffect;
    private AudioSource audioS;
    [SerializeField] public float enemyMissileSpeed = 1;
    [SerializeField] public float enemyMissileDelayDestroy = 0.8f;

    void Awake()
    {
        audioS = FindObjectOfType<Kamera>().GetComponent<AudioSource>();
        missileDamage = FindObjectOfType<Enemy>().GetComponent<Enemy>().missileAttackDamage;
    }

    void Start()
    {
        Destroy(gameObject, enemyMissileDelayDestroy);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            playDestroySound();
            collision.gameObject.GetComponent<Player>().playerGetHit(missileDamage);
            // The effect is spawned before Destroy so it can copy the missile's current position.
            summonDestroyEffect();
            Destroy(this.gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // if hit the obstacles, delete
        if (collision.gameObject.tag == "Ground")
        {
            playDestroySound(); 
            summonDestroyEffect();
            Destroy(this.gameObject);
        }
    }
    void summonDestroyEffect()
    {
        GameObject enemyMissileDestroyEffect = Instantiate(destroyEffect);
        enemyMissileDestroyEffect.transform.position = transform.position;
    }

    void playDestroySound()
    {
        // Like the boss, it plays sound only when soundEffect is 0, using the clip from Kamera at
        // half volume.
        if (playerStats.soundEffect == 0)
        {
            audioS.PlayOneShot(FindObjectOfType<Kamera>().missileDestroySound, 0.5f);
        }
        else
        {
            return;
        }
    }
}
