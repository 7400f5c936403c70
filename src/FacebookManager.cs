/*
 * Runs the victory-share and purchase-share popups and grants their rewards. init starts FB setup
 * when the network is connected, initialises NPBinding.Twitter and encodes sampleTexture to PNG. A
 * victory share opens goAskPopup with a bounty: Twitter opens a browser intent and grants the
 * bounty at once, while Facebook shows the last capture from takeScreenshot, waits for
 * onPostOrNot, then passes through FB.Init/FB.Login callbacks to upload imageByte and grant
 * postBounty on success. postAuto follows the same wait-and-login path with sampleImageByte and
 * grants diamonds instead. Both flows share postOrNot and message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FacebookManager : MonoBehaviour {
  /// <summary>
  /// ShareWithTwitter appends the text and lang query parameters to this base address.
  /// </summary>
  private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";

  /// <summary>
  /// Assigned in Awake, so the most recently awakened instance is the one other scripts reach.
  /// </summary>
  public static FacebookManager instance;

  public Texture2D sampleTexture;
  /// <summary>
  /// Filled by init from sampleTexture and uploaded by coPostAuto; it stays null until init reaches
  /// that step.
  /// </summary>
  private byte[] sampleImageByte;

  [SerializeField] private GameObject goAskPopup;
  [SerializeField] private Text txtAskPopup;
  [SerializeField] private GameObject goPostingPopup;
  [SerializeField] private RawImage imgPostingPopup;
  [SerializeField] private InputField inputPostingPopup;
  [SerializeField] private GameObject goResultPopup;
  [SerializeField] private Text txtResultPopup;
  [SerializeField] private GameObject goWaitingPopup;

  [SerializeField]
  private GameObject goAutoPostingPopup;
  [SerializeField]
  private RawImage imgAutoPostingPopup;
  [SerializeField]
  private InputField inputAutoPostingPopup;
  [SerializeField]
  private GameObject goAutoResultPopup;
  [SerializeField]
  private Text txtAutoResultPopup;

  /// <summary>
  /// askToPost_facebook and askToAutoPost set this to -1 and poll it until onPostOrNot stores an
  /// answer.
  /// </summary>
  private int postOrNot = 0; // -1 wait, 0 no, 1 yes
  /// <summary>
  /// Computed by showAskPopup and granted by onTwitter or callbackPostScreenshot.
  /// </summary>
  private float postBounty;

  private bool isTwitterInitialised = false;
  /// <summary>
  /// Copied from the posting popup's input field once the user confirms, then sent with the image.
  /// </summary>
  private string message;

  /// <summary>
  /// Set by showAskPopup and cleared only when showResult finishes.
  /// </summary>
  public bool isPopupOpen = false;

  private string consoleLog;

  private void Awake()
  {
    instance = this;
  }

  // Use this for initialization
  void Start () {
    // Every popup starts hidden, so each one appears only when its flow activates it.
    goAskPopup.SetActive(false);
    goPostingPopup.SetActive(false);
    goResultPopup.SetActive(false);
    goAutoPostingPopup.SetActive(false);
    goAutoResultPopup.SetActive(false);
    goWaitingPopup.SetActive(false);
  }

  /// <summary>
  /// Each step is separated by a yielded frame, so the caller must run this as a coroutine. The
  /// Twitter result is only written to the debug log.
  /// </summary>
  public IEnumerator init()   // 페이스북 초기화
  {
    DebugManager.add("FacebookManager.init");
    StartCoroutine(CallFBInit());

    yield return null;

    DebugManager.add("FacebookManager.init : NP.Twitter.Initialize");
    bool _isTwitterInited = NPBinding.Twitter.Initialise();
    DebugManager.add("FacebookManager.init : isTwitterInitialised = " + _isTwitterInited);

    yield return null;

    DebugManager.add("FacebookManager.init : prepare sampleImageByte");
    // EncodeToPNG needs sampleTexture to be readable.
    sampleImageByte = sampleTexture.EncodeToPNG();
    DebugManager.add("FacebookManager.init : done");

    yield return null;
  }

  IEnumerator CallFBInit()
  {
    DebugManager.add("FacebookManager.CallFBInit : test connectivity");
    // When offline, no FB.Init is requested here; the share flows call FB.Init later if
    // FB.IsInitialized is still false.
    if (NPBinding.NetworkConnectivity.IsConnected == true)
    {
      DebugManager.add("FacebookManager.CallFBInit : isconnected");
      DebugManager.add("FacebookManager.CallFBInit : FB.Init");
      FB.Init(OnInitComplete, OnHideUnity);
      DebugManager.add("FacebookManager.CallFBInit : done");
    }

    yield return null;
  }

  /// <summary>
  /// Callback for the startup FB.Init: it only logs the activation event and requests no login.
  /// </summary>
  void OnInitComplete()
  {
    DebugManager.add("FacebookManager : FB.Initialized = " + FB.IsInitialized);
    if (FB.IsInitialized == true)
    {
      DebugManager.add("FacebookManager : report FB.ActivatedApp");
      FB.AppEvents.LogEvent("fb_mobile_activate_app");
      DebugManager.add("FacebookManager : FB.ActivatedApp reported");
    }
  }

  /// <summary>
  /// FB.Init callback for the victory flow, used when FB was not initialised yet: it logs
  /// activation, then requests login with LoginCallback, or shows the loginFailed result.
  /// </summary>
  void OnInitCompletePost()
  {
    if (FB.IsInitialized == true)
    {
      FB.AppEvents.LogEvent("fb_mobile_activate_app");
      FB.Login("email,user_friends,public_profile,publish_actions", LoginCallback); 
    }
    else
    {
      StartCoroutine( showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_loginFailed)) );
    }
  }

  /// <summary>
  /// Same as OnInitCompletePost but routes to autoLoginCallback for the purchase flow.
  /// </summary>
  void OnInitCompleteAuto()
  {
    if (FB.IsInitialized == true)
    {
      FB.AppEvents.LogEvent("fb_mobile_activate_app");
      FB.Login("email,user_friends,public_profile,publish_actions", autoLoginCallback);
    }
    else
    {
      StartCoroutine(showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_loginFailed)));
    }
  }

  /// <summary>
  /// Passed as the second argument to each FB.Init here; it only prints.
  /// </summary>
  void OnHideUnity(bool isGameShown)
  {
    print("Is game showing? " + isGameShown);
  }

  void OnResume()
  {
  }

  public void ShareWithTwitter()
  {    
    // The localized template and snsLink are combined by Str.New.
    string sendMessage = Str.New(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_twitter_message), GameManager.instance.snsLink);
    string languageType;

    // Korean maps to "kor", Japanese to "jap" and every other language to "en".
    switch (LanguageManager.instance.language)
    {
      case LanguageManager.LANGUAGE.Korean:
        {
          languageType = "kor";
          break;
        }
      case LanguageManager.LANGUAGE.Japanese:
        {
          languageType = "jap";
          break;
        }
      default:
        {
          languageType = "en";
          break;
        }
    }
    // Both query values are escaped, so spaces or '&' in the message cannot break the query
    // string.
    Application.OpenURL(TWITTER_ADDRESS +
        "?text=" + WWW.EscapeURL(sendMessage) +
        "&lang=" + WWW.EscapeURL(languageType));
  }

  void Update()
  {
    // The Menu key opens the Twitter share directly, with no bounty or analytics.
    if (Input.GetKeyDown(KeyCode.Menu))
    {
      ShareWithTwitter();
    }
  }

  public void showAskPopup( int _level )
  {
    isPopupOpen = true;

    goAskPopup.SetActive(true);
    // Moving the popup to last sibling draws it above its siblings.
    goAskPopup.transform.SetAsLastSibling();

    GameManager.instance.takeFocus(GameManager.UI_FOCUS.popupPost_ask);

    // The stage reward is rounded before scaling; for example a reward of 12.4 becomes 12, so
    // postBounty is 300.
    postBounty = Mathf.Round(Monster.instance.calculateRewardBounty(GameManager.instance.lastStage)) * 25;

    txtAskPopup.text = Str.New(
          LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_message_1),
          GameManager.instance.numString(postBounty),
          LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_message_2)
        );
  }

  public void onFacebook()   // 페이크 포스팅 페이스북으로 공유
  {
    // The ask popup releases focus here before askToPost_facebook takes focus for the posting
    // popup.
    goAskPopup.SetActive(false);
    GameManager.instance.releaseFocus();
    SoundManager.instance.playSFX(SoundManager.SFX.click);

    StartCoroutine(askToPost_facebook());
  }
  public void onTwitter()   // 트위터로 공유
  {
    goAskPopup.SetActive(false);
    GameManager.instance.releaseFocus();
    SoundManager.instance.playSFX(SoundManager.SFX.click);
    // The bounty is granted as soon as the Twitter page opens; nothing here checks that a tweet
    // was sent.
    AnalyticsManager.instance.report(AnalyticsManager.INDUCE.shareBossKilled, true);
    ShareWithTwitter();
    Player.instance.getBounty(postBounty, true);
    GameManager.instance.showMessagePopup(Str.New(GameManager.instance.numString(postBounty), LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_bountyGet)));
    GameManager.instance.setPlayerStat();
    // Saved right after setPlayerStat so the granted bounty persists.
    PlayerPrefs.Save();

    StartCoroutine(showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_done)));
  }
  public void onLater()  // 페이크 포스팅 하지 않기
  {
    goAskPopup.SetActive(false);
    GameManager.instance.releaseFocus();
    SoundManager.instance.playSFX(SoundManager.SFX.back);
    AnalyticsManager.instance.report(AnalyticsManager.INDUCE.shareBossKilled, false);
    StartCoroutine(showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_cancel)));
  }

  IEnumerator askToPost_facebook()
  {
    inputPostingPopup.text = string.Empty;
    goPostingPopup.SetActive(true);
    // Shows tex, the last capture from coTakeScreenshot.
    imgPostingPopup.texture = tex;
    GameManager.instance.takeFocus(GameManager.UI_FOCUS.popupPost_facebook);

    postOrNot = -1;
    // Polls every 0.2 seconds until onPostOrNot replaces the -1.
    while (postOrNot == -1)
    {
      yield return new WaitForSeconds(0.2f);
    }
    goPostingPopup.SetActive(false);
    GameManager.instance.releaseFocus();

    if (postOrNot == 1)  // postOrNot == 1, post
    {
      AnalyticsManager.instance.report(AnalyticsManager.INDUCE.shareBossKilled, true);
      // Read after the popup closes; hiding it leaves the typed text in place.
      message = inputPostingPopup.text;
      // An initialised FB goes straight to login; otherwise login waits for OnInitCompletePost.
      if (FB.IsInitialized == true)
      {
        FB.Login("email,user_friends,public_profile,publish_actions", LoginCallback);
      }
      else
      {
        FB.Init(OnInitCompletePost, OnHideUnity);
      }
    }
    else  // postOrNot == 0, not post
    {
      AnalyticsManager.instance.report(AnalyticsManager.INDUCE.shareBossKilled, false);
      StartCoroutine(showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_cancel)));
    }
  }

  public void onPostOrNot( int _answer )
  {
    // Any value other than -1 ends the wait, and any value other than 1 is treated as "no";
    // passing 2, for example, cancels.
    postOrNot = _answer;
    // _answer == 1, yes
    // _answer == 0, no
    SoundManager.instance.playSFX((_answer == 1) ? SoundManager.SFX.click : SoundManager.SFX.back);
  }

  void LoginCallback(FBResult result)
  {
    // A non-null Error leads to posting; without an Error, posting happens only if FB.IsLoggedIn,
    // otherwise the loginFailed result is shown.
    if (result.Error != null)
    {
      print("Login success");
      startPostScreenshot();
    }
    else
    {
      if (!FB.IsLoggedIn)
      {
        print("login fail");
        StartCoroutine(showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_loginFailed)));
      }
      else
      {
        print("logged in with error");
        startPostScreenshot();
      }
    }
  }

  /// <summary>
  /// Hides the waiting popup, shows the result for two seconds, then clears isPopupOpen.
  /// </summary>
  IEnumerator showResult( string _text )
  {
    txtResultPopup.text = _text;

    goWaitingPopup.SetActive(false);
    goResultPopup.SetActive(true);
    yield return new WaitForSeconds(2.0f);
    goResultPopup.SetActive(false);
    isPopupOpen = false;
  }

  public bool IsFBLogin()
  {
    return FB.IsLoggedIn;
  }


  /// <summary>
  /// Both are filled by coTakeScreenshot: imageByte is what postScreenshot uploads and tex is shown
  /// in the posting popup.
  /// </summary>
  private byte[] imageByte;
  private Texture2D tex;
  //스크린샷
  public void takeScreenshot(bool _isCritical)
  {
    StartCoroutine(coTakeScreenshot(_isCritical));
  }

  IEnumerator coTakeScreenshot(bool _isCritical)
  {
    // Waiting for end of frame lets ReadPixels copy the fully rendered frame.
    yield return new WaitForEndOfFrame();
    // The texture is sized to the current screen, so a later screen size or orientation produces a
    // different image size. Each call replaces tex, releasing the previous one, and imageByte.
    if (tex != null) Destroy(tex);
    tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
    // Copies the whole screen from the bottom-left origin, and Apply uploads the pixels before
    // encoding.
    tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
    tex.Apply();

    imageByte = tex.EncodeToPNG();
    yield return null;
  }

  //스크린샷 포스팅
  IEnumerator postScreenshot()
  {
    // The PNG goes under the "image" field with message alongside; callbackPostScreenshot receives
    // the result.
    WWWForm wwwForm = new WWWForm();
    wwwForm.AddBinaryData("image", imageByte, "TimingHero.png");
    wwwForm.AddField("message", message);
    FB.API("me/photos?access_tokken=YOUR_APP_ID|YOUR_APP_SECRET", Facebook.HttpMethod.POST, callbackPostScreenshot, wwwForm);

    print("photo done");
    yield return null;
  }

  /// <summary>
  /// On error it prints the error and shows the failed result; otherwise it grants postBounty,
  /// saves and shows success.
  /// </summary>
  void callbackPostScreenshot( FBResult result )
  {
    if (result.Error != null)
    {
      StartCoroutine(showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_failed)));
      print(result.Error);
    }
    else
    {
      Player.instance.getBounty(postBounty, true);
      GameManager.instance.showMessagePopup(Str.New(GameManager.instance.numString(postBounty), LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_bountyGet)));
      GameManager.instance.setPlayerStat();
      PlayerPrefs.Save();

      StartCoroutine(showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_success)));
    }
  }

  public void startPostScreenshot()
  {
    StartCoroutine(postScreenshot());
  }

  /// <summary>
  /// Shows the cancel result, and through showResult hides the waiting popup.
  /// </summary>
  public void onSkipWaiting()  // skip waiting and wait
  {
    SoundManager.instance.playSFX(SoundManager.SFX.back);
    StartCoroutine(showResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_cancel)));
  }

  /// <summary>
  /// Stored by postAuto for the prefilled text and for the tenth granted in callbackPostAuto.
  /// </summary>
  private int postDia = 0;
  /// <summary>
  /// _dia is the purchased amount. It appears in the prefilled message, and a tenth of it is
  /// granted on success and shown in the popup.
  /// </summary>
  public void postAuto( int _dia )
  {
    postDia = _dia;
    StartCoroutine(askToAutoPost());
  }

  IEnumerator askToAutoPost()
  {
    // The prefilled message holds postDia and snsLink and can be edited before posting.
    inputAutoPostingPopup.text =
      LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_sharePurchasing_facebook_message_1) +
      GameManager.instance.numString(postDia) +
      LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_sharePurchasing_facebook_message_2) +
      GameManager.instance.snsLink;

    goAutoPostingPopup.SetActive(true);
    goAutoPostingPopup.transform.SetAsLastSibling();
    // The purchase share always shows sampleTexture rather than a screen capture.
    imgAutoPostingPopup.texture = sampleTexture;

    GameManager.instance.takeFocus(GameManager.UI_FOCUS.popupPost_auto);

    postOrNot = -1;
    // Same polling as the victory flow; onPostOrNot supplies the answer.
    while (postOrNot == -1)
    {
      yield return new WaitForSeconds(0.2f);
    }
    goAutoPostingPopup.SetActive(false);
    GameManager.instance.releaseFocus();

    if (postOrNot == 1)  // postOrNot == 1, post
    {
      message = inputAutoPostingPopup.text;
      if (FB.IsInitialized == true)
      {
        FB.Login("email,user_friends,public_profile,publish_actions", autoLoginCallback);
      }
      else
      {
        FB.Init(OnInitCompleteAuto, OnHideUnity);
      }
    }
    else  // postOrNot == 0, not post
    {
      StartCoroutine(showAutoResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_cancel)));
    }

  }

  /// <summary>
  /// Same branching as LoginCallback, but it leads to startPostAuto and reports through
  /// showAutoResult.
  /// </summary>
  void autoLoginCallback(FBResult _result)
  {
    if (_result.Error != null)
    {
      print("Login success");
      startPostAuto();
    }
    else
    {
      if (!FB.IsLoggedIn)
      {
        print("login fail");
        StartCoroutine(showAutoResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_loginFailed)));
      }
      else
      {
        print("logged in with error");
        startPostAuto();
      }
    }
  }

  void startPostAuto()
  {
    StartCoroutine(coPostAuto());
  }

  IEnumerator coPostAuto()
  {
    WWWForm wwwForm = new WWWForm();
    // Uploads sampleImageByte, so init must have completed its encoding step first.
    wwwForm.AddBinaryData("image", sampleImageByte, "TimingHero.png");
    wwwForm.AddField("message", message);
    FB.API("me/photos?access_tokken=YOUR_APP_ID|YOUR_APP_SECRET", Facebook.HttpMethod.POST, callbackPostAuto, wwwForm);

    print("auto done");
    print(FB.IsInitialized);
    yield return null;
  }

  void callbackPostAuto(FBResult _result)
  {
    if (_result.Error != null)
    {
      StartCoroutine(showAutoResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_failed)));
      print(_result.Error);
    }
    else
    {
      // Grants a tenth of postDia, rounded half up. For example, 25 gives 2.5 + 0.5 = 3.0, so 3 is
      // granted, while 24 gives 2.9, so 2 is granted. The popup below shows this granted amount.
      int bonusDia = (int)(postDia / 10.0f + 0.5f);
      // Diamonds are added directly to Player.dia and persisted through saveEtc followed by
      // PlayerPrefs.Save.
      Player.instance.dia += bonusDia;
      GameManager.instance.showMessagePopup(Str.New(GameManager.instance.numString(bonusDia), LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_diaGet)));
      Player.instance.saveEtc();
      PlayerPrefs.Save();

      // Refreshes the resource display of the current scene; any other state gets no refresh.
      if (GameManager.instance.state == GameManager.STATE.selectHero) HeroScene.instance.updateResource();
      else if (GameManager.instance.state == GameManager.STATE.upgrade) UpgradeScene.instance.updateResource();
      else if (GameManager.instance.state == GameManager.STATE.result) ResultScene.instance.updateResource();

      StartCoroutine(showAutoResult(LanguageManager.instance.getText(LanguageManager.TEXTKEY.popup_shareVictory_result_success)));
    }
  }

  /// <summary>
  /// Unlike showResult, it leaves goWaitingPopup and isPopupOpen untouched.
  /// </summary>
  IEnumerator showAutoResult(string _text)
  {
    txtAutoResultPopup.text = _text;
    goAutoResultPopup.SetActive(true);
    goAutoResultPopup.transform.SetAsLastSibling();
    yield return new WaitForSeconds(2.0f);
    goAutoResultPopup.SetActive(false);
  }
}
