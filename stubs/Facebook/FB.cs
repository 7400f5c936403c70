// Stand-in for the Facebook SDK (FB, FBResult, Facebook.HttpMethod), written for this project from
// the game's calls; not the SDK's code. Init and Login succeed; API writes each posted form (message
// text and image bytes) into $FB_POSTS_DIR (default ./fb_posts) and answers without error.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST }
}

public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }
    public FBResult(string _text, string _error = null) { Text = _text; Error = _error; }
}

public static class FB
{
    /// <summary>Messages of every API post, in order (for the host and tests).</summary>
    public static readonly List<string> PostedMessages = new List<string>();

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }

    public static void Init(Action _onInitComplete, Action<bool> _onHideUnity)
    {
        IsInitialized = true;
        if (_onInitComplete != null) _onInitComplete();
    }

    public static void Login(string _scope, Action<FBResult> _callback)
    {
        IsLoggedIn = true;
        if (_callback != null) _callback(new FBResult("{\"is_logged_in\":true}"));
    }

    public static void API(string _query, Facebook.HttpMethod _method, Action<FBResult> _callback, WWWForm _form)
    {
        string _dir = Environment.GetEnvironmentVariable("FB_POSTS_DIR");
        if (string.IsNullOrEmpty(_dir)) _dir = "fb_posts";
        Directory.CreateDirectory(_dir);
        int _n = Directory.GetFiles(_dir, "post_*.txt").Length + 1;
        string _message = "";
        foreach (var f in _form.fields) if (f.Key == "message") _message = f.Value;
        File.WriteAllText(Path.Combine(_dir, "post_" + _n + ".txt"), _message);
        foreach (var f in _form.files) File.WriteAllBytes(Path.Combine(_dir, "post_" + _n + "_" + f.fileName), f.data);
        PostedMessages.Add(_message);
        if (_callback != null) _callback(new FBResult("{\"id\":\"post_" + _n + "\"}"));
    }

    public static class AppEvents
    {
        public static void LogEvent(string _eventName) { }
    }
}
