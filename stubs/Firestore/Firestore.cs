// Replacement of the Google.Cloud.Firestore client for the members that setup calls. Documents are
// JSON files under the folder that the setting FirestoreFolder of the program's config file names:
// <folder>/<project>/<collection>/<id>.json, and a document's sub-collection is the folder
// <collection>/<id>/<sub-collection>/ beside it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Google.Cloud.Firestore
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FirestoreDataAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class FirestorePropertyAttribute : Attribute { }

    public sealed class FirestoreDb
    {
        readonly string root;

        FirestoreDb(string root) { this.root = root; }

        public static FirestoreDb Create(string projectId)
        {
            return new FirestoreDb(Path.Combine(ConfigurationManager.AppSettings["FirestoreFolder"], projectId));
        }

        public CollectionReference Collection(string path) => new CollectionReference(Path.Combine(root, path));
    }

    public class Query
    {
        protected readonly string folder;
        readonly List<KeyValuePair<string, object>> filters;

        internal Query(string folder, List<KeyValuePair<string, object>> filters)
        {
            this.folder = folder;
            this.filters = filters;
        }

        public Query WhereEqualTo(string field, object value)
        {
            return new Query(folder, new List<KeyValuePair<string, object>>(filters) { new KeyValuePair<string, object>(field, value) });
        }

        public Task<QuerySnapshot> GetSnapshotAsync()
        {
            var docs = new List<DocumentSnapshot>();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
                {
                    var doc = new DocumentReference(Path.Combine(folder, Path.GetFileNameWithoutExtension(file))).Read();
                    if (filters.All(f => doc.Data.TryGetValue(f.Key, out JToken v) && JToken.DeepEquals(v, JToken.FromObject(f.Value))))
                        docs.Add(doc);
                }
            }
            return Task.FromResult(new QuerySnapshot(docs));
        }
    }

    public sealed class CollectionReference : Query
    {
        internal CollectionReference(string folder) : base(folder, new List<KeyValuePair<string, object>>()) { }

        public DocumentReference Document(string id) => new DocumentReference(Path.Combine(folder, id));
    }

    public sealed class DocumentReference
    {
        readonly string path;

        internal DocumentReference(string path) { this.path = path; }

        public string Id => Path.GetFileName(path);

        string File_ => path + ".json";

        public CollectionReference Collection(string path) => new CollectionReference(Path.Combine(this.path, path));

        internal DocumentSnapshot Read()
        {
            return new DocumentSnapshot(File.Exists(File_) ? JObject.Parse(File.ReadAllText(File_)) : null);
        }

        public Task<DocumentSnapshot> GetSnapshotAsync() => Task.FromResult(Read());

        public Task SetAsync(object documentData)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File_));
            File.WriteAllText(File_, JObject.FromObject(documentData).ToString());
            return Task.CompletedTask;
        }

        /// <summary>Sets the given fields of an existing document; a missing document fails.</summary>
        public Task UpdateAsync(IDictionary<string, object> updates)
        {
            JObject data = Read().Data;
            if (data == null) throw new InvalidOperationException("No document to update: " + Id);
            foreach (var u in updates) data[u.Key] = u.Value == null ? JValue.CreateNull() : JToken.FromObject(u.Value);
            File.WriteAllText(File_, data.ToString());
            return Task.CompletedTask;
        }

        public Task DeleteAsync()
        {
            if (File.Exists(File_)) File.Delete(File_);
            return Task.CompletedTask;
        }
    }

    public sealed class DocumentSnapshot
    {
        internal DocumentSnapshot(JObject data) { Data = data; }

        internal JObject Data { get; }

        public bool Exists => Data != null;

        /// <summary>Fills the [FirestoreProperty] members of a new T from the document; null when it does not exist.</summary>
        public T ConvertTo<T>() where T : new()
        {
            if (!Exists) return default(T);
            T result = new T();
            foreach (MemberInfo m in typeof(T).GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (m.GetCustomAttribute<FirestorePropertyAttribute>() == null || !Data.TryGetValue(m.Name, out JToken v)) continue;
                if (m is PropertyInfo p) p.SetValue(result, v.ToObject(p.PropertyType));
                if (m is FieldInfo f) f.SetValue(result, v.ToObject(f.FieldType));
            }
            return result;
        }
    }

    public sealed class QuerySnapshot
    {
        internal QuerySnapshot(IReadOnlyList<DocumentSnapshot> documents) { Documents = documents; }

        public IReadOnlyList<DocumentSnapshot> Documents { get; }

        public int Count => Documents.Count;
    }
}
