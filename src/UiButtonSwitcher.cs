using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches its own Button on or off for the menu and the dialogs.
/// </summary>
public class UiButtonSwitcher : MonoBehaviour
{
	public void SetInteractable( bool theValue )
	{
		//== ボタンの操作可否を切り替える ==//
		// Looked up on each call: dialog buttons are switched while their content is still
		// inactive, before any Awake of theirs.
		GetComponent<Button>().interactable = theValue;
	}
}
