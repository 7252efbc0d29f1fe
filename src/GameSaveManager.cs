/*
 * Saves and restores this component's serialized fields as JSON in one fixed file under
 * Application.persistentDataPath, creating the game_save and player_data folders when they are
 * missing. saveGame writes the whole component, and loadGame overwrites the same instance in
 * place, so only fields JsonUtility serializes (here jakasLiczba) round-trip. Helper adds XML
 * string serialize and deserialize extension methods, and saveState is a flat container of player
 * progress fields shaped for XmlSerializer.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class GameSaveManager : MonoBehaviour {

    [SerializeField] int jakasLiczba = 50;

	// Use this for initialization
	void Start () {

        Debug.Log(jakasLiczba);

        
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Checks only the top folder, not the save file, so this returns true even when player_save
    /// was never written.
    /// </summary>
    public bool IsSaveFile()
    {
        return Directory.Exists(Application.persistentDataPath + "/game_save");
    }


    public void saveGame()
    {
        if (!IsSaveFile())
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/game_save");
            Debug.Log("DIRECTORY GAME SAVE DONE");
        }

        // Checked on its own because the top folder can exist without this subfolder.
        if(!Directory.Exists(Application.persistentDataPath+ "/game_save/player_data"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/game_save/player_data");
            Debug.Log("DIRECTORY GAME SAVE/PLAYER DATA DONE");
        }


        // CreateText truncates an existing file, so each save fully replaces the previous one.
        StreamWriter file = File.CreateText(Application.persistentDataPath + "/game_save/player_data/player_save");
        Debug.Log("FILE PLAYER_SAVE DONE");

        Debug.Log("ZAPISANA : " + jakasLiczba);

        // JsonUtility writes an object's serialized fields, so the component is saved, not the bare int.
        string json = JsonUtility.ToJson(this);
        file.Write(json);
        file.Close();

        Debug.Log("SAVE GAME DONE");

    }

    public void loadGame()
    {

        Debug.Log("PRZED : " + jakasLiczba);

        // Loading also creates the folder, so a first load leaves an empty folder, skips the read
        // below and keeps the fields' current values.
        if (!Directory.Exists(Application.persistentDataPath + "/game_save/player_data"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/game_save/player_data");
            Debug.Log("DIRECTORY GAME SAVE/PLAYER DATA DONE");
        }


        if (File.Exists(Application.persistentDataPath + "/game_save/player_data/player_save"))
        {
            StreamReader file = File.OpenText(Application.persistentDataPath + "/game_save/player_data/player_save");
            try
            {
                // Only fields present in the JSON are replaced. The finally block closes the
                // reader even if parsing throws.
                JsonUtility.FromJsonOverwrite(file.ReadToEnd(), this);
            }
            finally
            {
                file.Close();
            }
            Debug.Log("LOAD GAME DONE");

            Debug.Log("PO : " + jakasLiczba);
        }
        
    }
}



public static class Helper
{
    public static string Serialize<T>(this T toSerialize)
    {
        // Works for any T that XmlSerializer accepts: a public type with a parameterless
        // constructor and public members.
        XmlSerializer xml = new XmlSerializer(typeof(T));
        StringWriter write = new StringWriter();

        xml.Serialize(write, toSerialize);
        return write.ToString();
    }

    public static T Deserialize<T>(this string toDeserialize)
    {
        XmlSerializer xml = new XmlSerializer(typeof(T));
        StringReader read = new StringReader(toDeserialize);
        XmlReaderSettings settings = new XmlReaderSettings();
        // With DtdProcessing.Prohibit, input carrying a DTD throws instead of being parsed, and a
        // null resolver fetches no external resources.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;

        return (T)xml.Deserialize(XmlReader.Create(read, settings));
    }
}

public class saveState
{
    public int gold;
    public int colorOwned;
    public int trailOwned;
    public int completedLevel;

    // The progress held in playerStats. XmlSerializer takes no 2-D arrays, so missilesAmount and
    // vehiclesStats are kept flat, row after row.
    public int gems;
    public int level;
    public int exp;
    public int expNeeded;
    public int missiles;
    public int[] missilesAmount;
    public int[] missilesAmountStorage;
    public int missileType;
    public int vehicle;
    public int map;
    public int[] vehiclesStats;
    public int[] hiddenPowerOnVehicle;
    public int[] vehiclesOwned;
    public int[] mapsOwned;
    public int highScore;
    public int[] mapScore;
    public int[] mapCleared;
    public int easyMode;
    public int soundEffect;
    public bool playServicesLogin;
}
