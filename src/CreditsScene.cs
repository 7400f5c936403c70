/*
 * Scrolls two credit layers upward together, faster while the mouse is held, and leaves for the
 * title or result screen when skipped. ready parks them at the top without moving; init starts
 * scrolling and records where the credits were opened from, which decides where onSkip goes.
 */
using UnityEngine;

public class CreditsScene : MonoBehaviour {
	public static CreditsScene instance;

	[SerializeField]
	Transform credits_under;
	[SerializeField]
	Transform credits;
	[SerializeField]
	GameObject btnSkip;

	[SerializeField]
	float scrollSpeed;
	[SerializeField]
	float scrollMax;

	[System.NonSerialized]
	public Animation anim;

	Vector3 scrollPosition;
	bool isToScroll;

	bool isHold_Skip;
	bool isFromTitleScene;
	
	bool isSkipPressed;

	void Awake(){
		instance = this;
		anim = GetComponent<Animation>();
		scrollPosition = Vector3.zero;
		isToScroll = false;
	}

	public void ready(){
		scrollPosition.y = 0;
		isToScroll = false;
	}
	public void init(bool _isFromTitleScene){
		scrollPosition.y = 0;
		isToScroll = true;
		isFromTitleScene = _isFromTitleScene;

		isSkipPressed = false;

		btnSkip.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		// Positions are written every frame, even when not scrolling, so the reset in ready shows
		// at once.
		credits.localPosition = scrollPosition;
		credits_under.localPosition = scrollPosition;

		if(!isToScroll){
			return;
		}

		checkInput();

		// With scrollSpeed 50 the credits move 50 units a second, or 250 while the mouse button is
		// held.
		scrollPosition.y += scrollSpeed * Time.deltaTime * (isHold_Skip ? 5 : 1);
		if(scrollPosition.y > scrollMax){
			// Passing scrollMax restarts from the top and also resets isSkipPressed and shows the
			// skip button again.
			init(isFromTitleScene);
		}
	}

	void checkInput(){
		isHold_Skip = false;
		if(Input.GetMouseButton(0)){
			isHold_Skip = true;
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			if(GameManager.instance.state == GameManager.STATE.credits_fromTitle || GameManager.instance.state == GameManager.STATE.credits){
				onSkip();
			}
		}
	}

	public void onSkip(){
		// isSkipPressed keeps repeated clicks or Escape presses from changing state more than
		// once.
		if(!isSkipPressed){
			if(isFromTitleScene){
				GameManager.instance.setState(GameManager.STATE.title, 1);
			}else{
				GameManager.instance.setState(GameManager.STATE.result, 1);
			}

			isSkipPressed = true;
			SoundManager.instance.playSFX(SoundManager.SFX.start);
		}
	}
}
