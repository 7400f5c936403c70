// The engine's part: builds the scene the game's scripts expect (what the engine's scene file would
// hold), prints what is on screen and presses buttons. No game logic lives here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builds the scene through Host's objects, then reads and drives that scene with reflection:
/// screen prints it, and tap calls handlers only when the wired button is active.
/// </summary>
public static class Scene
{
	/// <summary>
	/// These flags cover public and non-public instance fields, so private [SerializeField]
	/// references are reached too; info adds DeclaredOnly and walks base types itself.
	/// </summary>
	const BindingFlags fieldFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>
	/// Array lengths keyed "Type.field" serve both field at 340 and the Host.fill callback at 209,
	/// and a missing key means length 0. The sound and particle lengths match their enums:
	/// SoundManager.sfxs is 14 for the 14 SFX values, so name at 211 can label every clip.
	/// </summary>
	static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int> {
		{"GameManager.bg_sprites", 4}, {"GameManager.bg_floors", 4}, {"UpgradeScene.btnItems", 4}, {"UpgradeScene.itemRates", 4},
		{"IntroScene.letters", 1}, {"EpilogueScene.letters", 1}, {"LanguageManager.fonts", 12}, {"LanguageManager.priceTexts", 6},
		{"ResultScene.txtSelects", 3}, {"ResultScene.txtDrops", Player.artifactSlotMax},
		{"SoundManager.bgms", 6}, {"SoundManager.sfxs", 14},
		{"ParticleManager.particles", 6}, {"ParticleManager.playerFXs", 4}, {"ParticleManager.monsterFXs", 4},
	};

	// The buttons the scene file wires to handlers: the handlers' component, the object that holds
	// the buttons when the game shows and hides it (a field of that component, or Type.field; null:
	// they sit on the component's own screen or manager object), and the handlers.
	static readonly (string type, string holder, string handlers)[] wired = {
		("TitleScene", null, "onStart onCredits onGameplay onAchievement onLeaderboard onAskCloud onAskCoupon"),
		("TitleScene", "goAskCloud", "onCloudSave onCloudLoad onCloudCancel"), ("TitleScene", "goAskCoupon", "onSubmitCoupon onCancelAskCoupon"),
		("HeroScene", null, "onItem onArtifact onBack"), ("HeroScene", "btnSelect", "onSelect"), ("HeroScene", "btnUnlock", "onUnlock"),
		("HeroScene", "CheatManager.goResetCheat", "onReset"), ("ArtifactScene", null, "onItem onBack"), ("ListItem", null, "onClick"),
		("UpgradeScene", null, "onItem onUpgrade onBattle showAdAsk onBack"), ("UpgradeScene", "popupAdAsk", "onAdAsk hideAdAsk"),
		("UpgradeScene", "CheatManager.goDiaCheat", "onCheat"), ("GameManager", null, "onPause showShopPopup"),
		("GameManager", "optionPopup", "onOptionContinue onOptionBgm onOptionSfx onOptionVib onOptionTutorials"),
		("GameManager", "goOptionNoti", "onOptionNoti"), ("GameManager", "optionGiveUp", "onOptionGiveUp"),
		("GameManager", "optionTutorialPopup", "onOptionTuto_attack onOptionTuto_evade onOptionTuto_counter onOptionTuto_skill onOptionTuto_boss onOptionTuto_close"),
		("GameManager", "diaPayPopup", "payDia hideDiaPayPopup"), ("GameManager", "shopPopup", "onShopBuyDia onShopBuyBounty onShopBuyHeart hideShopPopup"),
		("GameManager", "tutorial", "hideTutorial"), ("IM", null, "onButtonDown onButtonUp"),
		("FacebookManager", "goAskPopup", "onFacebook onTwitter onLater"), ("FacebookManager", "goPostingPopup", "onPostOrNot"), ("FacebookManager", "goAutoPostingPopup", "onPostOrNot"),
		("InduceManager", "popupPurchased", "onShare onLater"), ("ResultScene", "goSelect", "onSelect"), ("ResultScene", "goDrop", "onDrop"),
		("ResultScene", "btnContinue", "onContinue"), ("CreditsScene", "btnSkip", "onSkip"), ("EpilogueScene", "btnStart", "onStart"),
		("IntroScene", "btnStart", "onStart"),
	};

