/*
 * Keeps a volume position clamped to 0..1000 and applies it to the global AudioListener volume
 * through an exponential curve. The position is read from PlayerPrefs in Awake when a key is set,
 * changed by SetVolumePosition, and written back by SavePrefs.
 */
using UnityEngine;

public class AudioVolumeManager : MonoBehaviour
{
	public string itsPrefsKey;          // 音量データを保存しておくPlayerPrefsキー
	public int itsDefaultPosition;      // 音量ポジションのデフォルト値

	int itsCurrentPosition;             // 音量ポジション

	void Awake()
	{
		//== 設定された音量ポジションのセットアップ ==//
		if ( 0 < itsPrefsKey.Length ) {
			itsCurrentPosition = Mathf.Clamp( PlayerPrefs.GetInt( itsPrefsKey, itsDefaultPosition ), 0, 1000 );
		}
		else {
			itsCurrentPosition = Mathf.Clamp( itsDefaultPosition, 0, 1000 );
		}
		SetAudioVolume( itsCurrentPosition );
	}


	#region 外部I/F
	public void SetVolumePosition( int thePosition )
	{
		//== 音量ポジションを変更したら音量設定を更新する ==//
		itsCurrentPosition = Mathf.Clamp( thePosition, 0, 1000 );
		SetAudioVolume( itsCurrentPosition );
	}


	/// <summary>
	/// This is the inverse of the volume curve. A linear 0.09 gives log base 101 of 10.05, about
	/// 0.5, so 500. The result is not clamped, but SetVolumePosition clamps what it receives.
	/// </summary>
	public int LinearToPosition( float theLinearPosition )
	{
		//== リニアな値から音量ポジション値を取得 ==//
		return ( Mathf.RoundToInt( Mathf.Log( theLinearPosition * 100 + 1, 101 ) * 1000 ) );
	}


	public int RefVolumePosition()
	{
		//== 現在の音量ポジションを返す ==//
		return itsCurrentPosition;
	}


	public void SavePrefs()
	{
		//== 音量ポジションをPlayerPrefsに保存する ==//
		if ( 0 < itsPrefsKey.Length ) {
			PlayerPrefs.SetInt( itsPrefsKey, itsCurrentPosition );
		}
	}
	#endregion


	#region 音量設定ロジック
	const float itsPositionCoef = 0.001f;

	private void SetAudioVolume( int thePosition )
	{
		// Maps position p to (101^(p/1000) - 1) / 100, so p=0 gives 0, p=1000 gives 1, and p=500
		// gives about (10.05 - 1) / 100 = 0.09.
		AudioListener.volume = Mathf.Clamp01( ( Mathf.Pow( 101.0f, thePosition * itsPositionCoef ) - 1f ) / 100.0f );
	}
	#endregion
}
