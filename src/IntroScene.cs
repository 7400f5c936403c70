/*
 * Plays the intro as four pages, 0 to 3. Each page starts animation ui_intro_cut_N and prints that
 * page's script text, typed letter by letter or, for Arabic, shown whole. After page 3, or when
 * Escape is pressed, GameManager moves to the begin state. Holding the mouse button shortens the
 * waits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class IntroScene : MonoBehaviour
{
	public static IntroScene instance;

	GameManager GM;
	SoundManager SM;

	public Animator btnStart;
	public Text[] letters;
	/// <summary>
	/// One delay set, indexed as: 0 per letter, 1 space, 2 comma or period, 3 line break, 4 wait
	/// before the text, 5 wait after it.
	/// </summary>
	float[][] typeDelays =		{ new float[]{ 0.1f, 0.1f, 0.5f, 1f,  2f,   5f} };

	string letterString;

	int page;
	float typeDelay;
	[HideInInspector] public Animation anim;

	bool isPressed_start;
	bool isHold_start;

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
	}

	public void init ()
	{
		btnStart.gameObject.SetActive(true);
		btnStart.SetTrigger("Normal");
		clearInput();

		page = 0;
		showContents();
	}

	void showContents ()
	{
		// Pages run 0 to 3, so a page of 4 or more starts nothing.
		if(page >= 4)
			return;

		anim.Play("ui_intro_cut_"+page.ToString());
		if(LanguageManager.instance.language != LanguageManager.LANGUAGE.Arabic)
			StartCoroutine("typeLetters", 0);
		else
			StartCoroutine("showLetters", 0);
	}

	IEnumerator typeLetters (int _id)
	{
		letters[_id].gameObject.SetActive(true);
		letters[_id].text = string.Empty;
		Str.clear();
		int _delaySet = 0;

		// The hold state is sampled when the wait starts: a held button turns the 2 s pre-wait
		// into 0.4 s.
		yield return new WaitForSeconds(typeDelays[_delaySet][4] * (isHold_start? 0.2f:1));

		letterString = LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.intro_script_0+page));

		for (int i = 0; i < letterString.Length; i++){ 
			string _letter = letterString[i].ToString();

			// "@" in the script marks a line break and is typed as "\n".
			if(_letter == "@")
				Str.add("\n");
			else
				Str.add(_letter);

			letters[_id].text = Str.get();
			// Input is also polled inside the loop, so a held mouse button speeds up the very next
			// delay.
			checkInput();

			switch(_letter == "@" ? "\n" : _letter)
			{
			case "\n":
				typeDelay = typeDelays[_delaySet][3];
				break;
			
			case ",":
				typeDelay = typeDelays[_delaySet][2];
				break;

			case ".":
				typeDelay = typeDelays[_delaySet][2];
				break;

			case " ":
				typeDelay = typeDelays[_delaySet][1];
				break;

			default:
				typeDelay = typeDelays[_delaySet][0];
				break;
			}

			// Holding cuts each character delay to 30%: a comma's 0.5 s becomes 0.15 s.
			typeDelay *= isHold_start? 0.3f:1;

			yield return new WaitForSeconds(typeDelay);
		}

		yield return new WaitForSeconds(typeDelays[_delaySet][5] * (isHold_start? 0.2f:1));

		// Each finished page starts the next through showContents, and page 3 ends the intro.
		if(page < 3){
			page += 1;
			showContents();
		}
		else
			GM.setState(GameManager.STATE.begin, 1);
	}

	IEnumerator showLetters (int _id)
	{
		letters[_id].gameObject.SetActive(true);
		letters[_id].text = string.Empty;
		Str.clear();
		int _delaySet = 0;

		yield return new WaitForSeconds(typeDelays[_delaySet][4] * (isHold_start? 0.2f:1));

		letterString = LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.intro_script_0+page));
		letters[_id].text = letterString;

		yield return new WaitForSeconds(typeDelays[_delaySet][5] * (isHold_start? 0.2f:1));

		if(page < 3){
			page += 1;
			showContents();
		}
		else
			GM.setState(GameManager.STATE.begin, 1);
	}

	void Update ()
	{
		if(GM.state != GameManager.STATE.intro)
			return;

		checkInput();

		if (isPressed_start){
			onStart();
		}
	}

	public void onStart ()
	{
		// The state check stops a second call from switching state again once the intro has left
		// the intro state.
		if(GM.state != GameManager.STATE.intro)
			return;

		GM.setState(GameManager.STATE.begin, 1);
		SM.playSFX(SoundManager.SFX.start);
	}

	void checkInput ()
	{
		clearInput();

		if (Input.GetKeyDown(KeyCode.Escape))
			isPressed_start = true;

		// GetMouseButton reports the button being held, not just pressed, so fast-forward lasts
		// while it is down.
		if (Input.GetMouseButton(0))
			isHold_start = true;
	}

	void clearInput ()
	{
		isPressed_start = false;
		isHold_start = false;
	}
}
