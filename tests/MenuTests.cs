// Jobs 3, 4, 5, 12, 13, 14 (hero select, artifacts, upgrade, shop, hearts, video-ad bonus) and the
// rules they rest on: GameManager's scales and number format, the focus stack.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using S = GameManager.STATE;

/// <summary>
/// Covers hero select, artifacts, upgrades, the shop, heart charging and video-ad bonuses, plus the
/// GameManager scale formulas, number grouping and the focus stack. Saves are seeded through
/// save(), and the checks read the screen text, PlayerPrefs and player state.
/// </summary>
public class MenuTests
{
	// tutorials seen, the one-time heart reset done, effects on (a missing key reads as off), then the given keys
	static (string, object)[] save (params (string, object)[] _kv) => Play.tutorialsSeen.Append(("isServiced_106", 1)).Append(("isSfxOn", 1)).Concat(_kv).ToArray();
	/// <summary>
	/// Formats the time _minutes ago the same way these tests seed the saved charge times.
	/// </summary>
	static string ago (double _minutes) => string.Format("{0:MM/dd/yyyy HH:mm:ss}", DateTime.Now.AddMinutes(-_minutes));
	/// <summary>
	/// Returns the last Animator trigger on the named button, such as Highlighted or Disabled.
	/// </summary>
	static string trigger (string _button) => GameObject.Find(_button).GetComponent<Animator>().lastTrigger;

	/// <summary>
	/// Reads the screen once, then checks every text against that one copy.
	/// </summary>
	static void has (Play p, params string[] _texts) { string s = p.screen; foreach (var t in _texts) Assert.Contains(t, s); }

	static Play toHeroes (Play p)
	{
		p.toTitle();
		p.tap("TitleScene", "onStart");
		p.until(() => p.GM.state == S.selectHero, 5);
		return p;
	}

	static void watch (Play p, int _channel)
	{
		p.tap("UpgradeScene", "showAdAsk");
		p.tap("UpgradeScene", "onAdAsk", _channel);
		// The 3.5 s wait covers the ad and its payout before the caller checks the result.
		p.wait(3.5f);
	}

