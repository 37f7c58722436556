// Stand-in for the Unity engine (Unity does not run here): UI image, TextMeshPro text, scene loading and the attributes.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
        public float fontSize = 36;
    }
}

// Scenes are not here: it keeps and logs the name of the scene
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedSceneName;

        public static void LoadScene(string sceneName)
        {
            loadedSceneName = sceneName;
            Debug.Log("Scene loaded: " + sceneName);
        }
    }
}
