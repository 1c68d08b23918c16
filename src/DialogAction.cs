/*
 * Runs a modal dialog's open and close animation. Opening waits 0.1 s, fades a backdrop image up
 * to full opacity, then calls the open delegate and shows the content. Closing hides the content,
 * calls the close delegate at once, fades the backdrop out, disables it and calls the return
 * delegate. All three delegates are invoked without null checks, so SetDialogDelegate and
 * SetReturnDelegate must be called first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DialogAction : MonoBehaviour
{
	#region モーダルダイアログ展開
	public GameObject itsContent;	// モーダルの内容
	public Image itsBackImage;      // 背面暗転イメージ


	public void OpenDialog()
	{
		//== ダイアログ展開シーケンスを起動する ==//
		StartCoroutine( "OpenSequence" );
	}


	private IEnumerator OpenSequence()
	{
		//== 背面の暗転イメージの透明度を取得 ==//
		Color theBackColor = itsBackImage.color;
		float theBackAlpha = theBackColor.a;

		//== 直前のターンの処理が終わるまで待つ ==//
		yield return new WaitForSeconds( 0.1f );

		//== 暗転イメージを表示して背面をマスクしていく ==//
		itsBackImage.enabled = true;
		// Alpha rises by 2 per second from the image's current alpha, so from 0 the fade takes 0.5
		// s. The clamp to 1 is what ends the loop.
		while ( theBackAlpha < 1.0f ) {
			theBackAlpha += 2.0f * Time.deltaTime;
			if ( 1.0f < theBackAlpha ) {
				theBackAlpha = 1.0f;
			}
			theBackColor.a = theBackAlpha;
			itsBackImage.color = theBackColor;
			//== マスク完了までループ ==//
			yield return null;
		}

		//== マスク完了後に表示内容を出現させて開始 ==//
		yield return new WaitForSeconds( 0.1f );
		// The open delegate runs before the content is activated.
		itsOpenSignal();
		itsContent.SetActive( true );
	}
	#endregion


	#region モーダルダイアログ終了
	public void CloseDialog()
	{
		itsContent.SetActive( false );
		itsCloseSignal();
		StartCoroutine( "CloseSequence" );
	}


	private IEnumerator CloseSequence()
	{
		//== 背面の暗転イメージの透明度を取得 ==//
		Color theBackColor = itsBackImage.color;
		float theBackAlpha = theBackColor.a;

		//== 表示しているキャラクターが消えるのを待つ ==//
		yield return new WaitForSeconds( 0.1f );

		//== 暗転イメージの表示を消して背面のマスクを解除 ==//
		while ( 0f < theBackAlpha ) {
			theBackAlpha -= 2.0f * Time.deltaTime;
			if ( theBackAlpha < 0f ) {
				theBackAlpha = 0f;
			}
			theBackColor.a = theBackAlpha;
			itsBackImage.color = theBackColor;
			//== マスク解除完了までループ ==//
			yield return null;
		}

		//== マスク解除完了後に背面暗転イメージを非表示にする ==//
		itsBackImage.enabled = false;
		yield return new WaitForSeconds( 0.1f );
		itsReturnSignal();
	}
	#endregion


	#region デリゲート
	System.Action itsOpenSignal;     // オープンシーケンス終了時に戻すシグナル
	System.Action itsCloseSignal;    // クローズシーケンスで戻すシグナル
	System.Action itsReturnSignal;	// クローズシーケンス終了時に戻すシグナル

	public void SetDialogDelegate( System.Action theOpenDelegate, System.Action theCloseDelegate )
	{
		itsOpenSignal = theOpenDelegate;
		itsCloseSignal = theCloseDelegate;
	}

	public void SetReturnDelegate( System.Action theDelegate )
	{
		itsReturnSignal = theDelegate;
	}
	#endregion
}