	/// <summary>
	/// Builds the whole scene, fills what it leaves unset and loads it (Awake, OnEnable).
	/// </summary>
	public static void build ()
	{
		Host.reset();
		// The canvas is the root under which every screen, the log text and goIM are created, so
		// screen() prints them in this creation order.
		var canvas = obj("Canvas", null);
		obj("txtLog", canvas).AddComponent<Text>();

		var gmObject = obj("gameManager", null);
		gmObject.AddComponent<Animation>();
		var contents = obj("contents", gmObject);
		obj("bg", contents);
		obj("battleUI_over", contents);
		// The GameManager component is added only after its child objects contents, bg and
		// battleUI_over exist under gameManager.
		var GM = gmObject.AddComponent<GameManager>();

		var logoScene = obj("logoScene", canvas);
		// Each scene<T> call yields a child of the canvas carrying an Animation and the screen's
		// component, returned so its fields can be set and nested below.
		var intro = scene<IntroScene>("introScene", canvas);
		var title = scene<TitleScene>("titleScene", canvas);
		var hero = scene<HeroScene>("heroScene", canvas);
		var artifact = scene<ArtifactScene>("artifactScene", canvas);
		var upgrade = scene<UpgradeScene>("upgradeScene", canvas);
		var battle = obj("battleScene", canvas);
		var result = scene<ResultScene>("resultScene", canvas);
		var epilogue = scene<EpilogueScene>("epilogueScene", canvas);
		var credits = scene<CreditsScene>("creditsScene", canvas);
		// Player and Monster each get an Animator on the same object, inside battleScene, so they
		// show and hide with it.
		obj("player", battle).AddComponent<Animator>().gameObject.AddComponent<Player>();
		obj("monster", battle).AddComponent<Animator>().gameObject.AddComponent<Monster>();
		set(GM, "logoScene", logoScene);
		set(GM, "battleScene", battle);
		set(GM, "titleEtc", obj("titleEtc", title.gameObject));
		set(GM, "goIM", obj("goIM", canvas));
		// goIM was just assigned by set, so the IM pad component lands on that object and not on
		// the canvas.
		GM.goIM.AddComponent<IM>();

		// the list-item prefab of the hero and artifact lists
		var item = Host.prefab("btnItem");
		item.AddComponent<Button>();
		item.AddComponent<Animator>();
		item.AddComponent<ListItem>();
		obj("Text", item).AddComponent<Text>();
		set(hero, "btnItemPrefab", item);
		set(artifact, "btnItemPrefab", item);
		// field creates btnArtifact and btnBattle as Animators on new children of their screens
		// when unset; each then gets two Text children, Text and Text_sub.
		foreach (var button in new[] { field<Animator>(hero, "btnArtifact", hero.gameObject), field<Animator>(upgrade, "btnBattle", upgrade.gameObject) }) {
			obj("Text", button.gameObject).AddComponent<Text>();
			obj("Text_sub", button.gameObject).AddComponent<Text>();
		}
		set(credits, "scrollSpeed", 120f);
		set(credits, "scrollMax", 1200f);

		// Each manager sits on its own root object, outside the canvas, so screen() visits them
		// after the canvas tree.
		var FB = root<FacebookManager>("facebookManager");
		var LM = root<LanguageManager>("languageManager");
		// The language starts as none here, before anything else runs.
		LM.language = LanguageManager.LANGUAGE.none;
		var sm = root<SoundManager>("soundManager");
		root<ParticleManager>("particleManager");
		root<AnalyticsManager>("analyticsManager");
		root<NpManager>("npManager");
		root<VideoAdsManager>("videoAdsManager");
		root<InterstitialAdsManager>("interstitialAdsManager");
		var induce = root<InduceManager>("induceManager");
		root<CloudManager>("cloudManager");
		root<WwwManager>("wwwManager");
		root<DebugManager>("debugManager");
		root<CheatManager>("cheatManager");
		var floating = root<FloatingTextManager>("floatingTextManager");
		// Eight pooled floating texts, each a FloatingText object holding a child Text named
		// floatingText.
		for (int i = 0; i < 8; i++) {
			var text = obj("floatingText_" + i, floating.gameObject);
			text.AddComponent<FloatingText>();
			obj("floatingText", text).AddComponent<Text>();
		}

		// texts and buttons that sit inside their popups
		nest(GM, battle, "centerFx", "txtResultBounty", "txtFxBoss");
		// With a null parent, nest first creates popupBountyGet on the GameManager object and then
		// puts txtBountyGet inside it.
		nest(GM, null, "popupBountyGet", "txtBountyGet");
		nest(GM, null, "tutorial", "tutorial_text");
		nest(GM, null, "optionPopup", "optionBgm", "optionSfx", "optionVib", "goOptionNoti", "optionGiveUp", "optionTutorialPopup");
		nest(GM, field<GameObject>(GM, "goOptionNoti", null), "optionNoti");
		nest(GM, null, "diaPayPopup", "diaPayPopupTitle", "diaPayPopupText", "diaPayPopupButton");
		nest(GM, null, "diaGetPopup", "diaGetPopupText");
		nest(GM, null, "shopPopup", "shopPopupContent");
		nest(FB, null, "goAskPopup", "txtAskPopup");
		nest(FB, null, "goPostingPopup", "imgPostingPopup", "inputPostingPopup");
		nest(FB, null, "goResultPopup", "txtResultPopup");
		nest(FB, null, "goAutoPostingPopup", "imgAutoPostingPopup", "inputAutoPostingPopup");
		nest(FB, null, "goAutoResultPopup", "txtAutoResultPopup");
		nest(induce, null, "popupPurchased", "txtTitle", "txtMessage", "txtBtnYes", "txtBtnNo");
		nest(upgrade, null, "popupAdAsk", "btnAds_bounty", "btnAds_heart", "btnAds_buff");
		nest(title, null, "goAskCoupon", "couponInput");
		nest(result, null, "goHeroUnlocked", "txtHeroUnlocked");
		nest(result, null, "goSelect", "txtSelects");
		nest(result, null, "goDrop", "txtDrops");

		// the language manager's labels, each on the screen or popup it captions (first prefix wins)
		var labels = new (string, GameObject)[] {
			("ui_intro_", field<Animator>(intro, "btnStart", intro.gameObject).gameObject), ("ui_logo_", title.gameObject),
			("ui_hero_unlock", field<GameObject>(hero, "btnUnlock", hero.gameObject)), ("ui_hero_", hero.gameObject),
			("ui_artifact_", artifact.gameObject), ("help_artifact", artifact.gameObject), ("ui_upgrade_", upgrade.gameObject), ("help_bounty", upgrade.gameObject),
			("ui_battle_", battle), ("ui_result_continue", field<GameObject>(result, "btnContinue", result.gameObject)),
			("ui_result_heroUnlocked", result.goHeroUnlocked), ("ui_result_slotUnlocked", field<GameObject>(result, "goSlotUnlocked", result.gameObject)),
			("ui_result_select", result.goSelect), ("ui_result_btnSelect", result.goSelect), ("ui_result_drop", result.goDrop), ("ui_result_btnDrop", result.goDrop),
			("ui_result_notEnough", field<GameObject>(result, "goNotEnoughSlots", result.gameObject)),
			("ui_result_artifactUnlocked", field<GameObject>(result, "goArtifactUnlocked", result.gameObject)),
			("ui_result_artifactUpgraded", field<GameObject>(result, "goArtifactUpgraded", result.gameObject)),
			("ui_result_popup_", field<GameObject>(FB, "goWaitingPopup", FB.gameObject)), ("ui_epilogue_", field<Animator>(epilogue, "btnStart", epilogue.gameObject).gameObject),
			("fx_", GM.centerFx.gameObject), ("tutorial_", GM.tutorial.gameObject),
			("ui_popup_shareVictory_facebook_", field<GameObject>(FB, "goPostingPopup", null)), ("ui_popup_shareVictory_result_", field<GameObject>(FB, "goResultPopup", null)),
			("ui_popup_shareVictory_waiting_", field<GameObject>(FB, "goWaitingPopup", null)), ("ui_popup_shareVictory_", field<GameObject>(FB, "goAskPopup", null)),
			("ui_popup_sharePurchasing_", field<GameObject>(FB, "goAutoPostingPopup", null)), ("ui_popup_payDia_", GM.diaPayPopup),
			("popup_notEnoughDia", field<GameObject>(GM, "notEnoughDiaPopup", null)), ("popup_shop_", GM.shopPopup), ("priceTexts", GM.shopPopup), ("caution_", GM.shopPopup),
			("popup_adAsk_", field<GameObject>(upgrade, "popupAdAsk", null)), ("popup_option_tuto_", GM.optionTutorialPopup), ("popup_option_giveup", GM.optionGiveUp),
			("popup_option_", GM.optionPopup), ("popup_askCloud_", field<GameObject>(title, "goAskCloud", title.gameObject)), ("popup_askCoupon_", field<GameObject>(title, "goAskCoupon", null)),
		};
		// Every LanguageManager field, public or not, is matched against the prefixes in list
		// order, and the first match decides its parent. More specific prefixes are therefore
		// listed first: ui_hero_unlock before ui_hero_, and popup_option_tuto_ before
		// popup_option_. Fields matching no prefix are not created here.
		foreach (var f in typeof(LanguageManager).GetFields(fieldFlags)) {
			foreach (var (prefix, parent) in labels) {
				if (f.Name.StartsWith(prefix)) { nest(LM, parent, f.Name); break; }
			}
		}

		// Whatever the build left null is filled by Host, with array lengths looked up by the
		// component's type name and field, or 0.
		Host.fill((_type, _field) => arrayLengths.TryGetValue(_type.Name + "." + _field, out var n) ? n : 0);
		// name relies on fill having made bgms and sfxs with lengths 6 and 14, so clip i is named
		// after enum value i, for example sfxs[0] as click.
		name(sm, "bgms", typeof(SoundManager.BGM));
		name(sm, "sfxs", typeof(SoundManager.SFX));
		// Loading comes last, so Awake and OnEnable see every reference already in place.
		Host.load();
	}

