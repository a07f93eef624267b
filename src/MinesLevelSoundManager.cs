/*
 * Plays the mines level's sound effects and music by name. In Awake, each inspector entry gets its
 * own AudioSource on this object, with looping taken from its type and play-on-awake turned off.
 * Each entry is also indexed by its name in a dictionary. PlaySound and StopSound look entries up
 * there, while IsSoundPlaying scans the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MinesLevelSoundManager : MonoBehaviour {

	//Here we create our SoundManager and list our different sounds that can be played
	[System.Serializable]
	//Create our Sound class and create variables within this class
	public class SoundContainer
	{
		[SerializeField]
		private AudioClip _Clip;
		[SerializeField]
		private SoundName _SoundName;
		[SerializeField]
		private SoundType _SoundType;
		/// <summary>
		/// Not serialized. It is filled in Awake, so it is null on every entry before then.
		/// </summary>
		private AudioSource _Source;
		//Start Helper Functions
		public AudioClip AudioClipSound
		{
			get
			{
				return _Clip;
			}
			set
			{
				_Clip = value;
			}
		}
		public SoundName SoundName
		{
			get
			{
				return _SoundName;
			}
			set
			{
				_SoundName = value;
			}
		}
		public SoundType SoundType
		{
			get
			{
				return _SoundType;
			}
			set
			{
				_SoundType = value;
			}
		}
		public AudioSource AudioSourceSound{
			get{
				return _Source;
			}
			set{
				_Source=value;
			}
		}
	}

	public enum SoundName
	{
		EXPLOD, FUNNY_LOSE_SOUND, GRASS_WALK, BG_SOUND, WIN_SOUND
	}

	public enum SoundType
	{
		Loopable, Non_Loopable
	}

	[SerializeField]
	private List<SoundContainer> _SoundList = new List<SoundContainer> ();

	/// <summary>
	/// Holds one entry per name. It is built in Awake, so lookups before then find nothing.
	/// </summary>
	private Dictionary<SoundName, SoundContainer> mSoundDictionary = 
	new Dictionary<SoundName, SoundContainer>();

	// Use this for initialization
	void Awake () {

		AssignSoundToSource();
	}
	void Start () {
	}

	//Function to setup our sources for the different sounds
	void AssignSoundToSource()
	{
		for (int i = 0; i < _SoundList.Count; i++) {
			if (_SoundList[i].SoundType==SoundType.Loopable) {
				_SoundList[i].AudioSourceSound=gameObject.AddComponent<AudioSource>();
				_SoundList[i].AudioSourceSound.clip=_SoundList[i].AudioClipSound;
				_SoundList[i].AudioSourceSound.loop=true;
				_SoundList[i].AudioSourceSound.playOnAwake=false;
				// Dictionary.Add throws ArgumentException if two list entries share a SoundName.
				// The exception leaves Awake, and the remaining entries get no source.
				mSoundDictionary.Add(_SoundList[i].SoundName,_SoundList[i]);
			}
			else if(_SoundList[i].SoundType==SoundType.Non_Loopable){
				_SoundList[i].AudioSourceSound=gameObject.AddComponent<AudioSource>();
				_SoundList[i].AudioSourceSound.clip=_SoundList[i].AudioClipSound;
				_SoundList[i].AudioSourceSound.loop=false;
				_SoundList[i].AudioSourceSound.playOnAwake=false;
				mSoundDictionary.Add(_SoundList[i].SoundName,_SoundList[i]);
			}
		}
	}

	//Function to play our sound
	public void PlaySound ( SoundName soundName_ )
	{
		// Throws KeyNotFoundException for a name that has no list entry.
		mSoundDictionary [soundName_].AudioSourceSound.Play ();
	}

	//Function to play our sound
	public void PlaySound (SoundName soundName_, SoundType soundType_ )
	{
		// The loop flag comes from the entry's stored type, and the soundType_ argument plays no
		// part in it.
		if (mSoundDictionary[soundName_].SoundType==SoundType.Loopable) {
			mSoundDictionary[soundName_].AudioSourceSound.loop=true;
			mSoundDictionary[soundName_].AudioSourceSound.Play();
		}
		else if (mSoundDictionary[soundName_].SoundType==SoundType.Non_Loopable) {
			mSoundDictionary[soundName_].AudioSourceSound.loop=false;
			mSoundDictionary[soundName_].AudioSourceSound.Play();
		}
		mSoundDictionary[soundName_].AudioSourceSound.Play();
	}

	//Function to stop our sound
	public void StopSound ( SoundName soundName_ )
	{
		// Stopping a source that is not playing has no effect.
		mSoundDictionary [ soundName_ ].AudioSourceSound.Stop ();
	}

	/// <summary>
	/// Returns true as soon as any listed source is playing, whether it loops or not.
	/// </summary>
	public bool IsSoundPlaying()
	{
		for (int i = 0; i < _SoundList.Count; i++) {
			if(_SoundList[i].AudioSourceSound.isPlaying)
			{
				return true;
			}
		}
		return false;
	}

}
