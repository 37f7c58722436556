// Stand-in for the Unity engine (Unity does not run here): GameObject, the scene's holder of components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // The objects of the loaded scenes, in the order made; prefabs are kept out
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public string tag;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        // Awake waits for the frame, as for objects in a scene being loaded
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake at once when a component is added to an active object; here Awake
            // waits for Awaken.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (scene.Contains(this))
            {
                Awaken();
            }
        }

        /// <summary>
        /// Any tag either matches or gives null, unlike Unity, which throws for a tag not defined
        /// in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => scene.Find(gameObject => gameObject.tag == tag && gameObject.activeInHierarchy);
        internal static IEnumerable<T> InScene<T>() => scene.ToArray().Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components.OfType<T>().ToArray());
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(child => child.gameObject.Tree()).Prepend(this);

        internal void Awaken()
        {
            if (activeInHierarchy)
            {
                foreach (Component component in components.ToArray().Where(component => !component.awoken))
                {
                    component.awoken = true;
                    Engine.Send(component, "Awake");
                }
                foreach (Transform child in transform.children.ToArray())
                {
                    child.gameObject.Awaken();
                }
            }
        }

        internal void DestroyTree()
        {
            transform.SetParent(null);
            foreach (GameObject gameObject in Tree().ToArray())
            {
                foreach (Component component in gameObject.components)
                {
                    if (component.awoken)
                    {
                        Engine.Send(component, "OnDestroy");
                    }
                    component.destroyed = true;
                }
                gameObject.destroyed = true;
                scene.Remove(gameObject);
            }
        }
    }
}
