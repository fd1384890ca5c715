// Stand-in for the Adjust SDK (com.adjust.sdk): trackEvent records and prints the tracked event token.
using System;
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public readonly string eventToken;
        public AdjustEvent(string eventToken) { this.eventToken = eventToken; }
    }

    public static class Adjust
    {
        public static readonly List<string> tracked = new List<string>();

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            tracked.Add(adjustEvent.eventToken);
            Console.WriteLine("[adjust] event " + adjustEvent.eventToken);
        }
    }
}
