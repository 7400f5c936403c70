/*
 * Checks the screen shown after a run ends: which stage clears, hero unlocks, free artifact slots
 * and artifact rewards it reports, and what gets saved. Each test seeds saved data through Play,
 * goes from the title through hero select and upgrade into a battle, and ends the run from the
 * pause menu. It then checks the screen text, the Player fields and PlayerPrefs. Because
 * giveUpToResult starts from the hero's last stage, the seeded lastStage value decides which boss
 * stages count as passed. choose reads the result scene's private offers so a test can pick one
 * that is or is not equipped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	/// <summary>
	/// Puts Play.tutorialsSeen first and the test's own values after it. Play writes the pairs in
	/// this order, so a test value with the same key replaces a tutorial one.
	/// </summary>
	static (string, object)[] saved (params (string, object)[] _saved) => Play.tutorialsSeen.Concat(_saved).ToArray();

	/// <summary>Starts a battle from the hero's last section, gives up at once and waits for the result.</summary>
	static void giveUpToResult (Play _p, int _hero = 0)
	{
		_p.toUpgrade(_hero);
		_p.toBattle(true);
		// Pausing and then giving up ends the run straight away, so the result reflects only the
		// starting stage and the bounty earned so far.
		_p.tap("GameManager", "onPause");
		_p.tap("GameManager", "onOptionGiveUp");
		_p.until(() => _p.GM.state == GameManager.STATE.result, 10);
	}

	[Fact]
	public void aRunPastTheFirstBossClearsItUnlocksHeroesAndASlotAndRewardsAnArtifact ()
	{
		// The run starts at stage 1, and kill allows at most 60 seconds per monster, so these
		// seeded damage and HP levels of 120 for hero 0 carry ten kills in a row.
		var p = new Play(SystemLanguage.English, saved(("lv_damage_0", 120), ("lv_hp_0", 120)));
		p.toUpgrade();
		p.toBattle();
		// Ten kills reach stage 10. After the tenth (i == 9) a Facebook popup opens and is
		// dismissed with onLater. Each pass then waits for the next monster to be alive before
		// attacking again.
		for (int i = 0; i < 10; i++) {
			p.kill();
			if (i == 9) {
				p.until(() => FacebookManager.instance.isPopupOpen, 10);
				p.tap("FacebookManager", "onLater");
			}
			p.until(() => Monster.instance.state != Monster.STATE.dead, 15);
		}
		p.tap("GameManager", "onPause");
		p.tap("GameManager", "onOptionGiveUp");
		p.until(() => p.GM.state == GameManager.STATE.result, 10);
		string s = p.screen;
		Assert.Contains("Stage 10 Clear!", s);
		Assert.Contains("New Hero Unlocked!", s);
		Assert.Contains("[txtHeroUnlocked] Warrior, Sorcerer, Archer", s);
		Assert.Contains("Artifact Slot Unlocked!", s);
		Assert.Contains("Select an Artifact", s);
		Assert.Contains(p.GM.numString(p.GM.bounty) + " credit earned.", s);
		Assert.DoesNotContain("[ui_result_continue]", s);

		// Substring(15) drops the 14-character "[txtSelects_1]" label and the space after it,
		// leaving the name of offer 1.
		string chosen = s.Split('\n').First(l => l.StartsWith("[txtSelects_1]")).Substring(15);
		p.tap("ResultScene", "onSelect", 1);
		Assert.Contains("New Artifact Unlocked", p.screen);
		p.tap("ResultScene", "onContinue");
		p.until(() => p.GM.state == GameManager.STATE.upgrade, 5);

		// After a restart, the hero list marks the unlocked Warrior and the artifact screen lists
		// the chosen artifact at level 1, which shows that both were saved. The Replace below
		// makes the level check ignore case.
		p.restart();
		p.toTitle();
		p.tap("TitleScene", "onStart");
		p.until(() => p.GM.state == GameManager.STATE.selectHero, 5);
		Assert.Contains("[Text] ! Warrior", p.screen);
		p.tap("HeroScene", "onArtifact");
		p.until(() => p.GM.state == GameManager.STATE.artifact, 5);
		Assert.Contains("[Text] " + chosen, p.screen);
		Assert.Contains("Level : 1", p.screen.Replace("level", "Level"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aRunThatDiesEarlyIsGameOverWithItsBountyAndNoReward ()
	{
		// With lastStage_0 at 3 no boss stage is passed, so the run ends as a game over with zero
		// bounty and no reward.
		var p = new Play(SystemLanguage.English, saved(("lastStage_0", 3)));
		giveUpToResult(p);
		string s = p.screen;
		Assert.Contains("[txtTitle] GAME OVER", s);
		Assert.Contains("[txtBounty] 0 credit earned.", s);
		Assert.DoesNotContain("Clear!", s);
		Assert.DoesNotContain("Unlocked!", s);
		Assert.DoesNotContain("Select an Artifact", s);
		Assert.Contains("[txtSlotInfo] 1 More Boss Monster to Defeat to Unlock Next Slot.", s);
		// Escape on the result screen leads back to the upgrade screen.
		p.key(KeyCode.Escape);
		p.until(() => p.GM.state == GameManager.STATE.upgrade, 5);
	}

	[Fact]
	public void onlyNewBossClearsCountAndOnlyTheHerosChildrenUnlockPastItsStage ()
	{
		// The Warrior (hero 1) had cleared stage 10 before and has now passed 30.
		var p = new Play(SystemLanguage.English, saved(("isUnlockeds_1", 1), ("lastStage_1", 35), ("stageClears_1_0", 1)));
		// Hero 1 starts at stage 35. Stage 10 is already saved as cleared (stageClears_1_0), so
		// only 20 and 30 count as new, and stage 30 is saved as index 2.
		giveUpToResult(p, 1);
		string s = p.screen;
		Assert.DoesNotContain("Stage 10 Clear!", s);
		Assert.Contains("[txtClears] Stage 20 Clear!\n    Stage 30 Clear!", s);
		Assert.Contains("[txtHeroUnlocked] Soldier", s);
		// Only Soldier is listed as unlocked, and hero 6 stays locked.
		Assert.False(p.player.isUnlockeds[6]);
		// three bosses cleared in all: slots open at 1 and 2, the next needs 4
		Assert.Equal(2, p.player.artifactSlot);
		Assert.Contains("[txtSlotInfo] 1 More Boss Monster", s);
		Assert.Equal(1, PlayerPrefs.GetInt("stageClears_1_2"));

		// The unlock stage must be passed, not reached.
		p = new Play(SystemLanguage.English, saved(("lastStage_0", 10)));
		// Starting at stage 10 reaches it without passing it, so nothing is cleared or unlocked.
		giveUpToResult(p);
		Assert.DoesNotContain("Unlocked!", p.screen);
		Assert.DoesNotContain("Clear!", p.screen);
	}

	[Fact]
	public void freeSlotsFollowTheBossesClearedByAllHeroesUpToTheLimit ()
	{
		// Stages 10 through 50 are passed, giving five new boss clears.
		var p = new Play(SystemLanguage.English, saved(("lastStage_0", 51), ("artifactSlot", 1)));
		giveUpToResult(p);
		// five new clears: slots at 1, 2 and 4 bosses are open, the next needs 8
		Assert.Equal(3, p.player.artifactSlot);
		// The next slot needs 8 bosses: 8 − 5 = 3 more.
		Assert.Contains("[txtSlotInfo] 3 More Bosses Monsters to Defeat", p.screen);

		// All twelve clears for hero 0 (stageClears_0_0 to _11) are already saved, together with
		// seven slots and three bought with gems.
		var clears = Enumerable.Range(0, 12).Select(j => ("stageClears_0_" + j, (object)1));
		p = new Play(SystemLanguage.English, saved(clears.Append(("lastStage_0", 121)).Append(("artifactSlot", 7)).Append(("unlockedSlotByDia", 3)).ToArray()));
		giveUpToResult(p);
		Assert.Equal(8, p.player.artifactSlot);
		Assert.Contains("[txtSlotInfo] Artifact Slot Maxed Out!", p.screen);
	}

	[Fact]
	public void anArtifactRewardUpgradesToTenAtMostOrNeedsABoughtOrDiscardedSlot ()
	{
		// Four new clears; ten slots (five bought) hold artifacts 0..9 at level 10.
		var equipped = Enumerable.Range(0, 10).SelectMany(i => new[] { ("artifacts_" + i, (object)i), ("artifactLevels_" + i, (object)10) });
		// Starting at stage 41 gives four new clears (10, 20, 30, 40), so four rewards are offered
		// one after another. The 100 gems pay for one slot.
		var p = new Play(SystemLanguage.English, saved(equipped.Concat(new[] { ("lastStage_0", (object)41), ("artifactSlot", 10), ("unlockedSlotByDia", 5), ("dia", 100) }).ToArray()));
		giveUpToResult(p);

		// an equipped artifact goes up a level, but not past 10
		choose(p, true);
		Assert.Contains("Artifact Upgraded", p.screen);
		// No artifact level goes above 10.
		Assert.DoesNotContain(p.player.artifactLevels, l => l > 10);

		// a new one with every slot full: buy a slot with gems
		choose(p, false);
		// A new artifact with every slot full opens the gem offer priced at 96 gems. Paying it
		// leaves 100 − 96 = 4, adds an eleventh slot and places the artifact at index 10 at level
		// 1.
		Assert.Contains("Oops! Not Enough Slots", p.screen);
		Assert.True(p.GM.diaPayPopup.activeSelf);
		Assert.Contains("♦ 96", p.screen);
		p.tap("GameManager", "payDia");
		Assert.Equal(4, p.player.dia);
		Assert.Contains("[resource_dia] ♦ 4\n", p.screen);
		Assert.Equal(11, p.player.artifactSlot);
		Assert.Equal(1, p.player.artifactLevels[10]);
		Assert.Contains("New Artifact Unlocked", p.screen);

		// declining the offer leads to the discard choice
		var next = choose(p, false);
		// Declining the gem offer switches the screen to discarding: onDrop 0 puts the new
		// artifact in slot 0 at level 1.
		p.tap("GameManager", "hideDiaPayPopup");
		Assert.Contains("Select One to Discard", p.screen);
		Assert.DoesNotContain("[txtArtifact]", p.screen);
		p.tap("ResultScene", "onDrop", 0);
		Assert.Equal(next, p.player.artifacts[0]);
		Assert.Equal(1, p.player.artifactLevels[0]);

		// continue waits for the last reward
		Assert.EndsWith("is not on screen", Scene.tap("ResultScene", "onContinue"));
		Assert.Equal(GameManager.STATE.result, p.GM.state);
		choose(p, true);
		p.tap("ResultScene", "onContinue");
		p.until(() => p.GM.state == GameManager.STATE.upgrade, 5);
		// The bought eleventh slot is saved.
		Assert.Equal(11, PlayerPrefs.GetInt("artifactSlot"));
		Assert.Empty(Host.errors);
	}

	/// <summary>Selects an offered artifact that is (or is not) equipped already and returns it.</summary>
	static Player.ARTIFACT choose (Play _p, bool _equipped)
	{
		// offers is a private instance field of ResultScene, so it is read by reflection.
		var offers = (Player.ARTIFACT[])typeof(ResultScene).GetField("offers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ResultScene.instance);
		// ">=" binds tighter than "==", so this tests whether the offer appears in the first
		// artifactSlot entries of player.artifacts, compared with _equipped. FindIndex returns −1
		// when no offer matches, which the assertion below rejects.
		int i = System.Array.FindIndex(offers, a => System.Array.IndexOf(_p.player.artifacts, a, 0, _p.player.artifactSlot) >= 0 == _equipped);
		Assert.True(i >= 0, "no such offer");
		var a = offers[i];
		_p.tap("ResultScene", "onSelect", i);
		return a;
	}
}
