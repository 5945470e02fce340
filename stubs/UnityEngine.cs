// Stand-in for the Unity engine and its Addressables; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RoR2.Projectile;
using RoR2.UI;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<Object> doomed = new List<Object>();
        bool dead;
        public virtual string name { get; set; }
        public static implicit operator bool(Object o) => o != null && !o.dead;
        // The engine removes what Destroy marks only when the frame ends.
        public static void Destroy(Object o) => doomed.Add(o);
        /// <summary>
        /// Unity has no such public call; here queued destructions happen only when EndFrame is
        /// called.
        /// </summary>
        public static void EndFrame() { doomed.ForEach(DestroyImmediate); doomed.Clear(); }

        public static void DestroyImmediate(Object o)
        {
            o.dead = true;
            // Unlike Unity, destroying a GameObject here does not destroy its components or
            // children; it is only detached from its parent.
            if (o is Component c) c.gameObject.parts.Remove(c);
            if (o is GameObject g) g.transform.SetParent(null);
        }

        public static GameObject Instantiate(GameObject original)
        {
            // The copy is shallow: arrays and references to other objects stay shared with the
            // original, whereas Unity copies serialized arrays, remaps references inside the
            // copied hierarchy and runs Awake on the copies.
            var copy = (GameObject)original.MemberwiseClone();
            copy.parts = original.parts.Select(c => (Component)c.MemberwiseClone()).ToList();
            copy.parts.ForEach(c => c.gameObject = copy);
            copy.transform.children = original.transform.children.Select(c => Instantiate(c.gameObject).transform).ToList();
            copy.transform.children.ForEach(c => c.parent = copy.transform);
            return copy;
        }
    }

    public class ScriptableObject : Object { public static T CreateInstance<T>() where T : ScriptableObject, new() => new T(); }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        internal List<Component> parts = new List<Component>();
        public Transform transform => (Transform)parts[0];

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            foreach (Type t in types.Prepend(typeof(Transform))) Add(t);
        }

        // The engine runs a new component's Awake at once.
        Component Add(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            // A RectTransform takes the place of the Transform.
            if (c is Transform && parts.Count > 0) parts[0] = c;
            else parts.Add(c);
            t.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            parts.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parent;
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;
        public IEnumerator GetEnumerator() => children.GetEnumerator();
        /// <summary>
        /// Local position and scale stay unchanged, whereas Unity's one-argument SetParent keeps
        /// world values by adjusting them.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta;
        public void SetSizeWithCurrentAnchors(Axis axis, float size) { if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size; }
    }

    public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Color { public float r, g, b; public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; } }

    public class Sprite : Object { }
    public class Texture2D : Object { }

    public class Material : Object
    {
        public Material() { }
        /// <summary>
        /// Only the name is copied; Unity also copies the shader and properties.
        /// </summary>
        public Material(Material source) { name = source.name; }
        /// <summary>
        /// Does nothing here; in Unity the material keeps the texture.
        /// </summary>
        public void SetTexture(string name, Texture2D value) { }
    }

    public class Renderer : Component { public bool enabled = true; public Material[] sharedMaterials; }

    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        // The system is its own main module, so settings write through.
        public ParticleSystem main => this;
        public float simulationSpeed = 1;
    }

    public class AssetBundle : Object
    {
        string[] assets;
        // A placeholder bundle lists the names of its assets, one a line.
        public static AssetBundle LoadFromStream(Stream s) =>
            new AssetBundle { assets = new StreamReader(s).ReadToEnd().Split('\r', '\n') };
        public T LoadAsset<T>(string name) where T : Object, new() => assets.Contains(name) ? new T { name = name } : null;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour { public Sprite sprite; }
    public class RawImage : MonoBehaviour { }
}

namespace UnityEngine.Networking
{
    public class NetworkIdentity : MonoBehaviour { }
}

namespace UnityEngine.AddressableAssets
{
    public struct AsyncOperationHandle<T> { public T Result; public T WaitForCompletion() => Result; }

    // Also the game's asset catalogue: one object an address, with the parts the mod looks up.
    public static class Addressables
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(string address)
        {
            if (!loaded.ContainsKey(address))
                loaded[address] = typeof(T) == typeof(GameObject) ? Prefab(address) : (Object)Activator.CreateInstance(typeof(T));
            // Each load renames the object to its full address; Unity keeps the asset's own name.
            loaded[address].name = address;
            return new AsyncOperationHandle<T> { Result = (T)(object)loaded[address] };
        }

        static GameObject Prefab(string address)
        {
            switch (Path.GetFileNameWithoutExtension(address))
            {
                case "LaserMajorConstruct":
                    return Make(typeof(ParticleSystemRenderer), "Hexagon|AreaIndicator|Fire, Electric|Flare (1)|Beam");
                case "GrandparentGravSphereGhost":
                    return Make(typeof(ParticleSystemRenderer), "Goo, Drip|SoftGlow, Backdrop");
                case "MagmaOrbGhost":
                    return Make(typeof(ParticleSystem), "Fire");
                case "GrandparentGravSphere":
                    return Make(typeof(MeshRenderer), "Sphere", typeof(ProjectileController), typeof(ProjectileSimple), typeof(RadialForce));
                case "FMJRamping":
                    return new GameObject(null, typeof(ProjectileController), typeof(ProjectileSimple), typeof(ProjectileDeployToOwner), typeof(ProjectileOverlapAttack));
                case "StandardCrosshair":
                    return Make(typeof(RawImage), "Dot", typeof(RawImage), typeof(CrosshairController));
                default:
                    return new GameObject(null);
            }
        }

        static GameObject Make(Type part, string children, params Type[] types)
        {
            var prefab = new GameObject(null, types);
            foreach (string child in children.Split('|')) new GameObject(child, part).transform.SetParent(prefab.transform);
            return prefab;
        }
    }
}
