using UnityEngine;

/// <summary>
/// Sits on MK0 to MK3 and MN0 to MN4, whose Animator plays the motivational animation.
/// </summary>
public class MotivationalAnimation : MonoBehaviour
{
    public void StopAnim()
    {
        GetComponent<Animator>().enabled = false;
    }
}
