// Stand-in for the Unity engine: GameObjects in a tree and the components on them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public readonly GameObject parent;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on an added MonoBehaviour of an active GameObject; this stub never
            // does.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        // Looks on this GameObject, then on each parent.
        public T GetComponentInParent<T>() where T : Component
        {
            for (GameObject g = gameObject; g != null; g = g.parent)
                if (g.components.OfType<T>().FirstOrDefault() is T found)
                    return found;
            return null;
        }
    }

    public class MonoBehaviour : Component { }
}
