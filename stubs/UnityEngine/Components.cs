// Stand-in for the Unity engine (UnityEngine): the animation, sound, camera, rendering, physics
// and attribute types the game's scripts call. Nothing is drawn or heard: each keeps its state for
// a caller to read back, and Physics casts rays against BoxColliders for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    public enum AvatarIKHint
    {
        LeftKnee,
        RightKnee,
        LeftElbow,
        RightElbow
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        /// <summary>
        /// Only the exact stored name matches; Unity's IsName also accepts the full path with the
        /// layer, such as "Base Layer.Run".
        /// </summary>
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Keeps the state played or cross-faded to, and the IK goals, hints and weights set on it.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        [NonSerialized]
        string current;
        [NonSerialized]
        string next;
        [NonSerialized]
        float transitionLeft;
        [NonSerialized]
        Dictionary<string, object> ik = new Dictionary<string, object>();

        /// <summary>
        /// The layer and normalizedTime arguments are ignored and the state becomes current at
        /// once; Unity starts the state at normalizedTime and reports it only after the animator's
        /// next update.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            current = stateName;
            next = null;
        }

        /// <summary>
        /// Advance counts this transition down in seconds multiplied by speed, while Unity's
        /// CrossFade reads transitionDuration as a fraction of the state's length.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            next = stateName;
            transitionLeft = transitionDuration;
        }

        internal void Advance(float dt)
        {
            if (next != null)
            {
                transitionLeft -= dt * speed;
                if (transitionLeft <= 0)
                {
                    Play(next);
                }
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = current }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = next }; }

        T Get<T>(string key)
        {
            object value;
            return ik.TryGetValue(key, out value) ? (T)value : default(T);
        }

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ik["pw" + goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ik["rw" + goal] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ik["p" + goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ik["r" + goal] = goalRotation; }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) { ik["p" + hint] = hintPosition; }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { ik["pw" + hint] = value; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return Get<float>("pw" + goal); }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return Get<float>("rw" + goal); }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return Get<Vector3>("p" + goal); }
        public Vector3 GetIKHintPosition(AvatarIKHint hint) { return Get<Vector3>("p" + hint); }
        public float GetIKHintPositionWeight(AvatarIKHint hint) { return Get<float>("pw" + hint); }
    }

    public class AnimationClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public bool mute;
        public float maxDistance = 500;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, with or without a clip; Unity plays nothing without a
        /// clip and stops a non-looping clip when it ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        [NonSerialized]
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized]
        bool instanced;

        /// <summary>The first material, made this renderer's own copy on first use.</summary>
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterials.Length > 0)
                {
                    instanced = true;
                    sharedMaterials = (Material[])sharedMaterials.Clone();
                    sharedMaterials[0] = new Material(sharedMaterials[0]) { name = sharedMaterials[0].name + " (Instance)" };
                }
                return sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public BoxCollider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            // Every layer is tested here, while Unity's overload without a mask uses
            // Physics.DefaultRaycastLayers, which leave out the Ignore Raycast layer.
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, ~0);
        }

        /// <summary>The nearest BoxCollider hit on an active object whose layer is in the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            direction = direction.normalized;
            foreach (GameObject go in Host.Objects())
            {
                // Only the first BoxCollider of each object is tested; Unity tests every collider
                // on the object.
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                // The ray is taken into the box's local space, where the box is axis-aligned.
                Vector3 o = go.transform.InverseTransformPoint(origin) - box.center;
                Vector3 d = go.transform.InverseTransformPoint(origin + direction) - box.center - o;
                float near = float.NegativeInfinity;
                float far = maxDistance;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                    float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float half = (axis == 0 ? box.size.x : axis == 1 ? box.size.y : box.size.z) / 2;
                    if (Math.Abs(da) < 1e-8f)
                    {
                        miss = Math.Abs(oa) > half;
                        continue;
                    }
                    float t1 = (-half - oa) / da;
                    float t2 = (half - oa) / da;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                // A ray that starts inside a box does not hit it.
                if (!miss && near >= 0 && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here; Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The limits are dropped here; Unity keeps them in the attribute's min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DisallowMultipleComponent : Attribute
    {
    }
}
