/*
 * Counts presses of one button and, on reaching targetPressCount, grants one speed point through
 * stats and resets the count so the reward can be earned again; an optional second button hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPressMinigame2 : MonoBehaviour
{
    public Button pressButton;
    public Text feedbackText;
    public GameObject panel;
    public Button deactivateButton;
    private int pressCount = 0;
    [SerializeField] private int targetPressCount = 2;
    public PlayerStats stats;

    void Start()
    {
        pressButton.onClick.AddListener(OnButtonPress);
        feedbackText.text = "Press the button 2 times!";

        if (deactivateButton != null)
        {
            deactivateButton.onClick.AddListener(DeactivatePanel);
        }
    }

    void OnButtonPress()
    {
        pressCount++;
        feedbackText.text = "Press count: " + pressCount;

        // With the default target of 2, the second press wins and EndMinigame sets the count back
        // to 0, so the next round needs two more presses.
        if (pressCount >= targetPressCount)
        {
            EndMinigame(true);
        }
    }

    void DeactivatePanel()
    {
        if (panel != null)
        {
            panel.SetActive(false);
        }
    }

    void EndMinigame(bool isWin)
    {
        if (isWin)
        {
            feedbackText.text = "Speed increase!";
            stats.AddSpeed(1);
            pressCount = 0;
        }
        else
        {
            feedbackText.text = "Try again!";
        }
    }
}
