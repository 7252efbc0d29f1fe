/*
 * Detects the player through trigger contacts and exposes flags for other scripts to read.
 * Entering sets targetMarked, which a timed coroutine clears after 1.5 s. Once a player is held,
 * startShooting turns on and is never cleared here. Leaving stops the coroutine and clears the
 * mark and the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyScout : MonoBehaviour
{
    private Player targetPlayer;
    public Vector2 targetPosition;
    public bool targetMarked = false;
    public bool startShooting = false;
    /// <summary>
    /// Kept so OnTriggerExit2D can stop the exact coroutine started on enter.
    /// </summary>
    private IEnumerator locking;

    public Player TargetPlayer
    {
        get { return targetPlayer; }
        private set { targetPlayer = value; }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(targetPlayer != null)
        {
            startShooting = true;
            // Tracks the player's position every frame while a player is held.
            targetPosition = targetPlayer.transform.position;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Player player = collision.gameObject.GetComponent<Player>();
        if (player != null)
        {
            targetMarked = true;
            locking = lockingTarget();
            StartCoroutine(locking);
            targetPlayer = player;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Player player = collision.gameObject.GetComponent<Player>();
        if (player != null)
        {
            // Without this, an earlier coroutine could still change targetMarked after the player
            // has left.
            StopCoroutine(locking);
            targetMarked = false;
            targetPlayer = null;
        }
    }

    IEnumerator lockingTarget()
    {
        targetMarked = true;
        yield return new WaitForSeconds(1.5f);
        // The mark lasts 1.5 s even while the player stays inside; the final 2 s wait changes
        // nothing.
        targetMarked = false;
        yield return new WaitForSeconds(2);
    }
}
