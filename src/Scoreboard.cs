/*
 * Shows a scoreboard panel. On start it fills its text fields from the static playerStats values,
 * shows or hides a ribbon for each cleared map, and then asks GameManager to refresh the high
 * score. Each button plays a click through the camera's AudioSource and then opens a GameManager
 * leaderboard by its ID. While the panel is active, it keeps the info and settings buttons hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scoreboard : MonoBehaviour {

    [SerializeField] Text map1ScoreText;
    [SerializeField] Text map2ScoreText;
    [SerializeField] Text map3ScoreText;
    [SerializeField] Text map4ScoreText;
    [SerializeField] Text overallHighscoreText;

    [SerializeField] GameObject infoAndSettingsButtons;

    [SerializeField] GameObject map1ClearRibbon;
    [SerializeField] GameObject map2ClearRibbon;
    [SerializeField] GameObject map3ClearRibbon;
    [SerializeField] GameObject map4ClearRibbon;


    /// <summary>
    /// Taken from the first Camera found in Start, so playSound must not run before Start has
    /// assigned it.
    /// </summary>
    AudioSource audioSource;

    public AudioClip buttonClick;
    
    private void Start() {
        audioSource = FindObjectOfType<Camera>().GetComponent<AudioSource>();
        updateMapScoreTextLOCAL();
        checkForMapCleared();
        FindObjectOfType<GameManager>().updateHighscore();
    }

    private void Update() {

        // Hides the info and settings buttons every frame while this panel is active; closeButton
        // can show them again only because it also deactivates this object, which stops Update
        // from running.
        if (infoAndSettingsButtons.activeSelf) {
            infoAndSettingsButtons.SetActive(false);
        }
    }

    public void closeButton () {
        playSound(buttonClick);
        infoAndSettingsButtons.SetActive(true);
        gameObject.SetActive(false);
    }
    public void highscoreButton() {
        playSound(buttonClick);
        FindObjectOfType<GameManager>().ShowLeaderboard("YOUR_HIGHSCORE_LEADERBOARD_ID");
    }
    public void map1Button() {
        playSound(buttonClick);
        FindObjectOfType<GameManager>().ShowLeaderboard("YOUR_MAP_1_LEADERBOARD_ID");
    }
    public void map2Button() {
        playSound(buttonClick);
        FindObjectOfType<GameManager>().ShowLeaderboard("YOUR_MAP_2_LEADERBOARD_ID");
    }
    public void map3Button() {
        playSound(buttonClick);
        FindObjectOfType<GameManager>().ShowLeaderboard("YOUR_MAP_3_LEADERBOARD_ID");
    }
    public void map4Button() {
        playSound(buttonClick);
        FindObjectOfType<GameManager>().ShowLeaderboard("YOUR_MAP_4_LEADERBOARD_ID");
    }

    private void checkForMapCleared() {
        // Any nonzero entry counts as cleared, and indices 0 to 3 map to ribbons one to four, so
        // mapCleared needs at least four entries.
        if (playerStats.mapCleared[0] == 0) {
            map1ClearRibbon.SetActive(false);
        } else if (playerStats.mapCleared[0] != 0) {
            map1ClearRibbon.SetActive(true);
        }

        if (playerStats.mapCleared[1] == 0) {
            map2ClearRibbon.SetActive(false);
        } else if (playerStats.mapCleared[1] != 0) {
            map2ClearRibbon.SetActive(true);
        }

        if (playerStats.mapCleared[2] == 0) {
            map3ClearRibbon.SetActive(false);
        } else if (playerStats.mapCleared[2] != 0) {
            map3ClearRibbon.SetActive(true);
        }

        if (playerStats.mapCleared[3] == 0) {
            map4ClearRibbon.SetActive(false);
        } else if (playerStats.mapCleared[3] != 0) {
            map4ClearRibbon.SetActive(true);
        }
    }

    void updateMapScoreTextLOCAL() {
        overallHighscoreText.text = playerStats.highScore.ToString();
        // mapScore is read the same way, with indices 0 to 3 for maps one to four.
        map1ScoreText.text = playerStats.mapScore[0].ToString();
        map2ScoreText.text = playerStats.mapScore[1].ToString();
        map3ScoreText.text = playerStats.mapScore[2].ToString();
        map4ScoreText.text = playerStats.mapScore[3].ToString();

    }

    private void playSound(AudioClip clip) {
        // A soundEffect value of 0 means sound is on and plays the clip at half volume; any other
        // value plays nothing.
        if (playerStats.soundEffect == 0) { 
            audioSource.PlayOneShot(clip, 0.5f);
        }
        else { return; }
    }
}
