/*
 * Drives a volume slider whose moves set a target position. While the mouse button is held or the
 * applied position lags the target, a coroutine eases the AudioVolumeManager on the same object
 * toward that target and plays looping test audio through LoopAudio. When dragging ends and the
 * value has caught up, it saves the position to PlayerPrefs and fades the test sound out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AudioVolumeSettingSd : MonoBehaviour
{
	public Slider itsAudioVolumeSlider;
	public Text itsAudioVolumeDisplay;
	public bool isSelfAvail;

	AudioVolumeManager itsAudioVolumeManager;
	LoopAudio itsLoopAudio;

	private float itsTargetPosition;    // 調整先の音量ポジション
	private float itsCurrentPosition;   // 現在の音量ポジション

	bool isOperationAvail;              // 操作可能フラグ
	bool isAudioTestOn;                 // テスト再生したかのフラグ


	#region モードウィンドウ操作
	void Awake()
	{
		//== コンポーネント取得 ==//
		itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
		itsLoopAudio = GetComponent<LoopAudio>();
	}


	/// <summary>
	/// AudioVolumeManager sets its position in its Awake, which runs before this Start, so the
	/// slider opens at the stored value; the display shows the position divided by 10, so 1000
	/// reads as 100.
	/// </summary>
	private void Start()
	{
		//== スライダーの初期値セット ==//
		itsTargetPosition = itsAudioVolumeManager.RefVolumePosition();
		itsCurrentPosition = itsTargetPosition;
		itsAudioVolumeSlider.SetValueWithoutNotify( itsCurrentPosition );
		if ( itsAudioVolumeDisplay ) {
			itsAudioVolumeDisplay.text = ( itsCurrentPosition / 10f ).ToString( "N0" );
		}

		SetOperationAvail( isSelfAvail );
	}


	public void SetOperationAvail( bool theValue )
	{
		isOperationAvail = theValue;
		itsAudioVolumeSlider.interactable = theValue;
	}


	//==== スライダー操作 ====//
	public void ChangeAudioVolume( float theValue )
	{
		if ( isOperationAvail ) {
			//== スライダー操作中はテスト音声を連続的に再生する ==//
			if ( !isAudioTestOn ) {
				// isAudioTestOn stays true until the coroutine finishes, so later moves during a
				// drag only update the target and do not start a second coroutine.
				itsLoopAudio.PlayAudio( 0.25f );
				isAudioTestOn = true;
				StartCoroutine( "AudioTestSequence" );
			}

			//== 値を保持して音量ポジションを更新 ==//
			itsTargetPosition = theValue;
			if ( itsAudioVolumeDisplay ) {
				itsAudioVolumeDisplay.text = Mathf.RoundToInt( theValue / 10f ).ToString();
			}
		}
	}
	#endregion


	#region 音量調整シーケンス
	private IEnumerator AudioTestSequence()
	{
		//== 操作終了後に目標デジタル値になるまでループ ==//
		while ( Input.GetMouseButton( 0 ) || itsTargetPosition != itsCurrentPosition ) {
			if ( itsTargetPosition != itsCurrentPosition ) {
				//== 目標値に対して現在の音量ポジションを調整 ==//
				if ( itsTargetPosition < itsCurrentPosition ) {
					// Moves 4000 positions per second toward the target and stops exactly on it.
					// At 60 frames per second a step is about 67, so a full swing from 0 to 1000
					// takes 0.25 s.
					itsCurrentPosition -= 4000f * Time.deltaTime;
					if ( itsCurrentPosition < itsTargetPosition ) {
						itsCurrentPosition = itsTargetPosition;
					}
				}
				else {
					itsCurrentPosition += 4000f * Time.deltaTime;
					if ( itsTargetPosition < itsCurrentPosition ) {
						itsCurrentPosition = itsTargetPosition;
					}
				}
				itsAudioVolumeManager.SetVolumePosition( Mathf.RoundToInt( itsCurrentPosition ) );
			}
			yield return null;
		}

		//==== シーケンス終了処理 ====//
		yield return new WaitForSeconds( 0.1f );
		//== PlayerPrefsにデータを保存する ==//
		itsAudioVolumeManager.SavePrefs();
		//== テスト音声終了 ==//
		isAudioTestOn = false;
		// The test loop fades out over 0.5 s once the position has been saved.
		itsLoopAudio.StopAudio( 0.5f );
	}
	#endregion
}
