// Stand-in for the Unity engine (UnityEngine): renderers, particles and 2D physics as data only.
// Nothing is drawn or simulated; collisions reach the scripts through SendMessage from the host.

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
        /// <summary>Nothing is lit here, so there are no normals to compute.</summary>
        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds;
        [SerializeField] Material ownMaterial;

        public Material material
        {
            get { return ownMaterial ? ownMaterial : ownMaterial = new Material(); }
            set { ownMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>Keeps whether it plays; IsAlive(true) also asks the child systems.</summary>
    public class ParticleSystem : Component
    {
        internal bool playing;
        internal bool wasOn;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }

        public bool IsAlive(bool withChildren = true)
        {
            if (playing) return true;
            if (!withChildren) return false;
            foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (child != this && child.playing) return true;
            }
            return false;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>Made by the host for OnCollisionEnter2D/OnCollisionExit2D.</summary>
    public class Collision2D
    {
        public Collider2D otherCollider { get; set; }
    }
}
