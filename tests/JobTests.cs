/*
 * Drives the game through Host and Engine directly, stepping 0.02 s frames by hand instead of
 * running Program's real-time loop. Play clears the statics a run leaves behind, loads the menu,
 * sends go and runs one frame so that new scripts get Awake and Start. Each test then plays
 * frames, sends commands or drops copies of prefabs onto the player, and checks statics,
 * components and the text Screen would print.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share static state, so the tests run one at a time, each from a fresh load.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    // The program's start, with the last test's statics cleared, then `go` and one frame.
    static Player Play()
    {
        // Host.Load leaves these statics as they are, so without this reset a test would start
        // from the last test's scores and Player.ry.
        data.score = data.highestscore = 0f;
        Player.ry = 1f;
        Host.Load();
        Host.Command("go");
        Frames(1);
        return Find<Player>();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(0.02f);
        }
    }

    static T Find<T>() => Object.FindObjectOfType<T>();

    /// <summary>
    /// The copy overlaps the player's box, so the next physics step sends both objects a contact
    /// message.
    /// </summary>
    static GameObject Hit(GameObject prefab) => Object.Instantiate(prefab, Find<Player>().transform.position, Quaternion.identity);

    static GameObject Spike() => Find<CreatSpikes>().Item[0];

    [Fact]
    public void MenuGoLoadsTheGameAtFullSpeedAndQuitEnds()
    {
        Host.Load();
        // With timeScale zeroed first, the check below shows that go itself sets it back to 1.
        Time.timeScale = 0f;
        Host.Command("go");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
        Host.Load();
        Host.Command("quit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void ScoreRisesTenASecondAndTheHighestFollows()
    {
        Play();
        // Together with Play's frame this makes 100 frames of 0.02 s, which is two seconds of game
        // time.
        Frames(99);
        Assert.StartsWith("得分：20  最高：20", Host.Screen());
    }

    [Fact]
    public void SpeedTiersSetTimeScale()
    {
        Play();
        data.score = 99.9f;
        Frames(2);
        Assert.Equal(1.1f, Time.timeScale);
        Assert.Contains("游戏速度：1.1倍", Host.Screen());
        data.score = 999.9f;
        Frames(2);
        Assert.Equal(2f, Time.timeScale);
    }

    [Fact]
    public void JumpAndTouchFlipGravityAndThePlayerRestsThere()
    {
        var player = Play();
        Host.Command("");
        // 75 frames is 1.5 s, long enough to land; 4 is the rest height under the ceiling box at
        // 5, and -4 is the rest height on the floor at -5.
        Frames(75);
        Assert.Equal(10f, Physics2D.gravity.y);
        Assert.Equal(-1f, player.transform.localScale.y);
        Assert.Equal(4f, player.transform.position.y, 3);
        Host.Command("touch");
        Frames(75);
        Assert.Equal(1f, player.transform.localScale.y);
        Assert.Equal(-4f, player.transform.position.y, 3);
    }

    [Fact]
    public void SpawnersCloneMovingChildrenThatGoPastTheEdge()
    {
        Play();
        Frames(80);
        var clones = Object.FindObjectsOfType<MoveItem>();
        Assert.Equal(3, clones.Length);
        foreach (var clone in clones)
        {
            var position = clone.transform.position;
            Assert.InRange(position.x, 0f, 11.9f);
            bool spike = clone.transform.parent.gameObject.GetComponent<CreatSpikes>() != null;
            Assert.InRange(System.Math.Abs(position.y), spike ? 4.4f : 0f, spike ? 4.4f : 3.5f);
        }
        // This puts the clone just right of -15; two frames later it compares equal to null,
        // because the stub's == treats destroyed objects as null.
        clones[0].transform.position.x = -14.99f;
        Frames(2);
        Assert.True(clones[0] == null);
    }

    [Fact]
    public void CoinsAndDiamondsAreCountedOnceAndRemoved()
    {
        var player = Play();
        var coin = Hit(Find<CreatCollections>().Collection[0]);
        var dia = Hit(Find<CreatCollections>().Collection[1]);
        Frames(2);
        Assert.Equal(1, data.coinCount);
        Assert.Equal(1, data.diaCount);
        // The stub's AudioSource.Play only counts calls, so 2 means one play for each pick-up.
        Assert.Equal(2, player.coin.played);
        Assert.True(coin == null && dia == null);
    }

    [Fact]
    public void DeadlineStopsTimeAndShowsTheEndPanel()
    {
        Play();
        // The spike copy is a Deadline prefab that is not a trigger, so the contact arrives as
        // OnCollisionEnter2D.
        Hit(Spike());
        Frames(1);
        Assert.Equal(0f, Time.timeScale);
        // The two zeros are the diamond and coin labels of the end panel, in the order Host
        // created them.
        Assert.Contains($"得分：{(int)data.score}  0  0  again  back", Host.Screen());
    }

    [Fact]
    public void PauseStopsTimeUntilContinue()
    {
        Play();
        Host.Command("pause");
        var score = data.score;
        Frames(10);
        Assert.Equal(score, data.score);
        Assert.Contains("continue", Host.Screen());
        Host.Command("continue");
        Frames(10);
        Assert.True(data.score > score);
        Assert.DoesNotContain("continue", Host.Screen());
    }

    [Fact]
    public void PlayAgainKeepsTheHighestAndStartsAFreshRun()
    {
        Play();
        var manager = GameManager.instance;
        Hit(Find<CreatCollections>().Collection[0]);
        data.score = 99.9f;
        Frames(2);
        Host.Command("again");
        Assert.Equal(0, data.coinCount);
        Assert.Equal(1f, Time.timeScale);
        Frames(1);
        Assert.True(GameManager.instance != manager && GameManager.instance != null);
        Assert.StartsWith("得分：0  最高：100", Host.Screen());
    }

    [Fact]
    public void FirstJumpAfterARunThatEndedUpsideDownFlips()
    {
        Play();
        Host.Command("");
        Frames(2);
        Hit(Spike());
        Frames(1);
        Host.Command("again");
        Frames(1);
        Host.Command("");
        Frames(2);
        Assert.Equal(10f, Physics2D.gravity.y);
        Assert.Equal(-1f, Find<Player>().transform.localScale.y);
    }

    [Fact]
    public void BackKeepsTheHighestAndShowsTheMenu()
    {
        Play();
        Frames(50);
        Host.Command("back");
        Assert.Equal(0f, data.score);
        // Play's frame plus these 50 give just over one second of game time, hence a highest of
        // 10.
        Assert.Equal(10f, data.highestscore);
        Assert.Equal("go  quit", Host.Screen());
    }

    [Fact]
    public void FpsShowsTheFrameRate()
    {
        Play();
        Frames(10);
        Assert.Contains("FPS: 50", Host.Screen());
    }

    [Fact]
    public void BackgroundScrollsEveryPhysicsStep()
    {
        Play();
        Frames(9);
        // Play's frame plus these nine give ten physics steps, and 10 × 0.02 s × Host's speed of
        // 0.1 gives the expected offset of 0.02.
        Assert.Equal(0.02f, Find<AnimationBack>().GetComponent<Renderer>().material.mainTextureOffset.x, 5);
    }
}
