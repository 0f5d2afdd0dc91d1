/// <summary>
/// The score and the lives left in the round. Game.gameOver ends the round when lifeCounter
/// reaches 0 and sets it back to 3.
/// </summary>
public static class ScoreSystem
{
    public static int score;
    public static int lifeCounter = 3;
}
