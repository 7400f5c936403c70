// Stand-in for the native-plugins SDK's NPBinding (network, Twitter, game services, billing, cloud
// storage), written for this project from the game's calls; not the plug-in's code. Sign-in
// succeeds; achievements and scores stay in memory and their "UI" prints them to stdout; billing
// lists prices and answers purchases unpaid unless a test calls Billing.setPaidForTests(true);
// cloud storage keeps one string in $NP_CLOUD_FILE (default ./cloud.txt).
using System;
using System.Collections.Generic;
using System.IO;

public static class NPBinding
{
    public static class NetworkConnectivity { public static bool IsConnected { get { return true; } } }

    public static class Twitter { public static bool Initialise() { return true; } }

    public static class GameServices
    {
        public static bool IsSignedIn { get; private set; }
        // unlocked achievement ids in report order; best score per leaderboard id
        public static readonly List<string> Achievements = new List<string>();
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public static void SignIn(Action<bool> _onDone)
        {
            IsSignedIn = true;
            if (_onDone != null) _onDone(true);
        }

        public static bool ReportAchievement(string _id)
        {
            if (!IsSignedIn) return false;
            if (!Achievements.Contains(_id)) Achievements.Add(_id);
            return true;
        }

        public static bool ReportScore(string _leaderboardId, long _score)
        {
            if (!IsSignedIn) return false;
            long _old;
            if (!Scores.TryGetValue(_leaderboardId, out _old) || _score > _old) Scores[_leaderboardId] = _score;
            return true;
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[Achievements] " + (Achievements.Count == 0 ? "(none)" : string.Join(", ", Achievements)));
        }

        public static void ShowLeaderboardUI(string _leaderboardId)
        {
            long _score;
            Console.WriteLine("[Leaderboard " + _leaderboardId + "] " + (Scores.TryGetValue(_leaderboardId, out _score) ? "1. you " + _score : "(no scores)"));
        }
    }

    public static class Billing
    {
        static readonly string[] prices = { "$0.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99" };
        static bool isPaid;

        // only tests call this: later purchases answer paid (true) or unpaid
        public static void setPaidForTests(bool _paid) { isPaid = _paid; }

        // answers (id, price) for each requested id, in order
        public static void RequestProducts(string[] _ids, Action<List<KeyValuePair<string, string>>> _onDone)
        {
            var _list = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < _ids.Length; i++) _list.Add(new KeyValuePair<string, string>(_ids[i], prices[i % prices.Length]));
            _onDone(_list);
        }

        // answers (id, paid)
        public static void BuyProduct(string _id, Action<string, bool> _onDone)
        {
            Console.WriteLine("[Store] purchase " + _id + (isPaid ? ": paid" : ": failed (not paid)"));
            _onDone(_id, isPaid);
        }
    }

    public static class CloudServices
    {
        static string path
        {
            get { string _p = Environment.GetEnvironmentVariable("NP_CLOUD_FILE"); return string.IsNullOrEmpty(_p) ? "cloud.txt" : _p; }
        }

        public static void Save(string _data, Action<bool> _onDone)
        {
            bool _ok = true;
            try { File.WriteAllText(path, _data); } catch (Exception) { _ok = false; }
            _onDone(_ok);
        }

        // answers (false, null) when nothing is stored
        public static void Load(Action<bool, string> _onDone)
        {
            string _data = File.Exists(path) ? File.ReadAllText(path) : null;
            _onDone(!string.IsNullOrEmpty(_data), _data);
        }
    }
}
