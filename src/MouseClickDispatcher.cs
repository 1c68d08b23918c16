using UnityEngine;

/// <summary>
/// Lets clicks through to every MouseClickReceiver or stops them all.
/// </summary>
public class MouseClickDispatcher : MonoBehaviour {

	#region ATTRIBUTE

	private static bool isClickAvail;	//!< クリック有効フラグ

	#endregion

	#region PROCEDURE

	void Awake() {
		// Clicks stay off until GameMasterController's opening delay ends.
		isClickAvail = false;
	}

	//! クリックの有効化/無効化
	public void SetActive(bool theValue) {
		isClickAvail = theValue;
	}

	//! クリックが有効か
	public static bool RefActive() {
		return isClickAvail;
	}

	#endregion

}
