/*
 * Clones objects on request through a singleton that is found in the scene on first use of
 * MyInstance. Both overloads clone the original under parent, and the second then overwrites the
 * clone's localPosition.
 */
using UnityEngine;

public class GameTools : MonoBehaviour
{
    //Singleton
    private static GameTools instance;
    public static GameTools MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameTools>();
            }
            return instance;
        }
    }

    public GameObject InstantiateObject(GameObject original, Transform parent)
    {
        return Instantiate(original, parent);
    }

    //Position relative to the parent
    public GameObject InstantiateObject(GameObject original, Vector3 position, Transform parent)
    {
        GameObject copy = Instantiate(original, parent);
        copy.transform.localPosition = position;
        return copy;
    }
}
