/*
 * Runs the upgrade screen for the selected vehicle. Awake copies that vehicle's four upgrade
 * levels from playerStats.vehiclesStats into pow1 to pow4 and fills every label. The buttons spend
 * gold on a level, a missile or the hidden power. After each change statsUpdate writes the levels
 * back, refreshes prices, stat previews and power points, and saves through saveManager. The play
 * button opens the game only if the power points fit the chosen map's limit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class powerUpsPage : MonoBehaviour
{
    [SerializeField] private Text goldText;
    [SerializeField] private Text gemText;
    [SerializeField] private Text missileText;
    [SerializeField] private Text maxMissileText;

    [SerializeField] private Text power1level;
    [SerializeField] private Text power2level;
    [SerializeField] private Text power3level;
    [SerializeField] private Text power4level;
    [SerializeField] private Text power5level;

    [SerializeField] private Text pow1Price;
    [SerializeField] private Text pow2Price;
    [SerializeField] private Text pow3Price;
    [SerializeField] private Text pow4Price;
    [SerializeField] private Text hiddenPowerPriceText;

    [SerializeField] private Image missileTypeImagePowerUps;

    [SerializeField] private Text atkPowerText;
    [SerializeField] private Text missilePowerText;
    [SerializeField] private Text hpPowerText;
    [SerializeField] private Text speedPowerText;

    [SerializeField] private Image selectedMapImage;

    [SerializeField] private Text tipsPanelText;

    [SerializeField] private GameObject missilesPriceCanvas;

    [SerializeField] private Text powerPointsText;

    public Animator transitionAnim;
    private AudioSource audioSource;
    public AudioClip buttonClick;
    /// <summary>
    /// Set by checkBulletType from the vehicle number; it multiplies the ATK preview.
    /// </summary>
    int bulletTypeSelected;

    /// <summary>
    /// Upgrade caps; the level labels in statsUpdate show the same 10 as a fixed "/ 10".
    /// </summary>
    int pow1Max = 10;
    int pow2Max = 10;
    int pow3Max = 10;
    int pow4Max = 10;
    int pow5Max = 10;

    /// <summary>
    /// Working copies of vehiclesStats columns 0 to 3 for the current vehicle; they change only
    /// locally until statsUpdate writes them back.
    /// </summary>
    int pow1;
    int pow2;
    int pow3;
    int pow4;

    float power;
    float missile;
    float hp;
    float speed;

    [SerializeField] private Image selectedVehicleImage;

    [SerializeField] private GameObject hiddenPowerButton;
    [SerializeField] private GameObject hiddenPowerUnlocked;

    /// <summary>
    /// Read from the static playerStats when the component is created; statsUpdate refreshes both
    /// before any later check uses them.
    /// </summary>
    int missileSize = playerStats.SPlayerMissiles;
    int missileMaxSize = playerStats.vehicleMissilesMax[playerStats.vehicleNumber];

    [SerializeField] private Image missileButtonImage;
    [SerializeField] private Text priceText;
    int missileGold;

    //wielokrotnik do ceny za upgrade czolgu wieksze czolgi droze
    int mnoznik;




    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        audioSource = GetComponent<AudioSource>();

        // mnoznik has to be set before powerUpsPriceUpdate, or every price is multiplied by the
        // default 0 and shows 0.
        mnoznikUpdate();
        checkMissileGold();
        // This reads the levels straight from playerStats.vehiclesStats, so it works before pow1
        // to pow4 are loaded below.
        powerUpsPriceUpdate();
        priceText.text = missileGold.ToString();
        missileButtonImage.sprite = FindObjectOfType<GameManager>().missileTypeIconArray[playerStats.missileTypeSelected];


        missileTypeImagePowerUps.sprite = FindObjectOfType<GameManager>().GetComponent<GameManager>().missileTypeIconArray[playerStats.missileTypeSelected];
        hiddenPowerButton.SetActive(false);
        hiddenPowerUnlocked.SetActive(false);

        selectedVehicleImage.sprite = FindObjectOfType<GameManager>().GetComponent<GameManager>().playerVehicleSprite[playerStats.vehicleNumber];

        // The levels must be copied before statsUpdate runs, because statsUpdate writes pow1 to
        // pow4 back over vehiclesStats.
        pow1 = playerStats.vehiclesStats[playerStats.vehicleNumber, 0];
        pow2 = playerStats.vehiclesStats[playerStats.vehicleNumber, 1];
        pow3 = playerStats.vehiclesStats[playerStats.vehicleNumber, 2];
        pow4 = playerStats.vehiclesStats[playerStats.vehicleNumber, 3];

        selectedMapImage.sprite = FindObjectOfType<GameManager>().GetComponent<GameManager>().selectedMapSprite[playerStats.BackgroundChoice];

        tipsPanelText.text = tips();
        setPowerPoints();
        // Besides filling the labels, this also saves the stats, so opening the screen stores them
        // once.
        statsUpdate();

    }

    

    public void backButton()
    {
        playButtonClickSound();
        StartCoroutine(SceneLoad("menu"));
    }
    public void playButton()
    {
        playButtonClickSound();
        // Starting a game always goes through the power-point limit of the selected map.
        powerPointsCheck();
    }

    public void shopButton()
    {
        playButtonClickSound();
        StartCoroutine(SceneLoad("shop"));
    }

    public void powerUp1Button()
    {
        playButtonClickSound();
        // The price depends on the current level times mnoznik: at level 3 on vehicle 2 it is
        // powerUpsPrice[3] * 2. A player at the cap but short of gold gets the gold message,
        // because the middle branch needs enough gold.
        if (playerStats.SPlayerGold >= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 0]] * mnoznik && pow1 < pow1Max)
        {
            playerStats.SPlayerGold -= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 0]] * mnoznik;
            // Only the local copy changes here; statsUpdate stores it in vehiclesStats and saves.
            pow1++;

            statsUpdate();
        }
        else if (playerStats.SPlayerGold >= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 0]] * mnoznik && pow1 >= pow1Max)
        {
            FindObjectOfType<messageBox>().messageShow("POWER LEVEL MAX");
        }
        else if (playerStats.SPlayerGold < playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 0]] * mnoznik)
        {
            FindObjectOfType<messageBox>().messageShow("NOT ENOUGHT GOLD");
        }
    }
    public void powerUp2Button()
    {
        playButtonClickSound();
        if (playerStats.SPlayerGold >= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 1]] * mnoznik && pow2 < pow2Max)
        {
            playerStats.SPlayerGold -= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 1]] * mnoznik;
            pow2++;

            statsUpdate();
        }
        else if (playerStats.SPlayerGold >= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 1]] * mnoznik && pow2 >= pow2Max)
        {
            FindObjectOfType<messageBox>().messageShow("POWER LEVEL MAX");
        }
        else if (playerStats.SPlayerGold < playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 1]] * mnoznik)
        {
            FindObjectOfType<messageBox>().messageShow("NOT ENOUGHT GOLD");
        }
    }
    public void powerUp3Button()
    {
        playButtonClickSound();
        if (playerStats.SPlayerGold >= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 2]] * mnoznik && pow3 < pow3Max)
        {
            playerStats.SPlayerGold -= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 2]] * mnoznik;
            pow3++;

            statsUpdate();
        }
        else if (playerStats.SPlayerGold >= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 2]] * mnoznik && pow3 >= pow3Max)
        {
            FindObjectOfType<messageBox>().messageShow("POWER LEVEL MAX");
        }
        else if (playerStats.SPlayerGold < playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 2]] * mnoznik)
        {
            FindObjectOfType<messageBox>().messageShow("NOT ENOUGHT GOLD");
        }
    }
    public void powerUp4Button()
    {
        playButtonClickSound();
        if (playerStats.SPlayerGold >= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 3]] * mnoznik && pow4 < pow5Max)
        {
            playerStats.SPlayerGold -= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 3]] * mnoznik;
            pow4++;

            statsUpdate();
        }
        else if (playerStats.SPlayerGold >= playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 3]] * mnoznik && pow4 >= pow5Max)
        {
            FindObjectOfType<messageBox>().messageShow("POWER LEVEL MAX");
        }
        else if (playerStats.SPlayerGold < playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 3]] * mnoznik)
        {
            FindObjectOfType<messageBox>().messageShow("NOT ENOUGHT GOLD");
        }
    }

    public void missileButton()
    {

        playButtonClickSound();

        // Missiles already in storage for the selected type are moved over first at no gold cost;
        // gold is spent only when that storage is empty.
        if (playerStats.missilesAmountStorage[playerStats.missileTypeSelected] > 0)
        {
            if (missileSize < missileMaxSize)
            {
                playerStats.missilesAmountStorage[playerStats.missileTypeSelected]--;
                playerStats.SPlayerMissiles += 1;
                statsUpdate();
            }
            else
            {
                FindObjectOfType<messageBox>().messageShow("YOU CAN'T BRING MORE MISSILES");
            }
        }
        else if (playerStats.SPlayerGold >= missileGold && missileSize < missileMaxSize)
        {
            playerStats.SPlayerGold -= missileGold;
            playerStats.SPlayerMissiles += 1;
            statsUpdate();
        }
        else if (playerStats.SPlayerGold >= missileGold && missileSize >= missileMaxSize)
        {
            FindObjectOfType<messageBox>().messageShow("YOU CAN'T BRING MORE MISSILES");
        }
        else if (playerStats.SPlayerGold < missileGold)
        {
            FindObjectOfType<messageBox>().messageShow("NOT ENOUGHT GOLD");
        }
    }

    /// <summary>
    /// Vehicles 0 to 4 each have a fixed unlock price; any other vehicle number costs 100000.
    /// </summary>
    int hiddenPowerPrice()
    {
        if (playerStats.vehicleNumber == 0)
        {
            return 10000;
        }
        else if (playerStats.vehicleNumber == 1)
        {
            return 20000;
        }
        else if (playerStats.vehicleNumber == 2)
        {
            return 30000;
        }
        else if (playerStats.vehicleNumber == 3)
        {
            return 50000;
        }
        else if (playerStats.vehicleNumber == 4)
        {
            return 80000;
        }
        return 100000;
    }
    public void usingHiddenPowerButton()
    {
        playButtonClickSound();
        // hiddenPowerOnVehicle holds 0 or 1 per vehicle. Once it is 1, that unlock adds to the
        // stat previews and the power points.
        if (playerStats.SPlayerGold >= hiddenPowerPrice() && playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 0)
        {
            playerStats.SPlayerGold -= hiddenPowerPrice();
            playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] = 1;
            GetComponent<messageBox>().messageShow("HIDDEN POWERS UNLOCKED");
            statsUpdate();
        }
        else if (playerStats.SPlayerGold < hiddenPowerPrice())
        {
            FindObjectOfType<messageBox>().messageShow("NOT ENOUGHT GOLD");
        }
        else if (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
        {
            FindObjectOfType<messageBox>().messageShow("ALREADY UNLOCKED!");
        }
    }
    /// <summary>
    /// The unlock button appears only when all four levels are at their caps. If any level is below
    /// its cap, neither branch runs and the objects stay as Awake left them, both hidden.
    /// </summary>
    void hiddenPowerCheck()
    {
        if (pow1 == pow1Max && pow2 == pow2Max && pow3 == pow3Max && pow4 == pow4Max && playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 0)
        {
            hiddenPowerPriceText.text = hiddenPowerPrice().ToString();
            hiddenPowerButton.SetActive(true);
        }
        else if (pow1 == pow1Max && pow2 == pow2Max && pow3 == pow3Max && pow4 == pow4Max && playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
        {
            hiddenPowerButton.SetActive(false);
            hiddenPowerUnlocked.SetActive(true);
        }
    }

    /// <summary>
    /// The order matters: the levels are written back first, because powerUpsPriceUpdate,
    /// hiddenPowerCheck, powerTextPanelUpdate and setPowerPoints all read vehiclesStats rather than
    /// pow1 to pow4. Saving comes last so it stores the final state.
    /// </summary>
    void statsUpdate()
    {
        missileSize = playerStats.SPlayerMissiles;
        missileMaxSize = playerStats.vehicleMissilesMax[playerStats.vehicleNumber];
        maxMissileText.text = "MAX " + missileMaxSize.ToString();
        missileText.text = playerStats.SPlayerMissiles.ToString();

        goldText.text = playerStats.SPlayerGold.ToString();
        gemText.text = playerStats.SPlayerGems.ToString();

        //przypisywanie wektbrw do jednego zeby latwiej odczytac
        playerStats.vehiclesStats[playerStats.vehicleNumber, 0] = pow1;
        playerStats.vehiclesStats[playerStats.vehicleNumber, 1] = pow2;
        playerStats.vehiclesStats[playerStats.vehicleNumber, 2] = pow3;
        playerStats.vehiclesStats[playerStats.vehicleNumber, 3] = pow4;

        power1level.text = playerStats.vehiclesStats[playerStats.vehicleNumber, 0] + " / 10";
        power2level.text = playerStats.vehiclesStats[playerStats.vehicleNumber, 1] + " / 10";
        power3level.text = playerStats.vehiclesStats[playerStats.vehicleNumber, 2] + " / 10";
        power4level.text = playerStats.vehiclesStats[playerStats.vehicleNumber, 3] + " / 10";

        powerUpsPriceUpdate();
        hiddenPowerCheck();
        powerTextPanelUpdate();
        checkMissileGold();
        setPowerPoints();
        FindObjectOfType<saveManager>().saveStats();
    }

    /// <summary>
    /// With missiles in storage the price canvas is hidden and missileGold holds the stored count.
    /// Otherwise it takes the price of missile types 0 to 2; any other type keeps the previous
    /// value.
    /// </summary>
    void checkMissileGold()
    {
        if (playerStats.missilesAmountStorage[playerStats.missileTypeSelected] > 0)
        {
            missilesPriceCanvas.SetActive(false);
            missileGold = playerStats.missilesAmountStorage[playerStats.missileTypeSelected];
        }
        else
        {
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

    void powerUpsPriceUpdate()
    {
        // Each price is read from powerUpsPrice at the current level and multiplied by mnoznik.
        pow1Price.text = (playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 0]] * mnoznik).ToString();
        // The max level shows MAX. The price lookup above still runs first, so index 10 must exist.
        if (playerStats.vehiclesStats[playerStats.vehicleNumber, 0] == pow1Max)
        {
            pow1Price.text = "MAX";
        }
        pow2Price.text = (playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 1]] * mnoznik).ToString();
        if (playerStats.vehiclesStats[playerStats.vehicleNumber, 1] == pow2Max)
        {
            pow2Price.text = "MAX";
        }
        pow3Price.text = (playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 2]] * mnoznik).ToString();
        if (playerStats.vehiclesStats[playerStats.vehicleNumber, 2] == pow3Max)
        {
            pow3Price.text = "MAX";
        }
        pow4Price.text = (playerStats.powerUpsPrice[playerStats.vehiclesStats[playerStats.vehicleNumber, 3]] * mnoznik).ToString();
        if (playerStats.vehiclesStats[playerStats.vehicleNumber, 3] == pow4Max)
        {
            pow4Price.text = "MAX";
        }
    }

    /// <summary>
    /// Vehicles 0 and 1 give 1, 2 and 3 give 2, 4 and 5 give 3; any other number leaves the
    /// previous value, which starts at 0.
    /// </summary>
    void mnoznikUpdate()
    {
        if (playerStats.vehicleNumber == 0 || playerStats.vehicleNumber == 1)
        {
            mnoznik = 1;
        }
        else if (playerStats.vehicleNumber == 2 || playerStats.vehicleNumber == 3)
        {
            mnoznik = 2;
        }
        else if (playerStats.vehicleNumber == 4 || playerStats.vehicleNumber == 5)
        {
            mnoznik = 3;
        }
    }

    /// <summary>
    /// Preview values only. Columns 0 to 3 of vehiclesStats are the upgrade levels; columns 4, 5
    /// and 6 are base values per vehicle. An unlocked hidden power doubles ATK, MISSILE and the HP
    /// body and adds 3 to SPEED.
    /// </summary>
    void powerTextPanelUpdate()
    {
        checkBulletType();
        // Column 4 is read as a percentage through the float division. If duplierAtk() returned 1,
        // then vehicle 1 (bullet type 1) at level 3 with column 4 = 100, no hidden power and
        // player level 5 gives (20 + 30) * 2 * 1 * 1 + 5 = 105.
        power = (20 + (playerStats.vehiclesStats[playerStats.vehicleNumber, 0] * FindObjectOfType<GameManager>().duplierAtk() * 10)) * (1 + bulletTypeSelected) * (playerStats.vehiclesStats[playerStats.vehicleNumber, 4] / 100f) * (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1) + playerStats.SPlayerLevel;
        // This grows with the same ATK level in column 0, is scaled by the selected missile type
        // instead of the bullet type, gains 1% per player level and is then doubled.
        missile = (30 + (playerStats.vehiclesStats[playerStats.vehicleNumber, 0] * FindObjectOfType<GameManager>().duplierAtk() * 30)) * (1 + playerStats.missileTypeSelected) * (playerStats.vehiclesStats[playerStats.vehicleNumber, 4] / 100f) * (1+(playerStats.SPlayerLevel/100f)) *2* (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1);
        // The HP upgrade part is also multiplied by vehicleNumber + 1, so the same level counts
        // for more on higher vehicles. The final 100 is added after the hidden-power doubling.
        hp = 200 + ((playerStats.vehiclesStats[playerStats.vehicleNumber, 5] + (playerStats.vehiclesStats[playerStats.vehicleNumber, 1] * FindObjectOfType<GameManager>().duplierHP() * 5 * 10 * ((playerStats.vehicleNumber + 1) * playerStats.vehicleHpMultipler)) + (playerStats.SPlayerLevel * 5))) * (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1) + 100;
        // For example, column 6 = 30, speed level 5, player level 10 and no hidden power give 3 +
        // 2 + 0.2 = 5.20, shown with two decimals.
        speed = (playerStats.vehiclesStats[playerStats.vehicleNumber, 6] / 10f + (playerStats.vehiclesStats[playerStats.vehicleNumber, 2] * 0.4f) + playerStats.SPlayerLevel / 50f + playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] * 3f);

        atkPowerText.text = "ATK: " + power.ToString("F0");
        missilePowerText.text = "MISSILE: " + missile.ToString("F0");
        hpPowerText.text = "HP: " + hp.ToString("F0");
        speedPowerText.text = "SPEED: " + speed.ToString("F2");
    }

    /// <summary>
    /// Vehicles 0 and 2 use bullet type 0, 1 and 3 use type 1, 4 and 5 use type 2; any other number
    /// keeps the last value.
    /// </summary>
    void checkBulletType()
    {
        if (playerStats.vehicleNumber == 0 || playerStats.vehicleNumber == 2)
        {
            bulletTypeSelected = 0;
        }
        if (playerStats.vehicleNumber == 1 || playerStats.vehicleNumber == 3)
        {
            bulletTypeSelected = 1;
        }
        if (playerStats.vehicleNumber == 4 || playerStats.vehicleNumber == 5)
        {
            bulletTypeSelected = 2;
        }
    }
    /// <summary>
    /// The transition is triggered first so it plays before the scene changes: the game scene waits
    /// 0.7 s in total, the others 0.5 s.
    /// </summary>
    IEnumerator SceneLoad(string name)
    {
        transitionAnim.SetTrigger("end");

        if (name == "game")
        {
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadScene(name);
    }
    void playButtonClickSound()
    {
        // A soundEffect value of 0 means sounds are on; any other value stays silent.
        if (playerStats.soundEffect == 0)
        {
            audioSource.PlayOneShot(buttonClick, 0.5f);
        }
    }

    string tips()
    {
        // Range with int arguments leaves out the upper bound, so it returns 0 to 6 and only 6
        // reaches the default tip.
        switch (UnityEngine.Random.Range(0, 7))
        {
            case 0: return "TIP: If you upgrade all stats to max, you will be able to unlock hidden power of the vehicle.";
            case 1: return "TIP: Defeat 10 bosses to clear the map.";
            case 2: return "TIP: To view global scores, click on the choosen map in scores panel.";
            case 3: return "TIP: If your power points are too high, visit shop and change vehicle for weaker one.";
            case 4: return "TIP: If your power points change color to yellow, look out before they go red.";
            case 5: return "TIP: If you delete game, you'll loose all progress.";

            default: return "TIP: This is tip panel, where you can find uselfull tips.";
        }
    }

    /// <summary>
    /// Map 0 allows up to 80 power points and map 1 up to 140. Maps 2 and 3 have no limit, and any
    /// other map value does nothing. The check uses the value that setPowerPoints last stored.
    /// </summary>
    public void powerPointsCheck()
    {
        if (playerStats.BackgroundChoice == 0)
        {
            if (playerStats.powerPoints <= 80)
            {
                StartCoroutine(SceneLoad("game"));
            }
            else
            {
                FindObjectOfType<messageBox>().messageShow("POWER POINTS MAP LIMIT, CHANGE VEHICLE!");
            }
        }
        else if (playerStats.BackgroundChoice == 1)
        {
            
            if (playerStats.powerPoints <= 140)
            {
                StartCoroutine(SceneLoad("game"));
            }
            else
            {
                FindObjectOfType<messageBox>().messageShow("POWER POINTS MAP LIMIT, CHANGE VEHICLE!");
            }
        }
        else if (playerStats.BackgroundChoice == 2)
        {
            StartCoroutine(SceneLoad("game"));
        }
        else if (playerStats.BackgroundChoice == 3)
        {
            StartCoroutine(SceneLoad("game"));
        }
    }

    /// <summary>
    /// Also stores the result in playerStats.powerPoints, where powerPointsCheck reads it. On maps
    /// 0 and 1 green runs up to 60 or 110, and yellow up to 80 or 140, the same limits
    /// powerPointsCheck enforces; red means play is blocked. Maps 2 and 3 are always green.
    /// </summary>
    public void setPowerPoints()
    {
        playerStats.powerPoints = powerPoints();
        powerPointsText.text = "POWER POINTS: " + playerStats.powerPoints;
        Color powerPointsColorGreen = new Color();
        Color powerPointsColorYellow = new Color();
        Color powerPointsColorRed = new Color();
        ColorUtility.TryParseHtmlString("#28f183", out powerPointsColorGreen);
        ColorUtility.TryParseHtmlString("#d9c146", out powerPointsColorYellow);
        ColorUtility.TryParseHtmlString("#d94646", out powerPointsColorRed);

        if (playerStats.BackgroundChoice == 0)
        {
            if (playerStats.powerPoints <= 60)
            {
                powerPointsText.color = powerPointsColorGreen;
            }
            else if (playerStats.powerPoints > 60 && playerStats.powerPoints <=80)
            {
                powerPointsText.color = powerPointsColorYellow;
            }
            else
            {
                powerPointsText.color = powerPointsColorRed;
            }
        }
        else if(playerStats.BackgroundChoice == 1)
        {
            if (playerStats.powerPoints <= 110)
            {
                powerPointsText.color = powerPointsColorGreen;
            }
            else if (playerStats.powerPoints > 110 && playerStats.powerPoints <= 140)
            {
                powerPointsText.color = powerPointsColorYellow;
            }
            else
            {
                powerPointsText.color = powerPointsColorRed;
            }
        }
        else if (playerStats.BackgroundChoice == 2)
        {
            powerPointsText.color = powerPointsColorGreen;
        }
        else if (playerStats.BackgroundChoice == 3)
        {
            powerPointsText.color = powerPointsColorGreen;
        }
    }

    /// <summary>
    /// The total is a base value for the vehicle, plus the sum of the four upgrade levels weighted
    /// by vehicle tier, plus a bonus once the hidden power is unlocked. For example, vehicle 3 with
    /// all levels at 10 and the hidden power gives 20 + 80 + 20 = 120, which is yellow on map 1 and
    /// blocked on map 0.
    /// </summary>
    int powerPoints()
    {
        int vehicleValue;
        if (playerStats.vehicleNumber == 0 || playerStats.vehicleNumber == 1 || playerStats.vehicleNumber == 2)
        {
            vehicleValue = 10;
        }
        else if (playerStats.vehicleNumber == 3)
        {
            vehicleValue = 20;
        }
        else if (playerStats.vehicleNumber == 4)
        {
            vehicleValue = 50;
        }
        else
        {
            vehicleValue = 60;
        }

        int powerValue;
        // The weights are 1 for vehicles 0 and 1, 2 for vehicles 2 and 3, and 4 for the rest.
        // Vehicle 0 at full levels therefore scores 10 + 40 = 50 and stays green on map 0.
        if (playerStats.vehicleNumber == 0 || playerStats.vehicleNumber == 1)
        {
            powerValue = playerStats.vehiclesStats[playerStats.vehicleNumber, 0] + playerStats.vehiclesStats[playerStats.vehicleNumber, 1] + playerStats.vehiclesStats[playerStats.vehicleNumber, 2] + playerStats.vehiclesStats[playerStats.vehicleNumber, 3];
        }
        else if(playerStats.vehicleNumber == 2 || playerStats.vehicleNumber == 3)
        {
            powerValue = playerStats.vehiclesStats[playerStats.vehicleNumber, 0]*2 + playerStats.vehiclesStats[playerStats.vehicleNumber, 1] * 2 + playerStats.vehiclesStats[playerStats.vehicleNumber, 2] * 2 + playerStats.vehiclesStats[playerStats.vehicleNumber, 3] * 2;
        }
        else
        {
            powerValue = playerStats.vehiclesStats[playerStats.vehicleNumber, 0] * 4 + playerStats.vehiclesStats[playerStats.vehicleNumber, 1] * 4 + playerStats.vehiclesStats[playerStats.vehicleNumber, 2] * 4 + playerStats.vehiclesStats[playerStats.vehicleNumber, 3] * 4;
        }

        int hiddenPowerValue;
        // The bonus counts only when the hidden power is unlocked. Vehicle 0 adds 10, vehicles 1
        // to 3 add 20, vehicle 4 adds 40 and any other vehicle adds 50.
        if(playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 0)
        {
            hiddenPowerValue = 0;
        }
        else if(playerStats.vehicleNumber == 0)
        {
            hiddenPowerValue = 10;
        }
        else if (playerStats.vehicleNumber == 1)
        {
            hiddenPowerValue = 20;
        }
        else if (playerStats.vehicleNumber == 2)
        {
            hiddenPowerValue = 20;
        }
        else if (playerStats.vehicleNumber == 3)
        {
            hiddenPowerValue = 20;
        }
        else if(playerStats.vehicleNumber == 4)
        {
            hiddenPowerValue = 40;
        }
        else
        {
            hiddenPowerValue = 50;
        }

        return vehicleValue + powerValue + hiddenPowerValue;
    }
}
