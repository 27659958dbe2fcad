// Stand-in for Unity's UnityEngine.GameObject: an object of the scene that holds components. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            this.transform = this.AddComponent<Transform>();
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }
    }
}
