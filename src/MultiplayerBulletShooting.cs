/*
 * Fires a networked player's bullets and missiles and shows their cooldowns on the local HUD.
 * Start runs on the local player only. It picks a bullet type from playerStats.vehicleNumber,
 * computes both damages and shortens both delays by the cooldown upgrades. The two Command methods
 * create projectiles at vehicle-specific shoot points, give them velocity along transform.right
 * and spawn them with NetworkServer. Each shot also starts a cooldown coroutine that clears its
 * flag after the delay, plus a 0.1 second block on the other weapon. Update drains the fill images
 * while a cooldown flag is false, and after each missile shot the count is written back into
 * playerStats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class MultiplayerBulletShooting : NetworkBehaviour
{
    [SerializeField]
    private GameObject[] bullet;
    [SerializeField]
    private GameObject[] missile;

    /// <summary>
    /// This field is static, so one value is shared by every instance of this component in the
    /// process; checkBulletType sets it and the bullet damage formula reads it.
    /// </summary>
    private static int bulletTypeSelected;

    /// <summary>
    /// Field initializers read playerStats once, when the component instance is created, so later
    /// changes to vehicleNumber or its stats do not reach these speeds. Example: a stat of 10 gives
    /// 10 + 3 = 13 for bullets and 15 + 3 = 18 for missiles.
    /// </summary>
    private float bulletSpeed = 10 + playerStats.vehiclesStats[playerStats.vehicleNumber, 2] * 0.3f;
    private float missileSpeed = 15 + playerStats.vehiclesStats[playerStats.vehicleNumber, 2] * 0.3f;

    /// <summary>
    /// Starting missile count, copied from playerStats at creation; usedMissile lowers it and
    /// writes it back.
    /// </summary>
    private int missileSize = playerStats.SPlayerMissiles;

    /// <summary>
    /// Base delays in seconds, reduced in Start by the cooldown upgrades; Update and the cooldown
    /// coroutines both use the reduced values.
    /// </summary>
    private float bulletShotDelay = 0.3f;
    private float missileShotDelay = 2f;

    private float bulletDamage;
    private float missileDamage;

    /// <summary>
    /// canBulletShot and canMissileShot are the per-weapon cooldowns, while the flags ending in 2
    /// are the 0.1 second blocks each weapon places on the other; a shot needs both of its own
    /// flags true.
    /// </summary>
    private bool canBulletShot = true, canMissileShot = true;
    private bool canBulletShot2 = true, canMissileShot2 = true;

    [SerializeField]
    private Text missileText;

    /// <summary>
    /// Offsets in this object's local space: shootPoint[vehicleNumber] is each vehicle's main
    /// point, 6 to 9 serve the extra bullets, and vehicleNumber + 10 the hidden-power bullet, so
    /// with hidden power on vehicle 5 the array needs at least 16 entries.
    /// </summary>
    [SerializeField]
    private Vector2[] shootPoint;

    [SerializeField]
    private Image bulletFillImage;
    [SerializeField]
    private Image missileFillImage;

    [SerializeField]
    private GameObject shootEffect;

    [SerializeField]
    private AudioClip bulletShootSound;
    [SerializeField]
    private AudioClip missileShootSound;

    private AudioSource audioSource;

    public float BulletDamage
    {
        get { return bulletDamage; }
        set { bulletDamage = value; }
    }

    public float MissileDamage
    {
        get { return missileDamage; }
        set { missileDamage = value; }
    }

    public int MissileSize
    {
        get { return missileSize; }
        set { missileSize = value; }
    }

    void Awake()
    {

    }

    void Start()
    {
        Debug.Log("SHOOTING BULLET: " + isLocalPlayer);

        // Commands run on the server's copy too, and they play the shot's sound.
        audioSource = GetComponent<AudioSource>();

        if (!isLocalPlayer)
        {
            return;
        }

        // Must run before the damage formula below, which multiplies by 1 + bulletTypeSelected.
        checkBulletType();

        // The muzzle effect is placed once here and then hidden; shootEffectCoroutine only toggles
        // it on and off.
        shootEffectPosition();
        shootEffect.SetActive(false);

        // The level is added after the whole product. Example: column 0 = 2, bullet type 1, column
        // 4 = 100, hidden power 0 and level 3 give (5 + 10) * 2 * (1 * 1) + 3 = 33.
        BulletDamage = ((5f + (playerStats.vehiclesStats[playerStats.vehicleNumber, 0] * 5f)) * (1 + bulletTypeSelected) * ((playerStats.vehiclesStats[playerStats.vehicleNumber, 4] / 100f) * (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1)) + playerStats.SPlayerLevel);
        // Here the level scales the result instead of adding to it, and the product is doubled.
        // Example: column 0 = 2, missile type 0, column 4 = 100, level 3 and hidden power 0 give
        // 60 * 1 * (1 * 1.03) * 2 * 1 = 123.6.
        MissileDamage = ((20f + (playerStats.vehiclesStats[playerStats.vehicleNumber, 0] * 20f)) * (1 + playerStats.missileTypeSelected) * ((playerStats.vehiclesStats[playerStats.vehicleNumber, 4] / 100f) * (1 + (playerStats.SPlayerLevel / 100f))) * 2 * (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1));

        missileText.text = MissileSize.ToString();

        // Each upgrade point removes a tenth of a second: a bulletShootCooldown of 1 turns 0.3
        // into 0.2, and a missileShootCooldown of 5 turns 2 into 1.5.
        bulletShotDelay -= playerStats.bulletShootCooldown / 10f;
        missileShotDelay -= playerStats.missileShootCooldown / 10f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isLocalPlayer)
        {
            return;
        }

        // The fill drops by deltaTime / delay each frame, so it falls from the 1 set by the
        // cooldown coroutine to about 0 over one delay; at 0.3 seconds and 60 frames per second
        // that is about 0.056 per frame, near 18 frames.
        if (!canBulletShot)
        {
            bulletFillImage.fillAmount -= 1 / bulletShotDelay * Time.deltaTime;
        }

        if (!canMissileShot)
        {
            missileFillImage.fillAmount -= 1 / missileShotDelay * Time.deltaTime;
        }
    }

    /// <summary>
    /// As a Command, the body runs on the server's instance of this object, where
    /// NetworkServer.Spawn can be called.
    /// </summary>
    [Command]
    public void CmdbulletShoot()
    {
        // Either the weapon's own cooldown or the 0.1 second block from a recent missile shot
        // cancels the shot before anything is created.
        if (!canBulletShot || !canBulletShot2)
        {
            return;
        }

        StartCoroutine(shootEffectCoroutine());
        // Blocks missiles for 0.1 seconds so both weapons cannot fire at the same moment.
        StartCoroutine(doubleAttackBlockMissiles());

        playSound(bulletShootSound);

        Vector3 hiddenShootPointAdder = new Vector3(0, 0);

        // Four projectiles are created up front from default prefabs, and the branches below
        // create replacements per vehicle. The resulting prefab index matches the bullet type from
        // checkBulletType: bullet[0] for vehicles 0 and 2, bullet[1] for 1 and 3, bullet[2] for 4
        // and 5.
        GameObject shootRight = Instantiate(bullet[0]); //right shoot-0
        GameObject shootRight2 = Instantiate(bullet[0]); //right shoot 2-0
        GameObject rightDuble = Instantiate(bullet[2]); //right double shoot-2
        GameObject shootRightHidden = Instantiate(bullet[0]); //right hidden-0

        if (playerStats.vehicleNumber == 1) //middle
        {
            shootRight = Instantiate(bullet[1]);

            if (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
            {
                shootRightHidden = Instantiate(bullet[1]);
            }
        }
        else if (playerStats.vehicleNumber == 3) //normal
        {
            shootRight = Instantiate(bullet[1]);
            shootRight2 = Instantiate(bullet[1]);

            if (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
            {
                shootRightHidden = Instantiate(bullet[1]);
            }
        }
        else if (playerStats.vehicleNumber == 4 || playerStats.vehicleNumber == 5) //double shoot
        {
            shootRight = Instantiate(bullet[2]);
            shootRight2 = Instantiate(bullet[2]);
            rightDuble = Instantiate(bullet[2]);

            if(playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
            {
                shootRightHidden = Instantiate(bullet[2]);
                // Only double-shoot vehicles with hidden power shift their shoot points, by 0.3
                // along local y; in every other case the adder stays zero.
                hiddenShootPointAdder = new Vector3(0, 0.3f);
            }            
        }

        Rigidbody2D right = shootRight.GetComponent<Rigidbody2D>();
        Rigidbody2D right2 = shootRight2.GetComponent<Rigidbody2D>();
        Rigidbody2D rightDub = rightDuble.GetComponent<Rigidbody2D>();
        Rigidbody2D rightBulletHide = shootRightHidden.GetComponent<Rigidbody2D>();

        // The offset is rotated by the vehicle's rotation before it is added, so shoot points turn
        // with the vehicle; each bullet copies that rotation and moves along transform.right at
        // bulletSpeed.
        shootRight.transform.position = transform.position + (transform.rotation * ((Vector3)shootPoint[playerStats.vehicleNumber] + hiddenShootPointAdder));
        shootRight.transform.rotation = transform.rotation;
        right.velocity = transform.right * bulletSpeed;

        if (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
        {
            // Hidden-power points sit ten entries after the vehicle's main point, for example
            // index 14 for vehicle 4.
            int hiddenShootPointIndex = playerStats.vehicleNumber + 10;

            shootRightHidden.transform.position = transform.position + (transform.rotation * ((Vector3)shootPoint[hiddenShootPointIndex] + hiddenShootPointAdder));
            shootRightHidden.transform.rotation = transform.rotation;
            rightBulletHide.velocity = transform.right * bulletSpeed;
        } 

        // The extra bullets use fixed entries: vehicle 2 uses shootPoint[9] without the hidden
        // adder, vehicle 4 uses 6, and vehicle 5 uses 7 and 8.
        if (playerStats.vehicleNumber == 2) //double shoot normal
        {
            shootRight2.transform.position = transform.position + (transform.rotation * shootPoint[9]);
            shootRight2.transform.rotation = transform.rotation;
            right2.velocity = transform.right * bulletSpeed;
        }
        else if (playerStats.vehicleNumber == 4)
        {
            shootRight2.transform.position = transform.position + (transform.rotation * ((Vector3)shootPoint[6] + hiddenShootPointAdder));
            shootRight2.transform.rotation = transform.rotation;
            right2.velocity = transform.right * bulletSpeed;
        }
        else if(playerStats.vehicleNumber == 5)
        {
            shootRight2.transform.position = transform.position + (transform.rotation * ((Vector3)shootPoint[7] + hiddenShootPointAdder));
            shootRight2.transform.rotation = transform.rotation;
            right2.velocity = transform.right * bulletSpeed;

            rightDuble.transform.position = transform.position + (transform.rotation * ((Vector3)shootPoint[8] + hiddenShootPointAdder));
            rightDuble.transform.rotation = transform.rotation;
            rightDub.velocity = transform.right * bulletSpeed;
        }

        // Number of networked bullets per vehicle, the ones positioned above: 0, 1 and 3 fire one,
        // 2 and 4 fire two, 5 fires three; the hidden-power bullet is never spawned on the network.
        if (playerStats.vehicleNumber == 0)
        {
            NetworkServer.Spawn(shootRight);
        }
        else if(playerStats.vehicleNumber == 1)
        {
            NetworkServer.Spawn(shootRight);
        }
        else if(playerStats.vehicleNumber == 2)
        {
            NetworkServer.Spawn(shootRight);
            NetworkServer.Spawn(shootRight2);
        }
        else if(playerStats.vehicleNumber == 3)
        {
            NetworkServer.Spawn(shootRight);
        }
        else if(playerStats.vehicleNumber == 4)
        {
            NetworkServer.Spawn(shootRight);
            NetworkServer.Spawn(shootRight2);
        }
        else if(playerStats.vehicleNumber == 5)
        {
            NetworkServer.Spawn(shootRight);
            NetworkServer.Spawn(shootRight2);
            NetworkServer.Spawn(rightDuble);
        }

        // The cooldown starts only after a shot goes through; it sets canBulletShot false and the
        // fill to 1 at once.
        StartCoroutine(bulletAttackDelay());
    }


    [Command]
    public void CmdmissileShoot()
    {
        if (!canMissileShot || !canMissileShot2)
        {
            return;
        }


        // The exits come in order: first the cooldown or bullet block, then an empty supply. At
        // zero or below, nothing is played, decremented or spawned.
        if (MissileSize <= 0)
        {
            return;
        }

        StartCoroutine(shootEffectCoroutine());
        // Blocks bullets for 0.1 seconds, mirroring the block that CmdbulletShoot puts on
        // missiles.
        StartCoroutine(doubleAttackBlockBullets());

        playSound(missileShootSound);
        // Decrements before instantiating, on the server's copy too; the HUD and playerStats only
        // change where isLocalPlayer holds.
        usedMissile();

        // missile[0] is the default; types 1 and 2 replace it, and any other type value keeps
        // missile[0].
        GameObject missileShoot = Instantiate(missile[0]);

        if (playerStats.missileTypeSelected == 1)
        {
            missileShoot = Instantiate(missile[1]);
        }
        else if (playerStats.missileTypeSelected == 2)
        {
            missileShoot = Instantiate(missile[2]);
        }

        // Missiles use the vehicle's main shoot point without the hidden adder, except vehicle 5,
        // which fires from shootPoint[7], the point of its second bullet.
        if(playerStats.vehicleNumber != 5)
        {
            missileShoot.transform.position = transform.position + (transform.rotation * shootPoint[playerStats.vehicleNumber]);
        }
        else
        {
            missileShoot.transform.position = transform.position + (transform.rotation * shootPoint[7]);
        }
        
        missileShoot.transform.rotation = transform.rotation;

        Rigidbody2D missileBody = missileShoot.GetComponent<Rigidbody2D>();
        missileBody.velocity = transform.right * missileSpeed;

        NetworkServer.Spawn(missileShoot);

        StartCoroutine(missileAttackDelay());
    }

    void usedMissile()
    {
        missileSize--;

        if (!isLocalPlayer)
        {
            return;
        }

        missileSizeUpdate();
        missileText.text = missileSize.ToString();
    }

    /// <summary>
    /// Keeps the current total and the table entry for this vehicle and missile type equal to the
    /// local count.
    /// </summary>
    void missileSizeUpdate()
    {
        if (!isLocalPlayer)
        {
            return;
        }

        playerStats.SPlayerMissiles = missileSize;
        playerStats.missilesAmount[playerStats.vehicleNumber, playerStats.missileTypeSelected] = playerStats.SPlayerMissiles;
    }

    /// <summary>
    /// The fill is set to 1 here, Update drains it during the wait, and it snaps to 0 when the flag
    /// clears, which hides any remainder left by the per-frame drain.
    /// </summary>
    IEnumerator bulletAttackDelay()
    {
        bulletFillImage.fillAmount = 1f;
        canBulletShot = false;
        yield return new WaitForSeconds(bulletShotDelay);
        canBulletShot = true;
        bulletFillImage.fillAmount = 0f;
        StopCoroutine(bulletAttackDelay());
    }

    IEnumerator missileAttackDelay()
    {
        missileFillImage.fillAmount = 1f;
        canMissileShot = false;
        yield return new WaitForSeconds(missileShotDelay);
        canMissileShot = true;
        missileFillImage.fillAmount = 0f;
        StopCoroutine(missileAttackDelay());
    }

    /// <summary>
    /// Maps vehicles to bullet types in pairs: 0 and 2 to 0, 1 and 3 to 1, 4 and 5 to 2. Any other
    /// vehicle number leaves the previous static value.
    /// </summary>
    void checkBulletType()
    {
        if (!isLocalPlayer)
        {
            return;
        }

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
    /// Clears the other weapon's block after 0.1 seconds; a second shot inside that window starts
    /// another coroutine, which clears the same flag on its own schedule.
    /// </summary>
    IEnumerator doubleAttackBlockMissiles()
    {
        canMissileShot2 = false;
        yield return new WaitForSeconds(0.1f);
        canMissileShot2 = true;
    }

    IEnumerator doubleAttackBlockBullets()
    {
        canBulletShot2 = false;
        yield return new WaitForSeconds(0.1f);
        canBulletShot2 = true;
    }

    /// <summary>
    /// These offsets are added along world axes, not rotated like the shoot points, and a vehicle
    /// number outside 0 to 5 leaves the effect where it is.
    /// </summary>
    void shootEffectPosition()
    {
        if (!isLocalPlayer)
        {
            return;
        }

        if (playerStats.vehicleNumber == 0)
        {
            shootEffect.transform.position = transform.position;
        }
        else if (playerStats.vehicleNumber == 1)
        {
            shootEffect.transform.position = transform.position + new Vector3(-0.19f, -0.08f);
        }
        else if (playerStats.vehicleNumber == 2)
        {
            shootEffect.transform.position = transform.position + new Vector3(0.54f, 0.1f);
        }
        else if(playerStats.vehicleNumber == 3)
        {
            shootEffect.transform.position = transform.position + new Vector3(0.33f, 0.76f);
        }
        else if(playerStats.vehicleNumber == 4)
        {
            shootEffect.transform.position = transform.position + new Vector3(0.33f, -0.34f);
        }
        else if(playerStats.vehicleNumber == 5)
        {
            shootEffect.transform.position = transform.position + new Vector3(-0.16f, -0.13f);
        }
    }

    /// <summary>
    /// Shows the muzzle effect for 0.1 seconds on each shot.
    /// </summary>
    IEnumerator shootEffectCoroutine()
    {
        shootEffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        shootEffect.SetActive(false);
    }

    /// <summary>
    /// A soundEffect value of 0 plays the clip at half volume; any other value stays silent.
    /// </summary>
    void playSound(AudioClip clip)
    {
        if (playerStats.soundEffect == 0)
        {
            audioSource.PlayOneShot(clip, 0.5f);
        }
        else
        {
            return;
        }
    }
}
