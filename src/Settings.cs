/*
 * Runs the settings panel: each button flips a static playerStats flag, refreshes its ON/OFF or
 * ONLINE/OFFLINE label, and saves through saveManager. Start fills all three labels from the
 * current values. While the panel is active, Update keeps the info and settings buttons hidden,
 * until closeButton shows them and deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

    [SerializeField] Text easyModeText;
    [SerializeField] Text soundEffectText;
    [SerializeField] Text playServicesText;

    [SerializeField] GameObject infoAndSettingsButtons;

    AudioSource audioSource;

    public AudioClip buttonClick;

    private void Start() {
        // Must be set before any button handler runs, since playButtonClickSound uses it.
        audioSource = FindObjectOfType<Camera>().GetComponent<AudioSource>();

        updateEasyModeText();
        updateSoundEffectText();
        updatePlayServicesText();
    }

    private void Update() {
        // Runs every frame with no check while the panel is active, so the buttons stay hidden
        // until closeButton deactivates this object.
        infoAndSettingsButtons.SetActive(false);
    }

    public void closeButton() {
        playButtonClickSound();
        infoAndSettingsButtons.SetActive(true);
        gameObject.SetActive(false);
    }

    public void easyModeButton() {
        playButtonClickSound();
        // Only 0 and 1 are toggled; any other value is left as it is, and updateEasyModeText then
        // changes nothing.
        if (playerStats.easyMode == 0) {
            playerStats.easyMode = 1;
        }
        else if (playerStats.easyMode == 1) {
            playerStats.easyMode = 0;
        }
        updateEasyModeText();
        FindObjectOfType<saveManager>().saveStats();
    }

    private void updateEasyModeText() {
        if (playerStats.easyMode == 0) {
            easyModeText.text = "OFF";
            easyModeText.color = Color.red;
        }
        else if (playerStats.easyMode == 1) {
            easyModeText.text = "ON";
            easyModeText.color = Color.green;
        }
    }

    public void soundEffectButton() {
        playButtonClickSound();
        // Here 0 means on: turning sound off stops the GameManager's AudioSource, and turning it
        // on starts it again. The click plays before the flip, so it is heard when turning sound
        // off but not when turning it on.
        if (playerStats.soundEffect == 0) {
            playerStats.soundEffect = 1;
            FindObjectOfType<GameManager>().GetComponent<AudioSource>().Stop();
        }
        else if (playerStats.soundEffect == 1) {
            playerStats.soundEffect = 0;
            FindObjectOfType<GameManager>().GetComponent<AudioSource>().Play();
        }
        updateSoundEffectText();
        FindObjectOfType<saveManager>().saveStats();
    }

    private void updateSoundEffectText() {
        // The labels are inverted against the stored value, since 1 means off.
        if (playerStats.soundEffect == 1) {
            soundEffectText.text = "OFF";
            soundEffectText.color = Color.red;
        }
        else if (playerStats.soundEffect == 0) {
            soundEffectText.text = "ON";
            soundEffectText.color = Color.green;
        }
    }

    private void playButtonClickSound() {
        if (playerStats.soundEffect == 0) {
            audioSource.PlayOneShot(buttonClick, 0.5f);
        }
        else { return; }
    }
    
    public void playServicesButton() {
        playButtonClickSound();
        // Signing out clears the flag and refreshes the label here; the sign-in branch changes
        // neither, and saveStats runs in both cases.
        if (playerStats.playServicesLogin == true) {
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            FindObjectOfType<messageBox>().messageShow("LOGGED OFF FROM PLAY SERVICES");
            playerStats.playServicesLogin = false;
            updatePlayServicesText();
        } else if (playerStats.playServicesLogin == false) {
            PlayServices.instance.SignIn();
        }
        FindObjectOfType<saveManager>().saveStats();

    }

    public void updatePlayServicesText () {
        if (playerStats.playServicesLogin == false) {
            playServicesText.text = "OFFLINE";
            playServicesText.color = Color.red;
        }
        else if (playerStats.playServicesLogin == true) {
            playServicesText.text = "ONLINE";
            playServicesText.color = Color.green;
        }
    }
}
