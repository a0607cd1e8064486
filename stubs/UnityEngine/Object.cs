// A plain stand-in for the Unity engine: objects, components and the transform hierarchy, with
// only the members that src/ and game/Program.cs call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // The objects of the loaded scene; prefabs are not in it.
        public static List<GameObject> scene = new List<GameObject>();
        static List<(GameObject obj, float time)> doomed = new List<(GameObject, float)>();
        bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o != null && !(o is Component c ? c.gameObject : o).destroyed;
        }

        /// <summary>
        /// Unlike Unity, the clone keeps the original's name without "(Clone)" and copies none of
        /// its children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name);
            // Copies of the components after the transform, with the same field values.
            foreach (Component c in original.components.Skip(1))
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.localScale = original.transform.localScale;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (MonoBehaviour b in clone.components.OfType<MonoBehaviour>())
                b.SendMessage("Awake");
            return clone;
        }

        public static void Destroy(GameObject obj, float t = 0f)
        {
            doomed.Add((obj, Time.time + t));
        }

        // Run at the end of each frame: destroys each object that is due, with its children.
        public static void EndFrame()
        {
            foreach (var d in doomed.Where(d => d.time <= Time.time).ToList())
            {
                doomed.Remove(d);
                d.obj.transform.parent?.children.Remove(d.obj.transform);
                Gone(d.obj);
            }
        }

        static void Gone(GameObject obj)
        {
            obj.destroyed = true;
            scene.Remove(obj);
            obj.transform.children.ForEach(c => Gone(c.gameObject));
        }
    }

    public enum PrimitiveType { Cube }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        // The transform comes first.
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        /// <summary>
        /// Unity gives a cube primitive a box collider and a renderer; this stub's cube has only
        /// its transform, so rays never hit it.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            return new GameObject(type.ToString());
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public bool started;

        // Calls the method of that name, public or private, if the behaviour has one.
        public void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Collider : Component
    {
    }

    public class Transform : Component
    {
        // The offset from the parent; the world position where there is no parent.
        Vector3 local;
        Transform up;
        public List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Unlike Unity, the parent's rotation and scale are ignored: the world position is just
        /// the sum of the offsets up the chain.
        /// </summary>
        public Vector3 position
        {
            get { return up == null ? local : up.position + local; }
            set { local = up == null ? value : value - up.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 world = position;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = world;
            }
        }
    }
}
