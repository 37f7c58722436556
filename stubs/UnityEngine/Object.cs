// Stand-in for the Unity engine (Unity does not run here): Object, with Destroy, FindObjectOfType and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the frame
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static T FindObjectOfType<T>() => GameObject.InScene<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => GameObject.InScene<T>().ToArray();

        // Copies the object, its children and their components; references into the copied tree point at the copy
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            foreach (GameObject gameObject in original.Tree())
            {
                copies[gameObject] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
                foreach (Component component in gameObject.components)
                {
                    copies[component] = RuntimeHelpers.GetUninitializedObject(component.GetType());
                }
            }
            foreach (KeyValuePair<object, object> pair in copies)
            {
                for (Type type = pair.Key.GetType(); type != null; type = type.BaseType)
                {
                    // Every instance field is copied here, including private and unserialized
                    // ones, and other objects, such as instances of nested plain classes, stay
                    // shared with the original. Unity copies only serialized fields and gives each
                    // serializable nested class instance its own copy.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(pair.Value, CopyOf(field.GetValue(pair.Key), copies));
                    }
                }
            }
            GameObject copy = (GameObject)copies[original];
            copy.transform.SetParent(parent);
            GameObject.scene.AddRange(copy.Tree());
            copy.Awaken();
            return copy;
        }

        private static object CopyOf(object value, Dictionary<object, object> copies)
        {
            if (value != null && copies.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is IList list)
            {
                IList listCopy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), list);
                for (int i = 0; i < listCopy.Count; i++)
                {
                    listCopy[i] = CopyOf(listCopy[i], copies);
                }
                return listCopy;
            }
            return value;
        }
    }
}
