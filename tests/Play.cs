using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scene afresh and runs its frames, as the engine would.</summary>
internal static class Play
{
    public const float Step = 0.02f;

    public static Game Load(bool tutorial = false)
    {
        ScoreSystem.score = 0;
        ScoreSystem.lifeCounter = 3;
        Controls.gameTimer = 10f;
        PlayerPrefs.SetInt("HighScore", 0);
        Application.platform = RuntimePlatform.LinuxPlayer;
        return Scene.Load(tutorial);
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Step)
        {
            PlayerLoop.RunFrame(Step);
        }
    }

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static bool Shown(string name) => Get<SpriteRenderer>(name).enabled;

    public static bool Clickable(string name) => Shown(name) && Get<BoxCollider2D>(name).enabled;

    public static GameObject[] Running(Game game) => game.keeper.Where(k => k.GetComponent<Animator>().GetBool("run")).ToArray();

    /// <summary>
    /// Runs frames, 5 s at most, until keepers start to run from standing still, and returns
    /// the tags they hold as they set off.
    /// </summary>
    public static string[] NextSwitch(Game game)
    {
        for (int frame = 0; frame < 250; frame++)
        {
            bool still = Running(game).Length == 0;
            PlayerLoop.RunFrame(Step);
            if (still && Running(game).Length > 0)
            {
                return Running(game).Select(k => k.tag).OrderBy(t => t).ToArray();
            }
        }

        return new string[0];
    }
}
