using UnityEngine;

/// <summary>
/// Holds the sound-effect clips.
/// </summary>
public class SoundFxManager : MonoBehaviour {

	public static SoundFxManager instance;
	public AudioSource buttonTapSound;
	public AudioSource dailyRewardSound;

	void Awake () {
		instance = this;
	}

	// The sound toggle calls this both on and off, so each call flips the clips.
	public void MuteAllClips()
	{
		buttonTapSound.mute = !buttonTapSound.mute;
		dailyRewardSound.mute = !dailyRewardSound.mute;
	}
}
