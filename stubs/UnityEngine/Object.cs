// Stand-in for the Unity engine (not the engine's code): the scene's objects and components.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A GameObject leaves the scene; a component leaves its GameObject
        public static void Destroy(Object obj)
        {
            // Unity delays destruction until after the current Update loop; here it happens at
            // once.
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                Host.objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        // An active copy of the original and its components, each script started afresh
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy is always active and gets no rotation here, while Unity copies an inactive
            // original as inactive and applies the rotation given.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            foreach (var c in original.components)
                copy.components.Add(c.CopyTo(copy));
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        // A new object enters the scene, active
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// The Transform is kept outside the components list, so GetComponent&lt;Transform&gt;()
        /// gives null here; Unity returns the transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Itself first, then up the parents
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default;
        }

        // Calls the named method on each of its scripts that has one
        public void SendMessage(string methodName, object value = null)
        {
            // A missing method is skipped silently; Unity's default SendMessage logs an error when
            // no script receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is MonoBehaviour b)
                b.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This position does not move with the parent, whereas Unity's world position follows its
        /// parent transform.
        /// </summary>
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal bool live => !destroyed && gameObject.activeSelf;

        // Calls a method of this script by name, private ones too, while its object is live
        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && live)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        public void StartCoroutine(IEnumerator routine) => Host.Begin(this, routine, false);
        public void StopAllCoroutines() => Host.Stop(this, false);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Begin(this, Repeat(methodName, time, repeatRate), true);
        public void CancelInvoke() => Host.Stop(this, true);

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Call(methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        // Degrees
        public float rotation;
        public float gravityScale = 1;
        public bool isKinematic;

        public void SetRotation(float angle) => rotation = angle;

        // One physics step: gravity unless kinematic, then the body moves by its velocity
        internal void Step()
        {
            if (!isKinematic)
                velocity.y -= 9.81f * gravityScale * Time.deltaTime;
            transform.position.x += velocity.x * Time.deltaTime;
            transform.position.y += velocity.y * Time.deltaTime;
        }
    }

    // Blank: a name only
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
        public bool flipY;
        public int sortingOrder;
    }

    // Carries its object's tag; contacts come from the host
    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
