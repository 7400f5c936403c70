// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics.UnityAnalytics), written for this
// project from the game's calls; not Unity's code. Each event is kept in Events and appended as a
// line "name key=value ..." to $ANALYTICS_LOG (default ./analytics.log).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static readonly List<string> Events = new List<string>();
        public static string AppId { get; private set; }

        public static void StartSDK(string _appId) { AppId = _appId; }

        public static void CustomEvent(string _name, IDictionary<string, object> _data)
        {
            string _line = _name + (_data == null ? "" : string.Concat(_data.Select(p => " " + p.Key + "=" + p.Value)));
            Events.Add(_line);
            string _log = Environment.GetEnvironmentVariable("ANALYTICS_LOG");
            try { File.AppendAllText(string.IsNullOrEmpty(_log) ? "analytics.log" : _log, _line + "\n"); } catch (IOException) { }
        }
    }
}
