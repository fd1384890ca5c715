// Stand-in for Firebase Remote Config and Firebase Analytics. Remote Config values come from a plain key=value
// file that stands for the console's settings (an unknown key gives "", as the service does); Analytics prints
// each logged event.
using System;

namespace Firebase.RemoteConfig
{
    public class ConfigValue
    {
        public string StringValue { get; internal set; }
    }

    public static class FirebaseRemoteConfig
    {
        /// <summary>The settings file, read on each call; in the working directory by default.</summary>
        public static string FilePath = "remote-config.txt";

        public static ConfigValue GetValue(string key)
        {
            string value;
            UnityEngine.PlayerPrefs.readFile(FilePath).TryGetValue(key, out value);
            return new ConfigValue {StringValue = value ?? ""};
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Console.WriteLine("[analytics] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
