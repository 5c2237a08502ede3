// Stand-in for the Unity 4 engine (UnityEngine): the built-in components the scripts use (GUI elements, audio,
// rendering, physics, camera, animation, navigation) and the assets they hold. Not the engine: nothing is drawn
// or heard; art is a blank placeholder; components keep the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        // A blank screen: there is no renderer to read from. As in the engine, the screen is only read while the frame is drawn.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (!Host.drawing) Debug.LogError("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
        }
        public void Apply() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(string name) { this.name = name; }
        public void SetColor(string property, Color c) { if (property == "_Color") color = c; else colors[property] = c; }
        public Color GetColor(string property) { return property == "_Color" ? color : colors.ContainsKey(property) ? colors[property] : new Color(0, 0, 0, 0); }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1, volume = 1;
        bool playing;
        double endsAt;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public bool isPlaying { get { return playing && (loop || Time.now < endsAt); } }
        public void Play() { playing = true; endsAt = Time.now + (clip == null ? 0 : clip.length); }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
    }

    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
        /// <summary>
        /// The camera argument is ignored: the screen rect is the same for every camera.
        /// </summary>
        public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
        /// <summary>
        /// A plain GUIElement such as a GUIText has an empty rect here, so HitTest on it is always
        /// false, whereas in the engine it tests the text's real screen area.
        /// </summary>
        public virtual Rect GetScreenRect() { return new Rect(0, 0, 0, 0); }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        // The element stands at its transform's viewport position, offset by the pixel inset and grown by its scale.
        public override Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            float w = Screen.width, h = Screen.height;
            return new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y,
                pixelInset.width + s.x * w, pixelInset.height + s.y * h);
        }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Color color = Color.white;
        public Vector2 pixelOffset;
        public int fontSize;
    }

    public class TextMesh : Component { public string text = ""; }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        /// <summary>
        /// Both properties share one material here, whereas in the engine reading material gives a
        /// per-renderer copy and sharedMaterial is the asset shared by all renderers.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { mat = value; } }
    }

    public class LineRenderer : Renderer
    {
        public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        /// <summary>
        /// The count is ignored: positions keeps every index ever set.
        /// </summary>
        public void SetVertexCount(int count) { }
    }

    public class Light : Behaviour { }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public float maxEnergy = 3;
        readonly List<double> born = new List<double>();
        public void Emit() { born.Add(Time.now); }
        public int particleCount { get { return born.Count(t => Time.now - t < maxEnergy) + (emit ? 1 : 0); } }
    }

    public class Animation : Behaviour
    {
        public int plays;
        /// <summary>
        /// Plays nothing and always reports success; it only counts calls.
        /// </summary>
        public bool Play() { plays++; return true; }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
        public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
    }

    // Keeps its parameters and the current state of each layer; the animator controller, an asset, is the host's part:
    // it moves the states with Play and CrossFade.
    public class Animator : Behaviour
    {
        public float speed = 1;
        public bool applyRootMotion;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, int> states = new Dictionary<int, int>();
        readonly Dictionary<int, KeyValuePair<int, double>> transitions = new Dictionary<int, KeyValuePair<int, double>>();

        public static int StringToHash(string name)
        {
            unchecked { int h = (int)2166136261; foreach (char c in name) h = (h ^ c) * 16777619; return h; }
        }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0; }
        public void Play(string stateName, int layer) { states[layer] = StringToHash(stateName); transitions.Remove(layer); }
        public void CrossFade(string stateName, float duration, int layer)
        {
            transitions[layer] = new KeyValuePair<int, double>(StringToHash(stateName), Time.now + duration);
        }
        public bool IsInTransition(int layer) { Settle(layer); return transitions.ContainsKey(layer); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Settle(layer);
            int h; states.TryGetValue(layer, out h);
            return new AnimatorStateInfo { nameHash = h };
        }
        void Settle(int layer)
        {
            KeyValuePair<int, double> t;
            if (transitions.TryGetValue(layer, out t) && Time.now >= t.Value) { states[layer] = t.Key; transitions.Remove(layer); }
        }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    // Keeps velocity and the forces it is given; there is no physics simulation.
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public bool isKinematic;
        public float drag, mass = 1;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + Change(force, mode); }
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity = angularVelocity + Change(torque, mode); }
        Vector3 Change(Vector3 f, ForceMode mode)
        {
            if (mode == ForceMode.Impulse) return f / mass;
            if (mode == ForceMode.VelocityChange) return f;
            return f * Time.deltaTime / (mode == ForceMode.Force ? mass : 1);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale; float d = radius * 2 * Math.Max(s.x, Math.Max(s.y, s.z));
                return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
            }
        }
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, steerAngle, brakeTorque;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
        public Collider collider;
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
    }

    public static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
        public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(new KeyValuePair<Collider, Collider>(a, b)); }

        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h, Mathf.Infinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }

        // Nearest hit on the bounds of the enabled colliders of active objects; a collider the ray starts in is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = distance;
            foreach (GameObject g in Host.Live().Where(x => x.activeInHierarchy).ToList())
                foreach (Collider c in g.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    Bounds b = c.bounds;
                    // Rays are tested against axis-aligned bounds, not the collider's shape, so a
                    // sphere counts as its enclosing box: a ray through a box corner outside the
                    // sphere still hits here, unlike in the engine.
                    if (b.size.magnitude == 0) continue;
                    float t; Vector3 n;
                    if (Slab(origin, d, b, out t, out n) && t < best) { best = t; hit = new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t }; }
                }
            return hit.collider != null;
        }

        static bool Slab(Vector3 o, Vector3 d, Bounds b, out float tHit, out Vector3 normal)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; normal = Vector3.zero; tHit = 0;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
            int axis = 0; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f) { if (os[i] < mins[i] || os[i] > maxs[i]) return false; continue; }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > tmin) { tmin = near; axis = i; sign = ds[i] > 0 ? -1 : 1; }
                tmax = Math.Min(tmax, far);
            }
            if (tmin > tmax || tmin < 0) return false;
            tHit = tmin;
            normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return true;
        }
    }

    // A plain perspective camera looking along its transform's forward.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.camera; } }
        float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(Screen.width / 2f + l.x * Focal / l.z, Screen.height / 2f + l.y * Focal / l.z, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 l = new Vector3((s.x - Screen.width / 2f) * s.z / Focal, (s.y - Screen.height / 2f) * s.z / Focal, s.z);
            return transform.position + transform.rotation * l;
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 d = new Vector3((s.x - Screen.width / 2f) / Focal, (s.y - Screen.height / 2f) / Focal, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    // Moves its object straight toward the destination at its speed (there is no navigation mesh).
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool updatePosition = true, updateRotation = true;
        Vector3 target;
        bool hasPath, stopped;
        public Vector3 destination { get { return hasPath ? target : transform.position; } set { SetDestination(value); } }
        public bool SetDestination(Vector3 v) { target = v; hasPath = true; stopped = false; return true; }
        public void Stop() { stopped = true; }
        public void Stop(bool stopUpdates) { stopped = true; }
        public void Resume() { stopped = false; }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0; } }

        internal void Move(float dt)
        {
            if (!hasPath || stopped) return;
            Vector3 to = target - transform.position;
            if (updateRotation && new Vector3(to.x, 0, to.z).magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
            if (updatePosition && to.magnitude > stoppingDistance) transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
        }
    }
}
