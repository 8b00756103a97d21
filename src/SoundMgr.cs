/*
 * Plays the game's sound effects and looping music themes through AudioSource children, under one
 * static instance. Each SoundName is turned into one of the AudioSource fields by reflection, so
 * callers only pass the enum. Awake records each child source's starting volume as its maximum,
 * puts the four theme sources in the music list and every other child in the sound-effect list,
 * and the two saved slider volumes scale those maximums. Fades run as coroutines on this
 * component, so starting a fade or unpausing a theme cancels any fade still running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

public class SoundMgr : MonoBehaviour
{
	public static SoundMgr S { get { return _thisInstance; } }

	/// <summary>
	/// Each name must match a field in Source once a trailing 2 to 5 becomes 1 and "Source" is
	/// appended, ignoring case; without such a field the reflection lookup returns null and
	/// GetValue throws.
	/// </summary>
	public enum SoundName
	{
		Armor,
		Bomb1,
		Bonus1,
		Buff1,
		Buff2,
		Button,
		ButtonClear,
		ButtonMath,
		ButtonNumeral,
		CardLoot,
		CardPlay,
		CardTransfer,
		ClubTeaser,
		Death,
		DebriefScore,
		Debuff1,
		Debuff2,
		Debuff3,
		Deploy,
		DoorSlam,
		Fail,
		GenerateCard,
		Heal,
		JRPGText,
		LevelUp,
		MachineGun,
		Marching,
		OK,
		Shoot1,
		Shoot2,
		Shoot3,
		Shoot4,
		Shoot5,
		ThemeBattle,
		ThemeDefeat,
		ThemeMain,
		ThemeVictory,
		UnstablePhaser
	};

	//////////

	static private SoundMgr _thisInstance;
	static private GameObject _thisGameObject;

	//////////

	public AudioSource armorSource;
	public AudioSource bomb1Source;
	public AudioSource bonus1Source;
	public AudioSource buff1Source;
	public AudioSource buttonSource;
	public AudioSource buttonClearSource;
	public AudioSource buttonMathSource;
	public AudioSource buttonNumeralSource;
	public AudioSource cardLootSource;
	public AudioSource cardPlaySource;
	public AudioSource cardTransferSource;
	public AudioSource clubTeaserSource;
	public AudioSource deathSource;
	public AudioSource debriefScoreSource;
	public AudioSource debuff1Source;
	public AudioSource deploySource;
	public AudioSource doorSlamSource;
	public AudioSource failSource;
	public AudioSource generateCardSource;
	public AudioSource healSource;
	public AudioSource jrpgSource;
	public AudioSource levelUpSource;
	public AudioSource machineGunSource;
	public AudioSource marchingSource;
	public AudioSource okSource;
	public AudioSource shoot1Source;
	public AudioSource themeBattleSource;
	public AudioSource themeDefeatSource;
	public AudioSource themeMainSource;
	public AudioSource themeVictorySource;
	public AudioSource unstablePhaserSource;

	public bool sfxEnabled = true;
	public bool musicEnabled = true;

	/// <summary>
	/// Keyed by every child AudioSource found in Awake; the volume each had in the scene is the
	/// ceiling the sliders scale.
	/// </summary>
	public Dictionary<AudioSource, float> maxVolumes;

	private List<AudioSource> _musicAudioSources;
	private List<AudioSource> _soundFXAudioSources;

	// The sliders' volumes (0 to 1), saved as set, times each source's maximum.
	public float musicVolume { get { return _musicVolume; } }
	public float soundFXVolume { get { return _soundFXVolume; } }
	private float _musicVolume;
	private float _soundFXVolume;
	private const string _musicVolumeTag = "persistenceMgr?tag=musicVolume";
	private const string _soundFXVolumeTag = "persistenceMgr?tag=soundFXVolume";

	public void Awake()
	{
		_thisInstance = this;
		_musicAudioSources = new List<AudioSource> { themeBattleSource, themeDefeatSource, themeMainSource, themeVictorySource };
		_soundFXAudioSources = new List<AudioSource>();
		maxVolumes = new Dictionary<AudioSource, float>();
		// The true argument includes inactive children, and any child other than the four themes
		// counts as a sound effect.
		foreach(AudioSource source in GetComponentsInChildren<AudioSource>(true))
		{
			maxVolumes[source] = source.volume;
			if(!_musicAudioSources.Contains(source)) _soundFXAudioSources.Add(source);
		}
		// With no saved value the volume is 1 (full); the setters apply it to the sources and save
		// it back.
		SetMusicVolume(ES2.Exists(_musicVolumeTag) ? ES2.Load<float>(_musicVolumeTag) : 1);
		SetSoundFXVolume(ES2.Exists(_soundFXVolumeTag) ? ES2.Load<float>(_soundFXVolumeTag) : 1);
	}

	// The field named after the sound; numbered variants share the first one's.
	private AudioSource Source(SoundName soundName)
	{
		// Examples: Shoot4 gives Shoot1 and shoot1Source; Debuff3 gives debuff1Source; ThemeMain
		// has no trailing digit and stays.
		string name = soundName == SoundName.JRPGText ? "jrpg" : Regex.Replace(soundName.ToString(), "[2-5]$", "1");
		return (AudioSource)GetType().GetField(name + "Source", BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance).GetValue(this);
	}

	public void PlayOneShot(SoundName soundName)
	{
		if(!sfxEnabled) return;
		LogMgr.S.Debugg("SoundMgr - PlayOneShot: " + soundName);
		AudioSource source = Source(soundName);
		// Each call plays the clip on top of any still sounding on that source, at the volume
		// SetSoundFXVolume last set.
		source.PlayOneShot(source.clip);
	}

	public void RestartLoopedTheme(SoundName themeName)
	{
		// Stopping every theme first leaves only the chosen one playing, from its start.
		foreach(AudioSource source in _musicAudioSources) source.Stop();
		UnpauseLoopedTheme(themeName);
	}

	// Plays on from where the theme was paused.
	public void UnpauseLoopedTheme(SoundName themeName)
	{
		if(!musicEnabled) return;
		LogMgr.S.Debugg("SoundMgr - UnpauseLoopedTheme: " + themeName);
		AudioSource theme = Source(themeName);
		// Stops a running fade so it cannot overwrite the volume set next.
		StopAllCoroutines();
		theme.volume = maxVolumes[theme] * _musicVolume;
		theme.loop = true;
		theme.Play();
	}

	public void FadeInTheme(SoundName themeName)
	{
		if(!musicEnabled) return;
		AudioSource theme = Source(themeName);
		// A theme already playing fades from its current volume; a stopped or paused one starts
		// silent.
		if(!theme.isPlaying) theme.volume = 0;
		theme.loop = true;
		theme.Play();
		StopAllCoroutines();
		StartCoroutine(Fade(theme, maxVolumes[theme] * _musicVolume));
	}

	public void FadeOutTheme(SoundName themeName)
	{
		StopAllCoroutines();
		StartCoroutine(Fade(Source(themeName), 0));
	}

	// Over a second; faded out, the theme pauses.
	private IEnumerator Fade(AudioSource theme, float target)
	{
		float start = theme.volume;
		// t counts seconds of frame time; from 0 to a target of 0.8, the volume at t = 0.5 is 0.4.
		for(float t = 0; t < 1; t += Time.deltaTime)
		{
			theme.volume = Mathf.Lerp(start, target, t);
			yield return null;
		}
		// The loop ends before t reaches 1, so the exact target is set here.
		theme.volume = target;
		if(target == 0) theme.Pause();
	}

	public void Stop(SoundName soundName)
	{
		Source(soundName).Stop();
	}

	public void StopAll()
	{
		foreach(AudioSource source in maxVolumes.Keys) source.Stop();
	}

	// for the Settings > Sound & Music options
	// change volume controls
	public void SetMusicVolume(float newVolume)
	{
		LogMgr.S.Debugg("SoundMgr - SetMusicVolume: " + newVolume);
		_musicVolume = newVolume;
		// Example: slider 0.5 on a theme whose maximum is 0.8 gives 0.4; the value is saved on
		// every call, including each step the held music slider sends.
		foreach(AudioSource source in _musicAudioSources) source.volume = maxVolumes[source] * newVolume;
		ES2.Save(newVolume, _musicVolumeTag);
	}
	public void SetSoundFXVolume(float newVolume)
	{
		LogMgr.S.Debugg("SoundMgr - SetSoundFXVolume: " + newVolume);
		_soundFXVolume = newVolume;
		foreach(AudioSource source in _soundFXAudioSources) source.volume = maxVolumes[source] * newVolume;
		ES2.Save(newVolume, _soundFXVolumeTag);
	}
}
