using UnityEngine;

/// <summary>
/// Music and sound effects, honouring the player's BGM, SFX and vibration settings. Clips are
/// indexed by the enums below, so bgms and sfxs must keep their order and length.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum BGM { intro, title, menu, battle_1, battle_2, boss }
    public enum SFX { click, back, cursor, error, start, move, chance, evaded, counter, dead, attack, critical, skill_0, skill_1 }

    public static SoundManager instance;

    [SerializeField] private AudioSource music;
    [SerializeField] private AudioSource effects;
    public AudioClip[] bgms;
    public AudioClip[] sfxs;

    /// <summary>True when the menus were reached from the title, so they keep the title music.</summary>
    public bool isFromStart;

    private GameManager GM;
    // The tune asked for last, -1 before any. Kept while music is off so turning it on plays it.
    private int bgmIndex = -1;

    void Awake(){
        instance = this;
    }

    void Start(){
        setup();
    }

    void setup(){
        GM = GameManager.instance;
    }

    public void playBGM(BGM _bgm, bool _isForced){
        // The tune already playing is not restarted unless forced.
        if(!_isForced && bgmIndex == (int)_bgm && music.isPlaying) return;
        bgmIndex = (int)_bgm;
        music.Stop();
        updateMusic();
    }

    /// <summary>
    /// Plays once on the effects source while effects are on. _isSolo cuts the effects still
    /// sounding first.
    /// </summary>
    public void playSFX(SFX _sfx, bool _isSolo = false){
        Player player = Player.instance;
        if(player != null && !player.isSfxOn) return;
        if(_isSolo) effects.Stop();
        effects.PlayOneShot(sfxs[(int)_sfx]);
    }

    /// <summary>
    /// _isForced sets the music setting to _isOn without feedback (cloud load, which saves on its
    /// own); otherwise the setting is toggled, saved and answered with a sound.
    /// </summary>
    public void toggleBgmOnOff(bool _isOn, bool _isForced){
        Player player = Player.instance;
        player.isBgmOn = _isForced ? _isOn : !player.isBgmOn;
        updateMusic();
        if(!_isForced){
            saveOptions();
            feedbackToggle(player.isBgmOn);
        }
    }

    public void toggleSfxOnOff(){
        Player player = Player.instance;
        player.isSfxOn = !player.isSfxOn;
        saveOptions();
        feedbackToggle(player.isSfxOn);
    }

    public void toggleVibrationOnOff(){
        Player player = Player.instance;
        player.isVibrationOn = !player.isVibrationOn;
        saveOptions();
        feedbackToggle(player.isVibrationOn);
        vibrate();
    }

    /// <summary>A click when an option turns on, the back sound when it turns off.</summary>
    public void feedbackToggle(bool _isOn){
        playSFX(_isOn ? SFX.click : SFX.back);
    }

    public void vibrate(){
        Player player = Player.instance;
        if(player != null && player.isVibrationOn) Handheld.Vibrate();
    }

    void updateMusic(){
        Player player = Player.instance;
        if(player != null && !player.isBgmOn){
            music.Stop();
        }else if(bgmIndex >= 0 && !music.isPlaying){
            music.clip = bgms[bgmIndex];
            music.loop = true;
            music.Play();
        }
    }

    void saveOptions(){
        Player.instance.saveEtc();
        PlayerPrefs.Save();
        if(GM == null) GM = GameManager.instance;
        GM.updateOptions();
    }
}
