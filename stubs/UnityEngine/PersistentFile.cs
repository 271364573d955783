// Stand-in for the Unity engine: a value kept as JSON in a file under Application.persistentDataPath,
// read on first use and again whenever that path changes.
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    class PersistentFile<T> where T : new()
    {
        readonly string name;
        T value;
        string loadedFrom;

        public PersistentFile(string name)
        {
            this.name = name;
        }

        public T Value
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, name);
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    value = File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path)) : new T();
                }
                return value;
            }
        }

        public void Save()
        {
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(value));
        }
    }
}
