/*
 * Checks the game's outside services: store purchases and the share prompt after them,
 * achievements and the leaderboard, cloud save and load, and coupon codes. Each test seeds saved
 * data through Play and drives the game with taps. It then checks the screen text and Player
 * fields, plus the recorded Facebook posts, analytics events, achievements and scores, or the
 * prefs file itself. A restart at the end checks what was written to disk. The helpers turn on
 * store payment for one tap, capture console output, type coupon codes, read the prefs file and
 * run CouponServer on a free local port while pointing COUPON_SERVER_URL at it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
	static (string, object)[] saved (params (string, object)[] _saved) => Play.tutorialsSeen.Concat(_saved).ToArray();
	/// <summary>
	/// This achievements list is static and lives across tests. Tests that check it clear it first,
	/// and the assembly runs tests one after another.
	/// </summary>
	static System.Collections.Generic.List<string> achievements => NPBinding.GameServices.Achievements;

	/// <summary>Opens the shop and buys gem pack 1 with the store paying (only this call makes it pay).</summary>
	static void buyPaidPack (Play _p)
	{
		_p.tap("GameManager", "showShopPopup");
		// The finally block turns payment off again even if the tap's assertion fails, so later
		// purchases in any test stay unpaid.
		try {
			NPBinding.Billing.setPaidForTests(true);
			_p.tap("GameManager", "onShopBuyDia", 1);
		} finally { NPBinding.Billing.setPaidForTests(false); }
	}

	/// <summary>Taps a title button and returns what the game-services screen printed.</summary>
	static string printed (Play _p, string _method)
	{
		var old = Console.Out;
		var sw = new StringWriter();
		// Whatever the game-services screen writes during the tap is captured here. The original
		// writer is restored in finally even if the tap fails.
		Console.SetOut(sw);
		try { _p.tap("TitleScene", _method); } finally { Console.SetOut(old); }
		return sw.ToString();
	}

	/// <summary>Asks for the coupon popup, types the code, submits it and returns the screen.</summary>
	static string coupon (Play _p, string _code)
	{
		_p.wait(2.5f); // the previous message has closed
		_p.tap("TitleScene", "onAskCoupon");
		// The code is set directly on the InputField's text rather than typed key by key.
		GameObject.Find("couponInput").GetComponent<InputField>().text = _code;
		_p.tap("TitleScene", "onSubmitCoupon");
		return _p.screen;
	}

	/// <summary>
	/// Each line is split on tabs and keyed by its second field. Lines containing "Time\t" are
	/// dropped so that comparisons below ignore them, and a repeated key would make ToDictionary
	/// throw.
	/// </summary>
	static System.Collections.Generic.Dictionary<string, string> prefsFile (Play _p) =>
		File.ReadAllLines(Path.Combine(_p.dir, "prefs.txt")).Where(l => !l.Contains("Time\t"))
			.ToDictionary(l => l.Split('\t')[1], l => l);

	[Fact]
	public void anUnpaidGemPackChangesNothingAndAPaidOneIsCreditedWithItsPopupLaterPayingNothing ()
	{
		var p = new Play(SystemLanguage.English, saved(("dia", 7)));
		p.toUpgrade();
		p.tap("GameManager", "showShopPopup");
		// The store does not pay here, so the gem count stays at 7 and no success popup appears.
		p.tap("GameManager", "onShopBuyDia", 1);
		Assert.Equal(7, p.player.dia);
		Assert.DoesNotContain("Purchase Successful", p.screen);

		// Counts taken before the purchase let the later checks look only at posts and events
		// added after it.
		int posts = FB.PostedMessages.Count, events = UnityAnalytics.Events.Count;
		buyPaidPack(p);
		Assert.Contains("[txtTitle] Purchase Successful", p.screen);
		// The paid pack adds 210 gems to the seeded 7: 7 + 210 = 217.
		Assert.Contains("[resource_dia] ♦ 217", p.screen);
		// Choosing onLater on the share prompt closes it, records the "no" analytics events and
		// posts nothing.
		p.tap("InduceManager", "onLater");
		p.wait(1f);
		Assert.DoesNotContain("Purchase Successful", p.screen);
		Assert.DoesNotContain("I've just got", p.screen);
		Assert.Equal(new[] { "sharePurchased yes=0 no=1 click=1", "sharePurchased_no click=1" }, UnityAnalytics.Events.Skip(events));
		Assert.Equal(posts, FB.PostedMessages.Count);
		p.restart();
		Assert.Equal(217, p.player.dia);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void sharingAPaidPurchaseOnFacebookPostsItAndPaysATenthOfTheGems ()
	{
		var p = new Play(SystemLanguage.English, saved(("dia", 7)));
		p.toUpgrade();
		int posts = FB.PostedMessages.Count, events = UnityAnalytics.Events.Count;
		buyPaidPack(p);
		p.tap("InduceManager", "onShare");
		// Sharing adds a tenth of the pack, 210 / 10 = 21, giving 217 + 21 = 238.
		Assert.Contains("I've just got 210 Gems", p.screen);
		p.tap("FacebookManager", "onPostOrNot", 1);
		p.until(() => p.screen.Contains("Posting Successful."), 2);
		Assert.Contains("21Gem(s) recieved.", p.screen);
		Assert.Contains("I've just got 210 Gems", Assert.Single(FB.PostedMessages.Skip(posts)));
		Assert.Contains("[resource_dia] ♦ 238", p.screen);
		Assert.Equal(new[] { "sharePurchased yes=1 no=0 click=1", "sharePurchased_yes click=1" }, UnityAnalytics.Events.Skip(events));
		p.restart();
		Assert.Equal(7 + 210 + 21, p.player.dia);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void theHundredthCounterUnlocksTimeControlerAtOnceAndTheTitleListsItWithTheBounty ()
	{
		// With 99 saved, the next counter is the hundredth. The saved bounty of 1234567 shows on
		// the leaderboard as 1234567 / 10000 = 123.
		var p = new Play(SystemLanguage.English, saved(("totalSumOfCounter", 99), ("totalSumOfBountyGet_2", 1234567)));
		achievements.Clear();
		NPBinding.GameServices.Scores.Clear();
		p.toUpgrade();
		p.toBattle();
		// dodge each attack (the key its hit type asks for) until the chance, then counter
		p.until(() => {
			if (p.player.state == Player.STATE.chance) return true;
			var s = Monster.instance.state;
			// Each attack state from attack1 to attack12 picks one letter of the string by its
			// offset. 'U' is answered with the up arrow, 'D' with the down arrow and anything else
			// with the left arrow, half a second into the attack.
			if (s >= Monster.STATE.attack1 && s <= Monster.STATE.attack12 && p.player.state == Player.STATE.idle) {
				p.wait(0.5f);
				Host.pressKey("UDUDUUDUDLLL"[s - Monster.STATE.attack1] switch { 'U' => KeyCode.UpArrow, 'D' => KeyCode.DownArrow, _ => KeyCode.LeftArrow });
			}
			return false;
		}, 120);
		Assert.DoesNotContain("TimeControler", achievements);
		// The counter on Q sends TimeControler at once, while the battle is still on.
		p.key(KeyCode.Q);
		Assert.Equal(GameManager.STATE.battle, p.GM.state);
		Assert.Equal(new[] { "TimeControler" }, achievements);
		p.kill();
		p.tap("GameManager", "onPause");
		p.tap("GameManager", "onOptionGiveUp");
		p.until(() => p.GM.state == GameManager.STATE.result, 10);

		p.restart();
		p.toTitle();
		Assert.Null(GameObject.Find("goGameplay"));
		// On the title, the gameplay panel exists only after onGameplay is tapped.
		p.tap("TitleScene", "onGameplay");
		Assert.NotNull(GameObject.Find("goGameplay"));
		Assert.Contains("[Achievements] TimeControler", printed(p, "onAchievement"));
		Assert.Contains("[Leaderboard TotalBounty] 1. you 123", printed(p, "onLeaderboard"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void battleAchievementsWaitForTheNextResetOrTheResultAndTheLeaderboardGetsTheTotalAtTheResult ()
	{
		// Gold of 1e9 covers the upgrade, and 99 saved overkills make the next one the hundredth.
		var p = new Play(SystemLanguage.English, saved(("lv_damage_0", 99), ("lv_hp_0", 100), ("lv_critical_0", 50), ("lv_regen_0", 25),
			("gold_0", 1e9f), ("totalSumOfOverkill", 99), ("totalSumOfBountyGet_2", 4999900)));
		achievements.Clear();
		NPBinding.GameServices.Scores.Clear();
		p.toUpgrade();
		p.tap("UpgradeScene", "onItem", 0);
		p.tap("UpgradeScene", "onUpgrade");
		Assert.Equal(new[] { "Perfactionist" }, achievements); // 100/100/50/25: sent at once

		p.toBattle();
		p.kill(); // one hit: the 100th overkill, queued
		Assert.DoesNotContain("OnePunchHero", achievements);
		p.until(() => Monster.instance.state != Monster.STATE.dead, 15);
		p.kill(); // the next monster's reset sends it
		Assert.Contains("OnePunchHero", achievements);
		// Kills 3 to 10 take the run to stage 10.
		for (int i = 3; i <= 10; i++) {
			p.until(() => Monster.instance.state != Monster.STATE.dead, 15);
			p.kill();
		}
		Assert.DoesNotContain("GiantKiller", achievements); // the stage-10 kill is queued
		// No score is sent during the battle.
		Assert.Empty(NPBinding.GameServices.Scores);

		p.tap("GameManager", "onPause");
		p.tap("GameManager", "onOptionGiveUp");
		p.until(() => p.GM.state == GameManager.STATE.result, 10);
		Assert.Contains("GiantKiller", achievements);
		Assert.True(p.player.totalSumOfBountyGet >= 5000000);
		// The score is the bounty total divided by 10000 as an integer; for example 5000000 gives
		// 500.
		Assert.Equal(p.player.totalSumOfBountyGet / 10000, NPBinding.GameServices.Scores["TotalBounty"]);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void theCloudRestoresEverySavedFieldFromTheTitleAndALoadWithNothingSavedFails ()
	{
		var p = new Play(SystemLanguage.English, saved(("dia", 123), ("heart", 4), ("lv_damage_0", 20), ("lv_hp_3", 7), ("gold_0", 5000f),
			("artifacts_0", 2), ("artifactLevels_0", 3), ("artifactSlot", 1), ("isUnlockeds_5", 1), ("totalSumOfCounter", 42)));
		p.toTitle();
		// A load before anything was saved to the cloud fails and leaves the 123 gems as they are.
		p.tap("TitleScene", "onAskCloud");
		p.tap("TitleScene", "onCloudLoad");
		Assert.Contains("[txtBountyGet] Failed.", p.screen);
		Assert.Equal(123, p.player.dia);

		p.wait(2.5f);
		p.tap("TitleScene", "onAskCloud");
		p.tap("TitleScene", "onCloudSave");
		Assert.Contains("[txtBountyGet] Game Saved.", p.screen);
		// Saving flushes the prefs file so the snapshot reflects the values the cloud save copied.
		PlayerPrefs.Save();
		var before = prefsFile(p);

		// progress changes afterwards (gems, hearts, levels, credits, artifacts, unlocks, counters)
		foreach (var (k, v) in new[] { ("dia", 9), ("heart", 1), ("lv_damage_0", 35), ("lv_hp_3", 2), ("artifacts_0", (int)Player.ARTIFACT.none), ("artifactSlot", 0),
				("isUnlockeds_5", 0), ("isUnlockeds_6", 1), ("totalSumOfCounter", 77) })
			PlayerPrefs.SetInt(k, v);
		PlayerPrefs.SetFloat("gold_0", 99f);
		PlayerPrefs.Save();
		p.restart();
		p.toTitle();
		Assert.Equal(9, p.player.dia);
		Assert.NotEqual(before, prefsFile(p));

		p.tap("TitleScene", "onAskCloud");
		// The load restores every field straight away, and the prefs file matches the earlier
		// snapshot again.
		p.tap("TitleScene", "onCloudLoad");
		Assert.Contains("[txtBountyGet] Game Loaded.", p.screen);
		Assert.Equal((123, 1), (p.player.dia, p.player.artifactSlot));
		Assert.Equal(before, prefsFile(p));
		// After a restart the restored values are still there, so the load was written to disk.
		p.restart();
		Assert.Equal((123, 4, 20, 7, 5000f), (p.player.dia, p.player.heart, p.player.saveStats[0].lv_damage, p.player.saveStats[3].lv_hp, p.player.saveStats[0].gold));
		Assert.Equal(((Player.ARTIFACT)2, 3, true, false), (p.player.artifacts[0], p.player.artifactLevels[0], p.player.isUnlockeds[5], p.player.isUnlockeds[6]));
		Assert.Equal(42, p.player.totalSumOfCounter);
		Assert.Empty(Host.errors);
	}

	/// <summary>Runs _play with the coupon server stand-in listening on a free port.</summary>
	static void withCouponServer (Play _p, Action<HttpListener> _play)
	{
		// Binding to port 0 lets the system pick a free port, which is read and released for the
		// server.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		string codes = Path.Combine(_p.dir, "codes.txt");
		// Each line gives a code and, after a space, what it grants.
		File.WriteAllLines(codes, new[] { "GEMS5 DIA0005", "NOADS REMOVE_AD" });
		var srv = CouponServer.Program.start(port, codes);
		Environment.SetEnvironmentVariable("COUPON_SERVER_URL", "http://127.0.0.1:" + port + "/");
		// The server is closed and the address cleared even if _play fails, so later tests see no
		// coupon server.
		try { _play(srv); }
		finally { srv.Close(); Environment.SetEnvironmentVariable("COUPON_SERVER_URL", null); }
	}

	[Fact]
	public void aListedGemCouponFromTheTitleAddsFiveSavedGems ()
	{
		var p = new Play(SystemLanguage.English, saved(("dia", 10)));
		p.toTitle();
		withCouponServer(p, _ => Assert.Contains("[txtBountyGet] 5Gem(s) recieved.", coupon(p, "GEMS5")));
		// Ten seeded gems plus five from the coupon: 15, both now and after a restart.
		Assert.Equal(15, p.player.dia);
		p.restart();
		Assert.Equal(15, p.player.dia);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aRemoveAdCouponRemovesAdsAndAnUnknownEmptyOrUnreachableCodeFails ()
	{
		var p = new Play(SystemLanguage.English, saved(("dia", 10)));
		p.toTitle();
		const string failed = "[txtBountyGet] Failed to Receive the Rewards.";
		withCouponServer(p, srv => {
			Assert.Contains("[txtBountyGet] Advertisements Removed.", coupon(p, "NOADS"));
			Assert.True(p.player.isPassedInduce_3);
			Assert.Contains(failed, coupon(p, "WRONG1"));
			Assert.Contains(failed, coupon(p, ""));
			// With the server closed, a valid code fails as well.
			srv.Close();
			Assert.Contains(failed, coupon(p, "GEMS5"));
		});
		Assert.Null(GameObject.Find("goAskCoupon"));
		// No gem coupon succeeded, so the count stays at the seeded 10, while the removed ads
		// remain saved after a restart.
		Assert.Equal(10, p.player.dia);
		p.restart();
		Assert.True(p.player.isPassedInduce_3);
		Assert.Empty(Host.errors);
	}
}
