/*
 * Every cross-reference between the objects is assigned by hand after AddComponent, and
 * AddComponent sends Awake at once on an active object, so the scripts first see those fields in
 * Start, which the first Engine.RunFrame sends. The frame loop prints each new countdown text. It
 * stops after 600 frames of 0.1 s or as soon as a panel is active. The lose panel is shared by
 * FinishLine and SceneHealthManager.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for level 1: builds the scene's objects with their fields set, holds D and runs frames
/// until the race ends. The scripts decide the outcome.
/// </summary>
public static class Program
{
    const float FrameLength = 0.1f;
    const int FrameLimit = 600;

    public static void Main()
    {
        // Loading first marks any unkept object left from before for removal at the end of the
        // first frame, and GetActiveScene reports "1" from here on.
        SceneManager.LoadScene("1");

        GameObject player = Body("Player", "Player", new Vector3(0, 0, 0), new Vector2(1, 1));
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<PlayerMovement>();
        SceneHealthManager sceneHealth = player.AddComponent<SceneHealthManager>();

        GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        // This is set after AddComponent, so CameraFollow's Awake still saw the default; Start and
        // Update see 5.
        mainCamera.AddComponent<CameraFollow>().cameraSpeed = 5;

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        HealthBarUI healthBar = canvas.AddComponent<HealthBarUI>();
        healthBar.healthBarSlider = new GameObject("HealthBar").AddComponent<Slider>();
        healthBar.playerTransform = player.transform;
        healthBar.offset = new Vector3(0, 1, 0);
        sceneHealth.healthBarUI = healthBar;

        // Its box spans x 2.75 to 3.25, so the player's box, 1 unit wide, first overlaps it once
        // the player is past x = 2.25. Balok's box starts at 3.25, and under the strict overlap
        // test the two boxes only touch.
        StartLine startLine = Body("StartLine", "Untagged", new Vector3(3, 0, 0), new Vector2(0.5f, 10)).AddComponent<StartLine>();
        startLine.timerText = new GameObject("CountdownText").AddComponent<Text>();
        startLine.balok = Body("Balok", "Untagged", new Vector3(3.5f, 0, 0), new Vector2(0.5f, 10));

        Body("Enemy", "enemy", new Vector3(-2, 1.5f, 0), new Vector2(1, 1)).AddComponent<EnemyMovement>();

        // Spanning x 39.5 to 40.5, it overlaps the player's box once the player is past x = 39.
        FinishLine finishLine = Body("FinishLine", "Untagged", new Vector3(40, 0, 0), new Vector2(1, 10)).AddComponent<FinishLine>();
        finishLine.player = player;
        // Both panels start active, as every new GameObject does, and the loop stops after any
        // frame that ends with one active. The run therefore goes on only if a Start or later
        // message deactivates them.
        finishLine.winPanel = new GameObject("WinPanel");
        finishLine.losePanel = new GameObject("LosePanel");
        sceneHealth.losePanel = finishLine.losePanel;

        Input.SetKey(KeyCode.D, true);
        string shown = "";
        int frame = 0;
        do
        {
            Engine.RunFrame(FrameLength);
            frame++;
            string countdown = startLine.timerText.gameObject.activeSelf ? startLine.timerText.text : "";
            if (countdown != shown && countdown != "")
            {
                Console.WriteLine("Start line: " + countdown);
            }
            shown = countdown;
        }
        while (frame < FrameLimit && !finishLine.winPanel.activeSelf && !finishLine.losePanel.activeSelf);

        // Elapsed time counts frames at 0.1 s each, not game time scaled by Time.timeScale, so 600
        // frames print 60.0.
        Console.WriteLine("After " + (frame * FrameLength).ToString("F1") + " s the player is at x = " + player.transform.position.x.ToString("F1")
            + (animator.GetBool("IsRunningRight") ? ", running right" : ""));
        if (finishLine.winPanel.activeSelf)
        {
            Console.WriteLine("The win panel shows.");
        }
        else if (finishLine.losePanel.activeSelf)
        {
            Console.WriteLine("The lose panel shows.");
        }
        else
        {
            Console.WriteLine("No panel shows.");
        }
        Console.WriteLine("Scene1Completed: " + PlayerPrefs.GetInt("Scene1Completed", 0));
    }

    static GameObject Body(string name, string tag, Vector3 position, Vector2 size)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = position;
        gameObject.AddComponent<BoxCollider2D>().size = size;
        return gameObject;
    }
}
