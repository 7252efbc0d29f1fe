/*
 * Keeps game-wide state in static fields so it survives scene loads. This covers the selected
 * vehicle, background and missile type, currency, level and experience, per-map scores, ownership
 * flags, and the per-vehicle stat, price and experience tables. The properties only wrap their
 * backing fields and do no checks. Player reads these values when a run starts and writes gold,
 * level and experience back; the two serialized fields are the only per-instance state.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerStats : MonoBehaviour
{
    /// <summary>
    /// Backing field of SPlayerExpNeeded, also public in its own right.
    /// </summary>
    public static int sPlayerExpNeeded;
    [SerializeField]
    Image levelImage;
    [SerializeField]
    Sprite[] levelImageSprites;

    //selected vehicle
    public static int vehicleNumber = 0;

    //setting a ground to play
    public static int backgroundChoice = 0;

    //selected missile type
    public static int missileTypeSelected = 0;

    public static int highScore = 0;

    /// <summary>
    /// In Player, 0 selects joystick and buttons, and 0 or 1 lets the vertical axis set the body
    /// velocity.
    /// </summary>
    public static int easyMode = 0;
    /// <summary>
    /// 0 means sound effects play.
    /// </summary>
    public static int soundEffect = 0;
    public static bool playServiceLoginTry=false;
    /// <summary>
    /// One entry per background, indexed by BackgroundChoice: the best distance, and a 1 once ten
    /// boss meters are filled.
    /// </summary>
    public static int[] mapScore = new int[4];
    public static int[] mapCleared = new int[4];

    public static bool firstPlayer = true;

    //playgames login succes or failure
    public static bool playServicesLogin = false;

    //missile stats
    public static int[,] missilesAmount = new int[6, 3];
    /// <summary>
    /// One maximum per vehicle index, matching the six rows of vehiclesStats.
    /// </summary>
    public static int[] vehicleMissilesMax = new int[] { 3, 5, 7, 7, 8, 10 };
    public static int[] missilesAmountStorage = new int[3];
    /// <summary>
    /// Static initialisers run in declaration order, so this reads missilesAmount once, with
    /// vehicleNumber and missileTypeSelected at their initial values; later changes to those
    /// indices do not update it.
    /// </summary>
    private static int sPlayerMissiles = missilesAmount[vehicleNumber, missileTypeSelected];
    /// <summary>
    /// One price per missile type, matching the second dimension of missilesAmount.
    /// </summary>
    public static readonly int[] missilePrice = new int[] { 50, 200, 500 };

    //player stats

    //power points for vehicles
    public static int[] hiddenPowerOnVehicle = new int[6];
    public static int powerPoints = 0;
    public static int sPlayerExp = 0;              //player Exp

    public static int sPlayerGold = 0;            //player Gold
    public static int sPlayerGems = 0;             //player GEMs

    /// <summary>
    /// Level 1 is the starting level, and expNeededArray[1] = 150 is its threshold.
    /// </summary>
    public static int sPlayerLevel = 1;            //player Level

    public static float AttackUpgraded         //damage value of bullets

        #region AttackUpgraded
    {
        get
        {
            return attackUpgraded;
        }
        set
        {
            attackUpgraded = value;
        }
    }
    #endregion

    public static int AttackBaseVehicle        // damage value of bullets
        #region AttackBaseVehicle
    {
        get
        {
            return attackBaseVehicle;
        }
        set
        {
            attackBaseVehicle = value;
        }
    }
        #endregion

    
    public static int SPlayerExp             //player Exp
        #region SPlayerExp
    {
        get
        {
            return sPlayerExp;
        }
        set
        {
            sPlayerExp = value;
        }
    }
        #endregion

    public static int SPlayerExpNeeded       //player Exp needed
        #region SPlayerExpNeeded
    {
        get
        {
            return sPlayerExpNeeded;
        }
        set
        {
            sPlayerExpNeeded = value;
        }
    }
        #endregion

    public static int SPlayerGold            //player Gold
        #region SPlayerGold
    {
        get
        {
            return sPlayerGold;
        }
        set
        {
            sPlayerGold = value;
        }
    }
        #endregion

    public static int SPlayerMissiles       //player missiles
        #region SPlayerMissiles
    {
        get
        {
            return sPlayerMissiles;
        }
        set
        {
            sPlayerMissiles = value;
        }
    }
        #endregion

    public static int SPlayerGems            //player GEMs
        #region SPlayerGems
    {
        get
        {
            return sPlayerGems;
        } 
        set
        {
            sPlayerGems = value;
        }   
    }
        #endregion

    public static int SPlayerLevel           //player Level
        #region SPlayerLevel
    {
        get
        {
            return sPlayerLevel;
        } 
        set
        {
            sPlayerLevel = value;
        }
    }
        #endregion

    public static int BackgroundChoice            //selected background
        #region BackgroundChoice
    {
        get
        {
            return backgroundChoice;
        }
        set
        {
            backgroundChoice = value;
        }
    }
        #endregion

    //buying
    public static int newPlayer = 1;
    /// <summary>
    /// 1 marks a vehicle as owned; only the first starts owned.
    /// </summary>
    public static int vehicle1Owned = 1;
    public static int vehicle2Owned = 0;
    public static int vehicle3Owned = 0;
    public static int vehicle4Owned = 0;
    public static int vehicle5Owned = 0;
    public static int vehicle6Owned = 0;

    /// <summary>
    /// Same ownership flags for the four backgrounds; only the first starts owned.
    /// </summary>
    public static int background1Owned = 1;
    public static int background2Owned = 0;
    public static int background3Owned = 0;
    public static int background4Owned = 0;
    #region vehiclesStats

    /// <summary>
    /// One row per vehicle index. Player uses column 1 in bonus health, column 2 in speed and
    /// vertical control, column 5 as base bonus health, column 6 in speed, and column 7 as a gold
    /// percentage, where 100 leaves gold unchanged.
    /// </summary>
    public static int[,] vehiclesStats = new int[,] {
        {0,0,0,0,70,100,25,100},//0
        {0,0,0,0,70,200,30,100},//1
        {0,0,0,0,100,400,15,100},//2
        {0,0,0,0,100,1000,10,100},//3
        {0,0,0,0,140,550,40,120},//4
        {0,0,0,0,150,600,45,130}//5
    };


    /// <summary>
    /// Player stops adding experience at this level; below it, expNeededArray[level] is the amount
    /// needed for the next level, 300 at level 2.
    /// </summary>
    public static int playerMaxLevel = 99;

    public static int[] powerUpsPrice = new int[] { 100, 200, 400, 600, 800, 1200, 1600, 1800, 2000, 2500, 0 };

    //exp requeired for lvl up
    public static readonly int[] expNeededArray = new int[] { 0, 150, 300, 500, 700, 1000, 1500, 2200, 2700, 3500, 4200, 5000, 6000, 7500, 9000, 11000, 13500, 17000, 20000, 23500, 27000, 32000, 37500, 43000, 49000,56000,63000,71000,80000,90000,105000,110000,130000,160000,190000,230000,270000,310000,350000,390000, 450000, 500000, 550000, 600000, 650000, 700000, 750000, 800000, 850000, 900000, 950000, 1000000, 1100000, 1200000, 1300000, 1400000, 1500000, 1600000, 1700000, 1800000, 1900000, 2200000, 2400000, 2600000, 2800000, 3000000, 3200000, 3400000, 3600000, 3800000, 4000000, 4400000, 4800000, 5200000, 5600000, 6000000, 6400000, 6800000, 7200000, 7600000, 8000000, 8400000, 8800000, 9200000, 9600000, 11000000, 12000000, 13000000, 14000000, 15000000, 16000000, 20000000, 30000000, 40000000, 50000000, 60000000, 70000000, 80000000, 90000000, 100000000};
     
    //helpful floats to calculate stats
    public static float vehicleSpeedUpgraded = 0;
    public static float vehicleBaseSpeed = 1;
    private static float attackUpgraded = 0;
    /// <summary>
    /// Backing field of AttackBaseVehicle, starting at 10.
    /// </summary>
    private static int attackBaseVehicle = 10;
    public static float healthUpgraded = 0;
    public static float healthBaseVehicle = 0;
    public static float missileCapUpgraded = 0;
    public static float missileCapBaseVehicle = 5;
    public static float bulletShootCooldown = 0;
    public static float missileShootCooldown = 0;

    /// <summary>
    /// Player scales the column 1 health term by (vehicleNumber + 1) times this value, so vehicle 2
    /// gets 3 * 0.5 = 1.5. Hidden power points then multiply health by (points + 1) and add 3 speed
    /// each.
    /// </summary>
    public static float vehicleHpMultipler = 0.5f;
    #endregion
}
