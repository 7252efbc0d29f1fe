/*
 * Shows a map's info card while it is held down. OnPointerDown copies the inspector-set title,
 * difficulty, reward texts, map image and four enemy sprites into the shared infoCanvas and shows
 * it, and OnPointerUp hides it. Nothing is computed; each label gets its MY value as entered.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class infoShowingMap : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] GameObject infoCanvas;

    [SerializeField][Header("-----------------MY VALUES-------------------")] string MYTitleInfo;
    [SerializeField] string MYDifficultyInfo;
    [SerializeField] string MYExpInfo;
    [SerializeField] string MYGoldInfo;
    [SerializeField] string MYPowerPointsInfo;

    [SerializeField] Sprite MYImageInfo;
    [SerializeField] Sprite MYEnemy1Info;
    [SerializeField] Sprite MYEnemy2Info;
    [SerializeField] Sprite MYEnemy3Info;
    [SerializeField] Sprite MYEnemy4Info;

    [SerializeField][Header("-------------------------------------------------")] Text TitleInfo;
    [SerializeField] Text DifficultyInfo;
    [SerializeField] Text ExpInfo;
    [SerializeField] Text GoldInfo;
    [SerializeField] Text PowerPointsInfo;
    [SerializeField] Image ImageInfo;
    [SerializeField] Image Enemy1Info;
    [SerializeField] Image Enemy2Info;
    [SerializeField] Image Enemy3Info;
    [SerializeField] Image Enemy4Info;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The card's labels are refilled on every press before the canvas is shown.
        changeValues();
        infoCanvas.SetActive(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        infoCanvas.SetActive(false);
    }

    void changeValues()
    {
        TitleInfo.text = MYTitleInfo;
        DifficultyInfo.text = MYDifficultyInfo;
        ExpInfo.text = MYExpInfo;
        GoldInfo.text = MYGoldInfo;
        PowerPointsInfo.text = MYPowerPointsInfo;
        ImageInfo.sprite = MYImageInfo;
        Enemy1Info.sprite = MYEnemy1Info;
        Enemy2Info.sprite = MYEnemy2Info;
        Enemy3Info.sprite = MYEnemy3Info;
        Enemy4Info.sprite = MYEnemy4Info;
    }
}
