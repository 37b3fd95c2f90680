using UnityEngine;

/// <summary>
/// Plays the looping background music on one source and the effects on the other. The first
/// SoundManager survives scene loads; a later one destroys its own object.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource efxSource;
	public AudioSource musicSource;
	public static SoundManager instance = null;

	void Awake () {
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (gameObject);

		DontDestroyOnLoad (gameObject);
	}

	public void PlaySingle (AudioClip clip) {
		efxSource.clip = clip;
		efxSource.Play ();
	}

	// Plays one of the clips, chosen at random.
	public void RandomizeSfx (params AudioClip[] clips) {
		PlaySingle (clips [Random.Range (0, clips.Length)]);
	}

	public void PlayBGMusic (AudioClip clip) {
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Play ();
	}

	// DataManager's values: 1 is on, 0 is off.
	public void SetMuteBGMusic (int val) {
		musicSource.mute = (val == 0);
	}

	public void SetMuteEFSound (int val) {
		efxSource.mute = (val == 0);
	}
}
