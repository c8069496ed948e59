// Stand-in for Unity's runtime API (UnityEngine): Resources, JsonUtility, SceneManager, Application and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();

        /// <summary>ScriptableObjects from ResourcesRoot/path.json, GameObjects and components from registered prefabs,
        /// other assets (Sprite, AudioClip, ...) as blank placeholders named after the path's last part. Cached per path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var type = typeof(T);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!Engine.prefabs.TryGetValue(path, out var prefab) || !prefab) return null;
                return type == typeof(GameObject) ? prefab as T : prefab.GetComponent<T>();
            }
            if (cache.TryGetValue((type, path), out var hit) && hit) return (T)hit;
            Object asset;
            string assetName = path.Split('/').Last();
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Path.Combine(Engine.ResourcesRoot, path + ".json");
                if (!File.Exists(file)) return null;
                asset = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            }
            else asset = (Object)Activator.CreateInstance(type, true);
            asset.name = assetName;
            cache[(type, path)] = asset;
            return (T)asset;
        }

        internal static void ClearCache() => cache.Clear();
    }

    /// <summary>Unity's JSON rules on top of Newtonsoft.Json: fields only (public or [SerializeField], not
    /// [NonSerialized], no UnityEngine.Object references), enums as numbers, objects made without running a
    /// constructor that needs arguments, lists replaced on overwrite.</summary>
    public static class JsonUtility
    {
        sealed class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t) =>
                Serialized.Fields(t).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType) && !IsStandInComponentField(f))
                                    .Cast<MemberInfo>().ToList();

            // Fields of the stand-in's own component base classes (Behaviour.m_Enabled) are not the script's data.
            static bool IsStandInComponentField(FieldInfo f) =>
                f.DeclaringType.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(f.DeclaringType);

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                // Unity writes a null string as "".
                if (p.PropertyType == typeof(string)) p.ValueProvider = new EmptyString(p.ValueProvider);
                return p;
            }

            sealed class EmptyString : IValueProvider
            {
                readonly IValueProvider inner;
                public EmptyString(IValueProvider inner) => this.inner = inner;
                public object GetValue(object target) => inner.GetValue(target) ?? "";
                public void SetValue(object target, object value) => inner.SetValue(target, value);
            }

            protected override JsonObjectContract CreateObjectContract(Type t)
            {
                var c = base.CreateObjectContract(t);
                if (!t.IsAbstract && !t.IsInterface)
                {
                    c.CreatorParameters.Clear();
                    c.OverrideCreator = _ => Serialized.New(t);
                }
                return c;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static string ToJson(object obj) => obj == null ? "" : JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonConvert.DeserializeObject<T>(json, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json)) JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }

    public static class Application
    {
        static string dataPath;
        /// <summary>Settable by the host and the tests; the folder is created on read.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity picks a folder per platform, company and product; this stub falls back to
                // a folder under the system temp path instead.
                var p = dataPath ?? Path.Combine(Path.GetTempPath(), "unity-standin", productName);
                Directory.CreateDirectory(p);
                return p;
            }
            set => dataPath = value;
        }
        /// <summary>
        /// The product name and version are fixed here, where Unity reads both from the project's
        /// player settings.
        /// </summary>
        public static string productName { get; } = "Game";
        public static string version { get; } = "1.0";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// This stub only raises a flag for the host, where Unity shuts the player down.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// Unity hands the URL to the system's default handler; this stub only writes it to
        /// standard output.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        /// <summary>Deferred to the end of the frame (or Engine.Flush()).</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!Engine.RequestLoad(sceneBuildIndex))
                Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded because it has not been added to the build settings.");
        }
        public static void LoadScene(string sceneName)
        {
            if (!Engine.RequestLoad(Engine.SceneIndex(sceneName)))
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
        }
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}

namespace UnityEngine.Serialization
{
    // The game only imports this namespace; no type of it is used.
    internal static class Serialization_Namespace { }
}