	// ================ what is on screen

	/// <summary>
	/// The texts of active objects in hierarchy order (popups included), then the music playing.
	/// </summary>
	public static string screen ()
	{
		// Host.roots is walked in order, appending text lines, while music records the last
		// looping clip found; a null result prints (no music).
		var sb = new StringBuilder();
		string music = null;
		foreach (var r in Host.roots) walk(r, sb, ref music);
		sb.Append("♪ ").Append(music ?? "(no music)").Append('\n');
		return sb.ToString();
	}

	static void walk (GameObject _go, StringBuilder _sb, ref string _music)
	{
		// Testing activeSelf on each object in turn means an inactive object hides its whole
		// subtree, so closed popups print nothing.
		if (!_go.activeSelf) return;
		foreach (var t in _go.GetComponents<Text>())
			if (!string.IsNullOrEmpty(t.text)) _sb.Append('[').Append(_go.name).Append("] ").Append(t.text.Replace("\n", "\n    ")).Append('\n');
		// Bars are drawn by their width.
		if (_go.name.EndsWith("Bar")) _sb.Append('[').Append(_go.transform.parent.name).Append(' ').Append(_go.name).Append("] ").Append(Math.Round(_go.transform.localScale.x * 100)).Append("%\n");
		// Only a looping, playing source with a clip counts, and a later one in walk order
		// overwrites an earlier one.
		foreach (var a in _go.GetComponents<AudioSource>())
			if (a.loop && a.isPlaying && a.clip != null) _music = a.clip.name;
		// The walk is depth first, with children in sibling order.
		for (int i = 0; i < _go.transform.childCount; i++) walk(_go.transform.GetChild(i).gameObject, _sb, ref _music);
	}

