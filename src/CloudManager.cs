using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Cloud save/load of all progress as PlayerStats XML in the native plugin's cloud storage. The
/// callbacks answer 1 on success and 0 on failure (not signed in, nothing stored, unreadable).
/// </summary>
public class CloudManager : MonoBehaviour {

	public static CloudManager instance;

	Player player;

	void Awake() {
		instance = this;
	}

	void Start() {
		setup();
	}

	void setup() {
		player = Player.instance;
	}

	public void save(Action<int> _callback) {
		if (!NpManager.instance.checkSignedIn()) { _callback(0); return; }

		var _stats = new PlayerStats();
		_stats.putIntoData();
		NPBinding.CloudServices.Save(PlayerStats.objectToString(_stats), delegate(bool _success) {
			_callback(_success ? 1 : 0);
		});
	}

	public void load(Action<int> _callback) {
		if (!NpManager.instance.checkSignedIn()) { _callback(0); return; }

		NPBinding.CloudServices.Load(delegate(bool _success, string _data) {
			PlayerStats _stats = null;
			if (_success) {
				try { _stats = PlayerStats.stringToObject(_data); }
				catch (Exception _e) { DebugManager.add("CloudManager.load : " + _e.Message); }
			}
			if (_stats == null) { _callback(0); return; }

			_stats.getFromData();
			player.artifactSlot = Mathf.Max(player.artifactSlot, Array.FindAll(player.artifacts, _a => _a != Player.ARTIFACT.none).Length);
			player.savePlayerStatAll(true);
			player.saveCommonStat();
			player.saveEtc();
			PlayerPrefs.Save();
			_callback(1);
		});
	}
}
