// Stand-in for the JPush push-notification SDK (JPush.JPushBinding): a push service is not rebuilt.
// It keeps the registration, the alias and the tags the game sets.
using System.Collections.Generic;

namespace JPush
{
    public static class JPushBinding
    {
        static readonly HashSet<string> s_tags = new HashSet<string>();

        /// <summary>The GameObject the native side would call back.</summary>
        static string s_callbackObjectName;
        static bool s_debug;

        public static string Alias { get; private set; }

        public static string[] Tags
        {
            get
            {
                lock (s_tags)
                    return new List<string>(s_tags).ToArray();
            }
        }

        public static void Init(string gameObjectName)
        {
            s_callbackObjectName = gameObjectName;
        }

        public static void SetDebug(bool enable)
        {
            s_debug = enable;
        }

        public static void SetAlias(int sequence, string alias)
        {
            Alias = alias;
        }

        public static void SetTags(int sequence, List<string> tags)
        {
            lock (s_tags)
            {
                s_tags.Clear();
                s_tags.UnionWith(tags);
            }
        }

        public static void AddTags(int sequence, List<string> tags)
        {
            lock (s_tags)
                s_tags.UnionWith(tags);
        }

        public static void DeleteTags(int sequence, List<string> tags)
        {
            lock (s_tags)
                s_tags.ExceptWith(tags);
        }

        public static void CleanTags(int sequence)
        {
            lock (s_tags)
                s_tags.Clear();
        }
    }
}
