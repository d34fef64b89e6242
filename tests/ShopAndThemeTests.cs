/*
 * Checks the shop's ball choice and the background themes. Picking a ball leaves only its model
 * and label shown and makes it the ball the next run rolls, the camera follows and a revive
 * restores. The home screen shows its own background with a random road theme; play draws a theme
 * that steps to the next every ten seconds with a fade and wraps after the last.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopAndThemeTests : GameTest
{
    [Fact]
    public void TheShopShowsOnlyThePickedBallWhichTheCameraAndTheNextRunFollow()
    {
        Run("click GameController enableShop");
        Assert.StartsWith("screens: ShopMenu,", scene.Screen());
        Run("click ShopUI PickStar", "click ShopUI PickBullet");
        // The second pick replaces the first, so only the bullet's model and label stay active.
        Assert.Equal(new[] { "bullet" }, scene.shop.characters.Where(c => c.activeSelf).Select(c => c.name));
        Assert.Equal(new[] { "bullet" }, scene.shop.charactersText.Where(c => c.activeSelf).Select(c => c.name));
        Assert.Equal(12, GameController.characterNumber);
        Play();
        scene.Wait(1);
        Transform ball = scene.Ball.transform;
        Assert.Equal("bullet", ball.name);
        // An exact match: the camera stays 4 behind the picked ball too.
        Assert.Equal(ball.position.z - 4, scene.cameraMovement.transform.position.z);
        // The bullet spins about z, where the default ball turns about x.
        Assert.True(ball.eulerAngles.z > 0 && ball.eulerAngles.x == 0);
    }

    [Fact]
    public void ReviveAndTheSavedSpotFollowThePickedBall()
    {
        Run("click GameController enableShop", "click ShopUI PickBullet");
        Play();
        scene.Wait(5);
        Transform ball = scene.Ball.transform;
        Run("hit Mine");
        scene.Wait(1.1f);
        Vector3 spot = scene.cameraMovement.playerPosition;
        // A spot past z 3 shows it was saved while the bullet rolled, not left at the start.
        Assert.True(spot.z > 3);
        Run("click GameController secondChanceButtonPressed");
        Assert.InRange(ball.position.z, spot.z, spot.z + 0.1f);
        Assert.True(ball.GetComponent<MeshRenderer>().enabled);
    }

    /// <summary>
    /// Compared as Color32 text, so colours that round to the same bytes count as equal.
    /// </summary>
    static string Shown(Color c) => ((Color32)c).ToString();

    [Fact]
    public void ThemesStartRandomAndThenFadeToTheNextEveryTenSeconds()
    {
        ChangeColor theme = scene.theme;
        SpriteRenderer bg = theme.GetComponent<SpriteRenderer>();
        Assert.Equal("home background", bg.sprite.name);
        // The road colour matches one of nine themes, and the line and edge colours use that same
        // index.
        int shown = theme.RoadColors.FindIndex(c => Shown(c) == Shown(theme.roadMaterial.color));
        Assert.InRange(shown, 0, 8);
        Assert.Equal(Shown(theme.roadLines[shown]), Shown(theme.roadLineMaterial.color));
        Assert.Equal(Shown(theme.roadEdges[shown]), Shown(theme.roadEdgeMaterial.color));

        scene.shop.BackButton();
        // The queued 7 is the draw taken on the first frame of play, which picks theme 7.
        UnityEngine.Random.scripted.Enqueue(7);
        scene.Wait(1 / 60f);
        Assert.Equal("background 7", bg.sprite.name);
        Assert.Equal(Shown(theme.RoadColors[7]), Shown(theme.roadMaterial.color));
        // Waits until the clock reads 10.25 s: theme 8 has come in, and the road colour is still
        // within 0.15 of theme 7, summed over r, g and b.
        scene.Wait(10.25f - Time.time);
        Assert.Equal("background 8", bg.sprite.name);
        Color road = theme.roadMaterial.color, from = theme.RoadColors[7];
        Assert.InRange(System.Math.Abs(road.r - from.r) + System.Math.Abs(road.g - from.g) + System.Math.Abs(road.b - from.b), 0.01f, 0.15f);
        scene.Wait(0.4f);
        // The background's alpha is 100 to 200 out of 255 at 10.65 s and full by 11.15 s, when the
        // edges show theme 8.
        Assert.InRange(((Color32)bg.color).a, 100, 200);
        scene.Wait(0.5f);
        Assert.Equal(255, ((Color32)bg.color).a);
        Assert.Equal(Shown(theme.roadEdges[8]), Shown(theme.roadEdgeMaterial.color));
        scene.Wait(10);
        // After theme 8 the next is 0, so the nine themes wrap around.
        Assert.Equal("background 0", bg.sprite.name);
        Assert.Equal(Shown(theme.RoadColors[0]), Shown(theme.roadMaterial.color));
        // Returning home puts the home background back.
        Run("click GameController backToHomeScreen");
        Assert.Equal("home background", bg.sprite.name);
    }
}