	/// <summary>
	/// Presses a button: calls the handler _method that a button of the scene wires to a component,
	/// found by object name or component type, with _arg converted to its parameter, when the button
	/// is on screen. Typing into a field is a tap on its setter set_text.
	/// </summary>
	public static string tap (string _target, string _method, string _arg = null)
	{
		// The scene is flattened once so that holders and dotted owners can be looked up by
		// buttons.
		var all = new List<GameObject>();
		foreach (var r in Host.roots) collect(r, all);
		var answer = "no button " + _target + " " + _method;
		// Objects named _target are tried first, then every object again, so a component whose
		// type name is _target is also found.
		foreach (var go in all.Where(g => g.name == _target).Concat(all)) {
			foreach (var c in go.GetComponents<MonoBehaviour>()) {
				if (go.name != _target && c.GetType().Name != _target) continue;
				// Only public instance methods can be tapped; a missing method leaves holders
				// empty and the component is skipped.
				var m = c.GetType().GetMethod(_method, BindingFlags.Public | BindingFlags.Instance);
				// A component with no wired button for _method is skipped even if the method
				// exists.
				var holders = m == null ? new GameObject[0] : buttons(c, _method, all).ToArray();
				if (holders.Length == 0) continue;
				// When the object or all its holders are inactive, the reply becomes "not on
				// screen", but the search goes on in case another match is active.
				if (!go.activeInHierarchy || !holders.Any(h => h.activeInHierarchy)) { answer = _target + " " + _method + " is not on screen"; continue; }
				var ps = m.GetParameters();
				// Every parameter gets the same converted _arg, or its default value or null when
				// no _arg is given. For example, "tap IM onButtonDown 1" passes the int 1, while a
				// non-numeric argument throws FormatException, which Program reports as
				// unreadable.
				var args = ps.Select(p => _arg == null ? (p.HasDefaultValue ? p.DefaultValue : null) : Convert.ChangeType(_arg, p.ParameterType)).ToArray();
				try { m.Invoke(c, args); }
				catch (TargetInvocationException e) {
					// Logged and carried on, as the engine does with an exception in a handler.
					Host.errors.Add(e.InnerException);
					Console.Error.WriteLine(e.InnerException);
					return "tapped " + _target + "." + _method + " (it threw " + e.InnerException.GetType().Name + ")";
				}
				return "tapped " + _target + "." + _method;
			}
		}
		return answer;
	}

