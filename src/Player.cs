/*
 * Drives the player's vehicle for one run. Stats read from the static playerStats at construction
 * and in Awake set its health, speed, sprite and HUD. FixedUpdate moves it forward and steers it
 * toward its velocity, and Update turns its x position into the shown distance. Trigger and
 * collision handlers apply cloud damage, kill it on terrain or the top collider, switch gravity
 * for the submarine (vehicle 3) and wrap it to x = 0 at each new round. On death or on return to
 * the menu, statsUpdate writes gold, level and experience back to playerStats and saves them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    Rigidbody2D rb;

    [SerializeField]
    Image healthBar;
    [SerializeField]
    Text goldText;
    [SerializeField]
    Image playerExpImage;
    [SerializeField]
    Image levelImage;
    [SerializeField]
    Sprite[] levelImageSprites;
    [SerializeField]
    Sprite[] vehicleModel;

    [SerializeField]
    GameObject alert;
    [SerializeField]
    Image missileTypeImagePlayer;
    [SerializeField]
    Text distanceText;
    [SerializeField]
    Text fullHPText;
    [SerializeField]
    Text fullAttackText;
    [SerializeField]
    GameObject jetEffect;
    [SerializeField]
    Text bossMeterText;
    [SerializeField]
    GameObject destroyEffect;
    [SerializeField]
    GameObject expStar;
    [SerializeField]
    AudioClip getBulletHitSound;
    [SerializeField]
    AudioClip getMissileHitSound;
    [SerializeField]
    AudioClip levelUpSound;
    [SerializeField]
    GameObject multiplayerArenaCenter;
    [SerializeField]
    Text levelText;
    [SerializeField]
    GameObject joyAndButtons;
    [SerializeField]
    GameObject fourSides;
    [SerializeField]
    GameObject deathCanvas;
    [SerializeField]
    Text scoreText;
    /// <summary>
    /// Integer x where the current boss fight began; it is set by onBossMeetPosition and is the
    /// zero point of bossFightDistance.
    /// </summary>
    int bossMeetPosition;

    AudioSource audioSource;

    //stats
    const float decreaseSpeed = 0.5f;
    [SerializeField]
    float playerFullHP = 100;
    float bonusHealth;

    
    [SerializeField]
    public float flyingSpeed = 15;

    public int distanceView;
    /// <summary>
    /// Whole-unit x within the current round; it restarts when the player is wrapped back to x = 0.
    /// </summary>
    public int distanceTraveled;
    public int bossFightDistance;
    /// <summary>
    /// Sum of the metres flown in finished boss fights, subtracted from the shown distance.
    /// </summary>
    public int bossFightDistanceAll;
    int earlierRoundsDistance;

    /// <summary>
    /// These initialisers read playerStats when the component is constructed, before Awake runs;
    /// Awake reads playerLevel again.
    /// </summary>
    int gold = playerStats.SPlayerGold;
    int playerLevel = playerStats.SPlayerLevel;
    /// <summary>
    /// Speed factor is column 6 over 10, plus 0.4 times column 2, plus level over 50, plus 3 per
    /// hidden power point. Vehicle 0 at level 1 with no power gives 2.5 + 0 + 0.02 + 0 = 2.52.
    /// </summary>
    float vehicleSpeed = playerStats.vehiclesStats[playerStats.vehicleNumber, 6] / 10f + playerStats.vehiclesStats[playerStats.vehicleNumber, 2] * 0.4f + playerStats.SPlayerLevel / 50f + playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] * 3;

    /// <summary>
    /// Counts calls to bossMeterUpdate; the tenth call marks the current map cleared.
    /// </summary>
    public int bossMeterIndex;

    public int roundNumber = 1;
    float playerHP;
    float playerExpNeeded;
    float playerExp;

    public float difficulty = 1;

    SpriteRenderer spr;
    void Awake()
    {
        // Vehicle 0 at level 1 with no hidden power gives (100 + 0 + 5) * 1 + 100 = 205, so full
        // HP is 305. Column 1 is 0 in every declared row, so with the table as declared the
        // GameManager multiplier term adds nothing.
        bonusHealth = (playerStats.vehiclesStats[playerStats.vehicleNumber, 5] + playerStats.vehiclesStats[playerStats.vehicleNumber, 1] * FindObjectOfType<GameManager>().duplierHP() * 5 * 10 * ((playerStats.vehicleNumber+1)* playerStats.vehicleHpMultipler) + playerStats.SPlayerLevel * 5) * (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1)+100;
        deathCanvas.SetActive(false);
        checkForEasyMode();
        // Keeps the device screen from dimming during the run.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        levelText.text = playerStats.SPlayerLevel.ToString();
        
        spr = GetComponent<SpriteRenderer>();
        checkForJetEffect();
        setDifficulty();
        bossMeterIndex = 0;
        playerExp = playerStats.SPlayerExp;
        missileTypeImagePlayer.sprite = FindObjectOfType<GameManager>().GetComponent<GameManager>().missileTypeIconArray[playerStats.missileTypeSelected];
        spr.sprite = vehicleModel[playerStats.vehicleNumber];
        goldText.text = gold.ToString();

        playerLevel = playerStats.SPlayerLevel;
        playerLevelIconUpdated();

        playerHP = playerFullHP + bonusHealth;
        // playerExpNeeded must be set before the bar fill below divides by it; at the maximum
        // level the bar is shown empty instead.
        playerExpUpdated();
        if (playerLevel < playerStats.playerMaxLevel)
            playerExpImage.fillAmount = playerExp / playerExpNeeded;
        else
            playerExpImage.fillAmount = 0;

    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        healthBar.fillAmount = playerHP / (playerFullHP + bonusHealth);
        updateHPandATKtext();
        rb = GetComponent<Rigidbody2D>();
        // Only the submarine falls; the trigger handlers switch its gravity as it meets the Ground
        // and LowerGround zones.
        if (playerStats.vehicleNumber != 3)
            rb.gravityScale = 0;
        else
            rb.gravityScale = 10;

        StartCoroutine(goldGain());
    }

    void Update()
    {
        // Positions at or left of x = 0, such as just after a round wrap, leave the counters and
        // the text unchanged.
        if (transform.position.x > 0)
        {
            distanceTraveled = (int)transform.position.x;
            if (!FindObjectOfType<Kamera>().bossFight)
            {
                // Distance run during boss fights is subtracted, so the score only counts normal
                // flight. At x = 500 with 120 boss metres, it shows 380, plus the earlier rounds.
                distanceView = earlierRoundsDistance + distanceTraveled-bossFightDistanceAll;
            } else if (FindObjectOfType<Kamera>().bossFight)
            {
                // During a boss fight the shown distance stays fixed, and the metres run since
                // bossMeetPosition collect here until calculateBossFightDistanceAll folds them
                // into the total.
                bossFightDistance = (int)transform.position.x - bossMeetPosition;
            }
            
            distanceText.text = distanceView.ToString();
        }
    }

    void FixedUpdate()
    {
        updateMovement();
        updateRotation();

    }

    // Update the position of the player  ******///
    void updateMovement()
    {
        // Translate moves along the local right axis, which updateRotation keeps pointed along the
        // velocity; inside FixedUpdate, Time.deltaTime is the fixed physics step.
        transform.Translate(Vector3.right * flyingSpeed * Time.deltaTime * 0.1f * vehicleSpeed);

        // Only easyMode 0 and 1 set the body velocity here. Vertical speed is stick * flyingSpeed
        // * 0.6 / 0.7 / (2 - column 2 / 10), so at flyingSpeed 15 with column 2 at 0, full stick
        // gives about 6.43 while x speed is 18.
        if (playerStats.easyMode == 0 || playerStats.easyMode ==1)
            rb.velocity = new Vector3(flyingSpeed * 1.2f, SimpleInput.GetAxis("Vertical") * (flyingSpeed * 0.6f) / 0.7f / (2f-playerStats.vehiclesStats[playerStats.vehicleNumber, 2]/10f) );

        // Sets a floor for the submarine that depends on the chosen background; backgrounds
        // outside 0 to 3 get no floor.
        if (playerStats.vehicleNumber== 3)
        {
            
            //setting borders for submarine fot different level backgrounds
            if (playerStats.BackgroundChoice == 0)
            {
                if (transform.position.y < -3.7f)
                    transform.position = new Vector3(transform.position.x, -3.7f, transform.position.z);
            }
            else if (playerStats.BackgroundChoice == 1)
            {
                if (transform.position.y < -4.38f)
                    transform.position = new Vector3(transform.position.x, -4.38f, transform.position.z);
            }
            else if (playerStats.BackgroundChoice == 2)
            {
                if (transform.position.y < -4.05f)
                    transform.position = new Vector3(transform.position.x, -4.05f, transform.position.z);
            }
            else if (playerStats.BackgroundChoice == 3)
            {
                if (transform.position.y < -4f)
                    transform.position = new Vector3(transform.position.x, -4f, transform.position.z);
            }
        }
            
    }

    void updateRotation()
    {
        Vector2 move = rb.velocity;
        // Eases the nose toward the velocity; with a 0.02 s physics step, the blend factor is 0.16
        // per step.
        transform.right = Vector3.Lerp(transform.right, move, Time.deltaTime * 8);
    }

    public void getGold(int value)
    {
        // Column 7 is a gold percentage, multiplied before the integer divide so 130 gives +30 %.
        gold += value * playerStats.vehiclesStats[playerStats.vehicleNumber, 7] / 100;
        goldText.text = gold.ToString();
    }

    public void playerGetHit(float value)
    {
        // Health stops at 0, and reaching 0 calls playerDeath; the bar shows HP over full HP, so
        // 150 of 305 gives about 0.49.
        playerHP -= value;
        if (playerHP <= 0)
        {
            playerHP = 0;
            playerDeath();
        }

        healthBar.fillAmount = playerHP / (playerFullHP + bonusHealth);

        StartCoroutine(getVisualHit());
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // These branches only play a sound; this handler applies no damage for bullets or
        // missiles.
        if (collision.tag == "enemyBullet")
        {
            playSound(getBulletHitSound);
        }
        else if (collision.tag == "enemyMissile")
        {
            
        }
        else if (collision.tag == "bossBullet")
        {
            playSound(getBulletHitSound);
        }
        else if (collision.tag == "bossMissile")
        {
            
        }



        if (collision.tag == "Clouds")
        {
               
            // Entering clouds costs 5 HP scaled by the step time, and OnTriggerStay2D repeats this
            // while the player is inside, so contact drains roughly 5 HP per second.
            playerGetHit(5 * Time.deltaTime);
            alert.SetActive(true);
        }

        
        // The top collider kills every vehicle. Building and Ground triggers kill every vehicle
        // except the submarine, which instead stops falling on Ground.
        if (collision.tag == "topCollider")
        {
            playerDeath();
        }
        if (playerStats.vehicleNumber != 3)
        {
            if (collision.tag == "Buildings")
            {
                playerDeath();
            }
            if (collision.tag == "Ground")
            {
                playerDeath();
            }
        }else if (playerStats.vehicleNumber==3)
        {
            if (collision.tag == "Ground")
            {
                rb.gravityScale = 0;
            }
        }
        // Passing this collider wraps the player back to x = 0, which also restarts
        // distanceTraveled for the new round; the score keeps the rounds before it.
        if (collision.tag == "rotateCollider")
        {
            roundNumber++;
            earlierRoundsDistance += distanceTraveled;
            FindObjectOfType<messageBox>().GetComponent<messageBox>().messageShow("ROUND: "+roundNumber);
            gameObject.transform.position = new Vector3(0, transform.position.y);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving clouds hides the alert; a submarine leaving Ground starts falling again at
        // gravity 10.
        if (collision.tag == "Clouds")
        {
            
            alert.SetActive(false);
        }
        if (playerStats.vehicleNumber == 3)
        {
            if (collision.tag == "Ground")
            {
                rb.gravityScale = 10;
            }
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Clouds")
        {
            alert.SetActive(true);
            playerGetHit(5 * Time.deltaTime);
        }
        if (playerStats.vehicleNumber == 3)
        {
            if (collision.tag == "Ground")
            {
                rb.gravityScale = 0;
            }
            if (collision.tag == "LowerGround")
            {
                // A negative gravity scale pulls the submarine upward, out of the LowerGround
                // zone.
                rb.gravityScale = -30;
            }
    } 
}


    void OnCollisionEnter2D(Collision2D collision)
    {
        // Solid contact with Ground kills every vehicle except the submarine, which dies only on
        // contact with Hell.
        if (playerStats.vehicleNumber != 3)
        {
            if (collision.gameObject.tag == "Ground")
            {
                playerDeath();
            }
        }
        else
        {
            if (collision.gameObject.tag == "Hell")
            {
                playerDeath();
            }
            else
            return;
        }


        
    }

    public void playerGetExp(int amount)
    {
        if (playerLevel == playerStats.playerMaxLevel)
        {
            return;
        }
        // The int amount is passed in as a float, and the bar moves in steps of 2, so an odd gain
        // rounds up: 5 adds 6.
        StartCoroutine(increasingExpBar(amount));
        
    }

    void playerExpUpdated()
    {
        // The threshold follows the local playerLevel, raised by increasingExpBar before this call.
        playerExpNeeded = playerStats.expNeededArray[playerLevel];
    }

    void playerLevelIconUpdated()
    {
        levelText.text = playerLevel.ToString();
    }

    void playerDeath()
    {
        FindObjectOfType<Kamera>().deactivateReturnButton();
        playerHP = 0;
        healthBar.fillAmount = playerHP / (playerFullHP + bonusHealth);
        StopCoroutine(goldGain());
        // The score text is built before statsUpdate, because checkForHighscore there raises
        // mapScore to distanceView; after that, the NEW HIGHSCORE branch could not be taken.
        scoreTextUpdate();
        statsUpdate();
        summonDestroyEffect();

        FindObjectOfType<Kamera>().playSound(FindObjectOfType<Kamera>().getDestroySound);
        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);

        FindObjectOfType<Kamera>().GetComponent<Kamera>().isDead = true;
        deathCanvas.SetActive(true);
    }

    public void statsUpdate()
    {
        // Copies the run's gold, level and experience (truncated to whole numbers) into
        // playerStats and saves them through saveManager; both death and the menu return use this.
        checkForHighscore();
        playerStats.SPlayerGold = gold;
        playerStats.SPlayerLevel = playerLevel;
        playerStats.SPlayerExp = (int)playerExp;
        playerStats.SPlayerExpNeeded = (int)playerExpNeeded;
        FindObjectOfType<saveManager>().saveStats();

    }

    IEnumerator waitTime()
    {
        yield return new WaitForSeconds(2f);
    }

    public void returnButton()
    {
        statsUpdate();
        SceneManager.LoadScene("menu");
    }

    /// <summary>
    /// Restarts itself after each grant, giving gold every 1.5 s. getGold scales by column 7 with
    /// integer division, so 1 gold at 130 percent still yields 1.
    /// </summary>
    IEnumerator goldGain()
    {
        yield return new WaitForSeconds(1.5f);
        getGold(1);
        StartCoroutine(goldGain());
    }

    void setDifficulty()
    {
        // Every listed background sets 1, the same value as the field's default.
        if (playerStats.BackgroundChoice == 0)
            difficulty = 1;
        else if (playerStats.BackgroundChoice == 1)
            difficulty = 1;
        else if (playerStats.BackgroundChoice == 2)
            difficulty = 1;
        else if (playerStats.BackgroundChoice == 3)
            difficulty = 1;
    }

    void checkForJetEffect()
    {
        // Vehicles 0 and 1 shrink the jet effect to 0.3 scale, 2 and 3 hide it, and 4 and 5 shift
        // it left in world space by these offsets.
        Vector3 upgrade1 = new Vector3(0.55f, 0);
        Vector3 upgrade2 = new Vector3(0.3f, 0);
        Vector3 effectScale = new Vector3(0.3f, 0.3f);

        if (playerStats.vehicleNumber == 0 || playerStats.vehicleNumber == 1)
        {
            jetEffect.SetActive(true);
            jetEffect.transform.localScale = effectScale;
        }
        else if (playerStats.vehicleNumber == 2 || playerStats.vehicleNumber == 3)
        {
            jetEffect.SetActive(false);
        }
        else if (playerStats.vehicleNumber == 4)
        {
            jetEffect.SetActive(true);
            jetEffect.transform.position -= upgrade1;
        }
        else if (playerStats.vehicleNumber == 5)
        {
            jetEffect.SetActive(true);
            jetEffect.transform.position -= upgrade2;
        }
    }

    //BossMeter change
    public void bossMeterUpdate()
    {
        bossMeterIndex++;
        // From the tenth call on, playerStats marks the current background as cleared.
        if(bossMeterIndex>= 10)
        {
            playerStats.mapCleared[playerStats.BackgroundChoice] = 1;
        }
    }

    void summonDestroyEffect()
    {
        GameObject destr = Instantiate(destroyEffect);
        destr.transform.position = transform.position;
    }

    IEnumerator getVisualHit()
    {
        Color color;
        // Tints the sprite for 0.2 s, then sets it back to white.
        ColorUtility.TryParseHtmlString("#D67A7A", out color);
        spr.color = color;
        yield return new WaitForSeconds(0.2f);
        spr.color = Color.white;
    }

    IEnumerator decreasingHpBar(float value)
    {
        float hit = playerHP - value;
        while (playerHP>hit)
        {
            playerHP--;
            healthBar.fillAmount = playerHP / (playerFullHP + bonusHealth);
            if (playerHP <= 0)
            {
                playerHP = 0;
                playerDeath();
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(0.001f);
            }
            
        }
    }

    IEnumerator increasingExpBar(float value)
    {
        // Climbs 2 per step until this gain is used up, so gains running at once each add their
        // own. On level-up the threshold is taken off, so overflow carries: at 140 of 150 with 20
        // gained, it levels up and ends at 10. It stops at the maximum level.
        float exp = value;
        while (exp > 0 && playerLevel < playerStats.playerMaxLevel)
        {
            playerExp+=2;
            exp -= 2;
            playerExpImage.fillAmount = playerExp / playerExpNeeded;
            if (playerExp>=playerExpNeeded)
            {
                playSound(levelUpSound);
                StartCoroutine(expStarVisualEffect());
                playerExp -= playerExpNeeded;
                playerLevel++;
                playerLevelIconUpdated();
                playerExpUpdated();
                playerStats.SPlayerLevel = playerLevel;
                updateHPandATKtext();
                playerExpImage.fillAmount = playerExp / playerExpNeeded;
            }
            else
            {
                yield return new WaitForSeconds(0.001f);
            }
            
        }
    }

    IEnumerator expStarVisualEffect()
    {
        // Grows the star by 0.1 every 0.015 s from 1 to 2 and back, about ten steps each way, then
        // hides it.
        expStar.SetActive(true);
        Vector3 scaleUpgrade = new Vector3(0.1f, 0.1f);
        float scale = 1;
        float maxScale = 2;
        float minScale = 1;
        while (scale < maxScale)
        {
            expStar.transform.localScale += scaleUpgrade;
            scale += 0.1f;
            yield return new WaitForSeconds(0.015f);
        }
        while (scale > minScale)
        {
            expStar.transform.localScale -= scaleUpgrade;
            scale -= 0.1f;
            yield return new WaitForSeconds(0.015f);
        }
        expStar.SetActive(false);

    }

    void playSound(AudioClip clip)
    {
        // soundEffect 0 means effects are on; clips play at half volume.
        if (playerStats.soundEffect == 0)
            audioSource.PlayOneShot(clip, 0.5f);
        else
            return;
    }

    

    void checkForHighscore()
    {
        // Keeps the best distanceView for each background in mapScore, then asks GameManager to
        // save.
        if(distanceView>playerStats.mapScore[playerStats.BackgroundChoice])
        {
            playerStats.mapScore[playerStats.BackgroundChoice] = distanceView;
        }
        FindObjectOfType<GameManager>().saveHighscore();
        FindObjectOfType<GameManager>().saveMapsScores();
    }

    void checkForEasyMode()
    {
        // easyMode 0 shows the joystick and buttons; any other value shows the four-sides
        // controls.
        if (playerStats.easyMode == 0)
        {
            fourSides.SetActive(false);
            joyAndButtons.SetActive(true);
        }
        else
        {
            fourSides.SetActive(true);
            joyAndButtons.SetActive(false);
        }
    }

    void updateHPandATKtext()
    {
        // Damage is recalculated first, so the ATK text reflects a level just gained.
        FindObjectOfType<bulletsStooting>().GetComponent<bulletsStooting>().updateAtkAndMslDamage();
        fullHPText.text = "FULL HP: " + (playerFullHP + bonusHealth).ToString();
        fullAttackText.text = "ATK: " + FindObjectOfType<bulletsStooting>().BulletDamage.ToString();
    }

    void scoreTextUpdate()
    {
        if (distanceView>playerStats.mapScore[playerStats.BackgroundChoice])
        {
            // Rich-text size and color tags highlight a new best score for this background.
            scoreText.text = "<size=25>NEW HIGHSCORE!!!</size> <color=#d94646><size=30>" + distanceView + "</size></color>";
        } else
        {
            scoreText.text = "YOUR SCORE: " + distanceView;
        }
        
    }

    public void onBossMeetPosition()
    {
        // Records where the boss fight starts, in whole units within the round.
        bossMeetPosition = distanceTraveled;
    }

    public void calculateBossFightDistanceAll()
    {
        // Adds the finished fight's distance to the total and resets it; a fight met at 200 and
        // left at 260 adds 60.
        bossFightDistanceAll += bossFightDistance;
        bossFightDistance = 0;
    }
}
