/*
 * Keeps one sound manager alive across scene loads and stores a sound on/off flag in PlayerPrefs
 * under "sound_is". The flag takes effect through the global AudioListener volume. Start reads the
 * stored value and defaults to on, and Action_Sound_btn toggles it. The play methods send clips to
 * separate AudioSources and either interrupt a clip that is playing or skip the new one.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public bool SoundON = false;
	public int sound_value_prefs;
	

	public AudioSource Vocal_AudioSource;
	public AudioSource Fx_AudioSource;
	public AudioSource Button_AudioSource;
	public AudioSource BG_AudioSource;


	public AudioSource Extra_AudioSource;
	public AudioClip animalTapClip;

	public AudioClip[] particles;
	public AudioClip[] appreciationSounds;
	public AudioClip[] wrongAppriciationSounds;

	public static bool IsLoaded = false;

	public static SoundManager _Instance;

	/// <summary>
	/// The first instance registers itself and survives scene loads; any later copy destroys its
	/// own GameObject, so anything assigned on that copy is lost.
	/// </summary>
	void Awake()
	{
		//make createor object if not exist and maked it undestroyable
		if (_Instance== null) 
		{
			_Instance = this;
			DontDestroyOnLoad(this.gameObject);
			IsLoaded = true;
		}
		
		if(_Instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		
		if(PlayerPrefs.HasKey("sound_is"))
		{
			sound_value_prefs = PlayerPrefs.GetInt("sound_is");

			// A stored value other than 0 or 1 changes nothing: SoundON stays false and the
			// listener volume is left as it was.
			if(sound_value_prefs.Equals(0))
			{
				SoundON = false;
				AudioListener.volume = 0;
				
				PlayerPrefs.SetInt("sound_is",0);
				PlayerPrefs.Save();
			}
			else if(sound_value_prefs.Equals(1))
			{
				SoundON = true;
				AudioListener.volume = 1;
				
				PlayerPrefs.SetInt("sound_is",1);
				PlayerPrefs.Save();
			}
		}
		else
		{
			PlayerPrefs.SetInt("sound_is",1);
			PlayerPrefs.Save();
			SoundON = true;
			AudioListener.volume = 1;
		}
		
	}


	public void Action_Sound_btn()
	{
		if(SoundON)
		{
			SoundON = false;
			AudioListener.volume = 0;
		
			PlayerPrefs.SetInt("sound_is",0);
			PlayerPrefs.Save();
		}
		else
		{
			SoundON = true;
			AudioListener.volume = 1;
		
			PlayerPrefs.SetInt("sound_is",1);
			PlayerPrefs.Save();


			// When sound is switched back on, the background source is restarted if it had
			// stopped.
			if (!BG_AudioSource.isPlaying)
				BG_AudioSource.Play();

		}
	}


	public void PlayingFxSoundsWithForce(AudioClip ADClip)
	{
		if (Fx_AudioSource.isPlaying)
				Fx_AudioSource.Stop ();
		Fx_AudioSource.clip = ADClip;
		Fx_AudioSource.Play ();
	}

	/// <summary>
	/// When the effect source is busy, the new clip is dropped rather than queued.
	/// </summary>
	public void PlayingFxSoundsWithoutForce(AudioClip ADClip)
	{
		if (!Fx_AudioSource.isPlaying ) {
			Fx_AudioSource.clip = ADClip;
			Fx_AudioSource.Play ();
		}
	}


	public void PlayVocalForceWithForce(AudioClip VocalClip)
	{
		if (Vocal_AudioSource.isPlaying)
				Vocal_AudioSource.Stop ();
		Vocal_AudioSource.clip = VocalClip;
		Vocal_AudioSource.Play ();
	}
	
	public void PlayVocalForceWithoutForce(AudioClip VocalClip)
	{
		if (!Vocal_AudioSource.isPlaying ) {
			Vocal_AudioSource.clip = VocalClip;
			Vocal_AudioSource.Play ();
		}
	}

	public void PlayExtraSounds(AudioClip ExtraSounds)
	{
		if (!Extra_AudioSource.isPlaying) {
			Extra_AudioSource.clip = ExtraSounds;
			Extra_AudioSource.Play ();
		}
	}

	/// <summary>
	/// Always restarts Extra_AudioSource with the tap clip, cutting off any extra sound that is
	/// playing.
	/// </summary>
	public void TapAnimal()
	{
			Extra_AudioSource.clip = animalTapClip; 
			Extra_AudioSource.Play ();
	}
	
}