	/// <summary>
	/// The objects that hold a button wired to _method of _c; none when no button is wired to it.
	/// </summary>
	static IEnumerable<GameObject> buttons (MonoBehaviour _c, string _method, List<GameObject> _all)
	{
		// An InputField counts as its own button for set_text, so "tap couponInput set_text CODE"
		// types into the coupon field.
		if (_c is InputField && _method == "set_text") yield return _c.gameObject;
		foreach (var (type, holder, handlers) in wired) {
			// The component's simple type name must equal the entry's type, and _method must be
			// one of the space-separated handlers.
			if (type != _c.GetType().Name || !handlers.Split(' ').Contains(_method)) continue;
			if (holder == null) { yield return _c.gameObject; continue; }
			var path = holder.Split('.');
			// For a dotted holder such as CheatManager.goDiaCheat, the owner is the first
			// CheatManager found anywhere in the flattened scene.
			object owner = path.Length == 1 ? _c : _all.SelectMany(g => g.GetComponents<MonoBehaviour>()).First(m => m.GetType().Name == path[0]);
			var value = info(owner, path[^1]).GetValue(owner);
			// The holder field may hold a GameObject or a component, whose object is used instead.
			yield return value as GameObject ?? ((Component)value).gameObject;
		}
	}

	static void collect (GameObject _go, List<GameObject> _all)
	{
		// Each object is added before its children, which gives the same order that walk uses.
		_all.Add(_go);
		for (int i = 0; i < _go.transform.childCount; i++) collect(_go.transform.GetChild(i).gameObject, _all);
	}

