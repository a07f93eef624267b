using UnityEngine;

/// <summary>
/// Sound of the fight levels, in SoundHandler's shape: one AudioSource each for background, player
/// and enemy, and one clip per SOUND_TYPE in SoundClips (indexed by the enum).
/// </summary>
public class SoundManager : MonoBehaviour {

    public enum SOUND_TYPE {
        BG,
        RUN,
        PUNCH,
        KICK,
        HURT,
        WALK,
        ENEMY_FOOTSTEP,
        TEMPLE_BELL
    }

    public static SoundManager instance;

    public AudioClip[] SoundClips = new AudioClip[8];

    public AudioSource bgAudioSource;
    public AudioSource playerAudioSource;
    public AudioSource enemyAudioSource;

    public bool SoundOn;
    bool pause = false;

    void Awake () {
        instance = this;
    }

    private void OnEnable()
    {
        // Zero (or no key) means sound on, as in SoundHandler.
        int sound = PlayerPrefs.GetInt("Sound");
        if (sound == 0)
        {
            SoundOn = true;
            PlayBgSound(SOUND_TYPE.BG);
        }
        else {
            SoundOn = false;
            StopAllSounds();
        }
    }

    public void PlayBgSound(SOUND_TYPE type) {
        // While sound is off or paused, requests are dropped, not queued.
        if (!SoundOn || pause)
            return;

        PlayOn(bgAudioSource, type, true);
    }

    /// <summary>
    /// Plays over the background music without stopping it, e.g. the temple bell.
    /// </summary>
    public void PlayBgOneShotSounds(SOUND_TYPE type) {
        if (!SoundOn || pause)
            return;

        AudioClip clip = SoundClips[(int)type];
        if (clip != null)
        {
            bgAudioSource.PlayOneShot(clip);
        }
    }

    public void PlayPlayerSounds(SOUND_TYPE type) {
        if (!SoundOn || pause)
            return;

        // Running loops until the next state stops it; attacks and hurt play once.
        PlayOn(playerAudioSource, type, type == SOUND_TYPE.RUN || type == SOUND_TYPE.WALK);
    }

    public void PlayEnemySound(SOUND_TYPE type) {
        if (!SoundOn || pause)
            return;

        // An enemy walking or running plays the looping footstep clip.
        if (type == SOUND_TYPE.WALK || type == SOUND_TYPE.RUN)
        {
            type = SOUND_TYPE.ENEMY_FOOTSTEP;
        }
        PlayOn(enemyAudioSource, type, type == SOUND_TYPE.ENEMY_FOOTSTEP);
    }

    void PlayOn(AudioSource source, SOUND_TYPE type, bool loop) {
        if (source.isPlaying)
        {
            source.Stop();
        }
        source.loop = false;
        AudioClip clip = SoundClips[(int)type];
        if (clip != null)
        {
            source.clip = clip;
            source.Play();
            source.loop = loop;
        }
    }

    /// <summary>
    /// Takes a SOUND_TYPE as its number and stops the source that type plays on.
    /// </summary>
    public void StopSound(int soundType) {
        StopSound((SOUND_TYPE)soundType);
    }

    /// <summary>
    /// BG and TEMPLE_BELL play on the background source, ENEMY_FOOTSTEP on the enemy source, the
    /// others on the player source.
    /// </summary>
    public void StopSound(SOUND_TYPE type) {
        AudioSource source;
        switch (type) {
            case SOUND_TYPE.BG:
            case SOUND_TYPE.TEMPLE_BELL:
                source = bgAudioSource;
                break;
            case SOUND_TYPE.ENEMY_FOOTSTEP:
                source = enemyAudioSource;
                break;
            default:
                source = playerAudioSource;
                break;
        }
        source.Stop();
        source.loop = false;
    }

    public void StopAllSounds() {
        foreach (AudioSource a in AllSources()) {
            a.Stop();
            a.loop = false;
        }
    }

    public void PauseAllSounds() {
        // Setting the flag also blocks every Play call until ResumeeAllSounds clears it.
        pause = true;
        foreach (AudioSource a in AllSources()) {
            a.Pause();
        }
    }

    public void ResumeeAllSounds() {
        // Only sources paused while playing go on; stopped ones stay stopped.
        pause = false;
        foreach (AudioSource a in AllSources()) {
            a.UnPause();
        }
    }

    AudioSource[] AllSources() {
        return new AudioSource[] { bgAudioSource, playerAudioSource, enemyAudioSource };
    }
}
