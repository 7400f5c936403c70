/*
 * Keeps each hero's saved progress in PlayerPrefs and runs the hero during a battle. Awake builds
 * the per-hero stat table. It then loads the saved keys or resets everything to defaults, and in
 * every branch it force-writes all keys and flushes them with PlayerPrefs.Save. Start caches the
 * manager singletons and the base stats for playerId, and init resets one battle. Update runs only
 * while GameManager is in battle: it reads input, moves through the state chain by way of
 * stateTimer and setState, fires skills on cooldown and counts down timed effects. giveDamage and
 * getHit trade damage with Monster.instance, and every artifact bonus is looked up through
 * getArtifactLevel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so if several Player objects exist, the one that woke last is the one
	/// returned.
	/// </summary>
	public static Player instance;

	/// <summary>
	/// Current battle state. setState runs the entry actions for a state and then stores it, and
	/// Update reads it to decide which input is accepted.
	/// </summary>
	public STATE state;
	public Transform hpBar;
	Animator anim;
	GameManager GM;
	SoundManager SM;
	Monster monster;
	ParticleManager PM;
	FloatingTextManager FM;

	public Animator sprite;
	public MeshRenderer renderer;
	public MeshRenderer renderer_inverted;
	Material material;
	Material material_inverted;

	/// <summary>
	/// Holds this frame's Time.deltaTime. Every timer field in Update subtracts it, so those fields
	/// stop moving on frames where Update returns early (outside battle or while paused).
	/// </summary>
	float elapsed;
	/// <summary>
	/// Countdown for the current state. When it reaches zero or below, Update picks the next state:
	/// attack goes to hit, dead goes to the result screen, and most other states go to idle.
	/// setAnimation and the hit states refill it.
	/// </summary>
	public float stateTimer;
	/// <summary>
	/// Set when a first counter starts. A plain attack clears it, and so does giveDamage, and while
	/// it is set the next hit is a guaranteed critical.
	/// </summary>
	bool isFirstCounter;
	bool isEvaded;

	public int level;
	public float baseHp;
	public float baseArmor;
	public float baseDamage;
	public float baseMagicDamage;
	public float baseCriRate;
	public float baseRegen;
	public float upgradeHp;
	public float upgradeDamage;
	public float upgradeCriRate;
	public float upgradeRegen;
	public float hp;
	public float hpMax;
	public float armor;
	public float damage;
	public float magicDamage;
	public float criRate;
	public float regen;
	public bool[] stageClears;

	public SKILL skill_1;
	public SKILL skill_2;
	public float skillTimer_1;
	public float skillTimer_2;

	public int dia;
	public int heart;
	public int unlockedSlotByDia;
	public bool isBgmOn;
	public bool isSfxOn;
	public bool isVibrationOn;
	public bool isNotificationOn;

	bool isPressed_back;
	bool isPressed_up;
	bool isPressed_down;
	bool isPressed_attack;
	bool isPressed_counter;
	bool isPressed_skill_1;
	bool isPressed_skill_2;

	/// <summary>
	/// giveDamage reads 1 as +20% to both damage kinds, and getHit reads 2 as dividing the shown
	/// damage by 1.2. Other values have no effect in this class.
	/// </summary>
	[NonSerialized]
	public int buff;
	[NonSerialized]
	public bool isBountyAdWatched;
	/// <summary>
	/// Index of the hero in play. setup uses it to pick from baseStats and setSprite uses it to
	/// pick the sprite-sheet row. It is not serialized, so it is 0 unless code sets it before
	/// Start.
	/// </summary>
	[NonSerialized]
	public int playerId;

	Vector2 spriteOffset;
	Vector3 hpBarScale;

	public Animator skillIcon_1;
	public Animator skillIcon_2;
	public RawImage skillIconRawImage_1_1;
	public RawImage skillIconRawImage_1_2;
	public RawImage skillIconRawImage_2_1;
	public RawImage skillIconRawImage_2_2;

	public bool isPurchasedUnlimitedHearts;
	[HideInInspector]
	public bool[] tutorialPlayeds;

	/// <summary>
	/// Countdowns in seconds, advanced in Update, except regenAuraTimer, which counts up to 5.
	/// getHit also zeroes the block and reflection timers early when it blocks a hit.
	/// </summary>
	float regenAuraTimer;
	float reflectionTimer;
	float blockTimer;
	float protectionTimer;

	[HideInInspector]
	public bool[] isUnlockeds;
	[HideInInspector]
	public ARTIFACT[] artifacts;
	[HideInInspector]
	public int[] artifactLevels;
	[HideInInspector]
	public int artifactSlot;
	[HideInInspector]
	public BaseStat[] baseStats;
	[HideInInspector]
	public SaveStat[] saveStats;
	[HideInInspector]
	public Stat[] characterStats;
	[HideInInspector]
	public Stat myStat;
	[HideInInspector]
	public DateTime lastHeartChargeTime;
	[HideInInspector]
	public DateTime lastDiaChargeTime;
	[HideInInspector]
	public long totalSumOfBountyGet;
	[HideInInspector]
	public int totalSumOfJust;
	[HideInInspector]
	public int totalSumOfCounter;
	[HideInInspector]
	public int totalSumOfOverkill;
	[HideInInspector]
	public int totalSumOfDodgeCombo;
	[HideInInspector]
	public DateTime lastAdChargeTime;
	[HideInInspector]
	public bool isVideoAdFirstWatched;
	[HideInInspector]
	public bool isPassedInduce_1;
	[HideInInspector]
	public bool isPassedInduce_2;
	[HideInInspector]
	public bool isPassedInduce_3;
	[HideInInspector]
	public bool isPassedInduce_4;

	/// <summary>
	/// Sets the size of saveStats and baseStats and bounds every per-hero loop. initBaseStats
	/// writes 33 fixed entries, and parents and unlockStages also have 33 rows, so the code needs
	/// at least that many.
	/// </summary>
	public int heroCount = 33;
	public bool isServiced_106 = true;
	public bool isServiced_108_hero = true;
	public bool isServiced_108_slot = true;
	[NonSerialized]
	public int saveVersion = 9;

	Rect skillIconOffsets = new Rect(0f, 0f, 0f, 0f);
	/// <summary>
	/// Horizontal texture offsets for the four SPRITE frames, looked up by setSprite.
	/// </summary>
	float[] spriteOffsets = new float[] { 0f, 0.25f, 0.5f, 0.75f };
	/// <summary>
	/// Cooldown in seconds for each skill, indexed by the SKILL integer. For example, stun is 7 and
	/// gets 60 s. There are 12 entries for the 12 values before none.
	/// </summary>
	float[] cooltimes = new float[] { 45f, 60f, 45f, 45f, 60f, 60f, 60f, 60f, 30f, 30f, 45f, 45f };

	[HideInInspector]
	public JOB[][] parents = new JOB[][] {
		new JOB[] { JOB.none,    JOB.none }, // newbie
		new JOB[] { JOB.Newbie,  JOB.none }, // fighter
		new JOB[] { JOB.Fighter, JOB.none }, // warrior
		new JOB[] { JOB.Warrior, JOB.none }, // barbarian
		new JOB[] { JOB.Artist,  JOB.none }, // monk
		new JOB[] { JOB.Artist,  JOB.none }, // marshallArtist
		new JOB[] { JOB.Newbie,  JOB.none }, // sorcerer
		new JOB[] { JOB.Sorcerer,JOB.none }, // priest
		new JOB[] { JOB.Priest,  JOB.none }, // darkMage
		new JOB[] { JOB.Artist,  JOB.none }, // elementalMaster
		new JOB[] { JOB.Artist,  JOB.none }, // archmage
		new JOB[] { JOB.Newbie,  JOB.none }, // archer
		new JOB[] { JOB.Archer,  JOB.none }, // hunter
		new JOB[] { JOB.Hunter,  JOB.none }, // ranger
		new JOB[] { JOB.Artist,  JOB.none }, // sniper
		new JOB[] { JOB.Artist,  JOB.none }, // assassin
		new JOB[] { JOB.Artist,  JOB.none }, // paladin
		new JOB[] { JOB.Artist,  JOB.none }, // tanker
		new JOB[] { JOB.Artist,  JOB.none }, // knight
		new JOB[] { JOB.Artist,  JOB.none }, // lancer
		new JOB[] { JOB.Artist,  JOB.none }, // crusader
		new JOB[] { JOB.Artist,  JOB.none }, // valkyrie
		new JOB[] { JOB.Artist,  JOB.none }, // druid
		new JOB[] { JOB.Artist,  JOB.none }, // necromancer
		new JOB[] { JOB.Artist,  JOB.none }, // voodooShaman
		new JOB[] { JOB.Artist,  JOB.none }, // warchief
		new JOB[] { JOB.Artist,  JOB.none }, // thief
		new JOB[] { JOB.Artist,  JOB.none }, // merchant
		new JOB[] { JOB.Artist,  JOB.none }, // bard
		new JOB[] { JOB.Artist,  JOB.none }, // clown
		new JOB[] { JOB.Artist,  JOB.none }, // chef
		new JOB[] { JOB.Artist,  JOB.none }, // programmer
		new JOB[] { JOB.Artist,  JOB.none }, // artist
	};

	[NonSerialized]
	public int[] unlockStages = new int[] {
		10, 20, 30, 9999, 999999, 99999999,
		20, 30, 9999, 999999, 99999999,
		20, 30, 9999, 999999, 99999999,
		99999999, 99999999, 99999999, 99999999, 99999999, 99999999, 99999999, 99999999, 99999999,
		99999999, 99999999, 99999999, 99999999, 99999999, 99999999, 99999999, 99999999
	};

	public static int artifactCount = 24;
	/// <summary>
	/// Length of artifacts and artifactLevels, and the number of artifact keys that get saved and
	/// loaded.
	/// </summary>
	public static int artifactSlotMax = 16;
	public static int artifactSlotLimit = 5;

	/// <summary>
	/// baseStats and saveStats must exist before any load or reset runs. Each branch ends with
	/// forced saves and PlayerPrefs.Save, so after Awake every key holds a value that matches
	/// memory.
	/// </summary>
	void Awake() {
		instance = this;

		DebugManager.add("Player.initBaseStats");
		initBaseStats();

		saveStats = new SaveStat[heroCount];
		if (PlayerPrefs.HasKey("saveVersion")) {
			// With isIgnoreLower set, loadStatInt raises a stored value below saveVersion to
			// saveVersion and writes it back. Only a stored value above saveVersion therefore
			// reaches the reset branch.
			int ver = loadStatInt("saveVersion", saveVersion, true);

			if (saveVersion == ver) {
				DebugManager.add("Player.loadPlayerStat");
				loadPlayerStat();

				DebugManager.add("Player.savePlayerStatAll");
				// The forced save writes every per-hero key as it is, including values that
				// loadPlayerStat clamped or cleared.
				savePlayerStatAll(true);
				
				DebugManager.add("Player.saveCommonStat");
				saveCommonStat();

				DebugManager.add("Player.saveEtc");
				saveEtc();

				PlayerPrefs.Save();
				DebugManager.add("Player.loadPlayerStat done");
			}
			else {
				DebugManager.add("version crash");

				DebugManager.add("Player.initPlayerStats");
				// Reset branch: defaults replace all progress in memory, and the forced saves
				// below then write them over the old keys.
				initPlayerStats();

				DebugManager.add("Player.savePlayerStatAll");
				savePlayerStatAll(true);
				
				DebugManager.add("Player.saveCommonStat");
				saveCommonStat();

				DebugManager.add("Player.saveEtc");
				saveEtc();
				
				PlayerPrefs.Save();
				DebugManager.add("Player.save done");
			}
		}
		else {
			DebugManager.add("Player : no save");

			DebugManager.add("Player.initPlayerStats");
			initPlayerStats();

			DebugManager.add("Player.savePlayerStatAll");
			savePlayerStatAll(true);
			
			DebugManager.add("Player.saveCommonStat");
			saveCommonStat();

			DebugManager.add("Player.saveEtc");
			saveEtc();

			PlayerPrefs.Save();
			DebugManager.add("Player.save done");
		}
	}

	/// <summary>
	/// Every hero starts with 15 damage, 100 hp, and no crit or regen. Heroes differ only in their
	/// upgrade multipliers and their skill pair.
	/// </summary>
	void initBaseStats() {
		baseStats = new BaseStat[heroCount];
		//                           damage,  hp, crit, regen, upDamage, upHP, upCrit, upRegen, skill_1, skill_2
		baseStats[0]  = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 0.8f, 0.8f, SKILL.heal, SKILL.none); // Apostle::newbie
		baseStats[1]  = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 0.8f, 1.0f, SKILL.blocking, SKILL.none); // Apostle::fighter
		baseStats[2]  = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.4f, 0.6f, 0.8f, SKILL.blocking, SKILL.stun); // Apostle::warrior
		baseStats[3]  = new BaseStat(15f, 100f, 0f, 0f, 1.2f, 1.0f, 0.6f, 1.2f, SKILL.blocking, SKILL.reflection); // Apostle::barbarian
		baseStats[4]  = new BaseStat(15f, 100f, 0f, 0f, 1.4f, 1.4f, 0.8f, 0.8f, SKILL.blocking, SKILL.vines); // Apostle::monk
		baseStats[5]  = new BaseStat(15f, 100f, 0f, 0f, 1.6f, 1.0f, 1.4f, 0.8f, SKILL.blocking, SKILL.lightning); // Apostle::marshallArtist
		baseStats[6]  = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 0.8f, 1.2f, 0.8f, SKILL.lightning, SKILL.none); // Apostle::sorcerer
		baseStats[7]  = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.2f, 1.0f, 0.6f, SKILL.heal, SKILL.healingAura); // Apostle::priest
		baseStats[8]  = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 0.8f, 1.6f, 0.6f, SKILL.poison, SKILL.reflection); // Apostle::darkMage
		baseStats[9]  = new BaseStat(15f, 100f, 0f, 0f, 1.4f, 1.0f, 1.0f, 1.0f, SKILL.poison, SKILL.healingAura); // Apostle::elementalMaster
		baseStats[10] = new BaseStat(15f, 100f, 0f, 0f, 1.4f, 0.6f, 1.4f, 1.4f, SKILL.lightning, SKILL.heal); // Apostle::archmage
		baseStats[11] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 0.8f, 0.8f, 1.2f, SKILL.vines, SKILL.none); // Apostle::archer
		baseStats[12] = new BaseStat(15f, 100f, 0f, 0f, 1.2f, 0.6f, 0.6f, 1.4f, SKILL.stun, SKILL.bleeding); // Apostle::hunter
		baseStats[13] = new BaseStat(15f, 100f, 0f, 0f, 1.4f, 1.0f, 0.6f, 1.0f, SKILL.stun, SKILL.heal); // Apostle::ranger
		baseStats[14] = new BaseStat(15f, 100f, 0f, 0f, 1.6f, 0.6f, 0.8f, 1.4f, SKILL.powerShot, SKILL.vines); // Apostle::sniper
		baseStats[15] = new BaseStat(15f, 100f, 0f, 0f, 1.6f, 0.8f, 1.4f, 1.0f, SKILL.powerShot, SKILL.bleeding); // Apostle::assassin
		baseStats[16] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.protection, SKILL.none); // Apostle::paladin
		baseStats[17] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.protection, SKILL.stun); // Apostle::tanker
		baseStats[18] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.protection, SKILL.powerShot); // Apostle::knight
		baseStats[19] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.protection, SKILL.reflection); // Apostle::lancer
		baseStats[20] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.protection, SKILL.heal); // Apostle::crusader
		baseStats[21] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.protection, SKILL.lightning); // Apostle::valkyrie
		baseStats[22] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.poison, SKILL.heal); // Apostle::druid
		baseStats[23] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.poison, SKILL.vines); // Apostle::necromancer
		baseStats[24] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.poison, SKILL.healingAura); // Apostle::voodooShaman
		baseStats[25] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.poison, SKILL.lightning); // Apostle::warchief
		baseStats[26] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.bleeding, SKILL.none); // Apostle::thief
		baseStats[27] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.reflection, SKILL.none); // Apostle::merchant
		baseStats[28] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.healingAura, SKILL.none); // Apostle::bard
		baseStats[29] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.reflection, SKILL.vines); // Apostle::clown
		baseStats[30] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.healingAura, SKILL.protection); // Apostle::chef
		baseStats[31] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.shield, SKILL.healingAura); // Apostle::programmer
		baseStats[32] = new BaseStat(15f, 100f, 0f, 0f, 1.0f, 1.0f, 1.0f, 1.0f, SKILL.lightning, SKILL.stun); // Apostle::artist
	}

	// ========== [initPlayerStats] ==========
	public void initPlayerStats() {
		// Assigns fields of the saveStats elements in place, which works because array elements of
		// a struct type can be changed directly; Awake must have allocated the array first. A new
		// hero gets level 1 in each stat, no gold, stage 1 and 20 uncleared flags.
		for (int i = 0; i < heroCount; i++) {
			saveStats[i].lv_damage = 1;
			saveStats[i].lv_hp = 1;
			saveStats[i].lv_critical = 1;
			saveStats[i].lv_regen = 1;
			saveStats[i].gold = 0;
			saveStats[i].lastStage = 1;
			saveStats[i].stageClears = new bool[20];
		}

		// initIsUnlockeds
		initIsUnlockeds();

		// initArtifacts
		initArtifacts();

		// initTutorialPlayeds
		tutorialPlayeds = new bool[5];
		for (int j = 0; j < tutorialPlayeds.Length; j++) {
			tutorialPlayeds[j] = false;
		}

		isServiced_106 = true;
		isServiced_108_hero = true;
		isServiced_108_slot = true;

		// init others
		isPurchasedUnlimitedHearts = false;
		dia = 0;
		// A fresh save starts with 15 hearts, the same amount the isServiced_106 grant sets in
		// loadPlayerStat.
		heart = 15;
		unlockedSlotByDia = 0;
		isBgmOn = true;
		isSfxOn = true;
		isVibrationOn = true;
		isNotificationOn = true;
		// Charge and ad times start at the current local time.
		lastHeartChargeTime = DateTime.Now;
		lastDiaChargeTime = DateTime.Now;
		totalSumOfBountyGet = 0L;
		totalSumOfJust = 0;
		totalSumOfCounter = 0;
		totalSumOfOverkill = 0;
		totalSumOfDodgeCombo = 0;

		isVideoAdFirstWatched = false;
		lastAdChargeTime = DateTime.Now;

		isPassedInduce_1 = false;
		isPassedInduce_2 = false;
		isPassedInduce_3 = false;
		isPassedInduce_4 = false;
	}

	// ========== [initIsUnlockeds] ==========
	void initIsUnlockeds() {
		isUnlockeds = new bool[parents.Length];
		for (int i = 0; i < isUnlockeds.Length; i++) {
			isUnlockeds[i] = false;
		}
		// Hero 0 is always available.
		isUnlockeds[0] = true;
	}

	// ========== [initArtifacts] ==========
	void initArtifacts() {
		// Every slot starts empty at level 0, and no slots are open.
		artifacts = new ARTIFACT[artifactSlotMax];
		artifactLevels = new int[artifactSlotMax];

		for (int i = 0; i < artifactSlotMax; i++) {
			artifacts[i] = ARTIFACT.none;
			artifactLevels[i] = 0;
		}

		artifactSlot = 0;
	}

	// ========== [loadPlayerStat] ==========
	public void loadPlayerStat() {
		// Per-hero keys carry the hero index, for example lv_hp_3 or stageClears_3_7. The level
		// defaults of 1 use isIgnoreLower, so a missing key (read as 0) or a stored 0 comes back
		// as 1 and is written back.
		for (int i = 0; i < heroCount; i++) {
			saveStats[i].lv_damage   = loadStatInt("lv_damage_" + i, 1);
			saveStats[i].lv_hp       = loadStatInt("lv_hp_" + i, 1);
			saveStats[i].lv_critical = loadStatInt("lv_critical_" + i, 1);
			saveStats[i].lv_regen    = loadStatInt("lv_regen_" + i, 1);
			saveStats[i].gold        = loadStatFloat("gold_" + i, 0f);
			saveStats[i].lastStage   = loadStatInt("lastStage_" + i, 1);

			bool[] new_stageClears = new bool[20];
			for (int j = 0; j < 20; j++) {
				new_stageClears[j] = loadStatInt("stageClears_" + i + "_" + j, 0) == 1;
				// Clear flag j is kept only if (j+1)*10+1 does not exceed lastStage. With
				// lastStage 25, flag 0 needs 11 and flag 1 needs 21, so both stay; flag 2 needs
				// 31, so it is reset and its key rewritten to 0.
				if (new_stageClears[j] && (j + 1) * 10 + 1 > saveStats[i].lastStage) {
					new_stageClears[j] = false;
					PlayerPrefs.SetInt("stageClears_" + i + "_" + j, 0);
				}
			}
			saveStats[i].stageClears = new_stageClears;
		}

		// loadIsUnlockeds
		isUnlockeds = new bool[parents.Length];
		for (int i = 0; i < isUnlockeds.Length; i++) {
			isUnlockeds[i] = loadStatInt("isUnlockeds_" + i, 0) == 1;
		}
		// Hero 0 stays unlocked whatever the saved key says.
		isUnlockeds[0] = true;

		// loadArtifacts
		artifacts = new ARTIFACT[artifactSlotMax];
		artifactLevels = new int[artifactSlotMax];

		int savedArtifactCount = 0;
		for (int i = 0; i < artifactSlotMax; i++) {
			// isIgnoreLower is off here. none is the largest ARTIFACT value, so raising lower
			// values to the default would turn every saved artifact into none.
			artifacts[i] = (ARTIFACT)loadStatInt("artifacts_" + i, (int)ARTIFACT.none, false);
			// The level defaults to 1 for a filled slot and 0 for an empty one, and a stored level
			// below that default is raised to it.
			artifactLevels[i] = loadStatInt("artifactLevels_" + i, artifacts[i] == ARTIFACT.none ? 0 : 1);
		}

		// An artifact found in two slots loses its level in both, because each slot of the pair
		// gets zeroed when the other one is the outer index. For example, ApostleSword in slots 0
		// and 3 ends with both levels at 0, and the next loop empties both slots.
		for (int i = 0; i < artifactSlotMax; i++) {
			for (int j = 0; j < artifactSlotMax; j++) {
				if (i == j) continue;
				if (artifacts[i] == artifacts[j]) {
					artifactLevels[j] = 0;
				}
			}
		}

		// A level of 0 empties the slot. savedArtifactCount counts the slots that remain filled
		// and becomes the default for artifactSlot, so a stored artifactSlot below that count is
		// raised to it.
		for (int i = 0; i < artifactSlotMax; i++) {
			if (artifactLevels[i] == 0)
				artifacts[i] = ARTIFACT.none;

			if (artifacts[i] != ARTIFACT.none) {
				savedArtifactCount++;
			}
		}

		artifactSlot = loadStatInt("artifactSlot", savedArtifactCount);

		// loadTutorialPlays
		tutorialPlayeds = new bool[5];
		for (int i = 0; i < tutorialPlayeds.Length; i++) {
			tutorialPlayeds[i] = loadStatInt("tutorialPlayed_" + i, 0) == 1;
		}

		// These flags default to 1 with isIgnoreLower off. A missing key therefore reads as 0, the
		// flag is false, and the matching one-time grant below runs.
		isServiced_106 = loadStatInt("isServiced_106", 1, false) == 1;
		isServiced_108_hero = loadStatInt("isServiced_108_hero", 1, false) == 1;
		isServiced_108_slot = loadStatInt("isServiced_108_slot", 1, false) == 1;

		// dia, heart
		dia = loadStatInt("dia", 0);
		heart = loadStatInt("heart", 0);
		// One-time grant: heart is set to 15, and both keys are written so the grant does not
		// repeat.
		if (!isServiced_106) {
			heart = 15;
			isServiced_106 = true;
			PlayerPrefs.SetInt("isServiced_106", isServiced_106 ? 1 : 0);
			PlayerPrefs.SetInt("heart", heart);
		}

		unlockedSlotByDia = loadStatInt("unlockedSlotByDia", 0);
		// One-time grant for each unlocked hero among the first 16. An unlockStages entry of
		// exactly 999999 adds 4 dia and a larger entry adds 14; in the table, heroes 4, 9 and 14
		// hold 999999 and heroes 5, 10 and 15 hold 99999999.
		if (!isServiced_108_hero) {
			for (int i = 0; i < 16; i++) {
				if (isUnlockeds[i] && unlockStages[i] == 999999) {
					dia += 4;
				}
				if (isUnlockeds[i] && unlockStages[i] > 999999) {
					dia += 14;
				}
			}
			isServiced_108_hero = true;
			PlayerPrefs.SetInt("isServiced_108_hero", isServiced_108_hero ? 1 : 0);
			PlayerPrefs.SetInt("dia", dia);
		}
		if (!isServiced_108_slot) {
			// The grant grows with unlockedSlotByDia: 6 gives 4, 7 gives 16, 8 gives 44, 9 gives
			// 107 and 10 gives 252. A value above 10 stops at 107, because the last step needs
			// exactly 10.
			if (unlockedSlotByDia >= 6)
				dia += 4;
			if (unlockedSlotByDia >= 7)
				dia += 12;
			if (unlockedSlotByDia >= 8)
				dia += 28;
			if (unlockedSlotByDia >= 9)
				dia += 63;
			if (unlockedSlotByDia == 10)
				dia += 145;
			isServiced_108_slot = true;
			PlayerPrefs.SetInt("isServiced_108_slot", isServiced_108_slot ? 1 : 0);
			PlayerPrefs.SetInt("dia", dia);
		}
		isPurchasedUnlimitedHearts = loadStatInt("isPurchasedUnlimitedHearts", 0) == 1;
		// Settings default to 1 with lowering allowed, so a stored 0 stays 0 and means off.
		isBgmOn = loadStatInt("isBgmOn", 1, false) == 1;
		isSfxOn = loadStatInt("isSfxOn", 1, false) == 1;
		isVibrationOn = loadStatInt("isVibrationOn", 1, false) == 1;
		isNotificationOn = loadStatInt("isNotificationOn", 1, false) == 1;

		// lastHeartChargeTime
		string timeString = PlayerPrefs.GetString("lastHeartChargeTime");
		if (string.IsNullOrEmpty(timeString)) {
			timeString = string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", DateTime.Now);
			PlayerPrefs.SetString("lastHeartChargeTime", timeString);
		}
		lastHeartChargeTime = DateTime.ParseExact(timeString, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

		// lastDiaChargeTime
		timeString = PlayerPrefs.GetString("lastDiaChargeTime");
		if (string.IsNullOrEmpty(timeString)) {
			timeString = string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", DateTime.Now);
			PlayerPrefs.SetString("lastDiaChargeTime", timeString);
		}
		lastDiaChargeTime = DateTime.ParseExact(timeString, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

		// totalSumOfBountyGet
		totalSumOfBountyGet  = loadStatInt("totalSumOfBountyGet_1", 0) * 1000000000L;
		totalSumOfBountyGet += loadStatInt("totalSumOfBountyGet_2", 0);
		totalSumOfJust = loadStatInt("totalSumOfJust", 0);
		totalSumOfCounter = loadStatInt("totalSumOfCounter", 0);
		totalSumOfOverkill = loadStatInt("totalSumOfOverkill", 0);
		totalSumOfDodgeCombo = loadStatInt("totalSumOfDodgeCombo", 0);


		// lastAdChargeTime
		timeString = PlayerPrefs.GetString("lastAdChargeTime");
		if (string.IsNullOrEmpty(timeString)) {
			timeString = string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", DateTime.Now);
			PlayerPrefs.SetString("lastAdChargeTime", timeString);
		}
		lastAdChargeTime = DateTime.ParseExact(timeString, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

		isVideoAdFirstWatched = loadStatInt("isVideoAdFirstWatched", 0) == 1;

		isPassedInduce_1 = loadStatInt("isPassedInduce_1", 0) == 1;
		isPassedInduce_2 = loadStatInt("isPassedInduce_2", 0) == 1;
		isPassedInduce_3 = loadStatInt("isPassedInduce_3", 0) == 1;
		isPassedInduce_4 = loadStatInt("isPassedInduce_4", 0) == 1;
	}

	/// <summary>
	/// Returns the stored int, except in two cases that substitute _initValue, write it back and
	/// log it: a negative value, or, with isIgnoreLower, a value below _initValue.
	/// PlayerPrefs.GetInt returns 0 for a missing key, so a missing key takes the second path
	/// whenever _initValue is positive and isIgnoreLower is set.
	/// </summary>
	int loadStatInt(string _key, int _initValue, bool isIgnoreLower = true) {
		int value = PlayerPrefs.GetInt(_key);

		if (value < 0) {
			DebugManager.add("load null : " + _key +" <- " + _initValue, 1);
			PlayerPrefs.SetInt(_key, _initValue);
			return _initValue;
		}
		if (value < _initValue && isIgnoreLower) {
			DebugManager.add("load ignored : " + _key + " <- " + value, 1);
			PlayerPrefs.SetInt(_key, _initValue);
			return _initValue;
		}
		return value;
	}
	
	/// <summary>
	/// Float version of loadStatInt with the same two substitution rules.
	/// </summary>
	float loadStatFloat(string _key, float _initValue, bool isIgnoreLower = true) {
		float value = PlayerPrefs.GetFloat(_key);
		
		if (value < 0) {
			DebugManager.add("load null : " + _key +" <- " + _initValue, 1);
			PlayerPrefs.SetFloat(_key, _initValue);
			return _initValue;
		}
		if (value < _initValue && isIgnoreLower) {
			DebugManager.add("load ignored : " + _key + " <- " + _initValue, 1);
			PlayerPrefs.SetFloat(_key, _initValue);
			return _initValue;
		}
		return value;
	}

	// ========== [savePlayerStat] ==========
	public void savePlayerStat(int _playerId, bool _isForced = false) {
		// Forced mode writes every key as it is. The normal mode goes through saveStatInt, which
		// will not lower a stored level, stage or clear flag, while gold is saved with lowering
		// allowed so it can go down.
		string _index = _playerId.ToString();
		SaveStat _saveStat = saveStats[_playerId];

		if (_isForced) {
			// saveVersion is written with every hero, so any hero save also stamps the current
			// version.
			PlayerPrefs.SetInt("saveVersion", saveVersion);
			PlayerPrefs.SetInt("lv_damage_" + _index, _saveStat.lv_damage);
			PlayerPrefs.SetInt("lv_hp_" + _index, _saveStat.lv_hp);
			PlayerPrefs.SetInt("lv_critical_" + _index, _saveStat.lv_critical);
			PlayerPrefs.SetInt("lv_regen_" + _index, _saveStat.lv_regen);
			PlayerPrefs.SetFloat("gold_" + _index, _saveStat.gold);
			PlayerPrefs.SetInt("lastStage_" + _index, _saveStat.lastStage);
			for (int j = 0; j < 20; j++) {
				PlayerPrefs.SetInt("stageClears_" + _index + "_" + j, _saveStat.stageClears[j] ? 1 : 0);
			}
		}
		else {
			PlayerPrefs.SetInt("saveVersion", saveVersion);
			saveStatInt("lv_damage_" + _index, _saveStat.lv_damage);
			saveStatInt("lv_hp_" + _index, _saveStat.lv_hp);
			saveStatInt("lv_critical_" + _index, _saveStat.lv_critical);
			saveStatInt("lv_regen_" + _index, _saveStat.lv_regen);
			saveStatFloat("gold_" + _index, _saveStat.gold, false);
			saveStatInt("lastStage_" + _index, _saveStat.lastStage);
			for (int j = 0; j < 20; j++) {
				saveStatInt("stageClears_" + _index + "_" + j, _saveStat.stageClears[j] ? 1 : 0);
			}
		}
	}

	/// <summary>
	/// Writes when the stored value is negative, when the new value is not lower, or when lowering
	/// is allowed. A refused write is only logged. A missing key reads as 0, so any non-negative
	/// value replaces it.
	/// </summary>
	void saveStatInt(string _key, int _value, bool _isIgnoreLower = true) {
		int oldValue = PlayerPrefs.GetInt(_key);
		if (oldValue < 0) {
			PlayerPrefs.SetInt(_key, _value);
		}
		else {
			if (_value < oldValue && _isIgnoreLower) {
				DebugManager.add("save ignored : " + _key + " <- " + _value, 1);
			}
			else {
				PlayerPrefs.SetInt(_key, _value);
			}
		}
	}

	/// <summary>
	/// Float version of saveStatInt with the same rules.
	/// </summary>
	void saveStatFloat(string _key, float _value, bool _isIgnoreLower = true) {
		float oldValue = PlayerPrefs.GetFloat(_key);
		if (oldValue < 0) {
			PlayerPrefs.SetFloat(_key, _value);
		}
		else {
			if (_value < oldValue && _isIgnoreLower) {
				DebugManager.add("save ignored : " + _key + " <- " + _value, 1);
			}
			else {
				PlayerPrefs.SetFloat(_key, _value);
			}
		}
	}

	/// <summary>
	/// Saves heroes 0 to heroCount-1 in order, all in the same mode.
	/// </summary>
	public void savePlayerStatAll(bool _isForced = false) {
		for (int i = 0; i < heroCount; i++) {
			savePlayerStat(i, _isForced);
		}
	}

	// ========== [saveCommonStat] ==========
	public void saveCommonStat() {
		// Unlock flags and artifact slots are written without the lowering guard, so removing an
		// artifact or closing a slot does persist.
		for (int i = 0; i < isUnlockeds.Length; i++) {
			PlayerPrefs.SetInt("isUnlockeds_" + i, isUnlockeds[i] ? 1 : 0);
		}
		for (int i = 0; i < artifactSlotMax; i++) {
			PlayerPrefs.SetInt("artifacts_" + i, (int)artifacts[i]);
			PlayerPrefs.SetInt("artifactLevels_" + i, artifactLevels[i]);
		}
		PlayerPrefs.SetInt("artifactSlot", artifactSlot);
	}

	// ========== [saveEtc] ==========
	public void saveEtc() {
		// Writes the account-wide values directly; none of these keys is protected from going
		// down. It does not call PlayerPrefs.Save.
		for (int i = 0; i < tutorialPlayeds.Length; i++) {
			PlayerPrefs.SetInt("tutorialPlayed_" + i, tutorialPlayeds[i] ? 1 : 0);
		}

		PlayerPrefs.SetInt("dia", dia);
		PlayerPrefs.SetInt("heart", heart);
		PlayerPrefs.SetInt("unlockedSlotByDia", unlockedSlotByDia);
		PlayerPrefs.SetInt("isPurchasedUnlimitedHearts", isPurchasedUnlimitedHearts ? 1 : 0);
		PlayerPrefs.SetInt("isBgmOn", isBgmOn ? 1 : 0);
		PlayerPrefs.SetInt("isSfxOn", isSfxOn ? 1 : 0);
		PlayerPrefs.SetInt("isVibrationOn", isVibrationOn ? 1 : 0);
		PlayerPrefs.SetInt("isNotificationOn", isNotificationOn ? 1 : 0);
		PlayerPrefs.SetString("lastHeartChargeTime", string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", lastHeartChargeTime));
		PlayerPrefs.SetString("lastDiaChargeTime", string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", lastDiaChargeTime));

		// Split at one billion so each part fits in an int: 12345678901 is stored as 12 and
		// 345678901. The cap of 9999999999999 keeps the high part at 9999 or below.
		PlayerPrefs.SetInt("totalSumOfBountyGet_1", (int)(totalSumOfBountyGet / 1000000000L));
		PlayerPrefs.SetInt("totalSumOfBountyGet_2", (int)(totalSumOfBountyGet % 1000000000L));

		PlayerPrefs.SetInt("totalSumOfJust", totalSumOfJust);
		PlayerPrefs.SetInt("totalSumOfCounter", totalSumOfCounter);
		PlayerPrefs.SetInt("totalSumOfOverkill", totalSumOfOverkill);
		PlayerPrefs.SetInt("totalSumOfDodgeCombo", totalSumOfDodgeCombo);

		PlayerPrefs.SetString("lastAdChargeTime", string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy HH:mm:ss}", lastAdChargeTime));
		PlayerPrefs.SetInt("isVideoAdFirstWatched", isVideoAdFirstWatched ? 1 : 0);

		PlayerPrefs.SetInt("isPassedInduce_1", isPassedInduce_1 ? 1 : 0);
		PlayerPrefs.SetInt("isPassedInduce_2", isPassedInduce_2 ? 1 : 0);
		PlayerPrefs.SetInt("isPassedInduce_3", isPassedInduce_3 ? 1 : 0);
		PlayerPrefs.SetInt("isPassedInduce_4", isPassedInduce_4 ? 1 : 0);
		
		PlayerPrefs.SetInt("isServiced_106", isServiced_106 ? 1 : 0);
		PlayerPrefs.SetInt("isServiced_108_hero", isServiced_108_hero ? 1 : 0);
		PlayerPrefs.SetInt("isServiced_108_slot", isServiced_108_slot ? 1 : 0);
	}

	// == UNITY EVENTS == //
	// ========== [Init] ==========
	void Start() {
		// Runs after Awake, so the Awake-built stat tables exist before setup reads them.
		setup();
	}

	// ========== [setup] ==========
	void setup() {
		// setting
		anim = GetComponent<Animator>();
		// Reading renderer.material gives this renderer its own material instance, so the offsets
		// set in setSprite change only this player.
		material = renderer.material;
		material_inverted = renderer_inverted.material;

		// Each singleton is read once here and then kept.
		GM = GameManager.instance;
		SM = SoundManager.instance;
		monster = Monster.instance;
		PM = ParticleManager.instance;
		FM = FloatingTextManager.instance;

		hpBarScale = new Vector3(1f, 1f, 1f);
		spriteOffset = new Vector2(0f, 0f);

		// set status
		level = 1;

		// Live battle stats start from the hero's base values, with armor and magic damage at 0.
		// No upgrade multiplier is applied in this method.
		baseDamage   = baseStats[playerId].base_damage;
		baseMagicDamage = 0f;
		baseHp       = baseStats[playerId].base_hp;
		baseArmor    = 0f;
		baseCriRate  = baseStats[playerId].base_critical;
		baseRegen    = baseStats[playerId].base_regen;

		hpMax       = baseHp;
		armor       = baseArmor;
		damage      = baseDamage;
		magicDamage = baseMagicDamage;
		criRate     = baseCriRate;
		regen       = baseRegen;
	}

	// ========== [Init] ==========
	public void init() {
		// Per-battle reset. It depends on setup having run, because it uses anim, PM and the skill
		// icons. Both skill timers are cleared so both skills start ready, and hp is refilled to
		// hpMax.
		state = STATE.idle;
		anim.StopPlayback();
		anim.Play("player_idle");
		setSprite(SPRITE.sprite_0);

		sprite.Play("chr_show", 0, 0f);

		elapsed = 0;
		stateTimer = 0;
		skillTimer_1 =0;
		skillTimer_2 =0;

		skillIcon_1.Play("skillIcon_ready", 0, 0f);
		skillIcon_2.Play("skillIcon_ready", 0, 0f);
		skillIcon_1.speed = 1f;
		skillIcon_2.speed = 1f;

		updateSkillIcon();

		isFirstCounter = false;
		isEvaded = false;

		hp = hpMax;
		updateHpBar();

		PM.stopPlayerFxAll();
		PM.stopMonsterFXAll();

		regenAuraTimer = 0;
	}

	// ========== [OnEnable] ==========
	void OnEnable() {
		// return to village
		if ((GM == null) || (GM.state != GameManager.STATE.wait)) {
			// GM is null on the first enable because setup only assigns it in Start. Claw damage
			// therefore starts only when the player is enabled while GameManager is waiting.
			return;
		}

		// battle start
		StopCoroutine(coArtifactClaw());
		// The claw loop keeps running until the player's state becomes dead.
		StartCoroutine(coArtifactClaw());
	}

	// ========== [Update] ==========
	void Update() {
		// Outside battle nothing here runs, so the state timer, skill timers and effect timers all
		// hold their values.
		if (GM.state != GameManager.STATE.battle) {
			return;
		}

		// set elapsed time
		elapsed = Time.deltaTime;

		// check input
		checkInput();

		// check activation
		if (GM.isPaused) {
			return;
		}

		// count stateTimer
		if (stateTimer > 0f) {
			stateTimer -= elapsed;

			// attack, firstCounter and counter each move to their hit state. The hit state deals
			// damage and refills stateTimer, so the next expiry lands in idle. Expiry in dead
			// hands over to GameManager's result state after 1 s.
			if (stateTimer <= 0f) {
				// dead + stateTimer == 0. battle is end. show result
				if (state == STATE.dead) {
					GM.setState(GameManager.STATE.result, 1f);
				}
				// state is attack + stateTimer == 0. change to hit
				else if (state == STATE.attack) {
					setState(STATE.hit);
				}
				else if (state == STATE.firstCounter) {
					setState(STATE.firstCounterHit);
				}
				else if (state == STATE.counter) {
					setState(STATE.counterHit);
				}
				// else change to idle
				else {
					setState(STATE.idle);
				}
			}
		}

		// count skill timer
		if (skillTimer_1 > 0f) {
			skillTimer_1 -= elapsed;
		}
		if (skillTimer_2 > 0f) {
			skillTimer_2 -= elapsed;
		}

		// input in this frame?
		if (FacebookManager.instance.isPopupOpen) { return; }
		// Movement and attack start only from idle. When several flags are set in one frame, the
		// last setState wins; for example, up plus attack ends in attack. Attacking a stunned
		// monster becomes a counter.
		if (state == STATE.idle) {
			if (isPressed_back) {
				setState(STATE.back);
			}
			if (isPressed_up) {
				setState(STATE.up);
			}
			if (isPressed_down) {
				setState(STATE.down);
			}
			if (isPressed_attack) {
				if (monster.state != Monster.STATE.stunned) {
					setState(STATE.attack);
				}
				else {
					setState(STATE.counter);
				}
			}
		}
		else if (state == STATE.evaded || state == STATE.evadedSpecial) {
			// After a dodge, an attack can cut the evaded animation short at once.
			if (isPressed_attack) {
				setState(STATE.attack);
			}
		}
		else if (state == STATE.chance && isPressed_counter) {
			// A counter press during chance stuns the monster and starts a first counter, whose
			// hit is a guaranteed critical.
			setState(STATE.firstCounter);
			monster.setState(Monster.STATE.stunned);
			GM.showFxRage();
		}

		// check skill 1 timer
		if (skillTimer_1 > 0f) {
			// A press during cooldown only plays the error sound. To fire, the skill must also be
			// set, the hero alive, the game unpaused and no tutorial showing.
			if (isPressed_skill_1) {
				SM.playSFX(SoundManager.SFX.error);
			}
		}
		// if timer is 0 AND input skill 1 in this frame, call useSkill
		else if (isPressed_skill_1 && skill_1 != SKILL.none && state != STATE.dead && !GM.isPaused && !GM.isShowingTutorial) {
			useSkill(skill_1);
			// Started by name so the coroutine gets the slot number. skillReady sets skillTimer_1
			// right away, which blocks a repeat on the next frame.
			StartCoroutine("skillReady", 1);
		}

		// check skill 2 timer
		if (skillTimer_2 > 0f) {
			if (isPressed_skill_2) {
				SM.playSFX(SoundManager.SFX.error);
			}
		}
		// if timer is 0 AND input skill 2 in this frame, call useSkill
		else if (isPressed_skill_2 && skill_2 != SKILL.none && state != STATE.dead && !GM.isPaused && !GM.isShowingTutorial) {
			useSkill(skill_2);
			StartCoroutine("skillReady", 2);
		}

		// reflection, block status
		if (reflectionTimer > 0f) {
			reflectionTimer -= elapsed;
		}

		if (blockTimer > 0f) {
			blockTimer -= elapsed;
		}

		if (protectionTimer > 0f) {
			protectionTimer -= elapsed;
		}
		
		// changing state "evade" need to process after all check has finished.
		if (isEvaded) {
			setState(STATE.evaded);
			isEvaded = false;
		}

		// hp 0 -> change to dead state. end battle
		if (hp <= 0f && state != STATE.dead) {
			// Checked after the timers each frame, so death starts whatever path brought hp to 0.
			setState(STATE.dead);
		}

		// regenerate n% hp max every 5 sec.
		regenAuraTimer += elapsed;
		// Every 5 s the AmuletOfAura heals 1% of hpMax per level; level 3 with hpMax 200 restores
		// 6 hp. Without the amulet the call heals 0 and only redraws the bar.
		if (regenAuraTimer > 5f) {
			hpRecover(hpMax * getArtifactLevel(ARTIFACT.AmuletOfAura) * 0.01f);
			// Set back to 0 rather than reduced by 5, so the overshoot from this frame is dropped.
			regenAuraTimer = 0;
		}
	}

	// == ETC == //
	void updateSkillIcon() {
		// Hides a slot that has no skill. Otherwise both icon images slide along the atlas by
		// skill index times the rect width; for example, lightning (3) with a width of 0.1 gives x
		// = 0.3.
		if (skill_1 == SKILL.none) {
			skillIcon_1.gameObject.SetActive(false);
		}
		else {
			skillIcon_1.gameObject.SetActive(true);
			skillIconOffsets = skillIconRawImage_1_1.uvRect;
			skillIconOffsets.x = (int)skill_1 * skillIconRawImage_1_1.uvRect.width;
			skillIconRawImage_1_1.uvRect = skillIconOffsets;
			skillIconRawImage_1_2.uvRect = skillIconOffsets;
		}

		if (skill_2 == SKILL.none) {
			skillIcon_2.gameObject.SetActive(false);
		}
		else {
			skillIcon_2.gameObject.SetActive(true);
			skillIconOffsets = skillIconRawImage_2_1.uvRect;
			skillIconOffsets.x = (int)skill_2 * skillIconRawImage_2_1.uvRect.width;
			skillIconRawImage_2_1.uvRect = skillIconOffsets;
			skillIconRawImage_2_2.uvRect = skillIconOffsets;
		}
	}

	/// <summary>
	/// Reads the cooldown from cooltimes and plays the charge clip at speed 1/cooldown (60 s gives
	/// about 0.0167). After waiting that long in scaled time, it sets the icon back to ready. Reuse
	/// is controlled by skillTimer in Update; this coroutine only drives the icon.
	/// </summary>
	IEnumerator skillReady(int _skillSlot) {
		// start cooltime count down
		if (_skillSlot == 1) {
			skillTimer_1 = cooltimes[(int)skill_1];
			skillIcon_1.Play("skillIcon_charge", 0, 0f);
			skillIcon_1.speed = 1f / skillTimer_1;
			yield return new WaitForSeconds(skillTimer_1);

			// set skill ready
			skillIcon_1.Play("skillIcon_ready", 0, 0f);
			skillIcon_1.speed = 1f;
		}
		else {
			skillTimer_2 = cooltimes[(int)skill_2];
			skillIcon_2.Play("skillIcon_charge", 0, 0f);
			skillIcon_2.speed = 1f / skillTimer_2;
			yield return new WaitForSeconds(skillTimer_2);

			// set skill ready
			skillIcon_2.Play("skillIcon_ready", 0, 0f);
			skillIcon_2.speed = 1f;
		}
	}

	/// <summary>
	/// Rebuilds the press flags every frame from gamepad axes and buttons, keys, and the IM touch
	/// helper. Back beats up and up beats down, and counter beats attack; the two skill buttons are
	/// independent. The stick's Y axis reads up as negative, while the D-pad's reads up as
	/// positive.
	/// </summary>
	void checkInput() {
		clearInput();
		
		if (Input.GetAxis("360_LS_X") < -0.1f || Input.GetAxis("360_DPAD_X") < -0.1f || Input.GetKeyDown(KeyCode.LeftArrow) || IM.getAxis(IM.BTN.back)) {
			// go back
			isPressed_back = true;
		}
		else if (Input.GetAxis("360_LS_Y") < -0.1f || Input.GetAxis("360_DPAD_Y") > 0.1f || Input.GetKeyDown(KeyCode.UpArrow) || IM.getAxis(IM.BTN.up)) {
			// go up
			isPressed_up = true;
		}
		else if (Input.GetAxis("360_LS_Y") >  0.1f || Input.GetAxis("360_DPAD_Y") < -0.1f || Input.GetKeyDown(KeyCode.DownArrow) || IM.getAxis(IM.BTN.down)) {
			// go down
			isPressed_down = true;
		}

		// Either trigger past 0.1, a shoulder button, Q, E or a swipe counts as counter input.
		if (Input.GetAxis("360_LT_RT") < -0.1f || Input.GetAxis("360_LT_RT") > 0.1f || Input.GetButtonDown("360_LB") || Input.GetButtonDown("360_RB") || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.E) || IM.checkSwipe()) {
			// showing counter
			isPressed_counter = true;
		}
		else if (Input.GetButtonDown("360_A") || Input.GetKeyDown(KeyCode.D) || IM.getButtonDown(IM.BTN.attack)) {
			// attack
			isPressed_attack = true;
		}

		if (Input.GetButtonDown("360_X") || Input.GetKeyDown(KeyCode.A) || IM.getButtonDown(IM.BTN.skill_1)) {
			// skill_1
			isPressed_skill_1 = true;
		}
		if (Input.GetButtonDown("360_Y") || Input.GetKeyDown(KeyCode.W) || IM.getButtonDown(IM.BTN.skill_2)) {
			// skill_2
			isPressed_skill_2 = true;
		}
	}

	/// <summary>
	/// Called at the start of checkInput so no flag carries into the next frame.
	/// </summary>
	void clearInput() {
		isPressed_back = false;
		isPressed_up = false;
		isPressed_down = false;
		isPressed_attack = false;
		isPressed_counter = false;

		isPressed_skill_1 = false;
		isPressed_skill_2 = false;
	}

	// ========== [setState] ==========
	public void setState(STATE _state) {
		// function for start each state
		switch (_state) {
			// state is assigned only after the switch, so inside it state still holds the previous
			// value. Most cases call setAnimation, which also sets how long this state lasts
			// before Update moves on.
			case STATE.idle: {
				setAnimation("player_idle", 0.5f);
				break;
			}
			case STATE.back: {
				setAnimation("player_back", 0.75f);
				SM.playSFX(SoundManager.SFX.move);
				break;
			}
			case STATE.up: {
				setAnimation("player_up", 0.75f);
				SM.playSFX(SoundManager.SFX.move);
				break;
			}
			case STATE.down: {
				setAnimation("player_down", 0.75f);
				SM.playSFX(SoundManager.SFX.move);
				break;
			}
			case STATE.evaded: {
				setAnimation("player_evaded", 1f);
				FM.showFloatingText("Dodged!", -420, transform.position.y + 40);
				break;
			}
			case STATE.evadedSpecial: {
				setAnimation("player_evaded", 0.25f);
				FM.showFloatingText("Dodged!", -420, transform.position.y + 40);
				break;
			}
			case STATE.chance: {
				// Opens a 1.5 s window in which a counter press starts firstCounter.
				setAnimation("player_evaded", 1.5f);
				FM.showFloatingText("Chance!", -420, transform.position.y + 40);
				GM.showFxChance();
				SM.playSFX(SoundManager.SFX.chance);

				GM.checkTutorial(GameManager.TUTORIAL.counter, 0f);
				break;
			}
			case STATE.attack: {
				// Forced so the clip restarts even if an attack is already playing. A plain attack
				// also cancels any pending first-counter critical.
				setAnimation("player_attack", 0.2f, true);
				SM.playSFX(SoundManager.SFX.attack);
				isFirstCounter = false;
				break;
			}
			case STATE.hit: {
				// Hit states deal their damage on entry. giveDamage sets the same recovery time,
				// 0.5 s here and 0.25 s for the counter hits.
				giveDamage(ATTACK_TYPE.attack);
				stateTimer = 0.5f;
				break;
			}
			case STATE.firstCounter: {
				setAnimation("player_firstCounter", 0.15f, true);
				SM.playSFX(SoundManager.SFX.counter);
				isFirstCounter = true;

				checkCounterCount();
				break;
			}
			case STATE.firstCounterHit: {
				giveDamage(ATTACK_TYPE.fisrtCounter);
				stateTimer = 0.25f;
				break;
			}
			case STATE.counter: {
				setAnimation("player_counter", 0.15f, true);
				SM.playSFX(SoundManager.SFX.attack);
				break;
			}
			case STATE.counterHit: {
				giveDamage(ATTACK_TYPE.counter);
				stateTimer = 0.25f;
				break;
			}
			case STATE.dead: {
				SM.playSFX(SoundManager.SFX.dead);
				sprite.Play("chr_hide", 0, 0f);
				PM.stopParticle(ParticleManager.PARTICLE.healingAura);
				PM.stopPlayerFxAll();

				// After 1 s, Update moves GameManager to the result screen.
				stateTimer = 1f;
				break;
			}
		}

		state = _state;
	}

	/// <summary>
	/// Counts every first counter, capped at 999999999 so the int cannot overflow. Once the total
	/// reaches GM.achievementRequirement, the achievement is reported on every further counter.
	/// </summary>
	void checkCounterCount() {
		totalSumOfCounter++;
		if (totalSumOfCounter > 999999999)
			totalSumOfCounter = 999999999;

		if (totalSumOfCounter >= GM.achievementRequirement) {
			NpManager.instance.reportAchievement(NpManager.ACHIEVEMENT.TimeControler);
		}
	}

	/// <summary>
	/// Damage rolls 75–125% and magic 50–150%, scaled by the boss or normal artifacts. A first
	/// counter always crits for double damage. A counter shakes the camera harder than a plain
	/// attack.
	/// </summary>
	void giveDamage(ATTACK_TYPE _attackType) {
		float _damage      = UnityEngine.Random.Range(damage * 0.75f, damage * 1.25f);
		float _magicDamage = UnityEngine.Random.Range(magicDamage * 0.5f, magicDamage * 1.5f);
		// Both counter kinds are reported to the monster as counters.
		bool _isCounter = _attackType != ATTACK_TYPE.attack;
		bool _critical     = isFirstCounter;
		bool _isForced    = false;
		float _criRate     = criRate;

		if (monster.isBoss) {
			// Boss fights use the Wizard artifacts and other fights use the Apostle ones. For
			// example, WizardSword level 3 multiplies damage by 1.3, and each gauntlet level adds
			// 2.5 to the crit rate.
			_damage *= 1f + getArtifactLevel(ARTIFACT.WizardSword) * 0.1f;
			_criRate += getArtifactLevel(ARTIFACT.WizardGuntlet) * 2.5f;
		}
		else {
			_damage *= 1f + getArtifactLevel(ARTIFACT.ApostleSword) * 0.1f;
			_criRate += getArtifactLevel(ARTIFACT.ApostleGuntlet) * 2.5f;
		}

		// The int Random.Range excludes its max, so the roll is 0 to 98. A rate of 10, such as
		// base 5 plus a level-2 gauntlet, crits on rolls 0 to 9.
		if (UnityEngine.Random.Range(0, 99) < _criRate || isFirstCounter) {
			_damage *= 2f;
			_magicDamage  *= 2f;
			_critical = true;
		}

		// buff : _damageplus 20%
		if (buff == 1) {
			_damage *= 1.2f;
			_magicDamage  *= 1.2f;
		}

		monster.getHit(_damage, _magicDamage, _isCounter, _critical, _isForced);
		// Cleared so only one hit gets the guaranteed critical.
		isFirstCounter = false;
		stateTimer = _attackType == ATTACK_TYPE.attack ? 0.5f : 0.25f;
	}

	/// <summary>
	/// Order matters here. Retaliation from reflection and horns fires before the block and miss
	/// checks, so it happens even when the hit is avoided. After that a block consumes itself,
	/// boots may cause a miss, and the remaining steps reduce the damage.
	/// </summary>
	public void getHit(float _damage, bool _isForced = false) {
		// A dead player ignores further hits.
		if (state == STATE.dead) { return; }

		float _posX = transform.position.x - 20f;
		float _posY = transform.position.y + 40f;

		// reflectionTime effect
		if (reflectionTimer > 0) {
			// While reflecting, the monster takes the full incoming damage plus 10% per
			// RingOfBlade level, with a quarter of that as magic damage, sent as a forced hit.
			monster.getHit(_damage * (1f + getArtifactLevel(ARTIFACT.RingOfBlade) * 0.1f), _damage * 0.25f * (1f + getArtifactLevel(ARTIFACT.RingOfBlade) * 0.1f), false, false, true);
		}

		if (monster.isBoss) {
			// Against a boss, ChimaeraHorn cuts incoming damage by 5% per level, and DragonHorn
			// then returns 5% per level of the reduced amount. Against other monsters,
			// ChimaeraHorn only returns damage.
			_damage *= 1f - getArtifactLevel(ARTIFACT.ChimaeraHorn) * 0.05f;
			if (getArtifactLevel(ARTIFACT.DragonHorn) > 0)
				monster.getHit(_damage * getArtifactLevel(ARTIFACT.DragonHorn) * 0.05f, _damage * getArtifactLevel(ARTIFACT.DragonHorn) * 0.05f * 0.25f, false, false, true);
		}
		else {
			if (getArtifactLevel(ARTIFACT.ChimaeraHorn) > 0)
				monster.getHit(_damage * getArtifactLevel(ARTIFACT.ChimaeraHorn) * 0.05f, _damage * getArtifactLevel(ARTIFACT.ChimaeraHorn) * 0.05f * 0.25f, false, false, true);
		}

		// A forced hit skips both the block and the miss roll.
		if (!_isForced) {
			// skill block time
			if (blockTimer > 0f) {
				monster.getMissed();
				// A block absorbs one hit and ends both block and reflection. Since reflection
				// also sets blockTimer, it covers a single hit.
				blockTimer = 0f;
				reflectionTimer = 0f;
				FM.showFloatingText(LanguageManager.instance.getText(LanguageManager.TEXTKEY.fx_blocked, LanguageManager.LANGUAGE.English), _posX, _posY, 2);
				SM.playSFX(SoundManager.SFX.evaded);
				PM.stopPlayerFX(ParticleManager.PLAYER_FX.blocking);
				PM.stopPlayerFX(ParticleManager.PLAYER_FX.shield);
				PM.stopPlayerFX(ParticleManager.PLAYER_FX.reflection);
				return;
			}

			float _missRate = 0;
			if (monster.isBoss)
				_missRate += getArtifactLevel(ARTIFACT.WizardBoots) * 5;
			else
				_missRate += getArtifactLevel(ARTIFACT.ApostleBoots) * 5;

			// Each boots level adds 5 to the miss chance, rolled on 0 to 98.
			if (UnityEngine.Random.Range(0, 99) < _missRate) {
				FM.showFloatingText("Miss", _posX, _posY, 2);
				SM.playSFX(SoundManager.SFX.evaded);
				return;
			}
		}

		// Protection halves each hit for its 15 s.
		if (protectionTimer > 0)
			_damage *= 0.5f;

		if (monster.isBoss)
			_damage *= 1f - getArtifactLevel(ARTIFACT.WizardArmor) * 0.05f;
		else
			_damage *= 1f - getArtifactLevel(ARTIFACT.ApostleArmor) * 0.05f;

		// Armor is subtracted, but the result never drops below 10% of the hit, and then 1 is
		// added before rounding. So 100 against armor 0 becomes 101, and 40 against armor 50
		// becomes max(-10, 4) + 1 = 5.
		_damage = Mathf.Max(_damage - armor, _damage * 0.1f) + 1f;
		_damage = Mathf.Round(_damage);
		float _shownDamage = _damage;

		// buff : avoidance
		if (buff == 2) {
			// Avoidance lowers both the shown number and the hp loss, because the loss starts from
			// the shown value.
			_shownDamage /= 1.2f;
		}

		float _hpLoss = _shownDamage;
		// GiantHeart divides the loss by 1 plus 0.1 per level. With a shown 91 and level 2, hp
		// drops by about 75.8 while the text still reads 91.
		_hpLoss /= 1f + getArtifactLevel(ARTIFACT.GiantHeart) * 0.1f;
		hp -= _hpLoss;
		// hp is floored at 0, and Update turns that into the dead state.
		hp = Mathf.Max(hp, 0f);
		updateHpBar();

		// get hit effect
		ParticleManager.PARTICLE _effect = hp > 0 ? ParticleManager.PARTICLE.hit : ParticleManager.PARTICLE.kill;
		PM.emit(_posX, _posY, _effect);

		GM.cameraShake(hp > 0 ? GameManager.SHAKE.cameraShake_8 : GameManager.SHAKE.cameraShake_16);
		SM.playSFX(SoundManager.SFX.critical);
		sprite.Play("chr_blink", 0, 0f);
		FM.showFloatingText(GM.numString(_shownDamage), _posX, _posY, 2);
		SoundManager.instance.vibrate();

		if (hp > 0) {
			GM.checkTutorial(GameManager.TUTORIAL.skill, 1f);
		}
	}

	/// <summary>
	/// Adds the amount to GameManager's bounty and gold. Only non-bonus amounts count toward the
	/// lifetime total, which is capped and reported divided by 10000 so it fits an int (the cap
	/// gives 999999999). saveEtc then rewrites the account keys.
	/// </summary>
	public void getBounty(float _bounty, bool _isBonus = false) {
		GM.bounty += _bounty;
		GM.gold += _bounty;
		if (!_isBonus) {
			totalSumOfBountyGet += (long)_bounty;
			if (totalSumOfBountyGet > 9999999999999L) {
				totalSumOfBountyGet = 9999999999999L;
			}
			NpManager.instance.reportLeaderboard((int)(totalSumOfBountyGet / 10000L));
		}
		
		saveEtc();
		monster.updateTxtBounty();
	}

	/// <summary>
	/// Returns the level from the first open slot that holds the artifact, or 0 if none does. Slots
	/// at or past artifactSlot are ignored even when filled.
	/// </summary>
	public int getArtifactLevel(ARTIFACT _artifact) {
		for (int i = 0; i < artifactSlot; i++) {
			if (artifacts[i] == _artifact) {
				return artifactLevels[i];
			}
		}

		return 0;
	}

	/// <summary>
	/// Applies the skill's effect at once or starts its coroutine, then shows the skill's name.
	/// Reflection sets both reflection and block for 3 s, so the next hit that is not forced is
	/// both returned and blocked. Poison reuses the bleeding coroutine with a different particle.
	/// </summary>
	void useSkill(SKILL _skillId) {
		switch (_skillId) {
			// newbie.skill_1 = heal
			case SKILL.heal: {
				// Heals 30% of hpMax, plus 10% of that per RingOfHoly level; hpMax 200 with level
				// 2 heals 72.
				hpRecover(hpMax * 0.3f * (1f + getArtifactLevel(ARTIFACT.RingOfHoly) * 0.1f));
				PM.emit_attached(ParticleManager.PARTICLE.heal);
				SM.playSFX(SoundManager.SFX.skill_0);
				break;
			}

			// priest.skill_2 = healingAura
			case SKILL.healingAura: {
				StartCoroutine(skill_healingAura());
				PM.emit_attached(ParticleManager.PARTICLE.healingAura);
				SM.playSFX(SoundManager.SFX.skill_0);
				break;
			}

			// sniper.skill_1, assasin.skill_1 = powerShot
			case SKILL.powerShot: {
				// Five times base damage, raised 10% per RingOfBlade level, sent as a critical
				// forced hit through damageDeal's roll.
				damageDeal(5f * damage * (1f + getArtifactLevel(ARTIFACT.RingOfBlade) * 0.1f), magicDamage * (1f + getArtifactLevel(ARTIFACT.RingOfBlade) * 0.1f), true);
				PM.showMonsterFX(ParticleManager.MONSTER_FX.powerShot);
				SM.playSFX(SoundManager.SFX.skill_1);
				break;
			}

			// archmage.skill_1
			case SKILL.lightning: {
				damageDeal(5f * damage * (1f + getArtifactLevel(ARTIFACT.RingOfBlade) * 0.1f), magicDamage * (1f + getArtifactLevel(ARTIFACT.RingOfBlade) * 0.1f), true);
				PM.showMonsterFX(ParticleManager.MONSTER_FX.lightning);
				SM.playSFX(SoundManager.SFX.skill_1);
				break;
			}

			// hunter.skill_2, thief.skill_1
			case SKILL.bleeding: {
				StartCoroutine(skill_bleeding());
				PM.emit_attached(ParticleManager.PARTICLE.bleeding);
				SM.playSFX(SoundManager.SFX.skill_1);
				break;
			}

			// darkMage.skill_1, necromancer.skill_1, warChief.skill_1
			case SKILL.poison: {
				StartCoroutine(skill_bleeding());
				PM.emit_attached(ParticleManager.PARTICLE.poison);
				SM.playSFX(SoundManager.SFX.skill_1);
				break;
			}

			// barbarian.skill_2, darkMage.skill_2, clown.skill_1
			case SKILL.reflection: {
				reflectionTimer = 3f;
				blockTimer = reflectionTimer;

				PM.showPlayerFX(ParticleManager.PLAYER_FX.reflection);
				SM.playSFX(SoundManager.SFX.skill_0);
				break;
			}

			// warrior.skill_2, hunter.skill_1, ranger.skill_1
			case SKILL.stun: {
				// A 3 s stun. While the monster is stunned, Update turns attack presses into
				// counters.
				monster.getStun(3f);
				PM.showMonsterFX(ParticleManager.MONSTER_FX.stun);
				SM.playSFX(SoundManager.SFX.skill_1);
				break;
			}

			// fighter.skill_1, barbarain.skill_1, monk.skill_1
			case SKILL.blocking: {
				blockTimer = 3f;
				PM.showPlayerFX(ParticleManager.PLAYER_FX.blocking);
				SM.playSFX(SoundManager.SFX.skill_0);
				break;
			}

			// programmer.skill_1
			case SKILL.shield: {
				blockTimer = 3f;
				PM.showPlayerFX(ParticleManager.PLAYER_FX.shield);
				SM.playSFX(SoundManager.SFX.skill_0);
				break;
			}

			// paladin.skill_1, crusader.skill_1, knight.skill_1, lancer.skill_1, tanker.skill_1, valkyrie.skill_1
			case SKILL.protection: {
				protectionTimer = 15f;
				PM.showPlayerFX(ParticleManager.PLAYER_FX.protection);
				SM.playSFX(SoundManager.SFX.skill_0);
				break;
			}

			// archer.skill_1, necromancer.skill_2
			case SKILL.vines: {
				monster.getVined(9);
				PM.showMonsterFX(ParticleManager.MONSTER_FX.chains);
				SM.playSFX(SoundManager.SFX.skill_1);
				break;
			}
		}

		// The skill names follow the SKILL order in the language table.
		FM.showFloatingText(LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.skillName_heal + (int)_skillId), LanguageManager.LANGUAGE.English), 0, -60, 1);
	}

	/// <summary>
	/// Adds the amount, clamps to hpMax and redraws the bar.
	/// </summary>
	public void hpRecover(float _healAmount) {
		hp += _healAmount;
		hp = Mathf.Min(hp, hpMax);
		updateHpBar();
	}

	// skill
	void damageDeal(float _damage, float _magicDamage, bool _isCritical) {
		// Rolls 75–125% of the physical amount and 50–150% of the magic amount, then sends a
		// forced counter hit. Every skill and claw damage path comes through here.
		float myDamage  = UnityEngine.Random.Range(_damage * 0.75f, _damage * 1.25f);
		float myMagicDamage = UnityEngine.Random.Range(_magicDamage * 0.5f, _magicDamage * 1.5f);
		monster.getHit(myDamage, myMagicDamage, true, _isCritical, true);
	}

	/// <summary>
	/// Fifteen ticks one second apart, each healing 5% of hpMax scaled by RingOfHoly, so 75% of
	/// hpMax in total without rings.
	/// </summary>
	IEnumerator skill_healingAura() {
		for (int i = 0; i < 15; i++) {
			hpRecover(hpMax * 0.05f * (1f + getArtifactLevel(ARTIFACT.RingOfHoly) * 0.1f));
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Fifteen ticks 0.6 s apart, about 9 s in total. Each tick deals half of base damage scaled by
	/// RingOfBlade, plus full magic damage, and the loop stops early once the monster is dead.
	/// </summary>
	IEnumerator skill_bleeding() {
		for (int i = 0; i < 15; i++) {
			if (monster.state == Monster.STATE.dead) {
				break;
			}

			damageDeal(0.5f * damage * (1f + getArtifactLevel(ARTIFACT.RingOfBlade) * 0.1f), magicDamage * (1f + getArtifactLevel(ARTIFACT.RingOfBlade) * 0.1f), false);
			yield return new WaitForSeconds(0.6f);
		}
	}

	/// <summary>
	/// Every 2 s while the player lives, a DragonClaw (against a boss) or a ChimaeraClaw (against
	/// others) deals 10% of damage per level plus full magic damage through damageDeal.
	/// </summary>
	IEnumerator coArtifactClaw() {
		while (state != STATE.dead) {
			yield return new WaitForSeconds(2f);

			if (monster.state != Monster.STATE.dead) {
				if (monster.isBoss) {
					if (getArtifactLevel(ARTIFACT.DragonClaw) > 0) {
						damageDeal(getArtifactLevel(ARTIFACT.DragonClaw) * 0.1f * damage, magicDamage, false);
					}
				}
				else {
					if (getArtifactLevel(ARTIFACT.ChimaeraClaw) > 0) {
						damageDeal(getArtifactLevel(ARTIFACT.ChimaeraClaw) * 0.1f * damage, magicDamage, false);
					}
				}
			}
		}
	}
	
	// == SETTER == //
	void setAnimation(string _clipName, float _stateTimer, bool _isForced = false) {
		// A forced play restarts the clip at time 0. In either case stateTimer is replaced, so
		// this call decides how long the new state lasts.
		if (_isForced) {
			anim.Play(_clipName, 0, 0f);
		}
		else {
			anim.Play(_clipName);
		}

		stateTimer = _stateTimer;
	}

	void setSprite(SPRITE _sprite) {
		// Takes the frame column from spriteOffsets and the hero's row counted down from the top
		// of the sheet. With a texture scale y of 0.125, playerId 2 gives y = 1 - 3 × 0.125 =
		// 0.625. The normal and inverted materials get the same offset.
		spriteOffset.x = spriteOffsets[(int)_sprite];
		spriteOffset.y = 1f - (playerId + 1) * material.mainTextureScale.y;
		material.SetTextureOffset("_MainTex", spriteOffset);
		material_inverted.SetTextureOffset("_MainTex", spriteOffset);
	}

	void updateHpBar() {
		// Bar width follows hp/hpMax, which stays between 0 and 1 because getHit and hpRecover
		// clamp hp.
		hpBarScale.x = hp / hpMax;
		hpBar.localScale = hpBarScale;
	}

	// == STRUCT == //
	public struct BaseStat {
		/// <summary>
		/// Per-hero template filled by initBaseStats. setup copies the base_ values into the live
		/// stats.
		/// </summary>
		public float base_damage;
		public float base_hp;
		public float base_critical;
		public float base_regen;

		public float upgrade_damage;
		public float upgrade_hp;
		public float upgrade_critical;
		public float upgrade_regen;

		public SKILL skillType_1;
		public SKILL skillType_2;

		public BaseStat(float   _base_damage,
				        float   _base_hp,
				        float   _base_critical,
				        float   _base_regen,
				        float   _upgrade_damage,
				        float   _upgrade_hp,
				        float   _upgrade_critical,
				        float   _upgrade_regen,
				        SKILL   _skill_1,
				        SKILL   _skill_2) {
			base_damage = _base_damage;
			base_hp = _base_hp;
			base_critical = _base_critical;
			base_regen = _base_regen;

			upgrade_damage = _upgrade_damage;
			upgrade_hp = _upgrade_hp;
			upgrade_critical = _upgrade_critical;
			upgrade_regen = _upgrade_regen;
					
			skillType_1 = _skill_1;
			skillType_2 = _skill_2;
		}
	}

	// == ENUM == //
	public enum ARTIFACT {
		/// <summary>
		/// Each value is saved as its integer under artifacts_N, so reordering the enum changes
		/// what saved slots hold.
		/// </summary>
		ApostleSword,
		ApostleGuntlet,
		ApostleArmor,
		ApostleHelm,
		ApostleBoots,
		WizardSword,
		WizardGuntlet,
		WizardArmor,
		WizardHelm,
		WizardBoots,
		GiantHeart,
		AmuletOfRecovery,
		AmuletOfAura,
		SteelBreaker,
		BagOfGreed,
		ChestOfGreed,
		ChimaeraTooth,
		ChimaeraHorn,
		ChimaeraClaw,
		DragonTooth,
		DragonHorn,
		DragonClaw,
		RingOfHoly,
		RingOfBlade,
		RingOfTime,
		mysteryClock,
		none,
	}

	enum ATTACK_TYPE {
		/// <summary>
		/// Only attack gets the 0.5 s recovery in giveDamage. The two counter kinds get 0.25 s and
		/// are flagged as counters.
		/// </summary>
		attack,
		fisrtCounter,
		counter,
	}

	public enum JOB {
		/// <summary>
		/// Hero indexes follow this order in parents, isUnlockeds and unlockStages, and none marks
		/// an empty parent.
		/// </summary>
		Newbie, Fighter, Warrior, Barbarian, 
		Monk, MarshallArtist, Sorcerer, Priest, 
		DarkMage, ElementalMaster, Archmage, Archer, 
		Hunter, Ranger, Sniper, Assassin, 
		Paladin, Tanker, Knight, Lancer, 
		Crusader, Valkyrie, Druid, Necromancer, 
		VoodooShaman, Warchief, Thief, Merchant, 
		Bard, Clown, Chef, Programmer,
		Artist, none
	}

	public enum SKILL {
		/// <summary>
		/// The integer value indexes cooltimes, the icon atlas column and the skill-name text keys,
		/// so all three must follow this order. none never becomes an index, because Update and
		/// updateSkillIcon check for it first.
		/// </summary>
		heal,
		healingAura,
		powerShot,
		lightning,
		bleeding,
		poison,
		reflection,
		stun,
		blocking,
		shield,
		protection,
		vines,
		none
	}

	enum SPRITE {
		/// <summary>
		/// Each value indexes spriteOffsets.
		/// </summary>
		sprite_0,
		sprite_1,
		sprite_2,
		sprite_3,
	}

	public enum STATE {
		idle,
		back,
		up,
		down,
		attack,
		hit,
		firstCounter,
		firstCounterHit,
		counter,
		counterHit,
		evaded,
		evadedSpecial,
		chance,
		dead
	}

	public struct SaveStat {
		/// <summary>
		/// Saved progress for one hero. stageClears holds 20 flags, matching the 20 clear keys
		/// saved per hero.
		/// </summary>
		public int   lv_damage;
		public int   lv_hp;
		public int   lv_critical;
		public int   lv_regen;
		public float gold;
		public int   lastStage;
		public bool[]   stageClears;
	}

	public struct Stat {
		public float  damage;
		public float  hp;
		public float  critical;
		public float  regen;
		public SKILL  skillType_1;
		public SKILL  skillType_2;

		public float  lv_damage;
		public float  lv_hp;
		public float  lv_critical;
		public float  lv_regen;

		public float  gold;
	}
}
