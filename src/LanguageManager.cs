/*
 * Holds the game's localized strings and applies the chosen language to the UI once, at startup.
 * Awake settles the language first, detecting it from the device when the inspector value is none.
 * It then walks every Text under the Canvas and gameManager objects to swap in that language's
 * font and rescale size, line spacing and position. Last, it calls initUiText to fill the
 * serialized labels. Every lookup goes through getText, which indexes a per-language string array
 * by the TEXTKEY ordinal, so the two enums, the fonts array and the texts array must keep one
 * shared order.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

/// <summary>
/// A scene component reached by other code through the static instance. Until Awake has run,
/// instance is null and language may still be none, and getText would then index past the end of
/// texts. Awake assumes objects named Canvas and gameManager already exist in the scene.
/// </summary>
public class LanguageManager : MonoBehaviour
{
	/// <summary>
	/// Each member's numeric value is used directly as an index into fonts and texts, so the
	/// members must keep the order and count of those arrays, from English at 0 to Japanese at 11.
	/// </summary>
	public enum LANGUAGE
	{
		English,		// 0
		Korean,			// 1
		Russian,        // 2
		Portuguese,     // 3
		Taiwanese,      // 4
		German,         // 5
		Thai,           // 6
		Spanish,        // 7
		French,         // 8
		Polish,         // 9
		Arabic,         // 10
		Japanese,       // 11
		/// <summary>
		/// none is 12 and has no font or string table. It marks an unset language, both as the
		/// inspector value and as getText's default argument, and each of those places swaps it for
		/// a real language before indexing.
		/// </summary>
		none,
	}

	/// <summary>
	/// A key's ordinal is its index into every language's strings array, so position, not name,
	/// picks the string. Inserting or removing a member shifts every later key, and each language
	/// array needs a matching entry at the same position. The banner comments only group keys for
	/// reading.
	/// </summary>
	public enum TEXTKEY
	{
		//==============================================================================
		// intro scene
		//==============================================================================

		intro_script_0,
		intro_script_1,
		intro_script_2,
		intro_script_3,

		//==============================================================================
		// skill name
		//==============================================================================

		skillName_heal,
		skillName_healingAura,
		skillName_powerShot,
		skillName_lightning,
		skillName_bleeding,
		skillName_poison,
		skillName_reflection,
		skillName_stun,
		skillName_blocking,
		skillName_shield,
		skillName_protection,
		skillName_chains,

		//==============================================================================
		// hero detail
		//==============================================================================

		hero_detail_skill,
		hero_detail_level,
		hero_detail_stage,
		hero_detail_locked_0,
		hero_detail_locked_1,
		hero_detail_locked_2,

		//==============================================================================
		// upgrade detail
		//==============================================================================

		upgrade_detail_damage,
		upgrade_detail_hp,
		upgrade_detail_critical,
		upgrade_detail_regen,
		upgrade_detail_gold_need,
		upgrade_detail_gold_own,

		//==============================================================================
		// result
		//==============================================================================

		result_victory,
		result_died,
		result_gold,

		//==============================================================================
		// epilogue
		//==============================================================================

		epilogue_script_newbie,
		epilogue_script_fighter,
		epilogue_script_warrior,
		epilogue_script_barbarian,
		epilogue_script_monk,
		epilogue_script_marshallArtist,
		epilogue_script_sorcerer,
		epilogue_script_priest,
		epilogue_script_darkMage,
		epilogue_script_elementalMaster,
		epilogue_script_archmage,
		epilogue_script_archer,
		epilogue_script_hunter,
		epilogue_script_ranger,
		epilogue_script_sniper,
		epilogue_script_assassin,

		//==============================================================================
		// battle fx
		//==============================================================================

		fx_blocked,

		//==============================================================================
		// char class name
		//==============================================================================

		className_newbie,
		className_fighter,
		className_warrior,
		className_barbarian,
		className_monk,
		className_marshallArtist,
		className_sorcerer,
		className_priest,
		className_darkMage,
		className_elementalMaster,
		className_archmage,
		className_archer,
		className_hunter,
		className_ranger,
		className_sniper,
		className_assassin,

		//==============================================================================
		// artifact
		//==============================================================================

		artifact_apostlesSword,
		artifact_apostlesGuntlet,
		artifact_apostlesArmor,
		artifact_apostlesHelm,
		artifact_apostlesBoots,
		artifact_wizardsSword,
		artifact_wizardsGuntlet,
		artifact_wizardsArmor,
		artifact_wizardsHelm,
		artifact_wizardsBoots,
		artifact_giantsHeart,
		artifact_amuletOfRecovery,
		artifact_amuleteOfAura,
		artifact_steelBreaker,
		artifact_bagOfGreed,
		artifact_chestOfGreed,
		artifact_chimaerasTooth,
		artifact_chimaerasHorn,
		artifact_chimaerasClaw,
		artifact_dragonsTooth,
		artifact_dragonsHorn,
		artifact_dragonsClaw,
		artifact_ringOfHoly,
		artifact_ringOfBlade,
		artifact_ringOfTime,
		artifact_mysteryClock,
		/// <summary>
		/// The detail keys follow the same order as the artifact name keys above them, and lookup
		/// depends only on that position.
		/// </summary>
		artifact_detail_apostlesSword,
		artifact_detail_apostlesGuntlet,
		artifact_detail_apostlesArmor,
		artifact_detail_apostlesHelm,
		artifact_detail_apostlesBoots,
		artifact_detail_wizardsSword,
		artifact_detail_wizardsGuntlet,
		artifact_detail_wizardsArmor,
		artifact_detail_wizardsHelm,
		artifact_detail_wizardsBoots,
		artifact_detail_giantsHeart,
		artifact_detail_amuletOfRecovery,
		artifact_detail_amuleteOfAura,
		artifact_detail_steelBreaker,
		artifact_detail_bagOfGreed,
		artifact_detail_chestOfGreed,
		artifact_detail_chimaerasTooth,
		artifact_detail_chimaerasHorn,
		artifact_detail_chimaerasClaw,
		artifact_detail_dragonsTooth,
		artifact_detail_dragonsHorn,
		artifact_detail_dragonsClaw,
		artifact_detail_ringOfHoly,
		artifact_detail_ringOfBlade,
		artifact_detail_ringOfTime,
		artifact_detail_mysteryClock,

		//==============================================================================
		// monster name
		//==============================================================================

		monsterName_beastFlower,
		monsterName_doubleTurtle,
		monsterName_ancient,
		monsterName_beholder,
		monsterName_golem,
		monsterName_giant,
		monsterName_werewolf,
		monsterName_dryad,
		monsterName_scolpioMan,
		monsterName_lizardMan,
		monsterName_yeti,
		monsterName_minotaurs,
		monsterName_tressym,
		monsterName_wyban,
		monsterName_owlBear,
		monsterName_griffin,
		monsterName_chimaera,
		monsterName_dragon,
		monsterName_zombie,
		monsterName_skeleton,
		monsterName_hellhound,
		monsterName_deathKnight,
		monsterName_wrath,
		monsterName_demon,

		//==============================================================================
		// interface
		//==============================================================================

		introScene_button_skip,
		logoScene_title,
		logoScene_button_start,
		heroScene_title,
		heroScene_button_artifact,
		heroScene_button_select,
		heroScene_button_back,
		artifactScene_title,
		artifactScene_level,
		artifactScene_getArtifact,
		upgradeScene_title,
		upgradeScene_item_damage,
		upgradeScene_item_health,
		upgradeScene_item_critical,
		upgradeScene_item_regen,
		upgradeScene_button_battle_0,
		upgradeScene_button_battle_1,
		upgradeScene_button_upgrade,
		battleScene_button_pause,
		resultScene_button_continue,
		resultScene_popup_clear_0,
		resultScene_popup_clear_1,
		resultScene_popup_heroUnlocked,
		resultScene_popup_slotUnlocked,
		resultScene_popup_selectAnArtifact,
		resultScene_popup_notEnoughSlots,
		resultScene_popup_selectOneToDrop,
		resultScene_popup_artifactUnlocked,
		resultScene_popup_artifactUpgraded,
		resultScene_popup_slotUnlocked_0,
		resultScene_popup_slotUnlocked_1,
		resultScene_popup_slotUnlocked_2,
		battleScene_fx_victory,
		battleScene_fx_overkill,
		battleScene_fx_chance,
		battleScene_fx_rage,
		battleScene_fx_bountyGet,
		battleScene_ui_bounty,

		//==============================================================================
		// tutorial
		//==============================================================================

		tutorial_tutorial,
		tutorial_attack,
		tutorial_evade,
		tutorial_counter,
		tutorial_skill,
		tutorial_boss,

		//==============================================================================
		// popup
		//==============================================================================

		popup_shareVictory_title,
		popup_shareVictory_message_1,
		popup_shareVictory_message_2,
		popup_shareVictory_btnFacebook,
		popup_shareVictory_btnTwitter,
		popup_shareVictory_btnLater,

		popup_shareVictory_facebook_title,
		popup_shareVictory_facebook_btnPost,
		popup_shareVictory_facebook_btnLater,

		popup_shareVictory_result_title,
		popup_shareVictory_result_loginFailed,
		popup_shareVictory_result_cancel,
		popup_shareVictory_result_success,
		popup_shareVictory_result_failed,
		popup_shareVictory_result_done,
		popup_shareVictory_result_wait,
		popup_shareVictory_result_skip,

		popup_shareVictory_twitter_message,

		popup_sharePurchasing_facebook_title,
		popup_sharePurchasing_facebook_message_1,
		popup_sharePurchasing_facebook_message_2,

		popup_induce_isItFun_title,
		popup_induce_isItFun_message_1,
		popup_induce_isItFun_message_2,
		popup_induce_isItFun_btnYes,
		popup_induce_isItFun_btnNo,

		popup_induce_rateUs_title,
		popup_induce_rateUs_message,
		popup_induce_rateUs_btnYes,
		popup_induce_rateUs_btnNo,

		popup_induce_beStronger_title,
		popup_induce_beStronger_message,
		popup_induce_beStronger_btnYes,
		popup_induce_beStronger_btnNo,

		popup_induce_introduce_title,
		popup_induce_introduce_message_1,
		popup_induce_introduce_message_2,
		popup_induce_introduce_btnYes,
		popup_induce_introduce_btnNo,

		popup_induce_purchased_title,
		popup_induce_purchased_message,
		popup_induce_purchased_btnYes,
		popup_induce_purchased_btnNo,

		popup_payDia_bounty_title,
		popup_payDia_bounty_message_1,
		popup_payDia_bounty_message_2,
		popup_payDia_bounty_message_3,

		popup_payDia_heart_title,
		popup_payDia_heart_message_2,

		popup_payDia_slot_title,
		popup_payDia_slot_message_2,

		popup_payDia_hero_title,
		popup_payDia_hero_message_2,

		popup_payDia_btnPay,
		popup_payDia_btnLater,

		popup_notEnoughDia,

		popup_shop_title,
		popup_shop_diaItem_1,
		popup_shop_diaItem_2,
		popup_shop_diaItem_3,
		popup_shop_diaItem_4,
		popup_shop_diaItem_5,
		popup_shop_diaItem_6,
		popup_shop_bountyItem_1,
		popup_shop_bountyItem_2,
		popup_shop_bountyItem_3,
		popup_shop_heartItem_1,
		popup_shop_heartItem_2,
		popup_shop_heartItem_3,
		popup_shop_close,
		popup_shop_tip,
		popup_shop_bonus,
		popup_shop_unlimited,

		/// <summary>
		/// These heroScene keys sit among popup keys. Only the ordinal matters for lookup, so the
		/// scene prefix does not place them in a group.
		/// </summary>
		heroScene_lockedHero,
		heroScene_btnUnlock,

		popup_adAsk_title,
		popup_adAsk_message_1,
		popup_adAsk_message_2,
		popup_adAsk_message_3,
		popup_adAsk_btnWatch_1,
		popup_adAsk_btnWatch_2,
		popup_adAsk_btnWatch_3,
		popup_adAsk_btnLater,

		popup_bountyGet,
		popup_diaGet,
		popup_heartGet,
		popup_heartsGet,
		popup_buffDamageGet,
		popup_buffHealthGet,
		popup_surprise,

		heroScene_btnShop,
		upgradeScene_btnAds,
		resultScene_btnSelect,
		resultScene_btnDrop,

		popup_option_continue,
		popup_option_tutorials,
		popup_option_tuto_attack,
		popup_option_tuto_evade,
		popup_option_tuto_counter,
		popup_option_tuto_skill,
		popup_option_tuto_combo,
		popup_option_tuto_close,
		popup_option_tuto_giveup,

		caution_noServerStore,
		help_bountyApply,
		help_artifactApply,
		push_heartsFull_context,
		push_heartsFull_ticker,
		push_comeBack_context,
		push_comBack_ticker,
		popup_askCloud_title,
		popup_askCloud_btnSave,
		popup_askCloud_btnLoad,
		popup_askCloud_brnCancel,
		popup_askCloud_tip,
		popup_waitCloud_title,
		popup_waitCloud_btnCancel,
		popup_loadCloud_title,
		popup_loadCloud_btnLoad,
		popup_loadCloud_brnCancel,
		popup_loadCloud_tip,
		popup_resultCloud_save_success,
		popup_resultCloud_save_failed,
		popup_resultCloud_load_success,
		popup_resultCloud_load_failed,
		popup_askCoupon_title,
		popup_askCoupon_btnConfirm,
		popup_askCoupon_btnCancel,
		popup_waitCoupon_title,
		popup_waitCoupon_btnCancel,
		popup_resultCoupon_diaGet,
		popup_resultCoupon_heartGet,
		popup_resultCoupon_removeAds,
		popup_resultCoupon_unlockHero,
		/// <summary>
		/// This is the last key, so each language's strings array must reach at least this ordinal,
		/// or getText throws IndexOutOfRangeException for it.
		/// </summary>
		popup_resultCoupon_failed,
	}

	/// <summary>
	/// Assigned in Awake, so with more than one LanguageManager the one that wakes last is kept. It
	/// stays null until some Awake runs.
	/// </summary>
	public static LanguageManager instance;

	/// <summary>
	/// The language chosen in the inspector. Leaving it at none makes Awake pick one from
	/// Application.systemLanguage. Both fonts and texts are indexed by its integer value.
	/// </summary>
	public LANGUAGE language;

	/// <summary>
	/// One font per real LANGUAGE member, indexed by (int)language, so it needs at least 12 entries
	/// in enum order. For example, the Thai font must sit at index 6 and the Arabic font at index
	/// 10.
	/// </summary>
	[SerializeField] private Font[] fonts;

	//==============================================================================
	// interface
	//==============================================================================

	[SerializeField] private Text ui_intro_skip;

	/// <summary>
	/// Every serialized Text from here down is written once by initUiText and must be assigned in
	/// the inspector. A missing reference throws there, and all labels after it are left unfilled.
	/// The three logo titles all receive the same string.
	/// </summary>
	[SerializeField] private Text ui_logo_title_0;
	[SerializeField] private Text ui_logo_title_1;
	[SerializeField] private Text ui_logo_title_2;
	[SerializeField] private Text ui_logo_start;

	[SerializeField] private Text ui_hero_title;
	[SerializeField] private Text ui_hero_artifact;
	[SerializeField] private Text ui_hero_select;
	[SerializeField] private Text ui_hero_back;

	[SerializeField] private Text ui_artifact_title;
	[SerializeField] private Text ui_artifact_back;

	[SerializeField] private Text ui_upgrade_title;
	[SerializeField] private Text ui_upgrade_damage;
	[SerializeField] private Text ui_upgrade_health;
	[SerializeField] private Text ui_upgrade_critical;
	[SerializeField] private Text ui_upgrade_regen;
	[SerializeField] private Text ui_upgrade_battle;
	[SerializeField] private Text ui_upgrade_upgrade;
	[SerializeField] private Text ui_upgrade_ads;
	[SerializeField] private Text ui_upgrade_back;

	[SerializeField] private Text ui_battle_pause;

	[SerializeField] private Text ui_result_continue;
	[SerializeField] private Text ui_result_heroUnlocked;
	[SerializeField] private Text ui_result_slotUnlocked;
	[SerializeField] private Text ui_result_select;
	[SerializeField] private Text ui_result_notEnoughSlots;
	[SerializeField] private Text ui_result_drop;
	[SerializeField] private Text ui_result_artifactUnlocked;
	[SerializeField] private Text ui_result_artifactUpgraded;
	[SerializeField] private Text ui_result_btnSelect;
	[SerializeField] private Text ui_result_btnDrop;
	
	[SerializeField] private Text ui_epilogue_skip;
	
	/// <summary>
	/// These battle effect labels are localized once here. Any later change to their text is made
	/// by code outside this class.
	/// </summary>
	[SerializeField] private Text fx_victory;
	[SerializeField] private Text fx_overkill;
	[SerializeField] private Text fx_chance;
	[SerializeField] private Text fx_rage;

	/// <summary>
	/// The tutorial title gets its own key, but its continue button shares the result screen's
	/// continue string.
	/// </summary>
	[SerializeField] private Text tutorial_title;
	[SerializeField] private Text tutorial_continue;

	[SerializeField] private Text ui_popup_shareVictory_title;
	[SerializeField] private Text ui_popup_shareVictory_btnFacebook;
	[SerializeField] private Text ui_popup_shareVictory_btnTwitter;
	[SerializeField] private Text ui_popup_shareVictory_btnLater;
	
	[SerializeField] private Text ui_popup_shareVictory_facebook_title;
	[SerializeField] private Text ui_popup_shareVictory_facebook_btnPost;
	[SerializeField] private Text ui_popup_shareVictory_facebook_btnLater;
	
	[SerializeField] private Text ui_popup_shareVictory_result_title;
	[SerializeField] private Text ui_popup_shareVictory_waiting_title;
	[SerializeField] private Text ui_popup_shareVictory_waiting_button;
	
	[SerializeField] private Text ui_result_popup_waiting_title;
	[SerializeField] private Text ui_result_popup_waiting_button;
	
	[SerializeField] private Text ui_popup_sharePurchasing_title;
	
	[SerializeField] private Text ui_popup_payDia_btnLater;

	[SerializeField] private Text popup_notEnoughDia;
	[SerializeField] private Text popup_shop_title;
	[SerializeField] private Text popup_shop_diaItem_1;
	[SerializeField] private Text popup_shop_diaItem_2;
	[SerializeField] private Text popup_shop_diaItem_3;
	[SerializeField] private Text popup_shop_diaItem_4;
	[SerializeField] private Text popup_shop_diaItem_5;
	[SerializeField] private Text popup_shop_diaItem_6;
	[SerializeField] private Text popup_shop_bountyItem_1;
	[SerializeField] private Text popup_shop_bountyItem_2;
	[SerializeField] private Text popup_shop_bountyItem_3;
	[SerializeField] private Text popup_shop_heartItem_1;
	[SerializeField] private Text popup_shop_heartItem_2;
	[SerializeField] private Text popup_shop_heartItem_3;
	/// <summary>
	/// This label has no key of its own. It gets a heart symbol followed by the localized unlimited
	/// word.
	/// </summary>
	[SerializeField] private Text popup_shop_heartItem_3_unlimited;
	[SerializeField] private Text popup_shop_close;
	[SerializeField] private Text popup_shop_tip;
	/// <summary>
	/// The bonus labels also have no keys of their own. initUiText builds each one from a fixed
	/// percentage and the shared popup_shop_bonus word.
	/// </summary>
	[SerializeField] private Text popup_shop_bonus_dia_1;
	[SerializeField] private Text popup_shop_bonus_dia_2;
	[SerializeField] private Text popup_shop_bonus_dia_3;
	[SerializeField] private Text popup_shop_bonus_dia_4;
	[SerializeField] private Text popup_shop_bonus_dia_5;
	[SerializeField] private Text popup_shop_bonus_dia_6;
	[SerializeField] private Text popup_shop_bonus_bounty_1;
	[SerializeField] private Text popup_shop_bonus_bounty_2;
	[SerializeField] private Text popup_shop_bonus_bounty_3;
	[SerializeField] private Text popup_shop_bonus_heart_1;
	[SerializeField] private Text popup_shop_bonus_heart_2;
	[SerializeField] private Text popup_shop_bonus_heart_3;

	[SerializeField] private Text ui_hero_shop;
	[SerializeField] private Text ui_hero_unlock;

	/// <summary>
	/// The ad prompt's three messages and three watch buttons each map to a numbered key with the
	/// same suffix.
	/// </summary>
	[SerializeField] private Text popup_adAsk_title;
	[SerializeField] private Text popup_adAsk_btnWatch_1;
	[SerializeField] private Text popup_adAsk_btnWatch_2;
	[SerializeField] private Text popup_adAsk_btnWatch_3;
	[SerializeField] private Text popup_adAsk_message_1;
	[SerializeField] private Text popup_adAsk_message_2;
	[SerializeField] private Text popup_adAsk_message_3;
	[SerializeField] private Text popup_adAsk_btnLater;

	[SerializeField] private Text popup_option_continue;
	[SerializeField] private Text popup_option_tutorials;
	[SerializeField] private Text popup_option_tuto_attack;
	[SerializeField] private Text popup_option_tuto_evade;
	[SerializeField] private Text popup_option_tuto_counter;
	[SerializeField] private Text popup_option_tuto_skill;
	[SerializeField] private Text popup_option_tuto_combo;
	[SerializeField] private Text popup_option_tuto_close;
	/// <summary>
	/// The give-up button reads the key popup_option_tuto_giveup, which sits inside the tutorial
	/// key group.
	/// </summary>
	[SerializeField] private Text popup_option_giveup;

	[SerializeField] private Text caution_noServerStore;
	[SerializeField] private Text help_bountyApply;
	[SerializeField] private Text help_artifactApply;
	
	/// <summary>
	/// Store price labels are written only through setProductPriceTexts, never by initUiText. Which
	/// label a price lands on depends only on the index the caller passes.
	/// </summary>
	[SerializeField] private Text[] priceTexts;
	
	[SerializeField] private Text popup_askCloud_title;
	[SerializeField] private Text popup_askCloud_message;
	[SerializeField] private Text popup_askCloud_btnCancel;
	[SerializeField] private Text popup_askCloud_btnLoad;
	[SerializeField] private Text popup_askCloud_btnSave;
	
	[SerializeField] private Text popup_askCoupon_title;
	[SerializeField] private Text popup_askCoupon_btnCancel;
	[SerializeField] private Text popup_askCoupon_btnConfirm;

	/// <summary>
	/// A jagged table whose first index is (int)LANGUAGE and whose second is (int)TEXTKEY. Its rows
	/// must follow the LANGUAGE order, so row 10 has to be the Arabic table for the Arabic branch
	/// in getText to apply to Arabic text.
	/// </summary>
	private string[][] texts = new string[][]
	{
		Language_0_English.strings,
		Language_1_Korean.strings,
		Language_2_Russian.strings,
		Language_3_Portuguese.strings,
		Language_4_Taiwanese.strings,
		Language_5_German.strings,
		Language_6_Thai.strings,
		Language_7_Spanish.strings,
		Language_8_French.strings,
		Language_9_Polish.strings,
		Language_10_Arabic.strings,
		Language_11_Japanese.strings,
	};

	/// <summary>
	/// A scratch vector reused by setFontProperties. Only its y is ever assigned, so x stays 0 and
	/// every shift is purely vertical.
	/// </summary>
	private Vector2 _offset = Vector2.zero;

	/// <summary>
	/// Runs the whole setup once. The language is resolved first, because both the font pass and
	/// initUiText index arrays with it.
	/// </summary>
	private void Awake()
	{
		// Set before any other step, so the instance is published even if a later step throws.
		instance = this;

		// Only an unset inspector value triggers detection. Any explicit choice, English included,
		// is kept as is.
		if (language == LANGUAGE.none)
		{
			// Each listed device language maps to its matching member. Every other system
			// language, including unknown, falls back to English. For example, a Korean device
			// resolves to index 1, which selects fonts[1] and texts[1].
			if (Application.systemLanguage == SystemLanguage.Korean)
				language = LANGUAGE.Korean;
			else if (Application.systemLanguage == SystemLanguage.Japanese)
				language = LANGUAGE.Japanese;
			else if (Application.systemLanguage == SystemLanguage.Taiwanese)
				language = LANGUAGE.Taiwanese;
			else if (Application.systemLanguage == SystemLanguage.German)
				language = LANGUAGE.German;
			else if (Application.systemLanguage == SystemLanguage.French)
				language = LANGUAGE.French;
			else if (Application.systemLanguage == SystemLanguage.Polish)
				language = LANGUAGE.Polish;
			else if (Application.systemLanguage == SystemLanguage.Portuguese)
				language = LANGUAGE.Portuguese;
			else if (Application.systemLanguage == SystemLanguage.Spanish)
				language = LANGUAGE.Spanish;
			else if (Application.systemLanguage == SystemLanguage.Russian)
				language = LANGUAGE.Russian;
			else if (Application.systemLanguage == SystemLanguage.Arabic)
				language = LANGUAGE.Arabic;
			else if (Application.systemLanguage == SystemLanguage.Thai)
				language = LANGUAGE.Thai;
			else
				language = LANGUAGE.English;
		}
		
		// GameObject.Find returns only an active object with this exact name, and the chained call
		// throws NullReferenceException when none is found. Passing true also collects Text on
		// inactive children, so hidden popups get the font as well.
		Text[] labels = GameObject.Find("Canvas").GetComponentsInChildren<Text>(true);
		
		for (var i = 0; i < labels.Length; i++)
		{
			// Labels named creditText, floatingText or statRate keep their own font and sizing.
			// Every other label is changed.
			if (labels[i].name != "creditText" && labels[i].name != "floatingText" && labels[i].name != "statRate")
			{
				// The font is picked by the enum ordinal. For example, Russian (2) uses fonts[2].
				labels[i].font = fonts[(int)language];
				
				// English, Korean and Arabic have no branch here, so only their font changes.
				// Portuguese scales by 1.0 and adds a zero offset, which leaves the label
				// unchanged. Thai enlarges text 1.5 times, widens line spacing by 1.2 and moves
				// each label 10 units down.
				if (language == LANGUAGE.Taiwanese)
					setFontProperties(labels[i], 1.0f, 0.6f);
				else if (language == LANGUAGE.German || language == LANGUAGE.French || language == LANGUAGE.Polish || language == LANGUAGE.Spanish)
					setFontProperties(labels[i], 0.875f, 1.2f);
				else if (language == LANGUAGE.Portuguese)
					setFontProperties(labels[i], 1.0f, 1.0f);
				else if (language == LANGUAGE.Russian)
					setFontProperties(labels[i], 0.875f, 1.4f);
				else if (language == LANGUAGE.Thai)
					setFontProperties(labels[i], 1.5f, 1.2f, -10f);
				else if (language == LANGUAGE.Japanese)
					setFontProperties(labels[i], 0.875f, 1.2f);
			}
		}
		
		// The same pass is repeated for Text under gameManager. The scaling values are duplicated
		// in both loops, so changing a language's values means editing both.
		labels = GameObject.Find("gameManager").GetComponentsInChildren<Text>(true);

		for (var i = 0; i < labels.Length; i++)
		{
			if (labels[i].name != "creditText" && labels[i].name != "floatingText" && labels[i].name != "statRate")
			{
				labels[i].font = fonts[(int)language];

				if (language == LANGUAGE.Taiwanese)
					setFontProperties(labels[i], 1.0f, 0.6f);
				else if (language == LANGUAGE.German || language == LANGUAGE.French || language == LANGUAGE.Polish || language == LANGUAGE.Spanish)
					setFontProperties(labels[i], 0.875f, 1.2f);
				else if (language == LANGUAGE.Portuguese)
					setFontProperties(labels[i], 1.0f, 1.0f);
				else if (language == LANGUAGE.Russian)
					setFontProperties(labels[i], 0.875f, 1.4f);
				else if (language == LANGUAGE.Thai)
					setFontProperties(labels[i], 1.5f, 1.2f, -10f);
				else if (language == LANGUAGE.Japanese)
					setFontProperties(labels[i], 0.875f, 1.2f);
			}
		}

        // Called after the font pass. It reads only the resolved language, which by now is never
        // none.
        initUiText();
    }

	/// <summary>
	/// Scales a label relative to its current values, so calling it twice on the same label
	/// compounds the change. Integer sizes are truncated: German on a 30 pt label gives (int)(30 *
	/// 0.875) = 26. The best-fit min and max sizes shrink by the same factor, so auto-sizing keeps
	/// its proportions. Line spacing is a float and scales exactly, so Taiwanese turns 1.0 into
	/// 0.6.
	/// </summary>
	private void setFontProperties(Text _text, float _sizeScale, float _lineSpacingScale, float _offsetY = 0f)
	{
		_text.fontSize = (int)(_text.fontSize * _sizeScale);
		_text.resizeTextMinSize = (int)(_text.resizeTextMinSize * _sizeScale);
		_text.resizeTextMaxSize = (int)(_text.resizeTextMaxSize * _sizeScale);
		_text.lineSpacing *= _lineSpacingScale;

		// The offset is added to the anchored position, not assigned. A Thai label at y = 50
		// therefore ends at y = 40, and a zero offset leaves the position unchanged.
		_offset.y = _offsetY;
		_text.rectTransform.anchoredPosition += _offset;
	}

    /// <summary>
    /// Fills every serialized label through getText in the already resolved language. Several
    /// labels share one key instead of having their own, so changing that key's string changes all
    /// of them.
    /// </summary>
    private void initUiText()
	{
		ui_intro_skip.text = getText(TEXTKEY.introScene_button_skip);

		ui_logo_title_0.text = getText(TEXTKEY.logoScene_title);
		ui_logo_title_1.text = getText(TEXTKEY.logoScene_title);
		ui_logo_title_2.text = getText(TEXTKEY.logoScene_title);
		ui_logo_start.text = getText(TEXTKEY.logoScene_button_start);

		ui_hero_title.text = getText(TEXTKEY.heroScene_title);
		ui_hero_artifact.text = getText(TEXTKEY.heroScene_button_artifact);
		ui_hero_select.text = getText(TEXTKEY.heroScene_button_select);
		ui_hero_back.text = getText(TEXTKEY.heroScene_button_back);

		ui_artifact_title.text = getText(TEXTKEY.artifactScene_title);
		// The artifact and upgrade back buttons reuse the hero screen's back key. The upgrade
		// screen's battle button gets the variant 0 key.
		ui_artifact_back.text = getText(TEXTKEY.heroScene_button_back);

		ui_upgrade_title.text = getText(TEXTKEY.upgradeScene_title);
		ui_upgrade_damage.text = getText(TEXTKEY.upgradeScene_item_damage);
		ui_upgrade_health.text = getText(TEXTKEY.upgradeScene_item_health);
		ui_upgrade_critical.text = getText(TEXTKEY.upgradeScene_item_critical);
		ui_upgrade_regen.text = getText(TEXTKEY.upgradeScene_item_regen);
		ui_upgrade_battle.text = getText(TEXTKEY.upgradeScene_button_battle_0);
		ui_upgrade_upgrade.text = getText(TEXTKEY.upgradeScene_button_upgrade);
		ui_upgrade_ads.text = getText(TEXTKEY.upgradeScene_btnAds);
		ui_upgrade_back.text = getText(TEXTKEY.heroScene_button_back);

		ui_battle_pause.text = getText(TEXTKEY.battleScene_button_pause);

		ui_result_continue.text = getText(TEXTKEY.resultScene_button_continue);
		ui_result_heroUnlocked.text = getText(TEXTKEY.resultScene_popup_heroUnlocked);
		ui_result_slotUnlocked.text = getText(TEXTKEY.resultScene_popup_slotUnlocked);
		ui_result_select.text = getText(TEXTKEY.resultScene_popup_selectAnArtifact);
		ui_result_notEnoughSlots.text = getText(TEXTKEY.resultScene_popup_notEnoughSlots);
		ui_result_drop.text = getText(TEXTKEY.resultScene_popup_selectOneToDrop);
		ui_result_artifactUnlocked.text = getText(TEXTKEY.resultScene_popup_artifactUnlocked);
		ui_result_artifactUpgraded.text = getText(TEXTKEY.resultScene_popup_artifactUpgraded);
		ui_result_btnSelect.text = getText(TEXTKEY.resultScene_btnSelect);
		ui_result_btnDrop.text = getText(TEXTKEY.resultScene_btnDrop);
		
		// The epilogue skip button reuses the intro skip string.
		ui_epilogue_skip.text = getText(TEXTKEY.introScene_button_skip);

		fx_victory.text = getText(TEXTKEY.battleScene_fx_victory);
		fx_overkill.text = getText(TEXTKEY.battleScene_fx_overkill);
		fx_chance.text = getText(TEXTKEY.battleScene_fx_chance);
		fx_rage.text = getText(TEXTKEY.battleScene_fx_rage);
		
		tutorial_title.text = getText(TEXTKEY.tutorial_tutorial);
		tutorial_continue.text = getText(TEXTKEY.resultScene_button_continue);

		ui_popup_shareVictory_title.text = getText(TEXTKEY.popup_shareVictory_title);
		ui_popup_shareVictory_btnFacebook.text = getText(TEXTKEY.popup_shareVictory_btnFacebook);
		ui_popup_shareVictory_btnTwitter.text = getText(TEXTKEY.popup_shareVictory_btnTwitter);
		ui_popup_shareVictory_btnLater.text = getText(TEXTKEY.popup_shareVictory_btnLater);

		ui_popup_shareVictory_facebook_title.text = getText(TEXTKEY.popup_shareVictory_facebook_title);
		ui_popup_shareVictory_facebook_btnPost.text = getText(TEXTKEY.popup_shareVictory_facebook_btnPost);
		ui_popup_shareVictory_facebook_btnLater.text = getText(TEXTKEY.popup_shareVictory_facebook_btnLater);

		ui_popup_shareVictory_result_title.text = getText(TEXTKEY.popup_shareVictory_result_title);
		// Both waiting popups, this one and the result screen's below, show the share result wait
		// and skip strings.
		ui_popup_shareVictory_waiting_title.text = getText(TEXTKEY.popup_shareVictory_result_wait);
		ui_popup_shareVictory_waiting_button.text = getText(TEXTKEY.popup_shareVictory_result_skip);
		
		ui_result_popup_waiting_title.text = getText(TEXTKEY.popup_shareVictory_result_wait);
		ui_result_popup_waiting_button.text = getText(TEXTKEY.popup_shareVictory_result_skip);

		// The purchase-sharing popup reuses its facebook title key as its only localized label
		// here.
		ui_popup_sharePurchasing_title.text = getText(TEXTKEY.popup_sharePurchasing_facebook_title);
		
		ui_popup_payDia_btnLater.text = getText(TEXTKEY.popup_payDia_btnLater);

		popup_notEnoughDia.text = getText(TEXTKEY.popup_notEnoughDia);
		popup_shop_title.text = getText(TEXTKEY.popup_shop_title);
		popup_shop_diaItem_1.text = getText(TEXTKEY.popup_shop_diaItem_1);
		popup_shop_diaItem_2.text = getText(TEXTKEY.popup_shop_diaItem_2);
		popup_shop_diaItem_3.text = getText(TEXTKEY.popup_shop_diaItem_3);
		popup_shop_diaItem_4.text = getText(TEXTKEY.popup_shop_diaItem_4);
		popup_shop_diaItem_5.text = getText(TEXTKEY.popup_shop_diaItem_5);
		popup_shop_diaItem_6.text = getText(TEXTKEY.popup_shop_diaItem_6);
		popup_shop_bountyItem_1.text = getText(TEXTKEY.popup_shop_bountyItem_1);
		popup_shop_bountyItem_2.text = getText(TEXTKEY.popup_shop_bountyItem_2);
		popup_shop_bountyItem_3.text = getText(TEXTKEY.popup_shop_bountyItem_3);

		// A literal heart symbol is joined to the localized word. For Arabic, getText has already
		// processed the word, and the symbol is added afterwards.
		popup_shop_heartItem_3_unlimited.text = "♥ " + getText(TEXTKEY.popup_shop_unlimited);
		popup_shop_heartItem_1.text = getText(TEXTKEY.popup_shop_heartItem_1);
		popup_shop_heartItem_2.text = getText(TEXTKEY.popup_shop_heartItem_2);
		popup_shop_heartItem_3.text = getText(TEXTKEY.popup_shop_heartItem_3);
		popup_shop_close.text = getText(TEXTKEY.popup_shop_close);
		popup_shop_tip.text = getText(TEXTKEY.popup_shop_tip);

		ui_hero_shop.text = getText(TEXTKEY.heroScene_btnShop);
		ui_hero_unlock.text = getText(TEXTKEY.heroScene_btnUnlock);

		popup_adAsk_title.text = getText(TEXTKEY.popup_adAsk_title);
		popup_adAsk_btnWatch_1.text = getText(TEXTKEY.popup_adAsk_btnWatch_1);
		popup_adAsk_btnWatch_2.text = getText(TEXTKEY.popup_adAsk_btnWatch_2);
		popup_adAsk_btnWatch_3.text = getText(TEXTKEY.popup_adAsk_btnWatch_3);
		popup_adAsk_message_1.text = getText(TEXTKEY.popup_adAsk_message_1);
		popup_adAsk_message_2.text = getText(TEXTKEY.popup_adAsk_message_2);
		popup_adAsk_message_3.text = getText(TEXTKEY.popup_adAsk_message_3);
		popup_adAsk_btnLater.text = getText(TEXTKEY.popup_adAsk_btnLater);

		popup_option_continue.text = getText(TEXTKEY.popup_option_continue);
		popup_option_tutorials.text = getText(TEXTKEY.popup_option_tutorials);
		popup_option_tuto_attack.text = getText(TEXTKEY.popup_option_tuto_attack);
		popup_option_tuto_evade.text = getText(TEXTKEY.popup_option_tuto_evade);
		popup_option_tuto_counter.text = getText(TEXTKEY.popup_option_tuto_counter);
		popup_option_tuto_skill.text = getText(TEXTKEY.popup_option_tuto_skill);
		popup_option_tuto_combo.text = getText(TEXTKEY.popup_option_tuto_combo);
		popup_option_tuto_close.text = getText(TEXTKEY.popup_option_tuto_close);
		popup_option_giveup.text = getText(TEXTKEY.popup_option_tuto_giveup);
		
		caution_noServerStore.text = getText(TEXTKEY.caution_noServerStore);

		help_bountyApply.text = getText(TEXTKEY.help_bountyApply);
		help_artifactApply.text = getText(TEXTKEY.help_artifactApply);

		// The first diamond bonus label is cleared instead of localized. The rest wrap a fixed
		// percentage around the localized bonus word, for example "(+20% " + word + ")". The
		// percentages live only in these lines and are the same in every language.
		popup_shop_bonus_dia_1.text = string.Empty;
		popup_shop_bonus_dia_2.text = "(+20% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_dia_3.text = "(+40% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_dia_4.text = "(+60% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_dia_5.text = "(+80% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_dia_6.text = "(+100% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_bounty_1.text = "(+10% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_bounty_2.text = "(+20% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_bounty_3.text = "(+30% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_heart_1.text = "(+300% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_heart_2.text = "(+330% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		popup_shop_bonus_heart_3.text = "(+999% " + getText(TEXTKEY.popup_shop_bonus) + ")";
		
		popup_askCloud_title.text = getText(TEXTKEY.popup_askCloud_title);
		// The ask-cloud message reads the tip key, and its cancel button reads the key spelled
		// brnCancel.
		popup_askCloud_message.text = getText(TEXTKEY.popup_askCloud_tip);
		popup_askCloud_btnCancel.text = getText(TEXTKEY.popup_askCloud_brnCancel);
		popup_askCloud_btnLoad.text = getText(TEXTKEY.popup_askCloud_btnLoad);
		popup_askCloud_btnSave.text = getText(TEXTKEY.popup_askCloud_btnSave);
		
		popup_askCoupon_title.text = getText(TEXTKEY.popup_askCoupon_title);
		popup_askCoupon_btnCancel.text = getText(TEXTKEY.popup_askCoupon_btnCancel);
		popup_askCoupon_btnConfirm.text = getText(TEXTKEY.popup_askCoupon_btnConfirm);
    }
    
    /// <summary>
    /// Writes a caller-supplied price string as is, with no lookup and no Arabic processing. _index
    /// must lie within priceTexts, or the array access throws.
    /// </summary>
    public void setProductPriceTexts(int _index, string _priceText)
    {
    	priceTexts[_index].text = _priceText;
    }
    
	/// <summary>
	/// Returns texts[language][key]. Omitting _language, or passing none, uses the current language
	/// field. For example, getText(TEXTKEY.logoScene_title) with Korean active reads texts[1] at
	/// the ordinal of logoScene_title.
	/// </summary>
	public string getText(TEXTKEY _key, LANGUAGE _language = LANGUAGE.none)
	{
		_language = (_language == LANGUAGE.none) ? language : _language;

		// For every language except Arabic, the string comes back exactly as stored.
		if (_language != LANGUAGE.Arabic)
			return texts[(int)_language][(int)_key];

		// Arabic strings pass through ArabicFixer.Fix from the ArabicSupport library on every
		// call, with no caching. Each caller receives the processed form, not the stored string.
		return ArabicFixer.Fix(texts[(int)_language][(int)_key], true, false);
	}
}
