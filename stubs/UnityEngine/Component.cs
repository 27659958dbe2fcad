// Stand-in for Unity's UnityEngine.Component: a part of a GameObject, with the searches and
// messages that the project's scripts use. Not Unity.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public T GetComponent<T>()
        {
            foreach (Component component in this.gameObject.components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = this.GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// includeInactive is ignored here; Unity skips inactive objects when it is false.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            this.CollectInChildren(found);
            return found.ToArray();
        }

        /// <summary>
        /// Stays silent when no component has the method; Unity by default logs an error for a
        /// missing receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in this.gameObject.components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }

        private void CollectInChildren<T>(List<T> found)
        {
            foreach (Component component in this.gameObject.components)
            {
                if (component is T match)
                    found.Add(match);
            }
            foreach (Transform child in this.transform.children)
                child.CollectInChildren(found);
        }
    }
}
