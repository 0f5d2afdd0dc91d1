using UnityEngine;

public class BallCollision : MonoBehaviour
{
    /// <summary>
    /// Returns the child of parent with that name, or null if it has none.
    /// </summary>
    public static GameObject getChildGameObject(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.gameObject.name == name)
            {
                return child.gameObject;
            }
        }

        return null;
    }
}
