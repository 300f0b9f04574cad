// Stand-in for the Unity engine (not Unity's code): the frame loop, simple physics events, prefabs and scene loading.
// Engine is the stand-in's own: the host program and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The builders of the scenes, by the names that SceneManager.LoadScene takes.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        // The keys held and the mouse's move in the next frame.
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static Vector2 Mouse;

        internal static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static string sceneToLoad;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        // Takes an object out of the scene: it gets no messages and is not found, and only its copies live.
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
            return gameObject;
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // Only Start and Update are called here; unlike Unity, this stub never calls Awake,
            // OnEnable, FixedUpdate or LateUpdate.
            Starts();
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.started && behaviour.live)
                {
                    Invoke(behaviour, "Update");
                }
            }
            Physics(deltaTime);
            foreach (Animator animator in Object.FindObjectsOfType<Animator>())
            {
                animator.Tick(deltaTime);
            }
            EndOfFrame();
            keysBefore = new HashSet<KeyCode>(Keys);
            Mouse = default;
        }

        static void Starts()
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is MonoBehaviour behaviour && !behaviour.started && behaviour.live)
                {
                    behaviour.started = true;
                    Invoke(behaviour, "Start");
                }
            }
        }

        static void Physics(float deltaTime)
        {
            // Bodies move by velocity alone, whereas Unity would also pull non-kinematic bodies
            // down by gravity unless useGravity is off.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.transform.position += body.velocity * deltaTime;
            }
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            foreach (Collider collider in colliders)
            {
                collider.Measure();
            }
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.body == null && b.body == null) || !(a is SphereCollider ? Touch(a, b) : Touch(b, a)))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    if (contacts.Contains((a, b)))
                    {
                        continue;
                    }
                    // Only Enter messages are sent; Unity also sends Stay and Exit messages, which
                    // never come here.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            }
            contacts = touching;
        }

        // Whether a sphere overlaps another collider; a sphere that meets a box bounces off it.
        static bool Touch(Collider first, Collider other)
        {
            if (!(first is SphereCollider sphere))
            {
                return false;
            }
            Vector3 p = sphere.center, c = other.center;
            float r = sphere.radius * sphere.scale;
            // Two spheres that touch get messages but keep their velocities, whereas Unity would
            // push solid rigidbodies apart.
            if (other is SphereCollider ball)
            {
                r += ball.radius * ball.scale;
                return (p - c).sqrMagnitude < r * r;
            }
            Vector3 h = ((BoxCollider)other).size * (other.scale / 2);
            Vector3 q = new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
            if ((p - q).sqrMagnitude >= r * r)
            {
                return false;
            }
            if (!sphere.isTrigger && sphere.body is Rigidbody body)
            {
                Vector3 d = p - c, v = body.velocity;
                float ox = Math.Abs(d.x) - h.x, oy = Math.Abs(d.y) - h.y, oz = Math.Abs(d.z) - h.z;
                if (ox >= oy && ox >= oz)
                {
                    v.x = d.x * v.x < 0 ? -v.x : v.x;
                }
                else if (oz >= oy)
                {
                    v.z = d.z * v.z < 0 ? -v.z : v.z;
                }
                else
                {
                    v.y = d.y * v.y < 0 ? -v.y : v.y;
                }
                body.velocity = v;
            }
            return true;
        }

        static void EndOfFrame()
        {
            string scene = sceneToLoad;
            sceneToLoad = null;
            if (scene != null)
            {
                destroying.AddRange(objects);
            }
            destroying.ForEach(Kill);
            destroying.Clear();
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            if (scene != null)
            {
                contacts.Clear();
                Scenes[scene]();
                Starts();
            }
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ToList().ForEach(t => Kill(t.gameObject));
                gameObject.transform.parent = null;
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copy.Add(component.Clone());
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        internal static void Send(GameObject gameObject, string method, params object[] args)
        {
            // A message that no script answers is dropped silently here, while Unity's SendMessage
            // logs an error when there is no receiver.
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Invoke(behaviour, method, args);
            }
        }

        // Calls a message by name, private or public; as in Unity, a script's exception is printed and the game goes on.
        static void Invoke(MonoBehaviour behaviour, string method, params object[] args)
        {
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }
}
