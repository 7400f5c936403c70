/*
 * Builds the result screen and first writes the run's progress: new boss clears, hero unlocks and
 * free slot unlocks are all saved before any reward is offered. rewardCount then drives a loop.
 * nextReward offers three artifacts, and onSelect either upgrades a held copy, fills an empty
 * slot, or leads to a paid slot or to dropping a slot. Each of these paths ends in showArtifact,
 * which saves, counts the reward down and calls nextReward again. Continue works only once no
 * reward is left.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result screen after a run: header and bounty, boss clears, hero unlocks, free artifact slots and
/// one artifact reward per new boss clear. Continue leads to the upgrade screen.
/// </summary>
public class ResultScene : MonoBehaviour
{
	public static ResultScene instance;

	GameManager GM;
	SoundManager SM;
	Player player;

	[HideInInspector] public Animation anim;

	public Text txtTitle;
	public Text txtBounty;
	public Text txtClears;
	public GameObject goHeroUnlocked;
	public Text txtHeroUnlocked;
	public GameObject goSlotUnlocked;
	public Text txtSlotInfo;
	[SerializeField] Text resource_dia;
	[SerializeField] Text resource_heart;
	[SerializeField] Text resource_timer;

	// artifact reward
	public GameObject goSelect;
	public Text[] txtSelects;
	public GameObject goNotEnoughSlots;
	public GameObject goDrop;
	public Text[] txtDrops;
	public GameObject goArtifactUnlocked;
	public GameObject goArtifactUpgraded;
	public Text txtArtifact;
	public GameObject btnContinue;

	/// <summary>
	/// Rewards still to hand out; while this is above zero the continue button stays hidden and
	/// onContinue does nothing.
	/// </summary>
	int rewardCount;
	/// <summary>
	/// The three artifacts on offer, all different; chosen keeps the picked one until place or an
	/// upgrade uses it.
	/// </summary>
	Player.ARTIFACT[] offers = new Player.ARTIFACT[3];
	Player.ARTIFACT chosen;
	/// <summary>
	/// Guards onSelect, so a second tap before the next offer cannot grant the same reward twice.
	/// </summary>
	bool isChoosing;

	void Awake ()
	{
		instance = this;
		anim = GetComponent<Animation>();
	}

	void Start ()
	{
		setup();
	}

	void setup ()
	{
		GM = GameManager.instance;
		SM = SoundManager.instance;
		player = Player.instance;
	}

	public void init ()
	{
		// init can run before Start has fetched the references, so they are fetched here if
		// needed.
		if(GM == null)
			setup();

		hideRewardPopups();
		goSlotUnlocked.SetActive(false);
		updateResource();

		// A run that ended alive came through the epilogue and the credits.
		txtTitle.text = getText(player.state == Player.STATE.dead ? LanguageManager.TEXTKEY.result_died : LanguageManager.TEXTKEY.result_victory);
		txtBounty.text = GM.numString(GM.bounty) + getText(LanguageManager.TEXTKEY.result_gold);

		// Each 10-stage block passed for the first time is a boss clear and earns one reward.
		rewardCount = 0;
		Str.clear();
		for(int j = 0; j < player.stageClears.Length; j++){
			// Block j ends at stage (j+1)*10 and counts once lastStage is past it: lastStage 25
			// clears blocks 0 and 1 (10 and 20) but not block 2 (30).
			if(!player.stageClears[j] && GM.lastStage > (j+1)*10){
				player.stageClears[j] = true;
				rewardCount++;
				Str.add(getText(LanguageManager.TEXTKEY.resultScene_popup_clear_0), ((j+1)*10).ToString(), getText(LanguageManager.TEXTKEY.resultScene_popup_clear_1), "\n");
			}
		}
		txtClears.text = Str.get();
		GM.setPlayerStat();

		// Heroes whose first parent is this hero unlock once the run passed its unlock stage.
		Str.clear();
		for(int h = 0; h < player.isUnlockeds.Length; h++){
			// The stage test uses the current hero's unlockStages entry, so every hero unlocked by
			// this hero shares one threshold.
			if(!player.isUnlockeds[h] && (int)player.parents[h][0] == player.playerId && GM.lastStage > player.unlockStages[player.playerId]){
				player.isUnlockeds[h] = true;
				// The separator is added only after the first name; name keys must follow hero
				// order, starting at className_newbie.
				Str.add(Str.get().Length > 0 ? ", " : string.Empty, getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.className_newbie + h)));
			}
		}
		goHeroUnlocked.SetActive(Str.get().Length > 0);
		txtHeroUnlocked.text = Str.get();

		// Free slots open by the bosses cleared by all heroes, up to the limit.
		int _cleared = 0;
		for(int i = 0; i < player.saveStats.Length; i++){
			for(int j = 0; j < player.saveStats[i].stageClears.Length; j++){
				if(player.saveStats[i].stageClears[j]) _cleared++;
			}
		}
		// rewardBosses[k] is the clear total needed for the k-th free slot, and slots bought with
		// gems are left out of k. With artifactSlot 3 and unlockedSlotByDia 1, k is 2. The loop
		// can open several slots in one run.
		while(player.artifactSlot - player.unlockedSlotByDia < Player.artifactSlotLimit && _cleared >= GM.rewardBosses[player.artifactSlot - player.unlockedSlotByDia]){
			player.artifactSlot++;
			goSlotUnlocked.SetActive(true);
		}
		int _free = player.artifactSlot - player.unlockedSlotByDia;
		// When rewardBosses[_free] is 5 and _cleared is 3, the text shows 2 followed by the
		// remaining-clears text.
		if(_free >= Player.artifactSlotLimit){
			txtSlotInfo.text = getText(LanguageManager.TEXTKEY.resultScene_popup_slotUnlocked_0);
		}else if(GM.rewardBosses[_free] - _cleared == 1){
			txtSlotInfo.text = getText(LanguageManager.TEXTKEY.resultScene_popup_slotUnlocked_1);
		}else{
			txtSlotInfo.text = (GM.rewardBosses[_free] - _cleared).ToString() + getText(LanguageManager.TEXTKEY.resultScene_popup_slotUnlocked_2);
		}
		save();

		nextReward();
	}

	void Update ()
	{
		// Escape continues from the screen itself, or closes whichever popup has the focus.
		if(GM.state != GameManager.STATE.result)
			return;

		if(Input.GetKeyDown(KeyCode.Escape)){
			if(GM.getFocusedUI() == GameManager.UI_FOCUS.scenes)
				onContinue();
			else if(GM.getFocusedUI() == GameManager.UI_FOCUS.popupShop)
				GM.hideShopPopup();
			else if(GM.getFocusedUI() == GameManager.UI_FOCUS.popupDiaPay)
				GM.hideDiaPayPopup();
			else if(GM.getFocusedUI() == GameManager.UI_FOCUS.popupPost_auto)
				FacebookManager.instance.onPostOrNot(0);
		}
	}

	/// <summary>
	/// Offers three different random artifacts for the next pending reward, or shows continue.
	/// </summary>
	void nextReward ()
	{
		btnContinue.SetActive(rewardCount == 0);
		if(rewardCount == 0)
			return;

		for(int i = 0; i < offers.Length; i++){
			do{
				// Random.Range with ints excludes its upper bound. The draw repeats while the
				// value is already among the earlier offers, so the loop needs at least three
				// artifact kinds in order to end.
				offers[i] = (Player.ARTIFACT)Random.Range(0, Player.artifactCount);
			}while(System.Array.IndexOf(offers, offers[i], 0, i) >= 0);
			txtSelects[i].text = getArtifactName(offers[i]);
		}
		goSelect.SetActive(true);
		isChoosing = true;
	}

	public void onSelect (int _index)
	{
		if(!isChoosing || GM.state != GameManager.STATE.result)
			return;

		isChoosing = false;
		chosen = offers[_index];
		hideRewardPopups();
		SM.playSFX(SoundManager.SFX.click);

		// An artifact that is already held gains one level, up to 10, and does not take a second
		// slot.
		for(int i = 0; i < player.artifactSlot; i++){
			if(player.artifacts[i] == chosen){
				player.artifactLevels[i] = Mathf.Min(player.artifactLevels[i] + 1, 10);
				showArtifact(goArtifactUpgraded, i);
				return;
			}
		}
		for(int i = 0; i < player.artifactSlot; i++){
			if(player.artifacts[i] == Player.ARTIFACT.none){
				place(i);
				return;
			}
		}

		goNotEnoughSlots.SetActive(true);
		// With every slot full, the next gem-priced slot is offered while prices remain and the
		// slot maximum allows it; otherwise the player must drop a slot.
		if(player.unlockedSlotByDia < GM.slotUnlockDiaPrices.Length && player.artifactSlot < Player.artifactSlotMax)
			GM.showDiaPayPopup(GM.slotUnlockDiaPrices[player.unlockedSlotByDia], 0, 0, 0, 1, 0);
		else
			onPayForSlotLater();
	}

	public void onDiaPaidForSlot ()
	{
		goNotEnoughSlots.SetActive(false);
		updateResource();
		place(player.artifactSlot - 1);
	}

	public void onPayForSlotLater ()
	{
		goNotEnoughSlots.SetActive(false);
		for(int i = 0; i < txtDrops.Length; i++){
			// Labels past the unlocked slots are blanked, and onDrop ignores taps on them.
			txtDrops[i].text = i < player.artifactSlot ? getArtifactName(player.artifacts[i]) + " lv." + player.artifactLevels[i] : string.Empty;
		}
		goDrop.SetActive(true);
	}

	public void onDrop (int _slot)
	{
		if(!goDrop.activeSelf || _slot >= player.artifactSlot)
			return;

		goDrop.SetActive(false);
		SM.playSFX(SoundManager.SFX.back);
		place(_slot);
	}

	public void onContinue ()
	{
		if(GM.state != GameManager.STATE.result || rewardCount > 0)
			return;

		GM.setState(GameManager.STATE.upgrade, 0f);
		SM.playSFX(SoundManager.SFX.start);
	}

	void place (int _slot)
	{
		// The slot is overwritten, and the new artifact starts at level 1.
		player.artifacts[_slot] = chosen;
		player.artifactLevels[_slot] = 1;
		showArtifact(goArtifactUnlocked, _slot);
	}

	void showArtifact (GameObject _popup, int _slot)
	{
		_popup.SetActive(true);
		txtArtifact.text = getArtifactName(player.artifacts[_slot]) + " lv." + player.artifactLevels[_slot];
		save();
		// The next offer opens right away, while the result popup stays visible.
		rewardCount--;
		nextReward();
	}

	void save ()
	{
		player.saveCommonStat();
		PlayerPrefs.Save();
	}

	void hideRewardPopups ()
	{
		goSelect.SetActive(false);
		goNotEnoughSlots.SetActive(false);
		goDrop.SetActive(false);
		goArtifactUnlocked.SetActive(false);
		goArtifactUpgraded.SetActive(false);
		txtArtifact.text = string.Empty;
	}

	public void updateResource ()
	{
		resource_dia.text = "♦ " + GM.numString(player.dia);
		if(player.isPurchasedUnlimitedHearts)
			resource_heart.text = "♥ " + getText(LanguageManager.TEXTKEY.popup_shop_unlimited);
		else
			resource_heart.text = "♥ " + GM.numString(player.heart) + "/9";
	}

	public void updateResourceTimer (string _timer)
	{
		resource_timer.text = _timer;
	}

	string getArtifactName (Player.ARTIFACT _artifact)
	{
		// Artifact name keys must follow ARTIFACT order, starting at artifact_apostlesSword.
		return getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.artifact_apostlesSword + (int)_artifact));
	}

	string getText (LanguageManager.TEXTKEY _key)
	{
		return LanguageManager.instance.getText(_key);
	}
}
