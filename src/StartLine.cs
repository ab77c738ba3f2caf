/*
 * When a Player-tagged collider enters this trigger, shows a 3, 2, 1 countdown, one number per
 * second, then hides the text and destroys the balok object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartLine : MonoBehaviour
{
    public GameObject balok;
    public Text timerText;

    void Start()
    {
        timerText.gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(StartCountdown());
        }
    }

    IEnumerator StartCountdown()
    {
        timerText.gameObject.SetActive(true);

        // Each step waits one scaled second, about 3 seconds in all; entering again starts another
        // countdown alongside the first.
        for (int i = 3; i > 0; i--)
        {
            timerText.text = i.ToString();
            yield return new WaitForSeconds(1f);
        }

        timerText.gameObject.SetActive(false);
        Destroy(balok);
    }
}
