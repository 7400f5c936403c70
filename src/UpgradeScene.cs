/*
 * Runs the upgrade screen, where gold buys levels for four items and hearts are spent to start a
 * battle. The items use indexes 0 to 3: damage, health, critical and regen. init caches the
 * managers if Start has not run yet, refreshes every label and button, and starts a coroutine that
 * re-checks the ad buttons each second. When gold or hearts run short, the code opens
 * GameManager's dia pay popup, which comes back through onDiaPaidForGold or onDiaPaidForHeart.
 * Rewarded video ads run through showAd and showAdDone and grant gold, dia, a heart or a buff.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeScene : MonoBehaviour
{	/********************
	 * Variables
	 ********************/
	// instance
	public	static	UpgradeScene	instance;

	// manager
	GameManager		GM;
	SoundManager	SM;
	Player			player;
	
	/// <summary>
	/// Level caps per item, in cursorId order. onUpgrade and updateUpgrade refuse an upgrade once
	/// the level is at or above the cap.
	/// </summary>
	int[]	itemLevelMaxs = new int[]
	{	120, 120, 50, 25
	};

	// UI
	public	Animator[]	btnItems;
	public	Animator	btnBattle;
	public	Animator	btnBattle_lv1;
	public	Animator	btnUpgrade;
	public	Animator	btnAds;

	// components
	[HideInInspector]	public	Animation	anim;
	public	Text	detail;
	public	Text	detail_gold;
	[SerializeField]	Text	resource_dia;
	[SerializeField]	Text	resource_heart;
	[SerializeField]	Text	resource_timer;
	public	Text[]	itemRates;
	Text	txtBtnBattle;
	Text	txtBtnBattle_sub;
	
	// cursor
	float[]	itemPrices;
	/// <summary>
	/// The selected item, 0 to 3. It indexes itemPrices, itemLevelMaxs and GM.itemLevels.
	/// </summary>
	int		cursorId = 0;

	// button Ads
	[SerializeField]	Animator			btnAds_bounty;
	[SerializeField]	Animator			btnAds_heart;
	[SerializeField]	Animator			btnAds_buff;
	[SerializeField]	GameObject			popupAdAsk;

	// ads
	int		adDia = 1;	// DIA amount for ads reward
	float	adCooltime = 300f;	// second
	/// <summary>
	/// Compared with GM.diaChargeGapSec in showAdDone. A bounty ad pays dia instead of gold only
	/// when more than this many seconds have passed since the last dia charge.
	/// </summary>
	float	diaCooltime = 86400f;	// second
	/// <summary>
	/// Gold offered by the bounty ad. It is set in showAdAsk and may be multiplied in showAdDone.
	/// </summary>
	float	adBounty;
	/// <summary>
	/// Set in onAdAsk and read by showAdDone after the ad plays: 0 is bounty, 1 is heart, 2 is
	/// buff.
	/// </summary>
	int		adChannel;

	// input schema
	bool	isPressed_item;
	bool	isPressed_battle;
	bool	isPressed_battle_lv1;
	bool	isPressed_upgrade;
	bool	isPressed_back;
	bool	isPressed_upgrade_cheat;

	// shifting
	float	scrollTimer;
	float	scrollDelay = 0.2f;


	/********************
	 * Methods
	 ********************/
	// base
	void Awake()
	{	instance = this;
		anim = GetComponent<Animation>();

		// Hidden in Awake so the ad popup starts closed, whatever its state in the scene.
		popupAdAsk.SetActive( false );
	}

	void Start()
	{	setup();
	}

	// setup
	void setup()
	{	// manager
		GM = GameManager.instance;
		SM = SoundManager.instance;
		player = Player.instance;

		// mults
		itemPrices = new float[] {	40 * 1, 30 * 1, 1000 * 1, 2000 * 1 };

		// button start
		txtBtnBattle = btnBattle.transform.FindChild("Text").GetComponent<Text>();
		txtBtnBattle_sub = btnBattle.transform.FindChild("Text_sub").GetComponent<Text>();
	}

	/// <summary>
	/// Polls ad readiness once per second for as long as the coroutine runs, so the ad buttons
	/// light up once an ad becomes ready.
	/// </summary>
	IEnumerator	checkIsAdReady()
	{	while ( true )
		{	updateBtnAds();
			
			yield return new WaitForSeconds( 1f );
		}
	}

	// init
	public	void	init()
	{	if ( GM == null )
		{	setup();
		}

		cursorId = 0;

		updateResource();
		updateRates();
		updateDetail();
		updateUpgrade();
		updateBtnAds();
		updateBtnStart();

		StartCoroutine( "checkIsAdReady" );
	}

	void OnEnable()
	{
	}

	void Update()
	{	// check scene state
		if ( GM.state != GameManager.STATE.upgrade )
		{	return;
		}

		// control
		checkInput();

		// Escape closes whatever has focus. With the scene focused it goes back to hero selection;
		// the ad, shop, dia pay and auto post popups each get their own close call, and the post
		// popup is answered with 0.
		if ( isPressed_back )
		{	if ( GM.getFocusedUI() == GameManager.UI_FOCUS.scenes )
			{	onBack();
			}
			else if ( GM.getFocusedUI() == GameManager.UI_FOCUS.popupAdAsk )
			{	hideAdAsk();
			}
			else if ( GM.getFocusedUI() == GameManager.UI_FOCUS.popupShop )
			{	GameManager.instance.hideShopPopup();
			}
			else if ( GM.getFocusedUI() == GameManager.UI_FOCUS.popupDiaPay )
			{	GameManager.instance.hideDiaPayPopup();
			}
			else if ( GM.getFocusedUI() == GameManager.UI_FOCUS.popupPost_auto )
			{	FacebookManager.instance.onPostOrNot( 0 );
			}
		}
	}

	// buttons
	public	void	onCheat()
	{	player.dia += 1000;
		player.saveEtc();
		PlayerPrefs.Save();
		
		updateResource();
	}

	public	void	onBattle( bool _isFromLastStage )
	{
		if ( GM.state != GameManager.STATE.upgrade )
		{	return;
		}
		
		GM.hideShopPopup();
		GM.hideBountyGetPopup();

		// Hearts are spent only without the unlimited purchase. With that purchase, the battle
		// starts without touching the heart count.
		if ( !player.isPurchasedUnlimitedHearts )
		{
			// With no heart left, the request is stored in isForBattle and isFromLastStage, and a
			// 3 dia pay popup opens with last argument 1. onDiaPaidForHeart later resumes the
			// start.
			if ( player.heart == 0 )
			{	const	int		heartPrice = 3;
				isForBattle = true;
				isFromLastStage = _isFromLastStage;
				GM.showDiaPayPopup( heartPrice, 0f, 0f, 1 );
				SM.playSFX( SoundManager.SFX.error, false );
				return;
			}
			
			player.heart--;
			player.saveEtc();

			// Checked after the decrement: spending from 9 hearts leaves 8 and resets the heart
			// charge time, while lower counts keep the running timer.
			if ( player.heart >= 8 )
			{	GM.initLastHeartChargeTime();
			}
		}

		updateResource();

		GM.startBattle( _isFromLastStage );
		SM.playSFX( SoundManager.SFX.start, false );
	}

	public	void	onUpgrade()
	{
		if ( cursorId == 0 && GM.itemLevels[0] >= itemLevelMaxs[0]
			|| cursorId == 1 && GM.itemLevels[1] >= itemLevelMaxs[1]
			|| cursorId == 2 && GM.itemLevels[2] >= itemLevelMaxs[2]
			|| cursorId == 3 && GM.itemLevels[3] >= itemLevelMaxs[3]
		)
		{	SM.playSFX( SoundManager.SFX.error, false );
			return;
		}

		// The price is itemPrices times GM.costScale, and every level divisible by 10, including
		// 0, costs five times as much. For example, damage at level 10 costs 40 × costScale(10) ×
		// 5. updateDetail and updateUpgrade repeat this formula, so all three must change
		// together.
		float mult = GM.costScale( GM.itemLevels[cursorId], cursorId == 3 );

		if ( GM.itemLevels[cursorId] % 10 == 0 )
		{	mult *= 5f;
		}

		int needGold = (int)(itemPrices[cursorId] * mult);

		if ( GM.gold >= needGold )
		{	GM.gold		-= needGold;
			GM.itemLevels[cursorId]++;

			// player.level rises with every item level bought, whether here or through
			// onDiaPaidForGold.
			player.level++;

			GM.updatePlayerStat();
			GM.setPlayerStat();

			updateUpgrade();
			updateDetail();

			updateUpgrade();

			checkUpgradeMax();
			
			SM.playSFX( SoundManager.SFX.click, false );
		}
		else
		{	var		goldShortfall = needGold - GM.gold;
			// The dia needed is the gold shortfall divided by 10000, rounded up. A shortfall of
			// 25000 gives 2, plus 1 for the remainder, so 3 dia.
			int		amountDiaToBuy = (int)(goldShortfall / 10000) + ( (goldShortfall % 10000) > 0 ? 1 : 0 );

			GM.showDiaPayPopup( amountDiaToBuy, goldShortfall, needGold, 0 );
			SM.playSFX( SoundManager.SFX.error, false );
		}
	}
	
	public	void	onItem( int _index )
	{
		if ( GM.state != GameManager.STATE.upgrade )
		{	return;
		}

		// Selecting an item only moves the cursor and refreshes the detail text and the upgrade
		// button; nothing is bought.
		cursorId = _index;

		updateDetail();
		updateUpgrade();
		
		SM.playSFX( SoundManager.SFX.cursor, false );
	}

	public	void	onBack()
	{
		if ( GM.state != GameManager.STATE.upgrade )
		{	return;
		}

		// GameManager's popups are closed before leaving, so none stay over hero selection.
		GM.hideBountyGetPopup();
		GM.hideShopPopup();
		
		GM.setState( GameManager.STATE.selectHero, 0f );

		SM.playSFX( SoundManager.SFX.back, false );
	}

	public	void	showAdAsk()
	{
		popupAdAsk.SetActive( true );
		popupAdAsk.transform.SetAsLastSibling();

		updateBtnAds();

		GM.takeFocus( GameManager.UI_FOCUS.popupAdAsk );

		// The bounty offer is three times the stage reward from Monster, rounded first. A reward
		// of 120.4 becomes 120, then 360 gold.
		adBounty = Mathf.Round( Monster.instance.calculateRewardBounty( GM.lastStage ) ) * 3f;
		
		SM.playSFX( SoundManager.SFX.click, false );
	}

	public	void	hideAdAsk()
	{
		popupAdAsk.SetActive( false );
		
		GM.releaseFocus();

		SM.playSFX( SoundManager.SFX.back, false );
	}

	public	void	onAdAsk( int _channel )
	{	// check ads
		// Each channel is allowed under the same conditions updateBtnAds uses to light its button.
		// Bounty works until it has been watched, heart only at zero hearts, and buff only with no
		// buff active.
		if ( VideoAdsManager.instance.isReady() == false )
		{	SM.playSFX( SoundManager.SFX.error, false );
			
			return;
		}

		// check avaliable currently
		if	(	(_channel == 0 && player.isBountyAdWatched)
			||	(_channel == 1 && player.heart > 0)
			||	(_channel == 2 && player.buff > 0)
			)
		{	SM.playSFX( SoundManager.SFX.error, false );
			
			return;
		}
		
		adChannel = _channel;
		StartCoroutine( showAd() );
		
		SM.playSFX( SoundManager.SFX.click, false );
	}
	
	public	void	updateResource()
	{
		string	unit = "♦ ";
		string	text = unit + GM.numString( player.dia );
		
		resource_dia.text = text;


		if ( player.isPurchasedUnlimitedHearts )
		{	unit = "♥ ";
			text = unit + LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_shop_unlimited );
		}
		else
		{	unit = "♥ ";
			// Hearts show as a count over 9, or as the unlimited text after that purchase.
			text = unit + GM.numString( player.heart ) + "/9";
		}

		resource_heart.text = text;
	}

	public	void	updateResourceTimer( string _timer )
	{
		resource_timer.text = _timer;
	}

	void	updateBtnStart()
	{
		txtBtnBattle.text = LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgradeScene_button_battle_0 );


		// The subtitle appends the first stage of the section that holds GM.lastStage.
		txtBtnBattle_sub.text = LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgradeScene_button_battle_1 ) + GM.getSectionFirstStage( GM.lastStage );
	}

	void	updateRates()
	{
		itemRates[0].text = getItemRateText( player.upgradeDamage );
		itemRates[1].text = getItemRateText( player.upgradeHp );
		itemRates[2].text = getItemRateText( player.upgradeCriRate );
		itemRates[3].text = getItemRateText( player.upgradeRegen );
	}

	public	void	updateDetail()
	{
		// mult is the stat scale at the next level and drives the damage and health preview.
		// priceRate repeats the price formula from onUpgrade, so the gold shown matches the gold
		// charged.
		var	mult		= GM.upgradeScale( GM.itemLevels[cursorId] + 1 );
		var	priceRate	= GM.costScale( GM.itemLevels[cursorId], cursorId == 3 );

		if ( GM.itemLevels[cursorId] % 10 == 0 )
		{	priceRate *= 5f;
		}

		// Str is a shared builder: it is cleared here, filled by the switch and read into
		// detail.text. getItemRateText also uses it, so it must not run in between.
		Str.clear();
		
		switch( cursorId )
		{
			case 0:
				Str.add( LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgradeScene_item_damage ), " lv.", GM.itemLevels[cursorId].ToString() );
				Str.add( "\n ", LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_damage ) );
				Str.add( "\n\n ", GM.numString( player.damage ) );
				Str.add( " -> ", GM.itemLevels[0] < itemLevelMaxs[0] ? GM.numString( player.baseDamage * mult * player.upgradeDamage ) : " max" );
				if ( GM.itemLevels[0] < itemLevelMaxs[0] )
				{	Str.add(
						"\n\n ",
						GM.numString( itemPrices[0] * priceRate ),
						LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_gold_need )
					);
				}
				Str.add( "\n" );
				break;

			case 1:
				Str.add( LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgradeScene_item_health ), " lv.", GM.itemLevels[cursorId].ToString() );
				Str.add( "\n ", LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_hp ) );
				Str.add( "\n\n ", GM.numString( player.hpMax ) );
				Str.add( " -> ", GM.itemLevels[1] < itemLevelMaxs[1] ? GM.numString( player.baseHp * mult * player.upgradeHp ) : " max" );
				if ( GM.itemLevels[1] < itemLevelMaxs[1] )
				{	Str.add(
						"\n\n ",
						GM.numString( itemPrices[1] * priceRate ),
						LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_gold_need )
					);
				}
				Str.add( "\n" );
				break;

			case 2:
				Str.add( LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgradeScene_item_critical ), " lv.", GM.itemLevels[cursorId].ToString() );
				Str.add( "\n ", LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_critical ) );
				// Critical and regen are cut to one decimal by scaling by 10, casting to int and
				// dividing back, so 12.37 shows as 12.3.
				Str.add( "\n\n ", ( (int)(player.criRate*10) / 10f).ToString() );
				if ( GM.itemLevels[2] < itemLevelMaxs[2] )
				{	Str.add( " -> ",
						( (int)( (player.criRate + player.upgradeCriRate)*10 )/10f ).ToString()
					);
					Str.add( "\n\n ", GM.numString( itemPrices[2] * priceRate ), LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_gold_need ) );
				}
				else
				{	Str.add( " max" );
				}
				Str.add( "\n" );
				break;

			case 3:
				Str.add( LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgradeScene_item_regen ), " lv.", GM.itemLevels[cursorId].ToString() );
				Str.add( "\n ", LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_regen ) );
				// The regen preview adds upgradeRegen twice, while the critical preview adds
				// upgradeCriRate once.
				Str.add( "\n\n ", ( (int)(player.regen*10) / 10f ).ToString() );
				if ( GM.itemLevels[3] < itemLevelMaxs[3] )
				{	Str.add( " -> ",
						( (int)( (player.regen + player.upgradeRegen*2) *10)/10f ).ToString()
					);
					Str.add( "\n\n ", GM.numString( itemPrices[3] * priceRate ), LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_gold_need ) );
				}
				else
				{	Str.add( " max" );
				}
				Str.add( "\n" );
				break;
		}

		// detail.text is read from Str before Str.New builds the owned-gold text.
		detail.text = Str.get();
		detail_gold.text = Str.New(
			"\n\n\n\n\n",
			LanguageManager.instance.getText( LanguageManager.TEXTKEY.upgrade_detail_gold_own ),
			" :\n",
			GM.numString( GM.gold )
		);
	}

	public	void	updateUpgrade()
	{
		// At the cap the button is disabled without pricing. Otherwise it is highlighted only when
		// current gold covers the price from the onUpgrade formula.
		if ( cursorId == 0 && GM.itemLevels[0] >= itemLevelMaxs[0]
			|| cursorId == 1 && GM.itemLevels[1] >= itemLevelMaxs[1]
			|| cursorId == 2 && GM.itemLevels[2] >= itemLevelMaxs[2]
			|| cursorId == 3 && GM.itemLevels[3] >= itemLevelMaxs[3]
		)
		{	btnUpgrade.SetTrigger("Disabled");

			return;
		}
		
		var	mult	= GM.costScale( GM.itemLevels[cursorId], cursorId == 3 );

		if ( GM.itemLevels[cursorId] % 10 == 0 )
		{	mult *= 5f;
		}

		int needGold = (int)( itemPrices[cursorId] * mult );

		if ( GM.gold >= needGold )
		{	btnUpgrade.SetTrigger("Highlighted");
		}
		else
		{	btnUpgrade.SetTrigger("Disabled");
		}
	}

	/// <summary>
	/// Each ad button lights only when an ad is ready and its channel is open, matching the checks
	/// in onAdAsk.
	/// </summary>
	void updateBtnAds()
	{	if ( VideoAdsManager.instance.isReady() && !player.isBountyAdWatched )
		{	btnAds_bounty.SetTrigger("Highlighted");
		}
		else
		{	btnAds_bounty.SetTrigger("Disabled");
		}
		
		if ( VideoAdsManager.instance.isReady() && player.heart == 0 )
		{	btnAds_heart.SetTrigger("Highlighted");
		}
		else
		{	btnAds_heart.SetTrigger("Disabled");
		}

		if ( VideoAdsManager.instance.isReady() && player.buff == 0 )
		{	btnAds_buff.SetTrigger("Highlighted");
		}
		else
		{	btnAds_buff.SetTrigger("Disabled");
		}
	}

	/// <summary>
	/// The achievement needs damage and health at 100, and critical and regen at their caps of 50
	/// and 25. It is checked after each gold upgrade.
	/// </summary>
	void	checkUpgradeMax()
	{	if	(	GM.itemLevels[0] >= 100 &&
				GM.itemLevels[1] >= 100 &&
				GM.itemLevels[2] >= 50 &&
				GM.itemLevels[3] >= 25
			)
		{	NpManager.instance.reportAchievement( NpManager.ACHIEVEMENT.Perfactionist );
		}
	}

	IEnumerator showAd()
	{	VideoAdsManager.instance.showAd();

		// Waits in 0.1 second steps while the ad shows. After about 60 seconds it closes the ad
		// popup and stops waiting. In both cases showAdDone then runs for adChannel.
		float	_timer = 60f;

		while ( VideoAdsManager.instance.isShowingAd )
		{	yield return new WaitForSeconds( 0.1f );

			_timer -= 0.1f;

			if ( _timer < 0 )
			{	hideAdAsk();

				break;
			}
		}

		yield return StartCoroutine( showAdDone() );
	}

	IEnumerator showAdDone()
	{	switch ( adChannel )
		{	
			// 0. bounty
				
			case 0:
					// A bounty ad pays adDia dia and restarts the dia timer when more than
					// diaCooltime has passed. Otherwise it pays adBounty gold, with a 5 in 100
					// chance of ten times as much: 360 becomes 3600.
					if ( GM.diaChargeGapSec > diaCooltime )
					{	player.dia	+= adDia;
						GM.initLastDiaChargeTime();

						GM.showMessagePopup
						(	LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_surprise ) +
							GM.numString( adDia ) +
							LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_diaGet )
						);
					}
					else
					{	if ( UnityEngine.Random.Range( 0, 100 ) < 5 )
						{	adBounty *= 10;
						}

						GM.gold += adBounty;
						GM.setPlayerStat();

						GM.showMessagePopup( GM.numString(adBounty) + LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_bountyGet ) );
					}

					// 보상 중복 수령 방지
					player.isBountyAdWatched = true;
					
					break;

			// 1. heart
			
			case 1:
					player.heart++;
					
					GM.showMessagePopup( "1" + LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_heartGet ) );

					break;

			// 2. buff
			
			case 2:
					// The buff becomes 1 or 2 with even odds, and the popup says which. onAdAsk
					// and updateBtnAds treat any nonzero buff as taken.
					if ( UnityEngine.Random.Range( 0, 100 ) < 50 )
					{	player.buff = 1;

						GM.showMessagePopup( "+20%" + LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_buffDamageGet ) );
					}
					else
					{	player.buff = 2;

						GM.showMessagePopup( "+20%" + LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_buffHealthGet ) );
					}

					break;
		}

		// For every channel, the ad charge time resets and the state is saved before the labels
		// and buttons refresh.
		GM.initLastAdChargeTime();
		player.isVideoAdFirstWatched = true;
		player.saveEtc();
		PlayerPrefs.Save();

		updateDetail();
		updateUpgrade();
		updateResource();

		hideAdAsk();

		SM.playSFX( SoundManager.SFX.start, false );

		// Two seconds later the bounty get popup is hidden, whichever channel ran.
		yield return new WaitForSeconds( 2f );

		GM.hideBountyGetPopup();

		yield return null;
	}

	public	void	onDiaPaidForGold()
	{	// try upgrading
		// Raises the selected item one level and updates stats as onUpgrade does, but takes no
		// gold from GM.gold here.
		GM.itemLevels[cursorId]++;
		player.level++;

		GM.updatePlayerStat();
		GM.setPlayerStat();
		
		PlayerPrefs.Save();

		updateResource();
		updateDetail();
		updateUpgrade();

		SM.playSFX( SoundManager.SFX.click, false );
	}

	/// <summary>
	/// Set by onBattle when hearts ran out, so onDiaPaidForHeart knows whether to start that battle
	/// and from which stage.
	/// </summary>
	bool isForBattle;
	bool isFromLastStage;
	public	void	onDiaPaidForHeart()
	{	if ( isForBattle )
		{	player.heart--;
			player.saveEtc();
			PlayerPrefs.Save();

			updateResource();

			GM.startBattle( isFromLastStage );

			SM.playSFX( SoundManager.SFX.start, false );
		}
		else
		{	updateResource();
			
			SM.playSFX( SoundManager.SFX.click, false );
		}
	}

	// PRIVATE
	void	checkInput()
	{	clearInput();

		// keyboard
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{	isPressed_back = true;
		}
	}

	void	clearInput()
	{	isPressed_item = false;
		
		isPressed_battle = false;
		isPressed_battle_lv1 = false;
		isPressed_upgrade = false;
		
		isPressed_back = false;
		
		isPressed_upgrade_cheat = false;
	}

	string	getItemRateText( float _rate )
	{	Str.clear();
		// Draws one plus per step of the rate: the count is rate × 5 − 1.5, cut to int. So 1.0
		// gives 3, 1.4 gives 5, and anything below 0.5 gives none.
		for ( int i = 0; i < (int)( _rate * 5 - 1.5f ); i++ )
		{	Str.add( "+" );
		}
		
		return Str.get();
	}
}
