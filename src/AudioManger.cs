/*
 * Keeps one audio source for each clip name, created on the first play of that name and reused
 * after that. A separate looping source carries the music. A character's voice is the sound name
 * plus an underscore and the model's kind, so stopping a sound without a model id also stops every
 * character's voice of it. All sources sit on the singleton's own object, which Awake keeps across
 * scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and music through two audio sources on its own object, which survives
/// scene loads. A sound played with a model id is that character's own voice of the sound.
/// </summary>
public class AudioManger : MonoSingletonBase<AudioManger>
{
	public enum SoundName
	{
		Bang, BattleHeigh, Blink, ButtonClick, CarCrash, CashMachine, CharacterDie, CharacterDisplay,
		CharacterGift, CharacterPowerLower, CharacterPushObstacle_1, CharacterPushObstacle_2,
		CharacterPushObstacle_3, CharacterPushObstacle_4, CharacterPushObstacle_5, ClickError,
		CloseBtClick, CoinCollision, CollisionSound, CompleteMission, CountDown, FireWorkLoop, FullPower,
		Get, GetJifen, GetPower, GetSycee, Loss, MagnetBlink, MetalHit, NewPlayerGift, NomalDie, RedBottle,
		StartGame, Suilie, UpdateUI
	}

	public enum MusicName
	{
		UIBackground, GameBackground, SpaceWorldBackground
	}

	public enum PlaySoundType
	{
		Effect
	}

	public enum PlayType
	{
		PlayBuildIn
	}

	private AudioSource musicSource;
	/// <summary>
	/// Keys are clip names, such as "Get" or "Get_" plus a model kind. Each key has its own source,
	/// so different sounds can overlap, while replaying one key restarts that sound.
	/// </summary>
	private Dictionary<string, AudioSource> soundSources = new Dictionary<string, AudioSource>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	public void PlaySound(SoundName soundName)
	{
		Play(soundName.ToString());
	}

	public void PlaySound(SoundName soundName, int modelId)
	{
		Play(soundName + "_" + IDTool.GetModleKind(modelId));
	}

	public void PlaySound(SoundName soundName, PlaySoundType playSoundType)
	{
		Play(soundName.ToString());
	}

	public void PlaySound(SoundName soundName, PlayType playType)
	{
		Play(soundName.ToString());
	}

	public void StopSound(SoundName soundName)
	{
		foreach (KeyValuePair<string, AudioSource> pair in soundSources)
		{
			// The prefix test catches the voiced variants too: stopping Bang stops "Bang" and
			// every "Bang_" key.
			if (pair.Key == soundName.ToString() || pair.Key.StartsWith(soundName + "_"))
			{
				pair.Value.Stop();
			}
		}
	}

	public void StopSound(SoundName soundName, int modelId)
	{
		AudioSource source;
		if (soundSources.TryGetValue(soundName + "_" + IDTool.GetModleKind(modelId), out source))
		{
			source.Stop();
		}
	}

	private void Play(string clipName)
	{
		AudioSource source;
		if (!soundSources.TryGetValue(clipName, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			// The clip is loaded once, when its source is made; later plays reuse the source
			// without loading again.
			source.clip = Resources.Load<AudioClip>("Sound/" + clipName);
			soundSources[clipName] = source;
		}
		source.Play();
	}

	public void PlayMusic(MusicName musicName)
	{
		// The clip is loaded again and starts from the beginning on every call, even when the same
		// track is already playing.
		musicSource.clip = Resources.Load<AudioClip>("Music/" + musicName);
		musicSource.Play();
	}

	public AudioClip GetCurrentMusic()
	{
		return musicSource.clip;
	}

	public void StopMusic()
	{
		musicSource.Stop();
		// Clearing the clip makes GetCurrentMusic return null after a stop. PauseMusic keeps the
		// clip and its position, so UnPauseMusic can carry on from there.
		musicSource.clip = null;
	}

	public void PauseMusic()
	{
		musicSource.Pause();
	}

	public void UnPauseMusic()
	{
		musicSource.UnPause();
	}
}
