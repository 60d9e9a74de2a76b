// Stand-in for Unity's PlayerPrefs (typed, kept in a file between runs; folder from PLAYER_PREFS_DIR) and JsonUtility (public and [SerializeField] fields of [Serializable] classes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("PLAYER_PREFS_DIR");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
                }
                return Path.Combine(folder, "playerprefs.json");
            }
        }

        static Store Prefs
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        internal static void Unload() => store = null;

        static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            Prefs.ints.Remove(key);
            Prefs.floats.Remove(key);
            Prefs.strings.Remove(key);
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // Every set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) => Prefs.floats.TryGetValue(key, out float value) ? value : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Set(Prefs.ints, key, value);

        public static void SetFloat(string key, float value) => Set(Prefs.floats, key, value);

        public static void SetString(string key, string value) => Set(Prefs.strings, key, value);
    }

    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Unity's serializer skips readonly and [NonSerialized] fields and needs
            // [Serializable] on nested types. This stub takes every public or [SerializeField]
            // field on any type.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        public static T FromJson<T>(string json)
        {
            // Malformed JSON throws JsonException here, while Unity's JsonUtility throws
            // ArgumentException.
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return (T)Read(document.RootElement, typeof(T));
            }
        }

        static object Read(JsonElement element, Type type)
        {
            if (type == typeof(string))
            {
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.ValueKind == JsonValueKind.Null ? null : element.GetRawText();
            }
            if (type == typeof(bool))
            {
                return element.ValueKind == JsonValueKind.True;
            }
            if (type.IsPrimitive)
            {
                return element.ValueKind == JsonValueKind.Number ? Convert.ChangeType(element.GetDouble(), type, CultureInfo.InvariantCulture) : Activator.CreateInstance(type);
            }
            // Top-level arrays and lists are read here, though Unity's JsonUtility rejects them
            // unless they are wrapped in an object.
            if (element.ValueKind == JsonValueKind.Array)
            {
                Type itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                foreach (JsonElement item in element.EnumerateArray())
                {
                    items.Add(Read(item, itemType));
                }
                if (!type.IsArray)
                {
                    return items;
                }
                Array array = Array.CreateInstance(itemType, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (element.ValueKind != JsonValueKind.Object)
            {
                return null;
            }
            object result = Activator.CreateInstance(type, true);
            foreach (FieldInfo field in Fields(type))
            {
                if (element.TryGetProperty(field.Name, out JsonElement value))
                {
                    field.SetValue(result, Read(value, field.FieldType));
                }
            }
            return result;
        }

        public static string ToJson(object obj)
        {
            StringBuilder text = new StringBuilder();
            Write(text, obj);
            return text.ToString();
        }

        static void Write(StringBuilder text, object value)
        {
            switch (value)
            {
                case null:
                    text.Append("null");
                    break;
                case string s:
                    text.Append(JsonSerializer.Serialize(s));
                    break;
                case bool b:
                    text.Append(b ? "true" : "false");
                    break;
                case IFormattable number when value.GetType().IsPrimitive:
                    text.Append(number.ToString(null, CultureInfo.InvariantCulture));
                    break;
                case IEnumerable items:
                    text.Append('[');
                    string separator = "";
                    foreach (object item in items)
                    {
                        text.Append(separator);
                        Write(text, item);
                        separator = ",";
                    }
                    text.Append(']');
                    break;
                default:
                    text.Append('{');
                    string comma = "";
                    foreach (FieldInfo field in Fields(value.GetType()))
                    {
                        text.Append(comma).Append(JsonSerializer.Serialize(field.Name)).Append(':');
                        Write(text, field.GetValue(value));
                        comma = ",";
                    }
                    text.Append('}');
                    break;
            }
        }
    }
}
