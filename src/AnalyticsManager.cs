/*
 * Starts Unity Analytics and records how players answer in-game prompts. Awake stores the
 * component in the static instance. The init coroutine starts the SDK, waits a frame, then logs
 * through DebugManager. report sends two custom events for each answer.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class AnalyticsManager : MonoBehaviour {

	public static AnalyticsManager instance;

	void Awake() {
		instance = this;
	}

	void Update() {
	}

	public IEnumerator init() {

		UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_APP_ID");

		yield return null;

		DebugManager.add("uAnalytics inited");
	}





	string string_yes = "yes";
	string string_no = "no";
	string string_click = "click";
	string string_underbar = "_";
	
	public enum INDUCE {
		isItFun,
		rateUs,
		beStronger,
		shareBossKilled,
		introduce,
		sharePurchased,
	}

	public void report(INDUCE _induce, bool _yes) {

		var _induceStr = _induce.ToString();

		// The yes and no values are always opposite 1/0 pairs, so summing either one across these
		// events counts the answers of that kind.
		UnityAnalytics.CustomEvent(_induceStr, new Dictionary<string, object> {
			{ string_yes, _yes ? 1 : 0 },
			{ string_no, _yes ? 0 : 1 },
			{ string_click, 1 },
		});

		var _event = Str.New(_induceStr, string_underbar, _yes ? string_yes : string_no);
		
		UnityAnalytics.CustomEvent(_event, new Dictionary<string, object> {
			{ string_click, 1 },
		});

		print(_event);
	}





}
