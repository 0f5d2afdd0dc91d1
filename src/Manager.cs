using UnityEngine;

/// <summary>
/// Keeps which state the game is in, on "manager".
/// </summary>
public class Manager : MonoBehaviour
{
    public bool isGameOver;

    /// <summary>Sent by both of Game's game overs.</summary>
    public void gameOverState()
    {
        isGameOver = true;
    }
}
