/*
 * Drives the hero selection screen: it builds 16 list buttons, tracks the highlighted hero in
 * cursorId, and redraws the detail text, thumbnail, resource counters and buttons from Player and
 * GameManager whenever the cursor or the save data changes. Clicks reach it from ListItem.onItem
 * and the scene buttons, and keyboard input is read in Update. Every handler acts only while
 * GameManager is in the selectHero state. init is the entry point for each visit. It fetches the
 * managers lazily because it can run before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroScene : MonoBehaviour
{
	public static HeroScene instance;

	GameManager GM;
	SoundManager SM;
	Player player;

	public Animator btnSelect;
	public Animator btnArtifact;
	public GameObject btnUnlock;
	[HideInInspector] public Animation anim;

	public Transform items;
	public Text detail;
	[SerializeField] Text resource_dia;
	[SerializeField] Text resource_heart;
	[SerializeField] Text resource_timer;
	Text txtBtnArtifact;
	Text txtBtnArtifact_sub;
	public RawImage thumnail;
	int cursorId;

	public GameObject btnItemPrefab;
	Button[] btnItems;

	Vector3 rowPosition;
	Text rowLabel;

	Vector3 itemsOffset;
	Rect thumbnailOffset;

	bool isPressed_item;
	bool isPressed_select;
	bool isPressed_artifact;
	bool isPressed_back;
	bool isPressed_select_cheat;

	float scrollTimer;
	float scrollDelayFirst = 0.4f;
	float scrollDelayAfter = 0.125f;
	int scrollCount;
	int numOfItemShown = 5;
	int cursorPosition;
	Vector3 itemsPosition;

	Color thumbnailColor = new Color(1, 1, 1, 1f);

	void Awake ()
	{
		// Exposed as a static singleton so other code can reach this screen.
		instance = this;

		anim = GetComponent<Animation>();

		thumbnailOffset = thumnail.uvRect;

		rowPosition = new Vector3(-140, 0, 0);

		// The array size sets the hero count that every per-hero loop, Player array index and
		// text-key offset below relies on.
		btnItems = new Button[16];
		// Height 1110 covers all 16 rows: the last row sits at -45 - 15*70 = -1095.
		items.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 1060+50);

		for (int i=0; i<btnItems.Length; i++){
			btnItems[i] = Instantiate(btnItemPrefab).GetComponent<Button>();
			btnItems[i].transform.SetParent(items);
			// Rows are spaced 70 units apart from y = -45 down, for example row 2 at -185.
			rowPosition.y = -45 - i*70;
			btnItems[i].transform.localPosition = rowPosition;
			btnItems[i].name = "btnItem_" + i;

			// Each row gets its index and a back-reference so that ListItem.onClick routes to
			// onItem with the right hero id.
			btnItems[i].GetComponent<ListItem>().index = i;
			btnItems[i].GetComponent<ListItem>().heroScene = this;
		}

		txtBtnArtifact = btnArtifact.transform.FindChild("Text").GetComponent<Text>();
		txtBtnArtifact_sub = btnArtifact.transform.FindChild("Text_sub").GetComponent<Text>();
	}

	void Start ()
	{
		setup();

		// Starts on hero 0 with the list scrolled to itemsOffset, which setup has just set to
		// zero.
		cursorId = 0;
		cursorPosition = 0;
		itemsPosition = itemsOffset;
		items.localPosition = itemsPosition;
	}

	void setup ()
	{
		GM = GameManager.instance;
		SM = SoundManager.instance;
		player = Player.instance;

		itemsOffset = new Vector3(0, 0, 0);
	}

	public void init ()
	{
		// init may be called before Start has run setup, so GM is fetched here if still null.
		if(GM == null)
			setup();

		updateItemNames();
		updateResource();

		// getPlayerStat runs before the update calls so that they read the state it leaves for the
		// current cursor.
		GM.getPlayerStat(cursorId);
		updateBtnSelect();
		updateDetail();
		updateBtnArtifact();
	}

	void OnEnable ()
	{
		// Unity calls OnEnable before Start, so on first enable player may still be null.
		// updateThumbnail then only moves the UV rect.
		updateThumbnail();
	}

	void Update ()
	{
		if(GM.state != GameManager.STATE.selectHero)
			return;

		checkInput();

		// Escape closes whatever currently has focus. On the scene itself it goes back to the
		// title, and popups are closed individually. Other focus values ignore the key.
		if (isPressed_back){
			if(GM.getFocusedUI() == GameManager.UI_FOCUS.scenes)
				onBack();
			else if(GM.getFocusedUI() == GameManager.UI_FOCUS.popupShop)
				GM.hideShopPopup(); 
			else if(GM.getFocusedUI() == GameManager.UI_FOCUS.popupDiaPay)
				GM.hideDiaPayPopup(); 
			else if(GM.getFocusedUI() == GameManager.UI_FOCUS.popupPost_auto)
				FacebookManager.instance.onPostOrNot(0);
		}
	}

	public void onReset ()
	{
		// Reinitialises and saves every hero's stats, then PlayerPrefs.Save writes them out before
		// the screen is redrawn at hero 0.
		player.initPlayerStats();
		player.savePlayerStatAll(true);
		player.saveCommonStat();
		player.saveEtc();
		PlayerPrefs.Save();

		cursorId = 0;
		GM.getPlayerStat(cursorId);
		updateResource();
		updateItems();
		updateItemNames();
		updateDetail();
		updateBtnSelect();
		updateBtnArtifact();
	}

	public void updateResource ()
	{
		resource_dia.text = "♦ " + GM.numString(player.dia);

		if(player.isPurchasedUnlimitedHearts)
			resource_heart.text = "♥ " + LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shop_unlimited);
		else
			resource_heart.text = "♥ " + GM.numString(player.heart) + "/9";
	}

	public void updateResourceTimer (string _timer)
	{
		resource_timer.text = _timer;
	}

	public void onItem (int _index)
	{
		if(GM.state != GameManager.STATE.selectHero)
			return;
		
		cursorId = _index;
		// Moving the cursor also changes player.playerId, not only the selection shown.
		player.playerId = cursorId;
		GM.getPlayerStat(cursorId);

		updateDetail();
		updateBtnSelect();
		SM.playSFX(SoundManager.SFX.cursor);
	}

	public void onSelect ()
	{
		if(GM.state != GameManager.STATE.selectHero)
			return;

		// Only unlocked heroes lead to the upgrade screen. A locked one just plays the error
		// sound.
		if(player.isUnlockeds[cursorId])
		{
			btnSelect.SetTrigger("Pressed");
			player.playerId = cursorId;
			GM.setState(GameManager.STATE.upgrade);
			SM.playSFX(SoundManager.SFX.start);
		}		
		else
			SM.playSFX(SoundManager.SFX.error);
	}

	public void onArtifact()
	{
		if(GM.state != GameManager.STATE.selectHero)
			return;

		GM.setState(GameManager.STATE.artifact);
		SM.playSFX(SoundManager.SFX.click);
	}

	public void onBack ()
	{
		if(GM.state != GameManager.STATE.selectHero)
			return;

		GM.setState(GameManager.STATE.title);
		SM.playSFX(SoundManager.SFX.back);
	}

	public void onUnlock ()
	{
		int _dia;
		// The price is 35 when the hero's unlock stage is exactly 999999 and 70 otherwise. Since
		// btnUnlock appears only for values of at least 999999, values above it cost 70.
		_dia = player.unlockStages[cursorId] == 999999? 35:70;

		GM.showDiaPayPopup(_dia, 0, 0, 0, 0, cursorId);
		SM.playSFX(SoundManager.SFX.error);
	}

	public void onDiaPaidForHero ()
	{
		GM.getPlayerStat(cursorId);
		updateResource();
		updateItems();
		updateItemNames();
		updateDetail();
		updateBtnSelect();
		SM.playSFX(SoundManager.SFX.start);
	}

	void checkInput ()
	{
		// Flags are cleared first so each reflects only this frame. GetKeyDown is true only on the
		// frame the key goes down.
		clearInput();

		if (Input.GetKeyDown(KeyCode.Escape))
			isPressed_back = true;

		if (Input.GetKeyDown(KeyCode.W))
			isPressed_select_cheat = true;
	}

	void clearInput ()
	{
		isPressed_item = false;
		isPressed_select = false;
		isPressed_artifact = false;
		isPressed_back = false;
		isPressed_select_cheat = false;
	}

	void updateBtnSelect ()
	{
		btnSelect.gameObject.SetActive( player.isUnlockeds[cursorId] );
		Debug.Log(cursorId+":"+player.isUnlockeds[cursorId]+", "+player.unlockStages[cursorId]);

		// The unlock button shows only for a locked hero whose unlock stage is at least 999999.
		// Any other locked hero has neither button.
		btnUnlock.SetActive(!player.isUnlockeds[cursorId] && player.unlockStages[cursorId] >= 999999);
	}

	void updateBtnArtifact ()
	{
		txtBtnArtifact.text = LanguageManager.instance.getText(LanguageManager.TEXTKEY.heroScene_button_artifact);

		// Shows filled slots over the total, for example "2 / " followed by Player.artifactCount.
		txtBtnArtifact_sub.text = getArtifactCount().ToString() + " / " + Player.artifactCount.ToString();
	}

	public void updateDetail ()
	{
		// Str is a shared static builder, so it must be cleared before composing and read once
		// with Str.get at the end.
		Str.clear();
		// Hero names are consecutive text keys starting at className_newbie, offset by hero id.
		Str.add(LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.className_newbie + cursorId)));
		Str.add("\n" + LanguageManager.instance.getText(LanguageManager.TEXTKEY.hero_detail_skill));
		// Skill names follow the SKILL order, so the skill enum value is added to
		// skillName_heal.
		Str.add(LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.skillName_heal + (int)player.skill_1)));
		// A second skill is appended after " / " only when it is set.
		if(player.skill_2 == Player.SKILL.none)
			{}
		else
			Str.add(" / " + LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.skillName_heal + (int)player.skill_2)));

		if(player.isUnlockeds[cursorId])
		{
			Str.add(LanguageManager.instance.getText(LanguageManager.TEXTKEY.hero_detail_level)+player.level.ToString());
			// The displayed stage is capped at 120: a lastStage of 130 shows 120.
			Str.add(LanguageManager.instance.getText(LanguageManager.TEXTKEY.hero_detail_stage)+Mathf.Min(GM.lastStage, 120).ToString());		
			Str.add("\n\n " + LanguageManager.instance.getText(LanguageManager.TEXTKEY.upgradeScene_item_damage) + " : " + GM.numString(player.damage));
			Str.add("\n " + LanguageManager.instance.getText(LanguageManager.TEXTKEY.upgradeScene_item_health) + " : " + GM.numString(player.hpMax));
			// Multiplying by 10, truncating and dividing keeps one decimal without rounding: 12.37
			// becomes 123.7, then 123, then 12.3.
			Str.add("\n " + LanguageManager.instance.getText(LanguageManager.TEXTKEY.upgradeScene_item_critical) + " : " + ((int)(player.criRate*10f)/10f));
			Str.add("\n " + LanguageManager.instance.getText(LanguageManager.TEXTKEY.upgradeScene_item_regen) + " : " + ((int)(player.regen*10f)/10f));
			Str.add("\n " + LanguageManager.instance.getText(LanguageManager.TEXTKEY.upgrade_detail_gold_own) + " : " + GM.numString(GM.gold));
		}
		else if(player.unlockStages[cursorId] >= 999999)
		{
			Str.add(LanguageManager.instance.getText(LanguageManager.TEXTKEY.heroScene_lockedHero));
		}
		else
		{
			// parents holds one or two prerequisite hero ids. Either way the stage printed is the
			// unlock stage of the first parent, and each parent's class name is listed below.
			if(player.parents[cursorId][1] == Player.JOB.none){
				Str.add(LanguageManager.instance.getText(LanguageManager.TEXTKEY.hero_detail_locked_0) + player.unlockStages[(int)player.parents[cursorId][0]] + LanguageManager.instance.getText(LanguageManager.TEXTKEY.hero_detail_locked_1));
				Str.add("\n     " + LanguageManager.instance.getText((LanguageManager.TEXTKEY)(((int)LanguageManager.TEXTKEY.className_newbie)+(int)player.parents[cursorId][0])));
			}
			else{
				Str.add(LanguageManager.instance.getText(LanguageManager.TEXTKEY.hero_detail_locked_0) + player.unlockStages[(int)player.parents[cursorId][0]] + LanguageManager.instance.getText(LanguageManager.TEXTKEY.hero_detail_locked_1));
				Str.add("\n     " + LanguageManager.instance.getText((LanguageManager.TEXTKEY)(((int)LanguageManager.TEXTKEY.className_newbie)+(int)player.parents[cursorId][0])));
				Str.add("\n     " + LanguageManager.instance.getText((LanguageManager.TEXTKEY)(((int)LanguageManager.TEXTKEY.className_newbie)+(int)player.parents[cursorId][1])));
			}
			Str.add(LanguageManager.instance.getText(LanguageManager.TEXTKEY.hero_detail_locked_2));
		}

		detail.text = Str.get();

		// The thumbnail is refreshed here because it depends on both cursorId and the unlock
		// state.
		updateThumbnail();
	}

	void updateThumbnail ()
	{
		// Thumbnails are stacked top to bottom in one texture. With a height of 0.0625, hero 2
		// gets y = 1 - 3*0.0625 = 0.8125. The height comes from the rect captured in Awake.
		thumbnailOffset.y = 1 - (cursorId+1) * thumbnailOffset.height;
		thumnail.uvRect = thumbnailOffset;

		if(player == null)
			return;
		if(player.isUnlockeds == null)
			return;

		// Locked heroes are drawn at one-third opacity.
		if(player.isUnlockeds[cursorId])
			{thumbnailColor.a = 1;}				
		else
			{thumbnailColor.a = 0.33f;}				

		thumnail.color = thumbnailColor;
	}

	void updateItemNames ()
	{
		for (int i=0; i<btnItems.Length; i++){
			rowLabel = btnItems[i].GetComponentInChildren<Text>();

			// An unlocked hero whose four stat levels sum to exactly 4 (for example 1+1+1+1) and
			// whose gold is 0 gets a "! " prefix on its name.
			if(player.saveStats[i].lv_damage  + 
					player.saveStats[i].lv_hp + 
					player.saveStats[i].lv_critical + 
					player.saveStats[i].lv_regen == 4 && 
					player.saveStats[i].gold == 0 && 
					player.isUnlockeds[i])
			{
				rowLabel.text = "! " + LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.className_newbie+i));
			}
			else
				rowLabel.text = LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.className_newbie+i));
		}		
	}

	public void updateItems ()
	{
		for (int i=0; i<btnItems.Length; i++){
			// Plays the button animator state directly to show unlocked rows as Highlighted and
			// locked ones as Disabled, whatever the Button's own state is.
			if(player.isUnlockeds[i])
				{btnItems[i].animator.Play("Highlighted");}				
			else
				{btnItems[i].animator.Play("Disabled");}				
		}		
	}

	int getArtifactCount ()
	{
		int _count = 0;
		// Only the first artifactSlot entries are counted, and empty (none) slots are skipped.
		for(int i=0; i<player.artifactSlot; i++){
			if(player.artifacts[i] != Player.ARTIFACT.none)
				_count += 1;
		}
		return _count;
	}
}
