using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

/// <summary>
/// Full-screen ads between screens; only their network start-up is used by the game.
/// </summary>
public class InterstitialAdsManager : MonoBehaviour {

	public static InterstitialAdsManager instance;

	const string GAME_ID = "YOUR_ADS_GAME_ID";

	void Awake() {
		instance = this;
	}

	public IEnumerator init() {
		Advertisement.Initialize(GAME_ID);
		yield return null;
		DebugManager.add("InterstitialAdsManager inited");
	}
}
