using UnityEngine;
using Xunit;

/// <summary>
/// Each job of the game through the example's scene, as the engine would run it. The scene is global,
/// so these run one at a time in one class.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Returns the same index whatever the range, so the spawn point is fixed for the test.
    /// </summary>
    private class SpawnPointService : UnityService
    {
        private readonly int index;

        public SpawnPointService(int index)
        {
            this.index = index;
        }

        public override int GetNextRandomInt(int range)
        {
            return index;
        }
    }

    private static T[] Live<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    [Fact]
    public void TapStartsAGameAndStartsANewOneAfterItEnds()
    {
        GameScene scene = new GameScene();
        scene.Tap();
        scene.Wait(0.5f);
        // A 100-point hit ends the game from full health.
        scene.game.EnemyHit(100);
        Assert.True(scene.game.gameOverText.enabled);

        scene.Tap();
        Assert.Equal(100, scene.game.playerHealthSlider.value);
        Assert.Equal(100, scene.game.enemyHealthSlider.value);
        Assert.False(scene.game.instructionText.enabled);
        Assert.False(scene.game.gameOverText.enabled);
        scene.Wait(1.6f);
        // Exactly one point 1.6 s into the new game shows that none from the ended game remain.
        Assert.Single(Live<TriggerPointBehaviour>());
    }

    [Fact]
    public void SpawnPutsAPointAtTheSpawnPointInTheAttackColour()
    {
        GameScene scene = new GameScene(new SpawnPointService(1));
        scene.Tap();
        scene.Wait(GameScene.FrameTime);

        Transform point = Assert.Single(Live<TriggerPointBehaviour>()).transform;
        Assert.Equal(4, point.position.x, 0.001);
        Assert.Equal(2, point.position.y, 0.001);
        // An up of (-1, 0) means the point is turned 90 degrees about z.
        Assert.Equal(-1, point.up.x, 0.001);
        SpriteRenderer[] sprites = Live<SpriteRenderer>();
        Assert.Equal(3, sprites.Length);
        Assert.All(sprites, sprite => Assert.Equal(new Color(1, 0, 0), sprite.color));
    }

    [Fact]
    public void NothingSpawnsBeforeOrAfterAGameAndTheNextWaitsForTheDelay()
    {
        GameScene scene = new GameScene();
        scene.Wait(3);
        Assert.Empty(Live<TriggerPointBehaviour>());

        scene.Tap();
        scene.Wait(1.9f);
        Assert.Single(Live<TriggerPointBehaviour>());
        scene.Wait(0.2f);
        // The first point is there by 1.9 s and the second by 2.1 s.
        Assert.Equal(2, Live<TriggerPointBehaviour>().Length);

        scene.game.EnemyHit(100);
        Assert.Empty(Live<TriggerPointBehaviour>());
        scene.Wait(3);
        Assert.Empty(Live<TriggerPointBehaviour>());
    }

    [Fact]
    public void ArrowsMoveAlongTheirUpAxisAndThePointGoesOnceTheyPass()
    {
        GameScene scene = new GameScene(new SpawnPointService(1));
        scene.Tap();
        scene.Wait(2 * GameScene.FrameTime);
        TriggerPointBehaviour point = Live<TriggerPointBehaviour>()[0];
        TriggerArrow[] arrows = Live<TriggerArrow>();
        Assert.Equal(-2.96, arrows[0].transform.localPosition.x, 0.001);
        Assert.Equal(2.96, arrows[1].transform.localPosition.x, 0.001);

        scene.Wait(1);
        float overlapping = arrows[0].transform.localPosition.x;
        scene.Wait(GameScene.FrameTime);
        // Overlapping arrows still move 0.02 along x in one frame.
        Assert.Equal(overlapping + 0.02, arrows[0].transform.localPosition.x, 0.001);

        scene.Wait(3.8f);
        Assert.Contains(point, Live<TriggerPointBehaviour>());
        scene.Wait(0.3f);
        Assert.DoesNotContain(point, Live<TriggerPointBehaviour>());
    }

    [Fact]
    public void CircleGrowsAndShrinksWithTheArrowsWhileTheyOverlap()
    {
        GameScene scene = new GameScene();
        scene.Tap();
        scene.Wait(GameScene.FrameTime);
        Transform circle = Live<TriggerCircle>()[0].transform;
        TriggerArrow[] arrows = Live<TriggerArrow>();
        foreach (float seconds in new[] { 0.98f, 1, 2 })
        {
            scene.Wait(seconds);
            float distance = Vector3.Distance(arrows[0].transform.position, arrows[1].transform.position);
            // Scale follows the gap up to 2 and falls back beyond it: a gap of 3 gives 1, as does
            // a gap of 1.
            Assert.Equal(distance > 2 ? 4 - distance : distance, circle.localScale.x, 0.001);
        }

        scene.Wait(0.8f);
        Assert.Equal(0.5, circle.localScale.x, 0.001);
    }

    [Fact]
    public void AColliderThatIsNotThePartnerArrowsIsIgnored()
    {
        GameScene scene = new GameScene();
        scene.Tap();
        scene.Wait(2 * GameScene.FrameTime);
        TriggerArrow arrow = Live<TriggerArrow>()[0];
        Transform circle = Live<TriggerCircle>()[0].transform;
        Collider2D stranger = new GameObject("Stranger").AddComponent<Collider2D>();
        arrow.OnTriggerStay2D(stranger);
        Assert.Equal(0.5, circle.localScale.x, 0.001);

        scene.Wait(1);
        float overlapping = circle.localScale.x;
        arrow.OnTriggerExit2D(stranger);
        Assert.Equal(overlapping, circle.localScale.x);
        // The scale differs from the 0.5 start, so the arrows did overlap, and a stranger leaving
        // did not reset it.
        Assert.NotEqual(0.5, overlapping, 0.001);
    }

    [Fact]
    public void ClickingTheCircleHurtsTheEnemyByItsScale()
    {
        GameScene scene = new GameScene();
        scene.Tap();
        scene.Wait(1.5f);
        float scale = Live<TriggerCircle>()[0].transform.localScale.x;
        scene.Click();
        // Damage is scale / 2 * 20: a scale of 1 takes 10 off.
        Assert.Equal(100 - scale / 2 * 20, scene.game.enemyHealthSlider.value, 0.001);
    }

    [Fact]
    public void AClickOutsideAnOverlapHurtsByTheStartSizeOnceAndTheLastHitWins()
    {
        GameScene scene = new GameScene();
        scene.Tap();
        scene.Wait(GameScene.FrameTime);
        scene.Click();
        scene.Click();
        // Two clicks take only 5, one hit at the 0.5 start size: 0.5 / 2 * 20 = 5.
        Assert.Equal(95, scene.game.enemyHealthSlider.value, 0.001);

        // With 5 health left, the next hit ends the game.
        scene.game.enemyHealthSlider.value = 5;
        scene.Wait(2.1f);
        // Index 1 is the second point's circle, since live objects are listed oldest first.
        Live<TriggerCircle>()[1].OnMouseDown();
        Assert.Equal(0, scene.game.enemyHealthSlider.value);
        Assert.Equal("You Win!\nTap screen to try again.", scene.game.gameOverText.text);
        Assert.Empty(Live<TriggerPointBehaviour>());
    }

    [Fact]
    public void PlayerHealthDrainsAndTheGameIsLostAtZero()
    {
        GameScene scene = new GameScene();
        scene.Tap();
        scene.Wait(1);
        // 96 after one second is a drain of 4 per second, so 100 runs out at 25 s, before the 31 s
        // reached below.
        Assert.Equal(96, scene.game.playerHealthSlider.value, 0.01);

        scene.Wait(30);
        Assert.Equal(0, scene.game.playerHealthSlider.value);
        Assert.True(scene.game.gameOverText.enabled);
        Assert.Equal("You Lost!\nTap screen to try again.", scene.game.gameOverText.text);
        Assert.Empty(Live<TriggerPointBehaviour>());
    }
}
