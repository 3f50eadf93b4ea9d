/*
 * Plays sound through three AudioSources set in the inspector. One loops the current background
 * music. One plays the countdown so it can be stopped alone. One plays short effects with
 * PlayOneShot, so a new effect can sound over one still playing.
 */
using UnityEngine;

/// <summary>
/// BGMと効果音を鳴らします。
/// </summary>
public class ZenneNixSoundManager : MonoBehaviour {

	//シングルトン。
	private static ZenneNixSoundManager manager;
	public static ZenneNixSoundManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<ZenneNixSoundManager>();
		}
		return manager;
	}

	[SerializeField]
	AudioSource musicSource;
	[SerializeField]
	AudioSource seSource;
	[SerializeField]
	AudioSource countDownSource;

	[SerializeField]
	AudioClip battleMusic;
	[SerializeField]
	AudioClip normalMusic;
	[SerializeField]
	AudioClip countDown;
	[SerializeField]
	AudioClip putBlock;
	[SerializeField]
	AudioClip cannotPutBlock;
	[SerializeField]
	AudioClip gold;
	[SerializeField]
	AudioClip battleButton;
	[SerializeField]
	AudioClip missionRewardGet;
	[SerializeField]
	AudioClip click;

	void PlayMusic(AudioClip clip) {
		musicSource.clip = clip;
		musicSource.loop = true;
		// Play starts the clip from its beginning, so calling PlayBattleMusic twice restarts the
		// track.
		musicSource.Play();
	}

	public void PlayBattleMusic() {
		PlayMusic(battleMusic);
	}

	public void PlayNormalMusic() {
		PlayMusic(normalMusic);
	}

	public void StopMusic() {
		// Only the music source stops; a running countdown or effect keeps playing.
		musicSource.Stop();
	}

	public void PlayID11_CountDown() {
		// The countdown has its own source, so StopID11_CountDown can stop it without cutting
		// effects on seSource.
		countDownSource.clip = countDown;
		countDownSource.Play();
	}

	public void StopID11_CountDown() {
		countDownSource.Stop();
	}

	public void PlayID12_PutBlock() {
		seSource.PlayOneShot(putBlock);
	}

	public void PlayID27_CannotPutBlock() {
		seSource.PlayOneShot(cannotPutBlock);
	}

	public void PlayID4Gold() {
		seSource.PlayOneShot(gold);
	}

	public void PlayID8BattleButton() {
		seSource.PlayOneShot(battleButton);
	}

	public void PlayID9MissionRewardGet() {
		seSource.PlayOneShot(missionRewardGet);
	}

	public void PlaySoundClick() {
		seSource.PlayOneShot(click);
	}
}
