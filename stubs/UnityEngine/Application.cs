// Stand-in for the Unity engine's Application, Debug and Time. Unity is not on these machines.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for every Debug message, from whichever thread logged it.</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>Where saves and PlayerPrefs live; it can be pointed elsewhere (tests use a temporary folder).</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>
        /// Only reports a local-area connection or none, going by whether any network interface is
        /// up; unlike Unity, this stub never returns ReachableViaCarrierDataNetwork.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
                handler(condition, stackTrace, type);
        }
    }

    /// <summary>Writes to the console and to Application.logMessageReceived listeners.</summary>
    public static class Debug
    {
        static void Write(object message, string stackTrace, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
                Console.WriteLine(text);
            else
                Console.WriteLine(type + ": " + text);
            Application.RaiseLog(text, stackTrace, type);
        }

        public static void Log(object message)
        {
            // Listeners get an empty stack trace for plain logs and warnings here, while Unity
            // normally fills one in.
            Write(message, "", LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, "", LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, Environment.StackTrace, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static int frameCount { get; private set; }

        /// <summary>
        /// The clock and frame count move only when this is called; Unity advances them itself
        /// every frame.
        /// </summary>
        internal static void Advance(float delta)
        {
            deltaTime = delta;
            time += delta;
            frameCount++;
        }
    }
}
