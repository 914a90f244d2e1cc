// Stand-in for UnityEngine.PlayerPrefs: string/int/float values kept in a JSON file (floats written with a decimal point so they reload as floats).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (var p in doc.RootElement.EnumerateObject())
            {
                var v = p.Value;
                if (v.ValueKind == JsonValueKind.String) values[p.Name] = v.GetString();
                else if (v.ValueKind == JsonValueKind.Number)
                {
                    var raw = v.GetRawText();
                    values[p.Name] = raw.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0 ? (object)v.GetSingle() : v.GetInt32();
                }
            }
        }

        /// <summary>Writes every value to the file given to StubEngine.Reset.</summary>
        public static void Save()
        {
            // With no file given to Load, Save writes nothing; values reach the file only through
            // this call and never on quit, unlike Unity, which keeps its preferences on disk and
            // also writes them when the application quits.
            if (path == null) return;
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                w.WriteStartObject();
                foreach (var kv in values)
                {
                    w.WritePropertyName(kv.Key);
                    switch (kv.Value)
                    {
                        case string s: w.WriteStringValue(s); break;
                        case int i: w.WriteNumberValue(i); break;
                        case float f:
                            var text = f.ToString("R", CultureInfo.InvariantCulture);
                            if (text.IndexOfAny(new[] { '.', 'E' }) < 0) text += ".0";
                            w.WriteRawValue(text);
                            break;
                    }
                }
                w.WriteEndObject();
            }
            File.WriteAllText(path, Encoding.UTF8.GetString(ms.ToArray()));
        }

        public static void DeleteKey(string key) => values.Remove(key);

        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static void SetFloat(string key, float value) => values[key] = value;

        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static float GetFloat(string key, float defaultValue)
            => values.TryGetValue(key, out var v) ? v is float f ? f : v is int i ? i : defaultValue : defaultValue;
    }
}
