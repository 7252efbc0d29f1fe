/*
 * Shows short messages on one canvas and hides them after a timer: 1 second for messageShow, 10
 * for winMessage and 5 for loseMessage. Each call stops any pending hide first, so only the latest
 * timer closes the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class messageBox : MonoBehaviour
{
    [SerializeField] Text messageText;
    [SerializeField] GameObject canvasMessage;
    [SerializeField] GameObject yesOrNoButtons;

    int decision;
    bool dec;

    public void messageShow(string msg)
    {
        yesOrNoButtons.SetActive(false);
        StopAllCoroutines();
        if(canvasMessage.activeSelf)
        {
            // A box that is already visible is switched off and on again so it is re-enabled for
            // the new text.
            canvasMessage.SetActive(false);
            canvasMessage.SetActive(true);
            messageText.text = msg;
        }
        else
        {
            canvasMessage.SetActive(true);
            messageText.text = msg;
        }
        StartCoroutine(showTime());
    }

    IEnumerator showTime()
    {
        yield return new WaitForSeconds(1f);
        canvasMessage.SetActive(false);
    }
    IEnumerator winShowTime()
    {
        yield return new WaitForSeconds(10f);
        canvasMessage.SetActive(false);
    }

    IEnumerator loseShowTime()
    {
        yield return new WaitForSeconds(5f);
        canvasMessage.SetActive(false);

    }
    /// <summary>
    /// Like messageShow, these stop a pending hide so an earlier timer can't close them sooner.
    /// </summary>
    public void winMessage()
    {
        yesOrNoButtons.SetActive(false);
        StopAllCoroutines();
        canvasMessage.SetActive(true);
        messageText.text = "GRATULACJE WYGRYWASZ GRE !!!!";
        StartCoroutine(winShowTime());
    }

    public void loseMessage()
    {
        yesOrNoButtons.SetActive(false);
        StopAllCoroutines();
        canvasMessage.SetActive(true);
        messageText.text = "YOU ARE DEAD";
        StartCoroutine(loseShowTime());

    }

    /// <summary>
    /// yesButton and noButton set decision to 1 or 2, and any non-zero value ends the wait in
    /// waitForDecision.
    /// </summary>
    public void yesButton()
    {
        decision = 1;
    }
    public void noButton()
    {
        decision = 2;
    }

    IEnumerator waitForDecision()
    {
        yield return new WaitUntil(() => decision != 0);

    }


}
