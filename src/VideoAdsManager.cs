using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

/// <summary>
/// Rewarded video ads for the upgrade screen's free bonuses. isShowingAd stays true from showAd
/// until the network reports the video's end; UpgradeScene polls it and then pays the reward.
/// </summary>
public class VideoAdsManager : MonoBehaviour {

	public static VideoAdsManager instance;

	const string GAME_ID = "YOUR_ADS_GAME_ID";

	[HideInInspector] public bool isShowingAd = false;

	void Awake() {
		instance = this;
	}

	public IEnumerator init() {
		Advertisement.Initialize(GAME_ID);
		yield return null;
		DebugManager.add("VideoAdsManager inited");
	}

	public bool isReady() {
		return !isShowingAd && Advertisement.IsReady();
	}

	public void showAd() {
		if (!isReady()) return;
		isShowingAd = true;
		Advertisement.Show(delegate(ShowResult _result) {
			DebugManager.add("VideoAdsManager : " + _result);
			isShowingAd = false;
		});
	}
}
