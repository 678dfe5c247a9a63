// Stand-in for Unity (UnityEngine): camera, sphere physics, and the renderer, light, audio and particles
// as plain state (there is no renderer, sound or particle device here; audio writes what it plays).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        const float FieldOfView = 60, Near = 0.3f, Far = 1000;
        static readonly float TanHalfFov = MathF.Tan(FieldOfView * Mathf.Deg2Rad / 2);
        Matrix4x4? projection;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        static float Aspect => (float)Screen.width / Screen.height;

        // OpenGL-style perspective until a script sets one, which then stays.
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (projection.HasValue) return projection.Value;
                var f = 1 / TanHalfFov;
                return Matrix4x4.Rows(f / Aspect, 0, 0, 0, 0, f, 0, 0, 0, 0, (Far + Near) / (Near - Far), 2 * Far * Near / (Near - Far), 0, 0, -1, 0);
            }
            set => projection = value;
        }

        // The view matrix: camera space has x right, y up and -z forward.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Vector3 r = transform.rotation * new Vector3(1, 0, 0), u = transform.rotation * Vector3.up, f = transform.forward, p = transform.position;
                return Matrix4x4.Rows(r.x, r.y, r.z, -Vector3.Dot(r, p), u.x, u.y, u.z, -Vector3.Dot(u, p), -f.x, -f.y, -f.z, Vector3.Dot(f, p), 0, 0, 0, 1);
            }
        }

        // Pixel (x, y) from the bottom left, z the distance along forward.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var h = TanHalfFov * position.z;
            var local = new Vector3((2 * position.x / Screen.width - 1) * h * Aspect, (2 * position.y / Screen.height - 1) * h, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>
        /// The ray starts at the camera's position here, whereas Unity's ScreenPointToRay starts it
        /// on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            position.z = 1;
            return new Ray(transform.position, ScreenToWorldPoint(position) - transform.position);
        }
    }

    /// <summary>A sphere of radius times the object's world scale x.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        /// <summary>
        /// Only the x scale counts here, whereas Unity's SphereCollider scales its radius by the
        /// largest absolute axis of the lossy scale.
        /// </summary>
        internal float WorldRadius => radius * transform.lossyScale.x;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Host.scene.SelectMany(g => g.components.OfType<Collider>()).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(new Ray(origin, direction), out _, maxDistance);

        // The nearest sphere the ray enters within the distance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (var c in Colliders())
            {
                var o = ray.origin - c.transform.position;
                float b = Vector3.Dot(o, ray.direction), disc = b * b - Vector3.Dot(o, o) + c.WorldRadius * c.WorldRadius;
                if (disc < 0) continue;
                var t = -b - MathF.Sqrt(disc);
                if (t >= 0 && t <= hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = t };
            }
            return hitInfo.collider is not null;
        }

        // Each pair that begins to overlap: OnTriggerEnter to both when either is a trigger, else OnCollisionEnter.
        internal static void Contacts()
        {
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider a, Collider b)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((a.transform.position - b.transform.position).magnitude >= a.WorldRadius + b.WorldRadius) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entered.Add((a, b));
                }
            touching = now;
            // Messages go out here without any Rigidbody, whereas Unity sends collision and
            // trigger messages only when at least one of the pair has one; OnCollisionExit,
            // OnTriggerExit and the Stay messages are never sent here.
            foreach (var (a, b) in entered)
                if (a.isTrigger || b.isTrigger)
                {
                    Host.SendAll(a.gameObject, "OnTriggerEnter", b);
                    Host.SendAll(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Host.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    Host.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.GetValueOrDefault(name);
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        Material shared;
        public Material material => shared ??= new Material();
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public void Play() => Console.WriteLine($"{name}: play {clip}");
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"{name}: play one shot {clip} at volume {volumeScale}");
    }
}
