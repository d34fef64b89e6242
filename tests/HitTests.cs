/*
 * Drives runs into coins and mines by sending text commands to the scene, advancing game time with
 * scene.Wait and reading screens with scene.Screen. The tests check the coin counters and their
 * saved total, the death sequence that pauses the game on the second-chance panel, the revive at
 * the saved spot, the ways a run ends, when a high score is saved and posted, and the stored count
 * that spaces interstitial ads.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HitTests : GameTest
{
    GameObject Ball => scene.Ball;
    /// <summary>
    /// Counts only objects active in the hierarchy, so a coin gone after a hit no longer counts.
    /// </summary>
    int Active(string tag) => EngineHost.Objects().Count(o => o.tag == tag && o.activeInHierarchy);

    [Fact]
    public void CoinsAreCountedOnEveryTextSavedAndGone()
    {
        Play();
        int coins = Active("Coin");
        Run("hit Coin", "hit Coin");
        Assert.Equal(coins - 2, Active("Coin"));
        // A first launch grants 5000 coins, so two hits give 5002.
        Assert.Equal(5002, PlayerPrefs.GetInt("CoinCount"));
        Assert.Equal(new[] { "x 5002", "Coins: 5002", "Coins: 5002" }, new[] { GM.coinCounterText.text, GM.coinCounterTextShop.text, GM.coinCounterTextGameOver.text });
        Assert.True(scene.coinAudio.isPlaying);
        // A coin still in play is picked and should have turned about y after half a second.
        GameObject coin = EngineHost.Objects().First(o => o.tag == "Coin" && o.activeInHierarchy);
        scene.Wait(0.5f);
        Assert.True(coin.transform.eulerAngles.y > 0);
    }

    [Fact]
    public void AMineHidesTheBallAndShowsTheSecondChancePanelASecondLater()
    {
        Play();
        scene.Wait(2);
        Run("hit Mine");
        Assert.Contains("ad shown: ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("inter"));
        Assert.False(Ball.GetComponent<MeshRenderer>().enabled);
        Assert.True(scene.hitParticle.activeSelf && scene.hitParticle.GetComponent<ParticleSystem>().isPlaying);
        // The hit mine is the one whose CoinRotator has canMove set; Single fails unless exactly
        // one has it.
        Transform mine = EngineHost.Objects().Single(o => o.GetComponent<CoinRotator>()?.canMove == true).transform;
        Vector3 at = mine.position, turned = mine.eulerAngles;
        // At 0.9 s the mine has moved on along z and turned about x while the panel is still
        // hidden; by 1.1 s the panel shows and timeScale 0 pauses the game.
        scene.Wait(0.9f);
        Assert.True(mine.position.z > at.z && mine.eulerAngles.x != turned.x);
        Assert.False(scene.gameController.secondChance.activeSelf);
        scene.Wait(0.2f);
        Assert.StartsWith("screens: SecondChance,", scene.Screen());
        Assert.Equal(0, Time.timeScale);
        // Match gives an empty Value when the text is absent, so this checks that a hit while dead
        // is answered with the ball's collider being off.
        Assert.Equal("ball's collider is off", Regex.Match(Run("hit Mine"), "ball's collider is off").Value);
    }

    [Fact]
    public void TheSecondChanceRevivesTheBallAtTheSavedSpotAndKeepsTheScore()
    {
        Play();
        scene.Wait(5);
        Run("hit Mine");
        scene.Wait(1.1f);
        int score = GM.score;
        Vector3 spot = scene.cameraMovement.playerPosition;
        Run("click GameController secondChanceButtonPressed");
        Assert.Contains("ad shown: ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID", output.ToString());
        Assert.False(GameController.canUseSecondChance);
        Assert.True(Ball.GetComponent<MeshRenderer>().enabled);
        // x is restored exactly, while z may run up to 0.1 past the spot before the check.
        Assert.Equal(spot.x, Ball.transform.position.x);
        Assert.InRange(Ball.transform.position.z, spot.z, spot.z + 0.1f);
        Assert.StartsWith("screens: ClickHere,", scene.Screen());
        Assert.Equal(score, GM.score);
        scene.Wait(1.5f);
        Assert.Equal(1, Time.timeScale);
        Run("click ClickHere ClickHere");
        Assert.StartsWith("screens: CharacterSelect, GameplayScreen,", scene.Screen());
        Assert.Equal(score + 1, GM.score);
        float z = Ball.transform.position.z;
        scene.Wait(1);
        // At the 2.6 speed seen in PlayTests, one second covers more than 2 units.
        Assert.True(Ball.transform.position.z > z + 2);
    }

    [Fact]
    public void TheSecondMineHitAFallOffTheRoadAndBackToHomeScreenEndTheRun()
    {
        Play();
        scene.Wait(3);
        Run("hit Mine");
        scene.Wait(1.1f);
        Run("click GameController secondChanceButtonPressed", "click ClickHere ClickHere");
        scene.Wait(2);
        // Copied now; after the run ends each of these roads compares equal to null.
        var roads = scene.roads.visibleRoads.ToList();
        int best = GM.highScore;
        Run("hit Mine");
        scene.Wait(1.1f);
        Assert.StartsWith("screens: HomeScreen,", scene.Screen());
        Assert.Contains("High score: " + best, scene.Screen());
        // After the run ends the score is -1 while the text reads Score:0, which fits one point a
        // second in play: 0 at 1.9 s, 2 at 3 s, 3 at 4 s.
        Assert.Equal(-1, GM.score);
        Assert.Equal("Score:0", GM.scoreText.text);
        Assert.All(roads, r => Assert.True(r == null));
        Assert.Equal(2.6f, Ball.GetComponent<TouchMovement>().speed);
        Assert.True(scene.homeParticle.activeSelf && scene.homeParticle.transform.GetChild(0).gameObject.activeSelf);

        // Ending from the panel with backToHomeScreen also returns home, and time runs again
        // within 1.5 s.
        Play();
        Run("hit Mine");
        scene.Wait(1.1f);
        Run("click GameController backToHomeScreen");
        scene.Wait(1.5f);
        Assert.StartsWith("screens: HomeScreen,", scene.Screen());
        Assert.Equal(1, Time.timeScale);

        Play();
        Run("hit Mine");
        scene.Wait(1.1f);
        Run("click GameController secondChanceButtonPressed", "click ClickHere ClickHere");
        // One rewarded load at launch plus one after each of the two revives in this test gives 3.
        Assert.Equal(3, Regex.Matches(output.ToString(), "ad loaded: rewarded video").Count);
        GameObject road = EngineHost.Objects().First(o => o.tag == "Road" && o.activeInHierarchy);
        // A stay and then an exit on a road leave the revived run going for at least 0.5 s; a
        // second exit ends it within 0.05 s, and the home screen stays.
        Ball.SendMessage("OnCollisionStay", new Collision(road));
        Ball.SendMessage("OnCollisionExit", new Collision(road));
        scene.Wait(0.5f);
        Assert.StartsWith("screens: CharacterSelect, GameplayScreen,", scene.Screen());
        Ball.SendMessage("OnCollisionExit", new Collision(road));
        scene.Wait(0.05f);
        Assert.StartsWith("screens: HomeScreen,", scene.Screen());
        scene.Wait(1.5f);
        Assert.StartsWith("screens: HomeScreen,", scene.Screen());
    }

    [Fact]
    public void TheHighScoreIsSavedAndPostedOnlyAboveTheBestAndKeptForTheNextLaunch()
    {
        // Set before relaunching because the high score is read at launch into fbScore.
        PlayerPrefs.SetInt("HighScore", 3);
        scene = Scene.Launch();
        Assert.Equal("3", scene.fbScore.text);
        scene.fbScore.text = "";
        Play();
        // At 4 s the score of 3 only equals the best, so nothing is saved or posted; at 6 s it is
        // 5, above the best, and both PlayerPrefs and fbScore take it.
        scene.Wait(4);
        Assert.Equal(3, GM.score);
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("", scene.fbScore.text);
        scene.Wait(2);
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("5", scene.fbScore.text);
        Assert.Equal("High score: 5", GM.highScoreTextGameOver.text);
        scene = Scene.Launch();
        Assert.Contains("High score: 5", scene.Screen());
    }

    [Fact]
    public void AnInterstitialShowsOnEveryThirdCallWithTheCountKeptInPlayerPrefs()
    {
        int Shown() => Regex.Matches(output.ToString(), "ad shown").Count;
        AdManager.instance.InterstitialShow();
        AdManager.instance.InterstitialShow();
        AdManager.instance.InterstitialShow();
        Assert.Equal(1, Shown());
        Assert.Equal(0, PlayerPrefs.GetInt("inter"));
        AdManager.instance.InterstitialShow();
        Assert.Equal(1, Shown());
        PlayerPrefs.SetInt("inter", 2);
        // The stored count is read again at relaunch, so with 2 saved, the first call after it
        // shows nothing and the second shows the next ad.
        scene = Scene.Launch();
        AdManager.instance.InterstitialShow();
        Assert.Equal(1, Shown());
        AdManager.instance.InterstitialShow();
        Assert.Equal(2, Shown());
    }
}
