/*
 * Checks the game's scenes end to end: the menu's score table and buttons, ball drops, player
 * movement and wrapping, bullets, hits on balls and on the player, and saving a score at game
 * over. The constructor gives each test an empty PlayerPrefs file, which Dispose deletes, and
 * zeroes the static score. Static game values such as lives and maximumBullets are set directly to
 * reach end-of-game cases quickly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene as examples/Play registers it, feeds input through the host hooks and runs frames.
public class GameTests : IDisposable
{
    const float depth = -2.694192f;

    public GameTests()
    {
        // GetTempFileName creates the file empty, so Read finds no keys rather than a missing
        // file.
        PlayerPrefs.path = Path.GetTempFileName();
        SphereGenerator.score = 0;
        Program.RegisterScenes();
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.path);
    }

    /// <summary>
    /// RunFrame clears the axis at each frame's end, so it is set again before every frame.
    /// </summary>
    static void Frames(int count, float horizontal = 0)
    {
        for (int i = 0; i < count; i++)
        {
            Input.horizontal = horizontal;
            Application.RunFrame();
        }
    }

    static GameObject[] Named(string name)
    {
        return Application.objects.Where(gameObject => gameObject.name == name).ToArray();
    }

    static SphereGenerator Generator()
    {
        return Application.objects.SelectMany(gameObject => gameObject.components).OfType<SphereGenerator>().Single();
    }

    /// <summary>
    /// Instantiate gives back the copy's Rigidbody, the component at the prefab Rigidbody's index;
    /// depth matches the player's z, so only x and y separate them.
    /// </summary>
    static Rigidbody Ball(float x, float y)
    {
        return (Rigidbody)Object.Instantiate(Generator().Sphere, new Vector3(x, y, depth), Quaternion.identity);
    }

    static void Fire()
    {
        Input.keyDown = "space";
        Application.RunFrame();
    }

    [Fact]
    public void MenuSeedsTheTableShowsItAndOpensTheLevels()
    {
        Application.Load(0);
        Application.RunFrame();
        // After one frame the table is expected to exist in PlayerPrefs, yet rows show only from
        // the next load, five of "n/a - 0".
        Assert.Equal("n/a", PlayerPrefs.GetString("name4"));
        Assert.True(PlayerPrefs.HasKey("score4"));
        Assert.DoesNotContain(GUI.lines, line => line.StartsWith(" Name:"));
        Application.Load(0);
        Application.RunFrame();
        Assert.Equal(5, GUI.lines.Count(line => line == " Name: n/a - 0"));
        foreach ((string label, int level) in new[] { ("Level 1", 1), ("Level 2", 3), ("Level 3", 4) })
        {
            Application.Load(0);
            GUI.clicked = label;
            Application.RunFrame();
            Assert.Equal(level, Application.loadedLevel);
        }
    }

    [Fact]
    public void LevelDropsABallEveryIntervalUntilNoneAreLeft()
    {
        Application.Load(1);
        // At 0.02 s a frame, 150 frames are 3 seconds, Level 1's interval: no ball yet, and one in
        // the next frame.
        Frames(150);
        Assert.Equal(new[] { "Level 1", "Score: 0", "Lives: 3", "Balls: 60", "Bullets: 60" }, GUI.lines);
        Assert.Empty(Named("Ball"));
        Frames(1);
        Vector3 position = Named("Ball").Single().transform.position;
        Assert.Equal((16.31f, 16.34f), ((float)Math.Round(position.x, 2), (float)Math.Round(position.y, 2)));
        Assert.Contains("Balls: 59", GUI.lines);
        Frames(150);
        Assert.Contains("Balls: 58", GUI.lines);
        Generator().seconds = 1;
        Frames(151);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void PlayerMovesBySpeedAndWrapsAtTheViewEdges()
    {
        Application.Load(1);
        Transform player = Named("Player").Single().transform;
        // 50 frames at 0.02 s and speed 10 move the player 10 units.
        Frames(50, 1);
        Assert.Equal(10, player.position.x, 0.001f);
        // The view spans x from -5.33 to 21.33, so a player just past one edge reappears at the
        // other.
        player.position = new Vector3(-5.4f, 0, depth);
        Frames(1);
        Assert.Equal(21.333f, player.position.x, 0.001f);
        player.position = new Vector3(21.4f, 0, depth);
        Frames(1);
        Assert.Equal(-5.333f, player.position.x, 0.001f);
    }

    [Fact]
    public void SpaceFiresABulletThatTurnsPastThreeAndDiesOutOfView()
    {
        Application.Load(1);
        Frames(1);
        Fire();
        Transform bullet = Named("Bullet").Single().transform;
        Assert.Contains("Bullets: 59", GUI.lines);
        Frames(7);
        Assert.Equal(2.8f, bullet.position.x, 0.01f);
        Assert.Null(bullet.renderer.material);
        Frames(1);
        Assert.Equal("Material2", bullet.renderer.material.name);
        Frames(45);
        Assert.Single(Named("Bullet"));
        Frames(1);
        Assert.Empty(Named("Bullet"));
        SphereGenerator.maximumBullets = 1;
        Fire();
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void BulletShrinksABallThenBurstsIt()
    {
        Application.Load(1);
        Frames(1);
        Rigidbody ball = Ball(2, 0);
        Fire();
        Frames(5);
        Assert.Equal((0.8f, "Material3"), (ball.transform.localScale.x, ball.renderer.material.name));
        Assert.Contains("Score: 10", GUI.lines);
        Assert.Empty(Named("Bullet"));
        // The ball has gravity and has fallen, so it is put back in the bullet's path for the
        // second shot.
        ball.transform.position = new Vector3(2, 0, depth);
        Fire();
        Frames(5);
        Assert.Empty(Named("Ball"));
        Assert.Contains("Score: 20", GUI.lines);
    }

    [Fact]
    public void BallOnThePlayerCostsALifeAndEndsTheGameAtNone()
    {
        Application.Load(1);
        Frames(1);
        // With both scales 1 the reach is 1, so a ball 0.5 above the player touches it at once.
        Ball(0, 0.5f);
        Frames(1);
        Assert.Contains("Lives: 2", GUI.lines);
        Assert.Empty(Named("Ball"));
        SphereGenerator.lives = 1;
        Ball(0, 0.5f);
        Frames(2);
        Assert.Equal(0, Application.loadedLevel);
        Application.Load(1);
        Frames(1);
        // With one life left the final hit is expected to lead to the menu at score 0 but to game
        // over at score 10.
        SphereGenerator.lives = 1;
        SphereGenerator.score = 10;
        Ball(0, 0.5f);
        Frames(2);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void GameOverSavesANamedScoreIntoTheTopFive()
    {
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt("score" + i, 50 - 10 * i);
            PlayerPrefs.SetString("name" + i, "p" + i);
        }
        SphereGenerator.score = 25;
        Application.Load(2);
        Frames(1);
        // With no name typed, Submit is expected to leave the scene and the table unchanged.
        GUI.clicked = "Submit";
        Frames(2);
        Assert.Equal((2, "p4"), (Application.loadedLevel, PlayerPrefs.GetString("name4")));
        GUI.typed = "Zed";
        Frames(1);
        GUI.clicked = "Submit";
        Frames(1);
        Assert.Equal((0, 0), (Application.loadedLevel, SphereGenerator.score));
        string[] table = Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetString("name" + i) + " " + PlayerPrefs.GetInt("score" + i)).ToArray();
        // 25 goes in above 20, so p3 moves down and p4, with 10, drops off the five.
        Assert.Equal(new[] { "p0 50", "p1 40", "p2 30", "Zed 25", "p3 20" }, table);
    }
}
