/*
 * When this instance becomes the local player, it enables PlayerInMulti, tints the sprite black
 * and sets the Player tag.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerInitialize : NetworkBehaviour
{
    SpriteRenderer spr;

    public override void OnStartLocalPlayer()
    {
        spr = GetComponent<SpriteRenderer>();
        GetComponent<PlayerInMulti>().enabled = true;
        spr.color = Color.black;
        this.tag = "Player";
    }
}
