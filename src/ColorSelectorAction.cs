/*
 * Turns an Image with a MouseClickReceiver into a selectable color swatch. Setup stores an id and
 * a callback, and each click the receiver reports is forwarded to that callback with the id, so
 * one handler can serve many swatches.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSelectorAction : MonoBehaviour {

	#region ATTRIBUTE

	private Image itsImage;					//!< 対象のコンポーネント
	private MouseClickReceiver itsReceiver;	//!< クリックレシーバー
	private int itsId;						//!< 色ID
	private System.Action<int> itsClickSignal;	//!< クリック時のコールバック

	#endregion

	#region PROCEDURE

	//! 初期化
	public void Setup(int theId, System.Action<int> theClickDelegate, bool theStatus) {
		itsId = theId;
		itsClickSignal = theClickDelegate;
		itsImage = GetComponent<Image>();
		itsImage.enabled = theStatus;
		itsReceiver = GetComponent<MouseClickReceiver>();
		// The receiver's target type is 1 when the swatch starts selectable and 0 otherwise, and
		// SetActive writes the same encoding later.
		itsReceiver.itsTargetType = theStatus ? 1 : 0;
		itsReceiver.SetDelegate(MouseClicked, null, null, null);
	}

	//! 表示
	public void SetVisible(bool theValue) {
		itsImage.enabled = theValue;
	}

	//! 選択可能状態にする
	public void SetActive(bool theValue) {
		itsReceiver.itsTargetType = theValue ? 1 : 0;
	}

	//! マウスがリリースされた時のコールバック
	private void MouseClicked(int theButton) {
		itsClickSignal(itsId);
	}

	#endregion

}
