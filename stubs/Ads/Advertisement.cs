// Stand-in for the video ad network (Unity Ads style UnityEngine.Advertisements), written for this
// project from the game's calls; not the SDK's code. Ready once initialized and not showing; a shown
// video "plays" on a hidden scene object for VideoSeconds of game time, then answers Finished.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished, Skipped, Failed }

    public static class Advertisement
    {
        public static float VideoSeconds = 3f;
        static GameObject video;

        public static bool isInitialized { get; private set; }
        public static bool isShowing { get { return video != null && video.activeSelf && inScene(); } }
        static bool inScene() { foreach (var r in Host.roots) if (r == video) return true; return false; }

        public static void Initialize(string _gameId) { isInitialized = true; }

        public static bool IsReady() { return isInitialized && !isShowing; }

        public static void Show(Action<ShowResult> _resultCallback)
        {
            if (!IsReady()) { _resultCallback(ShowResult.Failed); return; }
            if (video == null || !inScene()) { video = new GameObject("adVideo"); video.AddComponent<AdVideo>(); }
            video.SetActive(true);
            video.GetComponent<AdVideo>().StartCoroutine(play(_resultCallback));
        }

        static IEnumerator play(Action<ShowResult> _resultCallback)
        {
            yield return new WaitForSeconds(VideoSeconds);
            video.SetActive(false);
            _resultCallback(ShowResult.Finished);
        }
    }

    /// <summary>The hidden object's behaviour that runs the video's timer.</summary>
    public class AdVideo : MonoBehaviour { }
}
