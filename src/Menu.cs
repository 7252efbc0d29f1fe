/*
 * Drives the main menu. Awake loads the saved stats, caches missile capacity and experience values
 * from playerStats, and fills the labels. Button handlers either open a panel or call SceneLoad to
 * change scenes after the transition animation. Missile purchases and goldAndExp change
 * playerStats; statsUpdate then writes the cached experience back, refreshes every label and the
 * experience bar, and saves. The cached fields missileSize, missileMaxSize, playerExp and
 * playerExpNeeded must stay in step with playerStats, which is why statsUpdate re-reads the
 * missile values after each change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    [SerializeField] Text goldText;
    [SerializeField] Text heavyBulletsText;
    [SerializeField] Text missilesText;
    [SerializeField] Text gemText;
    [SerializeField] Image playerExpImage;
    [SerializeField] Image missileTypeImage;
    [SerializeField] Sprite[] levelImageSprites;
    [SerializeField] Image levelImage;
    [SerializeField] Text highScoreText;
    [SerializeField] GameObject settingsPanel;
    [SerializeField] GameObject highscorePanel;
    [SerializeField] GameObject infoPanel;
    [SerializeField] Text LevelText;
    private int missileSize;
    private int missileMaxSize;
    private int missileGold = 20;


    [SerializeField] Animator transitionAnim;


    private AudioSource audioSource;

    private float playerExp;
    private float playerExpNeeded;
    private int playerLevel;

    public AudioClip buttonClick;






    private void Awake()
    {
        // Stops the device screen from sleeping; the setting is global, so it lasts beyond this
        // scene.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The saved progress is loaded first, so the price and the level text reflect it.
        FindObjectOfType<saveManager>().loadStats();
        checkMissileGold();
        LevelText.text = playerStats.SPlayerLevel.ToString();
        audioSource = GetComponent<AudioSource>();
        missileMaxSize = playerStats.vehicleMissilesMax[playerStats.vehicleNumber];
        missileSize = playerStats.SPlayerMissiles;
        // The high score label is written only when an active object named highscoreText exists.
        if(GameObject.Find("highscoreText") != null)
        {
            highScoreText.text = playerStats.highScore.ToString();
        }

        playerExp = playerStats.SPlayerExp;
        // expNeededArray is indexed by level, and goldAndExp can raise the level to
        // playerMaxLevel, so it needs an entry at every index from 0 to playerMaxLevel.
        playerExpNeeded = playerStats.expNeededArray[playerStats.SPlayerLevel];
        playerLevel = playerStats.SPlayerLevel;


        goldText.text = playerStats.SPlayerGold.ToString();
        missilesText.text = playerStats.SPlayerMissiles.ToString();
        gemText.text = playerStats.SPlayerGems.ToString();
        // statsUpdate also saves, so opening the menu writes the just-loaded stats straight back.
        statsUpdate();
    }


    private void Start()
    {
        // Shows the icon for the selected missile type from GameManager's icon array.
        missileTypeImage.sprite = FindObjectOfType<GameManager>().GetComponent<GameManager>().missileTypeIconArray[playerStats.missileTypeSelected];
    }


    // UPDATE
    private void Update()
    {


    }

    // SCENE LOADINGS--------------------
    public void singleplayerButton()
    {
        playButtonClickSound();
        StartCoroutine(SceneLoad("powerUps"));
    }
    public void multiplayerButton()
    {
        playButtonClickSound();
        StartCoroutine(SceneLoad("multiplayerLobby"));
    }
    public void shopButton()
    {
        playButtonClickSound();
        StartCoroutine(SceneLoad("shop"));
    }
    public void settingsButton()
    {
        playButtonClickSound();
        settingsPanel.SetActive(true);

    }
    public void infoButton()
    {
        playButtonClickSound();
        infoPanel.SetActive(true);
    }
    public void highscoreButton()
    {
        playButtonClickSound();
        highscorePanel.SetActive(true);
    }
    public void menuButton()
    {
        playButtonClickSound();
        StartCoroutine(SceneLoad("menu"));
    }

    public void playMultiplayerArenaButton()
    {
        playButtonClickSound();
        StartCoroutine(SceneLoad("multiplayerArena"));
    }

    public void resetButton()
    {
        playButtonClickSound();
        // Only PlayerPrefs are cleared; playerStats in memory and the labels keep their current
        // values.
        PlayerPrefs.DeleteAll();
    }



    /// <summary>
    /// Grants 200 gold and 100 exp. At most one level-up happens per call, and leftover exp carries
    /// over. For example 100 of 150 plus 100 gives level + 1 with 50 exp. The next requirement then
    /// comes from expNeededArray, as in Awake and Player.
    /// </summary>
    public void goldAndExp()
    {

        playerStats.SPlayerGold += 200;

        // At playerMaxLevel only the gold is added and exp stops growing.
        if (playerStats.SPlayerLevel < playerStats.playerMaxLevel)
        {
            playerExp += 100;

            if (playerExp >= playerExpNeeded)
            {

                playerExp = playerExp - playerExpNeeded;
                playerLevel += 1;
                playerStats.SPlayerLevel = playerLevel;
                playerExpNeeded = playerStats.expNeededArray[playerLevel];
                playerStats.SPlayerExpNeeded = (int)playerExpNeeded;

                


            }


        }


        statsUpdate();



    }

    void statsUpdate()
    {

        missileSize = playerStats.SPlayerMissiles;
        missileMaxSize = playerStats.vehicleMissilesMax[playerStats.vehicleNumber];

        // Exp values go back into playerStats as int, dropping any fraction.
        playerStats.SPlayerExp = (int)playerExp;
        playerStats.SPlayerExpNeeded = (int)playerExpNeeded;

        goldText.text = playerStats.SPlayerGold.ToString();
        missilesText.text = playerStats.SPlayerMissiles.ToString();
        gemText.text = playerStats.SPlayerGems.ToString();
        LevelText.text = playerStats.SPlayerLevel.ToString();
        // The bar shows the share of the current requirement; e.g. 50 of 150 fills a third.
        playerExpImage.fillAmount = playerExp / playerExpNeeded;

        // Every refresh saves, so each purchase or reward is persisted immediately.
        FindObjectOfType<saveManager>().saveStats();
    }





    //---------------------SCENE LOAD--------------------------------
    private IEnumerator SceneLoad(string name)
    {
        // The end trigger starts the fade-out, and loading waits 0.65 s so it can play.
        transitionAnim.SetTrigger("end");
        yield return new WaitForSeconds(0.65f);
        SceneManager.LoadScene(name);

    }

    // FUNCTİON TO PLAY SOUND EFFECTS FOR BUTTONS
    private void playButtonClickSound()
    {
        if (playerStats.soundEffect == 0)
        {
            audioSource.PlayOneShot(buttonClick, 0.5f);
        }
        else
            return;
    }

    public void missileButton()
    {
        playButtonClickSound();
        // Uses the cached missileSize and missileMaxSize, which statsUpdate refreshes after every
        // purchase. Unlike Kamera.missileButton, storage is not checked here, so each missile
        // costs gold.
        if (playerStats.SPlayerGold >= missileGold && missileSize < missileMaxSize)
        {
            playerStats.SPlayerGold -= missileGold;
            playerStats.SPlayerMissiles += 1;
            statsUpdate();

        }
        else if (playerStats.SPlayerGold >= missileGold && missileSize >= missileMaxSize)
        {
            FindObjectOfType<messageBox>().messageShow("YOU CANNOT BRING MORE MISSILES");
            return;
        }
        else if (playerStats.SPlayerGold < missileGold)
        {
            FindObjectOfType<messageBox>().messageShow("NOT ENOUGHT GOLD");
        }
    }

    void checkMissileGold()
    {
        // Price by selected type from missilePrice; any other type keeps the current value, which
        // starts at 20.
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
}
