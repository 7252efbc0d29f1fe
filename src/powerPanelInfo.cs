/*
 * Shows the assigned power panel while a pointer is held down on this UI element, and hides it on
 * release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class powerPanelInfo : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    [SerializeField] GameObject powerPanel;

    public void OnPointerDown(PointerEventData eventData)
    {
        powerPanel.SetActive(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        powerPanel.SetActive(false);
    }
}