	// ================ building helpers

	static GameObject obj (string _name, GameObject _parent)
	{
		var go = new GameObject(_name);
		if (_parent != null) go.transform.SetParent(_parent.transform);
		return go;
	}

	static T scene<T> (string _name, GameObject _parent) where T : Component
	{
		var go = obj(_name, _parent);
		go.AddComponent<Animation>();
		return go.AddComponent<T>();
	}

	static T root<T> (string _name) where T : Component
	{
		return obj(_name, null).AddComponent<T>();
	}

	/// <summary>
	/// info looks in each base type with DeclaredOnly so that private fields inherited from a base
	/// class are found; if none matches, it throws MissingFieldException.
	/// </summary>
	static FieldInfo info (object _owner, string _field)
	{
		for (var t = _owner.GetType(); t != null; t = t.BaseType) {
			var f = t.GetField(_field, fieldFlags | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		throw new MissingFieldException(_owner.GetType().Name, _field);
	}

	static void set (object _owner, string _field, object _value)
	{
		info(_owner, _field).SetValue(_owner, _value);
	}

	/// <summary>
	/// The reference _field of _owner, created on a new child of _parent (the owner's object when null)
	/// if the scene has not set it yet. Arrays get their scene length.
	/// </summary>
	static T field<T> (Component _owner, string _field, GameObject _parent) where T : class
	{
		var f = info(_owner, _field);
		// Only an unset field is created, so references set earlier by set or nest are kept, and a
		// repeated call returns the same object.
		if (f.GetValue(_owner) == null) {
			var parent = _parent ?? _owner.gameObject;
			if (f.FieldType.IsArray) {
				// A missing key leaves n at 0 and produces an empty array.
				arrayLengths.TryGetValue(_owner.GetType().Name + "." + _field, out var n);
				var array = Array.CreateInstance(f.FieldType.GetElementType(), n);
				// Elements are named field_i: ResultScene.txtSelects under goSelect becomes
				// txtSelects_0 to txtSelects_2.
				for (int i = 0; i < n; i++) array.SetValue(make(f.FieldType.GetElementType(), _field + "_" + i, parent), i);
				f.SetValue(_owner, array);
			}
			else f.SetValue(_owner, make(f.FieldType, _field, parent));
		}
		// The as cast returns null when the field's value is not a T.
		return f.GetValue(_owner) as T;
	}

	static object make (Type _type, string _name, GameObject _parent)
	{
		var go = obj(_name, _parent);
		// A GameObject field gets the new object itself, a Transform or RectTransform field gets
		// its transform, and any other type is added as a component.
		if (_type == typeof(GameObject)) return go;
		if (_type == typeof(Transform) || _type == typeof(RectTransform)) return go.transform;
		return go.AddComponent(_type);
	}

	/// <summary>
	/// Puts each of _fields of _owner inside the object _parent, or inside the owner's field _fields[0]
	/// (created first) when _parent is null.
	/// </summary>
	static void nest (Component _owner, GameObject _parent, params string[] _fields)
	{
		int first = 0;
		// With a null _parent, _fields[0] is itself created as the container, and the loop then
		// starts from the second name.
		if (_parent == null) {
			var p = field<object>(_owner, _fields[0], null);
			_parent = p as GameObject ?? ((Component)p).gameObject;
			first = 1;
		}
		for (int i = first; i < _fields.Length; i++) field<object>(_owner, _fields[i], _parent);
	}

	/// <summary>
	/// Names the blank clips of an array after the enum values they stand for.
	/// </summary>
	static void name (Component _owner, string _field, Type _enum)
	{
		// The array is expected to be filled already, with one clip per enum value.
		var clips = (UnityEngine.Object[])info(_owner, _field).GetValue(_owner);
		for (int i = 0; i < clips.Length; i++) clips[i].name = Enum.GetName(_enum, i);
	}
}
