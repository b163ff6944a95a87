/*
 * Drives a Game with text commands, waits, taps and drags, then checks the positions, colors and
 * shown state of named objects in the run scene and the bathroom. ToRun builds a Game on the
 * Game.Learnt folder, switches to scene 1, starts play and waits 1.5. ToBathroom goes on from
 * there: it waits 65 for the mud to end the run, then loads the next level. Each test owns and
 * disposes its own Game, and the strings returned by Do and Run are searched for sounds, analytics
 * lines and scene loads.
 */
using System.Linq;
using Xunit;

/// <summary>The run scene and the bathroom, reached the way a player reaches them.</summary>
public class PlayTests
{
    /// <summary>
    /// Every run test starts here, so the lane is already moving when the first assertion reads a
    /// position.
    /// </summary>
    static Game ToRun()
    {
        var game = new Game(Game.Learnt());
        game.Do("Scripts fSwitchScene 1", "Scripts FPlayGame", "wait 1.5");
        return game;
    }

    /// <summary>A run that the mud ends, then on to the bathroom.</summary>
    static Game ToBathroom()
    {
        Game game = ToRun();
        // The 65 wait is the same one the one-star test uses to end the run by mud, so
        // LoadLevelNewxt leads to the bathroom rather than the wardrobe.
        game.Do("wait 65", "GameOver LoadLevelNewxt", "wait 1");
        return game;
    }

    [Fact]
    public void LaneAndPuddlesMoveTapJumpsOnceAndPuddlesMuddy()
    {
        using Game game = ToRun();
        Assert.NotNull(game.Position("Piece(Clone)#50"));
        // Two FSetMuddy calls are expected to read as fill 0.20; after 12 more units the gauge
        // must no longer show that fill.
        game.Do("Player FSetMuddy", "Player FSetMuddy", "wait 1.2");
        Assert.Contains("fill 0.20", game.Show("Gauge"));
        game.Do("wait 1.8");
        // Two x samples one unit apart measure the lane speed: a puddle at x = 10 must sit between
        // 6.8 and 7 after the wait.
        float x = game.Position("Puddle(Clone)")[0];
        game.Do("wait 1");
        Assert.InRange(x - game.Position("Puddle(Clone)")[0], 3f, 3.2f);
        // The player rests at -2, as the check below shows, so a y above -1 after 0.3 proves the
        // tap started a jump.
        game.Do("tap JumpArea", "wait 0.3");
        float top = game.Position("Player")[1];
        Assert.True(top > -1);
        // A second tap in the air must not jump again: 0.5 later the player is below the recorded
        // top, and 0.5 after that it is back at -2 to two decimals.
        game.Do("tap JumpArea", "wait 0.5");
        Assert.True(game.Position("Player")[1] < top);
        game.Do("wait 0.5");
        Assert.Equal(-2f, game.Position("Player")[1], 2);
        game.Do("wait 12");
        Assert.DoesNotContain("fill 0.20", game.Show("Gauge"));
        // More than two of Spot0 to Spot9 must have their sprite shown after the run has gone on.
        Assert.True(Enumerable.Range(0, 10).Count(i => game.Show("Player/Spot" + i).Contains("sprite shown")) > 2);
    }

    [Fact]
    public void JumpedPuddlesMakeTheRaccoonSmileAndLeaveNoMud()
    {
        using Game game = ToRun();
        // Run(0) gives the zero-argument case; OneHitGivesTwoStars passes 1 and gets a different
        // star count.
        string run = game.Run(0);
        Assert.Contains("sound sound/jump", run);
        Assert.Contains("fill 0.00", game.Show("Gauge"));
    }

    [Fact]
    public void PauseStopsTheLaneResumeGoesOnRestartAndBackReload()
    {
        using Game game = ToRun();
        // Paused after 3 units, the panel is at full scale and PlayButton takes raycasts.
        game.Do("wait 3", "Scripts FPausaOn", "wait 0.5");
        Assert.Contains("scale (1.00, 1.00, 1.00)", game.Show("PausePanel"));
        Assert.Contains("raycast True", game.Show("PlayButton"));
        float x = game.Position("Puddle(Clone)")[0];
        // While paused, the puddle keeps its x and a tap leaves the player at -2.
        game.Do("wait 1", "tap JumpArea");
        Assert.Equal(x, game.Position("Puddle(Clone)")[0]);
        Assert.Equal(-2f, game.Position("Player")[1]);
        // A second FPausaOn resumes: the panel's y scale falls to 0, and within 1 unit the puddle
        // moves more than 2 to the left.
        game.Do("Scripts FPausaOn", "wait 1");
        Assert.Contains("scale (1.00, 0.00, 1.00)", game.Show("PausePanel"));
        Assert.True(game.Position("Puddle(Clone)")[0] < x - 2);
        // Restart shows an interstitial before reloading scene 1; Back logs backtoMenu and reloads
        // scene 0 with the wardrobe active.
        string restart = game.Do("Scripts Restart", "wait 0.1");
        Assert.Contains("interstitial shown", restart);
        Assert.Contains("[scene 1 loaded]", restart);
        string back = game.Do("Scripts Back", "wait 0.1");
        Assert.Contains("Analytics: backtoMenu", back);
        Assert.Contains("[scene 0 loaded]", back);
        Assert.True(game.Active("GarderobView"));
    }

