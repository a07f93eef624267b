/*
 * Plays game audio through three AudioSource components on this GameObject: one for background
 * music, one for player actions and one for enemy or pickup events. Awake publishes the component
 * as the static instance and caches the sources, and OnEnable then reads the saved sound
 * preference and either starts the looping background or silences everything. Each Play method
 * stops its own channel, clears looping, assigns the clip for the requested type and starts it
 * again, so a new request replaces whatever that channel was playing. The SoundOn and pause flags
 * gate the Play methods, while stop, pause and resume act on the sources directly.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {

    public enum AUDIO_SRC {
        BG_EVENT,
        PLAYER_EVENT,
        ENEMY_EVENT
    }

    public enum SOUND_TYPE {
        BG,
        IDLE,
        WALK,
        JUMP,
        PUSH_PULL,
        LADDER,
        BARKING,
        SIREN,
        FOUND_COLLECTABLE
    }

    /// <summary>
    /// Indices into audioSourceArray, which follows the order of the AudioSource components on this
    /// GameObject, so at least three must be attached with the background source first; casting an
    /// AUDIO_SRC value to int gives the same index.
    /// </summary>
    public const int AUD_SRC_BG = 0;
    public const int AUD_SRC_PLAYER_EVENT = 1;
    public const int AUD_SRC_ENEMY_EVENT = 2;

    public static SoundHandler instance;
    /// <summary>
    /// Static and read only when PlayPlayerSounds(PUSH_PULL) runs, so it must be set before that
    /// call to get the wooden clip instead of the rock one.
    /// </summary>
    public static bool isPushPullWodden = false;

    public AudioClip CLIP_BG;
    public AudioClip CLIP_WALK_CHILD;
    public AudioClip CLIP_WALK_ADULT;
    public AudioClip CLIP_JUMP;
    public AudioClip CLIP_PUSH_PULL_ROCK;
    public AudioClip CLIP_PUSH_PULL_WOODEN;
    public AudioClip CLIP_LADDER;
    public AudioClip CLIP_BARKING;
    public AudioClip CLIP_SIREN;
    public AudioClip CLIP_FOUND_COLLECTABLE;

    public SOUND_TYPE currPlayerSound = SOUND_TYPE.IDLE;

    AudioSource[] audioSourceArray;

    PlayerController player;
    public bool SoundOn;
    /// <summary>
    /// Set by PauseAllSounds and cleared by ResumeeAllSounds; while it is set, every Play method
    /// returns without touching any source.
    /// </summary>
    bool pause = false;
	// Use this for initialization
	void Awake () {
        instance = this;
        audioSourceArray = gameObject.GetComponents<AudioSource>();
    }

    void Start () {

    }

    private void OnEnable()
    {
        // GetInt returns 0 when the key has never been saved, so sound starts on by default; any
        // nonzero stored value turns it off.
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

    // Update is called once per frame
    void Update () {

    }

    public void PlayBgSound(SOUND_TYPE type) {
        if (!SoundOn || pause)
            return;

        if (audioSourceArray[AUD_SRC_BG].isPlaying)
        {
            audioSourceArray[AUD_SRC_BG].Stop();
        }
        audioSourceArray[AUD_SRC_BG].loop = false;
        switch (type) {
            case SOUND_TYPE.BG:
                if (CLIP_BG != null)
                {
                    audioSourceArray[AUD_SRC_BG].clip = CLIP_BG;
                    audioSourceArray[AUD_SRC_BG].Play();
                    audioSourceArray[AUD_SRC_BG].loop = true;
                }
                break;
        }
    }

    public void PlayPlayerSounds(SOUND_TYPE type) {
        if (!SoundOn || pause)
            return;

        if (audioSourceArray[AUD_SRC_PLAYER_EVENT].isPlaying)
        {
            audioSourceArray[AUD_SRC_PLAYER_EVENT].Stop();
        }
        // A type with no case below, such as IDLE, only stops this channel, and currPlayerSound
        // still records that type.
        audioSourceArray[AUD_SRC_PLAYER_EVENT].loop = false;
        switch (type) {
            case SOUND_TYPE.WALK:
                // Entry depends only on CLIP_WALK_CHILD being assigned; the clip that plays is the
                // adult walk when the controlled character has isCharacterSalman set, otherwise
                // the child walk.
                if (CLIP_WALK_CHILD != null)
                {
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].clip = wsPlatformer2DUserControl.instance.character.isCharacterSalman ? CLIP_WALK_ADULT : CLIP_WALK_CHILD;
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].Play();
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].loop = true;
                }
            break;

            case SOUND_TYPE.JUMP:
                if (CLIP_JUMP != null)
                {
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].clip = CLIP_JUMP;
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].Play();
                }
                break;

            case SOUND_TYPE.PUSH_PULL:
                if (CLIP_PUSH_PULL_ROCK != null)
                {
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].clip = isPushPullWodden ? CLIP_PUSH_PULL_WOODEN : CLIP_PUSH_PULL_ROCK;
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].Play();
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].loop = true;
                }
                break;

            case SOUND_TYPE.LADDER:
                if (CLIP_LADDER != null)
                {
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].clip = CLIP_LADDER;
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].Play();
                    audioSourceArray[AUD_SRC_PLAYER_EVENT].loop = true;
                }
            break;
        }
        // Updated only after the SoundOn and pause checks pass, so a call made while muted or
        // paused keeps the previous value.
        currPlayerSound = type;
    }

    public void PlayEnemySound(SOUND_TYPE type) {
        if (!SoundOn || pause)
            return;

        if (audioSourceArray[AUD_SRC_ENEMY_EVENT].isPlaying)
        {
            audioSourceArray[AUD_SRC_ENEMY_EVENT].Stop();
        }
        audioSourceArray[AUD_SRC_ENEMY_EVENT].loop = false;
        switch (type) {
            case SOUND_TYPE.BARKING:
                if (CLIP_BARKING != null)
                    {
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].clip = CLIP_BARKING;
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].Play();
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].loop = true;
                }
            break;

            case SOUND_TYPE.SIREN:
                if (CLIP_SIREN != null)
                {
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].clip = CLIP_SIREN;
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].Play();
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].loop = true;
                }
            break;

            case SOUND_TYPE.FOUND_COLLECTABLE:
                if (CLIP_FOUND_COLLECTABLE != null)
                {
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].clip = CLIP_FOUND_COLLECTABLE;
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].Play();
                    // Unlike barking and siren, the pickup sound plays once, and it cuts off any
                    // enemy sound already on this channel.
                    audioSourceArray[AUD_SRC_ENEMY_EVENT].loop = false;
                }
            break;
        }
    }

    /// <summary>
    /// audioSrsType must be one of the AUD_SRC_ indices; a value outside the array throws.
    /// </summary>
    public void StopSound(int audioSrsType) {
        audioSourceArray[audioSrsType].Stop();
        audioSourceArray[audioSrsType].loop = false;
    }

    public void StopAllSounds() {
        foreach (AudioSource a in audioSourceArray) {
            a.Stop();
            a.loop = false;
        }
    }

    public void PauseAllSounds() {
        pause = true;
        foreach (AudioSource a in audioSourceArray) {
            a.Pause();
        }
    }

    public void ResumeeAllSounds() {
        // Resumes only the sources that were paused while playing; stopped ones stay stopped.
        pause = false;
        foreach (AudioSource a in audioSourceArray) {
            a.UnPause();
        }
    }

    public bool IsRunning(int audioSrcType) {
        return audioSourceArray[audioSrcType].isPlaying;
    }

    public void PlayLevel5Siren() {
        PlayEnemySound(SOUND_TYPE.SIREN);
    }

    public void ResetSiren() {
        audioSourceArray[AUD_SRC_ENEMY_EVENT].clip = null;
    }
}
