/*
 * Lobby screen that shows the selected missile type's icon and price and the current vehicle's
 * sprite, and switches to the menu or the arena scene. In Start, checkMissiles must run before the
 * price label is written.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MultiplayerLobby : MonoBehaviour
{
    [SerializeField]
    private Text missilePriceText;

    [SerializeField]
    private Image missileIcon;
    [SerializeField]
    private Sprite[] missileIconImage;

    [SerializeField]
    private Image vehicleNumberImage;

    private int missilePrice;

    void Start()
    {
        checkMissiles();

        missilePriceText.text = missilePrice.ToString();
        vehicleNumberImage.sprite = FindObjectOfType<GameManager>().playerVehicleSprite[playerStats.vehicleNumber];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void backButton()
    {
        SceneManager.LoadScene("menu");
    }

    public void playButton()
    {
        SceneManager.LoadScene("multiplayerArena");
    }

    /// <summary>
    /// Prices are 20, 50 and 100 for types 0, 1 and 2; any other type leaves the price at 0 and the
    /// icon unchanged.
    /// </summary>
    void checkMissiles()
    {
        if (playerStats.missileTypeSelected == 0)
        {
            missilePrice = 20;
            missileIcon.sprite = missileIconImage[0];
        }
        else if (playerStats.missileTypeSelected == 1)
        {
            missilePrice = 50;
            missileIcon.sprite = missileIconImage[1];
        }
        else if (playerStats.missileTypeSelected == 2)
        {
            missilePrice = 100;
            missileIcon.sprite = missileIconImage[2];
        }
    }
}
