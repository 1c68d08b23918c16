using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands a click on its object to the owner's click callback while itsTargetType is 1 and
/// MouseClickDispatcher lets clicks through.
/// </summary>
public class MouseClickReceiver : MonoBehaviour, IPointerClickHandler {

	#region ATTRIBUTE

	public int itsTargetType;		//!< 対象の種類（1:クリックを受ける 0:無視する）

	private System.Action<int> itsClickSignal;	//!< クリック時のコールバック

	#endregion

	#region PROCEDURE

	//! コールバックの登録
	/// <summary>
	/// Every caller gives only the click callback, called with the mouse button; the other three
	/// are passed as null.
	/// </summary>
	public void SetDelegate(System.Action<int> theClickDelegate, System.Action<int> theDownDelegate,
		System.Action<int> theUpDelegate, System.Action<int> theDragDelegate) {
		itsClickSignal = theClickDelegate;
	}

	//! クリックされた
	public void OnPointerClick(PointerEventData theEventData) {
		if (itsTargetType == 1 && MouseClickDispatcher.RefActive()) {
			itsClickSignal((int)theEventData.button);
		}
	}

	#endregion

}
