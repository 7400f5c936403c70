/*
 * Drives the title screen. Update reads Escape only while GameManager is in the title state and
 * routes the key by the focused UI. Public button handlers start the game, open sign-in gated
 * platform features, run cloud load and save, and redeem coupons. Popups and the blocking cover go
 * through GameManager.takeFocus, and each popup opened here is closed with a matching
 * releaseFocus. Platform features call NpManager.signIn first when the player is not signed in,
 * and act only if sign-in succeeds.
 */
using UnityEngine;

public class TitleScene : MonoBehaviour
{	/********************
	 * Variables
	 ********************/
	// instance
	public	static	TitleScene	instance;

	// manager
	GameManager		GM;
	SoundManager	SM;

	// UI
	public Animator	btnStart;
	
	[SerializeField]	GameObject	goGameplay;
	[SerializeField]	GameObject	goAskCloud;
	[SerializeField]	GameObject	goAskCoupon;
	[SerializeField]	UnityEngine.UI.InputField		couponInput;

	// components
	[HideInInspector]	public	Animation	anim;

	// input schema
	bool	isPressed_start;
	bool	isPressed_quit;


	/********************
	 * Methods
	 ********************/
	// base
	void Awake()
	{	instance = this;
		// Awake only publishes the instance. Manager references are cached later, in setup from
		// Start.
		anim = GetComponent<Animation>();
	}

	void Start()
	{	setup();
	}

	// setup
	void setup()
	{	// manager
		// Cached in Start rather than Awake, so the manager singletons in the scene have already
		// run their own Awake.
		GM = GameManager.instance;
		SM = SoundManager.instance;
	}

	// init
	public	void	init()
	{	btnStart.SetTrigger("Normal");

		// init resets the start button animation and hides all three popups, so the title opens
		// with no popup showing.
		goGameplay.SetActive( false );
		goAskCloud.SetActive( false );
		goAskCoupon.SetActive( false );
	}

	void OnEnable()
	{
	}

	void Update()
	{
		// check scene state
		if ( GM.state != GameManager.STATE.title )
		{	return;
		}

		// control
		checkInput();

		if ( isPressed_start )
		{	onStart();
		}

		// Escape is routed by the focused UI. With only the scenes focused, it calls onPause when
		// the game is paused and quits otherwise. With the cloud or coupon popup in front, it
		// closes that popup instead. Any other focus value ignores the key.
		if ( isPressed_quit )
		{	if ( GM.getFocusedUI() == GameManager.UI_FOCUS.scenes )
			{	if ( GameManager.instance.isPaused )
				{	GameManager.instance.onPause();
				}
				else
				{	Application.Quit();
				}
			}
			else if ( GM.getFocusedUI() == GameManager.UI_FOCUS.popupCloud )
			{	onCloudCancel();
			}
			else if ( GM.getFocusedUI() == GameManager.UI_FOCUS.popupCoupon )
			{	onCancelAskCoupon();
			}
		}
	}

	// buttons
	public	void	onStart()
	{	if ( GM.state != GameManager.STATE.title )
		{	return;
		}

		// The state check at the top of this method means a second press is ignored once the state
		// has left title.
		GM.setState( GameManager.STATE.selectHero );

		SM.playSFX( SoundManager.SFX.start, false );
	}

	public	void	onGameplay()
	{
		// Toggles the gameplay panel. When the player is not signed in, it signs in first and
		// toggles only on success, so a failed sign-in leaves the panel as it was.
		if ( NpManager.instance.checkSignedIn() )
		{	goGameplay.SetActive( !goGameplay.activeSelf );

			return;
		}
		
		NpManager.instance.signIn(
			delegate( bool _success )
			{	if ( _success )
				{	goGameplay.SetActive( !goGameplay.activeSelf );
				}
			}
		);
	}

	public	void	onAchievement()
	{
		if ( NpManager.instance.checkSignedIn() )
		{	NpManager.instance.openAchievement();
			
			return;
		}

		NpManager.instance.signIn(
			delegate( bool _success )
			{	if ( _success )
				{	NpManager.instance.openAchievement();
				}
			}
		);
}

	public	void	onLeaderboard()
	{
		if ( NpManager.instance.checkSignedIn() )
		{	NpManager.instance.openLeaderboard();
			
			return;
		}
		
		NpManager.instance.signIn(
			delegate( bool _success )
			{	if ( _success )
				{	NpManager.instance.openLeaderboard();
				}
			}
		);
	}

	public	void	onAskCloud()
	{
		goAskCloud.SetActive( true );
		// Moved to the last sibling so it draws above the other UI under the same parent.
		goAskCloud.transform.SetAsLastSibling();
		
		SM.playSFX( SoundManager.SFX.click, false );
		
		GM.takeFocus( GameManager.UI_FOCUS.popupCloud );
	}

