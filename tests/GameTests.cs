/*
 * Tests the game through the scene that Scene.Load builds. Each test loads it afresh with
 * Play.Load, steps the player loop by Step and checks state through objects found by name. The
 * tests cover the round's start, keeper switches, the tutorial, the pace rising with the score,
 * the bonus arrow and both ways a round ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void StartBeginsTheRound()
    {
        Load();
        // In a frame every Start runs before any Update, so the countdown has already lost one
        // step: 10 - 0.02 = 9.98.
        PlayerLoop.RunFrame(Step);

        Assert.Equal(Controls.gameTimer - Step, Get<CircularProgress>("progress").timeLeft, 4);
        Assert.True(Clickable("pause"));
        SoundManager sounds = Get<SoundManager>("soundManager");
        Assert.True(sounds.aWhistle.isPlaying && sounds.aChanting.isPlaying);
        Assert.True(Get<Controls>("Game").goodLuckIsRemoved);
    }

    [Fact]
    public void KeepersSwitchSlotsOneSwitchAtATime()
    {
        Game game = Load();
        var slots = game.keeper.ToDictionary(k => k.tag, k => (k.transform.position, k.transform.rotation));
        GameObject[] runningBefore = Running(game);
        int switches = 0;

        for (int frame = 0; frame < 400; frame++)
        {
            PlayerLoop.RunFrame(Step);
            GameObject[] running = Running(game);

            // A switch is counted when a keeper starts running who was not running the frame
            // before. The previous frame must have had no runners, so switches never overlap, and
            // either two or four keepers set off at once.
            if (running.Except(runningBefore).Any())
            {
                Assert.Empty(runningBefore);
                Assert.Contains(running.Length, new[] { 2, 4 });
                switches++;
            }

            // Whenever all keepers stand still, the tags must be 0 to 3 once each, and every
            // keeper must sit in its tag's starting pose. The tuple comparison uses Equals, which
            // for Vector3 is exact rather than within 1e-5.
            if (running.Length == 0)
            {
                Assert.Equal(new[] { "0", "1", "2", "3" }, game.keeper.Select(k => k.tag).OrderBy(t => t));
                foreach (GameObject keeper in game.keeper)
                {
                    Assert.Equal(slots[keeper.tag], (keeper.transform.position, keeper.transform.rotation));
                }
            }

            runningBefore = running;
        }

        Assert.True(switches >= 5);
    }
}

public class TutorialTests
{
    [Fact]
    public void TutorialStepsSwapFixedPairsThenHandOverToRandomSwitching()
    {
        Game game = Load(tutorial: true);

        // NextSwitch returns the sorted tags of the keepers that set off, so the first tutorial
        // step swaps slots 0 and 1.
        Assert.Equal(new[] { "0", "1" }, NextSwitch(game));
        Assert.True(Shown("tutorialTop") && Shown("TextMessageUpArrowkey") && Shown("pressMeUpArrowkey"));
        Assert.False(Shown("TextMessage1"));

        // The shot flags are set directly, which moves the tutorial to its second step, a swap of
        // slots 1 and 2.
        game.shootedUp = false;
        game.shootedRight = true;
        Assert.Equal(new[] { "1", "2" }, NextSwitch(game));
        Assert.True(Shown("tutorialRight") && Shown("TextMessage2") && Shown("pressMeRightArrowkey"));
        Assert.False(Shown("tutorialTop") || Shown("pressMeUpArrowkey"));

        game.shootedRight = false;
        Assert.Empty(NextSwitch(game));
        Assert.Null(GameObject.Find("tutorial"));
        Assert.True(Shown("goodluck"));

        game.resetSwitch();
        Assert.NotEmpty(NextSwitch(game));
    }

    [Fact]
    public void OnAndroidTheTutorialShowsItsTextInsteadOfArrowKeys()
    {
        Load(tutorial: true);
        Application.platform = RuntimePlatform.Android;
        PlayerLoop.RunFrame(Step);

        Assert.True(Shown("tutorialTop") && Shown("TextMessage1"));
        Assert.False(Shown("TextMessageUpArrowkey") || Shown("pressMeUpArrowkey"));
    }
}

public class PaceTests
{
    [Fact]
    public void ScoreThresholdsSpeedTheGameUpDownToItsFloors()
    {
        Game game = Load();

        foreach (int threshold in new[] { 5, 10, 30, 120 })
        {
            float moveTime = game.moveTime;
            float gameTimer = Controls.gameTimer;
            // A score one below a threshold changes nothing, and reaching it takes 0.05 off
            // moveTime and 1 off gameTimer. Across the thresholds 5, 10, 30 and 120, moveTime goes
            // 1, 0.95, 0.9, 0.85, 0.8 and gameTimer goes 10, 9, 8, 7, 6.
            ScoreSystem.score = threshold - 1;
            PlayerLoop.RunFrame(Step);
            Assert.Equal((moveTime, gameTimer), (game.moveTime, Controls.gameTimer));

            ScoreSystem.score = threshold;
            PlayerLoop.RunFrame(Step);
            Assert.Equal(moveTime - 0.05f, game.moveTime, 4);
            Assert.Equal(gameTimer - 1, Controls.gameTimer);

            // One step a threshold, however long the score stays there.
            PlayerLoop.RunFrame(Step);
            Assert.Equal(gameTimer - 1, Controls.gameTimer);
        }

        float floor = game.moveTime;
        Assert.True(floor <= 0.8f);
        ScoreSystem.score = 100000;
        Run(1);
        Assert.Equal(floor, game.moveTime);
        Assert.Equal(4f, Controls.gameTimer);
    }

    [Fact]
    public void ABonusArrowShowsWobblesOnItsAxisAndHides()
    {
        Game game = Load();
        // Runs frames for up to 5 s plus one step until an arrow shows. Single then requires
        // exactly one arrow to be active.
        for (float t = 0; t < 5 + Step && !game.arrows.Any(a => a.activeSelf); t += Step)
        {
            PlayerLoop.RunFrame(Step);
        }

        GameObject arrow = game.arrows.Single(a => a.activeSelf);
        Assert.Equal(1f, arrow.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1f, BallCollision.getChildGameObject(arrow, "plusFive").GetComponent<SpriteRenderer>().color.a);

        // Up and down (0 and 2) wobble vertically, right and left horizontally.
        bool vertical = System.Array.IndexOf(game.arrows, arrow) % 2 == 0;
        Vector3 start = arrow.transform.position;
        Vector3 last = start;
        var offsets = new HashSet<double>();
        float hiddenAfter = -1;
        int steps = 0;
        bool shownAgain = false;

        // Watches for at most 8 s, stopping after 50 moves of the arrow or once it shows again
        // after hiding.
        for (float t = Step; steps < 50 && t < 8 && !shownAgain; t += Step)
        {
            PlayerLoop.RunFrame(Step);
            if (hiddenAfter < 0 && !game.arrows.Any(a => a.activeSelf))
            {
                hiddenAfter = t;
            }

            // Shown again before its wobble has ended, a second wobble joins in.
            shownAgain = hiddenAfter >= 0 && arrow.activeSelf;

            Vector3 offset = arrow.transform.position - start;
            Assert.Equal(0f, vertical ? offset.x : offset.y);
            // Rounding to four places absorbs float noise, so a wobble between the start and 0.1
            // along the axis gives exactly the set {0, 0.1}.
            offsets.Add(System.Math.Round(vertical ? offset.y : offset.x, 4));
            steps += arrow.transform.position != last ? 1 : 0;
            last = arrow.transform.position;
        }

        // hiddenAfter counts from the frame the arrow showed, so hiding must come 2 to 4 s, plus
        // one step, after that.
        Assert.InRange(hiddenAfter, 2f, 4f + Step);
        Assert.Equal(new[] { 0, 0.1 }, offsets.OrderBy(o => o));
        // Without a second showing, the 50 moves must end back at the start, compared within 1e-5
        // by ==.
        Assert.True(shownAgain || (steps == 50 && arrow.transform.position == start));
    }
}

public class GameOverTests
{
    [Fact]
    public void LosingTheLastLifeEndsTheRound()
    {
        Load();
        // A bare object placed in ballList. After the frame it compares equal to null, as
        // destroyed objects do.
        GameObject ball = new GameObject("ball in play");
        Get<Controls>("Game").ballList.Add(ball);
        PlayerPrefs.SetInt("HighScore", 6);
        ScoreSystem.score = 7;
        // With no lives left the round ends on this frame: the higher score becomes the high score
        // and the lives go back to 3.
        ScoreSystem.lifeCounter = 0;
        PlayerLoop.RunFrame(Step);

        Assert.Equal(7, PlayerPrefs.GetInt("HighScore", 0));
        Assert.Equal(3, ScoreSystem.lifeCounter);
        Assert.True(ball == null);
        Assert.Empty(Get<Controls>("Game").ballList);
        Assert.Null(GameObject.Find("level"));
        Assert.Null(GameObject.Find("ball"));
        Assert.Equal("startButton", GameObject.Find("play").tag);
        Assert.False(Shown("play") || Get<BoxCollider2D>("play").enabled || Shown("pause") || Get<BoxCollider2D>("pause").enabled);
        Assert.True(Clickable("sound"));
        Assert.False(Shown("rate") || Shown("leaderBoard"));
        Assert.True(Get<Manager>("manager").isGameOver);
        foreach (string name in new[] { "MK0", "MK1", "MK2", "MK3", "MN0", "MN1", "MN2", "MN3", "MN4" })
        {
            Assert.False(Get<Animator>(name).enabled || Shown(name));
        }

        SoundManager sounds = Get<SoundManager>("soundManager");
        Assert.True(sounds.aManinMenu.isPlaying && !sounds.aChanting.isPlaying);

        // A lower score leaves the best one; on Android the rating and leaderboard buttons show.
        Application.platform = RuntimePlatform.Android;
        ScoreSystem.score = 5;
        ScoreSystem.lifeCounter = 0;
        PlayerLoop.RunFrame(Step);
        Assert.Equal(7, PlayerPrefs.GetInt("HighScore", 0));
        Assert.True(Clickable("rate") && Clickable("leaderBoard"));
    }

    [Fact]
    public void RunningOutOfTimeEndsTheRound()
    {
        Load();
        GameObject ball = new GameObject("ball in play");
        Get<Controls>("Game").ballList.Add(ball);
        PlayerPrefs.SetInt("HighScore", 9);
        ScoreSystem.score = 4;

        // Stops 0.1 s short of the countdown, while the round is still running, then crosses zero
        // with 0.2 s more. The score of 4 is below the high score of 9, so 9 stays.
        Run(Controls.gameTimer - 0.1f);
        Assert.False(Shown("play"));
        Run(0.2f);
        Assert.True(Get<SoundManager>("soundManager").afail.isPlaying);
        Assert.Equal(9, PlayerPrefs.GetInt("HighScore", 0));
        Assert.True(ball == null);
        Assert.True(Clickable("play"));
    }
}
