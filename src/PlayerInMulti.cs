/*
 * Runs one networked player vehicle in a two-player arena, where each machine holds a local copy
 * (isLocalPlayer) and a remote copy of the other player. Start sets gravity, orientation and HP on
 * both copies, but only the local copy binds HUD objects by name, reads exp and level from the
 * static playerStats and starts a repeating gold timer. FixedUpdate steers the local copy from the
 * Vertical axis and flies the remote copy straight ahead. Trigger and collision callbacks turn
 * shots, clouds and terrain into damage or death, applied by coroutines that step the HP and exp
 * bars. On the local copy's death, progress is written back to playerStats and saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class PlayerInMulti : NetworkBehaviour  {

    Rigidbody2D rb;

    [SerializeField]
    private float playerFullHP = 95f;
    const float decreaseSpeed = 0.5f;
    [SerializeField]
    public float flyingSpeed = 15f;
    [SerializeField]
    private Image healthBar;
    [SerializeField]
    private Text goldText;
    [SerializeField]
    private Image playerExpImage;
    [SerializeField]
    private Image levelImage;
    [SerializeField]
    private Sprite[] levelImageSprites;
    [SerializeField]
    private Sprite[] vehicleModel;
    [SerializeField]
    private GameObject alert;
    [SerializeField]
    private Image missileTypeImagePlayer;
    [SerializeField]
    private Text fullHPText;
    [SerializeField]
    private Text fullAttackText;
    [SerializeField]
    private GameObject jetEffect;
    [SerializeField]
    private Text bossMeterText;
    [SerializeField]
    private GameObject destroyEffect;
    [SerializeField]
    private GameObject expStar;

    [SerializeField]
    private AudioClip getBulletHitSound;

    [SerializeField]
    private AudioClip getMissileHitSound;

    [SerializeField]
    private AudioClip levelUpSound;

    [SerializeField]
    private GameObject multiplayerArenaCenter;

    private SpriteRenderer rend;

    public int distanceView;

    private AudioSource audioSource;

    /// <summary>
    /// Read from the static playerStats when the component is created. playerLevel is read again in
    /// Start.
    /// </summary>
    private int gold = playerStats.SPlayerGold;
    private int playerLevel = playerStats.SPlayerLevel;
    private int bossMeterIndex = 0;
    private float playerHP;
    public int roundNumber = 1;
    private float playerExpNeeded;
    private float playerExp;
    /// <summary>
    /// Built from vehicle stats 6 and 2, player level and hidden power. Example: stat6 20, stat2 5,
    /// level 10, hidden 0 gives 2 + 2 + 0.2 + 0 = 4.2, so forward speed is 15 * 4.2 * 0.3 = 18.9.
    /// </summary>
    private float vehicleSpeed = ((playerStats.vehiclesStats[playerStats.vehicleNumber, 6]) / 10f) +
        ((playerStats.vehiclesStats[playerStats.vehicleNumber, 2]) * 0.4f) + (playerStats.SPlayerLevel / 50f)
        + (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] * 3f);

    /// <summary>
    /// By operator precedence only stat1 is scaled by 10 and by (vehicle + 1) * 2. Example: stat5
    /// 10, stat1 2, vehicle 0, level 10, hidden 0 gives (10 + 40 + 50) * 1 = 100, so full HP is 95
    /// + 100 = 195.
    /// </summary>
    private float bonusHealth = (playerStats.vehiclesStats[playerStats.vehicleNumber, 5] +
        (playerStats.vehiclesStats[playerStats.vehicleNumber, 1] * 10f) * (((playerStats.vehicleNumber + 1) * 2)) + playerStats.SPlayerLevel * 5f)
        * (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1);

    SpriteRenderer spr;

    /// <summary>
    /// Either 1 or -1. Start sets it through checkForStartingRotation and checkEnemyRotation, and
    /// each rotateCollider pass flips it.
    /// </summary>
    public float orientation = -1f;

    public float difficulty = 1f;

    void Awake()
    {

        
    }
   

    // Use this for initialization
    void Start () {
        Debug.Log("PLAYER: "+this.isLocalPlayer);
        rb = GetComponent<Rigidbody2D>();
        // Vehicle 3 is ground-bound and falls with gravity 20, while the others float. The trigger
        // handlers switch its gravity later on.
        if (playerStats.vehicleNumber != 3)
        {
            rb.gravityScale = 0;
        }
        else
        {
            rb.gravityScale = 20f;
        }
        // checkEnemyRotation runs second and sets orientation in every case, so its result is the
        // one that stays.
        checkForStartingRotation();
        checkEnemyRotation();
        // The remote copy is hit too, so it also gets its sound, sprite and full HP.
        audioSource = GetComponent<AudioSource>();
        spr = GetComponent<SpriteRenderer>();
        playerHP = playerFullHP + bonusHealth;
        if (!isLocalPlayer)
        {
            return;
        }
        // These names must exist in the scene, or Find returns null and GetComponent throws.
        levelImage = GameObject.Find("LevelImage").GetComponent<Image>();
        goldText = GameObject.Find("goldText").GetComponent<Text>();
        playerExpImage = GameObject.Find("ExpImage").GetComponent<Image>();
        fullHPText = GameObject.Find("hpText").GetComponent<Text>();
        fullAttackText = GameObject.Find("attackText").GetComponent<Text>();
        healthBar = GameObject.Find("hpBar").GetComponent<Image>();

        checkForJetEffect();

        setDifficulty();

        playerExpNeeded = playerStats.SPlayerExpNeeded;

        playerExp = playerStats.SPlayerExp;

        
        // The icon is picked from GameManager's array by the selected missile type index.
        missileTypeImagePlayer.sprite = FindObjectOfType<GameManager>().GetComponent<GameManager>().missileTypeIconArray[playerStats.missileTypeSelected];

        rend = GetComponent<SpriteRenderer>();
        rend.sprite = vehicleModel[playerStats.vehicleNumber];

        goldText.text = gold.ToString();

        playerLevel = playerStats.SPlayerLevel;

        playerLevelIconUpdated();

        // At max level the bar shows empty. Below it the fill is a fraction, so 40 of 80 shows
        // 0.5.
        if (playerLevel < playerStats.playerMaxLevel)
        {
            playerExpImage.fillAmount = playerExp / playerExpNeeded;
        }
        else
        {
            playerExpImage.fillAmount = 0;
        }

        fullHPText.text = "FULL HP: " + (playerFullHP + bonusHealth).ToString();

        // Uses the first MultiplayerBulletShooting in the scene, which need not be this player's.
        fullAttackText.text = "ATK: " + FindObjectOfType<MultiplayerBulletShooting>().BulletDamage.ToString();

        // goldGain restarts itself, so gold ticks in every 1.5 s until this object is destroyed.
        StartCoroutine(goldGain());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {

        if (isLocalPlayer)
        {
            updateMovement();
            updateRotation();
        }
        else
        {
            // The remote copy gets no input. It flies straight at a constant forward speed built
            // from this machine's stats.
            rb.velocity = new Vector3(flyingSpeed * vehicleSpeed * 0.3f, 0);
            Vector2 v = rb.velocity;
            transform.right = Vector3.Lerp(transform.right, v, Time.deltaTime * 10);

        }

    }

    private void updateMovement()
    {
        if (playerStats.easyMode == 0)
        {
            // Forward speed is constant. Vertical speed is the axis times flyingSpeed divided by
            // (1.5 - stat2 / 20). Example: stat2 10 gives a divisor of 1.0, so full input moves 15
            // units/s, while stat2 0 gives 10. In easyMode 1 no velocity is set and the body keeps
            // its last one.
            rb.velocity = new Vector3(flyingSpeed * vehicleSpeed * 0.3f, Input.GetAxis("Vertical") * flyingSpeed / (1.5f - (playerStats.vehiclesStats[playerStats.vehicleNumber, 2] / 20f)));
        }
        else if (playerStats.easyMode == 1)
        {
        }

        // Vehicle 3 gets a floor height that depends on the map background. Any other background
        // has no floor.
        if (playerStats.vehicleNumber == 3)
        {
            if (playerStats.BackgroundChoice == 0)
            {
                if (transform.position.y < -3.70f)
                {
                    transform.position = new Vector3(transform.position.x, -3.70f, transform.position.z);
                }
            }
            else if (playerStats.BackgroundChoice == 1)
            {
                if (transform.position.y < -4.38f)
                {
                    transform.position = new Vector3(transform.position.x, -4.38f, transform.position.z);
                }
            }
            else if (playerStats.BackgroundChoice == 2)
            {
                if (transform.position.y < -4.05f)
                {
                    transform.position = new Vector3(transform.position.x, -4.05f, transform.position.z);
                }
            }
            else if (playerStats.BackgroundChoice == 3)
            {
                if (transform.position.y < -4f)
                {
                    transform.position = new Vector3(transform.position.x, -4f, transform.position.z);
                }
            }
        }

    }

    private void updateRotation()
    {

        Vector3 v = rb.velocity;

        // Both orientation values ease the nose toward the velocity direction by a factor of
        // deltaTime * 10. Any other value leaves the rotation as it is.
        if (orientation == 1f)
        {
            transform.right = Vector3.Lerp(transform.right, v, Time.deltaTime * 10);
        }
        else if(orientation == -1f)
        {
            transform.right = Vector3.Lerp(transform.right, v, Time.deltaTime * 10);
        }


    }

    public void getGold(int value)
    {
        // Integer math truncates. value 1 with stat7 150 gives 1, and stat7 99 gives 0.
        gold += value * playerStats.vehiclesStats[playerStats.vehicleNumber, 7] / 100;
        goldText.text = gold.ToString();
    }

    public void playerGetHit(float value)
    {

        // Starts the stepped HP drop and a 0.1 s colour flash, which run alongside any others
        // still going.
        StartCoroutine(decreasingHpBar(value));
        StartCoroutine(getVisualHit());
    }

	private void OnTriggerEnter2D(Collider2D collision)
	{
        // Damage comes from the first Enemy or enemyBoss component found in the scene, not from
        // the projectile. If no tagged enemy exists, the sound still plays but no damage is taken.
        if(collision.tag == "enemyBullet")
        {
            playSound(getBulletHitSound);
            if (GameObject.FindWithTag("Enemy") != null)
            {
                playerGetHit(FindObjectOfType<Enemy>().normalAttackDamage);
            }
            else return;
            
        }
		else if (collision.tag == "enemyMissile")
        {
            playSound(getMissileHitSound);
            if (GameObject.FindWithTag("Enemy") != null)
            {
                playerGetHit(FindObjectOfType<Enemy>().missileAttackDamage);
            }
            else return;
           
        }
        else if (collision.tag == "bossBullet")
        {
            playSound(getBulletHitSound);
            if (GameObject.FindWithTag("EnemyBoss") != null)
            {
                playerGetHit(FindObjectOfType<enemyBoss>().normalAttackDamage);
            }
            else return;
        }
        else if (collision.tag == "bossMissile")
        {
            playSound(getMissileHitSound);
            if (GameObject.FindWithTag("EnemyBoss") != null)
            {
                playerGetHit(FindObjectOfType<enemyBoss>().missileAttackDamage);
            }
            else return;  
        }


         if (collision.tag == "Clouds")
        {
            // Clouds deal 0.5 * 10 * deltaTime, e.g. 0.1 at deltaTime 0.02. decreasingHpBar
            // removes whole 1-point steps, so any positive hit costs at least 1 HP.
            playerGetHit(decreaseSpeed * 10 * Time.deltaTime);
            alert.SetActive(true);
        }

        if(collision.tag == "topCollider")
        {
            playerDeath();
        }

        // Vehicle 3 survives Buildings and Ground triggers. Touching Ground only cancels its
        // gravity so it rests there.
        if(playerStats.vehicleNumber != 3)
        {
            if (collision.tag == "Buildings")
            {
                playerDeath();
            }

            if (collision.tag == "Ground")
            {

                playerDeath();

            }
        }
        else if(playerStats.vehicleNumber == 3 && collision.tag == "Ground")
        {
            rb.gravityScale = 0;
        }

        // Each copy that passes counts its own round and flips its own orientation. Only the local
        // copy flips the camera and mirrors the Enemy-tagged object's x scale between 1 and -1;
        // any scale other than (1,1,1) becomes (1,1,1).
        if (collision.tag == "rotateCollider")
        {
            roundNumber++;
            FindObjectOfType<messageBox>().GetComponent<messageBox>().messageShow("ROUND: " + roundNumber);

            if (orientation == 1f)
            {
                orientation = -1f;
                if (isLocalPlayer)
                {
                    FindObjectOfType<Camera>().GetComponent<MultiplayerCamera>().flipCamera();
                    if (GameObject.FindGameObjectWithTag("Enemy"))
                    {
                        if (GameObject.FindGameObjectWithTag("Enemy").transform.localScale == new Vector3(1f, 1f, 1f))
                        {
                            GameObject.FindGameObjectWithTag("Enemy").transform.localScale = new Vector3(-1f, 1f, 1f);
                        }
                        else
                        {
                            GameObject.FindGameObjectWithTag("Enemy").transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                    }
                   
                }
                
                
            }
            else if (orientation == -1f)
            {
                orientation = 1f;
                if (isLocalPlayer)
                {
                    FindObjectOfType<Camera>().GetComponent<MultiplayerCamera>().flipCamera();
                    if (GameObject.FindGameObjectWithTag("Enemy"))
                    {
                        if (GameObject.FindGameObjectWithTag("Enemy").transform.localScale == new Vector3(1f, 1f, 1f))
                        {
                            GameObject.FindGameObjectWithTag("Enemy").transform.localScale = new Vector3(-1f, 1f, 1f);
                        }
                        else
                        {
                            GameObject.FindGameObjectWithTag("Enemy").transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                    }
                    
                }
                
                
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.tag == "Clouds")
        {
            alert.SetActive(false);
        }

        // Leaving the ground restores vehicle 3's gravity so it drops again.
        if (playerStats.vehicleNumber == 3 && collision.tag == "Ground")
        {
            rb.gravityScale = 20f;
        }

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Inside clouds, damage repeats every physics step for as long as the overlap lasts.
        if (collision.tag == "Clouds")
        {
            alert.SetActive(true);
            playerGetHit(decreaseSpeed * 10 * Time.deltaTime);
        }

        if (playerStats.vehicleNumber == 3)
        {
            if (collision.tag == "Ground")
            {
                rb.gravityScale = 0;
            }

            if (collision.tag == "LowerGround")
            {
                // Negative gravity pushes vehicle 3 up off the lower ground.
                rb.gravityScale = -30f;
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // A solid collision with Ground kills every vehicle except 3, which dies only on Hell.
        if(playerStats.vehicleNumber != 3)
        {
            if (collision.gameObject.tag == "Ground")
            {
                playerDeath();
            }
        }
        else if(collision.gameObject.tag == "Hell")
        {
            playerDeath();
        }


        
    }

    public void playerGetExp(int amount)
    {
        // At max level, gained exp is dropped.
        if(playerLevel == playerStats.playerMaxLevel)
        {
            return;
        }
        else
        {
            StartCoroutine(increasingExpBar(amount));
        }
        
    }

    private void playerExpUpdated()
    {
        // Called after the level increment, so reaching level 2 sets the need to 160.
        playerExpNeeded = playerLevel * 80;
    }

    private void playerLevelIconUpdated()
    {

        if (playerLevel < playerStats.playerMaxLevel)
        {
            // Sprites are indexed by level - 1, so level 1 uses index 0. Max level uses a fixed
            // index of 19, so the array needs at least 20 entries.
            levelImage.sprite = levelImageSprites[playerLevel - 1];
        }
        else
        {
            levelImage.sprite = levelImageSprites[19];
        }
        
    }

    private void playerDeath()
    {
        // A remote copy only shows the effect and disappears.
        if (!isLocalPlayer)
        {
            // The remote copy's death is the other machine's: no save, message or menu here.
            summonDestroyEffect();
            Destroy(this.gameObject);
            return;
        }
        playerHP = 0f;
        healthBar.fillAmount = playerHP/(playerFullHP + bonusHealth);
        StopCoroutine(goldGain());
        // Stats are saved before the object goes away.
        statsUpdate();
        summonDestroyEffect();
        // Destroy takes effect at the end of the frame, so the camera and message calls below
        // still run.
        Destroy(this.gameObject);
        FindObjectOfType<Camera>().GetComponent<MultiplayerCamera>().isDead = true;
        FindObjectOfType<messageBox>().messageShow("YOU ARE DEAD");
        FindObjectOfType<Camera>().GetComponent<MultiplayerCamera>().startKorutynyMenuLoad();
    }

    public void statsUpdate()
    {
        // The high score is only ever raised. Exp values are truncated to int before storing.
        if(distanceView > playerStats.highScore)
        {
            playerStats.highScore = distanceView;
        }
        playerStats.SPlayerGold = gold;
        playerStats.SPlayerLevel = playerLevel;
        playerStats.SPlayerExp = (int)playerExp;
        playerStats.SPlayerExpNeeded = (int)playerExpNeeded;
        // Saves through the saveManager on the GameManager's object.
        FindObjectOfType<GameManager>().GetComponent<saveManager>().saveStats();
       
    }

    IEnumerator waitTime()
    {
        yield return new WaitForSeconds(2f);
    }

    public void returnButton()
    {
        // Saves progress first, because loading the menu scene destroys this object.
        statsUpdate();
        SceneManager.LoadScene("menu");
    }

    IEnumerator goldGain()
    {
        // Each run waits 1.5 s, adds 1 before the stat7 scaling, then starts a fresh copy of
        // itself.
        yield return new WaitForSeconds(1.5f);
        getGold(1);
        StartCoroutine(goldGain());
        
    }

    private void setDifficulty()
    {
        if(playerStats.BackgroundChoice == 0)
        {
            difficulty = 1f;
        }
        else if (playerStats.BackgroundChoice == 1)
        {
            difficulty = 1f;
        }
        else if (playerStats.BackgroundChoice == 2)
        {
            difficulty = 1f;
        }
        else if (playerStats.BackgroundChoice == 3)
        {
            difficulty = 1f;
        }
    }

    private void checkForJetEffect()
    {

        Vector3 offsetPosition = new Vector3(.55f, 0);
        Vector3 offsetPosition2 = new Vector3(.3f, 0);
        Vector3 offsetSize = new Vector3(0.3f, 0.3f);
        // Vehicles 0 and 1 shrink the jet effect to 0.3. Vehicles 4 and 5 shift it left in world
        // space by 0.55 or 0.3. Vehicles 2 and 3 hide it. Any other number leaves it untouched.
        if (playerStats.vehicleNumber == 0 || playerStats.vehicleNumber == 1)
        {
            jetEffect.SetActive(true);
            jetEffect.transform.localScale = offsetSize;
        }
        else if (playerStats.vehicleNumber == 2 || playerStats.vehicleNumber == 3)
        {
            jetEffect.SetActive(false);
        }
        else if (playerStats.vehicleNumber == 4)
        {
            jetEffect.SetActive(true);
            jetEffect.transform.position = jetEffect.transform.position - offsetPosition;
            
        }
        else if (playerStats.vehicleNumber == 5)
        {
            jetEffect.SetActive(true);
            jetEffect.transform.position = jetEffect.transform.position - offsetPosition2;
        }
    }

    public void bossMeterUpdate()
    {
        // Counts calls. The best count per map is kept in mapScore, indexed by BackgroundChoice.
        bossMeterIndex += 1;
        bossMeterText.text = bossMeterIndex.ToString();

        if(bossMeterIndex > playerStats.mapScore[playerStats.BackgroundChoice])
        {
            playerStats.mapScore[playerStats.BackgroundChoice] = bossMeterIndex;
        }
    }

    private void summonDestroyEffect()
    {
        GameObject newObject = Instantiate(destroyEffect);
        newObject.transform.position = transform.position;
    }

    IEnumerator getVisualHit()
    {
        Color color = new Color();
        // The hit flash uses the parsed colour, and the sprite is reset to white after 0.1 s.
        ColorUtility.TryParseHtmlString("#D67A7A", out color);
        spr.color = color;

        yield return new WaitForSeconds(0.1f);
        spr.color = Color.white;
    }

    IEnumerator decreasingHpBar(float value)
    {
        // HP drops in 1-point steps until this hit is used up, so hits running at once each take
        // their own. A hit of 2.5 therefore removes 3.
        float hit = value;

        while (hit > 0)
        {
            playerHP -= 1f;
            hit -= 1f;
            healthBar.fillAmount = playerHP / (playerFullHP + bonusHealth);
            if (playerHP <= 0)
            {
                playerHP = 0;
                playerDeath();
                yield return null;
            }
            else
            {
                // A wait this short resumes on the next frame at the earliest, so HP drops about
                // one point per frame.
                yield return new WaitForSeconds(0.001f);
            }

        }
    }

    IEnumerator increasingExpBar(float value)
    {
        // Exp rises 2 per step until this gain is used up, so gains running at once each add
        // their own. On level-up the amount needed is taken off, so overflow carries over.
        // Example: 70 of 80 plus 20 levels at 80, then continues from 0 to 10 of 160. It stops
        // at the maximum level.
        float exp = value;


        while (exp > 0 && playerLevel < playerStats.playerMaxLevel)
        {
            playerExp += 2f;
            exp -= 2f;
            playerExpImage.fillAmount = playerExp / playerExpNeeded;

            if (playerExp >= playerExpNeeded)
            {
                playSound(levelUpSound);
                StartCoroutine(expStarVisualEffect());
                playerExp -= playerExpNeeded;
                playerLevel += 1;
                playerLevelIconUpdated();
                playerExpUpdated();
                
            }
            else
            {
                // A level-up step does not yield, so the next step runs in the same frame.
                yield return new WaitForSeconds(0.001f);
            }

        }
    }

    IEnumerator expStarVisualEffect()
    {
        expStar.SetActive(true);

        Vector3 scaleUpgrade = new Vector3(0.1f, 0.1f);

        float scale = 1;
        float maxScale = 2;
        float minScale = 1;

        // The star grows in steps of 0.1 scale units from 1 to 2, then shrinks back the same way
        // with a 0.015 s wait between steps, and is hidden at the end.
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

    private void playSound(AudioClip clip)
    {
        // PlayOneShot lets clips overlap and plays them at half volume.
        audioSource.PlayOneShot(clip, 0.5f);
    }


    private void checkForStartingRotation()
    {
        if (isLocalPlayer)
        {
            orientation = 1f;
        }
    }

    private void checkEnemyRotation()
    {
        // Final result: the host's own copy faces 1 and its remote copy -1. The client's own copy
        // faces -1 and flips its camera, and its remote copy faces 1.
        if (isServer)
        {
            orientation = -1f;
            if (isLocalPlayer)
            {
                orientation = 1f;
            }
        }
        if (!isServer)
        {
            orientation = 1f;

            if (isLocalPlayer)
            {
                orientation = -1f;
                FindObjectOfType<MultiplayerCamera>().flipCamera();

            }
        }
    }

    public void bullets()
    {
        // The host fires through the "Player"-tagged object's shooter and a client through
        // "Player2". PlayerMutliInit sets these tags on each machine's own player.
        if (isServer)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<MultiplayerBulletShooting>().CmdbulletShoot();
        }
        else
        {
            GameObject.FindGameObjectWithTag("Player2").GetComponent<MultiplayerBulletShooting>().CmdbulletShoot();
        }
        
    }

    public void missiles()
    {
        if (isServer)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<MultiplayerBulletShooting>().CmdmissileShoot();
        }
        else {
            GameObject.FindGameObjectWithTag("Player2").GetComponent<MultiplayerBulletShooting>().CmdmissileShoot();
        }
    }
}
