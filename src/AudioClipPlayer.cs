/*
 * Plays the game's four sound effects through static calls, so callers need no reference to this
 * component. Awake stores the instance and its AudioSource in static fields, so the Play methods
 * work only after that Awake has run, and a later Awake replaces both.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioClipPlayer : MonoBehaviour {

	#region ATTRIBUTE

	public AudioClip itsHitClip;
	public float itsHitVolume;
	public AudioClip itsLoseClip;
	public float itsLoseVolume;
	public AudioClip itsEndClip;
	public float itsEndVolume;
	public AudioClip itsOutClip;
	public float itsOutVolume;

	private static AudioClipPlayer itsPlayerInstance;
	private static AudioSource itsAudio;

	#endregion

	#region PROCEDURE

	void Awake() {
		itsPlayerInstance = this;
		itsAudio = GetComponent<AudioSource>();
	}

	/// <summary>
	/// PlayOneShot lets this clip overlap any clip still playing on the same source.
	/// </summary>
	public static void PlayHit() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsHitClip, itsPlayerInstance.itsHitVolume);
	}

	public static void PlayLose() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsLoseClip, itsPlayerInstance.itsLoseVolume);
	}

	public static void PlayEnd() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsEndClip, itsPlayerInstance.itsEndVolume);
	}

	public static void PlayOut() {
		itsAudio.PlayOneShot(itsPlayerInstance.itsOutClip, itsPlayerInstance.itsOutVolume);
	}

	#endregion


}
