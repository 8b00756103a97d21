using UnityEngine;
using System.Collections.Generic;

public class SoundMgr : MonoBehaviour
{
	public static SoundMgr S { get { return _thisInstance; } }

	/// <summary>
	/// Unity builds MonoBehaviours itself, so this constructor only sets the defaults that both
	/// flags start with: sound effects and music on.
	/// </summary>
	public SoundMgr()
	{
		sfxEnabled = true;
		musicEnabled = true;
	}

	/// <summary>
	/// Members are sorted by name. Their integer values follow that order, so inserting a name
	/// shifts every later value.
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
		/// <summary>
		/// Only ThemeBattle, ThemeDefeat, ThemeMain and ThemeVictory have the Theme prefix that the
		/// looped and fade methods take.
		/// </summary>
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

	public bool sfxEnabled;
	public bool musicEnabled;

	/// <summary>
	/// Keyed by source, so two names sharing one AudioSource would also share one maximum volume.
	/// </summary>
	public Dictionary<AudioSource, float> maxVolumes;

	/// <summary>
	/// Music and sound-effect sources are held in two lists so the two volume sliders can set them
	/// apart.
	/// </summary>
	private List<AudioSource> _musicAudioSources;
	private List<AudioSource> _soundFXAudioSources;

	public void Awake()
	{
		_thisInstance = this;
	}

	public void PlayOneShot(SoundName sourceName)
	{
	}

	public void RestartLoopedTheme(SoundName themeName)
	{
	}

	public void UnpauseLoopedTheme(SoundName themeName)
	{
	}

	public void FadeInTheme(SoundName themeName)
	{
	}

	public void FadeOutTheme(SoundName themeName)
	{
	}

	public void Stop(SoundName soundName)
	{
	}

	public void StopAll()
	{
	}

	// for the Settings > Sound & Music options
	// change volume controls
	public void SetMusicVolume(float newVolume)
	{
	}
	public void SetSoundFXVolume(float newVolume)
	{
	}
}
