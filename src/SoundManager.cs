/*
 * Plays sound effects and the global music, gated by saved sound and music settings. Three effect
 * clips are loaded from Resources in Start, while the level-up clip is only used here, never
 * loaded. Effect methods do nothing while a minigame is open. Music is silenced by setting volume
 * to zero and restarted from the beginning at volume 0.4.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager 	Instance;

	public bool	SoundEnabled;
	public bool	MusicEnabled;

	public AudioClip	clip_MusicGeneral;
	public AudioSource	ac_MusicGeneral;

	public AudioClip 	clip_ZombieBrains;
	public AudioClip 	clip_ZombieSplat;
	public AudioClip 	clip_ZombieSiren;

	public AudioClip	clip_SimpleClick;
	public AudioClip	clip_Cash01;
	public AudioClip	clip_Cash02;

    public AudioClip clip_Ki_LevelUp;


    /// <summary>
    /// Every Awake overwrites Instance, so the most recently woken manager wins.
    /// </summary>
    void Awake () {
		Instance = this;
	}

	void Start () {
		clip_SimpleClick = Resources.Load ("SFX/click") as AudioClip;

		clip_Cash01 = Resources.Load ("SFX/sfxCashShort") as AudioClip;
		clip_Cash02 = Resources.Load ("SFX/sfxCashStrong") as AudioClip;

		// Both settings default to on when never saved.
		SoundEnabled = TotPlayerPref.GetBoolean ("SoundEnabled", true);
		MusicEnabled = TotPlayerPref.GetBoolean ("MusicEnabled", true);

		//Existing music in scene can be turned off here
		AudioSource musicSource = this.GetComponent<AudioSource> ();
		// Only an AudioSource on this same object is affected, which may differ from
		// ac_MusicGeneral.
		if (null != musicSource)
			this.GetComponent<AudioSource> ().enabled = MusicEnabled;
	}

    public void PlaySFX_LevelUp_Ki()
    {
        if (UI_Manager.MINIGAME_OPENED)
            return;

        PlaySound(clip_Ki_LevelUp, 0.2f);
    }

    public void PlaySFX_SimpleClick()
    {
        if (UI_Manager.MINIGAME_OPENED)
            return;

        PlaySound(clip_SimpleClick);
    }


    public void PlaySFX_Clash01()
    {
        if (UI_Manager.MINIGAME_OPENED)
            return;

        PlaySound(clip_Cash01);
    }

    void OnEnable()
	{

	}


	/// <summary>
	/// PlayClipAtPoint creates a temporary source at this object's position, so overlapping sounds
	/// do not cut each other off.
	/// </summary>
	public void	PlaySound(AudioClip Clip, float Vol = 1.0f)
	{
		if (false == SoundEnabled)
			return;

		AudioSource.PlayClipAtPoint (Clip, this.transform.position, Vol);

	}


	public void AccelerateMusic(float Power)
	{
		if (false == MusicEnabled)
			return;
		
		// Pitch also changes playback speed. For example, 1.5 plays the music faster and higher.
		ac_MusicGeneral.pitch = Power;
	}

	public void	Stop_GlobalMusic()
	{
		if (false == MusicEnabled)
			return;

		// The source keeps playing silently. Restart_GlobalMusic brings it back.
		ac_MusicGeneral.volume = 0.0f;

	}

	public void	Restart_GlobalMusic()
	{
        if (false == MusicEnabled)
            return;

		// Play restarts the clip from the start before the volume returns to 0.4.
		ac_MusicGeneral.Play ();
		ac_MusicGeneral.volume = 0.4f;

	}

}