    [Fact]
    public void ThreeStarsForNoMudGoBackToTheWardrobe()
    {
        using Game game = ToRun();
        // The 3 extra units let the star sounds finish before they are counted.
        string run = game.Run(0) + game.Do("wait 3");
        Assert.Equal(3, Game.Count(run, "sound sound/star"));
        Assert.Contains("text \"3\"", game.Show("StarCount"));
        Assert.Contains("image nextWardrobe", game.Show("Next"));
        // With three stars, Next shows nextWardrobe and loading the next level returns to the
        // wardrobe.
        Assert.Contains("SceneEnd = starCount=3", game.Do("GameOver LoadLevelNewxt", "wait 0.5"));
        Assert.True(game.Active("GarderobView"));
    }

    [Fact]
    public void MudEndsTheRunWithOneStarThenTheBathroomEachWithItsEvent()
    {
        using Game game = ToRun();
        string run = game.Do("wait 65");
        Assert.Equal(1, Game.Count(run, "sound sound/star"));
        Assert.Contains("text \"1\"", game.Show("StarCount"));
        int muddies = 0;
        // Counts how many of Muddy0 to Muddy9 have their sprite shown.
        for (int i = 0; i < 10; i++) muddies += game.Show("Muddy" + i).Contains("sprite shown") ? 1 : 0;
        // The count must follow the gauge: 10 if the fill reads 1.00, otherwise 9.
        Assert.Equal(game.Show("Gauge").Contains("fill 1.00") ? 10 : 9, muddies);
        Assert.Contains("image nextBathroom", game.Show("Next"));
        string next = game.Do("GameOver LoadLevelNewxt", "wait 0.1");
        Assert.Contains("Analytics: GameOver SceneEnd = starCount=1", next);
        Assert.Contains("[scene 2 loaded]", next);
        Assert.Contains("Analytics: bathroom", next);
    }

    [Fact]
    public void OneHitGivesTwoStars()
    {
        using Game game = ToRun();
        // One hit is counted as two star sounds, and Next still points to the bathroom.
        Assert.Equal(2, Game.Count(game.Run(1) + game.Do("wait 3"), "sound sound/star"));
        Assert.Contains("image nextBathroom", game.Show("Next"));
    }

    [Fact]
    public void BrushingFiveMudPatchesOpensPlayBackToTheWardrobe()
    {
        using Game game = ToBathroom();
        // The first brush lands 2.5 units in; the raccoon is not sad yet, but it is after 5.5
        // more, with the Finger hint shown.
        string brushed = game.Do("wait 2.5", "drag Brush 560 460");
        Assert.DoesNotContain("isSad=True", game.Show("Player"));
        game.Do("wait 5.5");
        Assert.Contains("isSad=True", game.Show("Player"));
        Assert.True(game.Active("Finger"));
        // Each drag's output is appended to the first, so five IS ENDIng lines means all five
        // patches finished.
        foreach (string spot in new[] { "720 460", "640 360", "560 260", "720 260" })
            brushed += game.Do("drag Brush " + spot, "wait 0.6");
        Assert.Equal(5, Game.Count(brushed, "IS ENDIng"));
        Assert.Contains("Laugh plays sound/laugh", brushed);
        Assert.Contains("voise plays speak/Eng/16", brushed);
        game.Do("wait 1");
        // One unit after the last patch, PlayButton is at full scale, and BackToDressing leads to
        // the wardrobe.
        Assert.Contains("scale (1.00, 1.00, 1.00)", game.Show("PlayButton"));
        game.Do("Scripts BackToDressing", "wait 0.5");
        Assert.True(game.Active("GarderobView"));
    }

    [Fact]
    public void BubblesRiseFromAPoolOfFifteenAndPopOnTap()
    {
        using Game game = ToBathroom();
        // Bubble #1 exists but #16 does not, so the pool holds fifteen.
        Assert.Contains("not found", game.Show("Bubble(Clone)#16"));
        float y = game.Position("Bubble(Clone)#1")[1];
        game.Do("wait 0.5");
        Assert.True(game.Position("Bubble(Clone)#1")[1] > y);
        // Tapping pops the bubble with a sound, and the pop effect is gone within 1.2 units.
        Assert.Contains("sound sound/bubble", game.Do("tap Bubble(Clone)#1"));
        Assert.False(game.Active("Bubble(Clone)#1"));
        Assert.True(game.Active("BubblePop(Clone)"));
        game.Do("wait 1.2");
        Assert.Contains("not found", game.Show("BubblePop(Clone)"));
    }

    [Fact]
    public void WashBrushDarkensOnDirtAndCleansAtTheWashPoint()
    {
        using Game game = ToBathroom();
        // Dragging onto Dirt0 clears its alpha and leaves Dirt1 at 1, and the brush's red channel
        // darkens into 0.6 to 0.95.
        game.Do("drag WashBrush 140 560");
        Assert.True(game.Color("Dirt0")[3] <= 0);
        Assert.Equal(1, game.Color("Dirt1")[3]);
        Assert.InRange(game.Color("WashBrush")[0], 0.6f, 0.95f);
        // Dragging to 1140 560 and waiting 0.5 brings the red channel back to at least 0.99.
        game.Do("drag WashBrush 1140 560", "wait 0.5");
        Assert.True(game.Color("WashBrush")[0] >= 0.99f);
    }
}
