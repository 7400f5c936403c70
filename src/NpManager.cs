/*
 * Wraps the native plugin's billing and game services in one scene object that other managers
 * reach through instance. init and connect are coroutines that yield each frame until their plugin
 * callback sets a flag, so a caller that yields on them waits for the plugin's answer.
 * Achievements that are not sent at once collect in a queue without duplicates, and scores collect
 * as a single best value, until submitAchievements or submitLeaderboard sends them. A purchase
 * reaches GameManager.buyDia only when the store reports it as paid.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game services and store through the native plugin: products and prices at init, sign-in at
/// connect, achievements (sent now or queued until submit), the lifetime-bounty leaderboard (best
/// score, sent on submit) and gem purchases.
/// </summary>
public class NpManager : MonoBehaviour {

	public static NpManager instance;

	public enum ACHIEVEMENT {
		TimeControler,
		ThrillMania,
		SpaceControler,
		OnePunchHero,
		GiantKiller,
		DemonKiller,
		DemonHunter,
		Perfactionist,
	}

	const string LEADERBOARD_ID = "TotalBounty";

	GameManager GM;

	[HideInInspector] public bool isBillingRequested = false;
	[HideInInspector] public bool isGoogleLoginFinished = false;

	List<ACHIEVEMENT> achievementQueue = new List<ACHIEVEMENT>();
	int bestScore = -1;
	int submittedScore = -1;

	void Awake() {
		instance = this;
	}

	void Start() {
		setup();
	}

	void setup() {
		GM = GameManager.instance;
	}

	public IEnumerator init() {
		string[] _ids = GameManager.instance.shopItems_id;
		// Price text i comes from the i-th returned product, so the order of the returned list
		// decides which shop entry shows which price.
		NPBinding.Billing.RequestProducts(_ids, delegate(List<KeyValuePair<string, string>> _products) {
			for (int i = 0; i < _products.Count; i++) {
				LanguageManager.instance.setProductPriceTexts(i, _products[i].Value);
			}
			isBillingRequested = true;
		});
		// isBillingRequested is never reset, so a later call to init asks for products again but
		// no longer waits for them.
		while (!isBillingRequested) {
			yield return null;
		}
		DebugManager.add("NpManager.init : products requested");
	}

	public IEnumerator connect() {
		NPBinding.GameServices.SignIn(delegate(bool _success) {
			// The flag is set on failure too, so connect waits only for an answer; checkSignedIn
			// tells whether sign-in worked.
			isGoogleLoginFinished = true;
		});
		while (!isGoogleLoginFinished) {
			yield return null;
		}
	}

	public bool checkSignedIn() {
		return NPBinding.GameServices.IsSignedIn;
	}

	public void signIn(Action<bool> _callback) {
		NPBinding.GameServices.SignIn(_callback);
	}

	// _isImmediately false keeps it for submitAchievements (battle calls, sent at the run's end).
	public void reportAchievement(ACHIEVEMENT _achievement, bool _isImmediately = true) {
		// Only a report that the plugin accepts ends here; a refused report, and every report with
		// _isImmediately false, goes to the queue.
		if (_isImmediately && NPBinding.GameServices.ReportAchievement(_achievement.ToString())) {
			return;
		}
		if (!achievementQueue.Contains(_achievement)) {
			achievementQueue.Add(_achievement);
		}
	}

	public void submitAchievements() {
		if (!checkSignedIn()) return;
		// Queued reports are sent once and their results are not checked; when not signed in, the
		// queue is kept for a later call.
		for (int i = 0; i < achievementQueue.Count; i++) {
			NPBinding.GameServices.ReportAchievement(achievementQueue[i].ToString());
		}
		achievementQueue.Clear();
	}

	public void reportLeaderboard(int _score) {
		// Only the highest score is kept: reports of 500 and then 300 leave bestScore at 500.
		if (_score > bestScore) {
			bestScore = _score;
		}
	}

	public void submitLeaderboard() {
		// submittedScore moves only when the plugin accepts the score, so a refused score is sent
		// again on the next submit; with both at -1, nothing is sent before a score is reported.
		if (bestScore > submittedScore && NPBinding.GameServices.ReportScore(LEADERBOARD_ID, bestScore)) {
			submittedScore = bestScore;
		}
	}

	public void openAchievement() {
		if (checkSignedIn()) { NPBinding.GameServices.ShowAchievementsUI(); return; }
		// When not signed in, the achievements screen opens only after a sign-in that succeeds.
		signIn(delegate(bool _success) { if (_success) NPBinding.GameServices.ShowAchievementsUI(); });
	}

	public void openLeaderboard() {
		if (checkSignedIn()) { NPBinding.GameServices.ShowLeaderboardUI(LEADERBOARD_ID); return; }
		signIn(delegate(bool _success) { if (_success) NPBinding.GameServices.ShowLeaderboardUI(LEADERBOARD_ID); });
	}

	public void purchaseIAP(string _id) {
		NPBinding.Billing.BuyProduct(_id, delegate(string _productId, bool _isPaid) {
			if (_isPaid) {
				GM.buyDia(_productId);
			} else {
				DebugManager.add("NpManager.purchaseIAP : not paid " + _productId);
			}
		});
	}
}
