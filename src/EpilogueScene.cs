/*
 * Plays the epilogue for the current hero, writing the letter out one character at a time with
 * pauses after punctuation, then shows a button that moves on to the credits. init hides that
 * button and starts a coroutine; for Arabic the whole text appears at once instead of being typed.
 * Holding the mouse shortens the waits, and Escape or the button leads to onStart.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EpilogueScene : MonoBehaviour {
	public static EpilogueScene instance;

	GameManager GM;
	SoundManager SM;

	public Animator btnStart;
	public Text[] letters;
	string letterString;
	bool isSkipPressed;

	[HideInInspector]
	public Animation anim;

	/// <summary>
	/// Delay set: index 0 is a normal character, 1 a space, 2 a comma or period, 3 a line break, 4
	/// the wait before the text and 5 the wait after it.
	/// </summary>
	float[][] typeDelays = new float[][]{new float[]{0.1f, 0.1f, 0.5f, 1, 2, 1}};
	float typeDelay;

	void Awake(){
		instance = this;
		anim = GetComponent<Animation>();
	}

	// Use this for initialization
	void Start () {
		setup();
	}

	void setup(){
		GM = GameManager.instance;
		SM = SoundManager.instance;
	}

	public void init(){
		btnStart.gameObject.SetActive(false);
		btnStart.SetTrigger("Normal");

		clearInput();

		isSkipPressed = false;

		showContents();
	}

	public void clearText(){
		letters[0].text = string.Empty;
	}

	void showContents(){
		anim.Play("ui_epilogue");

		// Arabic skips the per-character typing and sets the whole string in showLetters.
		if(LanguageManager.instance.language != LanguageManager.LANGUAGE.Arabic){
			StartCoroutine ("typeLetters", 0);
		}else{
			StartCoroutine ("showLetters", 0);
		}
	}
	IEnumerator typeLetters(int _id){
		letters[_id].gameObject.SetActive(true);
		letters[_id].text = string.Empty;

		Str.clear();

		int _delaySet = 0;

		yield return new WaitForSeconds(typeDelays[_delaySet][4]);

		// Each hero's letter key is an offset from epilogue_script_newbie by playerId.
		letterString = LanguageManager.instance.getText(LanguageManager.TEXTKEY.epilogue_script_newbie+Player.instance.playerId);
		for(int i=0;i<letterString.Length;i++){
			var _letter = letterString[i].ToString();
			// An @ in the text stands for a line break, and the switch below waits as for one.
			if(_letter == "@"){
				Str.add("\n");
			}else{
				Str.add(_letter);
			}
			letters[_id].text = Str.get();

			checkInput();

			// For "Hi, you." the waits are 0.1, 0.1, then 0.5 after the comma, 0.1 after the
			// space, and 0.5 after the period.
			switch(_letter == "@" ? "\n" : _letter){
				case "\n":
					typeDelay = typeDelays[_delaySet][3]; break;
				case ",": 
					typeDelay = typeDelays[_delaySet][2]; break;
				case ".": 
					typeDelay = typeDelays[_delaySet][2]; break;
				case " ":
					typeDelay = typeDelays[_delaySet][1]; break;
				default:
					typeDelay = typeDelays[_delaySet][0]; break;
			}

			// Holding the mouse cuts each wait to 30 percent, so a 0.5 comma pause becomes 0.15.
			typeDelay *= isHold_start ? 0.3f : 1;
			yield return new WaitForSeconds(typeDelay);
		}

		checkInput();

		typeDelay = typeDelays[_delaySet][5];
		typeDelay *= isHold_start ? 0.3f : 1;
		yield return new WaitForSeconds(typeDelay);

		btnStart.gameObject.SetActive(true);
	}
	IEnumerator showLetters(int _id){
		letters[_id].gameObject.SetActive(true);
		letters[_id].text = string.Empty;

		Str.clear();

		int _delaySet = 0;

		// Here a held button cuts the wait to 20 percent rather than 30.
		yield return new WaitForSeconds(typeDelays[_delaySet][4] * (isHold_start ? 0.2f : 1));
		
		letterString = LanguageManager.instance.getText(LanguageManager.TEXTKEY.epilogue_script_newbie+Player.instance.playerId);
		letters[_id].text = letterString;

		yield return new WaitForSeconds(typeDelays[_delaySet][5] * (isHold_start ? 0.2f : 1));

		checkInput();

		typeDelay = typeDelays[_delaySet][5];
		typeDelay *= isHold_start ? 0.3f : 1;
		yield return new WaitForSeconds(typeDelay);

		btnStart.gameObject.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if(GM.state != GameManager.STATE.epilogue){
			return;
		}

		checkInput();

		if(isPressed_start){
			onStart();
		}
	}

	public void onStart(){
		// Runs once per init: isSkipPressed blocks a second switch to the credits.
		if(GM.state != GameManager.STATE.epilogue || isSkipPressed){
			return;
		}

		isSkipPressed = true;
		GM.setState(GameManager.STATE.credits, 1.0f);
		SM.playSFX(SoundManager.SFX.start);
	}

	bool isPressed_start;
	bool isHold_start;
	/// <summary>
	/// Escape sets a one-frame press and the left mouse button sets a hold; both start cleared on
	/// each call.
	/// </summary>
	void checkInput(){
		clearInput();

		if(Input.GetKeyDown(KeyCode.Escape)){
			isPressed_start = true;
		}
		if(Input.GetMouseButton(0)){
			isHold_start = true;
		}
	}
	void clearInput(){
		isPressed_start = false;
		isHold_start = false;
	}
}
