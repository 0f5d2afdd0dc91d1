using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on "Game" beside Game.
/// </summary>
public class Controls : MonoBehaviour
{
    /// <summary>The round's seconds. Game.gameSpeed lowers it, to 4 at the least.</summary>
    public static float gameTimer = 10f;

    public bool goodLuckIsRemoved;

    /// <summary>The balls in play. Both game overs destroy them and clear the list.</summary>
    public List<GameObject> ballList = new List<GameObject>();
}
