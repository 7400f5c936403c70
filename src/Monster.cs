/*
 * Runs the enemy in a battle. init picks the stats for a level from per-monster tables, Update
 * counts down stateTimer and moves through the idle, rest, attack, hit and missed states and the
 * boss charge states, and setState applies each state's animation, damage or evasion check. When
 * the player evades, getMissed fills a miss meter toward 100, which puts the player into the
 * chance state. The player's attacks come in through getHit, getStun and getVined. When hp reaches
 * zero, Update sets dead, and the resetMonster coroutine pays rewards, waits on popups and calls
 * init for the next level. setup must run before init, because init uses the managers that setup
 * caches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Monster : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other objects reach the most recently awakened Monster through this field.
    /// </summary>
    public static Monster instance;

    [HideInInspector]
    public STATE state;
    public Transform hpBar;
    public Image missPointBar;
    public GameObject fx_tired;
    public GameObject fx_stunned;
    public new Text name;
    public Text txtBounty;
    private Animator anim;
    public Animator anim_hit;
    public Animator anim_warn;
    public Animator sprite;
    public new MeshRenderer renderer;
    public MeshRenderer renderer_inverted;
    public bool isBoss;

    private Material material;
    private Material material_inverted;
    private GameManager GM;
    private SoundManager SM;
    private ParticleManager PM;
    private FloatingTextManager FM;
    private Player player;

    private float restRate;
    /// <summary>
    /// Miss meter from 0 to 100; it resets to 0 whenever it fills and the player gets the chance
    /// state.
    /// </summary>
    private int missPoint;
    private int hitCount;
    private int[] myPatterns;
    private int monsterId;
    private int level;
    private int pLevel;
    /// <summary>
    /// Special attacks still to play in the current boss sequence; each finished special attack
    /// lowers it by one.
    /// </summary>
    private int specialCount;
    /// <summary>
    /// Warning animations still to play before the special attacks begin.
    /// </summary>
    private int warnCount;
    private SPECIAL[] specials;
    private float hp;
    private float hpMax;
    private float armor;
    private float damageMin;
    private float damageMax;
    private float bounty;
    private float elapsed;
    private float stateTimer;
    private Vector2 spriteOffset;
    private Vector3 fxPosition;
    private Vector3 hpBarScale;
    private Vector3 missPointBarScale;
    /// <summary>
    /// True only from init until the next setState call, so only the opening idle can give the
    /// doubled first hit in getHit.
    /// </summary>
    private bool isFirstState;
    /// <summary>
    /// Counts resolved boss attacks toward the next special charge; see checkCharge.
    /// </summary>
    private int charge;
    /// <summary>
    /// Special attacks that hit the player in the current sequence; zero at the end counts as a
    /// full dodge combo.
    /// </summary>
    private int specialHit;
    /// <summary>
    /// Consecutive Just evasions, used for the getMissed bonus; any ordinary evasion resets it.
    /// </summary>
    private int justCount;
    private bool isReadyToCharge;
    private float hitDamage;
    private float hitPosX;
    private float hitPosY;
    /// <summary>
    /// While positive, the rest roll in Update never starts an attack; it counts down each battle
    /// frame.
    /// </summary>
    private float vineTimer;
    private string _mainTex = "_MainTex";

    /// <summary>
    /// Indexed by the STATE value, so the 23 entries must stay in STATE order; an empty name makes
    /// setStateAnimation keep the current clip.
    /// </summary>
    private static string[] animClipNames = new string[] {
        "monster_idle", "monster_center", "monster_up", "monster_down", "monster_heavy_up", "monster_heavy_down",
        "monster_crossDown", "monster_crossUp", "monster_heavy_crossDown", "monster_heavy_crossUp",
        "monster_line_center", "monster_line_upDown", "monster_line_downUp", "monster_charge",
        "monster_special_up", "monster_special_down", "monster_special_front", "monster_return",
        "", "", "", "monster_idle", "monster_idle"
    };

    /// <summary>
    /// One row per monster id, in pixel units; init derives both effect positions from a row.
    /// </summary>
    private static int[,] fxPositions = new int[,] {
        {-80, -250}, {-120, -230}, {-80, -400}, {-80, -350}, {-120, -400}, {-80, -420},
        {-120, -280}, {-80, -350}, {-120, -320}, {-80, -360}, {-160, -360}, {-160, -360},
        {-100, -280}, {-100, -380}, {-60, -370}, {-80, -300}, {-120, -340}, {-240, -420},
        {-40, -340}, {-80, -340}, {-160, -250}, {-80, -380}, {-120, -380}, {-120, -420}
    };

    /// <summary>
    /// These four tables each hold 24 entries indexed by monster id, and init scales the values by
    /// level.
    /// </summary>
    private static float[] baseHealthes = new float[] { 100f, 100f, 125f, 100f, 210f, 900f, 100f, 100f, 100f, 100f, 240f, 1000f, 70f, 70f, 100f, 100f, 270f, 1100f, 125f, 125f, 100f, 75f, 300f, 1200f };
    private static float[] baseArmors = new float[] { 1f, 1f, 1f, 1f, 3f, 5f, 1f, 1f, 1f, 1f, 3f, 5f, 1f, 1f, 1f, 1f, 3f, 5f, 1f, 1f, 1f, 1f, 3f, 5f };
    private static float[] baseDamages = new float[] { 10f, 10f, 8f, 10f, 12f, 16f, 10f, 10f, 10f, 10f, 16f, 20f, 12f, 12f, 10f, 10f, 16f, 20f, 8f, 8f, 10f, 12f, 20f, 24f };
    private static float[] baseBountys = new float[] { 10f, 10f, 10f, 10f, 50f, 100f, 10f, 10f, 10f, 10f, 50f, 100f, 10f, 10f, 10f, 10f, 50f, 100f, 10f, 10f, 10f, 10f, 50f, 100f };

    /// <summary>
    /// Row is the monster id and column is pLevel; the values are attack numbers 0 to 11, which
    /// become STATE.attack1 to attack12.
    /// </summary>
    private static int[,][] patterns = new int[,][] {
        { new int[] {0}, new int[] {0, 1, 2, 3, 4} },
        { new int[] {9}, new int[] {9, 3, 4, 0} },
        { new int[] {3, 4}, new int[] {3, 4, 9} },
        { new int[] {5, 6}, new int[] {5, 6, 7, 8, 0} },
        { new int[] {3, 4, 9}, new int[] {3, 4, 9, 7, 8, 0} },
        { new int[] {7, 8, 9}, new int[] {7, 8, 9, 5, 6, 0} },
        { new int[] {9, 0}, new int[] {9, 0, 5, 6} },
        { new int[] {1, 2, 0}, new int[] {1, 2, 0, 5, 6} },
        { new int[] {5, 6, 0}, new int[] {5, 6, 0, 7, 8} },
        { new int[] {7, 8, 0}, new int[] {7, 8, 0, 5, 6} },
        { new int[] {5, 6, 9}, new int[] {5, 6, 9, 1, 2, 0} },
        { new int[] {7, 8, 9}, new int[] {7, 8, 9, 3, 4, 0} },
        { new int[] {1, 2, 0}, new int[] {1, 2, 0, 5, 6} },
        { new int[] {5, 6, 0}, new int[] {5, 6, 0, 7, 8} },
        { new int[] {9, 0}, new int[] {9, 0, 1, 2} },
        { new int[] {7, 8, 9}, new int[] {7, 8, 9, 5, 6, 0} },
        { new int[] {10, 11, 1, 2}, new int[] {10, 11, 1, 2, 5, 6, 0} },
        { new int[] {10, 11, 7, 8}, new int[] {10, 11, 7, 8, 3, 4, 0} },
        { new int[] {3, 4, 9}, new int[] {3, 4, 9, 1, 2, 0} },
        { new int[] {1, 2, 0}, new int[] {1, 2, 0, 5, 6, 9} },
        { new int[] {5, 6, 9}, new int[] {5, 6, 9, 10, 11, 0} },
        { new int[] {7, 8, 0}, new int[] {7, 8, 0, 10, 11, 5, 6} },
        { new int[] {10, 11, 5, 6}, new int[] {10, 11, 5, 6, 7, 8, 0} },
        { new int[] {3, 4, 7, 8, 9}, new int[] {3, 4, 7, 8, 9, 10, 11, 0} }
    };

    /// <summary>
    /// These four tables are indexed by attack state minus one. attackSpeeds is the attack duration
    /// in seconds, and hitTypes picks the player pose that evades the attack.
    /// </summary>
    private static float[] attackSpeeds = new float[] { 1f, 1f, 1f, 1.5f, 1.5f, 1f, 1f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f };
    private static string[] attackFXs = new string[] { "cb", "ucb", "dcb", "ucb", "dcb", "dcb", "ucb", "dcb", "ucb", "cud", "cud", "cud" };
    private static int[] hitTypes = new int[] { 0, 2, 1, 2, 1, 1, 2, 1, 2, 3, 3, 3 };
    private static float[] damageMultis = new float[] { 1f, 1f, 1f, 2f, 2f, 1f, 1f, 2f, 2f, 1f, 2f, 2f };
    private static int numOfAction = 12;

    void Awake () {
        instance = this;
    }

    void Start () {
        setup();
    }

    void setup () {
        // Materials are fetched once here so setSprite can shift the texture offsets of both
        // renderers later.
        anim = GetComponent<Animator>();
        material = renderer.material;
        material_inverted = renderer_inverted.material;
        GM = GameManager.instance;
        SM = SoundManager.instance;
        player = Player.instance;
        PM = ParticleManager.instance;
        FM = FloatingTextManager.instance;
        hpBarScale = new Vector3(1f, 1f, 1f);
        missPointBarScale = new Vector3(1f, 1f, 1f);
        fxPosition = new Vector3(0f, 0f, 0f);
        specials = new SPECIAL[4];
    }

    public void init (int _level) {
        level = _level;
        monsterId = getMobID(level);
        // Rest chance in percent falls by half a point per level and stops at 10: level 10 gives
        // 25, level 40 and above give 10.
        restRate = Mathf.Max(30f - level * 0.5f, 10f);
        // Levels above 40 use the second, longer pattern list of the monster.
        pLevel = level > 40 ? 1 : 0;
        myPatterns = patterns[monsterId, pLevel];
        hpMax = baseHealthes[monsterId] * GM.levelScale(level, 2f) * 0.5f;
        hp = baseHealthes[monsterId] * GM.levelScale(level, 2f) * 0.5f;
        updateHpBar();
        armor = baseArmors[monsterId] * GM.levelScale(level, 0.5f) * 1f;
        damageMin = baseDamages[monsterId] * GM.levelScale(level, 0.575f) * 0.75f;
        damageMax = baseDamages[monsterId] * GM.levelScale(level, 0.575f) * 1.25f;
        // Every fifth level is a boss; isBoss chooses between the boss and non-boss artifact
        // bonuses in getMissed and getHit.
        isBoss = level % 5 == 0;
        bounty = calculateMyBounty(_level);
        updateTxtBounty();
        missPoint = 0;
        updateMissPointBar();
        hitCount = 0;
        justCount = 0;
        // setState runs before isFirstState is set, so the flag survives this call and is cleared
        // only by the next state change.
        setState(STATE.idle);
        setSprite(monsterId);
        isFirstState = true;
        sprite.Play("chr_show", 0, 0f);
        anim_hit.Play("fx_hit_none", 0, 0f);
        anim_warn.Play("fx_warn_none", 0, 0f);
        specialCount = 0;
        warnCount = 0;
        isReadyToCharge = false;
        charge = 0;

        // For monster 0, row {-80, -250} puts the tired effect at (60, 170) and the stunned effect
        // at (0, 170).
        fxPosition.x = fxPositions[monsterId, 0] + 140;
        fxPosition.y = -fxPositions[monsterId, 1] - 80;
        fx_tired.transform.localPosition = fxPosition;
        fxPosition.x = fxPositions[monsterId, 0] + 80;
        fxPosition.y = -fxPositions[monsterId, 1] - 80;
        fx_stunned.transform.localPosition = fxPosition;

        // The name key is found by adding the monster id to the first monster-name key, so the
        // TEXTKEY name entries must be consecutive in monster id order.
        string displayName = Str.New(new string[] { "Lv.", level.ToString(), " ", LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.monsterName_beastFlower + monsterId), LanguageManager.LANGUAGE.none) });
        name.text = displayName;
        vineTimer = 0f;
        updateTxtBounty();
        PM.stopMonsterFX(ParticleManager.MONSTER_FX.chains);
        GM.checkTutorial(GameManager.TUTORIAL.attack, 5.5f);
    }

    int getMobID (int _level) {
        // Levels 1 to 40 map to slots 0 to 39 and level 41 wraps to slot 0, so challengeMobIDs
        // needs 40 entries, each a valid table index from 0 to 23.
        return GM.challengeMobIDs[(_level - 1) % 40];
    }

    float calculateMyBounty (int _level) {
        int mobId = getMobID(_level);
        float myBounty = baseBountys[mobId] * GM.incomeScale(_level);
        // The int overload of Random.Range excludes 13, so the factor is 0.8 to 1.2.
        myBounty *= Random.Range(8, 13) * 0.1f;
        // Boss levels use ChestOfGreed and other levels use BagOfGreed, adding 25% per artifact
        // level; level 2 gives ×1.5.
        if (_level % 5 == 0) {
            myBounty *= 1f + player.getArtifactLevel(Player.ARTIFACT.ChestOfGreed) * 0.25f;
        } else {
            myBounty *= 1f + player.getArtifactLevel(Player.ARTIFACT.BagOfGreed) * 0.25f;
        }
        myBounty = Mathf.Round(myBounty);
        return myBounty;
    }

    public float calculateRewardBounty (int _level) {
        // Always uses the first monster's base bounty with no random factor, so the result depends
        // only on the level.
        float rewardBounty = baseBountys[0] * GM.incomeScale(_level);
        rewardBounty = Mathf.Round(rewardBounty);
        return rewardBounty;
    }

    void Update () {
        if (GM.state != GameManager.STATE.battle) {
            return;
        }
        if (GM.isPaused) {
            return;
        }

        // Nothing below runs outside battle or while paused, so timers, the death check and the
        // vine countdown all freeze.
        elapsed = Time.deltaTime;
        if (stateTimer > 0f) {
            stateTimer -= elapsed;
            if (stateTimer <= 0f && state != STATE.dead) {
                // The special charge takes priority over every other transition, but only on
                // levels that are multiples of 10.
                if (isReadyToCharge && level % 10 == 0) {
                    chargeToSpecialAttack();
                } else if ((int)state >= (int)STATE.attack1 && (int)state <= (int)STATE.attack1 + numOfAction - 1) {
                    setState(STATE.hit);
                } else if (state == STATE.hit || state == STATE.missed) {
                    setState(STATE.rest);
                    checkCharge();
                } else if (state == STATE.idle) {
                    setState(STATE.rest);
                } else if (state == STATE.specialCharge) {
                    warnCount--;
                    if (warnCount > 0) {
                        setState(STATE.specialCharge);
                    } else {
                        // Special attacks are read from the same specials index that the last
                        // warning showed, so warnings and attacks come out in the same order, from
                        // the highest index down.
                        setState((STATE)((int)STATE.specialAttack_up + (int)specials[specialCount - 1]));
                    }
                } else if (state >= STATE.specialAttack_up && state <= STATE.specialAttack_front) {
                    specialCount--;
                    if (specialCount > 0) {
                        setState((STATE)((int)STATE.specialAttack_up + (int)specials[specialCount - 1]));
                    } else {
                        setState(STATE.idle);
                        checkDodgeCount(specialHit);
                    }
                } else if (Random.Range(0, 100) < restRate) {
                    setState(STATE.idle);
                } else if (vineTimer > 0f) {
                    setState(STATE.idle);
                } else {
                    // Example: pattern 9 becomes attack10, which lasts 1.5 s and has hitType 3, so
                    // only the back pose evades it.
                    int pattern = myPatterns[Random.Range(0, myPatterns.Length)];
                    setState((STATE)((int)STATE.attack1 + pattern));
                }
            }
        }

        // Death is detected here rather than in getHit, so a killing blow turns into the dead
        // state on the next battle frame.
        if (hp <= 0f && state != STATE.dead) {
            setState(STATE.dead);
        }
        if (state == STATE.stunned) {
            updateMissPointBar();
        }
        if (vineTimer > 0f) {
            vineTimer -= elapsed;
        }
    }

    void chargeToSpecialAttack () {
        GM.checkTutorial(GameManager.TUTORIAL.boss, 0f);
        // Level 10 and 20 bosses warn twice, level 30 bosses three times, and level 40 bosses four
        // times; the level 40 cycle repeats, so level 50 behaves like level 10.
        if (level % 40 == 10 || level % 40 == 20) {
            warnCount = 2;
        } else if (level % 40 == 30) {
            warnCount = 3;
        } else if (level % 40 == 0) {
            warnCount = 4;
        }
        specialCount = warnCount;
        specialHit = 0;
        for (int i = 0; i < specialCount; i++) {
            if (level % 40 == 10) {
                // Level 10 bosses roll only up or down specials, because the int Random.Range
                // excludes 2; the other bosses can also roll front.
                specials[i] = (SPECIAL)Random.Range(0, 2);
            } else {
                specials[i] = (SPECIAL)Random.Range(0, 3);
            }
        }
        setState(STATE.specialCharge);
        isReadyToCharge = false;
    }

    public void setState (STATE _state) {
        fx_tired.SetActive(false);
        fx_stunned.SetActive(false);

        if (_state == STATE.idle) {
            setStateAnimation(_state, 1f);
        } else if ((int)_state >= (int)STATE.attack1 && (int)_state <= (int)STATE.attack1 + numOfAction - 1) {
            // Attack states start at 1, so attack1 reads entry 0 of attackSpeeds and its timer is
            // 1 s.
            setStateAnimation(_state, attackSpeeds[(int)_state - 1]);
            GM.checkTutorial(GameManager.TUTORIAL.evade, 0.5f);
        } else if (_state == STATE.hit) {
            // state still holds the attack that just ended, because the assignment comes at the
            // bottom; the effect, the hit type and giveDamage all depend on that order.
            anim_hit.Play(Str.New(new string[] { "fx_hit_", attackFXs[(int)state - 1] }), 0, 0f);
            int hitType = hitTypes[(int)state - 1];
            if ((hitType == 0 && (player.state == Player.STATE.up || player.state == Player.STATE.down))
                || (hitType == 1 && player.state == Player.STATE.up)
                || (hitType == 2 && player.state == Player.STATE.down)
                || (hitType == 3 && player.state == Player.STATE.back)) {
                // getMissed sets the missed state itself, and returning here keeps that state from
                // being replaced by hit.
                getMissed();
                return;
            }
            giveDamage(0f);
            stateTimer = 1f;
        } else if (_state == STATE.missed) {
            stateTimer = 1.5f;
        } else if (_state == STATE.stunned) {
            stateTimer = 3f;
            fx_stunned.SetActive(true);
        } else if (_state == STATE.rest) {
            // The int Random.Range(1, 2) can only return 1, so rest lasts 0.5 s.
            setStateAnimation(STATE.idle, Random.Range(1, 2) * 0.5f);
        } else if (_state == STATE.dead) {
            setStateAnimation(_state, 1f);
            // The coroutine runs up to its first wait at once, and the lastStage update below
            // happens before the coroutine checks lastStage.
            StartCoroutine(resetMonster());
            sprite.Play("chr_hide", 0, 0f);
            PM.stopParticle(ParticleManager.PARTICLE.bleeding);
            PM.stopParticle(ParticleManager.PARTICLE.poison);
            PM.stopMonsterFX(ParticleManager.MONSTER_FX.chains);
            player.getBounty(bounty, false);
            if (level == 10) {
                NpManager.instance.reportAchievement(NpManager.ACHIEVEMENT.GiantKiller, false);
            } else if (level == 40) {
                NpManager.instance.reportAchievement(NpManager.ACHIEVEMENT.DemonKiller, false);
            } else if (level == 80) {
                NpManager.instance.reportAchievement(NpManager.ACHIEVEMENT.DemonHunter, false);
            }
            // lastStage only grows: killing level 120 sets it to at least 121.
            GM.lastStage = Mathf.Max(level + 1, GM.lastStage);
            GM.setPlayerStat();
            SM.playSFX(SoundManager.SFX.critical, false);
        } else if (_state == STATE.specialCharge) {
            setStateAnimation(_state, 0.75f);
            // Each warning shows specials[warnCount - 1]; Update lowers warnCount before
            // re-entering this state, so the warnings walk down the array.
            switch (specials[warnCount - 1]) {
            case SPECIAL.up:
                anim_warn.Play("fx_warn_up", 0, 0f);
                break;
            case SPECIAL.down:
                anim_warn.Play("fx_warn_down", 0, 0f);
                break;
            case SPECIAL.front:
                anim_warn.Play("fx_warn_front", 0, 0f);
                break;
            }
        } else if (_state >= STATE.specialAttack_up && _state <= STATE.specialAttack_front) {
            setStateAnimation(_state, 0.75f);
            switch (_state) {
            case STATE.specialAttack_up:
                anim_hit.Play("fx_hit_ucb", 0, 0f);
                break;
            case STATE.specialAttack_down:
                anim_hit.Play("fx_hit_dcb", 0, 0f);
                break;
            case STATE.specialAttack_front:
                anim_hit.Play("fx_hit_cud", 0, 0f);
                break;
            }
            // The state is assigned early so that getMissed sees a special attack state and uses
            // the special meter rules.
            state = _state;
            // Special evasions are the reverse of the attack name: an up attack is dodged by the
            // down pose, a down attack by the up pose, and a front attack by the back pose.
            if ((_state == STATE.specialAttack_up && player.state == Player.STATE.down)
                || (_state == STATE.specialAttack_down && player.state == Player.STATE.up)
                || (_state == STATE.specialAttack_front && player.state == Player.STATE.back)) {
                getMissed();
                // A full meter has already set the missed state, which must not be overwritten.
                if (state == STATE.missed) {
                    return;
                }
            } else {
                // Passing 1 skips the damageMultis table, whose index would be out of range for
                // special states.
                giveDamage(1f);
                specialHit++;
            }
        }

        // Leaving stunned for any state other than dead clears the center display through
        // GameManager.
        if (state == STATE.stunned && _state != STATE.stunned && _state != STATE.dead) {
            GM.clearCenter();
        }
        state = _state;
        isFirstState = false;
        updateMissPointBar();
    }

    public void updateTxtBounty () {
        string bountyText = LanguageManager.instance.getText(LanguageManager.TEXTKEY.battleScene_ui_bounty, LanguageManager.LANGUAGE.none) + GM.numString(GM.bounty);
        txtBounty.text = bountyText;
    }

    void checkCharge () {
        // Only levels that are multiples of 10 build charge; other levels return at once.
        if (level % 10 > 0) {
            return;
        }
        charge++;
        // Level 10 needs 5 resolved attacks before the special, level 20 needs 4, level 30 needs
        // 3, and every other boss level needs 2.
        int chargeMax = level == 10 ? 5 : level == 20 ? 4 : level == 30 ? 3 : 2;
        if (charge >= chargeMax) {
            isReadyToCharge = true;
            charge = 0;
        }
    }

    void giveDamage (float _multi = 0f) {
        // Zero means use the current attack's multiplier: attack4 reads damageMultis[3] = 2 and
        // deals double damage. This relies on state still holding the attack.
        float multi = _multi == 0f ? damageMultis[(int)state - 1] : _multi;
        player.getHit(Random.Range(damageMin, damageMax) * multi, false);
    }

    void getJust () {
        FM.showFloatingText("Just!", player.transform.position.x, player.transform.position.y, 1, false);
        player.totalSumOfJust++;
        // Capped at 999999999 so the counter stays bounded however long play goes on.
        player.totalSumOfJust = Mathf.Min(player.totalSumOfJust, 999999999);
        if (player.totalSumOfJust >= GM.achievementRequirement) {
            NpManager.instance.reportAchievement(NpManager.ACHIEVEMENT.ThrillMania, false);
        }
    }

    public void getMissed () {
        float point;
        int specialPoint = 0;
        // An evasion counts as Just when the player's timer is still above 0.65.
        if (player.stateTimer > 0.65f) {
            getJust();
            // The bonus is 0 on the first Just, 25 on the second, and 50 from the third on; with
            // the exclusive int range, the third roll is 80 to 89.
            int bonus = Mathf.Min(justCount, 2) * 25;
            point = Random.Range(30 + bonus, 40 + bonus);
            // During special attacks only a Just adds to the meter, 10 points each; an ordinary
            // evasion adds nothing there.
            specialPoint = 10;
            justCount++;
        } else {
            point = Random.Range(15, 26);
            justCount = 0;
        }

        if (state >= STATE.specialAttack_up && state <= STATE.specialAttack_front) {
            missPoint += specialPoint;
            if (missPoint < 100) {
                player.setState(Player.STATE.evadedSpecial);
            } else {
                player.setState(Player.STATE.chance);
                missPoint = 0;
                specialCount = 0;
                // A full meter cancels the remaining special attacks by zeroing specialCount and
                // moves the monster to missed.
                setState(STATE.missed);
            }
            updateMissPointBar();
        } else {
            // Example: a third Just rolling 85 with WizardHelm at level 2 on a boss becomes 85 ×
            // 1.2 = 102, so the meter fills and the player gets the chance state.
            if (isBoss) {
                point *= 1f + player.getArtifactLevel(Player.ARTIFACT.WizardHelm) * 0.1f;
            } else {
                point *= 1f + player.getArtifactLevel(Player.ARTIFACT.ApostleHelm) * 0.1f;
            }
            // Truncated to int before it is added, so fractional helm bonuses are dropped.
            missPoint += (int)point;
            if (missPoint < 100) {
                player.setState(Player.STATE.evaded);
            } else {
                player.setState(Player.STATE.chance);
                missPoint = 0;
            }
            setState(STATE.missed);
            updateMissPointBar();
        }
    }

    public void getHit (float _damage, float _magicDamage, bool _isCounter, bool _isFirstCounter, bool _isForced) {
        if (state == STATE.dead) {
            return;
        }
        // Unless forced, a hit during an attack or another active state lands only while the
        // monster is within 90 units of its local origin.
        if (!_isForced && state != STATE.rest && state != STATE.idle && state != STATE.missed && state != STATE.stunned) {
            if (transform.localPosition.magnitude > 90f) {
                return;
            }
        }

        float defense = armor;
        // Each SteelBreaker level removes 5% of the armor.
        defense *= 1f - player.getArtifactLevel(Player.ARTIFACT.SteelBreaker) * 0.05f;
        // Damage never drops below 10% of the raw value, plus 1. Raw 50 against armor 10 gives 41;
        // raw 5 against armor 10 gives max(-5, 0.5) + 1 = 1.5, which rounds to 2.
        hitDamage = Mathf.Max(_damage - defense, _damage * 0.1f) + 1f;
        hitDamage += _magicDamage;
        // After init the idle timer starts at 1 s, so the first hit doubles only if it lands
        // within the first 0.35 s after spawn.
        if (hitCount == 0 && isFirstState && stateTimer > 0.65f) {
            getJust();
            hitDamage *= 2f;
        }
        hitDamage = Mathf.Round(hitDamage);
        hp -= hitDamage;
        // hp is clamped at zero so the hp == 0f checks below are exact.
        hp = Mathf.Max(hp, 0f);
        updateHpBar();
        hitCount++;

        if (isBoss) {
            // Each tooth artifact level restores 0.5% of the player's max hp on every hit.
            player.hpRecover(player.hpMax * player.getArtifactLevel(Player.ARTIFACT.DragonTooth) * 0.005f);
        } else {
            player.hpRecover(player.hpMax * player.getArtifactLevel(Player.ARTIFACT.ChimaeraTooth) * 0.005f);
        }

        if (state == STATE.rest || state == STATE.idle || state == STATE.stunned) {
            // Each hit during rest, idle or stun adds 0.2 s, which delays the monster's next move.
            stateTimer += 0.2f;
        }

        ParticleManager.PARTICLE particle = hp > 0f ? ParticleManager.PARTICLE.hit : ParticleManager.PARTICLE.kill;
        hitPosX = transform.localPosition.x * 0.5f + 240f;
        hitPosY = transform.position.y + 40f;
        PM.emit(hitPosX, hitPosY, particle);
        GM.cameraShake(hp == 0f || _isFirstCounter ? GameManager.SHAKE.cameraShake_16 : _isCounter ? GameManager.SHAKE.cameraShake_8 : GameManager.SHAKE.cameraShake_4);
        SM.playSFX(_isFirstCounter ? SoundManager.SFX.critical : SoundManager.SFX.attack, false);
        if (_isFirstCounter || hp == 0f) {
            SoundManager.instance.vibrate();
        }

        // A killing blow on a level that is a multiple of 10 shows the sprite, requests a
        // screenshot, and defers the hit effects and hiding by two frames.
        if (hp == 0f && level % 10 == 0) {
            sprite.Play("chr_show", 0, 0f);
            FacebookManager.instance.takeScreenshot(_isFirstCounter);
            StartCoroutine(showHitFxLater(_isFirstCounter));
        } else {
            showHitFx(_isFirstCounter);
        }
    }

    IEnumerator showHitFxLater (bool _isFirstCounter) {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        showHitFx(_isFirstCounter);
        sprite.Play("chr_hide", 0, 0f);
    }

    public void showHitFx (bool _isCritical) {
        sprite.Play("chr_blink", 0, 0f);
        FM.showFloatingText(GM.numString(hitDamage), hitPosX, hitPosY, 1, _isCritical);
    }

    public void getStun (float _duration) {
        if (state == STATE.dead) {
            return;
        }
        state = STATE.stunned;
        // Sets the state directly instead of calling setState, so the center clear and the
        // immediate meter update are skipped; Update refreshes the meter every frame while
        // stunned.
        anim.Play(animClipNames[(int)STATE.idle], 0, 0f);
        stateTimer = _duration;
        fx_tired.SetActive(false);
        fx_stunned.SetActive(true);
    }

    public void getVined (float _duration) {
        if (state == STATE.dead) {
            return;
        }
        vineTimer = _duration;
        // Going through setState(idle) restarts the 1 s idle; the vine timer then blocks attacks
        // at each rest roll until it runs out.
        setState(STATE.idle);
    }

    void setStateAnimation (STATE _stateId, float _stateTimer) {
        string clipName = animClipNames[(int)_stateId];
        if (clipName != string.Empty) {
            anim.Play(clipName, 0, 0f);
        }
        // The timer is set even when the clip name is empty, so states without a clip still time
        // out.
        stateTimer = _stateTimer;
    }

    void setSprite (int _spriteNum) {
        // Row offsets step by 0.04167: monster 0 gives 23 × 0.04167 = 0.958 and monster 23 gives
        // 0.
        spriteOffset.y = (23 - _spriteNum) * 0.04167f;
        material.SetTextureOffset(_mainTex, spriteOffset);
        material_inverted.SetTextureOffset(_mainTex, spriteOffset);
    }

    void updateHpBar () {
        hpBarScale.x = hp / hpMax;
        hpBar.localScale = hpBarScale;
    }

    void updateMissPointBar () {
        if (state == STATE.stunned) {
            // While stunned, the bar shows the time left out of 3 s: 1.5 s left draws half the
            // bar.
            missPointBarScale.x = Mathf.Min(Mathf.Max(stateTimer, 0f), 3f) / 3f;
        } else if (state == STATE.dead) {
            missPointBarScale.x = 0f;
        } else if (player.state == Player.STATE.chance) {
            missPointBarScale.x = 1f;
        } else {
            missPointBarScale.x = missPoint / 100f;
        }
        missPointBar.rectTransform.localScale = missPointBarScale;
    }

    IEnumerator resetMonster () {
        NpManager.instance.submitAchievements();
        // A kill with a single hit counts as overkill and waits 1.5 s instead of 3 s.
        if (hitCount > 1) {
            GM.showFxVictory(bounty);
            yield return new WaitForSeconds(3f);
        } else {
            GM.showFxOverkill(bounty);
            checkOverkillCount();
            yield return new WaitForSeconds(1.5f);
        }

        if (level % 10 == 0) {
            // Dia rewards are paid only while lastStage is under 122, and the level 120 kill below
            // raises it to 122, which ends them.
            if (GM.lastStage < 122) {
                // Level 10 reads rewardDias[0], level 20 reads rewardDias[1], and so on.
                int _rewardIndex = level / 10 - 1;
                int _rewardDia = GM.rewardDias[_rewardIndex];
                if (_rewardDia > 0) {
                    GM.diaGetPopup.Play("ui_popDiaGet_in", 0, 0f);
                    GM.diaGetPopupText.text = Str.New(new string[] { "♦ ", _rewardDia.ToString(), " Get!!" });
                    player.dia += _rewardDia;
                    player.saveEtc();
                    PlayerPrefs.Save();
                }
            }
            if (level == 120) {
                GM.lastStage = 122;
                GM.setPlayerStat();
                player.savePlayerStat(player.playerId, false);
                PlayerPrefs.Save();
            }
            if (level % 40 == 0) {
                yield return new WaitForSeconds(3f);
            } else {
                yield return new WaitForSeconds(1f);
            }
            FacebookManager.instance.showAskPopup(level);
            // Polls every 0.1 s until the popup closes, so the next monster does not spawn while
            // it is open.
            while (FacebookManager.instance.isPopupOpen) {
                yield return new WaitForSeconds(0.1f);
            }
            if (level % 40 == 0) {
                yield return new WaitForSeconds(1f);
                GM.setState(GameManager.STATE.epilogue, 0f);
            }
        }

        // The next level starts right away; init rolls the new monster's stats before the player
        // regenerates.
        level++;
        init(level);
        // Regeneration is regen percent of max hp, plus 10% more per AmuletOfRecovery level.
        float _regen = player.hpMax * player.regen / 100f;
        _regen *= 1f + player.getArtifactLevel(Player.ARTIFACT.AmuletOfRecovery) * 0.1f;
        player.hpRecover(_regen);
        if (level % 10 == 0) {
            GM.showFxBoss();
        }
        if (GM.state == GameManager.STATE.battle) {
            GM.updateBattleBGM(level);
        }
        GM.updateBg(level, false);
    }

    void checkOverkillCount () {
        player.totalSumOfOverkill++;
        player.totalSumOfOverkill = Mathf.Min(player.totalSumOfOverkill, 999999999);
        if (player.totalSumOfOverkill >= GM.achievementRequirement) {
            NpManager.instance.reportAchievement(NpManager.ACHIEVEMENT.OnePunchHero, false);
        }
    }

    void checkDodgeCount (int _specialHit) {
        // Only a special sequence in which no special attack hit the player counts toward the
        // dodge combo.
        if (_specialHit > 0) {
            return;
        }
        player.totalSumOfDodgeCombo++;
        player.totalSumOfDodgeCombo = Mathf.Min(player.totalSumOfDodgeCombo, 999999999);
        if (player.totalSumOfDodgeCombo >= GM.achievementRequirement) {
            NpManager.instance.reportAchievement(NpManager.ACHIEVEMENT.SpaceControler, false);
        }
    }

    /// <summary>
    /// These values are added to STATE.specialAttack_up, so they must keep the same order as the
    /// three special attack states.
    /// </summary>
    public enum SPECIAL {
        up = 0,
        down = 1,
        front = 2,
        none = 3,
    }

    /// <summary>
    /// The values index animClipNames and, minus one, the attack tables; Update also compares
    /// ranges of values, so reordering breaks the lookups.
    /// </summary>
    public enum STATE {
        idle = 0,
        attack1 = 1,
        attack2 = 2,
        attack3 = 3,
        attack4 = 4,
        attack5 = 5,
        attack6 = 6,
        attack7 = 7,
        attack8 = 8,
        attack9 = 9,
        attack10 = 10,
        attack11 = 11,
        attack12 = 12,
        specialCharge = 13,
        specialAttack_up = 14,
        specialAttack_down = 15,
        specialAttack_front = 16,
        specialReturn = 17,
        hit = 18,
        missed = 19,
        stunned = 20,
        rest = 21,
        dead = 22,
    }
}
