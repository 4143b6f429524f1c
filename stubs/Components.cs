// Stand-in for Unity's built-in components, assets and attributes (not the real engine).
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Screen units are world units here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract bool OverlapPoint(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// Offset, rotation and scale are ignored here; Unity's BoxCollider2D takes all three into
        /// account.
        /// </summary>
        public override bool OverlapPoint(Vector2 point) =>
            Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName;
        /// <summary>The sprite's rect at 100 pixels a unit, around the object.</summary>
        public Bounds bounds => new Bounds(transform.position, sprite is null ? Vector3.zero : new Vector3(sprite.rect.width / 100, sprite.rect.height / 100));
    }

    public class SpriteMask : Behaviour { }

    public class Texture2D : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is ignored here; Unity uses it as the sprite's origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture?.name, rect = rect };
    }

    /// <summary>The audio device: playing a clip writes its name to the output.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Debug.Log("SOUND: " + clip?.name);
    }

    /// <summary>Alive while it plays and for its particles' lifetime after it stops.</summary>
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 1, startLifetime = 1;
        float playedAt = float.NaN, stoppedAt = float.NaN;

        void OnEnable() { playedAt = Time.time; stoppedAt = float.NaN; }

        float End => !float.IsNaN(stoppedAt) ? stoppedAt : loop ? float.PositiveInfinity : playedAt + duration;
        public bool isPlaying => !float.IsNaN(playedAt) && Time.time < End;

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public void Stop(bool withChildren = true)
        {
            foreach (var p in Systems(withChildren))
                if (p.isPlaying) p.stoppedAt = Time.time;
        }

        public bool IsAlive(bool withChildren = true) =>
            Systems(withChildren).Any(p => !float.IsNaN(p.playedAt) && Time.time < p.End + p.startLifetime);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs; Unity's CreateInstance also calls the object's Awake and
        /// OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public int fontSize = 30;
        /// <summary>Half the font size a character wide, one font size high.</summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(content.text.Length * fontSize * 0.5f, fontSize);
    }

    public enum TextAnchor { MiddleCenter }

    public class SerializeField : Attribute { }
    /// <summary>
    /// The header text is discarded; Unity draws it above the field in the inspector.
    /// </summary>
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public abstract class PropertyAttribute : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class CreateAssetMenu : Attribute { public string fileName, menuName; public int order; }

    /// <summary>Assets from the Resources folder beside the build: a .json file fills a ScriptableObject, any other file is a named asset.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var folder = Path.GetDirectoryName(full);
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file is null) return null;
            // Every call builds a new object, so loading one path twice gives two objects, where
            // Unity returns the same loaded asset.
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(path);
            if (asset is ScriptableObject) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            return asset;
        }
    }

    /// <summary>Fills serialized fields from JSON; an asset field takes the asset's Resources path.</summary>
    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object target)
        {
            using var document = JsonDocument.Parse(json);
            Fill(document.RootElement, target);
        }

        static void Fill(JsonElement json, object target)
        {
            foreach (var f in Host.Serialized(target.GetType()))
                if (json.TryGetProperty(f.Name, out var value)) f.SetValue(target, Read(value, f.FieldType));
        }

        static object Read(JsonElement json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type)) return json.ValueKind == JsonValueKind.String ? Resources.Load(json.GetString(), type) : null;
            if (type.IsArray || typeof(IList).IsAssignableFrom(type))
            {
                var itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = json.EnumerateArray().Select(e => Read(e, itemType)).ToArray();
                var list = type.IsArray ? Array.CreateInstance(itemType, items.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Length; i++)
                    if (type.IsArray) list[i] = items[i]; else list.Add(items[i]);
                return list;
            }
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum) return json.Deserialize(type);
            var value = Activator.CreateInstance(type);
            Fill(json, value);
            return value;
        }
    }
}
