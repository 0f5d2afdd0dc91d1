/*
 * Builds the scene in code: after emptying the player loop it creates the Game object, four
 * keepers, four hidden arrows, hidden buttons, the objects that scripts look up by name, the sound
 * manager, the motivational sprites and, when asked, the tutorial sprites. Each object joins the
 * player loop as it is constructed, but nothing runs until the first frame, where every Start
 * comes before any Update.
 */
using UnityEngine;

/// <summary>
/// Loads the game's scene in code, as the engine loads it from the scene file: every object that
/// the scripts look up, with its components and Game's inspector values.
/// </summary>
public static class Scene
{
    public static Game Load(bool tutorial)
    {
        // This must come first: Find returns the first active object with a given name, so objects
        // left from an earlier load would shadow the new ones.
        PlayerLoop.Unload();

        GameObject gameObject = new GameObject("Game");
        Game game = gameObject.AddComponent<Game>();
        gameObject.AddComponent<Controls>();
        game.moveTime = 1f;

        // Slots 0 to 3 lie up, right, down and left of the goal, each keeper facing outward.
        Vector3[] slots = { new Vector3(0f, 2f, 0f), new Vector3(2f, 0f, 0f), new Vector3(0f, -2f, 0f), new Vector3(-2f, 0f, 0f) };
        game.keeper = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject keeper = new GameObject("keeper" + i);
            // The tag names the slot a keeper stands in, "0" to "3". The example and the tests
            // find keepers by it, so each tag must stay unique.
            keeper.tag = string.Empty + i;
            keeper.transform.position = slots[i];
            // Slot 1 gets -90 degrees about z, slot 2 gets -180 and slot 3 gets -270.
            keeper.transform.rotation = Quaternion.Euler(0f, 0f, -90f * i);
            keeper.AddComponent<Animator>();
            game.keeper[i] = keeper;
        }

        string[] sides = { "Up", "Right", "Down", "Left" };
        game.arrows = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Arrows and their bonus sign wait faded out until Game shows one.
            GameObject arrow = Sprite("arrow" + sides[i], true, null);
            arrow.transform.position = slots[i];
            arrow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            Sprite("plusFive", true, arrow.transform).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            // While inactive, neither the arrow nor its plusFive child can be found by name, so
            // they are reached through the arrows array.
            arrow.SetActive(false);
            game.arrows[i] = arrow;
        }

        // Buttons start with the sprite hidden and the collider off. A button counts as clickable
        // only when both are on.
        Button("pause", false);
        Button("play", false);
        Button("sound", false);
        Button("rate", false);
        Button("leaderBoard", false);
        Sprite("goodluck", false, null);
        new GameObject("level");
        new GameObject("ball");
        new GameObject("manager").AddComponent<Manager>();
        new GameObject("progress").AddComponent<CircularProgress>();

        // Four sources sit on one object, and GetComponent would return only the first, so each
        // field is set to its own source.
        SoundManager sounds = new GameObject("soundManager").AddComponent<SoundManager>();
        sounds.aWhistle = sounds.gameObject.AddComponent<AudioSource>();
        sounds.aChanting = sounds.gameObject.AddComponent<AudioSource>();
        sounds.aManinMenu = sounds.gameObject.AddComponent<AudioSource>();
        sounds.afail = sounds.gameObject.AddComponent<AudioSource>();

        foreach (string name in new[] { "MK0", "MK1", "MK2", "MK3", "MN0", "MN1", "MN2", "MN3", "MN4" })
        {
            GameObject motivation = Sprite(name, true, null);
            motivation.AddComponent<Animator>();
            motivation.AddComponent<MotivationalAnimation>();
        }

        if (tutorial)
        {
            Transform parent = new GameObject("tutorial").transform;
            foreach (string side in new[] { "Top", "Right", "Down", "Left" })
            {
                Sprite("tutorial" + side, false, parent);
            }

            // For i = 0 this adds TextMessage1, TextMessageUpArrowkey and pressMeUpArrowkey, while
            // the side sprites above use Top instead of Up.
            for (int i = 0; i < 4; i++)
            {
                Sprite("TextMessage" + (i + 1), false, parent);
                Sprite("TextMessage" + sides[i] + "Arrowkey", false, parent);
                Sprite("pressMe" + sides[i] + "Arrowkey", false, parent);
            }
        }

        return game;
    }

    /// <summary>
    /// A null parent keeps the sprite at the top level.
    /// </summary>
    private static GameObject Sprite(string name, bool shown, Transform parent)
    {
        GameObject sprite = new GameObject(name);
        sprite.AddComponent<SpriteRenderer>().enabled = shown;
        sprite.transform.parent = parent;
        return sprite;
    }

    private static void Button(string name, bool shown)
    {
        Sprite(name, shown, null).AddComponent<BoxCollider2D>().enabled = shown;
    }
}
