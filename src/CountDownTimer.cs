using UnityEngine;
using UnityEngine.UI;

public class CountDownTimer : MonoBehaviour
{
    public Text timerText;
    public GameObject failPanel;
    public GameObject startPanel;
    public float startTime = 60f;
    private float currentTime;
    private bool timerRunning = false;

    void Start()
    {
        // The clock stays frozen at startTime until StartTimer is called.
        currentTime = startTime;
        failPanel.SetActive(false);
        
        if (startPanel != null)
        {
            startPanel.SetActive(true);
        }
    }

    void Update()
    {
        if (timerRunning)
        {
            if (currentTime > 0)
            {
                currentTime -= Time.deltaTime;
                // Ceil shows 59.2 seconds as 60, so the display reads 1 until the time actually
                // runs out.
                timerText.text = "Time: " + Mathf.Ceil(currentTime).ToString();
            }
            else if (currentTime <= 0)
            {
                // Fail stops the timer, so this runs once.
                Fail();
            }
        }
    }

    public void StartTimer()
    {
        timerRunning = true;
        if (startPanel != null)
        {
            startPanel.SetActive(false);
        }
    }

    void Fail()
    {
        Debug.Log("Time's up! Stage Failed.");
        timerText.text = "Time: 0";
        failPanel.SetActive(true);
        timerRunning = false;
        // Like the other losses, freezing time ends the stage, so the finish can no longer be reached.
        Time.timeScale = 0;
    }
}
