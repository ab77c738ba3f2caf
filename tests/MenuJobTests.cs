using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuJobTests : SceneTest
{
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
}
