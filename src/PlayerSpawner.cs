/*
 * Spawns, on scene load, the player prefab indexed by the vehicle selected in playerStats.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    [SerializeField]
    public GameObject[] playerPrefab = new GameObject[6];

    void Awake()
    {
        Instantiate(playerPrefab[playerStats.vehicleNumber]);
    }
    void Start()
    {
    }

    void Update()
    {

    }

}
