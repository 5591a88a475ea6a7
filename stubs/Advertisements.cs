// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched or shown; it
// prints what it loads and shows. A placement is shown only after it was loaded, once per load.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static readonly HashSet<string> loaded = new HashSet<string>();

        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static void Load(string placementId)
        {
            loaded.Add(placementId);
            Console.WriteLine("ad loaded: " + placementId);
        }

        public static bool IsReady(string placementId)
        {
            return loaded.Contains(placementId);
        }

        public static void Show(string placementId)
        {
            if (loaded.Remove(placementId))
            {
                Console.WriteLine("ad shown: " + placementId);
            }
        }

        public static class Banner
        {
            public static void Show(string placementId)
            {
                Console.WriteLine("banner shown: " + placementId);
            }
        }
    }
}
