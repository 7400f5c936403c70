using UnityEngine;

/// <summary>
/// Battle particles and skill effects. particles, playerFXs and monsterFXs are indexed by the enums
/// below.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public enum PARTICLE { hit, kill, heal, healingAura, bleeding, poison }
    public enum PLAYER_FX { blocking, shield, reflection, protection }
    public enum MONSTER_FX { powerShot, lightning, stun, chains }

    public static ParticleManager instance;

    public ParticleSystem[] particles;
    public GameObject[] playerFXs;
    public GameObject[] monsterFXs;

    void Awake(){
        instance = this;
    }

    /// <summary>A burst at (_x, _y); a kill bursts more than a hit.</summary>
    public void emit(float _x, float _y, PARTICLE _particle){
        ParticleSystem particle = particles[(int)_particle];
        particle.transform.localPosition = new Vector3(_x, _y, 0f);
        particle.Emit(_particle == PARTICLE.kill ? 40 : 15);
    }

    /// <summary>Plays a particle that sits on the player until stopParticle.</summary>
    public void emit_attached(PARTICLE _particle){
        particles[(int)_particle].Play();
    }

    public void stopParticle(PARTICLE _particle){
        particles[(int)_particle].Stop();
    }

    // Showing restarts the effect, so an effect shown again replays from its start.
    public void showPlayerFX(PLAYER_FX _fx){
        show(playerFXs[(int)_fx]);
    }

    public void stopPlayerFX(PLAYER_FX _fx){
        playerFXs[(int)_fx].SetActive(false);
    }

    public void stopPlayerFxAll(){
        for(int i = 0; i < playerFXs.Length; i++) playerFXs[i].SetActive(false);
    }

    public void showMonsterFX(MONSTER_FX _fx){
        show(monsterFXs[(int)_fx]);
    }

    public void stopMonsterFX(MONSTER_FX _fx){
        monsterFXs[(int)_fx].SetActive(false);
    }

    public void stopMonsterFXAll(){
        for(int i = 0; i < monsterFXs.Length; i++) monsterFXs[i].SetActive(false);
    }

    void show(GameObject _fx){
        _fx.SetActive(false);
        _fx.SetActive(true);
    }
}