	[Fact]
	public void heroSelectShowsEachHeroAndOnlyAnUnlockedOneLeadsToTheUpgradeScreen ()
	{
		var p = toHeroes(new Play(SystemLanguage.English, save()));
		Assert.Contains("[Text] Assassin", p.screen);
		p.tap("HeroScene", "onItem", 1);
		has(p, "[detail] Warrior\n     skill : Block", "Clear stage 10 with\n    \n         Novice");
		// a locked hero's select button is hidden
		Assert.EndsWith("is not on screen", Scene.tap("HeroScene", "onSelect"));
		p.wait(1);
		// After a second the state is still selectHero, so tapping a locked hero led nowhere.
		Assert.Equal(S.selectHero, p.GM.state);
		p.tap("HeroScene", "onItem", 0);
		has(p, "[detail] Novice\n     skill : Heal", "level : 1 - last stage : 1", "Damage : 15", "Health : 100");
		p.tap("HeroScene", "onSelect");
		p.until(() => p.GM.state == S.upgrade, 5);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aGemOnlyHeroIsBoughtWithGemsAndAShortBalanceLeadsToTheShop ()
	{
		var p = toHeroes(new Play(SystemLanguage.English, save(("dia", 40))));
		p.tap("HeroScene", "onItem", 4);
		Assert.Contains("This hero can only be unlocked", p.screen);
		p.tap("HeroScene", "onUnlock");
		// Hero 4 can only be bought with gems, and costs ♦ 35.
		Assert.Contains("[diaPayPopupButton] Yes\n    <size=9>♦ 35</size>", p.screen);
		p.tap("GameManager", "hideDiaPayPopup");
		Assert.False(p.GM.diaPayPopup.activeSelf);
		// Cancelling the payment popup leaves the hero locked.
		Assert.False(p.player.isUnlockeds[4]);
		p.tap("HeroScene", "onUnlock");
		p.tap("GameManager", "payDia");
		// 40 gems minus 35 leaves 5.
		Assert.Contains("[resource_dia] ♦ 5", p.screen);
		has(p, "[detail] Monk\n     skill : Block / Shackle", "level : 1");
		Assert.Equal(1, PlayerPrefs.GetInt("isUnlockeds_4"));
		p.tap("HeroScene", "onItem", 5);
		p.tap("HeroScene", "onUnlock");
		p.tap("GameManager", "payDia");
		Assert.Equal("error", p.lastSound);
		Assert.Contains("[popup_notEnoughDia]", p.screen);
		p.wait(2.1f);
		// Hero 5 costs more than the 5 gems left, so paying plays the error sound. The shop opens
		// 2.1 s later, and the gems and the lock stay unchanged.
		Assert.True(p.GM.shopPopup.activeSelf);
		Assert.False(p.player.isUnlockeds[5]);
		Assert.Equal(5, p.player.dia);
	}

	[Fact]
	public void resetWipesTheSaveAndEscapeOnHeroSelectGoesBackToTheTitle ()
	{
		var p = toHeroes(new Play(SystemLanguage.English, save(("lv_damage_0", 5), ("gold_0", 500f), ("dia", 50), ("isUnlockeds_1", 1))));
		Assert.Contains("level : 5", p.screen);
		HeroScene.instance.onReset();
		// onReset wipes the save: levels go back to 1, credits and gems to 0, and unlock flags are
		// cleared in PlayerPrefs.
		Assert.Contains("level : 1", p.screen);
		Assert.Contains("CREDIT : 0", p.screen);
		Assert.Contains("[resource_dia] ♦ 0", p.screen);
		Assert.Equal(1, PlayerPrefs.GetInt("lv_damage_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("isUnlockeds_1"));
		p.key(KeyCode.Escape);
		p.until(() => p.GM.state == S.title, 5);
	}

	[Fact]
	public void theArtifactListShowsEquippedArtifactsWithDescriptionAndLevel ()
	{
		var p = toHeroes(new Play(SystemLanguage.English, save(("artifacts_0", 3), ("artifactLevels_0", 2), ("artifacts_1", 5), ("artifactLevels_1", 10), ("artifactSlot", 3))));
		// Two artifacts are equipped out of 24.
		Assert.Contains("[Text_sub] 2 / 24", p.screen);
		p.tap("HeroScene", "onArtifact");
		p.until(() => p.GM.state == S.artifact, 5);
		Assert.Contains("[Text] Helm of the Apostle", p.screen);
		Assert.Contains("[Text] Sword of the Great Wizard", p.screen);
		Assert.Contains("counterattack against regular monsters.\n    \n    Level : 2", p.screen);
		p.tap("ArtifactScene", "onItem", 1);
		// An artifact at level 10 shows max instead of a number.
		Assert.Contains("against boss mosnters.\n    \n    Level : max", p.screen);
		p.tap("ArtifactScene", "onItem", 2);
		// An empty slot shows the hint on how to earn artifacts.
		Assert.Contains("Defeat boss monsters with various heroes", p.screen);
		p.key(KeyCode.Escape);
		p.until(() => p.GM.state == S.selectHero, 5);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void anUpgradeSpendsCreditsRaisesTheLevelAndSurvivesARestart ()
	{
		var p = new Play(SystemLanguage.English, save(("gold_0", 1000f)));
		p.toUpgrade();
		string[] details = { "Damage lv.1", "Health lv.1", "Critical Hit Chance lv.1", "Health Regeneration lv.1" };
		string[] nexts = { "15 -> 16\n    \n     40 NEED", "100 -> 111\n    \n     30 NEED", "0 -> 0.8\n    \n     1,000 NEED", "0 -> 1.6\n    \n     2,000 NEED" };
		for (int i = 0; i < 4; i++) {
			p.tap("UpgradeScene", "onItem", i);
			has(p, "[detail] " + details[i], nexts[i]);
		}
		p.tap("UpgradeScene", "onItem", 0);
		p.tap("UpgradeScene", "onUpgrade");
		// 1000 credits minus the 40 cost leaves 960. The next damage level costs 45.
		has(p, "Damage lv.2", "16 -> 19\n    \n     45 NEED", "CREDIT :\n    960");
		PlayerPrefs.Save();   // as the engine does when the application ends
		p.restart();
		p.toUpgrade();
		has(p, "Damage lv.2", "CREDIT :\n    960");
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aShortfallIsPaidInGemsAtTenThousandCreditsEach ()
	{
		var p = new Play(SystemLanguage.English, save());
		p.toUpgrade();
		UpgradeScene.instance.onCheat();
		has(p, "[resource_dia] ♦ 1,000");
		p.tap("UpgradeScene", "onItem", 3);
		p.tap("UpgradeScene", "onUpgrade");
		// Starting from 0 credits, a regen upgrade costs 2,000, so 1 gem buys 10,000 credits. That
		// leaves 8,000 after paying and 999 gems.
		has(p, "Pay ♦ 1 instead of 10,000 Credits.");
		p.tap("GameManager", "payDia");
		has(p, "Health Regeneration lv.2", "[resource_dia] ♦ 999", "CREDIT :\n    8,000");
		Assert.Equal(2, PlayerPrefs.GetInt("lv_regen_0"));
		p.tap("UpgradeScene", "onBack");
		p.until(() => p.GM.state == S.selectHero, 5);
	}

	[Fact]
	public void upgradesStopAtTheirCapAndCostFiveTimesAtEveryTenthLevel ()
	{
		var p = new Play(SystemLanguage.English, save(("lv_regen_0", 25), ("lv_damage_0", 10), ("gold_0", 1000f)));
		p.toUpgrade();
		p.tap("UpgradeScene", "onItem", 3);
		// Regen level 25 is the cap, so the upgrade is refused and the credits stay at 1000.
		has(p, "Health Regeneration lv.25", " max");
		Assert.DoesNotContain("NEED", p.screen);
		p.tap("UpgradeScene", "onUpgrade");
		Assert.Equal("error", p.lastSound);
		Assert.Equal(25, p.GM.itemLevels[3]);
		Assert.Equal(1000f, p.GM.gold);
		p.tap("UpgradeScene", "onItem", 0);
		has(p, "577 NEED");   // 40 × 1.125^9 × 5
		p.tap("UpgradeScene", "onUpgrade");
		// 1000 minus 577 leaves 423. Level 11 costs 129 because the fivefold price at level 10 no
		// longer applies.
		has(p, "Damage lv.11", "129 NEED", "CREDIT :\n    423");
	}

	[Fact]
	public void theShopSellsCreditsAndHeartsForGemsWhileTheStoreAnswersUnpaid ()
	{
		var p = new Play(SystemLanguage.English, save(("dia", 30), ("heart", 2)));
		p.toUpgrade();
		p.tap("GameManager", "showShopPopup");
		p.tap("GameManager", "onShopBuyDia", 0);
		p.wait(1);
		// The store answers unpaid, so buying gems leaves the count at 30.
		has(p, "[resource_dia] ♦ 30");
		p.tap("GameManager", "onShopBuyBounty", 0);
		// Credit pack 0 costs 10 gems and gives 110,000 credits.
		has(p, "[resource_dia] ♦ 20", "CREDIT :\n    110,000");
		p.tap("GameManager", "onShopBuyHeart", 0);
		// Heart pack 0 costs 9 gems and can push the hearts past 9: 2 + 9 = 11.
		has(p, "[resource_dia] ♦ 11", "[resource_heart] ♥ 11/9");
		PlayerPrefs.Save();
		p.restart();
		Assert.Equal((11, 11, 110000f), (p.player.dia, p.player.heart, p.player.saveStats[0].gold));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void unlimitedHeartsEndHeartPacksAndAShortBalanceBuysNothing ()
	{
		var p = new Play(SystemLanguage.English, save(("dia", 460), ("heart", 3)));
		p.toUpgrade();
		p.tap("GameManager", "showShopPopup");
		p.tap("GameManager", "onShopBuyHeart", 2);
		// Unlimited hearts cost 450 gems, leaving 10, and the hearts show as 999 without the /9
		// cap.
		Assert.Equal((999, true, 10), (p.player.heart, p.player.isPurchasedUnlimitedHearts, p.player.dia));
		Assert.DoesNotContain("/9", p.screen);
		p.tap("GameManager", "onShopBuyHeart", 0);
		// After unlimited hearts, buying a heart pack plays the error sound, and so does a credit
		// pack the 10 gems can't cover.
		Assert.Equal("error", p.lastSound);
		p.tap("GameManager", "onShopBuyBounty", 1);
		Assert.Equal("error", p.lastSound);
		Assert.Equal((999, 10, 0f), (p.player.heart, p.player.dia, p.GM.gold));
	}

	[Fact]
	public void aHeartChargesEveryTenMinutes ()
	{
		var p = toHeroes(new Play(SystemLanguage.English, save(("heart", 5), ("lastHeartChargeTime", ago(25)))));
		// Two full 10-minute steps in 25 minutes turn 5 hearts into 7.
		has(p, "[resource_heart] ♥ 7/9");
		p.player.lastHeartChargeTime = DateTime.Now.AddMinutes(-10);   // ten minutes pass on this screen
		p.wait(1);
		has(p, "[resource_heart] ♥ 8/9");
	}

	[Fact]
	public void chargingStopsAtNineAndTheTimerShowsWhatIsLeftOnTheCurrentHeart ()
	{
		var p = new Play(SystemLanguage.English, save(("heart", 8), ("lastHeartChargeTime", ago(25))));
		p.wait(1);
		// Charging 8 hearts over 25 minutes stops at the cap of 9.
		Assert.Equal(9, p.player.heart);
		p = new Play(SystemLanguage.English, save(("heart", 6), ("lastHeartChargeTime", ago(2.5))));
		p.toUpgrade();
		p.wait(0.2f);
		var m = Regex.Match(p.screen, @"\[resource_timer\] (\d+):(\d\d)\n");
		Assert.True(m.Success, p.screen);
		Assert.InRange(int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value), 447, 450);   // 3 × 10 min − 2.5 min = 27:30, 7:30 on this heart, less the real time passed
	}

	[Fact]
	public void aVideoAdPaysCredits ()
	{
		var p = new Play(SystemLanguage.English, save());
		p.toUpgrade();
		watch(p, 0);
		has(p, "30 Credits recieved.", "CREDIT :\n    30");
		Assert.Equal(30f, PlayerPrefs.GetFloat("gold_0"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void adBonusesFollowTheirConditionsAndLightTheirButtons ()
	{
		// No hearts, and the last gem payout was 25 hours ago, so all three ad bonuses are
		// available.
		var p = new Play(SystemLanguage.English, save(("heart", 0), ("lastDiaChargeTime", ago(25 * 60))));
		p.toUpgrade();
		p.tap("UpgradeScene", "showAdAsk");
		// While available, each bonus button is set to Highlighted.
		Assert.Equal(new[] { "Highlighted", "Highlighted", "Highlighted" }, new[] { trigger("btnAds_bounty"), trigger("btnAds_heart"), trigger("btnAds_buff") });
		p.tap("UpgradeScene", "onAdAsk", 0);
		p.wait(3.5f);
		Assert.Equal((1, 0f), (p.player.dia, p.GM.gold));   // a gem, not credits, after a day
		watch(p, 1);
		Assert.Equal(1, p.player.heart);
		watch(p, 2);
		// The buff ad gives a buff of 1 or 2.
		Assert.InRange(p.player.buff, 1, 2);
		p.tap("UpgradeScene", "showAdAsk");
		// Once used, the buttons are Disabled, and further taps play the error sound and pay
		// nothing.
		Assert.Equal(new[] { "Disabled", "Disabled", "Disabled" }, new[] { trigger("btnAds_bounty"), trigger("btnAds_heart"), trigger("btnAds_buff") });
		for (int i = 0; i < 3; i++) {
			p.tap("UpgradeScene", "onAdAsk", i);
			Assert.Equal("error", p.lastSound);
		}
		p.wait(3.5f);
		Assert.Equal((1, 1, 0f), (p.player.dia, p.player.heart, p.GM.gold));
	}

	[Fact]
	public void gameManagerScalesAndNumberGrouping ()
	{
		var g = new Play().GM;
		// near allows a relative error of 0.01% for the float results.
		void near (double _expected, float _actual) => Assert.InRange(_actual, _expected * 0.9999, _expected * 1.0001);
		near(1, g.costScale(1));
		// costScale grows by 1.125 per level: level 3 gives 1.125² = 1.265625, and the true flag
		// uses 1.3² = 1.69.
		near(1.265625, g.costScale(3));
		near(1.69, g.costScale(3, true));
		// Past 100 levels each extra level multiplies by 1.01: level 103 gives 1.125^100 × 1.01².
		near(Math.Pow(1.125, 100) * 1.01 * 1.01, g.costScale(103));
		near(1.112, g.upgradeScale(2));
		near(1.112 * 1.18, g.upgradeScale(3));
		near(1.112 * 1.18 * 1.16 * 1.14 * 1.13 * 1.12 * 1.11 * 1.1 * 1.095 * Math.Pow(1.088, 5), g.upgradeScale(11));
		// levelScale(2, 2) gives 1.25, and past 100 levels the factor per level is 1.1.
		near(1.25, g.levelScale(2, 2));
		near(Math.Pow(1.125, 100) * 1.1, g.levelScale(102));
		near(1.21, g.incomeScale(3));
		near(Math.Pow(1.1, 100) * 1.05, g.incomeScale(102));
		// numString groups thousands with commas and drops the fraction: 9999.9f shows as "9,999".
		Assert.Equal(new[] { "5", "999", "1,000", "9,999", "1,234,567" }, new[] { 5L, 999L, 1000L }.Select(g.numString).Append(g.numString(9999.9f)).Append(g.numString(1234567L)));
	}

	[Fact]
	public void escapeClosesTheTopPopupFirstAndTheFocusStackKeepsScenesAtTheBottom ()
	{
		var p = new Play(SystemLanguage.English, save());
		p.toUpgrade();
		p.tap("GameManager", "showShopPopup");
		// The shop is shown twice, yet a single Escape closes it and returns focus to the scenes.
		p.tap("GameManager", "showShopPopup");
		Assert.Equal(GameManager.UI_FOCUS.popupShop, p.GM.getFocusedUI());
		p.key(KeyCode.Escape);
		Assert.False(p.GM.shopPopup.activeSelf);
		Assert.Equal((GameManager.UI_FOCUS.scenes, S.upgrade), (p.GM.getFocusedUI(), p.GM.state));
		// releaseFocus with only the scenes left leaves the scenes focused.
		p.GM.releaseFocus();
		Assert.Equal(GameManager.UI_FOCUS.scenes, p.GM.getFocusedUI());
		// Escape on the upgrade screen goes back to hero select.
		p.key(KeyCode.Escape);
		p.until(() => p.GM.state == S.selectHero, 5);
		Assert.Empty(Host.errors);
	}
}
