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

            if (running.Except(runningBefore).Any())
            {
                Assert.Empty(runningBefore);
                Assert.Contains(running.Length, new[] { 2, 4 });
                switches++;
            }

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
