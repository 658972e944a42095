// Stand-in for the Save Game Free asset (BayatGames.SaveGameFree): the same calls, saving each
// object as a real XML file named after its identifier under Application.persistentDataPath.
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

namespace BayatGames.SaveGameFree.Serializers
{
    public interface ISaveGameSerializer
    {
        void Serialize<T>(T obj, Stream stream, Encoding encoding);

        T Deserialize<T>(Stream stream, Encoding encoding);
    }

    public class SaveGameXmlSerializer : ISaveGameSerializer
    {
        public void Serialize<T>(T obj, Stream stream, Encoding encoding)
        {
            using (StreamWriter writer = new StreamWriter(stream, encoding))
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
        }

        public T Deserialize<T>(Stream stream, Encoding encoding)
        {
            using (StreamReader reader = new StreamReader(stream, encoding))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}

namespace BayatGames.SaveGameFree
{
    using BayatGames.SaveGameFree.Serializers;

    public static class SaveGame
    {
        static string PathOf(string identifier)
        {
            return Path.Combine(Application.persistentDataPath, identifier);
        }

        public static void Save<T>(string identifier, T obj, ISaveGameSerializer serializer)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            using (FileStream stream = File.Create(PathOf(identifier)))
                serializer.Serialize(obj, stream, Encoding.UTF8);
        }

        /// <summary>The saved object, or defaultValue when nothing was saved under that identifier.</summary>
        public static T Load<T>(string identifier, T defaultValue, ISaveGameSerializer serializer)
        {
            string path = PathOf(identifier);
            if (!File.Exists(path))
            {
                Debug.Log("[SaveGame] no save " + identifier + " yet, starting from the default");
                return defaultValue;
            }
            using (FileStream stream = File.OpenRead(path))
            {
                T result = serializer.Deserialize<T>(stream, Encoding.UTF8);
                Debug.Log("[SaveGame] loaded " + identifier + " from " + path);
                return result;
            }
        }
    }
}
