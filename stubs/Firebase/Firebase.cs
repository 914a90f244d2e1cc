// Stand-in for Firebase Realtime Database (Firebase.Database): one in-process tree, saved as JSON to the file the host sets; answers through tasks off the main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        // The tree holds Dictionary<string, object> nodes and string, long, double or bool leaves;
        // arrays are kept as nodes with index keys, as Firebase stores them.
        internal static readonly object gate = new object();
        internal static object root;
        static string storeFile;

        /// <summary>Stand-in only: the file the tree is kept in; loads it when it exists, else starts empty.</summary>
        public static void SetStoreFile(string path)
        {
            lock (gate)
            {
                storeFile = path;
                root = File.Exists(path) ? FromJson(JsonDocument.Parse(File.ReadAllText(path)).RootElement) : null;
            }
        }

        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(Split(path));
        }

        internal static string[] Split(string path)
        {
            return path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        }

        internal static object Get(string[] path)
        {
            object node = root;
            foreach (string key in path)
                node = node is Dictionary<string, object> d && d.TryGetValue(key, out object child) ? child : null;
            return node;
        }

        internal static void Set(string[] path, object value)
        {
            root = SetIn(root, path, 0, value);
            if (storeFile != null)
                File.WriteAllText(storeFile, JsonSerializer.Serialize(Export(root), new JsonSerializerOptions { WriteIndented = true }));
        }

        static object SetIn(object node, string[] path, int i, object value)
        {
            if (i == path.Length)
                return value;
            // Copied, not changed in place, so snapshots handed out before keep their values.
            var d = node is Dictionary<string, object> old ? new Dictionary<string, object>(old) : new Dictionary<string, object>();
            d.TryGetValue(path[i], out object child);
            child = SetIn(child, path, i + 1, value);
            if (child == null) d.Remove(path[i]); else d[path[i]] = child;
            return d.Count == 0 ? null : d;
        }

        /// <summary>A value given by the game, as the tree keeps it; empty nodes are no value.</summary>
        internal static object Import(object v)
        {
            switch (v)
            {
                case null: return null;
                case string _: case bool _: return v;
                case int _: case long _: case short _: case byte _: case uint _: return Convert.ToInt64(v);
                case float _: case double _: case decimal _:
                    double x = Convert.ToDouble(v);
                    return x == Math.Floor(x) && Math.Abs(x) < 9e15 ? (object)(long)x : x;
                case IDictionary map:
                    var d = new Dictionary<string, object>();
                    foreach (DictionaryEntry e in map)
                    {
                        object c = Import(e.Value);
                        if (c != null) d[e.Key.ToString()] = c;
                    }
                    return d.Count == 0 ? null : d;
                case IList list:
                    var l = new Dictionary<string, object>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        object c = Import(list[i]);
                        if (c != null) l[i.ToString()] = c;
                    }
                    return l.Count == 0 ? null : l;
                default: throw new ArgumentException("Firebase can't store a " + v.GetType());
            }
        }

        /// <summary>A fresh copy of a node as the SDK hands it out: a node whose keys are all indexes,
        /// more than half of them used, becomes List<object> (gaps null), any other node Dictionary<string, object>.</summary>
        internal static object Export(object v)
        {
            if (!(v is Dictionary<string, object> d))
                return v;
            bool indexes = d.Keys.All(k => int.TryParse(k, out int n) && n >= 0 && n.ToString() == k);
            int max = indexes ? d.Keys.Max(int.Parse) : 0;
            if (indexes && d.Count * 2 > max + 1)
            {
                var list = new List<object>(new object[max + 1]);
                foreach (var e in d) list[int.Parse(e.Key)] = Export(e.Value);
                return list;
            }
            return d.ToDictionary(e => e.Key, e => Export(e.Value));
        }

        static object FromJson(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return Import(e.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value)));
                case JsonValueKind.Array: return Import(e.EnumerateArray().Select(FromJson).ToList());
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long n) ? (object)n : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }

    public class DatabaseReference
    {
        readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(path.Concat(FirebaseDatabase.Split(pathString)).ToArray());
        }

        /// <summary>Applied (and saved) at once, as the SDK applies a local write before the server
        /// confirms it. Tasks here complete at once; a continuation without a scheduler still runs
        /// on the thread pool, off the main thread, as with the SDK.</summary>
        public Task SetValueAsync(object value)
        {
            lock (FirebaseDatabase.gate) FirebaseDatabase.Set(path, FirebaseDatabase.Import(value));
            return Task.CompletedTask;
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            lock (FirebaseDatabase.gate) return Task.FromResult(new DataSnapshot(FirebaseDatabase.Get(path)));
        }

        /// <summary>Runs the handler on the current value; a success stores what it leaves in MutableData.Value.</summary>
        public Task<DataSnapshot> RunTransaction(Func<MutableData, TransactionResult> transaction)
        {
            lock (FirebaseDatabase.gate)
            {
                TransactionResult result = transaction(new MutableData { Value = FirebaseDatabase.Export(FirebaseDatabase.Get(path)) });
                if (result.IsSuccess)
                    FirebaseDatabase.Set(path, FirebaseDatabase.Import(result.data.Value));
                return Task.FromResult(new DataSnapshot(FirebaseDatabase.Get(path)));
            }
        }
    }

    public class DataSnapshot
    {
        readonly object node;

        internal DataSnapshot(object node)
        {
            this.node = node;
        }

        public object Value => FirebaseDatabase.Export(node);
        public bool Exists => node != null;

        public DataSnapshot Child(string path)
        {
            object n = node;
            foreach (string key in FirebaseDatabase.Split(path))
                n = n is Dictionary<string, object> d && d.TryGetValue(key, out object c) ? c : null;
            return new DataSnapshot(n);
        }
    }

    public class MutableData
    {
        public object Value { get; set; }
    }

    public class TransactionResult
    {
        internal MutableData data;
        public bool IsSuccess => data != null;

        public static TransactionResult Success(MutableData resultData)
        {
            return new TransactionResult { data = resultData };
        }
    }
}
