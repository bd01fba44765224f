/*
 * Sets up the shared fixture and checks the main menu: its layout scaled to the screen, the play
 * button's delayed load of level 1, the more-games link and the ad request. The fixture points
 * Console at a StringWriter and resets the static state that outlives a test: the loader,
 * MAINMENU.load and the screen size. Tests run one at a time because Scene and these statics are
 * shared.
 */
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Levels filled as the start fills them, frames stepped, the result read from the scene or the console.</summary>
public class SceneFixture
{
    protected readonly StringWriter output = new();

    public SceneFixture()
    {
        Console.SetOut(output);
        Scene.loader = Levels.Fill;
        MAINMENU.load = false;
        (Screen.width, Screen.height) = (1280, 800);
    }

    protected static void Wait(float seconds)
    {
        // The count is rounded, so Wait(0.5) is 25 frames and a wait under 0.01 s runs none.
        for (int i = 0; i < MathF.Round(seconds / 0.02f); i++) Scene.Frame(0.02f);
    }

    /// <summary>
    /// The click is a left-button release in a frame of its own, at a pixel with its origin at the
    /// bottom left.
    /// </summary>
    protected static void Click(float x, float y) => Scene.Frame(0.02f, new Vector3(x, y, 0));
    protected static string[] Drawn() => Scene.drawn.Select(d => d.texture.name).ToArray();
}

public class MenuTests : SceneFixture
{
    [Fact]
    public void MenuScalesItsLayoutAndShowsLoadingOncePlayIsPressed()
    {
        (Screen.width, Screen.height) = (1920, 1200);
        Scene.Load(0);
        Scene.Frame(0.02f);
        Assert.Equal(["more games", "title", "play"], Drawn());
        // At 1920 by 1200 the layout is 1.5 times its 1280 by 800 size: the 600 by 200 title
        // becomes 900 by 300, centred at x (1920 - 900) / 2 = 510.
        Assert.Equal(new Rect(510, 300, 900, 300), Scene.drawn[1].rect);
        Assert.Equal(new Rect(795, 765, 421.5f, 192), Scene.drawn[2].rect);
        // GUI y is 1200 - 400 = 800, inside the play button's band of 765..957, and x 1000 lies
        // within 795..1216.5.
        Click(1000, 400);
        Scene.Frame(0.02f);
        Assert.Equal(["more games", "loading", "title", "play"], Drawn());
        Assert.Equal(new Rect(660, 75, 600, 150), Scene.drawn[1].rect);
    }

    [Fact]
    public void PlayLoadsLevelOneOnlyAfterTwoSeconds()
    {
        Scene.Load(0);
        // The click comes in the level's first frame, where Start runs before OnGUI. At 1280 by
        // 800 play spans x 530..811 and GUI y 510..638, and 670 and 800 - 220 = 580 fall inside.
        Click(670, 220);
        Wait(1.9f);
        // 1.9 s plus the click's frame is 1.92 s, under the 2 s delay.
        Assert.Equal(0, Application.loadedLevel);
        Wait(0.2f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void MoreGamesOpensTheMarketAndAClickOutsideTheButtonsDoesNothing()
    {
        Scene.Load(0);
        Scene.Frame(0.02f);
        output.GetStringBuilder().Clear();
        // GUI y 500 at x 100 is expected to miss every button.
        Click(100, 300);
        Click(677, 67);
        Wait(3);
        Assert.Equal("open URL market://search?q=pub:Sample Studio", output.ToString().Trim());
    }

    [Fact]
    public void MenuAsksForAnInterstitialAd()
    {
        Scene.Load(0);
        Scene.Frame(0.02f);
        Assert.Contains("an interstitial ad was asked for", output.ToString());
    }
}
