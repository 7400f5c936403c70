// Jobs 6–9, 11 and 15 (battle, touch controls, tutorials, pause/options, epilogue, boss share) and
// the rules they rest on: dodges and Justs, skills, the pad, music per stage, the option toggles.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GS = GameManager.STATE;

/// <summary>
/// Plays whole battles through Play, seeded with hero(), and checks the results in three places:
/// the screen text, the sound log and the PlayerPrefs the game writes. dodge, toChance and killTo
/// are the shared steps, and each one waits on monster or player state.
/// </summary>
public class BattleTests
{
	/// <summary>
	/// Every Play here runs in English, so texts such as "Dodged!" and the tutorial line can be
	/// matched as they are written.
	/// </summary>
	const SystemLanguage en = SystemLanguage.English;
	const string attackTutorial = "Tap the sword button to attack.";

	// A seeded save reads missing option flags as off, so a strong hero gets them on (and hearts).
	static readonly (string, object)[] strong = {
		("lv_damage_0", 120), ("lv_hp_0", 120), ("heart", 9), ("isServiced_106", 1),
		("isBgmOn", 1), ("isSfxOn", 1), ("isVibrationOn", 1), ("isNotificationOn", 1)
	};
	/// <summary>
	/// The pairs are joined in the order strong, then tutorialsSeen, then _more. The first battle
	/// test passes ("lv_hp_0", 1) so that the hero dies, which relies on that later pair replacing
	/// the 120 from strong.
	/// </summary>
	static (string, object)[] hero (params (string, object)[] _more) => strong.Concat(Play.tutorialsSeen).Concat(_more).ToArray();

	static Monster monster => Monster.instance;
	/// <summary>
	/// This range check depends on attack1..attack12 being the twelve consecutive members of
	/// Monster.STATE between those bounds.
	/// </summary>
	static bool attacking => monster.state >= Monster.STATE.attack1 && monster.state <= Monster.STATE.attack12;

	/// <summary>
	/// Waits for the monster's next attack and dodges it _early frames before it lands, with _key or
	/// the way the rules ask: attack1..12 last 1 s or 1.5 s (h) and are dodged Up, Down or Left (back).
	/// Returns once the attack is resolved.
	/// </summary>
	static void dodge (Play p, int _early, KeyCode _key = KeyCode.None)
	{
		// Gives the monster up to 30 s to start its next attack.
		p.until(() => attacking, 30);
		// a is a zero-based index into both pattern strings, so attack1 reads index 0.
		int a = (int)monster.state - 1;
		// For example, attack4 gives a = 3, which reads 'h', so the attack lasts 1.5 s and the key
		// comes (_early + 1) frames before that. The tests treat _early 30 as a plain dodge and
		// _early 2 as a Just.
		p.wait(("111hh11hhhhh"[a] == 'h' ? 1.5f : 1f) - (_early + 1) * Play.frame);
		// Without an explicit _key, the letter at index a picks the arrow. attack1 reads 'U' and
		// gives UpArrow, and attack10 to attack12 read 'L' and give LeftArrow.
		p.key(_key != KeyCode.None ? _key : "UDUDUUDUDLLL"[a] switch { 'U' => KeyCode.UpArrow, 'D' => KeyCode.DownArrow, _ => KeyCode.LeftArrow });
		// Waits for the attack to end so that the next call can't catch the same attack again.
		p.until(() => !attacking, 2);
	}

	/// <summary>Just dodges until the miss meter gives a chance.</summary>
	static void toChance (Play p)
	{
		// Tries at most five Just dodges. The assert after the loop makes a meter that never fills
		// fail here instead of in a later step.
		for (int i = 0; i < 5 && p.player.state != Player.STATE.chance; i++) dodge(p, 2);
		Assert.Equal(Player.STATE.chance, p.player.state);
	}

