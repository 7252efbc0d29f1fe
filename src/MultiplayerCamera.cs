/*
 * Camera for the multiplayer arena that follows this process's ship along x and passes HUD button
 * presses on to it. FixedUpdate finds the ship by tag on every step, Player on the server and
 * Player2 elsewhere. It places the camera deltaX ahead of the ship, or behind it with a turned
 * view once flipCamera clears forward. Start sets sound and the control layout from playerStats
 * and starts a loop that clears bossFight. The scene-change methods fire a transition trigger and
 * wait before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class MultiplayerCamera : NetworkBehaviour
{
    [SerializeField]
    private float deltaX;

    [SerializeField] private GameObject joyAndButtons;
    [SerializeField] private GameObject fourSides;

    public bool isDead;
    public bool bossFight;

    public static float enemyDamage;

    private Transform trackedObject;
    public Animator transitionAnim;

    private AudioSource audioS;

    private GameObject manager;
    private AudioSource managerAudioSource;

    [SerializeField]
    public AudioClip getDestroySound;
    [SerializeField]
    public AudioClip getEnemyHitSound;
    [SerializeField]
    public AudioClip missileDestroySound;

    public bool forward = true;

    void Start()
    {
        manager = GameObject.Find("GameManager");
        managerAudioSource = manager.GetComponent<AudioSource>();

        // With soundEffect 0 the GameManager's source stops and this camera's keeps playing; with
        // 1 the camera's own source stops instead.
        if (playerStats.soundEffect == 0)
        {
            managerAudioSource.Stop();
        }

        audioS = GetComponent<AudioSource>();

        if (playerStats.soundEffect == 1)
        {
            audioS.Stop();
        }

        checkSettings();

        StartCoroutine(autoEndBossFight());
    }

    void FixedUpdate()
    {
        if (isDead)
        {
            return;
        }

        if (isServer)
        {
            // The tag lookup repeats every physics step, so a ship that is spawned or destroyed
            // later is picked up or dropped with no other call.
            if(GameObject.FindWithTag("Player") != null)
            {
                trackedObject = GameObject.FindWithTag("Player").transform;
            }
            else
            {
                trackedObject = null;
            }

            
        }
        else
        {
            if(GameObject.FindWithTag("Player2") != null)
            {
                trackedObject = GameObject.FindWithTag("Player2").transform;
            }
            else
            {
                trackedObject = null;
            }
        }

        if(trackedObject != null)
        {
            if (forward)
            {
                // Only x follows the ship, while y stays fixed. Example: a ship at x = 4 with
                // deltaX 3 puts the camera at 7 facing forward, or at 1 on z = 10 when flipped.
                transform.position = new Vector3(trackedObject.position.x + deltaX, transform.position.y, -10);
                transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, 1);
            }
            else if(!forward)
            {
                transform.position = new Vector3(trackedObject.position.x - deltaX, transform.position.y, 10);
                transform.rotation = new Quaternion(transform.rotation.x, -180, transform.rotation.z, 0);
            }
        }
        else
        {
            transform.position = transform.position;
        }
    }

    IEnumerator menuDelayLoad()
    {
        playSound(getDestroySound);

        yield return new WaitForSeconds(1f);

        StartCoroutine(SceneLoad("multiplayerLobby"));
    }

    public void startKorutynyMenuLoad()
    {
        StartCoroutine(menuDelayLoad());
    }

    public void returnButton()
    {
        // Saves stats through the Player before leaving, because loading a scene in single mode
        // discards this scene's objects.
        FindObjectOfType<Player>().GetComponent<Player>().statsUpdate();
        StartCoroutine(SceneLoad("menu"));
    }

    public void returnLobbyButton()
    {
        FindObjectOfType<PlayerInMulti>().GetComponent<PlayerInMulti>().statsUpdate();
        StartCoroutine(SceneLoad("multiplayerLobby"));
    }

    void checkSettings()
    {
        if (playerStats.easyMode == 0)
        {
            joyAndButtons.SetActive(true);
            fourSides.SetActive(false);
        }
        else if (playerStats.easyMode == 1)
        {
            joyAndButtons.SetActive(false);
            fourSides.SetActive(true);
        }
    }

    IEnumerator autoEndBossFight()
    {
        while (true)
        {
            // Polls every 2 seconds; bossFight is only ever cleared here and never set.
            yield return new WaitForSeconds(2f);

            if (GameObject.FindWithTag("EnemyBoss") == null)
            {
                bossFight = false;
            }
        }
    }

    IEnumerator SceneLoad(string name)
    {
        // Fires the transition, waits half a second for it, then hands audio back to the
        // GameManager source before loading; when reached from menuDelayLoad, the whole change
        // takes about 1.5 seconds.
        transitionAnim.SetTrigger("end");

        yield return new WaitForSeconds(.5f);

        if (playerStats.soundEffect == 0)
        {
            audioS.Stop();
            managerAudioSource.Play();
        }

        SceneManager.LoadScene(name);
    }

    void playSound(AudioClip clip)
    {
        audioS.PlayOneShot(clip, 0.5f);
    }

    public void shootBullet()
    {
        // Needs a tracked ship: while none is found, trackedObject is null and these calls throw.
        trackedObject.GetComponent<PlayerInMulti>().bullets();
    }

    public void shootMissile()
    {
        trackedObject.GetComponent<PlayerInMulti>().missiles();
    }

    public void flipCamera()
    {
        if (forward)
        {
            forward = false;
        }
        else
        {
            forward = true;
        }
    }
}
