// Jobs 1 (boot), 2 (title), 20 (languages), 21 (saving), 22 (analytics, debug line, date check).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;
using LM = LanguageManager;

/// <summary>
/// Checks boot, the title screen, language tables, saving and loading, analytics events, the
/// on-screen debug line and the date check. Private fields are reached through the reflection
/// helpers get and set.
/// </summary>
public class BootTests
{
	/// <summary>
	/// get reads a public or private instance field by name. set reaches only non-public instance
	/// fields.
	/// </summary>
	static T get<T> (object _owner, string _field) => (T)_owner.GetType().GetField(_field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_owner);
	static void set (object _owner, string _field, object _value) => _owner.GetType().GetField(_field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_owner, _value);
	/// <summary>
	/// Reads the text currently typed on the first letters object of the intro.
	/// </summary>
	static string letters => IntroScene.instance.letters[0].text;
	static string text (LM.TEXTKEY _key) => LM.instance.getText(_key);

	/// <summary>
	/// The pointer is set before the intro starts, so a held pointer affects the typing from its
	/// first letter.
	/// </summary>
	static Play toIntro (SystemLanguage _language = SystemLanguage.English, bool _held = false)
	{
		var p = new Play(_language);
		Host.setPointer(_held, 500, 300);
		p.until(() => p.GM.state == GameManager.STATE.intro, 10);
		return p;
	}

	// ================ boot

