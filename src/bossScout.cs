/*
 * Tracks a Player inside this object's trigger area. Entering sets targetMarked and targetPlayer,
 * and leaving with tag "Player" clears both. Each frame that has a target copies its position into
 * targetPosition and sets startShooting, which nothing here sets back to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//tracks a player that enters the scout area around the boss
public class bossScout : MonoBehaviour
{

    public Player targetPlayer;
    public Player TargetPlayer
    {
        get { return targetPlayer; }
        private set { targetPlayer = value; }
    }
    public Vector2 targetPosition;
    //to check if the scout sent within range has marked the player
    public bool targetMarked, startShooting;
    private void Start()
    {
        
    }
    private void Update()
    {
        if (targetPlayer != null)
        {
            startShooting = true;
            targetPosition = targetPlayer.transform.position;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Player player = collision.gameObject.GetComponent<Player>();
        if (player != null)
        {
            targetMarked = true;
            targetPlayer = player;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            targetMarked = false;
            targetPlayer = null;
        }
    }

    /// <summary>
    /// Marks the target for 1.5 seconds, clears the mark, then waits 2 more seconds before
    /// finishing.
    /// </summary>
    IEnumerator lockingTarget()
    {
        targetMarked = true;
        yield return new WaitForSeconds(1.5f);
        targetMarked = false;
        yield return new WaitForSeconds(2f);
    }
}
