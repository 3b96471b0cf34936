// Stand-in for the Unity engine's renderers, particles, animator, RectTransform and UNet's
// NetworkBehaviour: state holders that keep what was last set; nothing is drawn or networked.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        internal readonly Dictionary<GameObject, int> hits = new Dictionary<GameObject, int>();
        public EmissionModule emission { get; } = new EmissionModule();

        public class EmissionModule
        {
            public bool enabled = true;
        }
    }

    public struct ParticleCollisionEvent { }

    public static class ParticlePhysicsExtensions
    {
        /// <summary>No particles are simulated: the events are the hits the host delivered with
        /// StandIn.Engine.DeliverParticleHits.</summary>
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            int n = ps.hits.TryGetValue(go, out int count) ? count : 0;
            for (int i = 0; i < n; i++) collisionEvents.Add(new ParticleCollisionEvent());
            return n;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in record: the parameters last set.</summary>
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public struct Rect
    {
        public float width, height;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
    }
}

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>This device's own player object; a scene object built here is this device's.</summary>
        public bool isLocalPlayer = true;
    }
}