	[Fact]
	public void bootShowsTheLogoTypesTheIntroAndEscapeSkipsToTheTitleSplash ()
	{
		var p = new Play();
		p.wait(2);
		// For the first 2 s the logo is showing and the game is in the wait state.
		Assert.Equal(GameManager.STATE.wait, p.GM.state);
		Assert.True(GameObject.Find("logoScene").activeInHierarchy);
		p.until(() => p.GM.state == GameManager.STATE.intro, 10);
		// Find returns null here because the logo object is gone or inactive once the intro
		// begins.
		Assert.Null(GameObject.Find("logoScene"));
		Assert.Contains("♪ intro", p.screen);
		p.wait(3);
		int typed = letters.Length;
		p.wait(1);
		// The length at 3 s lies strictly between 1 and the length at 4 s, so the text is still
		// being typed.
		Assert.InRange(typed, 1, letters.Length - 1);
		Assert.StartsWith(letters, text(LM.TEXTKEY.intro_script_0));
		Assert.Contains("[letters_0] " + letters.Split('\n')[0], p.screen);
		p.until(() => letters == text(LM.TEXTKEY.intro_script_0));
		// The first page finishes typing, then the second page starts replacing it.
		p.until(() => letters.Length > 0 && text(LM.TEXTKEY.intro_script_1).StartsWith(letters));
		p.key(KeyCode.Escape);
		// Escape skips the intro and plays the start sound.
		Assert.Equal("start", p.lastSound);
		p.until(() => p.GM.state == GameManager.STATE.title, 10);
		Assert.Contains("[ui_logo_start] " + text(LM.TEXTKEY.logoScene_button_start), p.screen);
		Assert.Contains("♪ title", p.screen);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void holdingThePointerTypesFasterArabicShowsThePageWholeAndTheSkipButtonSkips ()
	{
		var p = toIntro();
		p.wait(4);
		int slow = letters.Length;
		p = toIntro(SystemLanguage.English, true);
		p.wait(4);
		// A held pointer types more than twice as many letters in the same 4 s.
		Assert.True(letters.Length > slow * 2, letters.Length + " vs " + slow);

		p = toIntro(SystemLanguage.Arabic);
		p.wait(2.1f);
		// Arabic shows the whole first page at once, without typing it letter by letter.
		Assert.Equal(text(LM.TEXTKEY.intro_script_0), letters);
		p.tap("IntroScene", "onStart");
		p.until(() => p.GM.state == GameManager.STATE.title, 10);
	}

	// ================ title

	[Fact]
	public void escapeOnTheTitleQuitsAndStartOpensHeroSelect ()
	{
		var p = new Play();
		p.toTitle();
		Assert.False(Host.quitRequested);
		p.key(KeyCode.Escape);
		// Escape on the title only sets Host.quitRequested, so the test can carry on and press
		// start.
		Assert.True(Host.quitRequested);
		p.tap("TitleScene", "onStart");
		p.until(() => p.GM.state == GameManager.STATE.selectHero, 5);
		Assert.Contains("[ui_hero_title] " + text(LM.TEXTKEY.heroScene_title), p.screen);
	}

	[Fact]
	public void creditsFromTheTitleScrollLoopAndSkipBack ()
	{
		var p = new Play();
		p.toTitle();
		p.tap("TitleScene", "onCredits");
		p.until(() => p.GM.state == GameManager.STATE.credits, 5);
		var credits = CreditsScene.instance.transform.FindChild("credits");
		p.wait(5);
		float y = credits.localPosition.y;
		// After 5 s the credits have scrolled to a y between 500 and 700. A lower y 6 s later
		// shows they wrapped back and loop.
		Assert.InRange(y, 500, 700);
		p.wait(6);
		Assert.InRange(credits.localPosition.y, 0, y);
		p.key(KeyCode.Escape);
		p.until(() => p.GM.state == GameManager.STATE.title, 5);
		Assert.False(CreditsScene.instance.gameObject.activeSelf);

		p.tap("TitleScene", "onCredits");
		p.until(() => p.GM.state == GameManager.STATE.credits, 5);
		p.tap("CreditsScene", "onSkip");
		p.until(() => p.GM.state == GameManager.STATE.title, 5);
	}

	// ================ languages

	[Fact]
	public void theDeviceLanguagePicksTheTableFontAndSize ()
	{
		var p = new Play(SystemLanguage.German);
		p.toTitle();
		Assert.Contains("[ui_logo_start] " + Language_5_German.strings[(int)LM.TEXTKEY.logoScene_button_start], p.screen);
		var label = get<Text>(LM.instance, "ui_logo_start");
		Assert.Same(get<Font[]>(LM.instance, "fonts")[5], label.font);
		// Index 5 is the German font. The size is 14 × 0.875 = 12.25, which the cast truncates to
		// 12.
		Assert.Equal((int)(14 * 0.875f), label.fontSize);
		// the boss artifacts' French descriptions
		Assert.Equal("Inflige plus dégâts aux boss.", LM.instance.getText(LM.TEXTKEY.artifact_detail_wizardsSword, LM.LANGUAGE.French));
		Assert.EndsWith("critiques aux boss.", LM.instance.getText(LM.TEXTKEY.artifact_detail_wizardsGuntlet, LM.LANGUAGE.French));
	}

	[Fact]
	public void theDeviceLocalePicksTheLanguageAndAnUnlistedOneFallsBackToEnglish ()
	{
		// LANG is saved and restored in the finally block, so the other tests still see the
		// original locale.
		string lang = Environment.GetEnvironmentVariable("LANG");
		try {
			var p = new Play();
			// Clearing the set language makes the game read the locale from LANG.
			Host.setLanguage(null);
			Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
			p.restart();
			Assert.Equal(LM.LANGUAGE.Korean, LM.instance.language);
			Environment.SetEnvironmentVariable("LANG", "nl_NL.UTF-8");
			p.restart();
			// Dutch has no table, so it falls back to English, with the font size left at 14.
			Assert.Equal(LM.LANGUAGE.English, LM.instance.language);
			Assert.Equal(14, get<Text>(LM.instance, "ui_logo_start").fontSize);
		}
		finally { Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void arabicTextIsJoinedIntoPresentationFormsAndReversed ()
	{
		new Play(SystemLanguage.Arabic);
		string shaped = text(LM.TEXTKEY.skillName_lightning);  // "بَرْق"
		// Keeps only the characters at U+FE70 and above, which must be exactly these three
		// presentation forms in this order.
		Assert.Equal("\uFED5\uFEAE\uFE91", new string(shaped.Where(c => c >= '\uFE70').ToArray()));
		// None of the base Arabic letters from U+0621 to U+064A may be left after shaping.
		Assert.DoesNotContain(shaped, c => c >= '\u0621' && c <= '\u064A');
	}

	[Fact]
	public void theBossBannerIsKoreanInKorean ()
	{
		foreach (var (language, banner) in new[] { (SystemLanguage.Korean, "보 스 출 현 !!"), (SystemLanguage.English, "B O S S !!") }) {
			var p = new Play(language, Play.tutorialsSeen);
			p.toUpgrade();
			p.toBattle();
			p.GM.showFxBoss();
			// Waits one second so the banner text has been set before the screen is read.
			p.wait(1);
			Assert.Contains("[txtFxBoss] " + banner + "\n", p.screen);
		}
	}

	[Fact]
	public void everyLanguageTableHoldsOneEntryPerKey ()
	{
		new Play();
		var rows = get<string[][]>(LM.instance, "texts");
		var keys = (LM.TEXTKEY[])Enum.GetValues(typeof(LM.TEXTKEY));
		// There are 12 language tables, each with one string per TEXTKEY. A non-empty last key
		// catches a table that is short.
		Assert.Equal(12, rows.Length);
		for (int i = 0; i < rows.Length; i++) {
			Assert.True(keys.Length == rows[i].Length, (LM.LANGUAGE)i + " has " + rows[i].Length);
			Assert.False(string.IsNullOrEmpty(LM.instance.getText(keys[keys.Length - 1], (LM.LANGUAGE)i)));
		}
	}

	// ================ saving

	[Fact]
	public void progressSurvivesARestart ()
	{
		var p = new Play(SystemLanguage.English, ("gold_0", 10000f), ("dia", 7));
		p.toUpgrade();
		p.tap("UpgradeScene", "onItem", 0);
		p.tap("UpgradeScene", "onUpgrade");
		float gold = p.GM.gold;
		Assert.True(gold < 10000f);
		// onCheat adds 1000 gems, so the 7 seeded gems become 1007 after the restart.
		UpgradeScene.instance.onCheat();
		p.restart();
		p.toUpgrade();
		Assert.Equal(2, p.GM.itemLevels[0]);
		Assert.Equal(gold, p.GM.gold);
		Assert.Equal(1007, p.player.dia);
		// the saved times read back under a device culture with other separators
		var heartTime = p.player.lastHeartChargeTime;
		// Under ar-SA, the reload must still read the saved charge time back to the same value.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
		p.player.loadPlayerStat();
		Assert.Equal(heartTime, p.player.lastHeartChargeTime);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void loadRepairsLevelsRunsOneTimeServicesOnceAndDropsDuplicateArtifacts ()
	{
		var p = new Play(SystemLanguage.English, ("lv_hp_0", 0), ("lv_regen_0", -5), ("lv_damage_0", 4), ("isSfxOn", -1),
			("isServiced_106", 0), ("heart", 2), ("isServiced_108_hero", 0), ("isUnlockeds_4", 1), ("isUnlockeds_5", 1),
			("isServiced_108_slot", 0), ("unlockedSlotByDia", 8), ("dia", 1),
			("artifacts_0", 3), ("artifactLevels_0", 2), ("artifacts_1", 3), ("artifactLevels_1", 5), ("artifacts_2", 7), ("artifactLevels_2", 1));
		var s = p.player.saveStats[0];
		// Out-of-range levels are repaired: hp 0 and regen -5 become 1, damage 4 stays, and an
		// isSfxOn of -1 reads as on.
		Assert.Equal((1, 1, 4, true), (s.lv_hp, s.lv_regen, s.lv_damage, p.player.isSfxOn));
		// The heart service resets the 2 seeded hearts to 15.
		Assert.Equal(15, p.player.heart);
		// The gem total is 1 + 4 + 14 + 4 + 12 + 28 = 63, the same figure checked after the
		// restart.
		Assert.Equal(1 + 4 + 14 + 4 + 12 + 28, p.player.dia);
		// Artifact 3 appears in both slot 0 and slot 1, so both copies are dropped to none.
		// Artifact 7 stays, and artifactSlot becomes 1.
		Assert.Equal(new[] { Player.ARTIFACT.none, Player.ARTIFACT.none, (Player.ARTIFACT)7 }, p.player.artifacts.Take(3));
		Assert.Equal(1, p.player.artifactSlot);

		PlayerPrefs.SetInt("heart", 3);
		PlayerPrefs.Save();
		p.restart();
		// With the hearts set to 3 and the gems still 63 after the restart, the services have not
		// run a second time.
		Assert.Equal((3, 63), (p.player.heart, p.player.dia));
		Assert.Equal(1, PlayerPrefs.GetInt("lv_hp_0"));
	}

	[Fact]
	public void theNormalSaveNeverLowersALevelAndANewerSaveVersionResetsAll ()
	{
		var p = new Play(SystemLanguage.English, ("lv_damage_0", 5), ("gold_0", 900f));
		p.toUpgrade();
		// Lowers the damage level in memory only. Saving after an hp upgrade still leaves the
		// higher saved value of 5.
		p.GM.itemLevels[0] = 2;
		p.tap("UpgradeScene", "onItem", 1);
		p.tap("UpgradeScene", "onUpgrade");
		Assert.Equal(2, PlayerPrefs.GetInt("lv_hp_0"));
		Assert.Equal(5, PlayerPrefs.GetInt("lv_damage_0"));
		Assert.Equal(p.GM.gold, PlayerPrefs.GetFloat("gold_0"));
		Assert.True(p.GM.gold < 900f);

		p = new Play(SystemLanguage.English, ("saveVersion", 10), ("lv_damage_0", 5), ("gold_0", 900f), ("dia", 50));
		// A saveVersion of 10 wipes every stat. The version is then written back as 9, and damage
		// as 1.
		Assert.Equal((1, 0f, 0, 15), (p.player.saveStats[0].lv_damage, p.player.saveStats[0].gold, p.player.dia, p.player.heart));
		Assert.Equal((9, 1), (PlayerPrefs.GetInt("saveVersion"), PlayerPrefs.GetInt("lv_damage_0")));
	}

	// ================ analytics, debug line, date check

	[Fact]
	public void eachShareAnswerIsReported ()
	{
		// UnityAnalytics.Events is static, so it is cleared before this test.
		UnityAnalytics.Events.Clear();
		var p = new Play(SystemLanguage.English, Play.tutorialsSeen);
		p.toUpgrade();
		FacebookManager.instance.showAskPopup(10);
		Assert.Contains("[txtAskPopup] ", p.screen);
		p.tap("FacebookManager", "onLater");
		FacebookManager.instance.showAskPopup(10);
		p.tap("FacebookManager", "onTwitter");
		InduceManager.instance.inducePurchased(10);
		p.tap("InduceManager", "onLater");
		InduceManager.instance.inducePurchased(10);
		p.tap("InduceManager", "onShare");
		// Each answer logs two events: a summary with yes/no counts, then an event named after the
		// choice.
		Assert.Equal(new[] {
			"shareBossKilled yes=0 no=1 click=1", "shareBossKilled_no click=1", "shareBossKilled yes=1 no=0 click=1", "shareBossKilled_yes click=1",
			"sharePurchased yes=0 no=1 click=1", "sharePurchased_no click=1", "sharePurchased yes=1 no=0 click=1", "sharePurchased_yes click=1",
		}, UnityAnalytics.Events);
	}

	[Fact]
	public void aDebugLineShowsOnScreenForAboutASecond ()
	{
		var p = new Play();
		p.toTitle();
		p.wait(2);
		Assert.DoesNotContain("[txtLog]", p.screen);
		DebugManager.add("hello there");
		Assert.Contains("[txtLog] hello there\n", p.screen);
		// The line is still there after 0.9 s and gone after 1.1 s.
		p.wait(0.9f);
		Assert.Contains("[txtLog] hello there\n", p.screen);
		p.wait(0.2f);
		Assert.DoesNotContain("[txtLog]", p.screen);
	}

	[Fact]
	public void theDateCheckQuitsABuildPastItsDate ()
	{
		new Play();
		var cheat = CheatManager.instance;
		// Awake is private, so it is called through reflection after the private dDay fields are
		// set.
		var awake = typeof(CheatManager).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance);
		set(cheat, "isAdjustDDay", true);
		set(cheat, "dDay", DateTime.Today.ToString("yyyy-MM-dd"));
		// Today's date doesn't trigger a quit.
		awake.Invoke(cheat, null);
		Assert.False(Host.quitRequested);
		set(cheat, "dDay", "2000-01-01");
		awake.Invoke(cheat, null);
		// A day in the past requests a quit.
		Assert.True(Host.quitRequested);
	}
}
