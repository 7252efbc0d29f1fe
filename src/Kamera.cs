/*
 * Runs the in-game camera and HUD. FixedUpdate keeps the camera at a fixed x offset from
 * trackedObject, while the public methods serve UI buttons for restarting, returning to the menu
 * and loading missiles. Start reads the static playerStats to set up the missile icon, the price
 * and the audio, then launches two coroutines: one shows the objective text and one polls for the
 * boss. Gold and missile counts live in playerStats, and statsUpdate rewrites the HUD text from
 * them after each change. Every scene change except restart goes through SceneLoad, which plays
 * the transition animation, waits, and swaps the audio sources before loading.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Kamera : MonoBehaviour
{
    /// <summary>
    /// Horizontal offset kept between the camera and trackedObject; y and z stay wherever the
    /// camera started.
    /// </summary>
    [SerializeField] float deltaX;

    [SerializeField] GameObject bossFIghtWinMessageCanvas;
    [SerializeField] Text bossFightMessageText;
    [SerializeField] Text bossCounterText;
    [SerializeField] Text priceText;
    [SerializeField] GameObject missilesPriceCanvas;
    [SerializeField] Text goldText;
    [SerializeField] Image missileType;
    Text missilesText;
    [SerializeField] GameObject objectiveTextCanvas;

    /// <summary>
    /// Once set, FixedUpdate stops moving the camera and leaves it where it was.
    /// </summary>
    public bool isDead;
    /// <summary>
    /// In this class it is only cleared, by autoEndBossFight, once no boss remains.
    /// </summary>
    public bool bossFight;

    public static float enemyDamage;

    public Transform trackedObject;
    public Animator transitionAnim;


    private AudioSource audioS;
    private GameObject manager;
    private AudioSource managerAudioSource;

    [SerializeField] public AudioClip getDestroySound;
    [SerializeField] public AudioClip getEnemyHitSound;
    [SerializeField] public AudioClip missileDestroySound;

    [SerializeField] public AudioClip buttonClick;

    /// <summary>
    /// Cost of one missile, recomputed by checkMissileGold after every change and read by
    /// missileButton.
    /// </summary>
    private int missileGold;
    private int gold;







    void Start()
    {
        

        // The objective coroutine shows something only when the current map has not been cleared.
        StartCoroutine(showObjectiveTextCanas());

        // missilesText is looked up by name, and GameObject.Find returns null for a missing or
        // inactive object, so an active object with this name must exist.
        missilesText = GameObject.Find("missilesText").GetComponent<Text>();
        missileType.sprite = GameObject.FindObjectOfType<GameManager>().missileTypeIconArray[playerStats.missileTypeSelected];
        bossFIghtWinMessageCanvas.SetActive(false);
        manager = GameObject.Find("GameManager");
        managerAudioSource = manager.GetComponent<AudioSource>();

        // A soundEffect of 0 stops the GameManager's audio and leaves this camera's source
        // playing, while 1 does the reverse; SceneLoad restarts the manager's audio when leaving.
        if (playerStats.soundEffect == 0)
        {
            managerAudioSource.Stop();
        }
        audioS = GetComponent<AudioSource>();

        if (playerStats.soundEffect == 1)
        {
            audioS.Stop();
        }
        // Sets the price label and missileGold before any button press can read them.
        checkMissileGold();
        StartCoroutine(autoEndBossFight());
    }

    private void FixedUpdate()
    {
        if (isDead)
        { return; }
            // Only x follows the target, so vertical movement of the tracked object never moves
            // the camera.
            transform.position = new Vector3(trackedObject.position.x + deltaX, transform.position.y, transform.position.z);
        
    }

    /// <summary>
    /// Plays the destroy sound, then waits a second so it is heard before SceneLoad's 0.5 s fade
    /// and load.
    /// </summary>
    private IEnumerator menuDelayLoad()
    {
        playSound(getDestroySound);
        yield return new WaitForSeconds(1f);
        StartCoroutine(SceneLoad("menu"));
    }



    /// <summary>
    /// Public entry point so other objects can start the delayed menu load as a coroutine on this
    /// component.
    /// </summary>
    public void startKorutynyMenuLoad()
    {
        StartCoroutine(menuDelayLoad());
    }



    //--------------------------------RESTART BUTTON-----------------------------------
    public void restartButton()
    {
        playSound(buttonClick);
        // Stats are saved before the Player refreshes its own stats, and the game scene then loads
        // at once, without the transition animation.
        FindObjectOfType<saveManager>().saveStats();
        if(GameObject.Find("Player") != null)
        {
            FindObjectOfType<Player>().GetComponent<Player>().statsUpdate();
        }
        SceneManager.LoadScene("game");
    }


    //-------------------------RETURN TO MENU BUTTON-------------------------------
    public void returnButton()
    {
        playSound(buttonClick);
        // When a Player exists, its statsUpdate runs instead of saveStats; without a Player the
        // stats are saved directly.
        if(GameObject.Find("Player") != null)
        {
            FindObjectOfType<Player>().GetComponent<Player>().statsUpdate();
        }
        else
        {
            FindObjectOfType<saveManager>().saveStats();
        }
        StartCoroutine(SceneLoad("menu"));
    }


    /// <summary>
    /// Polls every 2 seconds for the life of this object, so bossFight goes false within about 2 s
    /// of the last EnemyBoss-tagged object disappearing; it never sets it back to true.
    /// </summary>
    private IEnumerator autoEndBossFight()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            if (GameObject.FindWithTag("EnemyBoss") == null)
            {
                bossFight = false;
            }
        }
    }




    //---------------------SCENE LOAD--------------------------------
    private IEnumerator SceneLoad(string name)
    {
        transitionAnim.SetTrigger("end");
        yield return new WaitForSeconds(0.5f);
        // With soundEffect 0, this source stops and the GameManager's audio plays again, undoing
        // what Start did so the next scene starts with the manager's audio.
        if (playerStats.soundEffect == 0)
        {
            audioS.Stop();
            managerAudioSource.Play();
        }
        SceneManager.LoadScene(name);

    }


    // FUNCTİON TO PLAY SOUND EFFECTS FOR BUTTONS
    public void playSound(AudioClip clip)
    {
        // Plays at half volume only when soundEffect is 0; any other value stays silent.
        if (playerStats.soundEffect == 0)
        {
            audioS.PlayOneShot(clip, 0.5f);
        }
        else
            return;
    }

    public void bossFightWinMessage()
    {
        // The red boss number is followed by the suffix from counting, e.g. bossMeterIndex 2 gives
        // "2'ND BOSS" and 11 gives "11'TH BOSS".
        bossFightMessageText.text = "CONGRATULATIONS \n YOU WON \n<color=#d94646>" + FindObjectOfType<Player>().bossMeterIndex.ToString() + "</color> " + counting() + " BOSS";
        StartCoroutine(bossWinMessageShow());
    }
    IEnumerator bossWinMessageShow()
    {
        // Shown for 3 seconds; a second call while it shows starts another coroutine, and
        // whichever finishes first hides the canvas.
        bossFIghtWinMessageCanvas.SetActive(true);
        yield return new WaitForSeconds(3f);
        bossFIghtWinMessageCanvas.SetActive(false);

    }


    /// <summary>
    /// Suffix by bossMeterIndex: 1, 2 and 3 get their own, 4 and above get 'TH, and 0 or less
    /// returns null, which concatenation renders as nothing. Each check looks the Player up again.
    /// </summary>
    string counting()
    {
        if(FindObjectOfType<Player>().bossMeterIndex == 1)
        {
            return "'ST";
        }
        else if (FindObjectOfType<Player>().bossMeterIndex == 2)
        {
            return "'ND";
        }
        else if (FindObjectOfType<Player>().bossMeterIndex == 3)
        {
            return "'RD";
        }
        else if (FindObjectOfType<Player>().bossMeterIndex >= 4)
        {
            return "'TH";
        }
        else
            return null;
    }

    public void missileButton()
    {
        playSound(buttonClick);
        // Stored missiles of the selected type are used first and cost no gold; the gold path runs
        // only when none are stored.
        if (playerStats.missilesAmountStorage[playerStats.missileTypeSelected] > 0)
        {
            // The cap comes from vehicleMissilesMax indexed by the chosen vehicle.
            if (playerStats.SPlayerMissiles < playerStats.vehicleMissilesMax[playerStats.vehicleNumber])
            {
                playerStats.missilesAmountStorage[playerStats.missileTypeSelected] -= 1;
                playerStats.SPlayerMissiles += 1;
                statsUpdate();
            }
            else
            {
                FindObjectOfType<messageBox>().messageShow("YOU CAN'T BRING MORE MISSILES");
                return;
            }
        }else
        if (playerStats.SPlayerGold >= missileGold && playerStats.SPlayerMissiles < playerStats.vehicleMissilesMax[playerStats.vehicleNumber])
        {
            // Reached only with nothing stored, enough gold and room under the cap.
            playerStats.SPlayerGold -= missileGold;
            playerStats.SPlayerMissiles += 1;
            statsUpdate();
            
        }
        else if (playerStats.SPlayerGold >= missileGold && playerStats.SPlayerMissiles >= playerStats.vehicleMissilesMax[playerStats.vehicleNumber])
        {
            // Example: gold 50, price 20 and 3 of a max 3 already loaded lands here and shows the
            // capacity message.
            FindObjectOfType<messageBox>().messageShow("YOU CAN'T BRING MORE MISSILES");
            return;
        }
        else if (playerStats.SPlayerGold < missileGold)
        {
            // Too little gold shows this message whatever the current load.
            FindObjectOfType<messageBox>().messageShow("NOT ENOUGHT GOLD");
        }
    }

    void checkMissileGold()
    {
        if (playerStats.missilesAmountStorage[playerStats.missileTypeSelected] > 0)
        {
            // With missiles in storage the price canvas is hidden, since the next press takes from
            // storage.
            missilesPriceCanvas.SetActive(false);
            missileGold = playerStats.missilesAmountStorage[playerStats.missileTypeSelected];
        }
        else
        {
            // Otherwise the price comes from missilePrice for the selected type; a type outside 0
            // to 2 keeps the previous missileGold.
            missilesPriceCanvas.SetActive(true);
            if (playerStats.missileTypeSelected == 0)
            {
                missileGold = playerStats.missilePrice[0];

            }
            else if (playerStats.missileTypeSelected == 1)
            {
                missileGold = playerStats.missilePrice[1];
            }
            else if (playerStats.missileTypeSelected == 2)
            {
                missileGold = playerStats.missilePrice[2];
            }
        }
        priceText.text = missileGold.ToString();
    }

    /// <summary>
    /// Refreshes the HUD from playerStats and recomputes the price, because using the last stored
    /// missile switches the button over to buying.
    /// </summary>
    void statsUpdate()
    {
        goldText.text = playerStats.SPlayerGold.ToString();
        missilesText.text = playerStats.SPlayerMissiles.ToString();
        checkMissileGold();
    }

    public void deactivateReturnButton()
    {
        // GameObject.Find only returns active objects, so the button is hidden only while it is
        // active; it is looked up twice.
        if (GameObject.Find("returnButton"))
        {
            GameObject.Find("returnButton").SetActive(false);
        }
    }

    IEnumerator showObjectiveTextCanas()
    {
        // The objective text appears only while mapCleared for the selected background is 0.
        if(playerStats.mapCleared[playerStats.BackgroundChoice] == 0)
        {
            // Switching it off before on re-enables a canvas that was already active instead of
            // leaving it as it was.
            objectiveTextCanvas.SetActive(false);
            objectiveTextCanvas.SetActive(true);
            yield return new WaitForSeconds(3f);
            objectiveTextCanvas.SetActive(false);
        }
        else
        {
            yield return null;
        }
    }
}
