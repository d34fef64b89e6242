/*
 * Follows a run in motion through the scene's text commands and game clock: the screens from the
 * shop to play, the score and speed rising with time, the road built ahead of the ball and hidden
 * behind it, steering by drag while alive, and the camera, the Follower object and the saved
 * revive spot tracking the ball.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    Transform Ball => scene.Ball.transform;

    [Fact]
    public void PlayRollsTheBallAndRaisesScoreOnceASecondAndSpeedEveryTenSeconds()
    {
        Run("click ShopUI BackButton");
        Assert.StartsWith("screens: ClickHere,", scene.Screen());
        Run("click ClickHere ClickHere");
        Assert.StartsWith("screens: CharacterSelect, GameplayScreen,", scene.Screen());
        float z = Ball.position.z;
        scene.Wait(1.9f);
        Assert.Equal(0, GM.score);
        scene.Wait(1.1f);
        Assert.Equal(2, GM.score);
        Assert.Equal("Score:2", GM.scoreText.text);
        // 2.6 units a second for 3 s is 7.8 along z, compared to one decimal place.
        Assert.Equal(z + 2.6f * 3, Ball.position.z, 1);
        Assert.True(Ball.eulerAngles.x > 0);
        // While rolling, the camera sits at 0.75 of the ball's x, at height 7 and 4 behind;
        // comparing two-decimal strings ignores smaller float differences.
        Assert.Equal(new Vector3(0.75f * Ball.position.x, 7, Ball.position.z - 4).ToString(), scene.cameraMovement.transform.position.ToString());
        TouchMovement tm = Ball.GetComponent<TouchMovement>();
        scene.Wait(6.9f);
        // 9.9 s into the run the speed is still 2.6; at 10.1 s it is 2.8, a rise of 0.2 at the
        // ten-second mark.
        Assert.Equal(2.6f, tm.speed, 3);
        scene.Wait(0.2f);
        Assert.Equal(2.8f, tm.speed, 3);
    }

    [Fact]
    public void TheRoadIsBuiltAheadAndHiddenBehind()
    {
        Play();
        var roads = scene.roads.visibleRoads;
        // The seven roads start 52.9 apart, and in each exactly one of children 1 and 2 and
        // exactly one of children 4 and 5 is active.
        Assert.Equal(7, roads.Count);
        for (int i = 0; i < roads.Count; i++)
        {
            if (i > 0) Assert.Equal(52.9f, roads[i].transform.position.z - roads[i - 1].transform.position.z, 3);
            Assert.Single(new[] { 1, 2 }, k => roads[i].transform.GetChild(k).gameObject.activeSelf);
            Assert.Single(new[] { 4, 5 }, k => roads[i].transform.GetChild(k).gameObject.activeSelf);
        }
        // With the ball 5 short of the last road, one frame adds three roads and hides the first
        // three, leaving seven active.
        Ball.position = new Vector3(0, 1, scene.roads.lastRoadZ() - 5);
        scene.Wait(1 / 60f);
        Assert.Equal(10, roads.Count);
        Assert.Equal(new[] { false, false, false, true, true, true, true, true, true, true }, roads.Select(r => r.activeSelf));
    }

    [Fact]
    public void ADragSteersTheLivingBallOnly()
    {
        Play();
        Run("drag 540 800");
        float right = Ball.position.x;
        Assert.True(right > 1);
        Run("drag 800 300");
        Assert.True(Ball.position.x < right - 1);
        Run("hit Mine");
        // After the mine hit, drags no longer move the ball sideways.
        float dead = Ball.position.x;
        Run("drag 300 1000");
        Assert.Equal(dead, Ball.position.x);
    }

    [Fact]
    public void FollowersTrackTheBallAndTheReviveSpotIsSavedWhileAlive()
    {
        // Before play the camera is at x 0 and height 6; after the ball dies it follows the ball's
        // x at height 6 again.
        Assert.Equal(new Vector3(0, 6, Ball.position.z - 4).ToString(), scene.cameraMovement.transform.position.ToString());
        Play();
        Run("drag 540 800");
        scene.Wait(2.5f);
        Transform follower = GameObject.Find("Follower").transform;
        // The Follower matches the ball's x and z; its height is not compared.
        Assert.Equal((Ball.position.x, Ball.position.z), (follower.position.x, follower.position.z));
        Vector3 spot = scene.cameraMovement.playerPosition;
        Assert.NotEqual(new Vector3(0, 1, 0), spot);
        scene.Wait(2);
        // The spot keeps moving on while the ball lives, so two seconds later it lies further
        // along z.
        Assert.True(scene.cameraMovement.playerPosition.z > spot.z);
        Run("hit Mine");
        scene.Wait(1.1f);
        Assert.Equal(new Vector3(Ball.position.x, 6, Ball.position.z - 4).ToString(), scene.cameraMovement.transform.position.ToString());
    }
}
