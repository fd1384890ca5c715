using Firebase.Analytics;
using Firebase.RemoteConfig;

public static class FirebaseManager
{
    /// <summary>
    /// The Remote Config string for the key; "" when the key is not set.
    /// </summary>
    public static string GetValue(string key)
    {
        return FirebaseRemoteConfig.GetValue(key).StringValue;
    }

    public static void LogEvent(string name, string parameterName, string parameterValue)
    {
        FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
    }
}
