// Stand-in for the Unity player loop (Unity does not run here): what the host calls to run its scenes frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<Object> destroyQueue = new List<Object>();

        // Unloads every scene object
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.scene.ToArray())
            {
                gameObject.DestroyTree();
            }
        }

        // Keeps a template out of the loop: Instantiate copies it into the scene
        public static void Prefab(GameObject prefab) => GameObject.scene.RemoveAll(prefab.Tree().Contains);

        // Awake, Start and Update as in Unity, then the input of this frame is let go and destroyed objects leave
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (GameObject gameObject in GameObject.scene.ToArray())
            {
                gameObject.Awaken();
            }
            Run("Start", false);
            // Only Start and Update are sent here; unlike Unity's loop, no FixedUpdate or
            // LateUpdate runs.
            Run("Update", true);
            Input.keysDown.Clear();
            Input.mouseButtonsDown.Clear();
            foreach (GameObject gameObject in destroyQueue.OfType<GameObject>().ToArray())
            {
                gameObject.DestroyTree();
            }
            destroyQueue.Clear();
        }

        private static void Run(string message, bool started)
        {
            foreach (Behaviour behaviour in GameObject.InScene<Behaviour>())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.started == started)
                {
                    behaviour.started = true;
                    Send(behaviour, message);
                }
            }
        }

        // Calls the message by name, public or private, on the class or a base class; an exception is logged, as Unity does
        internal static void Send(Component component, string message)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(component, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.Log(e.InnerException);
                    }
                    return;
                }
            }
        }
    }
}
