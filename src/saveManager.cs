using UnityEngine;

/// <summary>
/// Persistent holder that loads progress on start and passes saves to GameHandler.
/// </summary>
public class saveManager : MonoBehaviour
{
    public static saveManager instance;
    void Awake()
    {
        // A copy from a reloaded scene goes, so the saved stats aren't loaded over the current ones.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        loadStats();
    }

    public void saveStats()
    {
        FindObjectOfType<GameHandler>().save();
    }

    public void loadStats()
    {
        // Without the "saveStats" key the in-memory stats are left as they are.
        if (PlayerPrefs.HasKey("saveStats"))
        {
            FindObjectOfType<GameHandler>().load();
        }
        else
        {
            Debug.Log("NIE MA PLIKU!!");
        }
    }
}
