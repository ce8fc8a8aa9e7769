// Stand-in for the Unity engine's built-in components: colliders and physics, animation, audio,
// rendering assets and the camera. What is played prints one line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Move only adds the motion to the position and returns nothing, with no collision, slope
        /// or step checks, unlike Unity, which slides along colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Hits the enabled BoxColliders of active objects: a box of the collider's size (scaled) at its transform.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (GameObject go in Engine.Live().Where(g => g.activeInHierarchy))
                foreach (BoxCollider box in go.components.OfType<BoxCollider>().Where(b => b.enabled))
                {
                    // The box is taken as axis-aligned and the transform's rotation is ignored,
                    // unlike Unity, whose box colliders turn with their object.
                    Vector3 s = box.transform.localScale, c = box.transform.position + box.center;
                    float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, dir = { d.x, d.y, d.z };
                    float[] half = { box.size.x * s.x / 2, box.size.y * s.y / 2, box.size.z * s.z / 2 };
                    // Because near starts at 0, a ray that starts inside a box hits it at distance
                    // 0, whereas Unity does not report colliders that contain the ray's origin.
                    float near = 0, far = maxDistance;
                    for (int i = 0; i < 3 && near <= far; i++)
                    {
                        if (System.Math.Abs(dir[i]) < 1e-6f)
                        {
                            if (System.Math.Abs(o[i]) > half[i]) far = -1;
                            continue;
                        }
                        float t1 = (-half[i] - o[i]) / dir[i], t2 = (half[i] - o[i]) / dir[i];
                        near = System.Math.Max(near, System.Math.Min(t1, t2));
                        far = System.Math.Min(far, System.Math.Max(t1, t2));
                    }
                    if (near <= far && near < hitInfo.distance)
                        hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = box };
                }
            return hitInfo.collider != null;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { Debug.Log(gameObject.name + " animator: trigger " + name); }
        public void Play(string stateName) { Debug.Log(gameObject.name + " animator: plays " + stateName); }
    }

    public class AnimationState
    {
        public int layer;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }
        public bool Play(string animation)
        {
            Debug.Log(gameObject.name + " animation: plays " + animation);
            return true;
        }
    }

    public class AnimationClip : Object { }
    public class AudioClip : Object { }
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>Plays the source's clip; with no clip there is nothing to hear.</summary>
        public void Play() { if (clip) Debug.Log(gameObject.name + " sound: " + clip.name); }
        public void PlayOneShot(AudioClip clip) { Debug.Log(gameObject.name + " sound: " + clip.name); }
    }

    public class Camera : Behaviour { }
}
