// Stand-in for the Unity engine: the built-in components that the game's scripts use, holding
// only their state. Nothing is drawn, played or simulated.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public sealed class BoxCollider2D : Behaviour
    {
    }

    public sealed class Animator : Behaviour
    {
        private readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