	/// <summary>
	/// Kills monsters until the name label reads Lv._stage, with at most 40 tries. The trailing
	/// space in "Lv.1 " keeps the label Lv.10 from matching Lv.1.
	/// </summary>
	static void killTo (Play p, int _stage)
	{
		for (int i = 0; i < 40; i++) {
			// Waits for a living monster, so the label is never read while a dead one is still on
			// screen.
			p.until(() => monster.state != Monster.STATE.dead, 15);
			// The label is checked before each kill, so on return the monster of _stage is alive
			// and hasn't been hit.
			if (p.screen.Contains("[name] Lv." + _stage + " ")) return;
			p.kill();
		}
		Assert.Fail("stage " + _stage + " not reached");
	}

	[Fact]
	public void aBattleSpendsAHeartKillsForABountyGoesToTheNextStageAndEndsInTheResultWhenTheHeroDies ()
	{
		// A single health level with 5 hearts makes the hero die. Entering the battle spends one
		// heart, which leaves 4.
		var p = new Play(en, hero(("lv_hp_0", 1), ("heart", 5)));
		p.toUpgrade();
		p.toBattle();
		Assert.Contains("[name] Lv.1 ", p.screen);
		Assert.Contains("♪ battle_1", p.screen);
		// bg_sprites[0] is the background for stage 1.
		Assert.Same(p.GM.bg_sprites[0], p.GM.bg_next.sprite);
		p.kill();
		p.until(() => p.screen.Contains("[name] Lv.2 "), 10);
		// The kill must add a bounty of at least 1 credit.
		Assert.Matches(@"credit : [1-9]", p.screen);
		// Allows up to 120 s for the monster to wear down a one-level hero.
		p.until(() => p.GM.state == GS.result, 120);
		Assert.Contains("GAME OVER", p.screen);
		// 5 hearts minus the 1 spent on entry gives 4.
		Assert.Contains("♥ 4/9", p.screen);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aBattleStartsAtTheLastSectionWithItsMusicAndCostsAHeartThreeGemsOrNothing ()
	{
		// With lastStage_0 at 27, toBattle(true) starts at stage 21. Unlimited hearts keep the
		// count at 999.
		var p = new Play(en, hero(("lastStage_0", 27), ("isPurchasedUnlimitedHearts", 1), ("heart", 999)));
		p.toUpgrade();
		p.toBattle(true);
		Assert.Contains("[name] Lv.21 ", p.screen);
		Assert.Equal(999, p.player.heart);
		Assert.Contains("♪ battle_1", p.screen);
		// The section that starts at stage 21 uses bg_sprites[2].
		Assert.Same(p.GM.bg_sprites[2], p.GM.bg_next.sprite);
		// the music the stage flow asks for
		foreach (var (stage, music) in new[] { (10, "boss"), (11, "battle_2"), (1, "battle_1"), (9, "battle_1"), (15, "battle_2"), (19, "battle_2"), (20, "boss"), (21, "battle_1") }) {
			p.GM.updateBattleBGM(stage);
			// The trailing "\n" makes each match a whole music name rather than the start of a
			// longer one.
			Assert.Contains("♪ " + music + "\n", p.screen);
		}

		// No hearts but 5 gems, so starting a battle has to fall back to the 3-gem payment.
		p = new Play(en, hero(("heart", 0), ("dia", 5), ("lastStage_0", 27)));
		p.toUpgrade();
		p.tap("UpgradeScene", "onBattle", false);
		// With no hearts, the battle button plays the error sound and offers a payment of ♦ 3.
		Assert.Equal("error", p.lastSound);
		Assert.Contains("♦ 3", p.screen);
		p.tap("GameManager", "payDia");
		p.until(() => p.GM.state == GS.battle, 10);
		Assert.Contains("[name] Lv.1 ", p.screen); // the stage chosen before paying
		// 5 gems minus 3 leaves 2, and the heart count stays at 0.
		Assert.Equal((2, 0), (p.player.dia, p.player.heart));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aRightDodgeFillsTheMissMeterALateOneIsAJustAndAFullMeterGivesAChanceToCounter ()
	{
		var p = new Play(en, hero());
		p.toUpgrade();
		p.toBattle();
		var pl = p.player;
		dodge(p, 30, KeyCode.LeftArrow);   // the stage-1 attack is dodged up or down, not back
		// A wrong key lets the attack land, so the monster enters hit and the hero loses hp.
		Assert.Equal(Monster.STATE.hit, monster.state);
		Assert.True(pl.hp < pl.hpMax);
		int justs = pl.totalSumOfJust;
		// The right key, pressed 31 frames early, gives a plain dodge that doesn't add to the Just
		// count.
		dodge(p, 30);
		Assert.Equal((Monster.STATE.missed, Player.STATE.evaded), (monster.state, pl.state));
		Assert.Contains("[floatingText] Dodged!", p.screen);
		Assert.Equal(justs, pl.totalSumOfJust);
		// Pressed 3 frames early, the same dodge counts as a Just.
		dodge(p, 2);
		Assert.Equal(justs + 1, pl.totalSumOfJust);
		Assert.Contains("[floatingText] Just!", p.screen);
		toChance(p);
		Assert.Contains("[floatingText] Chance!", p.screen);
		// Q is the counter key. During a chance it stuns the monster and starts the first counter.
		p.key(KeyCode.Q);
		Assert.Equal((Monster.STATE.stunned, Player.STATE.firstCounter), (monster.state, pl.state));
		Assert.Equal("counter", p.lastSound);
		// a dodged special that fills the meter leaves the monster missed
		typeof(Monster).GetField("missPoint", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(monster, 100);
		// The hero is put in down before the up special starts, so the special counts as dodged.
		// The result is checked right after setState returns.
		pl.setState(Player.STATE.down);
		monster.setState(Monster.STATE.specialAttack_up);
		Assert.Equal((Monster.STATE.missed, Player.STATE.chance), (monster.state, pl.state));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void theHealSkillHealsWithItsParticleThenCoolsDown ()
	{
		var p = new Play(en, hero());
		p.toUpgrade();
		p.toBattle();
		// Waits until the hero is hurt, so the heal has hp to restore.
		p.until(() => p.player.hp < p.player.hpMax, 30);
		var heal = ParticleManager.instance.particles[(int)ParticleManager.PARTICLE.heal];
		Assert.False(heal.isPlaying);
		// A is the heal skill key.
		p.key(KeyCode.A);
		Assert.Equal(p.player.hpMax, p.player.hp);
		Assert.True(heal.isPlaying);
		// Only the last three sounds are searched, because other sounds can follow the skill
		// sound.
		Assert.Contains("skill_0", Host.sounds.TakeLast(3));
		// A second use 40 s later still gets the error sound, and one 46 s later works. The
		// cooldown therefore ends between those two times.
		p.wait(40);
		p.key(KeyCode.A);
		Assert.Contains("error", Host.sounds.TakeLast(3));
		p.wait(6);
		p.key(KeyCode.A);
		Assert.Contains("skill_0", Host.sounds.TakeLast(3));
	}

	[Fact]
	public void thePadAttacksAsDAndASwipeDuringAChanceCountersAsQOnlyDuringBattle ()
	{
		var p = new Play(en, hero());
		p.toUpgrade();
		// The touch pad object goIM is hidden outside battle and shown when a battle starts.
		Assert.False(p.GM.goIM.activeSelf);
		p.toBattle();
		Assert.True(p.GM.goIM.activeSelf);
		toChance(p);
		// The pointer is held and moves 60 px to the right within one frame. During a chance this
		// counts as a swipe and counters the same way as Q.
		Host.setPointer(true, 100, 300);
		Host.frame(Play.frame);
		Host.setPointer(true, 160, 300);
		Host.frame(Play.frame);
		Assert.Equal(Player.STATE.firstCounter, p.player.state);
		// Waits for the next stage and an idle hero, so the attack tap isn't blocked by the
		// counter.
		p.until(() => p.screen.Contains("[name] Lv.2 ") && p.player.state == Player.STATE.idle, 10);
		// n marks where the sounds from the tap will start in the log.
		int n = Host.sounds.Count;
		p.tap("IM", "onButtonDown", (int)IM.BTN.attack);
		Assert.Equal(Player.STATE.attack, p.player.state);
		Assert.Equal("attack", Host.sounds[n]);
		p.tap("GameManager", "onPause");
		// Giving up from the pause menu ends the run, and goIM is hidden again on the result
		// screen.
		p.tap("GameManager", "onOptionGiveUp");
		p.until(() => p.GM.state == GS.result, 10);
		Assert.False(p.GM.goIM.activeSelf);
	}

	[Fact]
	public void aPadPressLastsOneFrameWhileAHeldDodgeRepeatsAndASlowDragIsNoSwipe ()
	{
		var p = new Play(en, hero());
		p.toUpgrade();
		p.toBattle();
		p.tap("IM", "onButtonDown", (int)IM.BTN.attack);   // held, never released
		Assert.Equal(Player.STATE.attack, p.player.state);
		// The attack ends within 2 s. The next 60 frames show that the held attack button doesn't
		// trigger another one.
		p.until(() => p.player.state == Player.STATE.idle, 2);
		for (int i = 0; i < 60; i++) {
			Host.frame(Play.frame);
			Assert.Equal(Player.STATE.idle, p.player.state);
		}
		// A held down button keeps the hero in down, and releasing it returns the hero to idle.
		p.tap("IM", "onButtonDown", (int)IM.BTN.down);
		p.wait(1);
		Assert.Equal(Player.STATE.down, p.player.state);
		p.tap("IM", "onButtonUp", (int)IM.BTN.down);
		p.wait(1);
		Assert.Equal(Player.STATE.idle, p.player.state);
		toChance(p);
		Host.setPointer(true, 100, 300);
		Host.frame(Play.frame);
		// A 30 px move in one frame leaves the chance unused. The swipe threshold lies somewhere
		// between this and the 60 px in the pad test.
		Host.setPointer(true, 130, 300);
		Host.frame(Play.frame);
		Assert.Equal(Player.STATE.chance, p.player.state);
	}

	[Fact]
	public void theFirstBattleFreezesForTheAttackTutorialOnceAndTheOptionsReplayIt ()
	{
		// strong alone, without tutorialsSeen, so the first battle shows the attack tutorial.
		var p = new Play(en, strong);
		p.toUpgrade();
		p.tap("UpgradeScene", "onBattle", false);
		p.until(() => p.screen.Contains(attackTutorial), 10);
		// The tutorial freezes the game with a timeScale of 0.
		Assert.Equal(0f, Time.timeScale);
		float t = Time.time;
		p.wait(3);
		// Time.time doesn't move while frozen, and the state stays at wait, so the battle hasn't
		// started.
		Assert.Equal((t, GS.wait), (Time.time, p.GM.state));
		p.tap("GameManager", "hideTutorial");
		Assert.DoesNotContain(attackTutorial, p.screen);
		Assert.Equal(1f, Time.timeScale);
		// Hiding the tutorial marks it as played in tutorialPlayed_0.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialPlayed_0"));

		p.tap("GameManager", "onPause");
		p.tap("GameManager", "onOptionTutorials");
		p.tap("GameManager", "onOptionTuto_attack");
		Assert.Contains(attackTutorial, p.screen);
		p.tap("GameManager", "hideTutorial");
		p.tap("GameManager", "onOptionTuto_evade");
		p.tap("GameManager", "hideTutorial");
		// Replaying the evade tutorial from the options doesn't mark it as played.
		Assert.Equal(0, PlayerPrefs.GetInt("tutorialPlayed_1"));
		// After the replays the pause menu is back and the game is still frozen.
		Assert.Contains("[popup_option_continue] Continue", p.screen);
		Assert.Equal(0f, Time.timeScale);

		// restart keeps PlayerPrefs, so the played flag stops the tutorial in the next first
		// battle.
		p.restart();
		p.toUpgrade();
		p.toBattle();
		p.wait(4);
		Assert.DoesNotContain(attackTutorial, p.screen);
	}

	[Fact]
	public void escapeOrLosingFocusPausesTheBattleAndGivingUpSavesAndEndsTheRun ()
	{
		var p = new Play(en, hero(("heart", 3)));
		p.toUpgrade();
		p.toBattle();
		// 3 hearts minus the 1 spent leaves 2.
		Assert.Equal(2, PlayerPrefs.GetInt("heart")); // the spent heart is saved
		// Escape opens the pause popup and freezes time.
		p.key(KeyCode.Escape);
		Assert.Contains("[popup_option_giveup] Give Up", p.screen);
		Assert.Equal(0f, Time.timeScale);
		p.tap("GameManager", "onOptionContinue");
		Assert.DoesNotContain("Give Up", p.screen);
		Assert.Equal(1f, Time.timeScale);
		p.kill();
		// Losing focus opens the same pause popup after one frame.
		Host.focus(false);
		Host.frame(Play.frame);
		Assert.Contains("[popup_option_giveup] Give Up", p.screen);
		Assert.Equal(0f, Time.timeScale);
		p.tap("GameManager", "onOptionGiveUp");
		p.until(() => p.GM.state == GS.result, 10);
		Assert.Contains("GAME OVER", p.screen);
		// Reads the gold on the result screen, so it can be compared with the saved gold_0 after
		// restart.
		float gold = p.GM.gold;
		p.restart();
		// One kill reached stage 2, and giving up saves that stage as lastStage_0.
		Assert.Equal((2, gold), (PlayerPrefs.GetInt("lastStage_0"), PlayerPrefs.GetFloat("gold_0")));
	}

	[Fact]
	public void theOptionTogglesAreSavedAndHonoured ()
	{
		var p = new Play(en, hero());
		p.toUpgrade();
		p.tap("GameManager", "onPause");
		p.tap("GameManager", "onOptionNoti");   // offered outside battle only
		p.tap("GameManager", "onOptionContinue");
		p.toBattle();
		p.tap("GameManager", "onPause");
		p.tap("GameManager", "onOptionBgm");
		p.tap("GameManager", "onOptionSfx");
		p.tap("GameManager", "onOptionVib");
		// With music off, the screen line reads "(no music)".
		Assert.Contains("♪ (no music)", p.screen);
		// n and v record the sound and vibration counts, so later steps can show that nothing was
		// added.
		int n = Host.sounds.Count, v = Host.vibrations;
		p.tap("GameManager", "onOptionTutorials");   // a click
		// With sound effects off, the button click adds no sound.
		Assert.Equal(n, Host.sounds.Count);
		p.tap("GameManager", "onOptionTuto_close");
		p.tap("GameManager", "onOptionContinue");
		p.kill();   // a killing blow vibrates
		// With vibration off, the killing blow doesn't add to the vibration count.
		Assert.Equal(v, Host.vibrations);
		Assert.Contains("♪ (no music)", p.screen);

		// The toggles are saved: after a restart the title still has no music, and the pause menu
		// shows all four as OFF.
		p.restart();
		p.toTitle();
		Assert.Contains("♪ (no music)", p.screen);
		p.tap("GameManager", "onPause");
		foreach (var s in new[] { "BGM on/OFF", "SFX on/OFF", "Vib. on/OFF", "Noti. on/OFF" }) Assert.Contains(s, p.screen);
	}

	[Fact]
	public void theStage40BossLeadsToTheHerosLetterTheCreditsAndAVictory ()
	{
		// A lastStage_0 of 40 makes toBattle(true) start at stage 31.
		var p = new Play(en, hero(("lastStage_0", 40)));
		p.toUpgrade();
		p.toBattle(true);
		Assert.Contains("[name] Lv.31 ", p.screen);
		killTo(p, 40);
		p.kill();
		// Killing the stage-40 boss first opens the share popup, and onLater declines it.
		p.until(() => FacebookManager.instance.isPopupOpen, 10);
		p.tap("FacebookManager", "onLater");
		p.until(() => p.GM.state == GS.epilogue, 10);
		var letter = EpilogueScene.instance.letters[0];
		// The script stores line breaks as "@". Replacing them gives the full text the letter
		// should end up showing.
		string full = LanguageManager.instance.getText(LanguageManager.TEXTKEY.epilogue_script_newbie).Replace("@", "\n");
		p.until(() => letter.text.Length > 10, 5);
		// While it is still typing, the letter shows a proper start of the full script, not the
		// whole of it.
		Assert.StartsWith(letter.text, full);
		Assert.NotEqual(full, letter.text);
		// Allows 60 s for the typing to finish, which shows the skip button, or for the epilogue
		// to end.
		p.until(() => p.screen.Contains("[ui_epilogue_skip]") || p.GM.state != GS.epilogue, 60);
		Assert.Equal(full, letter.text);
		p.key(KeyCode.Escape); // the letter's skip, with no pause menu over it
		Assert.False(p.GM.optionPopup.activeSelf);
		p.until(() => p.GM.state == GS.credits, 10);
		p.tap("CreditsScene", "onSkip");
		p.until(() => p.GM.state == GS.result, 10);
		Assert.Contains("[txtTitle] VICTORY!", p.screen);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aBossKillWaitsForTheShareAnswerAndPaysForAFacebookPostOrATweetButNotForLater ()
	{
		var p = new Play(en, hero());
		p.toUpgrade();
		p.toBattle();
		killTo(p, 10);
		Assert.Contains("♪ boss", p.screen);
		p.kill();
		// Killing the stage-10 boss shows a reward of 650 in the share prompt.
		p.until(() => p.screen.Contains("(rewards : 650 "), 10);
		// The game is still at Lv.10 5 s later, so the battle waits for the share answer.
		p.wait(5);
		Assert.Contains("[name] Lv.10 ", p.screen);
		p.tap("FacebookManager", "onFacebook");
		GameObject.Find("inputPostingPopup").GetComponent<InputField>().text = "Beat the Giant!";
		float bounty = p.GM.bounty;
		// Passing 1 chooses to post. Posting sends the typed message, saves a screenshot under
		// posts and adds the 650 to the bounty.
		p.tap("FacebookManager", "onPostOrNot", 1);
		p.wait(0.3f);
		Assert.Equal("Beat the Giant!", FB.PostedMessages.Last());
		Assert.True(new FileInfo(Path.Combine(p.dir, "posts", "post_1_TimingHero.png")).Length > 0);
		Assert.Equal(bounty + 650, p.GM.bounty);
		p.until(() => p.screen.Contains("[name] Lv.11 "), 10);
		Assert.Contains("♪ battle_2", p.screen);
		// At stage 11 the background moves from bg_sprites[0] to bg_sprites[1].
		Assert.Equal((p.GM.bg_sprites[0], p.GM.bg_sprites[1]), (p.GM.bg_before.sprite, p.GM.bg_next.sprite));

		killTo(p, 20);
		p.kill();
		p.until(() => FacebookManager.instance.isPopupOpen, 10);
		bounty = p.GM.bounty;
		p.tap("FacebookManager", "onTwitter");
		// A tweet opens the tweet intent URL and pays the 1675 reward for stage 20.
		Assert.StartsWith("http://twitter.com/intent/tweet?text=", Host.openedUrls.Last());
		Assert.Equal(bounty + 1675, p.GM.bounty);

		killTo(p, 30);
		p.kill();
		p.until(() => FacebookManager.instance.isPopupOpen, 10);
		bounty = p.GM.bounty;
		p.tap("FacebookManager", "onLater");
		p.until(() => p.screen.Contains("[name] Lv.31 "), 10);
		// Choosing later pays nothing, and the game still moves on to stage 31.
		Assert.Equal(bounty, p.GM.bounty);
		Assert.Empty(Host.errors);
	}
}
