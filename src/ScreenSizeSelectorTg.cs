using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen-size toggles of the setting dialog: the toggle turned on sets the window to its size.
/// </summary>
public class ScreenSizeSelectorTg : MonoBehaviour
{
	public Toggle[] itsScreenSizeToggle;	// 画面サイズの選択トグル
	public int[] itsScreenWidth;			// トグルごとの画面の幅
	public int[] itsScreenHeight;			// トグルごとの画面の高さ
	public bool isSelfAvail;

	bool isOperationAvail;					// 操作可能フラグ


	private void Start()
	{
		//== 現在の画面サイズのトグルをオンにする ==//
		for ( int i = 0; i < itsScreenSizeToggle.Length; i++ ) {
			itsScreenSizeToggle[i].isOn = ( Screen.width == itsScreenWidth[i] && Screen.height == itsScreenHeight[i] );
		}

		SetOperationAvail( isSelfAvail );
	}


	public void SetOperationAvail( bool theValue )
	{
		isOperationAvail = theValue;
		foreach ( Toggle i in itsScreenSizeToggle ) {
			i.interactable = theValue;
		}
	}


	//==== トグル操作 ====//
	public void ChangeScreenSize( bool theValue )
	{
		if ( isOperationAvail && theValue ) {
			//== オンになったトグルの画面サイズにする ==//
			for ( int i = 0; i < itsScreenSizeToggle.Length; i++ ) {
				if ( itsScreenSizeToggle[i].isOn ) {
					Screen.SetResolution( itsScreenWidth[i], itsScreenHeight[i], false );
				}
			}
		}
	}
}
