/*
 * A boss missile that destroys itself after enemyMissileDelayDestroy seconds, or sooner if it hits
 * the Player trigger or a Ground collision. On either hit it plays a sound, spawns destroyEffect
 * at its own position and then destroys itself. Only a Player hit also deals the boss's
 * missileAttackDamage.
 */
using UnityEngine;


//part of EnemyBoss
public class bossMissileDelayedDestroy : MonoBehaviour
{
    [SerializeField]
    private GameObject destroyEffect;
    [SerializeField]
    public float enemyMissileSpeed = 1f, enemyMissileDelayDestroy = 0.8f;

    private float missileDamage;

    //for DestroyMissile voice
    private AudioSource audioS;

    private void Awake()
    {
        audioS = FindObjectOfType<Kamera>().GetComponent<AudioSource>();
        // Damage is read once when the missile spawns, so later changes to the boss's
        // missileAttackDamage do not affect missiles already in flight.
        missileDamage = FindObjectOfType<enemyBoss>().GetComponent<enemyBoss>().missileAttackDamage;
    }
    void Start()
    {
        Destroy(gameObject, enemyMissileDelayDestroy);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            playDestroySound();
            collision.gameObject.GetComponent<Player>().playerGetHit(missileDamage);
            summonDestroyEffect();
            Destroy(gameObject);
        }

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            playDestroySound();
            summonDestroyEffect();
            Destroy(gameObject);
        }
    }
    private void summonDestroyEffect()
    {
        GameObject effect = Instantiate(destroyEffect);
        effect.transform.position = transform.position;
    }

    private void playDestroySound()
    {
        // The sound plays only when soundEffect is 0; any other value skips it.
        if (playerStats.soundEffect == 0)
        {
            audioS.PlayOneShot(FindObjectOfType<Kamera>().missileDestroySound,.5f);
        }
        else return;
    }
}
