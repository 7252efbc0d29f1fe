/*
 * Runs the shop scene, where the player spends gold or gems on vehicles, maps and missiles, picks
 * which vehicle and map are active, and moves between tabs. Each button handler reads and changes
 * the shared static playerStats, then calls statsUpdate, which trims loaded missiles to the
 * vehicle's cap, refreshes every counter and saves through saveManager. Vehicles 2–6 and maps 2–4
 * are bought in two steps: askForYesOrNo stores the pending item in three fields and opens a
 * confirmation popup, and answerYes or answerNo later acts on those fields. Leaving for another
 * scene saves first and then plays a transition before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Shop : MonoBehaviour {

    // Text Variables
    [SerializeField] Text goldText;
    [SerializeField] Text gemText;
    [SerializeField] Text currentMissilesText;
    [SerializeField] Text missileType1StorageText;
    [SerializeField] Text missileType2StorageText;
    [SerializeField] Text missileType3StorageText;
    /// <summary>
    /// Shows the icon of the selected missile type; missileTypeIconArray is indexed by
    /// playerStats.missileTypeSelected, so it needs one sprite per type.
    /// </summary>
    [SerializeField] Image missileTypeImage;
    [SerializeField] Sprite[] missileTypeIconArray;
    [SerializeField] Text missile1Text;
    [SerializeField] Text missile2Text;
    [SerializeField] Text missile3Text;
    [SerializeField] Text capText;

    /// <summary>
    /// Lock overlays for maps 2–4, shown while the player's level is below 10, 15 and 20
    /// respectively.
    /// </summary>
    [SerializeField] GameObject map2LevelRequirement;
    [SerializeField] GameObject map3LevelRequirement;
    [SerializeField] GameObject map4LevelRequirement;

    /// <summary>
    /// Ribbons shown for each map whose playerStats.mapCleared entry is non-zero.
    /// </summary>
    [SerializeField] GameObject map1ClearRibbon;
    [SerializeField] GameObject map2ClearRibbon;
    [SerializeField] GameObject map3ClearRibbon;
    [SerializeField] GameObject map4ClearRibbon;

    /// <summary>
    /// Confirmation popup opened by askForYesOrNo and closed by answerYes or answerNo.
    /// </summary>
    [SerializeField] GameObject popUpWindowCanvas;
    [SerializeField] Text popUpText;

    /// <summary>
    /// Price labels that checkForItemsOwned hides once the matching item is owned.
    /// </summary>
    [SerializeField] GameObject vehicle2PriceText;
    [SerializeField] GameObject vehicle3PriceText;
    [SerializeField] GameObject vehicle4PriceText;
    [SerializeField] GameObject vehicle5PriceText;
    [SerializeField] GameObject vehicle6PriceText;

    [SerializeField] GameObject map2PriceText;
    [SerializeField] GameObject map3PriceText;
    [SerializeField] GameObject map4PriceText;

    // Visual Objects
    [SerializeField] GameObject[] selectedVehicle = new GameObject[6];
    /// <summary>
    /// Indexed by the background choice (0–3), with one highlight per map.
    /// </summary>
    [SerializeField] GameObject[] selectedBackground = new GameObject[4];

    /// <summary>
    /// Tabs and their buttons are paired by index: opening tab i hides button i and shows the
    /// others.
    /// </summary>
    [SerializeField] GameObject[] panels = new GameObject[4];
    [SerializeField] GameObject[] panelsButtons = new GameObject[4];

    // animator
    public Animator transitionAnim;

    // Audio
    private AudioSource audioSource;
    public AudioClip buttonClick;

    // 0 = NONE
    // 1 = VEHICLE2
    // 2 = VEHICLE3
    // 3 = VEHICLE4
    // 4 = VEHICLE5
    // 5 = VEHICLE6
    // 6 = BACKGROUND2
    // 7 = BACKGROUND3
    // 8 = BACKGROUND4
    private int itemNumberWant;
    /// <summary>
    /// Gold and gem price of the pending purchase; answerYes charges one of them, chosen by
    /// itemNumberWant, not by which value is non-zero.
    /// </summary>
    private int itemCostWant;
    private int itemGemCostWant;

    // Prices
    int v2Price = 5000;
    int v3Price = 30000;
    int v4Price = 50000;
    int v5Price = 100000;

    int m2Price = 5000;
    int m3Price = 20000;

    // Use this for initialization
    void Start () {
        // Clears any pending purchase so a stray answerYes cannot buy anything before a button has
        // set one.
        emptyItemNumbersWant ();

        popUpWindowCanvas.SetActive (false);

        checkForMapCleared ();

        // Keeps the screen from dimming while this scene is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Fetched here because playButtonClickSound uses it on every button press.
        audioSource = GetComponent<AudioSource>();

        updateLevelRequirements ();
        updateMissileText ();

	    // These two lines fill the missile counter and icon early; statsUpdate at the end of Start
	    // sets them again after trimming to the cap.
	    currentMissilesText.text = playerStats.SPlayerMissiles.ToString();

	    missileTypeImage.sprite = missileTypeIconArray [playerStats.missileTypeSelected];

	    // The vehicles tab is open when the scene starts, so its button is hidden.
	    panelsButtons [0].SetActive (false);

	    selectedVehicle[playerStats.vehicleNumber].SetActive (true);

	    selectedBackground [playerStats.backgroundChoice].SetActive (true);

		checkForItemsOwned ();

		// Runs last so the missile trim, every text field and a save all reflect the state loaded
		// above.
		statsUpdate ();
	}

	// Update is called once per frame
	void Update () {

    }

    // Here we pass the buttons clicked throught
    #region Vehicle Buttons
    public void vehicle1Button() {
        playButtonClickSound ();
        // Vehicle 1 costs 100 gold here; when it is affordable and not owned the handler only
        // returns or does nothing, and when it is owned it switches to it unless it is already
        // selected.
        if (playerStats.SPlayerGold >= 100 && playerStats.vehicle1Owned == 0) {

            if (playerStats.vehicleNumber == 0)
                return;

        } else if (playerStats.SPlayerGold < 100 && playerStats.vehicle1Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        } else if (playerStats.vehicle1Owned == 1) {

            if (playerStats.vehicleNumber == 0)
                return;

            changeCurrentVehicle (0);
        }
    }
    /// <summary>
    /// All vehicle handlers use the same order of checks: if the vehicle is unowned and affordable,
    /// open the confirmation unless it is already selected; if it is unowned and unaffordable, show
    /// a message; if it is owned and not already selected, switch to it. Vehicle N uses index N-1.
    /// </summary>
    public void vehicle2Button() {
        playButtonClickSound ();
        if (playerStats.SPlayerGold >= v2Price && playerStats.vehicle2Owned == 0) {

            if (playerStats.vehicleNumber == 1)
                return;

            // Item 1 in the itemNumberWant table; gold cost only, gem cost 0.
            askForYesOrNo (1, "SKYDROM", v2Price, 0);

        } else if (playerStats.SPlayerGold < v2Price && playerStats.vehicle2Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        } else if (playerStats.vehicle2Owned == 1) {

            if (playerStats.vehicleNumber == 1)
                return;

            changeCurrentVehicle (1);
        }
    }
    public void vehicle3Button() {
        playButtonClickSound ();
        if (playerStats.SPlayerGold >= v3Price && playerStats.vehicle3Owned == 0) {

            if (playerStats.vehicleNumber == 2)
                return;

            askForYesOrNo (2, "FORTRESS", v3Price, 0);

        } else if (playerStats.SPlayerGold < v3Price && playerStats.vehicle3Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        } else if (playerStats.vehicle3Owned == 1) {

            if (playerStats.vehicleNumber == 2)
                return;

            changeCurrentVehicle (2);
        }
    }
    public void vehicle4Button() {
        playButtonClickSound ();
        // Unlike its siblings, this handler returns early when vehicle 4 is already selected,
        // before any price check or message.
        if (playerStats.vehicleNumber == 3)
            return;

        if (playerStats.SPlayerGold >= v4Price && playerStats.vehicle4Owned == 0) {

            askForYesOrNo (3, "PANZER", v4Price, 0);

        } else if (playerStats.SPlayerGold < v4Price && playerStats.vehicle4Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        } else if (playerStats.vehicle4Owned == 1) {

            if (playerStats.vehicleNumber == 3)
                return;

            changeCurrentVehicle (3);
        }
    }
    public void vehicle5Button() {
        playButtonClickSound ();
        if (playerStats.SPlayerGold >= v5Price && playerStats.vehicle5Owned == 0) {

            if (playerStats.vehicleNumber == 4)
                return;

            askForYesOrNo (4, "FALCON", v5Price, 0);

        } else if (playerStats.SPlayerGold < v5Price && playerStats.vehicle5Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        } else if (playerStats.vehicle5Owned == 1) {

            if (playerStats.vehicleNumber == 4)
                return;

            changeCurrentVehicle (4);
        }
    }
    public void vehicle6Button() {
        playButtonClickSound ();
        // Vehicle 6 is paid in gems: 10 of them, and the gold price is passed as 0.
        if (playerStats.SPlayerGems >= 10 && playerStats.vehicle6Owned == 0) {

            if (playerStats.vehicleNumber == 5)
                return;

            // Item 5 is one of the two numbers answerYes charges in gems.
            askForYesOrNo (5, "ADMIRAL", 0, 10);

        } else if (playerStats.SPlayerGems < 10 && playerStats.vehicle6Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GEMS");
        } else if (playerStats.vehicle6Owned == 1) {

            if (playerStats.vehicleNumber == 5)
                return;
            
            changeCurrentVehicle (5);
        }
    }
    #endregion

    #region Background Buttons
    public void background1Button() {
        playButtonClickSound ();
        // Map 1 is bought at once for 100 gold, without the confirmation popup, and selected right
        // away.
        if (playerStats.SPlayerGold >= 100 && playerStats.background1Owned == 0) {

            // The old highlight is turned off before the choice changes, because afterwards the
            // old index can no longer be read.
            selectedBackground[playerStats.backgroundChoice].SetActive (false);
            playerStats.SPlayerGold -= 100;
            playerStats.background1Owned = 1;
            playerStats.BackgroundChoice = 0;
            selectedBackground[playerStats.backgroundChoice].SetActive (true);
            statsUpdate();

        }   else if (playerStats.SPlayerGold < 100 && playerStats.background1Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        } else if (playerStats.background1Owned == 1) {

            selectedBackground[playerStats.backgroundChoice].SetActive (false);
            playerStats.BackgroundChoice = 0;
            selectedBackground[playerStats.backgroundChoice].SetActive (true);
            statsUpdate();
        }
    }
    /// <summary>
    /// Maps 2–4 check conditions in this order: affordable with enough level, then unaffordable
    /// with enough level, then level too low; an owned map is selected whatever the level.
    /// </summary>
    public void background2Button() {
        playButtonClickSound ();
        if (playerStats.SPlayerGold >= m2Price && playerStats.background2Owned == 0 && playerStats.SPlayerLevel >= 10) {

            askForYesOrNo (6, "MAP 2", m2Price, 0);

        }   else if (playerStats.SPlayerGold < m2Price && playerStats.background2Owned == 0 && playerStats.SPlayerLevel >= 10) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        } else if (playerStats.SPlayerLevel < 10 && playerStats.background2Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("YOU NEED 10 LVL TO UNLOCK");
        } else if (playerStats.background2Owned == 1) {

            changeCurrentMap (1);
        }
    }
    public void background3Button() {
        playButtonClickSound ();
        if (playerStats.SPlayerGold >= m3Price && playerStats.background3Owned == 0 && playerStats.SPlayerLevel >= 15) {

            askForYesOrNo (7, "MAP 3", m3Price, 0);

        }   else if (playerStats.SPlayerGold < m3Price && playerStats.background3Owned == 0 && playerStats.SPlayerLevel >= 15) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        } else if (playerStats.SPlayerLevel < 15 && playerStats.background3Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("YOU NEED 15 LVL TO UNLOCK");
        }   else if (playerStats.background3Owned == 1) {

            changeCurrentMap (2);
        }
    }
    public void background4Button() {
        playButtonClickSound ();
        // Map 4 needs level 20 and 10 gems, and is item 8 in the confirmation table.
        if (playerStats.SPlayerGems >= 10 && playerStats.background4Owned == 0 && playerStats.SPlayerLevel >= 20) {

            askForYesOrNo (8, "MAP 4", 0, 10);

        }   else if (playerStats.SPlayerGems < 10 && playerStats.background4Owned == 0 && playerStats.SPlayerLevel >= 20) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GEMS");
        } else if (playerStats.SPlayerLevel < 20 && playerStats.background4Owned == 0) {
            FindObjectOfType<messageBox>().messageShow ("YOU NEED 20 LVL TO UNLOCK");
        }   else if (playerStats.background4Owned == 1) {

            changeCurrentMap (3);
        }
    }
    #endregion

    #region Missile Buttons
    /// <summary>
    /// Missile buttons for types 0, 1 and 2 share one logic. If stock of this type is in storage
    /// and it is already loaded, one goes from storage into the launcher while below the vehicle
    /// cap; at the cap, one is bought into storage. If another type is loaded, every loaded missile
    /// goes back into that type's storage, this type becomes selected and one is loaded from
    /// storage.
    /// </summary>
    public void buyMissileType1Button() {
        playButtonClickSound ();
        if (playerStats.missilesAmountStorage [0] > 0) {
            if (playerStats.missileTypeSelected == 0) {
                if (playerStats.SPlayerMissiles < playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                    playerStats.missilesAmountStorage [0]--;
                    playerStats.SPlayerMissiles++;
                } else if (playerStats.SPlayerMissiles >= playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                    if (playerStats.SPlayerGold >= playerStats.missilePrice [0]) {
                        playerStats.SPlayerGold -= playerStats.missilePrice [0];
                        playerStats.missilesAmountStorage [0] += 1;
                    } else if (playerStats.SPlayerGold < playerStats.missilePrice [0]) {
                        FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
                    }
                }
            } else if (playerStats.missileTypeSelected != 0) {
                // Example: with 3 missiles of type 1 loaded and storage[0] = 2, pressing this
                // button gives storage[1] += 3, 0 loaded, type 0 selected, then 1 loaded and
                // storage[0] = 1.
                playerStats.missilesAmountStorage [playerStats.missileTypeSelected] += playerStats.SPlayerMissiles;
                playerStats.SPlayerMissiles = 0;
                playerStats.missileTypeSelected = 0;
                playerStats.SPlayerMissiles++;
                playerStats.missilesAmountStorage [0]--;
            }
        } else if (playerStats.SPlayerGold >= playerStats.missilePrice [0] && playerStats.missilesAmountStorage [0] == 0) {
            playerStats.SPlayerGold -= playerStats.missilePrice [0];
            if (playerStats.missileTypeSelected == 0 && playerStats.SPlayerMissiles < playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                playerStats.SPlayerMissiles++;
            } else if (playerStats.missileTypeSelected == 0 && playerStats.SPlayerMissiles >= playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                playerStats.missilesAmountStorage [0] += 1;
            } else if (playerStats.missileTypeSelected != 0) {
                playerStats.missilesAmountStorage [playerStats.missileTypeSelected] += playerStats.SPlayerMissiles;
                playerStats.SPlayerMissiles = 0;
                playerStats.missileTypeSelected = 0;
                playerStats.SPlayerMissiles++;
            }
        } else if (playerStats.SPlayerGold < playerStats.missilePrice [0] && playerStats.missilesAmountStorage [0] == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        }
        // Runs on every path, including the not-enough-gold ones, so counters are refreshed and
        // saved every time.
        statsUpdate ();
    }
    public void buyMissileType2Button() {
        playButtonClickSound ();
        // Same flow as the type 0 button, with type index 1.
        if (playerStats.missilesAmountStorage [1] > 0) {
            if (playerStats.missileTypeSelected == 1) {
                if (playerStats.SPlayerMissiles < playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                    playerStats.missilesAmountStorage [1]--;
                    playerStats.SPlayerMissiles++;
                } else if (playerStats.SPlayerMissiles >= playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                    if (playerStats.SPlayerGold >= playerStats.missilePrice [1]) {
                        playerStats.SPlayerGold -= playerStats.missilePrice [1];
                        playerStats.missilesAmountStorage [1] += 1;
                    } else if (playerStats.SPlayerGold < playerStats.missilePrice [1]) {
                        FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
                    }
                }
            } else if (playerStats.missileTypeSelected != 1) {
                playerStats.missilesAmountStorage [playerStats.missileTypeSelected] += playerStats.SPlayerMissiles;
                playerStats.SPlayerMissiles = 0;
                playerStats.missileTypeSelected = 1;
                playerStats.SPlayerMissiles++;
                playerStats.missilesAmountStorage [1]--;
            }
        } else if (playerStats.SPlayerGold >= playerStats.missilePrice [1] && playerStats.missilesAmountStorage [1] == 0) {
            playerStats.SPlayerGold -= playerStats.missilePrice [1];
            if (playerStats.missileTypeSelected == 1 && playerStats.SPlayerMissiles < playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                playerStats.SPlayerMissiles++;
            } else if (playerStats.missileTypeSelected == 1 && playerStats.SPlayerMissiles >= playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                playerStats.missilesAmountStorage [1] += 1;
            } else if (playerStats.missileTypeSelected != 1) {
                playerStats.missilesAmountStorage [playerStats.missileTypeSelected] += playerStats.SPlayerMissiles;
                playerStats.SPlayerMissiles = 0;
                playerStats.missileTypeSelected = 1;
                playerStats.SPlayerMissiles++;
            }
        } else if (playerStats.SPlayerGold < playerStats.missilePrice [1] && playerStats.missilesAmountStorage [1] == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        }
        statsUpdate ();
    }
    public void buyMissileType3Button() {
        playButtonClickSound ();
        // Same flow as the type 0 button, with type index 2.
        if (playerStats.missilesAmountStorage [2] > 0) {
            if (playerStats.missileTypeSelected == 2) {
                if (playerStats.SPlayerMissiles < playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                    playerStats.missilesAmountStorage [2]--;
                    playerStats.SPlayerMissiles++;
                } else if (playerStats.SPlayerMissiles >= playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                    if (playerStats.SPlayerGold >= playerStats.missilePrice [2]) {
                        playerStats.SPlayerGold -= playerStats.missilePrice [2];
                        playerStats.missilesAmountStorage [2] += 1;
                    } else if (playerStats.SPlayerGold < playerStats.missilePrice [2]) {
                        FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
                    }
                }
            } else if (playerStats.missileTypeSelected != 2) {
                playerStats.missilesAmountStorage [playerStats.missileTypeSelected] += playerStats.SPlayerMissiles;
                playerStats.SPlayerMissiles = 0;
                playerStats.missileTypeSelected = 2;
                playerStats.SPlayerMissiles++;
                playerStats.missilesAmountStorage [2]--;
            }
        } else if (playerStats.SPlayerGold >= playerStats.missilePrice [2] && playerStats.missilesAmountStorage [2] == 0) {
            playerStats.SPlayerGold -= playerStats.missilePrice [2];
            if (playerStats.missileTypeSelected == 2 && playerStats.SPlayerMissiles < playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                playerStats.SPlayerMissiles++;
            } else if (playerStats.missileTypeSelected == 2 && playerStats.SPlayerMissiles >= playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
                playerStats.missilesAmountStorage [2] += 1;
            } else if (playerStats.missileTypeSelected != 2) {
                playerStats.missilesAmountStorage [playerStats.missileTypeSelected] += playerStats.SPlayerMissiles;
                playerStats.SPlayerMissiles = 0;
                playerStats.missileTypeSelected = 2;
                playerStats.SPlayerMissiles++;
            }
        } else if (playerStats.SPlayerGold < playerStats.missilePrice [2] && playerStats.missilesAmountStorage [2] == 0) {
            FindObjectOfType<messageBox>().messageShow ("NOT ENOUGHT GOLD");
        }
        statsUpdate ();
    }
    #endregion

    #region Gem Buttons
    public void gem1Button() {
        playButtonClickSound ();
        // Hands the purchase to IAPManager; the statsUpdate right after it only shows whatever the
        // gem count is at that moment.
        IAPManager.Instance.Buy10Gems ();
        statsUpdate ();
        // OPEN PURCHASE REQUEST FOR 10 GEMS!!!
    }
    public void gem2Button() {
        playButtonClickSound ();
        IAPManager.Instance.Buy30Gems ();
        statsUpdate ();
        // OPEN PURCHASE REQUEST FOR 30 GEMS!!!
    }
    public void gem3Button() {
        playButtonClickSound ();
        // Trades 10 gems for 50000 gold directly, without the confirmation popup.
        if (playerStats.SPlayerGems >= 10) {
            playerStats.SPlayerGems -= 10;
            playerStats.SPlayerGold += 50000;
            statsUpdate ();
        }   else {
            GetComponent<messageBox>().messageShow("NOT ENOUGHT GEMS");
        }
    }
    #endregion

    /// <summary>
    /// Returns any missiles above the current vehicle's cap to storage of the selected type.
    /// Example: 8 loaded with a cap of 5 puts 3 into storage and leaves 5 loaded. This matters
    /// after switching to a vehicle with a smaller cap.
    /// </summary>
    public void reloadMissiles() {
        if (playerStats.SPlayerMissiles > playerStats.vehicleMissilesMax [playerStats.vehicleNumber]) {
            int i = playerStats.SPlayerMissiles - playerStats.vehicleMissilesMax [playerStats.vehicleNumber];
            playerStats.missilesAmountStorage [playerStats.missileTypeSelected] += i;
            playerStats.SPlayerMissiles = playerStats.vehicleMissilesMax [playerStats.vehicleNumber];
        }
    }

    #region Return and Go Buttons
    /// <summary>
    /// Saves through statsUpdate before the transition starts, because the scene is replaced once
    /// the coroutine ends.
    /// </summary>
    public void returnButton() {
        playButtonClickSound ();
        statsUpdate();
        StartCoroutine (SceneLoad ("menu"));
    }

    public void goButton() {
        playButtonClickSound ();
        statsUpdate();
        StartCoroutine (SceneLoad ("powerUps"));
    }
    #endregion

    /// <summary>
    /// Shared end step for nearly every change in this class: it trims missiles to the cap first so
    /// that the texts and the save below show the trimmed numbers, then persists everything through
    /// saveManager.
    /// </summary>
    public void statsUpdate() {
        reloadMissiles ();
        updateMissileText();

        goldText.text = playerStats.SPlayerGold.ToString();
        gemText.text = playerStats.SPlayerGems.ToString();

        missileTypeImage.sprite = missileTypeIconArray [playerStats.missileTypeSelected];
        currentMissilesText.text = playerStats.SPlayerMissiles.ToString();
        missileType1StorageText.text = playerStats.missilesAmountStorage[0].ToString();
        missileType2StorageText.text = playerStats.missilesAmountStorage[1].ToString();
        missileType3StorageText.text = playerStats.missilesAmountStorage[2].ToString();

        FindObjectOfType<saveManager>().saveStats();
    }

    #region Panel Buttons
    /// <summary>
    /// Each tab button first calls answerNo, so changing tabs cancels any pending purchase and
    /// closes the popup. It then hides every panel, shows every tab button, and finally hides this
    /// tab's button and shows its panel.
    /// </summary>
    public void planesPanelButton() {
        answerNo ();
        playButtonClickSound ();
        for (int i = 0; i < panels.Length; i++) {
            panels[i].SetActive (false);
        }
        for (int i = 0; i < panelsButtons.Length; i++) {
            panelsButtons[i].SetActive (true);
        }
        panelsButtons [0].SetActive (false);
        panels[0].SetActive (true);
    }
    public void sceneryPanelButton() {
        answerNo ();
        playButtonClickSound ();
        for (int i = 0; i < panels.Length; i++) {
            panels[i].SetActive (false);
        }
        for (int i = 0; i < panelsButtons.Length; i++) {
            panelsButtons[i].SetActive (true);
        }
        panelsButtons [1].SetActive (false);
        panels[1].SetActive (true);
    }
    public void missilesPanelButton() {
        answerNo ();
        playButtonClickSound ();
        for (int i = 0; i < panels.Length; i++) {
            panels[i].SetActive (false);
        }
        for (int i = 0; i < panelsButtons.Length; i++) {
            panelsButtons[i].SetActive (true);
        }
        panelsButtons [2].SetActive (false);
        panels[2].SetActive (true);
    }
    public void gemsPanelButton() {
        answerNo ();
        playButtonClickSound ();
        for (int i = 0; i < panels.Length; i++) {
            panels[i].SetActive (false);
        }
        for (int i = 0; i < panelsButtons.Length; i++) {
            panelsButtons[i].SetActive (true);
        }
        panelsButtons [3].SetActive (false);
        panels[3].SetActive (true);
    }
    #endregion

    /// <summary>
    /// capText shows the cap of the current vehicle, so it must be refreshed after a vehicle
    /// switch; that happens through statsUpdate.
    /// </summary>
    private void updateMissileText() { 
        capText.text = playerStats.vehicleMissilesMax [playerStats.vehicleNumber].ToString ();

        missile1Text.text = "GOT: " + playerStats.missilesAmountStorage [0].ToString ();
        missile2Text.text = "GOT: " + playerStats.missilesAmountStorage [1].ToString ();
        missile3Text.text = "GOT: " + playerStats.missilesAmountStorage [2].ToString ();
    }

    // SCENE TRANSITIONS
    IEnumerator SceneLoad ( string name ) {
        // Starts the exit animation and waits 0.5 seconds so it can play before the scene named by
        // the argument loads.
        transitionAnim.SetTrigger ("end");
        yield return new WaitForSeconds (0.5f);
        SceneManager.LoadScene (name);
    }

    /// <summary>
    /// Shows each map's lock overlay while the level is below the threshold that its button also
    /// checks: 10, 15 or 20.
    /// </summary>
    private void updateLevelRequirements() {
        // MAP 2
        if (playerStats.SPlayerLevel >= 10) {
            map2LevelRequirement.SetActive (false);
        }   else {
            map2LevelRequirement.SetActive (true);
        }

        // MAP 3
        if (playerStats.SPlayerLevel >= 15) {
            map3LevelRequirement.SetActive (false);
        }   else {
            map3LevelRequirement.SetActive (true);
        }

        // MAP 4
        if (playerStats.SPlayerLevel >= 20) {
            map4LevelRequirement.SetActive (false);
        }   else {
            map4LevelRequirement.SetActive (true);
        }
    }

    private void playButtonClickSound() {
        // A soundEffect value of 0 means sounds are on; the click plays at half volume. Any other
        // value is silent.
        if (playerStats.soundEffect == 0) {
            audioSource.PlayOneShot (buttonClick, 0.5f);
        }   else
            return;
    }

    IEnumerator waitTillResponse () {
        yield return new WaitForSeconds (5);

    }

    /// <summary>
    /// Each of the four ribbons is set explicitly both ways, so it matches mapCleared whatever its
    /// state in the scene.
    /// </summary>
    private void checkForMapCleared() {
        // MAP 1
        if (playerStats.mapCleared [0] == 0) {
            map1ClearRibbon.SetActive (false);
        } else if (playerStats.mapCleared [0] != 0) {
            map1ClearRibbon.SetActive (true);
        }

        // MAP 2
        if (playerStats.mapCleared [1] == 0) {
            map2ClearRibbon.SetActive (false);
        } else if (playerStats.mapCleared [1] != 0) {
            map2ClearRibbon.SetActive (true);
        }

        // MAP 3
        if (playerStats.mapCleared [2] == 0) {
            map3ClearRibbon.SetActive (false);
        } else if (playerStats.mapCleared [2] != 0) {
            map3ClearRibbon.SetActive (true);
        }

        // MAP 4
        if (playerStats.mapCleared [3] == 0) {
            map4ClearRibbon.SetActive (false);
        } else if (playerStats.mapCleared [3] != 0) {
            map4ClearRibbon.SetActive (true);
        }
    }

    /// <summary>
    /// Stores the pending item for answerYes and builds the prompt with rich-text size and color
    /// tags. A non-zero gemCost switches the wording to gems. Example: (1, "SKYDROM", 5000, 0) asks
    /// about 5000 coins.
    /// </summary>
    void askForYesOrNo (int itemNumber, string name, int cost, int gemCost) {
        itemNumberWant = itemNumber;
        itemCostWant = cost;
        itemGemCostWant = gemCost;
        if (gemCost == 0)
            popUpText.text = "ARE YOU SURE SPENDING " +
                "\n<size=30><color=#ffd433>" + cost.ToString () + "</color></size>" +
                " COINS ON " +
                "\n<size=25><color=#ffd433>" + name + "</color></size> ?";
        else
            popUpText.text = "ARE YOU SURE SPENDING " +
                "\n<size=30><color=#27bb67>" + gemCost.ToString () + "</color></size>" +
                " GEMS ON " +
                "\n<size=25><color=#ffd433>" + name + "</color></size> ?";

        popUpWindowCanvas.SetActive (true);
    }

    /// <summary>
    /// Clearing the fields means a later answerYes finds item 0: it deducts a cost of 0 gold, hides
    /// the popup and falls through to the default case.
    /// </summary>
    public void answerNo () {
        emptyItemNumbersWant ();
        popUpWindowCanvas.SetActive (false);
    }

    public void answerYes () {
        // Items 5 and 8 (vehicle 6 and map 4) are paid in gems and all others in gold. If the
        // balance is too low the method returns with the popup still open and the pending item
        // kept.
        if (itemNumberWant == 5 || itemNumberWant == 8) {
            if (playerStats.SPlayerGems >= itemGemCostWant) {
                playerStats.SPlayerGems -= itemGemCostWant;
            } else {
                return;
            }
        }   else {
            if (playerStats.SPlayerGold >= itemCostWant) {
                playerStats.SPlayerGold -= itemCostWant;
            } else {
                return;
            }
        }

        // The popup is closed only after payment succeeds.
        popUpWindowCanvas.SetActive (false);

        // Each case marks the item owned (1), selects it, clears the pending fields, hides its
        // price label and shows a message. The selection call also saves through statsUpdate.
        switch (itemNumberWant) {
            case 1:
                playerStats.vehicle2Owned = 1;
                changeCurrentVehicle (1);
                emptyItemNumbersWant ();
                checkForItemsOwned ();
                FindObjectOfType<messageBox>().messageShow ("VEHICLE NUMBER 2 BOUGHT!");
                break;
            
            case 2:
                playerStats.vehicle3Owned = 1;
                changeCurrentVehicle (2);
                emptyItemNumbersWant ();
                checkForItemsOwned ();
                FindObjectOfType<messageBox>().messageShow ("VEHICLE NUMBER 3 BOUGHT!");
                break;

            case 3:
                playerStats.vehicle4Owned = 1;
                changeCurrentVehicle (3);
                emptyItemNumbersWant ();
                checkForItemsOwned ();
                FindObjectOfType<messageBox>().messageShow ("VEHICLE NUMBER 4 BOUGHT!");
                break;

            case 4:
                playerStats.vehicle5Owned = 1;
                changeCurrentVehicle (4);
                emptyItemNumbersWant ();
                checkForItemsOwned ();
                FindObjectOfType<messageBox>().messageShow ("VEHICLE NUMBER 5 BOUGHT!");
                break;

            case 5:
                playerStats.vehicle6Owned = 1;
                changeCurrentVehicle (5);
                emptyItemNumbersWant ();
                checkForItemsOwned ();
                FindObjectOfType<messageBox>().messageShow ("VEHICLE NUMBER 6 BOUGHT!");
                break;

            case 6:
                playerStats.background2Owned = 1;
                changeCurrentMap (1);
                emptyItemNumbersWant ();
                checkForItemsOwned ();
                FindObjectOfType<messageBox>().messageShow ("MAP NUMBER 2 BOUGHT!");
                break;

            case 7:
                playerStats.background3Owned = 1;
                changeCurrentMap (2);
                emptyItemNumbersWant ();
                checkForItemsOwned ();
                FindObjectOfType<messageBox>().messageShow ("MAP NUMBER 3 BOUGHT!");
                break;

            case 8:
                playerStats.background4Owned = 1;
                changeCurrentMap (3);
                emptyItemNumbersWant ();
                checkForItemsOwned ();
                FindObjectOfType<messageBox>().messageShow ("MAP NUMBER 4 BOUGHT!");
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// Turns off the old vehicle's highlight before the index changes, then shows the new one.
    /// statsUpdate then trims missiles to the new vehicle's cap and saves. vNumber is 0-based, so
    /// the message shows vNumber + 1.
    /// </summary>
    private void changeCurrentVehicle (int vNumber) {
        selectedVehicle[playerStats.vehicleNumber].SetActive(false);
        FindObjectOfType<messageBox>().messageShow ("VEHICLE NUMBER " + (vNumber + 1).ToString() + " SWITCHED");
        playerStats.vehicleNumber = vNumber;
        selectedVehicle[playerStats.vehicleNumber].SetActive(true);
        statsUpdate();
    }
    /// <summary>
    /// Same steps as changeCurrentVehicle for maps, with a 0-based mapNumber, so index 1 is
    /// announced as map 2.
    /// </summary>
    private void changeCurrentMap (int mapNumber) {
        selectedBackground[playerStats.backgroundChoice].SetActive (false);
        FindObjectOfType<messageBox>().messageShow ("MAP NUMBER " + (mapNumber+1).ToString() + " SWITCHED");
        playerStats.BackgroundChoice = mapNumber;
        selectedBackground[playerStats.backgroundChoice].SetActive (true);
        statsUpdate();
    }

    /// <summary>
    /// Resets the pending purchase to item 0 (none) with both costs at 0.
    /// </summary>
    private void emptyItemNumbersWant () {
        itemNumberWant = 0;
        itemCostWant = 0;
        itemGemCostWant = 0;
    }

    /// <summary>
    /// A price label is hidden only when the owned flag is exactly 1; any other value shows it.
    /// </summary>
    private void checkForItemsOwned () {
        // VEHICLE 6 OR MAP 4 USES GEMS RARHTER THAN GOLD!!!
        if (playerStats.vehicle2Owned == 1) {
            vehicle2PriceText.SetActive (false);
        }   else
                vehicle2PriceText.SetActive (true);
        if (playerStats.vehicle3Owned == 1) {
            vehicle3PriceText.SetActive (false);
        }   else
                vehicle3PriceText.SetActive (true);
        if (playerStats.vehicle4Owned == 1) {
            vehicle4PriceText.SetActive (false);
        }   else
                vehicle4PriceText.SetActive (true);
        if (playerStats.vehicle5Owned == 1) {
            vehicle5PriceText.SetActive (false);
        }   else
                vehicle5PriceText.SetActive (true);
        if (playerStats.vehicle6Owned == 1) {
            vehicle6PriceText.SetActive (false);
        }   else
                vehicle6PriceText.SetActive (true);
        if (playerStats.background2Owned == 1) {
            map2PriceText.SetActive (false);
        }   else
                map2PriceText.SetActive (true);
        if (playerStats.background3Owned == 1) {
            map3PriceText.SetActive (false);
        }   else
                map3PriceText.SetActive (true);
        if (playerStats.background4Owned == 1) {
            map4PriceText.SetActive (false);
        }   else
                map4PriceText.SetActive (true);
    }
}
