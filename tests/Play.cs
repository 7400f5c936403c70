// Test helper: a fresh game built by the example's scene code, with its saved data, cloud file,
// posts and logs in a folder of its own, driven by frames, keys and taps as a player would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
	public const float frame = 1f / 60f;
	public readonly string dir;

	/// <summary>
	/// _saved seeds the saved data (key, value) before the game starts.
	/// </summary>
	public Play (SystemLanguage _language = SystemLanguage.English, params (string, object)[] _saved)
	{
		dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("NP_CLOUD_FILE", Path.Combine(dir, "cloud.txt"));
		Environment.SetEnvironmentVariable("FB_POSTS_DIR", Path.Combine(dir, "posts"));
		Environment.SetEnvironmentVariable("ANALYTICS_LOG", Path.Combine(dir, "analytics.log"));
		Host.usePrefs(Path.Combine(dir, "prefs.txt"));
		Host.setLanguage(_language);
		Host.seed(7);
		Scene.build();
		if (_saved.Length == 0) return;
		// A first start writes a whole save; the seeded values then replace some of it.
		foreach (var (key, value) in _saved) {
			if (value is string s) PlayerPrefs.SetString(key, s);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetInt(key, Convert.ToInt32(value));
		}
		PlayerPrefs.Save();
		Scene.build();
	}

	/// <summary>Starts the game again on the same saved data.</summary>
	public void restart ()
	{
		Host.usePrefs(Path.Combine(dir, "prefs.txt"));
		Scene.build();
	}

	public static (string, object)[] tutorialsSeen = {
		("tutorialPlayed_0", 1), ("tutorialPlayed_1", 1), ("tutorialPlayed_2", 1), ("tutorialPlayed_3", 1), ("tutorialPlayed_4", 1)
	};

	public GameManager GM => GameManager.instance;
	public Player player => Player.instance;
	public string screen => Scene.screen();
	public string lastSound => Host.sounds.Count > 0 ? Host.sounds[Host.sounds.Count - 1] : null;

	public void wait (float _seconds) => Host.run(_seconds);
	public void key (KeyCode _key) { Host.pressKey(_key); Host.frame(frame); }
	public void tap (string _target, string _method, object _arg = null)
	{
		Assert.StartsWith("tapped", Scene.tap(_target, _method, _arg?.ToString()));
		Host.frame(frame);
	}

	/// <summary>Runs frames until _done holds (at most _seconds of game time).</summary>
	public void until (Func<bool> _done, float _seconds = 60f)
	{
		for (int i = 0; i < _seconds * 60 && !_done(); i++) Host.frame(frame);
		Assert.True(_done(), "timed out; errors: " + string.Join("\n", Host.errors));
	}

	public void toTitle ()
	{
		until(() => GM.state == GameManager.STATE.intro, 10);
		key(KeyCode.Escape);
		until(() => GM.state == GameManager.STATE.title, 10);
	}

	public void toUpgrade (int _hero = 0)
	{
		toTitle();
		tap("TitleScene", "onStart");
		until(() => GM.state == GameManager.STATE.selectHero, 5);
		tap("HeroScene", "onItem", _hero);
		tap("HeroScene", "onSelect");
		until(() => GM.state == GameManager.STATE.upgrade, 5);
	}

	/// <summary>Starts a battle from the upgrade screen and waits until the player controls it.</summary>
	public void toBattle (bool _fromLastStage = false)
	{
		tap("UpgradeScene", "onBattle", _fromLastStage);
		until(() => GM.state == GameManager.STATE.battle, 10);
	}

	/// <summary>Attacks until the current monster dies.</summary>
	public void kill ()
	{
		var monster = Monster.instance;
		until(() => {
			if (monster.state == Monster.STATE.dead) return true;
			if (player.state == Player.STATE.idle) Host.pressKey(KeyCode.D);
			return false;
		}, 60);
	}
}
