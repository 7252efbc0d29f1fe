/*
 * Fires the player's bullets and missiles. bulletShoot and missileShoot spawn projectiles whose
 * prefabs and muzzle points depend on playerStats.vehicleNumber and the hidden power flag, and
 * each shot starts a cooldown coroutine whose fill image Update drains. Firing either weapon also
 * blocks the other for 0.1 seconds through a second pair of flags. The missile count lives here
 * and is written back to playerStats after every launch. Awake wires the UI references and must
 * set the bullet type before computing damage, because the damage formula reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class bulletsStooting : MonoBehaviour
{

	[SerializeField] private GameObject[] bullet;
	[SerializeField] private GameObject[] missile;
	/// <summary>
	/// Field initializers read the static playerStats when the component is created; stat column 2
	/// adds 0.3 per point, so a value of 5 gives 11.5 for bullets and 16.5 for missiles.
	/// </summary>
	private float bulletSpeed = 10f + playerStats.vehiclesStats[playerStats.vehicleNumber,2] * .3f; //second value wTwich is 2 is the speed of the vehicle.
	private float missileSpeed = 15f + playerStats.vehiclesStats[playerStats.vehicleNumber,2] * .3f;
	[SerializeField] private Text missileText;
	[SerializeField] private Vector2[] shootPoint;
	
	[SerializeField] private Image bulletFillImage;
	[SerializeField] private Image missileFillImage;
	[SerializeField] private GameObject shootEffect;

	[SerializeField] private AudioClip bulletShootSound;
	[SerializeField] private AudioClip missileShootSound;
	
	/// <summary>
	/// Starting missile count copied from playerStats; usedMissile writes it back.
	/// </summary>
	private int missileSize = playerStats.SPlayerMissiles;
	private float bulletShotDelay = 0.3f;
	private float missileShotDelay = 2f;
	private float bulletDamage; //This is player bullet damage.
	private float missileDamage; //This is player missile damage.

	/// <summary>
	/// Own cooldown flags, cleared and restored by bulletAttackDelay and missileAttackDelay.
	/// </summary>
	private bool canBulletShot = true;
	private bool canMissileShot = true;
	/// <summary>
	/// Cross-weapon flags: a bullet shot clears canMissileShot2 and a missile shot clears
	/// canBulletShot2, each for 0.1 seconds.
	/// </summary>
	private bool canBulletShot2 = true;
	private bool canMissileShot2 = true;
	
	/// <summary>
	/// Static, so every instance shares it; checkBulletType sets it to 0, 1 or 2, and bullet damage
	/// is multiplied by one more than it.
	/// </summary>
	private static int bulletTypeSelected = 0;
	
	private AudioSource audioSource;
	
	public float BulletDamage
	{
		get => bulletDamage;
		set => bulletDamage = value;
	}

	public float MissileDamage
	{
		get => missileDamage;
		set => missileDamage = value;
	}

	public int MissileSize
	{
		get => missileSize;
		set => missileSize = value;
	}

	private void Awake()
	{
		if (playerStats.easyMode == 0)
		{
			// Fill images are looked up by name only when easyMode is 0; otherwise the serialized
			// references are used.
			bulletFillImage = GameObject.Find("bulletFillImage").GetComponent<Image>();
			missileFillImage = GameObject.Find("missileFillImage").GetComponent<Image>();
		}
		missileText = GameObject.Find("missilesText").GetComponent<Text>();
		audioSource = GetComponent<AudioSource>();
		// checkBulletType must come before updateAtkAndMslDamage, which reads bulletTypeSelected.
		checkBulletType();
		shootEffectPosition();
		shootEffect.SetActive(false);
		updateAtkAndMslDamage();
		missileText.text = MissileSize.ToString();
		// Upgrades shorten the delays by a tenth of their level: bulletShootCooldown 1 turns 0.3
		// into 0.2 seconds, and missileShootCooldown 5 turns 2 into 1.5.
		bulletShotDelay -= playerStats.bulletShootCooldown / 10f;
		missileShotDelay -= playerStats.missileShootCooldown / 10f;
	}
	
	private void Update()
	{
		if (!canBulletShot)
		{
			// Draining at 1/delay per second empties a full image in one cooldown: at 0.2 seconds
			// it falls by 5 per second.
			bulletFillImage.fillAmount -= ((1 / bulletShotDelay)) * Time.deltaTime;
		}

		if (!canMissileShot)
		{
			missileFillImage.fillAmount -= ((1 / missileShotDelay)) * Time.deltaTime;
		}
	}

	public void bulletShoot()
	{
		if (!canBulletShot || !canBulletShot2)
		{
			return;
		}

		StartCoroutine(shootEffectCoroutine());
		StartCoroutine(doubleAttackBlockMissiles());
		playSound(bulletShootSound);
		// Local vertical offset added to muzzle points; it is set to 0.3 only for vehicles 4 and 5
		// with hidden power.
		Vector3 hiddenShootPointAdder = new Vector3(0,0);
		GameObject bullet1 = Instantiate(bullet[0]);
		GameObject bullet2 = Instantiate(bullet[0]);
		GameObject bullet3 = Instantiate(bullet[2]);
		GameObject bullet4 = Instantiate(bullet[0]);
		
		
		// Prefab choice: bullet[0] by default, bullet[1] for slot one on vehicle 1 and slots one
		// and two on vehicle 3, and bullet[2] for vehicles 4 and 5; slot four takes the vehicle's
		// type when hidden power is on.
		if(playerStats.vehicleNumber == 1)
		{
			bullet1 = Instantiate(bullet[1]);
			if (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
			{
				bullet4 = Instantiate(bullet[1]);
			}
		}
		else if (playerStats.vehicleNumber == 3)
		{
			bullet1 = Instantiate(bullet[1]);
			bullet2 = Instantiate(bullet[1]);
			if (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
			{
				bullet4 = Instantiate(bullet[1]);
			}
		}
		else if (playerStats.vehicleNumber == 4 || playerStats.vehicleNumber == 5)
		{
			bullet1 = Instantiate(bullet[2]);
			bullet2 = Instantiate(bullet[2]);
			bullet3 = Instantiate(bullet[2]);
			if (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
			{
				bullet4 = Instantiate(bullet[2]);
				hiddenShootPointAdder = new Vector3(0,0.3f);
			}
		}
		Rigidbody2D rb1 = bullet1.GetComponent<Rigidbody2D>();
		Rigidbody2D rb2 = bullet2.GetComponent<Rigidbody2D>();
		Rigidbody2D rb3 = bullet3.GetComponent<Rigidbody2D>();
		Rigidbody2D rb4 = bullet4.GetComponent<Rigidbody2D>();
		// Slot one always fires from the vehicle's own shootPoint entry, rotated into world space.
		bullet1.transform.position = transform.position + ((transform.rotation) * ((Vector3)shootPoint[playerStats.vehicleNumber] + hiddenShootPointAdder));
		bullet1.transform.rotation = transform.rotation;
		rb1.velocity = (transform.right * bulletSpeed);
		if (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] == 1)
		{
			// The hidden muzzle sits ten entries past the vehicle's own, so vehicle 4 uses
			// shootPoint[14], and the array must reach vehicleNumber + 10.
			int hiddenShootPointIndex = playerStats.vehicleNumber + 10;
			bullet4.transform.position = transform.position + ((transform.rotation) * ((Vector3)shootPoint[hiddenShootPointIndex] + hiddenShootPointAdder));
			bullet4.transform.rotation = transform.rotation;
			rb4.velocity = (transform.right * bulletSpeed);
		}

		// Extra muzzles: vehicle 2 fires slot two from entry 9, vehicle 4 from entry 6, and
		// vehicle 5 fires slots two and three from entries 7 and 8.
		if (playerStats.vehicleNumber == 2)
		{
			bullet2.transform.position = transform.position + ((transform.rotation) * shootPoint[9]);
			bullet2.transform.rotation = transform.rotation;
			rb2.velocity = (transform.right * bulletSpeed);
		}
		else if(playerStats.vehicleNumber == 4)
		{
			bullet2.transform.position = transform.position + ((transform.rotation) * ((Vector3)shootPoint[6] + hiddenShootPointAdder));
			bullet2.transform.rotation = transform.rotation;
			rb2.velocity = (transform.right * bulletSpeed);
		}
		else if (playerStats.vehicleNumber == 5)
		{
			bullet2.transform.position = transform.position + ((transform.rotation) * ((Vector3)shootPoint[7] + hiddenShootPointAdder));
			bullet2.transform.rotation = transform.rotation;
			rb2.velocity = (transform.right * bulletSpeed);
			bullet3.transform.position = transform.position + ((transform.rotation) * ((Vector3)shootPoint[8] + hiddenShootPointAdder));
			bullet3.transform.rotation = transform.rotation;
			rb3.velocity = (transform.right * bulletSpeed);
		}
		StartCoroutine(bulletAttackDelay());
	}

	public void missileShoot()
	{
		if (!canMissileShot || !canMissileShot2)
		{
			return;
		}
		
		// With no missiles left, the launch stops after the cooldown checks and before any effect,
		// sound or count change.
		if(MissileSize <= 0)
		{
			return;	
		}
		StartCoroutine(shootEffectCoroutine());
		StartCoroutine(doubleAttackBlockBullets());
		playSound(missileShootSound);
		usedMissile();
		GameObject missile1 = Instantiate(missile[0]);
		// missileTypeSelected 1 or 2 picks missile[1] or missile[2]; any other value uses
		// missile[0].
		if (playerStats.missileTypeSelected == 1)
		{
			missile1 = Instantiate(missile[1]);
		}
		else if (playerStats.missileTypeSelected == 2)
		{
			missile1 = Instantiate(missile[2]);
		}

		// Vehicle 5 launches from entry 7, the same point as its second bullet; other vehicles use
		// their own entry.
		if (playerStats.vehicleNumber != 5)
		{
			missile1.transform.position = transform.position + ((transform.rotation) * shootPoint[playerStats.vehicleNumber]);
		}
		else
		{
			missile1.transform.position = transform.position + ((transform.rotation) * shootPoint[7]);
		}
		
		missile1.transform.rotation = transform.rotation;
		Rigidbody2D rb = missile1.GetComponent<Rigidbody2D>();
		rb.velocity = (transform.right * missileSpeed);
		StartCoroutine(missileAttackDelay());
	}

	private void usedMissile()
	{
		missileSize--;
		missileSizeUpdate();
		missileText.text = missileSize.ToString();
	}

	private void missileSizeUpdate()
	{
		playerStats.SPlayerMissiles = missileSize;
		// The count is also stored per vehicle and missile type, so each combination keeps its own
		// stock.
		playerStats.missilesAmount[playerStats.vehicleNumber, playerStats.missileTypeSelected] = playerStats.SPlayerMissiles;
	}

	private IEnumerator bulletAttackDelay()
	{
		// The fill starts at 1 and Update drains it while the flag is false; it snaps to 0 when
		// the cooldown ends.
		bulletFillImage.fillAmount = 1;
		canBulletShot = false;
		yield return new WaitForSeconds(bulletShotDelay);
		canBulletShot = true;
		bulletFillImage.fillAmount = 0;
		StopCoroutine(bulletAttackDelay());
	}

	private IEnumerator missileAttackDelay()
	{
		missileFillImage.fillAmount = 1;
		canMissileShot = false;
		yield return new WaitForSeconds(missileShotDelay);
		canMissileShot = true;
		missileFillImage.fillAmount = 0;
		StopCoroutine(missileAttackDelay());
	}

	private void checkBulletType()
	{
		// Vehicles 0 and 2 map to 0, vehicles 1 and 3 to 1, and vehicles 4 and 5 to 2; any other
		// number leaves the static value unchanged.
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

	private IEnumerator doubleAttackBlockMissiles()
	{
		canMissileShot2 = false;
		yield return new WaitForSeconds(0.1f);
		canMissileShot2 = true;
	}
	
	private IEnumerator doubleAttackBlockBullets()
	{
		canBulletShot2 = false;
		yield return new WaitForSeconds(0.1f);
		canBulletShot2 = true;
	}

	
	private void shootEffectPosition()
	{
		// World-space offsets applied once in Awake; they are not rotated with the vehicle.
		if (playerStats.vehicleNumber == 0)
		{
			shootEffect.transform.position = transform.position;
		}
		else if (playerStats.vehicleNumber == 1)
		{
			shootEffect.transform.position = transform.position + new Vector3(-0.19f,-0.08f);
		}
		else if (playerStats.vehicleNumber == 2)
		{
			shootEffect.transform.position = transform.position + new Vector3(0.54f,0.1f);
		}
		else if (playerStats.vehicleNumber == 3)
		{
			shootEffect.transform.position = transform.position + new Vector3(0.33f,0.76f);
		}
		else if (playerStats.vehicleNumber == 4)
		{
			shootEffect.transform.position = transform.position + new Vector3(0.33f,-0.34f);
		}
		else if (playerStats.vehicleNumber == 5)
		{
			shootEffect.transform.position = transform.position + new Vector3(-0.16f,-0.13f);
		}
	}

	IEnumerator shootEffectCoroutine()
	{
		shootEffect.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		shootEffect.SetActive(false);
	}

	private void playSound(AudioClip clip)
	{
		// soundEffect 0 plays the clip at half volume on this object's AudioSource; any other
		// value stays silent.
		if (playerStats.soundEffect == 0)
		{
			audioSource.PlayOneShot(clip, 0.5f);
		}
		else
		{
			return;
		}
	}

	public void updateAtkAndMslDamage()
	{
		// Bullet damage is base 20 plus stat column 0 times duplierAtk times 10, multiplied by (1
		// + bullet type), by column 4 read as a percentage and by (hidden power + 1), plus player
		// level. Example with column 0 = 2, duplierAtk 1, type 1, column 4 = 100, no hidden power
		// and level 5: (20 + 20) × 2 × 1 × 1 + 5 = 85.
		BulletDamage = (20f+playerStats.vehiclesStats[playerStats.vehicleNumber,0]* FindObjectOfType<GameManager>().duplierAtk() * 10f)
		               * (1+bulletTypeSelected) * (playerStats.vehiclesStats[playerStats.vehicleNumber, 4]/100f)
		               * (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1) + playerStats.SPlayerLevel;
		// Missile damage uses base 30 plus 30 per point, multiplies by (1 + missile type), adds 1%
		// per level and doubles. The same inputs with missile type 0 give 90 × 1 × 1 × 1.05 × 2 =
		// 189.
		MissileDamage = (30f+playerStats.vehiclesStats[playerStats.vehicleNumber,0] * FindObjectOfType<GameManager>().duplierAtk() * 30f)
		                * (1+playerStats.missileTypeSelected) * (playerStats.vehiclesStats[playerStats.vehicleNumber, 4]/100f)
		                * (1f + playerStats.SPlayerLevel/100f) * 2f * (playerStats.hiddenPowerOnVehicle[playerStats.vehicleNumber] + 1);
	}
}
