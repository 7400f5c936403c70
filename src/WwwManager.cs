using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Coupon check with the coupon server, whose address is the COUPON_SERVER_URL setting (for
/// example http://127.0.0.1:8642/). The server answers "SUCCESS ITEM" or "FAILED"; a missing
/// setting or an unreachable server answer ("FAILED", "").
/// </summary>
public class WwwManager : MonoBehaviour {

	public static WwwManager instance;

	const string STATE_SUCCESS = "SUCCESS";
	const string STATE_FAILED = "FAILED";

	void Awake() {
		instance = this;
	}

	public void checkCoupon(string _code, Action<string, string> _callback) {
		string _server = Environment.GetEnvironmentVariable("COUPON_SERVER_URL");
		if (string.IsNullOrEmpty(_server)) {
			_callback(STATE_FAILED, string.Empty);
			return;
		}
		StartCoroutine(coCheckCoupon(_server.TrimEnd('/') + "/?code=" + WWW.EscapeURL(_code ?? string.Empty), _callback));
	}

	IEnumerator coCheckCoupon(string _url, Action<string, string> _callback) {
		WWW _www = new WWW(_url);
		while (!_www.isDone) {
			yield return null;
		}

		string[] _answer = string.IsNullOrEmpty(_www.error) && _www.text != null
			? _www.text.Trim().Split(' ') : new string[0];
		if (_answer.Length >= 2 && _answer[0] == STATE_SUCCESS) {
			_callback(STATE_SUCCESS, _answer[1]);
		} else {
			DebugManager.add("WwwManager.checkCoupon : " + (_www.error ?? _www.text));
			_callback(STATE_FAILED, string.Empty);
		}
	}
}