	public	void	onCloudLoad()
	{
		goAskCloud.SetActive( false );
		// The popup's focus is released before the cover takes focus, so the cover holds input
		// while the cloud call runs. The callback releases it again.
		GM.releaseFocus();

		GM.takeFocus( GameManager.UI_FOCUS.cover );
		GM.showCover();
		
		SM.playSFX( SoundManager.SFX.click, false );

		CloudManager.instance.load(
			( int _success ) =>
			{	GM.hideCover();
				GM.releaseFocus();

				// The callback's int is 1 for success and 0 for failure. Any other value closes
				// the cover and shows no message.
				if ( _success == 1 )
				{	GM.showMessagePopup( LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_resultCloud_load_success ) );
				}
				else if ( _success == 0 )
				{	GM.showMessagePopup( LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_resultCloud_load_failed ) );
				}
				else
				{}
			}
		);
	}
	
	public	void	onCloudSave()
	{
		goAskCloud.SetActive( false );
		GM.releaseFocus();

		GM.takeFocus( GameManager.UI_FOCUS.cover );
		GM.showCover();
		
		SM.playSFX( SoundManager.SFX.click, false );

		CloudManager.instance.save(
			( int _success ) =>
			{	GM.hideCover();
				GM.releaseFocus();

				if ( _success == 1 )
				{	GM.showMessagePopup( LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_resultCloud_save_success ) );
				}
				else if ( _success == 0 )
				{	GM.showMessagePopup( LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_resultCloud_save_failed ) );
				}
				else
				{}
			}
		);
	}

	public	void	onCloudCancel()
	{
		goAskCloud.SetActive( false );
		GM.releaseFocus();
		
		SM.playSFX( SoundManager.SFX.back, false );
	}

	public	void	onAskCoupon()
	{
		SoundManager.instance.playSFX( SoundManager.SFX.click, false );
		
		if ( NpManager.instance.checkSignedIn() )
		{	DebugManager.add( "already signedin - askcoupon" );

			goAskCoupon.SetActive( true );
			goAskCoupon.transform.SetAsLastSibling();
			// Both the field's text and its displayed text component are cleared, so no earlier
			// code shows when the popup reopens.
			couponInput.text = string.Empty;
			couponInput.textComponent.text = string.Empty;
			
			GM.takeFocus( GameManager.UI_FOCUS.popupCoupon );

			return;
		}
		
		NpManager.instance.signIn(
			delegate( bool _success )
			{	DebugManager.add( "now signedin - askcoupon" );

				if ( _success )
				{	goAskCoupon.SetActive( true );
					goAskCoupon.transform.SetAsLastSibling();
					couponInput.text = string.Empty;
					couponInput.textComponent.text = string.Empty;
					
					GM.takeFocus( GameManager.UI_FOCUS.popupCoupon );
				}
			}
		);
	}

	public	void	onSubmitCoupon()
	{
		SoundManager.instance.playSFX( SoundManager.SFX.click, false );

		WwwManager.instance.checkCoupon( couponInput.text,
			delegate( string _state, string _item )
			{	goAskCoupon.SetActive( false );
				// The popup closes and focus is released before the reply is checked, so the
				// reward or failure message appears over the title scene.
				GM.releaseFocus();

				// Only the exact state string SUCCESS grants the item; any other reply shows the
				// failure popup.
				if ( _state == "SUCCESS" )
				{	getCouponReward( _item );
				}
				else
				{	GM.showMessagePopup( LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_resultCoupon_failed ) );
				}
			}
		);
	}

	public	void	onCancelAskCoupon()
	{
		SoundManager.instance.playSFX( SoundManager.SFX.back, false );
		
		goAskCoupon.SetActive( false );
		GM.releaseFocus();
	}

	void	getCouponReward( string _item )
	{
		// The item code picks a fixed dia amount, for example DIA0210 gives 210. An unknown code
		// matches no case and gives no reward and no message.
		switch ( _item )
		{	case "DIA0001": getDia(   1 ); break;
			case "DIA0005": getDia(   5 ); break;
			case "DIA0020": getDia(  20 ); break;
			case "DIA0035": getDia(  35 ); break;
			case "DIA0210": getDia( 210 ); break;
			case "DIA0490": getDia( 490 ); break;
			case "DIA1120": getDia( 1120 ); break;
			case "DIA3150": getDia( 3150 ); break;
			case "DIA7000": getDia( 7000 ); break;

			case "REMOVE_AD": getRemoveAd(); break;
		}
	}

	void	getDia( int _dia )
	{	Player.instance.dia += _dia;
		// Saved through Player and then flushed with PlayerPrefs.Save, so the reward is written
		// right away.
		Player.instance.saveEtc();
		PlayerPrefs.Save();

		GM.showMessagePopup( GM.numString(_dia) + LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_diaGet ) );
	}

	void	getRemoveAd()
	{	Player.instance.isPassedInduce_3 = true;
		Player.instance.saveEtc();
		PlayerPrefs.Save();
		
		GM.showMessagePopup( LanguageManager.instance.getText( LanguageManager.TEXTKEY.popup_resultCoupon_removeAds ) );
	}

	public	void	onCredits()
	{
		GM.setState( GameManager.STATE.credits_fromTitle );

		SM.playSFX( SoundManager.SFX.start, false );
	}


	// PRIVATE
	void	checkInput()
	{	clearInput();

		// The flags are cleared every frame first, so a press counts only for the one frame
		// GetKeyDown reports it.
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{	isPressed_quit = true;
		}
	}

	void	clearInput()
	{	isPressed_start = false;

		isPressed_quit = false;
	}
}
