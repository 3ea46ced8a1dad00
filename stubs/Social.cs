// Stand-in for Unity's Social API and the achievements service behind it (UnityEngine.SocialPlatforms), which
// needs a game-services account and can't be reached here. It keeps and prints what is reported.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            SocialPlatforms.Local.ReportProgress(achievementID, progress, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public static class Local
    {
        public static readonly Dictionary<string, double> reported = new Dictionary<string, double>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported[achievementID] = progress;
            Console.WriteLine("achievement " + achievementID + ": " + progress + "%");
            callback(true);
        }
    }
}
