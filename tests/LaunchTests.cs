/*
 * A first launch shows a high score of 0 and stores 5000 coins; a relaunch reads changed coins and
 * high score back from PlayerPrefs into the home texts and GameManagerData.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchGrantsCoinsAndALaterLaunchReadsThemBack()
    {
        Assert.Contains("screens: HomeScreen", scene.Screen());
        Assert.Contains("texts: High score: 0 | x 5000", scene.Screen());
        Assert.Equal(5000, PlayerPrefs.GetInt("CoinCount"));

        PlayerPrefs.SetInt("CoinCount", 1234);
        PlayerPrefs.SetInt("HighScore", 77);
        scene = Scene.Launch();
        Assert.Contains("texts: High score: 77 | x 1234", scene.Screen());
        Assert.Equal(77, GameManagerData.GM.highScore);
    }
}
