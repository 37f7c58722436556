/*
 * Lets other code switch the world camera's Camera component on or off through a singleton found
 * in the scene on first use.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class WorldCamera : MonoBehaviour
{
    //Singleton
    private static WorldCamera instance;
    public static WorldCamera MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<WorldCamera>();
            }
            return instance;
        }
    }

    public void SetEnabled(bool isEnabled)
    {
        GetComponent<Camera>().enabled = isEnabled;
    }
}
