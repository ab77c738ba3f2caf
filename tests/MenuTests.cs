/*
 * Tests the menu-side scripts in scenes built in code with the SceneTest helpers, checking UI
 * text, panels, PlayerPrefs, the active scene and Time.timeScale. Music builds an AudioManager the
 * way a scene holds one, with its source assigned before the object is active. Unlocks resets the
 * engine itself inside a local function to compare several saved states within one test.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static AudioManager Music()
    {
        GameObject gameObject = new GameObject("AudioManager");
        // In Unity a component's Awake waits until its object is active, so the object stays
        // inactive until bgmAudioSource has been assigned.
        gameObject.SetActive(false);
        AudioManager manager = gameObject.AddComponent<AudioManager>();
        manager.bgmAudioSource = gameObject.AddComponent<AudioSource>();
        gameObject.SetActive(true);
        return manager;
    }

    [Fact]
    public void BackgroundMusic()
    {
        // Of the two managers, the first must stay as Instance and survive loading Menu, and the
        // second must be destroyed.
        AudioManager first = Music();
        AudioManager copy = Music();
        SceneManager.LoadScene("Menu");
        Engine.RunFrame(0.1f);

        Assert.True(first != null);
        Assert.True(copy == null);
        Assert.Same(first, AudioManager.Instance);
        Assert.True(first.bgmAudioSource.isPlaying);
        // A destroyed component still holds its C# fields, so the copy's source can be read; it
        // must not be playing.
        Assert.False(copy.bgmAudioSource.isPlaying);
        first.SetBGMVolume(0.3f);
        Assert.Equal(0.3f, first.bgmAudioSource.volume);
    }

    [Fact]
    public void VolumeSetting()
    {
        // The volume is set before the slider exists. After one frame the slider must show 0.4,
        // and moving it to 0.7 must reach the audio source at once through the stub's
        // onValueChanged.
        AudioManager music = Music();
        music.SetBGMVolume(0.4f);
        VolumeSlider volume = Add<VolumeSlider>("VolumeSlider");
        Fill(volume);
        Engine.RunFrame(0.1f);

        Assert.Equal(0.4f, volume.bgmSlider.value);
        volume.bgmSlider.value = 0.7f;
        Assert.Equal(0.7f, music.bgmAudioSource.volume);
    }

    /// <summary>
    /// Each row gives a minigame, the PlayerPrefs key it saves, the value saved and its message;
    /// the Speed game saves 2, the others 1.
    /// </summary>
    [Theory]
    [InlineData(typeof(ButtonPressMinigame), "Power", 1, "Power Increase!")]
    [InlineData(typeof(ButtonPressMinigame2), "Speed", 2, "Speed increase!")]
    [InlineData(typeof(ButtonPressMinigame3), "Health", 1, "Health Increase!")]
    public void StatMinigames(Type minigameType, string stat, int saved, string message)
    {
        Add<PlayerStats>("PlayerStats");
        dynamic minigame = Body("Minigame", 0, script: minigameType);
        Fill(minigame);
        minigame.stats = PlayerStats.Instance;
        Engine.RunFrame(0.1f);
        Button press = minigame.pressButton;

        // The first press only counts, and the -1 default shows the key is not yet stored. The
        // second press shows the message and saves the stat, and the third starts counting again
        // at 1.
        press.onClick.Invoke();
        Assert.Equal("Press count: 1", minigame.feedbackText.text);
        Assert.Equal(-1, PlayerPrefs.GetInt(stat, -1));
        press.onClick.Invoke();
        Assert.Equal(message, minigame.feedbackText.text);
        Assert.Equal(saved, PlayerPrefs.GetInt(stat, -1));
        press.onClick.Invoke();
        Assert.Equal("Press count: 1", minigame.feedbackText.text);

        minigame.deactivateButton.onClick.Invoke();
        Assert.False(minigame.panel.activeSelf);
    }

    [Fact]
    public void OpeningAMinigame()
    {
        // Fill creates minigame1 active, so it is turned off by hand. At x = 2.5 the player spans
        // 2 to 3 and overlaps the table's 2.5 to 3.5, which must show minigame1.
        InteractiveObject table = Body("Table", 3, script: typeof(InteractiveObject));
        Fill(table);
        table.minigame1.SetActive(false);
        GameObject player = Body("Player", 0, tag: "Player");
        Engine.RunFrame(0.1f);
        Assert.False(table.minigame1.activeSelf);

        player.transform.position = new Vector3(2.5f, 0, 0);
        Engine.RunFrame(0.1f);
        Assert.True(table.minigame1.activeSelf);
    }

    [Fact]
    public void Unlocks()
    {
        // Resets the engine, stores the given completion flags and adds a fresh controller, then
        // reports which of the six objects are active after one frame.
        bool[] Shown(params string[] completed)
        {
            Engine.Reset();
            foreach (string key in completed)
            {
                PlayerPrefs.SetInt(key, 1);
            }
            MinigameAccessController access = Add<MinigameAccessController>("Access");
            Fill(access);
            Engine.RunFrame(0.1f);
            return new[] { access.buttonPressMinigame2.activeSelf, access.buttonPressMinigame3.activeSelf, access.level2.activeSelf,
                access.level3.activeSelf, access.level4.activeSelf, access.level5.activeSelf };
        }

        Assert.Equal(new[] { true, true, true, true, true, true }, Shown("Scene1Completed", "Scene2Completed", "Scene3Completed", "Scene4Completed"));
        Assert.Equal(new[] { true, false, true, false, false, false }, Shown("Scene1Completed"));
        // Fill creates these objects active, so a false entry means the controller turned that
        // object off. With only Scene1Completed, just the second minigame and level 2 show.
        Assert.Equal(new[] { false, false, false, false, false, false }, Shown());
    }

    [Fact]
    public void StoredPlayerStats()
    {
        // The stats are stored before PlayerStats is added, and after one frame the texts must
        // show them.
        PlayerPrefs.SetInt("Power", 2);
        PlayerPrefs.SetInt("Speed", 3);
        PlayerPrefs.SetInt("Health", 4);
        PlayerStats stats = Add<PlayerStats>("PlayerStats");
        Fill(stats);
        GameObject player = new GameObject("Player") { tag = "Player" };
        Engine.RunFrame(0.1f);
        Assert.Equal("Power: 2", stats.powerText.text);
        Assert.Equal("Speed: 3", stats.speedText.text);
        Assert.Equal("Health: 4", stats.healthText.text);
        Assert.Equal("Total Points: 0", stats.totalPointsText.text);

        // Save writes the field's 7, and each Add call must save at once: power 8, speed 4, health
        // 5, points 5. Add must also refresh the power text.
        stats.power = 7;
        stats.saveButton.onClick.Invoke();
        Assert.Equal(7, PlayerPrefs.GetInt("Power", 0));
        stats.AddPower(1);
        stats.AddSpeed(1);
        stats.AddHealth(1);
        stats.AddPoints(5);
        Assert.Equal(new[] { 8, 4, 5, 5 }, new[] { PlayerPrefs.GetInt("Power", 0), PlayerPrefs.GetInt("Speed", 0),
            PlayerPrefs.GetInt("Health", 0), PlayerPrefs.GetInt("TotalPoints", 0) });
        Assert.Equal("Power: 8", stats.powerText.text);

        // The Player-tagged object is not linked to the stats, so it is found by tag. It must rise
        // 4 units in the one moving second, matching the speed of 4 after AddSpeed.
        stats.MoveUp();
        Run(1);
        stats.StopMovement();
        Run(1);
        Assert.Equal(4, player.transform.position.y, 3);
    }

    [Fact]
    public void PauseMenuAndLevelSelect()
    {
        MenuController menu = Add<MenuController>("Menu");
        Fill(menu);
        Engine.RunFrame(0.1f);
        // ToggleMenu must show the panel and also set timeScale back to 1 from 0.
        Assert.False(menu.menuPanel.activeSelf);
        Time.timeScale = 0;
        menu.ToggleMenu();
        Assert.True(menu.menuPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        menu.ToggleMenu();
        Assert.False(menu.menuPanel.activeSelf);

        // RestartScene is expected to load 5 because the call before it left scene 5 active, and
        // every call must put timeScale back to 1.
        Action[] buttons = { menu.SceneStart, menu.SceneMenu, menu.Scene1, menu.Scene2, menu.Scene3, menu.Scene4, menu.Scene5, menu.RestartScene };
        string[] scenes = { "Start", "Menu", "1", "2", "3", "4", "5", "5" };
        for (int i = 0; i < buttons.Length; i++)
        {
            Time.timeScale = 0;
            buttons[i]();
            Assert.Equal(scenes[i], SceneManager.GetActiveScene().name);
            Assert.Equal(1, Time.timeScale);
        }
        // After the scene loads, a frame runs and the menu object must be gone.
        Engine.RunFrame(0.1f);
        Assert.True(menu == null);
    }

    [Fact]
    public void TitleScreen()
    {
        SceneSwitcher title = Add<SceneSwitcher>("SceneSwitcher");
        Time.timeScale = 0;
        // LoadScene must switch scenes and restore timeScale.
        title.LoadScene("Start");
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);

        PlayerPrefs.SetInt("Scene1Completed", 1);
        Time.timeScale = 0;
        // NewGame must clear Scene1Completed, load the scene named menu and restore timeScale.
        title.NewGame();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("Scene1Completed", 0));
        Assert.Equal(1, Time.timeScale);

        bool quit = false;
        Action onQuit = () => quit = true;
        // The quitting handler is removed right after ExitApp, so it does not outlive this test.
        Application.quitting += onQuit;
        title.ExitApp();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void SplashScreen()
    {
        SplashScreenController splash = Add<SplashScreenController>("Splash");
        splash.splashDuration = 2;
        splash.nextSceneName = "Start";
        // 1.5 s into a 2 s splash the scene is unchanged, and by 2.5 s Start must be loaded.
        Run(1.5f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Run(1);
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Tutorial()
    {
        TutorialPanelManager tutorial = Add<TutorialPanelManager>("TutorialPanel");
        Fill(tutorial);
        // Fill creates the second image and text active, so they are hidden by hand. The first
        // click must swap pairs, and the second must hide the whole panel.
        tutorial.image2.gameObject.SetActive(false);
        tutorial.text2.gameObject.SetActive(false);
        Engine.RunFrame(0.1f);

        tutorial.nextButton.onClick.Invoke();
        Assert.False(tutorial.image1.gameObject.activeSelf || tutorial.text1.gameObject.activeSelf);
        Assert.True(tutorial.image2.gameObject.activeSelf && tutorial.text2.gameObject.activeSelf);
        Assert.True(tutorial.gameObject.activeSelf);
        tutorial.nextButton.onClick.Invoke();
        Assert.False(tutorial.gameObject.activeSelf);
    }

    [Fact]
    public void ShowAndHide()
    {
        UIController controller = Add<UIController>("UIController");
        Fill(controller);
        // Fill leaves uiElement active, so the first toggle hides it and the second shows it;
        // DeactivateUI then hides it.
        controller.ToggleUI();
        Assert.False(controller.uiElement.activeSelf);
        controller.ToggleUI();
        Assert.True(controller.uiElement.activeSelf);
        controller.DeactivateUI();
        Assert.False(controller.uiElement.activeSelf);
    }
}
