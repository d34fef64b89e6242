/*
 * Checks the game's outside services by the lines they print and the flags and panels they set: ad
 * requests at launch, the remove-ads purchase whose result Store.answersPaid decides, leaderboard
 * sign-in and the reported score, the Friends and Facebook panels, the music and sound toggles,
 * the joystick's bounded output, and the random choice of road pieces with its neighbour rules.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Each line is matched as a substring of the captured output, so a change to the printed
    /// wording breaks these checks.
    /// </summary>
    const string Banner = "ad loaded: banner ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID",
        Interstitial = "ad loaded: interstitial ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID",
        Video = "ad loaded: interstitial ca-app-pub-XXXXXXXXXXXXXXXX/VIDEO_INTERSTITIAL_AD_UNIT_ID",
        Rewarded = "ad loaded: rewarded video ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID";

    [Fact]
    public void LaunchRequestsEveryAd()
    {
        Assert.All(new[] { Banner, Interstitial, Video, Rewarded }, ad => Assert.Contains(ad, output.ToString()));
    }

    [Fact]
    public void TheUnpaidRemoveAdsPurchaseChangesNothing()
    {
        // With answersPaid false the purchase fails, so nothing is stored and ads stay on.
        Run("click GameController ToggleAds");
        Assert.Equal(0, PlayerPrefs.GetInt("removeAds"));
        Assert.False(scene.adsSlash.activeSelf);
        Assert.False(AdManager.instance.removeAds);
    }

    [Fact]
    public void APaidRemoveAdsPurchaseStopsBannerAndInterstitialFromTheNextLaunch()
    {
        Store.answersPaid = true;
        Run("click GameController ToggleAds");
        Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
        Assert.True(scene.adsSlash.activeSelf);
        Assert.True(AdManager.instance.removeAds);
        Store.answersPaid = false;
        // Clearing the builder drops the first launch's lines, so the checks below see only what
        // the relaunch prints.
        output.GetStringBuilder().Clear();
        scene = Scene.Launch();
        // The stored removeAds flag stops the banner and the plain interstitial, yet the video
        // interstitial and the rewarded video are still requested.
        Assert.DoesNotContain(Banner, output.ToString());
        Assert.DoesNotContain(Interstitial, output.ToString());
        Assert.Contains(Video, output.ToString());
        Assert.Contains(Rewarded, output.ToString());
        AdManager.instance.InterstitialShow();
        Assert.DoesNotContain("ad shown", output.ToString());
    }

    [Fact]
    public void TheLeaderboardSignsInAndShowsTheHighScoreOnlyOnceThereIsOne()
    {
        // Before any run there is no score to show, yet the call still signs the local user in.
        Run("click Facebook getScores");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: no scores", output.ToString());
        Assert.True(Social.localUser.authenticated);
        Play();
        // Three seconds of play give a score of 2, which becomes the high score and is what the
        // board then shows.
        scene.Wait(3);
        Run("click Facebook getScores");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: local player 2", output.ToString());
    }

    [Fact]
    public void FriendsAndFacebookPanelsOpenAndClose()
    {
        Run("click Friends DisplayFriendsScores");
        Assert.True(scene.leaderboard.activeSelf);
        // PostScoreToLeaderboard opens the Facebook screen after the leaderboard has been hidden.
        Run("click Friends HideLeaderBoardBttn", "click Friends PostScoreToLeaderboard");
        Assert.False(scene.leaderboard.activeSelf);
        Assert.True(scene.facebookScreen.activeSelf);
        Run("click Friends HideFacebookScreen");
        Assert.False(scene.facebookScreen.activeSelf);
    }

    [Fact]
    public void MusicAndSoundToggle()
    {
        AudioSource music = scene.music.GetComponent<AudioSource>();
        // ToggleMusic flips the music's mute; ToggleSound shows the sound slash on one press and
        // hides it on the next.
        Run("click Music ToggleMusic");
        Assert.True(music.mute);
        Run("click Music ToggleMusic", "click GameController ToggleSound");
        Assert.False(music.mute);
        Assert.True(scene.soundSlash.activeSelf);
        Run("click GameController ToggleSound");
        Assert.False(scene.soundSlash.activeSelf);
    }

    [Fact]
    public void TheJoystickStaysInTheUnitCircleWhileHeld()
    {
        // Both outputs have a length of about 1 (0.93² + 0.37² ≈ 1.00, 0.55² + 0.84² ≈ 1.01), so
        // these points give a full-length output and not a longer one; release sets both axes back
        // to 0.
        Assert.Contains("horizontal 0.93, vertical 0.37", Run("joystick 450 250"));
        Assert.Contains("horizontal -0.55, vertical 0.84", Run("joystick 0 550"));
        Assert.Contains("horizontal 0.00, vertical 0.00", Run("release"));
    }

    [Fact]
    public void RoadPiecesFollowTheirNeighbourRules()
    {
        var roads = scene.roads;
        // Next moves the last road to x lastX, queues its draws for Random.Range and adds one road
        // after it.
        void Next(float lastX, params int[] draws)
        {
            roads.visibleRoads.Last().transform.localPosition = new Vector3(lastX, 0, roads.visibleRoads.Last().transform.localPosition.z);
            foreach (int d in draws) UnityEngine.Random.scripted.Enqueue(d);
            roads.addRoad(roads.visibleRoads.Count);
        }
        // Without queued draws the picks are random; the first 7 roads come from launch, so
        // Skip(7) and Skip(47) keep only the 40 added by each loop: after a road at x 2 every
        // piece is in 2 to 9, after one at -2 in 0 to 6.
        for (int i = 0; i < 40; i++) Next(2);
        Assert.All(roads.roadIndices.Skip(7), idx => Assert.InRange(idx, 2, 9));
        for (int i = 0; i < 40; i++) Next(-2);
        Assert.All(roads.roadIndices.Skip(47), idx => Assert.InRange(idx, 0, 6));
        // Queues whichever of 3 and 4 differs from the last index, and the new piece is 3 or 4.
        Next(0, roads.indexes.Last() == 3 ? 4 : 3);
        Assert.InRange(roads.indexes.Last(), 3, 4);
        // A draw equal to the last index is drawn again: the repeat and then 12 give 10, and after
        // a 10, a 10 and then 5 give 5.
        Next(0, roads.indexes.Last(), 12);
        Assert.Equal(10, roads.indexes.Last());
        Next(0, 10, 5);
        Assert.Equal(5, roads.indexes.Last());
    }
}
