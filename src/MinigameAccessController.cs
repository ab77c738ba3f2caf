using UnityEngine;

public class MinigameAccessController : MonoBehaviour
{
    public GameObject buttonPressMinigame2;  // First button
    public GameObject buttonPressMinigame3;  // Second button
    public GameObject level2;
    public GameObject level3;
    public GameObject level4;
    public GameObject level5;

    void Start()
    {
        // Check the player's progress
        bool scene1Completed = PlayerPrefs.GetInt("Scene1Completed", 0) == 1;
        // A missing key counts as not completed through the default of 0.
        bool scene2Completed = PlayerPrefs.GetInt("Scene2Completed", 0) == 1;
        bool scene3Completed = PlayerPrefs.GetInt("Scene3Completed", 0) == 1;
        bool scene4Completed = PlayerPrefs.GetInt("Scene4Completed", 0) == 1;

        // Handle the first button (buttonPressMinigame2 and level2)
        buttonPressMinigame2.SetActive(scene1Completed);
        // Each unlock depends only on the level directly before it, not on the whole chain.
        level2.SetActive(scene1Completed);

        // Handle the second button (buttonPressMinigame3 and level3)
        buttonPressMinigame3.SetActive(scene2Completed);
        level3.SetActive(scene2Completed);
        // Levels 4 and 5 have no minigame attached to their unlocks.
        level4.SetActive(scene3Completed);
        level5.SetActive(scene4Completed);
    }
}
