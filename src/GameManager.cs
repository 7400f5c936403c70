/*
 * Runs the game's top-level flow from one shared instance. setState switches between full-screen
 * scenes through delayed coroutines and holds state at wait until each transition ends, while
 * battle, menu and shop code read and change the stage, gold and bounty kept here. A small stack
 * of UI_FOCUS values decides which layer handles the pause or back press each frame. Coroutines
 * started in Start poll the clock every second or tenth of a second to refill hearts, time ad and
 * dia cooldowns, and refresh whichever menu scene is current. Purchases go through the dia pay
 * popup and the shop handlers, which change Player fields, save them and then tell the active
 * scene to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Focus stack with a fixed capacity of ten. focusIndex marks the top, and index 0 holds
    /// scenes, so the base layer is the game itself. Entries above the top are not cleared; the
    /// next push overwrites them.
    /// </summary>
    private UI_FOCUS[] focusList;
    private int focusIndex;

    /// <summary>
    /// Each value name is also an animation clip name on this object, because cameraShake plays the
    /// clip named by the value's ToString.
    /// </summary>
    public enum SHAKE
    {
        cameraShake_4,
        cameraShake_8,
        cameraShake_16
    }
    /// <summary>
    /// setState moves the game into wait for the length of every transition and only sets the
    /// requested value when the scene's coroutine finishes. option has no case in setState or
    /// setActiveOnly.
    /// </summary>
    public enum STATE{
        begin,
        title,
        selectHero,
        artifact,
        upgrade,
        battle,
        result,
        intro,
        epilogue,
        credits,
        credits_fromTitle,
        option,
        wait
    }
    /// <summary>
    /// Values are used as indexes into player.tutorialPlayeds, so their order must match that
    /// array. none means no tutorial is queued or playing.
    /// </summary>
    public enum TUTORIAL{
        attack,
        evade,
        counter,
        skill,
        boss,
        none
    }
    /// <summary>
    /// Popups push these values with takeFocus and pop them with releaseFocus. Update and
    /// OnApplicationFocus route the pause press by the value on top.
    /// </summary>
    public enum UI_FOCUS
    {
        scenes,
        popupPost_ask,
        popupPost_facebook,
        popupPost_auto,
        popupPost_waiting,
        popupDiaPay,
        popupShop,
        popupAdAsk,
        popupInduce,
        popupCloud,
        popupCoupon,
        cover,
        none
    }

    /// <summary>
    /// Set in Awake, so other objects can reach it from their Start onward.
    /// </summary>
    public static GameManager instance;
    private SoundManager SM;
    private Player player;
    private Monster monster;
    private Animation anim;

    public Sprite[] bg_sprites;
    public Sprite[] bg_floors;
    public Image bg_next;
    public Image bg_before;
    public Image bg_floor;
    public Animator bg_anim;
    public Animation anim_battleSceneCover;
    
    [SerializeField] private GameObject popupBountyGet;
    [SerializeField] private Text txtBountyGet;

    private TitleScene titleScene;
    private HeroScene heroScene;
    private ArtifactScene artifactScene;
    private UpgradeScene upgradeScene;
    private ResultScene resultScene;
    private IntroScene introScene;
    private EpilogueScene epilogueScene;
    private CreditsScene creditsScene;

    public GameObject battleScene;
    public GameObject logoScene;
    public GameObject titleEtc;

    /// <summary>
    /// While a transition coroutine runs this is wait, so code that acts only in battle or a menu
    /// state ignores frames spent in between.
    /// </summary>
    [HideInInspector] public STATE state;
    /// <summary>
    /// Gold of the currently selected hero. getPlayerStat loads it from that hero's save slot and
    /// setPlayerStat writes it back, so changes must be followed by setPlayerStat to persist.
    /// </summary>
    [HideInInspector] public float gold;
    [HideInInspector] public float bounty;
    /// <summary>
    /// stage is the stage being fought, lastStage the saved progress for the current hero, and
    /// lastLastStage a copy of lastStage taken when a run starts.
    /// </summary>
    [HideInInspector] public int stage;
    [HideInInspector] public int lastStage;
    [HideInInspector] public int lastLastStage;
    /// <summary>
    /// Upgrade levels in the fixed order damage, hp, critical, regen. Level 1 means nothing bought,
    /// which makes the critical and regen bonuses zero in updatePlayerStat.
    /// </summary>
    [HideInInspector] public int[] itemLevels;
    public GameObject goIM;
    public GameObject goCover;
    [NonSerialized] public int achievementRequirement = 100;
    [NonSerialized] public string snsLink = "link.example/game";

    /// <summary>
    /// True from the end of the battle transition until the result or epilogue transition begins.
    /// Update uses it, not state, to decide whether a pause press opens the options popup.
    /// </summary>
    private bool isInBattle;
    public Animator centerFx;
    public Text txtResultBounty;
    [SerializeField] private Text txtFxBoss;

    public Animator tutorial;
    public Text tutorial_text; // 텍스트
    /// <summary>
    /// playingTutorial is set as soon as a tutorial is queued, while isShowingTutorial turns true
    /// only once it appears after its delay. Both must be clear before checkTutorial queues
    /// another.
    /// </summary>
    [HideInInspector] public TUTORIAL playingTutorial;
    public bool isShowingTutorial;

    private bool isPressed_pause;
    [HideInInspector] public bool isPaused;
    public GameObject optionPopup;
    public GameObject optionTutorialPopup;
    public GameObject optionGiveUp;
    public GameObject goOptionNoti;
    public Text optionBgm;
    public Text optionSfx;
    public Text optionVib;
    public Text optionNoti;
    /// <summary>
    /// True when a tutorial was opened from the options list. Closing such a tutorial goes back to
    /// the options instead of marking it as played.
    /// </summary>
    private bool isTutoFromOption;
    
    public GameObject diaPayPopup;
    public Text diaPayPopupTitle;
    public Text diaPayPopupText;
    public Text diaPayPopupButton;
    /// <summary>
    /// Arguments of the pending dia purchase, kept between showDiaPayPopup and payDia or
    /// hideDiaPayPopup. The first positive one of gold, heart, slot, hero selects the kind of
    /// purchase.
    /// </summary>
    private int payDia_dia;
    private float payDia_gold;
    private float payDia_price;
    private int payDia_heart;
    private int payDia_slot;
    private int payDia_hero;

    public Animator diaGetPopup;
    public Text diaGetPopupText;

    private TimeSpan _heartChargeGap;
    /// <summary>
    /// Seconds needed for one heart. Timed refills stop at 9 hearts.
    /// </summary>
    private double _heartChargeSec = 600;
    private double _heartChargeGapSec;
    /// <summary>
    /// Seconds until the hearts reach 9, recomputed every second by checkHeartCharge and turned
    /// into a countdown string by checkHeartTimer.
    /// </summary>
    public long timeToFull;
    private string _strTimeToFull;

    private TimeSpan _adChargeGap;
    public double adChargeGapSec;

    private TimeSpan _diaChargeGap;
    public double diaChargeGapSec;

    public GameObject shopPopup;
    public Transform shopPopupContent;
    /// <summary>
    /// Scroll position of the shop content at startup, restored on every showShopPopup so the list
    /// always opens at the same place.
    /// </summary>
    private Vector3 shopPopupContentOffset;
    public GameObject notEnoughDiaPopup;

    /// <summary>
    /// Rows line up by index with shopItems_id; buyDia credits column 0 as dia.
    /// </summary>
    private int[,] shopItems_dia = new int[,]{{35,1},{210,5},{490,10},{1120,20},{3150,50},{7000,100}};
    /// <summary>
    /// Each row is gold granted, then dia cost.
    /// </summary>
    private int[,] shopItems_bounty = new int[,]{{110000,10},{1200000,100},{13000000,1000}};
    /// <summary>
    /// Each row is hearts granted, then dia cost. onShopBuyHeart treats row 2 as the unlimited
    /// purchase and sets hearts to 999 instead of adding.
    /// </summary>
    private int[,] shopItems_heart = new int[,]{{9,9},{99,90},{999,450}};
    [NonSerialized] public string[] shopItems_id = new string[]{"dia_01","dia_02","dia_03","dia_04","dia_05","dia_06"};


    [NonSerialized] public int[] challengeMobIDs = new int[]
    {
        0, 1, 2, 3, 4,      0, 1, 2, 3, 5,      6, 7, 8, 9, 10,     6, 7, 8, 9, 11,     
        12, 13, 14, 15, 16, 12, 13, 14, 15, 17, 18, 19, 20, 21, 22, 18, 19, 20, 21, 23
    };
    [NonSerialized] public int[] slotUnlockDiaPrices = new int[]{4,8,16,32,64,96,144,240,400,600};

    [NonSerialized] public int[] rewardStages = new int[]{10,20,30,40,50,60,70,80,80,90,100,110,120,120};
    [NonSerialized] public int[] rewardDias = new int[]{0,0,0,1,0,0,0,5,0,0,0,20};
    [NonSerialized] public int[] rewardBosses = new int[]{1,2,4,8,12,9999,9999,9999,9999,9999,9999,9999,9999,9999,9999};

    // ======================== initialize

    void Awake(){
        instance = this;
        anim = gameObject.GetComponent<Animation>();
        // An orthographic size is half the visible height, so the visible width is 2 × size ×
        // aspect = 1136 on every screen. For a 16:9 screen, size = 568 / 1.778 ≈ 319.5, giving a
        // 1136 × 639 view.
        Camera.main.orthographicSize = 568f / ((float)Screen.width / (float)Screen.height);
        // The canvas and the two full-screen panels below are resized to the same 1136-wide area,
        // so the UI fills the camera view exactly.
        GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta = new Vector2(1136f, Camera.main.orthographicSize * 2f);
        GameObject.Find("gameManager").transform.FindChild("contents").FindChild("bg").GetComponent<RectTransform>().sizeDelta = new Vector2(1136f, Camera.main.orthographicSize * 2f);
        GameObject.Find("gameManager").transform.FindChild("contents").FindChild("battleUI_over").GetComponent<RectTransform>().sizeDelta = new Vector2(1136f, Camera.main.orthographicSize * 2f);

        itemLevels = new int[]{1,1,1,1}; // dummy init
        playingTutorial = TUTORIAL.none;
        isShowingTutorial = false;
        // Starts the focus stack with scenes at the bottom and nothing pushed.
        focusList = new UI_FOCUS[]{
            UI_FOCUS.scenes,
            UI_FOCUS.none,
            UI_FOCUS.none,
            UI_FOCUS.none,
            UI_FOCUS.none,

            UI_FOCUS.scenes,
            UI_FOCUS.none,
            UI_FOCUS.none,
            UI_FOCUS.none,
            UI_FOCUS.none
        };
        focusIndex = 0;
    }

    void Start(){
        // Must run before setState below, because its coroutines use the cached scene and
        // SoundManager references. Start runs after every active object's Awake in the scene, so
        // singletons assigned in Awake can be read here.
        setup();

        tutorial.gameObject.SetActive(false);
        optionPopup.SetActive(false);
        optionTutorialPopup.SetActive(false);
        diaPayPopup.SetActive(false);
        shopPopup.SetActive(false);
        notEnoughDiaPopup.SetActive(false);
        popupBountyGet.SetActive(false);
        // Every popup starts hidden whatever its state in the scene.
        hideCover();

        isTutoFromOption = false;
        isPaused = false;
        isInBattle = false;
        // Captured before any scrolling can happen, so showShopPopup always restores the scene's
        // original layout.
        shopPopupContentOffset = shopPopupContent.localPosition;

        DebugManager.add("GameManager.Start : setup done");

        // SDK setup runs alongside the intro, since both are coroutines and neither waits for the
        // other.
        StartCoroutine(initSDKs());
        // The intro appears after this 3 s delay, and state becomes intro only after 2 more
        // seconds inside beginIntroScene.
        setState(STATE.intro, 3f);
        
        // These four pollers loop forever for the life of this object.
        StartCoroutine(checkHeartCharge());
        StartCoroutine(checkHeartTimer());
        StartCoroutine(checkAdCharge());
        StartCoroutine(checkDiaCharge());

        DebugManager.add("GameManager.Start done");
    }

    IEnumerator initSDKs(){
        // Each SDK init waits for the one before it to finish, so a stall in one delays all that
        // follow.
        yield return StartCoroutine(NpManager.instance.init());
        yield return StartCoroutine(NpManager.instance.connect());
        yield return StartCoroutine(VideoAdsManager.instance.init());
        yield return StartCoroutine(AnalyticsManager.instance.init());
        yield return StartCoroutine(InterstitialAdsManager.instance.init());
        // Checks for a finished Google login up to five times, a second apart. If it still hasn't
        // finished after about 5 s, Facebook init is skipped for this session.
        for(int i = 0; i < 5; i++){
            if(NpManager.instance.isGoogleLoginFinished){
                yield return StartCoroutine(FacebookManager.instance.init());
                break;
            }else{
                yield return new WaitForSeconds(1f);
            }
        }
    }

    void setup(){
        // init target components
        SM = SoundManager.instance;
        player = Player.instance;
        monster = Monster.instance;
        titleScene = TitleScene.instance;
        heroScene = HeroScene.instance;
        artifactScene = ArtifactScene.instance;
        upgradeScene = UpgradeScene.instance;
        resultScene = ResultScene.instance;
        introScene = IntroScene.instance;
        epilogueScene = EpilogueScene.instance;
        creditsScene = CreditsScene.instance;

        // init this values
        lastStage = 1;
        stage = 1;
        gold = 0;
    }


    // ======================== check & control

    void OnApplicationFocus(bool _focused){
        // Unity calls this on both focus loss and focus gain, so either one pauses a running
        // battle when no popup holds focus and the game isn't already paused.
        if(state == STATE.battle && getFocusedUI() == UI_FOCUS.scenes && !isPaused){
            onPause();
        }
    }
    public UI_FOCUS getFocusedUI(){
        // Reads the top of the focus stack; with nothing pushed this is scenes.
        return focusList[focusIndex];
    }
    public void takeFocus(UI_FOCUS _ui){
        // Pushing the value already on top is ignored, so opening the same popup twice still needs
        // only one releaseFocus to pop it.
        if(getFocusedUI() == _ui) return;
        focusIndex++;
        focusList[focusIndex] = _ui;
    }
    public void releaseFocus(){
        // Never pops below index 0, so the scenes entry at the bottom always stays and extra
        // releases do nothing.
        if(focusIndex > 0){
            focusIndex--;
        }
    }

    // ======================== scene setting functions

    public void setState(STATE _state, float _delay = 0f){
        // The input object is turned off for every transition and only turned back on at the end
        // of activateBattleScene, so it is live only in battle.
        goIM.SetActive(false);
        switch(_state){
            case STATE.intro : state = STATE.wait; StartCoroutine(beginIntroScene(_delay)); break;
            case STATE.begin : state = STATE.wait; StartCoroutine(beginTitleScene(_delay)); break;
            case STATE.title : state = STATE.wait; StartCoroutine(activateTitleScene(_delay)); break;
            case STATE.selectHero : state = STATE.wait; StartCoroutine(activateHeroScene(_delay)); break;
            case STATE.artifact : state = STATE.wait; StartCoroutine(activateArtifactScene(_delay)); break;
            case STATE.upgrade : state = STATE.wait; StartCoroutine(activateUpgradeScene(_delay)); break;
            // Progress is flushed to PlayerPrefs before the battle begins.
            case STATE.battle : PlayerPrefs.Save(); state = STATE.wait; StartCoroutine(activateBattleScene(_delay)); break;
            case STATE.result : 
                // Results and the epilogue both save progress and submit achievements and
                // leaderboard before their scene appears.
                PlayerPrefs.Save();
                NpManager.instance.submitAchievements();
                NpManager.instance.submitLeaderboard();
                state = STATE.wait; 
                StartCoroutine(activateResultScene(_delay)); 
                break;
            case STATE.epilogue : 
                PlayerPrefs.Save();
                NpManager.instance.submitAchievements();
                NpManager.instance.submitLeaderboard();
                state = STATE.wait; 
                StartCoroutine(activateEpilogueScene(_delay)); 
                break;
            case STATE.credits_fromTitle : state = STATE.wait; StartCoroutine(activateCreditsScene(_delay, true)); break;
            case STATE.credits : state = STATE.wait; StartCoroutine(activateCreditsScene(_delay, false)); break;
        }
    }

    /// <summary>
    /// Each scene coroutine waits the optional delay, brings its scene to the front with
    /// SetAsLastSibling, plays its entry animation and music, waits for the animation, then inits
    /// the scene and sets state last so input is accepted only once it is ready.
    /// </summary>
    IEnumerator beginIntroScene(float _delay){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        introScene.gameObject.SetActive(true);
        introScene.transform.SetAsLastSibling();
        // Unlike the menu scenes, intro, battle, epilogue and credits hide every other scene at
        // once instead of after their animation.
        setActiveOnly(STATE.intro);
        introScene.anim.Stop();
        introScene.anim.Play("ui_introScene");
        SM.playBGM(SoundManager.BGM.intro, false);
        // isFromStart makes the hero, artifact and upgrade scenes play the title music until a
        // result or epilogue clears it.
        SM.isFromStart = true;
        yield return new WaitForSeconds(2f);

        logoScene.SetActive(false);
        introScene.init();
        
        state = STATE.intro;
    }

    IEnumerator beginTitleScene(float _delay){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        // Hidden during the splash and shown again after the 2 s wait.
        titleEtc.SetActive(false);
        titleScene.gameObject.SetActive(true);
        titleScene.transform.SetAsLastSibling();
        setActiveOnly(STATE.title);
        titleScene.anim.Stop();
        titleScene.anim.Play("ui_titleSplash");
        SM.playBGM(SoundManager.BGM.title, false);
        SM.isFromStart = true;
        yield return new WaitForSeconds(2f);
        
        titleEtc.SetActive(true);
        titleScene.init();
        state = STATE.title;
    }

    /// <summary>
    /// Returns to the title without the splash clip or the isFromStart flag. The old scene stays
    /// visible under the title until setActiveOnly runs at the end.
    /// </summary>
    IEnumerator activateTitleScene(float _delay){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        titleEtc.SetActive(false);
        titleScene.gameObject.SetActive(true);
        titleScene.transform.SetAsLastSibling();
        titleScene.anim.Stop();
        titleScene.anim.Play();
        SM.playBGM(SoundManager.BGM.title, false);
        yield return new WaitForSeconds(1.5f);

        titleEtc.SetActive(true);
        titleScene.init();
        state = STATE.title;
        setActiveOnly(STATE.title);
    }
    
    /// <summary>
    /// The previous scene stays active under this one until setActiveOnly at the end, so the entry
    /// animation plays over it.
    /// </summary>
    IEnumerator activateHeroScene(float _delay){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        heroScene.gameObject.SetActive(true);
        heroScene.transform.SetAsLastSibling();
        heroScene.init();
        heroScene.anim.Stop();
        heroScene.anim.Play();
        if(SM.isFromStart){
            SM.playBGM(SoundManager.BGM.title, false);
        }else{
            SM.playBGM(SoundManager.BGM.menu, false);
        }
        yield return new WaitForSeconds(0.5f);
        // Items are refreshed at 0.5 s and again 17/60 s ≈ 0.283 s later.
        heroScene.updateItems();
        yield return new WaitForSeconds(17f / 60f);
        heroScene.updateItems();
        state = STATE.selectHero;
        setActiveOnly(STATE.selectHero);
    }

    IEnumerator activateArtifactScene(float _delay){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        artifactScene.gameObject.SetActive(true);
        artifactScene.transform.SetAsLastSibling();
        artifactScene.init();
        artifactScene.anim.Stop();
        artifactScene.anim.Play();
        if(SM.isFromStart){
            SM.playBGM(SoundManager.BGM.title, false);
        }else{
            SM.playBGM(SoundManager.BGM.menu, false);
        }
        yield return new WaitForSeconds(0.5f);
        artifactScene.updateItems();
        // Waits 10/60 s ≈ 0.167 s after the item refresh, then runs init a second time.
        yield return new WaitForSeconds(10f / 60f);
        artifactScene.init();
        state = STATE.artifact;
        setActiveOnly(STATE.artifact);
    }
    
    IEnumerator activateUpgradeScene(float _delay){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        upgradeScene.gameObject.SetActive(true);
        upgradeScene.transform.SetAsLastSibling();
        upgradeScene.init();
        upgradeScene.anim.Stop();
        upgradeScene.anim.Play();
        if(SM.isFromStart){
            SM.playBGM(SoundManager.BGM.title, false);
        }else{
            SM.playBGM(SoundManager.BGM.menu, false);
        }
        yield return new WaitForSeconds(0.75f);
        // Refreshed at 0.75 s and again 0.1 s later.
        upgradeScene.updateUpgrade();
        yield return new WaitForSeconds(0.1f);
        upgradeScene.updateUpgrade();
        state = STATE.upgrade;
        setActiveOnly(STATE.upgrade);
    }

    IEnumerator activateBattleScene(float _delay){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        setActiveOnly(STATE.battle);
        battleScene.transform.SetAsLastSibling();
        anim_battleSceneCover.Stop();
        anim_battleSceneCover.Play();
        // Music follows the stage: boss music on multiples of 10, otherwise one of two battle
        // tracks.
        updateBattleBGM(stage);
        yield return new WaitForSeconds(2f);

        isInBattle = true;
        // If the attack tutorial has never been played, state stays at wait for 3 s more, so the
        // battle doesn't accept input sooner.
        if(!player.tutorialPlayeds[(int)TUTORIAL.attack]){
            yield return new WaitForSeconds(3f);
        }
        state = STATE.battle;
        goIM.SetActive(true);
    }
    
    IEnumerator activateResultScene(float _delay){
        // These reset before the delay, so the battle flag and the buff are already cleared while
        // the result delay runs.
        isInBattle = false;
        player.buff = 0;
        player.isBountyAdWatched = false;
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        resultScene.gameObject.SetActive(true);
        resultScene.transform.SetAsLastSibling();
        resultScene.anim.Stop();
        resultScene.anim.Play();
        // Clearing this makes the menu scenes play menu music from now on instead of title music.
        SM.isFromStart = false;
        yield return new WaitForSeconds(2f);

        // Menu music starts only after the 2 s result animation.
        SM.playBGM(SoundManager.BGM.menu, false);
        resultScene.init();
        state = STATE.result;
        setActiveOnly(STATE.result);
    }

    IEnumerator activateEpilogueScene(float _delay){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        isInBattle = false;
        epilogueScene.gameObject.SetActive(true);
        epilogueScene.transform.SetAsLastSibling();
        // Text is cleared before the scene is shown so old text doesn't show during the animation.
        epilogueScene.clearText();
        setActiveOnly(STATE.epilogue);
        epilogueScene.anim.Stop();
        epilogueScene.anim.Play("ui_epilogueScene");
        SM.playBGM(SoundManager.BGM.intro, false);
        SM.isFromStart = false;
        yield return new WaitForSeconds(2f);

        epilogueScene.init();

        state = STATE.epilogue;
    }

    IEnumerator activateCreditsScene(float _delay, bool _isFromTitle){
        if(_delay>0){
            yield return new WaitForSeconds(_delay);
        }
        creditsScene.gameObject.SetActive(true);
        creditsScene.transform.SetAsLastSibling();
        // ready runs before the animation and init after it; init gets the flag telling whether
        // credits were opened from the title.
        creditsScene.ready();
        setActiveOnly(STATE.credits);
        creditsScene.anim.Stop();
        creditsScene.anim.Play("ui_epilogueScene");
        SM.playBGM(SoundManager.BGM.title, false);
        SM.isFromStart = false;
        yield return new WaitForSeconds(2f);

        creditsScene.init(_isFromTitle);

        state = STATE.credits;
    }

    /// <summary>
    /// Turns on exactly one scene root and turns off the rest. States with no case here, such as
    /// begin, option or wait, turn every scene off.
    /// </summary>
    private void setActiveOnly(STATE _state){
        bool isTitle = false;
        bool isHero = false;
        bool isArtifact = false;
        bool isUpgrade = false;
        bool isBattle = false;
        bool isResult = false;
        bool isIntro = false;
        bool isEpilogue = false;
        bool isCredits = false;
        switch(_state){
            case STATE.intro: isIntro = true; break;
            case STATE.title: isTitle = true; break;
            case STATE.selectHero: isHero = true; break;
            case STATE.artifact: isArtifact = true; break;
            case STATE.upgrade: isUpgrade = true; break;
            case STATE.battle: isBattle = true; break;
            case STATE.result: isResult = true; break;
            case STATE.epilogue: isEpilogue = true; break;
            case STATE.credits: isCredits = true; break;
        }
        titleScene.gameObject.SetActive(isTitle);
        heroScene.gameObject.SetActive(isHero);
        artifactScene.gameObject.SetActive(isArtifact);
        upgradeScene.gameObject.SetActive(isUpgrade);
        battleScene.SetActive(isBattle);
        resultScene.gameObject.SetActive(isResult);
        introScene.gameObject.SetActive(isIntro);
        epilogueScene.gameObject.SetActive(isEpilogue);
        creditsScene.gameObject.SetActive(isCredits);
    }


    // ======================== battle functions

    public void startBattle(bool _isFromLastStage){
        if(_isFromLastStage){
            // A continued run starts at the first stage of the section holding lastStage, for
            // example 37 gives 31. A new run starts at stage 1.
            stage = getSectionFirstStage(lastStage);
        } else {
            stage = 1;
        }
        bounty = 0;
        // Saves the progress as it was before this run begins.
        lastLastStage = lastStage;

        // Player, monster and background are set up first; the scene switch then follows after a 1
        // s delay.
        player.init();
        monster.init(stage);
        updateBg(stage, true);
        setState(STATE.battle, 1f);
        clearCenter();
        isPaused = false;
    }


    // ======================== update & input

    void Update(){
        // Input is read once per frame, and the pause flag lives only for that frame because
        // checkInput clears it first.
        checkInput();

        if(isPressed_pause){
            // One press goes to exactly one layer: the pause popup in battle with no popup
            // focused, otherwise the top Facebook popup. Any other focus ignores the press.
            if(isInBattle && getFocusedUI() == UI_FOCUS.scenes){
                onPause();
            }else if(getFocusedUI() == UI_FOCUS.popupPost_facebook){
                FacebookManager.instance.onPostOrNot(0);
            }else if(getFocusedUI() == UI_FOCUS.popupPost_ask){
                FacebookManager.instance.onLater();
            }
        }
    }

    void checkInput(){
        clearInput();

        // Escape, which is the Android back button, and the on-screen pause button both count.
        if(Input.GetKeyDown(KeyCode.Escape) || IM.getButtonDown(IM.BTN.pause)) isPressed_pause = true;
    }

    void clearInput(){
        isPressed_pause = false;
    }


    // ======================== misc functions

    public void updateBattleBGM(int _stage){
        // Multiples of 10 are boss stages. Otherwise the track alternates by block of ten: stages
        // 1–9 and 21–29 use battle_1, 11–19 and 31–39 use battle_2.
        if(_stage % 10 == 0){
            SM.playBGM(SoundManager.BGM.boss, false);
        }else if(((_stage-1)/10) % 2 == 0){
            SM.playBGM(SoundManager.BGM.battle_1, false);
        }else{
            SM.playBGM(SoundManager.BGM.battle_2, false);
        }
    }

    /// <summary>
    /// Stages above 120 all map to 111, so the last section starts there.
    /// </summary>
    public int getSectionFirstStage(int _stage){
        if(_stage > 120){
            return 111;
        }else{
            // C# integer division truncates, so 37 gives (36 / 10) × 10 + 1 = 31, and 40 gives 31
            // as well. Stage 0 gives 1, since −1 / 10 is 0.
            return ((_stage-1) / 10) * 10 + 1;
        }
    }

    /// <summary>
    /// Backgrounds cycle through four sprites every 40 stages, changing at stages ending in 1, 11,
    /// 21 and 31 within each 40. On a run start it jumps straight to that section's sprite. Mid-run
    /// it animates from the previous sprite. The wrap at 41, 81 and so on goes from sprite 3 back to
    /// sprite 0, and stage 1 mid-run never triggers a change.
    /// </summary>
    public void updateBg(int _stage, bool _isStart){
        if(_isStart){
            if(_stage % 40 == 1){
                setBg(0,0);
            }else if(_stage % 40 == 11){
                setBg(1,1);
            }else if(_stage % 40 == 21){
                setBg(2,2);
            }else if(_stage % 40 == 31){
                setBg(3,3);
            }
        }else{
            if(_stage % 40 == 11){
                setBg(0,1);
            }else if(_stage % 40 == 21){
                setBg(1,2);
            }else if(_stage % 40 == 31){
                setBg(2,3);
            }else if(_stage % 40 == 1 && _stage > 1){
                setBg(3,0);
            }
        }
    }

    void setBg(int _before, int _next){
        // The floor always follows the incoming sprite index.
        bg_before.sprite = bg_sprites[_before];
        bg_next.sprite = bg_sprites[_next];
        bg_floor.sprite = bg_floors[_next];
        // The animation moves from bg_before to bg_next; on a run start both hold the same sprite,
        // so nothing visibly changes.
        bg_anim.Play("bg_next");
    }

    /// <summary>
    /// Damage and HP scale by upgradeScale of their levels; critical and regen grow linearly from
    /// zero at level 1.
    /// </summary>
    public void updatePlayerStat(){
        player.damage = player.baseDamage * upgradeScale(itemLevels[0]) * player.upgradeDamage;
        player.hpMax = player.baseHp * upgradeScale(itemLevels[1]) * player.upgradeHp;
        // Critical level 4 with upgradeCriRate 0.5 gives (4 − 1) × 0.5 = 1.5.
        player.criRate = (itemLevels[2]-1) * player.upgradeCriRate;
        player.regen = (itemLevels[3] - 1) * player.upgradeRegen * 2;
    }

    /// <summary>
    /// Loads the hero's saved levels, gold and progress plus its base stats, then recomputes the
    /// derived stats; call it whenever the selected hero or its save data changes.
    /// </summary>
    public void getPlayerStat(int _playerId){
        itemLevels[0] = player.saveStats[_playerId].lv_damage; 
        itemLevels[1] = player.saveStats[_playerId].lv_hp;
        itemLevels[2] = player.saveStats[_playerId].lv_critical;
        itemLevels[3] = player.saveStats[_playerId].lv_regen;
        gold = player.saveStats[_playerId].gold;
        lastStage = player.saveStats[_playerId].lastStage;
        player.stageClears = player.saveStats[_playerId].stageClears;

        // The sum of the four levels minus 3, so a hero with every level at 1 is level 1 and each
        // purchased upgrade adds one.
        player.level = itemLevels[0] + itemLevels[1] + itemLevels[2] + itemLevels[3] - 3; 
        player.baseDamage = player.baseStats[_playerId].base_damage;
        player.baseHp = player.baseStats[_playerId].base_hp;
        player.baseCriRate = player.baseStats[_playerId].base_critical;
        player.baseRegen = player.baseStats[_playerId].base_regen;
        player.upgradeDamage = player.baseStats[_playerId].upgrade_damage; 
        player.upgradeHp = player.baseStats[_playerId].upgrade_hp;
        player.upgradeCriRate = player.baseStats[_playerId].upgrade_critical;
        player.upgradeRegen = player.baseStats[_playerId].upgrade_regen;
        player.skill_1 = player.baseStats[_playerId].skillType_1;
        player.skill_2 = player.baseStats[_playerId].skillType_2;
        updatePlayerStat();
    }

    /// <summary>
    /// Writes the working values back into the current hero's save slot, then saves that slot
    /// through the Player.
    /// </summary>
    public void setPlayerStat(){
        player.saveStats[player.playerId].lv_damage = itemLevels[0];
        player.saveStats[player.playerId].lv_hp = itemLevels[1];
        player.saveStats[player.playerId].lv_critical = itemLevels[2];
        player.saveStats[player.playerId].lv_regen = itemLevels[3];
        player.saveStats[player.playerId].gold = gold;
        player.saveStats[player.playerId].lastStage = lastStage;
        player.saveStats[player.playerId].stageClears = player.stageClears;
        player.savePlayerStat(player.playerId, false);
    }

    /// <summary>
    /// Compounded cost multiplier: level 1 gives 1, level 3 gives 1.125² ≈ 1.266. The regen flag
    /// uses 1.3 at every level, so regen level 3 gives 1.69.
    /// </summary>
    public float costScale(int _level, bool _isRegen = false){
        float pow = 1;
        // The loop runs _level − 1 times, so a level of 1 or lower returns 1.
        for(int k = 1; k < _level; k++){
            float f;
            if(k <= 100){
                f = 1.125f;
            }else if(k <= 110){
                f = 1.010f;
            }else if(k <= 120){
                f = 1.005f;
            }else{
                f = 1.01f;
            }
            pow *= (_isRegen ? 1.3f : f);
        }
        return pow;
    }
    
    /// <summary>
    /// Compounded stat multiplier with a per-level factor that tapers off. Each level that is a
    /// multiple of 10 applies its factor 5 times instead of once, a milestone jump. For example,
    /// level 2 gives 1.112, since the first iteration, k = 1, falls to the k ≤ 20 branch, and
    /// level 3 gives 1.112 * 1.18 ≈ 1.312.
    /// </summary>
    public float upgradeScale(int _level){
        float pow = 1;
        for(int k = 1; k < _level; k++){
            float f;
            if(k == 2){
                f = 1.18f;
            }else if(k == 3){
                f = 1.16f;
            }else if(k == 4){
                f = 1.14f;
            }else if(k == 5){
                f = 1.13f;
            }else if(k == 6){
                f = 1.12f;
            }else if(k == 7){
                f = 1.11f;
            }else if(k == 8){
                f = 1.1f;
            }else if(k == 9){
                f = 1.095f;
            }else if(k == 10){
                f = 1.088f;
            }else if(k <= 20){
                f = 1.112f;
            }else if(k <= 30){
                f = 1.097f;
            }else if(k <= 40){
                f = 1.069f;
            }else if(k <= 50){
                f = 1.053f;
            }else if(k <= 60){
                f = 1.043f;
            }else if(k <= 70){
                f = 1.036f;
            }else if(k <= 80){
                f = 1.031f;
            }else if(k <= 90){
                f = 1.027f;
            }else if(k <= 100){
                f = 1.023f;
            }else if(k <= 110){
                f = 1.050f;
            }else if(k <= 120){
                f = 1.032f;
            }else{
                f = 1.025f;
            }
            pow *= f;
            
            if(k % 10 == 0){
                for(int j = 0; j < 4; j++){
                    pow *= f;
                }
            }
        }
        return pow;
    }

    /// <summary>
    /// Same compounding as costScale's lower tiers. Only the growth above 1 is scaled by
    /// _multiplier. For example, level 2 with multiplier 2 gives (1.125 - 1) * 2 + 1 = 1.25.
    /// </summary>
    public float levelScale(int _level, float _multiplier = 1){
        float pow = 1;
        for(int k = 1; k < _level; k++){
            float f;
            if(k <= 100){
                f = 1.125f;
            }else if(k <= 110){
                f = 1.100f;
            }else if(k <= 120){
                f = 1.075f;
            }else{
                f = 1.075f;
            }
            pow *= f;
        }
        // Multiplier 0 always returns 1, and a multiplier of 1 leaves the compounded value
        // unchanged.
        pow = ((pow - 1)* _multiplier) + 1;
        return pow;
    }
    
    /// <summary>
    /// Compounds 10% per level up to 100, then slower: level 3 gives 1.1² = 1.21.
    /// </summary>
    public float incomeScale(int _level){
        float pow = 1;
        for(int k = 1; k < _level; k++){
            float f;
            if(k <= 100){
                f = 1.10f;
            }else if(k <= 110){
                f = 1.05f;
            }else if(k <= 120){
                f = 1.025f;
            }else{
                f = 1.025f;
            }
            pow *= f;
        }
        return pow;
    }

    public string numString(float _num){
        // Casts toward zero before formatting, so 999.9 shows as 999.
        return numString((long)_num);
    }

    public string numString(long _num){
        // The "0,0" pattern both groups thousands and forces two digits, which would turn 5 into
        // "05", so numbers below 1000 use the plain pattern.
        if(_num >= 1000){
            return string.Format("{0:0,0}", _num);
        }else{
            return string.Format("{0:0}", _num);
        }
    }
    

    public void showMessagePopup(string _message){
        // The message hides itself after 2 s; hideBountyGetPopup hides it at once.
        StartCoroutine(coShowMessagePopup(_message));
    }

    IEnumerator coShowMessagePopup(string _message){
        popupBountyGet.SetActive(true);
        popupBountyGet.transform.SetAsLastSibling();
        txtBountyGet.text = _message;
        yield return new WaitForSeconds(2f);
        popupBountyGet.SetActive(false);
    }

    public void hideBountyGetPopup(){
        popupBountyGet.SetActive(false);
    }

    public void cameraShake(SHAKE _shakeAmount){
        // The clip name is the enum value's name, such as cameraShake_8.
        anim.Play(_shakeAmount.ToString());
    }

    public void showFxBoss(){
        StartCoroutine(coShowFxBoss());
    }

    /// <summary>
    /// Reveals the boss banner one step every 12/60 s = 0.2 s, in Korean or English by current
    /// language. WaitForSeconds uses scaled time, so the reveal stops while Time.timeScale is 0.
    /// </summary>
    IEnumerator coShowFxBoss(){
        centerFx.Play("fx_boss",0,0);
        txtFxBoss.text = string.Empty;
        yield return new WaitForSeconds(12f/60f);
        txtFxBoss.text = LanguageManager.instance.language == LanguageManager.LANGUAGE.Korean ? "보" : "B";
        yield return new WaitForSeconds(12f/60f);
        txtFxBoss.text = LanguageManager.instance.language == LanguageManager.LANGUAGE.Korean ? "보 스" : "B O";
        yield return new WaitForSeconds(12f/60f);
        txtFxBoss.text = LanguageManager.instance.language == LanguageManager.LANGUAGE.Korean ? "보 스 출" : "B O S";
        yield return new WaitForSeconds(12f/60f);
        txtFxBoss.text = LanguageManager.instance.language == LanguageManager.LANGUAGE.Korean ? "보 스 출 현" : "B O S S";
        yield return new WaitForSeconds(12f/60f);
        txtFxBoss.text = LanguageManager.instance.language == LanguageManager.LANGUAGE.Korean ? "보 스 출 현 !!" : "B O S S !!";
    }

    public void showFxVictory(float _bounty){
        // The bounty is formatted through numString before the localized suffix is added.
        txtResultBounty.text = "+ " + numString(_bounty) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.battleScene_fx_bountyGet);
        centerFx.Play("fx_victory",0,0);
    }
    public void showFxOverkill(float _bounty){
        txtResultBounty.text = "+ " + numString(_bounty) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.battleScene_fx_bountyGet);
        centerFx.Play("fx_overkill",0,0);
    }
    public void showFxChance(){
        centerFx.Play("fx_chance",0,0);
    }
    public void showFxRage(){
        centerFx.Play("fx_rage",0,0);
    }
    public void clearCenter(){
        centerFx.Play("fx_clearCenter",0,0);
    }
    public void showCover(){
        goCover.SetActive(true);
        goCover.transform.SetAsLastSibling();
    }
    public void hideCover(){
        goCover.SetActive(false);
    }

    public void checkTutorial(TUTORIAL _tutorial, float _delay){
        // Rejects a tutorial already played, one already queued and one already on screen.
        // playingTutorial is set at once, so a second call during the delay is rejected.
        if(player.tutorialPlayeds[(int)_tutorial]) return;
        if(playingTutorial != TUTORIAL.none) return;
        if(isShowingTutorial) return;
        isTutoFromOption = false;
        playingTutorial = _tutorial;
        StartCoroutine(showTutorial(_delay));
    }

    IEnumerator showTutorial(float _delay){
        // The delay uses scaled time.
        yield return new WaitForSeconds(_delay);
        isShowingTutorial = true;
        tutorial.gameObject.SetActive(true);
        switch(playingTutorial){
            case TUTORIAL.attack : tutorial_text.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.tutorial_attack); tutorial.Play("tuto_attack",0,0); break;
            case TUTORIAL.evade : tutorial_text.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.tutorial_evade); tutorial.Play("tuto_evade",0,0); break;
            case TUTORIAL.counter : tutorial_text.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.tutorial_counter); tutorial.Play("tuto_counter",0,0); break;
            case TUTORIAL.skill : tutorial_text.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.tutorial_skill); tutorial.Play("tuto_skill",0,0); break;
            case TUTORIAL.boss : tutorial_text.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.tutorial_boss); tutorial.Play("tuto_boss",0,0); break;
        }
        // The game freezes after the tutorial appears, and stays frozen until hideTutorial or
        // onPause sets the time scale back to 1.
        Time.timeScale = 0;
    }

    public void hideTutorial(){
        // A tutorial opened from the options is closed by onPause, which hides it without marking
        // it played.
        if(isTutoFromOption){
            onPause();
            return;
        }
        tutorial.gameObject.SetActive(false);
        // Marked as played and saved at once, so checkTutorial never shows it again, even after a
        // restart.
        player.tutorialPlayeds[(int)playingTutorial] = true;
        isShowingTutorial = false;
        player.saveEtc();
        PlayerPrefs.Save();
        playingTutorial = TUTORIAL.none;
        Time.timeScale = 1;
    }

    public void onPause(){
        // Opens only when not paused and no tutorial is queued. While a gameplay tutorial is
        // showing, a press reaches the else branch and closes that tutorial instead.
        if(!isPaused && playingTutorial == TUTORIAL.none){
            isPaused = true;
            Time.timeScale = 0;
            
            optionPopup.SetActive(true);
            updateOptions();
            optionTutorialPopup.SetActive(false);
            tutorial.gameObject.SetActive(false);
            optionPopup.transform.SetAsLastSibling();

            // The give-up button appears only in battle, the notification toggle only outside it.
            optionGiveUp.SetActive(state == STATE.battle);
            goOptionNoti.SetActive(!(state == STATE.battle));
            SoundManager.instance.playSFX(SoundManager.SFX.click, false);
        }else{
            // Closing goes one layer at a time: the tutorial view first, then the tutorial list,
            // then the options popup itself, which also unfreezes time.
            if(tutorial.gameObject.activeSelf){
                // A tutorial from the options is hidden and its flags cleared without marking it
                // played; the options stay open.
                if(isTutoFromOption){
                    tutorial.gameObject.SetActive(false);
                    playingTutorial = TUTORIAL.none;
                    isShowingTutorial = false;
                }else{
                    hideTutorial();
                }
            }else if(optionTutorialPopup.activeSelf){
                optionTutorialPopup.SetActive(false);
            }else{
                isPaused = false;
                Time.timeScale = 1;
                optionPopup.SetActive(false);
            }
            SoundManager.instance.playSFX(SoundManager.SFX.back, false);
        }
    }

    public void onOptionContinue(){
        onPause();
        SoundManager.instance.playSFX(SoundManager.SFX.back, false);
    }
    public void onOptionBgm(){
        SoundManager.instance.toggleBgmOnOff(true, false);
    }
    public void onOptionSfx(){
        SoundManager.instance.toggleSfxOnOff();
    }
    public void onOptionVib(){
        SoundManager.instance.toggleVibrationOnOff();
    }
    public void onOptionTutorials(){
        // Set before any tutorial is picked from the list, so hideTutorial and onPause treat the
        // chosen one as an options tutorial.
        isTutoFromOption = true;
        optionTutorialPopup.SetActive(true);
        optionTutorialPopup.transform.SetAsLastSibling();
        tutorial.transform.SetAsLastSibling();
        SoundManager.instance.playSFX(SoundManager.SFX.click, false);
    }
    public void onOptionNoti(){
        player.isNotificationOn = !player.isNotificationOn;
        player.saveEtc();
        updateOptions();
        SoundManager.instance.feedbackToggle(player.isNotificationOn);
    }
    public void onOptionGiveUp(){
        // onPause here closes the options and restores time, then stats are saved before the
        // player takes ten times max HP, so the run ends from a saved state.
        onPause();
        setPlayerStat();
        player.getHit(player.hpMax * 10, true);
    }

    public void onOptionTuto_attack(){
        playingTutorial = TUTORIAL.attack;
        // Started by name with a zero delay, bypassing checkTutorial, so already played tutorials
        // can be replayed.
        StartCoroutine("showTutorial", 0f);
        SoundManager.instance.playSFX(SoundManager.SFX.click, false);
    }
    public void onOptionTuto_evade(){
        playingTutorial = TUTORIAL.evade;
        StartCoroutine("showTutorial", 0f);
        SoundManager.instance.playSFX(SoundManager.SFX.click, false);
    }
    public void onOptionTuto_counter(){
        playingTutorial = TUTORIAL.counter;
        StartCoroutine("showTutorial", 0f);
        SoundManager.instance.playSFX(SoundManager.SFX.click, false);
    }
    public void onOptionTuto_skill(){
        playingTutorial = TUTORIAL.skill;
        StartCoroutine("showTutorial", 0f);
        SoundManager.instance.playSFX(SoundManager.SFX.click, false);
    }
    public void onOptionTuto_boss(){
        playingTutorial = TUTORIAL.boss;
        StartCoroutine("showTutorial", 0f);
        SoundManager.instance.playSFX(SoundManager.SFX.click, false);
    }

    public void onOptionTuto_close(){
        onPause();
    }

    public void updateOptions(){
        // Labels show the current setting in capitals, for example BGM ON/off while music is on.
        optionBgm.text = player.isBgmOn ? "BGM ON/off" : "BGM on/OFF";
        optionSfx.text = player.isSfxOn ? "SFX ON/off" : "SFX on/OFF";
        optionVib.text = player.isVibrationOn ? "Vib. ON/off" : "Vib. on/OFF";
        optionNoti.text = player.isNotificationOn ? "Noti. ON/off" : "Noti. on/OFF";
    }

    public void showDiaPayPopup(int _dia, float _forGold, float _refPrice, int _forHeart, int _forSlot = 0, int _forHero = 0){
        // Only the first positive of gold, heart, slot, hero sets the popup text. The gold case
        // tells the player that each dia buys 10000 gold.
        payDia_dia = _dia;
        payDia_gold = _forGold;
        payDia_price = _refPrice;
        payDia_heart = _forHeart;
        payDia_slot = _forSlot;
        payDia_hero = _forHero;
        diaPayPopup.SetActive(true);
        diaPayPopup.transform.SetAsLastSibling();
        // Pushes popupDiaPay focus; hideDiaPayPopup or a successful payDia pops it.
        GameManager.instance.takeFocus(GameManager.UI_FOCUS.popupDiaPay);
        if(payDia_gold > 0){
            diaPayPopupTitle.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_bounty_title);
            diaPayPopupText.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_bounty_message_1) + GameManager.instance.numString(payDia_dia) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_bounty_message_2) + GameManager.instance.numString(payDia_dia * 10000) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_bounty_message_3);
        }else if(payDia_heart > 0){
            diaPayPopupTitle.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_heart_title);
            diaPayPopupText.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_bounty_message_1) + GameManager.instance.numString(payDia_dia) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_heart_message_2);
        }else if(payDia_slot > 0){
            diaPayPopupTitle.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_slot_title);
            diaPayPopupText.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_bounty_message_1) + GameManager.instance.numString(payDia_dia) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_slot_message_2);
        }else if(payDia_hero > 0){
            diaPayPopupTitle.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_hero_title);
            diaPayPopupText.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_bounty_message_1) + GameManager.instance.numString(payDia_dia) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_hero_message_2);
        }
        diaPayPopupButton.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_payDia_btnPay) + "\n<size=9>♦ " + GameManager.instance.numString(payDia_dia) + "</size>";
        SoundManager.instance.playSFX(SoundManager.SFX.click, false);
    }

    public void hideDiaPayPopup(){
        // Declining a slot purchase notifies ResultScene; other kinds just play the back sound.
        if(payDia_slot > 0){
            ResultScene.instance.onPayForSlotLater();
        }else{
            SoundManager.instance.playSFX(SoundManager.SFX.back, false);
        }
        diaPayPopup.SetActive(false);
        GameManager.instance.releaseFocus();
    }

    public void payDia(){
        // With too few dia, the pay popup stays open and focused while the notice shows for 2 s
        // and the shop opens.
        if(player.dia < payDia_dia){
            StartCoroutine(showNotEnoughDiaPopup());
            SoundManager.instance.playSFX(SoundManager.SFX.error, false);
        }else{
            // Dia are deducted and saved before the reward is granted.
            player.dia -= payDia_dia;
            player.saveEtc();
            PlayerPrefs.Save();
            
            if(payDia_gold > 0){
                // Each dia converts to 10000 gold, then the reference price is deducted. For
                // example, 3 dia with a price of 25000 gives 30000 − 25000 = 5000 net gold.
                gold += payDia_dia * 10000;
                gold -= payDia_price;
                setPlayerStat();
                PlayerPrefs.Save();
                UpgradeScene.instance.onDiaPaidForGold();
            }else if(payDia_heart > 0){
                player.heart += payDia_heart;
                player.saveEtc();
                PlayerPrefs.Save();
                UpgradeScene.instance.onDiaPaidForHeart();
            }else if(payDia_slot > 0){
                player.artifactSlot += payDia_slot;
                player.unlockedSlotByDia += payDia_slot;
                player.saveCommonStat();
                player.saveEtc();
                PlayerPrefs.Save();
                ResultScene.instance.onDiaPaidForSlot();

            }else if(payDia_hero > 0){
                // The hero is unlocked, then the current hero's stats are reloaded so derived
                // values stay in sync.
                player.isUnlockeds[payDia_hero] = true;
                player.saveCommonStat();
                PlayerPrefs.Save();
                getPlayerStat(player.playerId);
                HeroScene.instance.onDiaPaidForHero();
            }

            diaPayPopup.SetActive(false);
            GameManager.instance.releaseFocus();
        }
    }



    /// <summary>
    /// Every second measures the time since the last heart charge. Example: 5 hearts and 1500 s
    /// elapsed gives timeToFull = 4 × 600 − 1500 = 900, and 1500 / 600 = 2 hearts are added, capped
    /// at 9 − 5 = 4, so hearts become 7.
    /// </summary>
    IEnumerator checkHeartCharge(){
        while(true){
            _heartChargeGap = DateTime.Now - player.lastHeartChargeTime;
            _heartChargeGapSec = _heartChargeGap.TotalSeconds;
            // With 9 or more hearts the first term is 0, so timeToFull clamps to 0; 999 unlimited
            // hearts never charge.
            timeToFull = (long)(Mathf.Max(9 - player.heart,0) * _heartChargeSec - _heartChargeGapSec);
            timeToFull = timeToFull < 0 ? 0 : timeToFull;
            if(_heartChargeGapSec >= _heartChargeSec){
                if(player.heart < 9){
                    player.heart += Mathf.Min((int)(_heartChargeGapSec / _heartChargeSec), Mathf.Max(9 - player.heart,0));
                    player.saveEtc();
                    if(state == STATE.selectHero){
                        HeroScene.instance.updateResource();
                    }else if(state == STATE.upgrade){
                        UpgradeScene.instance.updateResource();
                    }else if(state == STATE.result){
                        ResultScene.instance.updateResource();
                    }
                }
                // The charge time restarts from now once a full interval passes, even when hearts
                // are already full; the 300 s left over in the example restart from zero.
                initLastHeartChargeTime();
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Updates the countdown ten times a second, but only while a scene that shows hearts is
    /// current.
    /// </summary>
    IEnumerator checkHeartTimer(){
        while(true){
            if(state == STATE.selectHero || state == STATE.upgrade || state == STATE.result){
                // Reduces the time-to-full to the part left on the current heart. For example,
                // 1650 becomes 1650 % 600 = 450, which displays as 7:30. The seconds digit comes
                // from timeToFull % 60, which matches _heartTimeLeft % 60 only because 600 is a
                // multiple of 60.
                long _heartTimeLeft = timeToFull % (long)_heartChargeSec;
                // 450 gives "7:" + "" + "30" = "7:30"; 425 gives "7:05", padded because 5 is below
                // 10.
                _strTimeToFull = (_heartTimeLeft / 60).ToString() + ":" + (_heartTimeLeft % 60 < 10 ? "0" : string.Empty) + (timeToFull % 60).ToString();
                if(state == STATE.selectHero){
                    HeroScene.instance.updateResourceTimer(_strTimeToFull);
                }else if(state == STATE.upgrade){
                    UpgradeScene.instance.updateResourceTimer(_strTimeToFull);
                }else if(state == STATE.result){
                    ResultScene.instance.updateResourceTimer(_strTimeToFull);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator checkAdCharge(){
        while(true){
            _adChargeGap = DateTime.Now - player.lastAdChargeTime;
            adChargeGapSec = _adChargeGap.TotalSeconds;
            // Until the first video ad is watched, the gap reports 999 seconds in place of the
            // real time.
            if(!player.isVideoAdFirstWatched) adChargeGapSec = 999;

            yield return new WaitForSeconds(1f);
        }
    }

    IEnumerator checkDiaCharge(){
        while(true){
            _diaChargeGap = DateTime.Now - player.lastDiaChargeTime;
            diaChargeGapSec = _diaChargeGap.TotalSeconds;

            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Each of these resets stamps the current time and saves it with saveEtc, but doesn't flush
    /// PlayerPrefs itself.
    /// </summary>
    public void initLastHeartChargeTime(){
        player.lastHeartChargeTime = DateTime.Now;
        player.saveEtc();
    }

    public void initLastAdChargeTime(){
        player.lastAdChargeTime = DateTime.Now;
        player.saveEtc();
    }

    public void initLastDiaChargeTime(){
        player.lastDiaChargeTime = DateTime.Now;
        player.saveEtc();
    }

    IEnumerator showNotEnoughDiaPopup(){
        notEnoughDiaPopup.SetActive(true);
        notEnoughDiaPopup.transform.SetAsLastSibling();
        yield return new WaitForSeconds(2f);
        notEnoughDiaPopup.SetActive(false);
        // The shop opens on its own after the 2 s notice so the player can buy dia.
        showShopPopup();
    }

    public void showShopPopup(){
        shopPopup.SetActive(true);
        shopPopup.transform.SetAsLastSibling();
        shopPopupContent.localPosition = shopPopupContentOffset;
        // Pushes popupShop focus; hideShopPopup pops it.
        takeFocus(UI_FOCUS.popupShop);
        SoundManager.instance.playSFX(SoundManager.SFX.click, false);
    }

    public void hideShopPopup(){
        shopPopup.SetActive(false);
        releaseFocus();
        SoundManager.instance.playSFX(SoundManager.SFX.back, false);
        // Upgrade costs and affordability are redrawn since gold or dia may have changed while
        // shopping.
        if(state == STATE.upgrade){
            upgradeScene.updateUpgrade();
        }
    }

    public void onShopBuyDia(int _item){
        // Buying is allowed only once billing has been requested and the network is up; otherwise
        // only the error sound plays.
        if(NpManager.instance.isBillingRequested && NPBinding.NetworkConnectivity.IsConnected){
            SoundManager.instance.playSFX(SoundManager.SFX.cursor, false);
            // The purchase completes asynchronously; buyDia is the step that credits dia by
            // product id.
            NpManager.instance.purchaseIAP(shopItems_id[_item]);
        }else{
            SoundManager.instance.playSFX(SoundManager.SFX.error, false);
        }
    }

    public void buyDia(string _productId){
        int index = 0;
        // Finds the row of the bought product id, whose column 0 holds the dia to credit.
        for(int i = 0; i < shopItems_id.Length; i++){
            if(shopItems_id[i] == _productId){
                index = i;
                break;
            }
        }
        player.dia += shopItems_dia[index,0];
        player.saveEtc();
        PlayerPrefs.Save();

        if(state == STATE.selectHero){
            HeroScene.instance.updateResource();
        }else if(state == STATE.upgrade){
            UpgradeScene.instance.updateResource();
        }else if(state == STATE.result){
            ResultScene.instance.updateResource();
        }

        // Any completed dia purchase sets this flag and reports the amount to InduceManager.
        Player.instance.isPassedInduce_3 = true;
        player.saveEtc();
        PlayerPrefs.Save();

        SoundManager.instance.playSFX(SoundManager.SFX.start, false);
        InduceManager.instance.inducePurchased(shopItems_dia[index,0]);
    }

    public void onShopBuyBounty(int _item){
        // Needs enough dia and an unlocked current hero, since the gold goes into that hero's save
        // slot through setPlayerStat.
        if(player.dia >= shopItems_bounty[_item,1] && player.isUnlockeds[player.playerId]){
            gold += shopItems_bounty[_item,0];
            player.dia -= shopItems_bounty[_item,1];
            setPlayerStat();
            player.saveEtc();
            PlayerPrefs.Save();

            if(state == STATE.selectHero){
                HeroScene.instance.updateResource();
                HeroScene.instance.updateDetail();
            }else if(state == STATE.upgrade){
                UpgradeScene.instance.updateResource();
                UpgradeScene.instance.updateDetail();
            }else if(state == STATE.result){
                ResultScene.instance.updateResource();
            }
            showMessagePopup(numString(shopItems_bounty[_item,0]) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_bountyGet));
            SoundManager.instance.playSFX(SoundManager.SFX.click, false);
        }else{
            SoundManager.instance.playSFX(SoundManager.SFX.error, false);
        }
    }

    public void onShopBuyHeart(int _item){
        // Once unlimited hearts are bought, every heart purchase is refused.
        if(player.dia >= shopItems_heart[_item,1] && !player.isPurchasedUnlimitedHearts){
            if(_item == 2){
                player.heart = 999;
                player.isPurchasedUnlimitedHearts = true;
            }else{
                player.heart += shopItems_heart[_item,0];
            }
            player.dia -= shopItems_heart[_item,1];
            player.saveEtc();
            PlayerPrefs.Save();

            if(state == STATE.selectHero){
                HeroScene.instance.updateResource();
            }else if(state == STATE.upgrade){
                UpgradeScene.instance.updateResource();
            }else if(state == STATE.result){
                ResultScene.instance.updateResource();
            }
            if(_item == 2){
                showMessagePopup(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shop_unlimited) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_heartsGet));
            }else{
                showMessagePopup(numString(shopItems_heart[_item,0]) + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_heartsGet));
            }
            SoundManager.instance.playSFX(SoundManager.SFX.click, false);
        }else{
            SoundManager.instance.playSFX(SoundManager.SFX.error, false);
        }
    }
}
