/*
 * When this machine's own player starts, it is tagged "Player" on the host or "Player2" on a
 * client, its sprite turns black and its canvas turns on.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerMutliInit : NetworkBehaviour
{
    private SpriteRenderer spr;

    [SerializeField]
    private GameObject canvasPlayer;

    public override void OnStartLocalPlayer()
    {

        spr = GetComponent<SpriteRenderer>();
        if (isServer)
        {
            tag = "Player";
        }
        else
        {
            tag = "Player2";
        }
        spr.color = Color.black;
        canvasPlayer.SetActive(true);
    }
}
