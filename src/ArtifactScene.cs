/*
 * Shows the player's artifact slots as a vertical list of buttons and, for the selected slot, its
 * localized description, level and thumbnail. Awake builds one button for every possible slot, and
 * Start (or preInit, if it runs first) caches the manager singletons and blanks the labels. init
 * resets the cursor and fits the list container to player.artifactSlot. A button selection reaches
 * onItem, which moves cursorId and refreshes the detail text, thumbnail and names through
 * updateDetail, while Escape returns to hero selection.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ArtifactScene : MonoBehaviour {
	public static ArtifactScene instance;

	GameManager GM;
	SoundManager SM;
	Player player;

	[HideInInspector]
	public Animation anim;

	public Transform items;
	public Text detail;
	public RawImage thumnail;

	int cursorId;

	public GameObject btnItemPrefab;
	Animator[] btnItems;
	Transform[] trnItems;

	float scrollDelayFirst = 0.4f;
	float scrollDelayAfter = 0.125f;
	int numOfItemShown = 5;

	/// <summary>
	/// Starting uvRect of the thumbnail; only its x changes later, so the width set in the editor
	/// picks one frame from a horizontal strip.
	/// </summary>
	Rect thumbnailOffset;
	Vector3 itemPosition;
	Text itemLabel;
	Vector3 itemsOffset;

	void Awake(){
		instance = this;
		anim = GetComponent<Animation>();

		thumbnailOffset = thumnail.uvRect;
		
		itemPosition = new Vector3(-140, 0, 0);

		btnItems = new Animator[Player.artifactSlotMax];
		trnItems = new Transform[Player.artifactSlotMax];	
		// Gives each button's ListItem its slot index and a reference back to this scene.
		for(int i=0;i<Player.artifactSlotMax;i++){
			btnItems[i] = Instantiate(btnItemPrefab).GetComponent<Animator>();
			btnItems[i].transform.SetParent(items);
			// Buttons stack 70 units apart from -45 down: slot 0 sits at y -45, slot 1 at -115,
			// slot 2 at -185.
			itemPosition.y = -45-70*i;
			btnItems[i].transform.localPosition = itemPosition;
			btnItems[i].name = "btnItem_"+i;
			btnItems[i].GetComponent<ListItem>().index = i;
			btnItems[i].GetComponent<ListItem>().artifactScene = this;
			
			trnItems[i] = btnItems[i].transform;
		}
	}

	// Use this for initialization
	void Start () {
		setup();
	}

	/// <summary>
	/// Caches the singletons and empties every label, so slots show nothing until updateItemsName
	/// fills them.
	/// </summary>
	void setup(){
		GM = GameManager.instance;
		SM = SoundManager.instance;
		player = Player.instance;

		for(int i=0;i<Player.artifactSlotMax;i++){
			itemLabel = btnItems[i].GetComponentInChildren<Text>();
			itemLabel.text = string.Empty;
		}

		// Local position the list container is reset to in init.
		itemsOffset = new Vector3(0, 170, 0);
	}

	/// <summary>
	/// setup normally runs in Start; running it here while GM is still null lets preInit work when
	/// it is called before Start.
	/// </summary>
	public void preInit(){
		if(GM == null){
			setup();
		}

		updateItemsName();
		updateDetail();
	}

	public void init(){
		cursorId = 0;
		cursorPosition = 0;

		preInit();

		itemsPosition = itemsOffset;
		items.localPosition = itemsPosition;

		// Sizes the container to the usable slots: 3 slots give 3*70-10 = 200 high, and 0 or 1
		// slot is held at the 60 minimum.
		trnItems[0].parent.GetComponent<RectTransform>().sizeDelta = new Vector2(280, Mathf.Max(player.artifactSlot * 70 - 10, 60));
		for(int i=0;i<Player.artifactSlotMax;i++){
			itemPosition.y = -45-70*i;
			trnItems[i].localPosition = itemPosition;
		}
	}

	public void updateItemsName(){
		for(int i=0;i<Player.artifactSlotMax;i++){
			itemLabel = trnItems[i].GetComponentInChildren<Text>();
			if(player.artifacts[i] == Player.ARTIFACT.none){
				itemLabel.text = string.Empty;
			}else{
				// Name keys start at artifact_apostlesSword in the same order as the ARTIFACT enum,
				// so the enum value serves as an offset from that key.
				itemLabel.text = LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.artifact_apostlesSword+(int)player.artifacts[i]));
			}
		}
	}

	/// <summary>
	/// The thumbnail stays hidden on each enable until updateThumbnail finds an artifact in the
	/// selected slot.
	/// </summary>
	void OnEnable(){
		thumnail.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(GM.state != GameManager.STATE.artifact){
			return;
		}

		checkInput();

		if(isPressed_back){
			// Escape only goes back while the scenes have UI focus, so it is ignored while another
			// UI element holds focus.
			if(GM.getFocusedUI() == GameManager.UI_FOCUS.scenes){
				onBack();
			}
		}
	}

	public void updateDetail(){
		Str.clear();

		// An empty slot shows a prompt instead of a description and level.
		if(player.artifacts[cursorId] == Player.ARTIFACT.none){
			Str.add(LanguageManager.instance.getText(LanguageManager.TEXTKEY.artifactScene_getArtifact));
		}else{
			// Description keys are found the same way, as an offset from artifact_detail_apostlesSword.
			Str.add(LanguageManager.instance.getText((LanguageManager.TEXTKEY)((int)LanguageManager.TEXTKEY.artifact_detail_apostlesSword+(int)player.artifacts[cursorId])));
			Str.add(LanguageManager.instance.getText(LanguageManager.TEXTKEY.artifactScene_level));

			int _level = player.artifactLevels[cursorId];
			// Levels below 10 print as numbers; 10 or more prints max.
			if(_level<10){
				Str.add(_level.ToString());
			}else{
				Str.add("max");
			}
		}

		detail.text = Str.get();

		updateThumbnail();
		updateItemsName();
	}
	void updateThumbnail(){
		if(player.artifacts[cursorId] == Player.ARTIFACT.none){
			thumnail.gameObject.SetActive(false);
		}else{
			thumnail.gameObject.SetActive(true);
			// Picks the frame by enum value: with a width of 0.125 and an artifact value of 3, x
			// becomes 0.375.
			thumbnailOffset.x = (int)player.artifacts[cursorId] * thumbnailOffset.width;
			thumnail.uvRect = thumbnailOffset;
		}
	}

	void checkInput(){
		clearInput();

		if(Input.GetKeyDown(KeyCode.Escape)){
			isPressed_back = true;
		}
	}

	/// <summary>
	/// Sets each button's animator to Normal when its slot holds an artifact and to Disabled when
	/// it is empty.
	/// </summary>
	public void updateItems(){
		for(int i=0;i<btnItems.Length;i++){
			if(player.artifacts[i] != Player.ARTIFACT.none){
				btnItems[i].SetTrigger("Normal");
			}else{
				btnItems[i].SetTrigger("Disabled");
			}
		}
	}

	/// <summary>
	/// Returns to hero selection with no delay, only while this scene is the active state.
	/// </summary>
	public void onBack(){
		if(GM.state != GameManager.STATE.artifact){
			return;
		}
		
		GM.setState(GameManager.STATE.selectHero, 0.0f);
		SM.playSFX(SoundManager.SFX.back);
	}
	public void onItem(int _index){
		if(GM.state != GameManager.STATE.artifact){
			return;
		}

		cursorId = _index;
		updateDetail();
		SM.playSFX(SoundManager.SFX.cursor);
	}

	bool isPressed_item;
	bool isPressed_back;
	float scrollTimer;
	int scrollCount;
	int cursorPosition;
	Vector3 itemsPosition;
	/// <summary>
	/// Flags are reset before each input read, so a press counts for one frame only.
	/// </summary>
	void clearInput(){
		isPressed_item = false;
		isPressed_back = false;
	}
}
