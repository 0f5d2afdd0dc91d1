using System;
using System.Linq;
using UnityEngine;

// Does the engine's part: loads the scene, then runs frames of a fixed step of game time and prints
// the round once a game second, until it ends (the play button shows) or 30 game seconds pass.
const int FramesPerSecond = 50;

Game game = Scene.Load(args.Contains("tutorial"));
GameObject play = GameObject.Find("play");
SoundManager sounds = GameObject.Find("soundManager").GetComponent<SoundManager>();
CircularProgress progress = GameObject.Find("progress").GetComponent<CircularProgress>();
string[] soundNames = { "whistle", "chanting", "menu", "fail" };

for (int frame = 1; frame <= 30 * FramesPerSecond; frame++)
{
    PlayerLoop.RunFrame(1f / FramesPerSecond);
    bool ended = play.GetComponent<SpriteRenderer>().enabled;

    if (frame % FramesPerSecond == 0 || ended)
    {
        string slots = string.Join(" ", Enumerable.Range(0, 4).Select(slot => slot + ":" + game.keeper.First(k => k.tag == string.Empty + slot).name));
        GameObject arrow = game.arrows.FirstOrDefault(a => a.activeSelf);
        AudioSource[] sources = { sounds.aWhistle, sounds.aChanting, sounds.aManinMenu, sounds.afail };
        string playing = string.Join(",", soundNames.Where((name, i) => sources[i].isPlaying));
        Console.WriteLine($"{frame / (float)FramesPerSecond,5:0.00}s  slots {slots}  arrow {(arrow == null ? "-" : arrow.name),-10} time left {progress.timeLeft,5:0.00}  sounds {playing}");
    }

    if (ended)
    {
        Console.WriteLine("The round is over.");
        break;
    }
}
