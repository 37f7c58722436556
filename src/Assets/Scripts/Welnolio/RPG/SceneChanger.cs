/*
 * A singleton, found in the scene on first use, that loads a scene by name through
 * SceneManager.LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    //Singleton
    private static SceneChanger instance;
    public static SceneChanger MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SceneChanger>();
            }
            return instance;
        }
    }

    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
