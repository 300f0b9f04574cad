// Stand-in for the Unity engine (not Unity's code): physics, rendering, animation and camera components, with only the members the game calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public PhysicMaterial material;
        public bool isTrigger;

        internal Rigidbody body;
        internal Vector3 center;
        internal float scale;

        // Where the collider is this frame, and the Rigidbody it moves with, on its object or a parent.
        internal void Measure()
        {
            center = transform.position;
            scale = transform.scale;
            body = null;
            for (Transform t = transform; t != null && body == null; t = t.parent)
            {
                body = t.GetComponent<Rigidbody>();
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        internal Collision(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class PhysicMaterial : Object
    {
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class Animator : Behaviour
    {
        readonly List<(string state, float length, string function)> clips = new List<(string, float, string)>();
        float time;
        bool sent;

        // Stand-in only: the state now playing.
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
            time = 0;
            sent = false;
        }

        // Stand-in only: a clip, as Unity's animation asset gives it, with at most one event; the first one plays at the start.
        public void AddClip(string stateName, float length, string function)
        {
            clips.Add((stateName, length, function));
            state ??= stateName;
        }

        internal void Tick(float deltaTime)
        {
            time += deltaTime;
            var clip = clips.FirstOrDefault(c => c.state == state);
            if (!sent && clip.function != null && time > clip.length)
            {
                sent = true;
                gameObject.SendMessage(clip.function);
            }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : System.Attribute
    {
    }
}
