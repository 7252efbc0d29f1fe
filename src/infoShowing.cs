/*
 * Shows a vehicle's info card while it is held down: OnPointerDown fills the shared infoCanvas and
 * shows it, and OnPointerUp hides it again. NEWchangeValues picks the name, sprite, description
 * and bullet type for the inspector-set vehicleNumber. It then computes power, health and speed
 * from playerStats.vehiclesStats, the vehicle's hidden power, the player level and GameManager
 * multipliers. The bullet image, missile capacity and power-point maximum come straight from
 * inspector fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class infoShowing : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] GameObject infoCanvas;

    [SerializeField][Header("-----------------MY VALUES-------------------")] string MYTitleInfo;
    [SerializeField][TextArea] string MYDescriptionInfo;
    [SerializeField] Sprite MYImageInfo;
    [SerializeField] float MYPowerInfo;
    [SerializeField] float MYHealthInfo;
    [SerializeField] float MYSpeedInfo;
    [SerializeField] Sprite MYBulletImageInfo;
    [SerializeField] float MYBulletTextInfo;
    [SerializeField] float MYMissileCapInfo;
    [SerializeField] float MYPowerPointsMaxInfo;

    /// <summary>
    /// Selects whose data is shown; the branches below handle 0 to 5.
    /// </summary>
    [SerializeField] int vehicleNumber;

    [SerializeField][Header("-------------------------------------------------")] Text titleInfo;
    [SerializeField] Text descriptionInfo;
    [SerializeField] Image imageInfo;
    [SerializeField] Text powerInfo;
    [SerializeField] Text healthInfo;
    [SerializeField] Text speedInfo;
    [SerializeField] Image bulletImageInfo;
    [SerializeField] Text bulletTextInfo;
    [SerializeField] Text missileCapInfo;
    [SerializeField] Text powerPointsMaxInfo;

    /// <summary>
    /// This field hides the inherited Object.name inside this class, so name here is the vehicle
    /// title, not the GameObject's name.
    /// </summary>
    string name;
    Sprite planeSpr;
    string description;
    float power;
    float hp;
    float speed;
    int bulletsShoot;
    float bulletTypeSelected;
    void Start()
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Values are recomputed on every press, so upgrades made since the last press show up.
        NEWchangeValues();
        infoCanvas.SetActive(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        infoCanvas.SetActive(false);
    }

    /// <summary>
    /// Copies the inspector MY values into the card as entered, without any playerStats
    /// calculation.
    /// </summary>
    void changeValues()
    {
        titleInfo.text = MYTitleInfo;
        descriptionInfo.text = MYDescriptionInfo;
        imageInfo.sprite = MYImageInfo;
        powerInfo.text = MYPowerInfo.ToString();
        healthInfo.text = MYHealthInfo.ToString();
        speedInfo.text = MYSpeedInfo.ToString();
        bulletImageInfo.sprite = MYBulletImageInfo;
        bulletTextInfo.text = "X" + MYBulletTextInfo.ToString();
        missileCapInfo.text = MYMissileCapInfo.ToString();
        powerPointsMaxInfo.text = MYPowerPointsMaxInfo.ToString();
    }


    void NEWchangeValues()
    {

        //NAME INFO
        if (vehicleNumber == 0)
        {
            name = "Zing";
        }
        else if (vehicleNumber == 1)
        {
            name = "Skydrom";
        }
        else if (vehicleNumber == 2)
        {
            name = "Fortress";
        }
        else if (vehicleNumber == 3)
        {
            name = "Panzer";
        }
        else if (vehicleNumber == 4)
        {
            name = "Falcon";
        }
        else if (vehicleNumber == 5)
        {
            name = "Admiral";
        }


        //VEHICLE IMAGE
        if (vehicleNumber == 0)
        {
            // The sprite index equals vehicleNumber.
            planeSpr = FindObjectOfType<GameManager>().playerVehicleSprite[0];
        }
        else if (vehicleNumber == 1)
        {
            planeSpr = FindObjectOfType<GameManager>().playerVehicleSprite[1];
        }
        else if (vehicleNumber == 2)
        {
            planeSpr = FindObjectOfType<GameManager>().playerVehicleSprite[2];
        }
        else if (vehicleNumber == 3)
        {
            planeSpr = FindObjectOfType<GameManager>().playerVehicleSprite[3];
        }
        else if (vehicleNumber == 4)
        {
            planeSpr = FindObjectOfType<GameManager>().playerVehicleSprite[4];
        }
        else if (vehicleNumber == 5)
        {
            planeSpr = FindObjectOfType<GameManager>().playerVehicleSprite[5];
        }



        //VEHICLES DESCRIPTION
        if (vehicleNumber == 0)
        {
            description = "This small plane is quick but need some upgrades to get stronger.";
        }
        else if (vehicleNumber == 1)
        {
            description = "Quick, silent and stong enought to eliminate enemies.";
        }
        else if (vehicleNumber == 2)
        {
            description = "Big, massive, tough, but slow flying fortress.";
        }
        else if (vehicleNumber == 3)
        {
            description = "Heaviest thing in the world.\nSome say it can't be destroyed.";
        }
        else if (vehicleNumber == 4)
        {
            description = "Fast and strong killing machine.\nGets + 20 % exp and gold.";
        }
        else if (vehicleNumber == 5)
        {
            description = "The best plane in the world.\nAlmost a space ship.\nGets + 30 % exp and gold.";
        }





        //WEAPON DAMAGE DUPLIER 
        if (vehicleNumber == 0)
        {
            // The bullet type scales power as (1 + type): 0 keeps it, 1 doubles it and 2 triples
            // it.
            bulletTypeSelected = 0;
        }
        else if (vehicleNumber == 1)
        {
            bulletTypeSelected = 1;
        }
        else if (vehicleNumber == 2)
        {
            bulletTypeSelected = 0;
        }
        else if (vehicleNumber == 3)
        {
            bulletTypeSelected = 1;
        }
        else if (vehicleNumber == 4)
        {
            bulletTypeSelected = 2;
        }
        else if (vehicleNumber == 5)
        {
            bulletTypeSelected = 2;
        }

        // Power is (20 + stat 0 × attack multiplier × 10) × (1 + bullet type) × stat 4 / 100 ×
        // (hidden power + 1), plus the player level. Example: stat 0 = 2, multiplier 1, type 0,
        // stat 4 = 100, hidden 0 and level 5 give 40 × 1 × 1 × 1 + 5 = 45.
        power = (20 + playerStats.vehiclesStats[vehicleNumber, 0] * FindObjectOfType<GameManager>().duplierAtkInfo(vehicleNumber) * 10) * (1 + bulletTypeSelected) * (playerStats.vehiclesStats[vehicleNumber, 4] / 100f) * (playerStats.hiddenPowerOnVehicle[vehicleNumber] + 1) + playerStats.SPlayerLevel;
        // Health is 300 plus (stat 5 + stat 1 × HP multiplier × 50 × (vehicleNumber + 1) ×
        // vehicleHpMultipler + 5 per level) × (hidden power + 1). Example: vehicle 0, stat 5 = 0,
        // stat 1 = 1, both multipliers 1 and level 2 give 200 + (50 + 10) + 100 = 360.
        hp = 200 + (playerStats.vehiclesStats[vehicleNumber, 5] + playerStats.vehiclesStats[vehicleNumber, 1] * FindObjectOfType<GameManager>().duplierHPInfo(vehicleNumber) * 5f * 10f * ((vehicleNumber + 1) * playerStats.vehicleHpMultipler) + playerStats.SPlayerLevel * 5f) * (playerStats.hiddenPowerOnVehicle[vehicleNumber] + 1) + 100;
        // Speed sums stat 6 / 10, stat 2 × 0.4, level / 50 and 3 per hidden power; e.g. stat 6 =
        // 20, stat 2 = 5, level 10 and hidden 0 give 2 + 2 + 0.2 = 4.2.
        speed = playerStats.vehiclesStats[vehicleNumber, 6] / 10f + playerStats.vehiclesStats[vehicleNumber, 2] * 0.4f + playerStats.SPlayerLevel / 50f+playerStats.hiddenPowerOnVehicle[vehicleNumber]*3f;


        // A non-zero hidden power adds one bullet: vehicles 0, 1 and 3 fire 1 or 2, vehicles 2 and
        // 4 fire 2 or 3, and vehicle 5 fires 3 or 4.
        if (vehicleNumber == 0)
        {
            if (playerStats.hiddenPowerOnVehicle[0] == 0)
            {
                bulletsShoot = 1;
            }
            else
            {
                bulletsShoot = 2;
            }
            
        }
        else if (vehicleNumber == 1)
        {
            if (playerStats.hiddenPowerOnVehicle[1] == 0)
            {
                bulletsShoot = 1;
            }
            else
            {
                bulletsShoot = 2;
            }

        }
        else if (vehicleNumber == 2)
        {
            if (playerStats.hiddenPowerOnVehicle[2] == 0)
            {
                bulletsShoot = 2;
            }
            else
            {
                bulletsShoot = 3;
            }

        }
        else if (vehicleNumber == 3)
        {
            if(playerStats.hiddenPowerOnVehicle[3] == 0)
            {
                bulletsShoot = 1;
            }
            else
            {
                bulletsShoot = 2;
            }

        }
        else if (vehicleNumber == 4)
        {
            if (playerStats.hiddenPowerOnVehicle[4] == 0)
            {
                bulletsShoot = 2;
            }
            else
            {
                bulletsShoot = 3;
            }

        }
        else if (vehicleNumber == 5)
        {
            if (playerStats.hiddenPowerOnVehicle[5] == 0)
            {
                bulletsShoot = 3;
            }
            else
            {
                bulletsShoot = 4;
            }

        }



        titleInfo.text = name;
        descriptionInfo.text = description;
        imageInfo.sprite = planeSpr;
        // Power and health are rounded to whole numbers for display, and speed to two decimals.
        powerInfo.text = power.ToString("F0");
        healthInfo.text = hp.ToString("F0");
        speedInfo.text = speed.ToString("F2");
        bulletImageInfo.sprite = MYBulletImageInfo;
        bulletTextInfo.text = "X" + bulletsShoot.ToString();
        missileCapInfo.text = MYMissileCapInfo.ToString();
        powerPointsMaxInfo.text = MYPowerPointsMaxInfo.ToString();
    }
}
