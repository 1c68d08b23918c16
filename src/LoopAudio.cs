/*
 * Loops the AudioSource on the same object with volume fades. PlayAudio and StopAudio only switch
 * the phase and the fade speed, and PlaySequence ramps a 0..1 rate each frame and applies it as a
 * multiple of the source's starting volume. The coroutine runs from the first PlayAudio until a
 * fade-out reaches zero, then stops the source and sets the phase back to OFF.
 */
using UnityEngine;
using System.Collections;

public class LoopAudio : MonoBehaviour
{
	enum enumLoopAudioPhase { OFF, START, ON, STOP } // 開始/停止ステート

	AudioSource itsAudioSource;      // ループ再生対象オーディオリソース
	float itsBaseVolume;             // 基準音量
	float itsVolumeRate;             // 音量レート
	float itsVolumeSpeed;            // 音量変化速度

	enumLoopAudioPhase itsPhase;        // 開始/停止ステート
	bool isActive;                   // 処理中サイン


	void Start()
	{
		//== 再生対象オーディオリソース取得 ==//
		itsAudioSource = GetComponent<AudioSource>();
		itsBaseVolume = itsAudioSource.volume;
	}


	public void PlayAudio( float theDelay )
	{
		//== ループ再生を開始する ==//
		switch ( itsPhase ) {
		case enumLoopAudioPhase.OFF:
			itsPhase = enumLoopAudioPhase.START;
			if ( 0f < theDelay ) {
				itsVolumeRate = 0f;
				// Fade speed is the reciprocal of the delay. A 0.25 s delay gives 4 per second,
				// reaching full volume after 0.25 s.
				itsVolumeSpeed = 1f / theDelay;
			}
			else {
				itsVolumeRate = 1f;
				itsVolumeSpeed = 1f;
			}
			itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
			//== 停止指示が入らない限りは演奏し続けるコルーチン起動 ==//
			StartCoroutine( "PlaySequence" );
			break;
		// Playing again during a fade-out reverses the fade from the current rate without
		// restarting the coroutine or the clip.
		case enumLoopAudioPhase.STOP:
			itsPhase = enumLoopAudioPhase.START;
			if ( 0f < theDelay ) {
				itsVolumeSpeed = 1f / theDelay;
			}
			else {
				itsVolumeRate = 1f;
				itsVolumeSpeed = 1f;
			}
			itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
			break;
		}
	}


	public void StopAudio( float theDelay )
	{
		//== ループ再生を停止する ==//
		switch ( itsPhase ) {
		case enumLoopAudioPhase.START:
		case enumLoopAudioPhase.ON:
			itsPhase = enumLoopAudioPhase.STOP;
			if ( 0f < theDelay ) {
				itsVolumeSpeed = 1f / theDelay;
			}
			else {
				// A zero delay drops the rate to 0, so the coroutine's next STOP step goes below
				// zero and ends playback.
				itsVolumeRate = 0f;
				itsVolumeSpeed = 1f;
			}
			break;
		}
	}


	private IEnumerator PlaySequence()
	{
		//== 演奏開始 ==//
		itsAudioSource.Play();
		isActive = true;
		while ( isActive ) {
			switch ( itsPhase ) {
			case enumLoopAudioPhase.START:
				//== 開始処理 ==//
				itsVolumeRate += itsVolumeSpeed * Time.deltaTime;
				if ( 1f < itsVolumeRate ) {
					itsVolumeRate = 1f;
					itsPhase = enumLoopAudioPhase.ON;
				}
				itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
				break;
			case enumLoopAudioPhase.STOP:
				//== 停止処理 ==//
				itsVolumeRate -= itsVolumeSpeed * Time.deltaTime;
				if ( itsVolumeRate < 0f ) {
					itsVolumeRate = 0f;
					isActive = false;
				}
				itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
				break;
			}
			//== 演奏中 ==//
			if ( isActive ) {
				// Yielding only while active lets the loop exit on the same frame the fade-out
				// finishes.
				yield return null;
			}
		}

		//== 演奏停止 ==//
		itsAudioSource.Stop();
		itsPhase = enumLoopAudioPhase.OFF;
	}
}
