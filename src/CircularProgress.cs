using UnityEngine;

/// <summary>
/// The round's countdown on "progress". When it runs out, the round ends through
/// Game.circularProgressgameOver.
/// </summary>
public class CircularProgress : MonoBehaviour
{
    public float timeLeft;

    private bool running;

    public void StartCircularProgress(float seconds)
    {
        timeLeft = seconds;
        running = true;
    }

    private void Update()
    {
        if (running)
        {
            timeLeft -= Time.deltaTime;

            if (timeLeft <= 0)
            {
                timeLeft = 0;
                running = false;
                GameObject.Find("Game").GetComponent<Game>().circularProgressgameOver();
            }
        }
    }
}
