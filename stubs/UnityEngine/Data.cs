// Stand-in for the Unity engine (not the real engine): PlayerPrefs (kept in a file), Resources (JSON, text and WAV files), ScriptableObject, TextAsset and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Held in memory; Save writes them all to EngineHost.PrefsFile (one JSON array of type, key and
    /// value a line), which the first access of a run reads.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs;

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(EngineHost.PrefsFile))
                    {
                        foreach (string[] e in File.ReadAllLines(EngineHost.PrefsFile).Select(l => JsonSerializer.Deserialize<string[]>(l)))
                        {
                            prefs[e[1]] = e[0] == "i" ? int.Parse(e[2], CultureInfo.InvariantCulture) : e[0] == "f" ? float.Parse(e[2], CultureInfo.InvariantCulture) : (object)e[2];
                        }
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void Save() => File.WriteAllLines(EngineHost.PrefsFile, Prefs.Select(p => JsonSerializer.Serialize(new[]
            { p.Value is int ? "i" : p.Value is float ? "f" : "s", p.Key, Convert.ToString(p.Value, CultureInfo.InvariantCulture) })));

        /// <summary>
        /// Not in Unity: forgets the prefs held in memory, so the next access reads the file again
        /// and any values set since the last Save are lost.
        /// </summary>
        internal static void Reset() => prefs = null;
    }

    /// <summary>
    /// Resources/&lt;path&gt;.json becomes a ScriptableObject of the asked type (its serialized fields
    /// by name); Resources/&lt;path&gt;.txt a TextAsset; Resources/&lt;path&gt;.wav an AudioClip of the file's
    /// length. A loaded asset is the same object on each load.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out Object asset))
            {
                return asset;
            }
            string file = Path.Combine(EngineHost.ResourcesRoot, path);
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
            {
                asset = new TextAsset(File.ReadAllText(file + ".txt"));
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file + ".json"))
            {
                using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                {
                    asset = ScriptableObject.Create(type, so => Fill(so, json.RootElement));
                }
            }
            else if (type.IsAssignableFrom(typeof(AudioClip)) && File.Exists(file + ".wav"))
            {
                // Only a name and a length in seconds go into the clip, whereas Unity imports the
                // file's samples as well.
                asset = AudioClip.Create(Path.GetFileName(path), WavLength(file + ".wav"));
            }
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                loaded[(path, type)] = asset;
            }
            return asset;
        }

        /// <summary>
        /// Seconds of a RIFF WAVE file: the size of its data chunk over the byte rate in its fmt chunk.
        /// </summary>
        private static float WavLength(string file)
        {
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                reader.BaseStream.Position = 12;
                int byteRate = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string id = new string(reader.ReadChars(4));
                    int size = reader.ReadInt32();
                    long next = reader.BaseStream.Position + size + (size & 1);
                    if (id == "fmt ")
                    {
                        reader.BaseStream.Position += 8;
                        byteRate = reader.ReadInt32();
                    }
                    else if (id == "data")
                    {
                        return (float)size / byteRate;
                    }
                    reader.BaseStream.Position = next;
                }
            }
            return 0f;
        }

        private static void Fill(object target, JsonElement json)
        {
            foreach (FieldInfo f in Object.SerializedFields(target.GetType()))
            {
                if (json.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(target, Read(value, f.FieldType));
                }
            }
        }

        /// <summary>
        /// Primitives, strings, enums (by name or number), arrays and lists, and plain serializable
        /// classes and structs; references to engine objects are left empty.
        /// </summary>
        private static object Read(JsonElement json, Type type)
        {
            if (json.ValueKind == JsonValueKind.Null || typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            if (type == typeof(string))
            {
                return json.GetString();
            }
            if (type.IsEnum)
            {
                return json.ValueKind == JsonValueKind.Number ? Enum.ToObject(type, json.GetInt64()) : Enum.Parse(type, json.GetString());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText(), type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray)
            {
                object[] items = json.EnumerateArray().Select(e => Read(e, type.GetElementType())).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in json.EnumerateArray())
                {
                    list.Add(Read(e, type.GetGenericArguments()[0]));
                }
                return list;
            }
            object plain = Object.New(type);
            Fill(plain, json);
            return plain;
        }

        /// <summary>
        /// Not in Unity: empties the cache, so later loads read the files afresh and give new
        /// objects.
        /// </summary>
        internal static void Reset() => loaded.Clear();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Create(typeof(T), null);

        /// <summary>
        /// A new instance, filled before its Awake and OnEnable.
        /// </summary>
        internal static ScriptableObject Create(Type type, Action<ScriptableObject> fill)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            fill?.Invoke(so);
            so.Send("Awake");
            so.Send("OnEnable");
            return so;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to standard output, marking warnings and errors only with a text prefix, unlike
        /// Unity, which sends each message to its Console and log with its log type and a stack
        /// trace.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}
